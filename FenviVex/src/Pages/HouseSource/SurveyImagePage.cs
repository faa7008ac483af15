/*
 * Builds a page with a tip label, an image picker and a save bar, each bound by property name to
 * whatever SurveyImagePageModel is later set as BindingContext. The picker's Listener callback
 * copies its current selection into the model's SelectImageList, so the model holds the picked
 * images when the bound SaveCommand runs. Each time the page appears with a model whose Title is
 * non-empty, the header is rebuilt under that title.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource;
using Xamarin.Forms;
using static FenviVex.PageModels.HouseSource.SurveyImagePageModel;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// 实勘图片
    /// </summary>
    public class SurveyImagePage : BaseContentPage
    {
        private AddImgWithWarpView _ImageControl;

        /// <summary>
        /// Null until a SurveyImagePageModel is assigned as BindingContext, and also null if the
        /// context is of another type.
        /// </summary>
        public SurveyImagePageModel ViewModel
        {
            get
            {
                return BindingContext as SurveyImagePageModel;
            }
        }

        public SurveyImagePage()
        {

            titleThickness = new Thickness(0, 0, 40, 0);

            // Runs before baseLayout is added to the stack below, so the header exists when the
            // page is first shown, even though OnAppearing may rebuild it later.
            InitTitleLayout();

            var tip = new Label
            {
                FontSize = 14,
                Margin = new Thickness(15, 15, 0, 0),
                TextColor = Color.FromHex("#333333"),
                LineBreakMode = LineBreakMode.NoWrap,
            };
            tip.SetBinding(Label.TextProperty, "Tip");

            _ImageControl = new AddImgWithWarpView(5, true)
            {
                Margin = new Thickness(15, 15, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // Subscribed before the bindings, so the page keeps the model's SelectImageList in
            // step with the picker whenever the control raises Listener.
            _ImageControl.Listener += noteMe;
            // ImageList and MaxCount are looked up on the BindingContext, so they take effect only
            // once a model with those properties is attached.
            _ImageControl.SetBinding(AddImgWithWarpView.ItemsSourceProperty, "ImageList");
            _ImageControl.SetBinding(AddImgWithWarpView.MaxImgNumsProperty, "MaxCount");

            var choose = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 49,
                Text = "保存",
                TextColor = Color.FromHex("#ffffff"),
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };

            var choose_Tapped = new TapGestureRecognizer();
            // The tap only forwards to the model's SaveCommand; the page itself does no saving.
            choose_Tapped.SetBinding(TapGestureRecognizer.CommandProperty, "SaveCommand");
            choose.GestureRecognizers.Add(choose_Tapped);

            var stack = new StackLayout()
            {
                Spacing = 0,
            };
            // Order of Children is top to bottom: header, tip, picker, then the save bar pushed to
            // the end by EndAndExpand.
            stack.Children.Add(baseLayout);
            stack.Children.Add(tip);
            stack.Children.Add(_ImageControl);
            stack.Children.Add(choose);

            Content = stack;

        }

        private void noteMe()
        {
            // Assigns the control's current list reference to the model.
            ViewModel.SelectImageList = _ImageControl.SelectImageList;
        }

        protected override void OnAppearing()
        {
            // Skipped when no model is bound or the title is empty, which leaves the header as
            // built in the constructor.
            if (ViewModel != null && !string.IsNullOrEmpty(ViewModel.Title))
            {
                this.TitleName = this.ViewModel.Title;
                this.titleThickness = new Thickness(0, 0, 40, 0);

                // baseLayout is emptied back to front before InitTitleLayout runs again, so the
                // rebuild starts from an empty container.
                if (this.baseLayout.Children.Count != 0)
                {
                    for (int index = this.baseLayout.Children.Count - 1; index >= 0; index--)
                    {
                        this.baseLayout.Children.RemoveAt(index);
                    }
                }
                this.InitTitleLayout();
            }
        }
    }
}
