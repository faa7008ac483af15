/*
 * Builds a form page entirely in code for recording a viewing against a client, and hands all data
 * and actions to a TapLookPageModel taken from BindingContext. Most fields are bound to that model
 * by property-name strings, so renaming a model property silently breaks the link. Taps and picker
 * changes are forwarded to model methods (SelectLookType, SearchHouse, Save). The one piece of
 * logic kept here turns the chosen date-picker index into a formatted date on the model. The note
 * text is not bound and is read only when saving.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages.ClientSource
{
    public class TapLookPage : BaseContentPage
    {
        /// <summary>
        /// Built in SetUIsForThisView and read again only by the save handler, which passes its
        /// text to the model.
        /// </summary>
        private FenviVex.Control.NumberEditor _note;
        private Entry _tapLook;
        /// <summary>
        /// Null until a TapLookPageModel is assigned as BindingContext; handlers that dereference
        /// it without a check depend on that having happened.
        /// </summary>
        public FenviVex.PageModels.ClientSource.TapLookPageModel ViewModel => BindingContext as FenviVex.PageModels.ClientSource.TapLookPageModel;

        /// <summary>
        /// Exposes the viewing-number entry; the setter raises a change notification only when a
        /// different instance is assigned.
        /// </summary>
        public Entry tapLook
        {
            get { return _tapLook; }
            set
            {
                if (object.Equals(_tapLook, value))
                    return;
                _tapLook = value;
                OnPropertyChanged("tapLook");
            }
        }


        /// <summary>
        /// TitleName and titleThickness are assigned before InitTitleLayout runs. SetUIsForThisView
        /// places baseLayout into the page content, so the title layout is initialised first.
        /// </summary>
        public TapLookPage()
        {
            this.TitleName = "录带看";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            SetUIsForThisView();
        }

        void SetUIsForThisView()
        {
            var datePicker = new Control.CustomPicker
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                TextColor = Color.Red
            };

            // Items and selected index both come from the model; the change handler below reads
            // the index back from DateIndex, not from the picker.
            datePicker.SetBinding(Picker.ItemsSourceProperty, "DateList");
            datePicker.SetBinding(Picker.SelectedIndexProperty, "DateIndex");

            datePicker.SelectedIndexChanged += DatePicker_SelectedIndexChanged;

            var customInfo = new Label
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14
            };
            customInfo.SetBinding(Label.TextProperty, "customInfo");

            var customLevel = new Control.LabelBorder
            {
                Margin = new Thickness(8, 0, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor=Color.FromHex("#ffa509"),
            };
            // Both the text and the tint of the badge follow the model, so level and colour change
            // together.
            customLevel.SetBinding(Control.LabelBorder.LabelTextProperty, "customLevel");
            customLevel.SetBinding(Control.LabelBorder.TintColorProperty, "customLevelColor");

            var customInfolay = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { UIFactory.CreateLabel("客源信息"), customInfo, customLevel }
            };

            var timeLay = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { UIFactory.CreateLabel("带看日期"), datePicker ,UIFactory.CreateNextImage()}
            };

            // Groups the client-info row and the date row with their separator lines so they can
            // be nested as one block in lookLay.
            var timelay = new StackLayout
            {
                Spacing = 0,
                Children = { customInfolay, UIFactory.CreateLine(), timeLay, UIFactory.CreateLine() }
            };

            var timePic = new Control.DouTimePicker
            {
                 Format = "HH:mm",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 80
            };
            timePic.SetBinding(TimePicker.TimeProperty, "Time");
            var couLay = new StackLayout
            {
                Spacing = 0,
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { UIFactory.CreateLabel("带看时间"), timePic }
            };

            var couNumb = new Entry
            {
                Placeholder = "请输入带看编号", PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 14,
                TextColor=Color.FromHex("#333333"),
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Assigned through the property so the change notification fires before the binding is
            // attached.
            tapLook = couNumb;
            tapLook.SetBinding(Entry.TextProperty, "TapLookNum");
            var clayout = new StackLayout()
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HeightRequest = 45,
                Children = { UIFactory.CreateLabel("带看编号"), tapLook }
            };

            var houseInfo = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment= TextAlignment.Center,
                Text = "请选择"
            };
            // The initial placeholder text stays visible until the SourceNum binding supplies a
            // value.
            houseInfo.SetBinding(Label.TextProperty, "SourceNum");
            var houseImage = new Image()
            {
                Source = "nextPage.png",
                WidthRequest = 10,
                HeightRequest = 10,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(5, 0, 0, 0)
            };

            var houseLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { UIFactory.CreateLabel("带看房源"),houseInfo, houseImage }
            };

            // The whole row reacts to taps, not just the label or arrow, and starts the model's
            // house search.
            var HouseLayoutGer = new TapGestureRecognizer();
            HouseLayoutGer.Tapped += HouseLayoutGer_Tapped;
            houseLayout.GestureRecognizers.Add(HouseLayoutGer);

            // SelectedIndex starts at -1, so the Title text serves as a prompt and no type is
            // selected until the user picks one.
            var lookPicker= new Control.CustomPicker
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                SelectedIndex=-1,
                Title="二手带看",
                TextAlignment = TextAlignment.End,
            };
            lookPicker.SelectedIndexChanged += LookPicker_SelectedIndexChanged;
            // Items come from the model; a change of the list can reset the selection, which the
            // handler ignores when the index is -1.
            lookPicker.SetBinding(Picker.ItemsSourceProperty, "LookNameList");

            var lookImage = new Image()
            {
                Source = "nextPage.png",
                WidthRequest = 10,
                HeightRequest = 10,
                Aspect = Aspect.AspectFit,
                Margin = new Thickness(5, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center,
            };

            var lookLayout = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HeightRequest = 45,
                Padding = new Thickness(15, 0, 15, 0),
                Children = { UIFactory.CreateLabel("带看类型"), lookPicker, lookImage }
            };

            var lookLay = new StackLayout
            {
                Spacing = 0,
                Children = { timelay, couLay, UIFactory.CreateHorLine(), clayout, UIFactory.CreateHorLine(), houseLayout, UIFactory.CreateHorLine(), lookLayout }
            };


            // The 500 passed to the constructor and ContNumbers are kept equal; change both
            // together.
            _note = new Control.NumberEditor(500)
            {

                HeightRequest = 300,
                PlacString = "请输入带看结果!",
                ContNumbers = 500,
                Margin = new Thickness(15, 10, 15, 0)
            };

            // Sits outside the ScrollView in mainLayout, so the completion bar stays at the bottom
            // while the form scrolls.
            var doneLabel = new Label
            {
                Text = "完成  ",
                HeightRequest = 49,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                TextColor = Color.White,
                FontSize = 18,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            var SaveBtnGer = new TapGestureRecognizer();
            SaveBtnGer.Tapped += SaveBtnGer_Tapped;
            doneLabel.GestureRecognizers.Add(SaveBtnGer);


            var contLayout = new StackLayout
            {
                Spacing = 0,
                Children = {
                    lookLay,UIFactory.CreateLine(),UIFactory.CreateLine(),_note }
            };

            // Only the form content scrolls; baseLayout and doneLabel stay fixed.
            var scrll = new ScrollView { Content = contLayout };

            var mainLayout = new StackLayout
            {
                Spacing = 0,
                Children = { baseLayout, scrll, doneLabel }
            };
            Content = mainLayout;
        }

        /// <summary>
        /// An index of -1 means nothing is selected, for example the initial state or a reset list,
        /// so the model is told only about a real choice. Unlike the date handler, this one does
        /// not check for a missing view model.
        /// </summary>
        private void LookPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var picker = sender as Picker;
            var selectIndex = picker.SelectedIndex;
            if (selectIndex != -1)
            {
                ViewModel.SelectLookType(selectIndex);
            }
        }

        /// <summary>
        /// Passes the note text directly because _note has no binding; the model receives the rest
        /// of the form through its bound properties.
        /// </summary>
        void SaveBtnGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.Save(_note.ContentTextStr);
        }

        void HouseLayoutGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.SearchHouse();
        }

        void HouseInfo_Unfocused(object sender, FocusEventArgs e)
        {
        }

        void HouseInfo_Focused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Turns the picker position into a date string on the model: index 0 is today, 1 is the
        /// previous day and 2 is two days back, each formatted yyyy.MM.dd. Any other index,
        /// including -1 when nothing is selected, leaves Date unchanged. The null check covers the
        /// event firing before a binding context is set.
        /// </summary>
        void DatePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ViewModel == null)
                return;
            // Reads DateIndex from the model rather than the sender, so the result depends on the
            // SelectedIndex binding having already written the new index back.
            switch (ViewModel.DateIndex)
            {
                case 0:
                    ViewModel.Date = DateTime.Now.ToString("yyyy.MM.dd");
                    break;
                case 1:
                    ViewModel.Date = DateTime.Now.AddDays(-1.0).ToString("yyyy.MM.dd");
                    break;
                case 2:
                    ViewModel.Date = DateTime.Now.AddDays(-2.0).ToString("yyyy.MM.dd");
                    break;
                default:
                    break;
            }
        }
    }
}
