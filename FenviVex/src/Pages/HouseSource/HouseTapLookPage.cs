/*
 * Builds a form page in code whose controls bind by property name to a HouseTapLookPageModel taken
 * from BindingContext, and passes user actions on to that model. The constructor sets the title
 * fields, calls InitTitleLayout, then SetUIsForThisView. That method stacks labelled rows:
 * property info, a date picker, a time picker, an order-number entry, a tappable customer row and
 * a type picker. Below them sit a note editor inside a scroll view and a bottom save label. Event
 * handlers turn picker indexes and taps into view-model calls: a date index becomes a date counted
 * back from now, a type index goes to SelectLookType, and save hands over the note text.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// Every binding path set below resolves only once a HouseTapLookPageModel is assigned as
    /// BindingContext; until then the bound controls show their defaults.
    /// </summary>
    public class HouseTapLookPage : BaseContentPage
    {
        /// <summary>
        /// 获取视图模型
        /// </summary>
        public HouseTapLookPageModel ViewModel
        {
            get
            {
                // The as-cast yields null when BindingContext is unset or of another type, which
                // is why several handlers test ViewModel before use.
                return this.BindingContext as HouseTapLookPageModel;
            }
        }

        Entry _tapLook;
        public Entry tapLook
        {
            get { return _tapLook; }
            set
            {
                // Reassigning the same Entry returns early, so PropertyChanged is raised only on a
                // real change.
                if (Object.Equals(_tapLook, value))
                    return;
                _tapLook = value;
                OnPropertyChanged("tapLook");
            }
        }

        Label _customNum;
        public Label customNum
        {
            get { return _customNum; }
            // The setter is private, so only this page assigns the label, and it does so once in
            // SetUIsForThisView.
            private set
            {
                if (Object.Equals(_customNum, value))
                    return;
                _customNum = value;
                OnPropertyChanged("customNum");
            }
        }

        /// <summary>
        /// The note editor is kept in a field because the save handler reads its text directly
        /// instead of through a binding.
        /// </summary>
        NumberEditor _note;
        public HouseTapLookPage()
        {
            // The title fields are assigned before InitTitleLayout runs.
            this.TitleName = "录带看";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();
            this.SetUIsForThisView();
        }

        private void SetUIsForThisView()
        {
            // The top row pairs a fixed left caption with a right-aligned label whose text comes
            // from RealtyInfo on the model.
            var vlhsource = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 45,
                Padding = new Thickness(15, 5, 15, 5)
            };
            var vlbleft = new Label()
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "房源信息",
                TextColor = Color.FromHex("#333333")
            };
            var vlbright = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "房源信息",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalTextAlignment = TextAlignment.End
            };
            vlhsource.Children.Add(vlbleft);
            vlhsource.Children.Add(vlbright);
            vlbright.SetBinding(Label.TextProperty, "RealtyInfo");

            var DatePkA = new CustomPicker()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                TextColor = Color.Red,
            };
            // The picker's choices come from DateList, and its selection is bound to DateIndex.
            // The change handler then reads DateIndex from the model rather than from the picker.
            DatePkA.SetBinding(Picker.ItemsSourceProperty, "DateList");
            DatePkA.SetBinding(Picker.SelectedIndexProperty, "DateIndex");
            DatePkA.SelectedIndexChanged += DatePicker_SelectedIndexChanged;

            StackLayout layout_date = CreateBaseLayout("带看日期");
            layout_date.Children.Add(DatePkA);

            // Format HH:mm shows a 24-hour time, for example 14:05 rather than 2:05 PM.
            var layout_time = new DouTimePicker()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Format = "HH:mm",
            };
            // The picked time is bound to CustomTime; the date part is kept separately in
            // CustomDate, set by DatePicker_SelectedIndexChanged.
            layout_time.SetBinding(TimePicker.TimeProperty, "CustomTime");

            StackLayout layout_customlook = CreateBaseLayout("带看时间");
            layout_customlook.Children.Add(layout_time);

            // Assigning through the tapLook property raises PropertyChanged for tapLook; the entry
            // text is bound to TapLookNum.
            tapLook = new Entry()
            {
                Placeholder = "请输入带看单号",
                WidthRequest = 120,
                PlaceholderColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            tapLook.SetBinding(Entry.TextProperty, "TapLookNum");

            StackLayout layout_box = CreateBaseLayout("带看单号");
            layout_box.Children.Add(tapLook);

            customNum = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            // The customer label only displays CustomNum; a customer is chosen by tapping the row,
            // not by typing.
            customNum.SetBinding(Label.TextProperty, "CustomNum");

            var Forward = new Image
            {
                Source = "nextPage.png",
                WidthRequest = 10,
                HeightRequest = 10,
                Aspect = Aspect.Fill,
            };

            var customLayout = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            customLayout.Children.Add(customNum);
            customLayout.Children.Add(Forward);
            // The tap recognizer sits on the container holding both the label and the arrow image,
            // so a tap on either one starts SearchCustomAsync.
            var customGer = new TapGestureRecognizer();
            customGer.Tapped += CustomGer_Tapped;

            customLayout.GestureRecognizers.Add(customGer);

            StackLayout customFirend = CreateBaseLayout("带看客户");
            customFirend.Children.Add(customLayout);

            // SelectedIndex starts at -1, so no type is preselected and the Title text is shown
            // until the user picks one; the handler ignores -1.
            var pick = new CustomPicker()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                SelectedIndex = -1,
                Title = "二手带看",
                TextAlignment = TextAlignment.End
            };
            pick.SelectedIndexChanged += LookPicker_SelectedIndexChanged;
            pick.SetBinding(Picker.ItemsSourceProperty, "LookNameList");

            var picture = new Image
            {
                Source = "nextPage.png",
                WidthRequest = 10,
                HeightRequest = 10,
                Aspect = Aspect.Fill,
                Margin = new Thickness(5, 0, 0, 0)
            };

            StackLayout lookTypeLayout = CreateBaseLayout("带看类型");
            lookTypeLayout.Children.Add(pick);
            lookTypeLayout.Children.Add(picture);

            // Each row is followed by a separator from UIFactory.CreateLine, which gives the
            // alternating row/line order built below.
            var pageLayout = new StackLayout() { Spacing = 0 };
            pageLayout.Children.Add(vlhsource);
            pageLayout.Children.Add(UIFactory.CreateLine());
            pageLayout.Children.Add(layout_date);
            pageLayout.Children.Add(UIFactory.CreateLine());
            pageLayout.Children.Add(layout_customlook);
            pageLayout.Children.Add(UIFactory.CreateLine());
            pageLayout.Children.Add(layout_box);
            pageLayout.Children.Add(UIFactory.CreateLine());
            pageLayout.Children.Add(customFirend);
            pageLayout.Children.Add(UIFactory.CreateLine());
            pageLayout.Children.Add(lookTypeLayout);
            pageLayout.Children.Add(UIFactory.CreateLine());

            var l_noteText = new Label()
            {
                TextColor = Color.FromHex("#333333"),
                Margin = 15,
                Text = "带看情况",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
            };

            // The editor is built with 500 and also gets ContNumbers 500; its text is read at save
            // time through ContentTextStr.
            _note = new NumberEditor(500)
            {
                HeightRequest = 300,
                PlacString = "请输入带看结果!",
                ContNumbers = 500,
                Margin = new Thickness(15, 0, 15, 0)
            };

            var saveButton = new Label()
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
            var saveGer = new TapGestureRecognizer();
            saveGer.Tapped += SaveBtnGer_Tapped;
            saveButton.GestureRecognizers.Add(saveGer);

            // Only the form rows and the note editor scroll; the save label sits outside the
            // ScrollView with EndAndExpand, so it stays at the bottom of the page.
            var scrollLayout = new ScrollView();
            scrollLayout.Content = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    pageLayout,
                    UIFactory.CreateLine(),
                    l_noteText,
                    _note,
                }
            };


            // The page content stacks the title layout, the scrolling form and the save label,
            // with no spacing between them.
            this.Content = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    this.baseLayout,
                    scrollLayout,
                    saveButton
                }
            };
        }

        private void LookPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.ViewModel != null)
            {
                var pickflag = sender as Picker;
                // This handler is attached only to the type picker, so sender is that picker and
                // the cast yields it.
                int flagindex = pickflag.SelectedIndex;

                // An index of -1 means nothing is selected, for example the initial state, and is
                // not passed to the model.
                if (flagindex != -1)
                {
                    ViewModel.SelectLookType(flagindex);
                }
            }
        }

        private void SaveBtnGer_Tapped(object sender, EventArgs e)
        {
            // The note text is taken from the editor at the moment of the tap and passed to Save
            // together with whatever the bindings have already written to the model.
            ViewModel.Save(_note.ContentTextStr);
        }

        private void CustomGer_Tapped(object sender, EventArgs e)
        {
            // A tap on the customer row delegates the whole lookup to the view model; the page
            // itself does not change customNum here.
            ViewModel.SearchCustomAsync();
        }

        private void CustomeInfo_UnfocusedAsync(object sender, FocusEventArgs e)
        {
            // The handler returns early when no model is bound.
            if (this.ViewModel == null)
            {
                return;
            }

            ViewModel.SearchCustomAsync();

            string.Compare(customNum.Text.ToString(), ViewModel._model.CustomerSourceNum);
        }

        private void DatePicker_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (this.ViewModel != null)
            {
                // The index maps to a day offset from the current time: 0 keeps now, 1 gives now
                // minus one day, 2 gives now minus two days. For example, index 1 picked at 10:00
                // on a Tuesday sets Monday 10:00. Any other index, including -1, leaves CustomDate
                // unchanged.
                switch (this.ViewModel.DateIndex)
                {
                    case 0:
                        this.ViewModel.CustomDate = DateTime.Now;
                        break;
                    case 1:
                        this.ViewModel.CustomDate = DateTime.Now.AddDays(-1);
                        break;
                    case 2:
                        this.ViewModel.CustomDate = DateTime.Now.AddDays(-2);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds one fixed-height horizontal row with padding on the sides and the caption label
        /// from UIFactory as its first child. Callers append their right-hand controls to Children
        /// after it.
        /// </summary>
        private StackLayout CreateBaseLayout(string leftText)
        {
            var layout = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 46,
                Padding = new Thickness(15, 0, 15, 0),
                Children =
                                    {
                                        UIFactory.CreateLabel(leftText)
                                    }
            };
            return layout;
        }
    }
}
