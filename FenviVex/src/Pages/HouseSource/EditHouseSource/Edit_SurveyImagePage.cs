/*
 * Lets the user pick survey images and save them. Everything is driven through data bindings to an
 * Edit_SurveyImagePageModel that is supplied as the BindingContext. The caption, the image list,
 * the image limit and the save command all come from binding paths, so the constructor only builds
 * views. When the picker raises Listener, noteMe copies its selection into the view model, and
 * tapping the save bar runs the bound SaveCommand. The title is not known at construction, so it
 * is applied in OnAppearing.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource.EditHouseSource;
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    public class Edit_SurveyImagePage : BaseContentPage
    {
        AddImgWithWarpView _ImageControl;
        
        /// <summary>
        /// This is null until a BindingContext of this type is assigned, which is why it is read
        /// only in noteMe and OnAppearing and never in the constructor.
        /// </summary>
        public Edit_SurveyImagePageModel ViewModel {
            get {
               return this.BindingContext as Edit_SurveyImagePageModel;
            }
           
        }
        public Edit_SurveyImagePage()
        {
            this.titleThickness = new Thickness(0, 0, 40, 0);     
            this.InitTitleLayout();
            var label = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(15, 15, 0, 0)
            };
            label.SetBinding(Label.TextProperty, "Tip");
          
            // ItemsSource and MaxImgNums follow the view model's ImageList and MaxCount each time
            // the BindingContext changes.
            _ImageControl = new AddImgWithWarpView(5, true)
            {
                Margin = new Thickness(15, 15,0,0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            _ImageControl.Listener += noteMe;
            _ImageControl.SetBinding(AddImgWithWarpView.ItemsSourceProperty, "ImageList");
            _ImageControl.SetBinding(AddImgWithWarpView.MaxImgNumsProperty, "MaxCount");
            // A label with a tap gesture acts as the save button. EndAndExpand, together with zero
            // stack spacing, pins this 49-unit bar to the bottom of the page.
            var saveLabel = new Label()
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

            var tapGesture = new TapGestureRecognizer();
            tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, "SaveCommand");
            saveLabel.GestureRecognizers.Add(tapGesture);
            var layout = new StackLayout()
            {
                Spacing = 0,
                Children =
                    {
                        this.baseLayout,
                        label,
                        this._ImageControl,
                        saveLabel
                    }
            };
            this.Content = layout;

        }

        /// <summary>
        /// ViewModel must be set by the time the picker fires. The view model holds the selection
        /// from the most recent Listener call.
        /// </summary>
        void noteMe()
        {
            ViewModel.SelectImageList = _ImageControl.SelectImageList;
        }
        protected override void OnAppearing()
        {
            if (ViewModel != null
                && !String.IsNullOrEmpty(ViewModel.Title)
                )
            {

                TitleName = ViewModel.Title;
                titleThickness = new Thickness(0, 0, 40, 0);
                // The title bar is rebuilt from scratch. Removing children from the last index
                // down keeps every remaining index valid, and InitTitleLayout then builds the bar
                // again with the new TitleName.
                if (baseLayout.Children.Count != 0)
                {
                    for (int i = baseLayout.Children.Count - 1; i >= 0; i--)
                    {
                        baseLayout.Children.RemoveAt(i);
                    }
                }
                InitTitleLayout();
            }
            
        }

    }
}
