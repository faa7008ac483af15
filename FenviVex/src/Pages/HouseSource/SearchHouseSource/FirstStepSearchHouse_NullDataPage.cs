/*
 * Builds the page shown when a house search returns no results: a custom orange navigation bar
 * above a centred gray message asking the user to change the criteria. The constructor builds the
 * whole view tree in code, and most controls get their text, visibility, rotation or commands
 * through string-named bindings to FirstStepSearchHouse_NullDataPageModel. The search entry does
 * not search here: focusing it or tapping the search icon calls the page model's
 * GoSearchHomePageFunc.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using FFImageLoading.Forms;
using CarouselView.FormsPlugin.Abstractions;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource.SearchHouseSource;
using FreshMvvm;
using FenviVex.Services;

namespace FenviVex.Pages.HouseSource.SearchHouseSource
{
    public class FirstStepSearchHouse_NullDataPage:BaseContentPage
    {
        /// <summary>
        /// Returns null when the BindingContext is not a FirstStepSearchHouse_NullDataPageModel, so
        /// the event handlers that call through it need that model to be set as the BindingContext
        /// before the user interacts.
        /// </summary>
        private FirstStepSearchHouse_NullDataPageModel SelfViewMode
        {
            get { return this.BindingContext as FirstStepSearchHouse_NullDataPageModel; }
        }

        public FirstStepSearchHouse_NullDataPage()
        {
            // Bindings set during construction resolve once a BindingContext is assigned later, so
            // building the UI here needs no model yet.
            this.SetUIsForThisView();
        }

        /// <summary>
        /// 设置ui的方法
        /// </summary>
        private void SetUIsForThisView()
        {
            // The 100-unit left and right margins narrow the width the message can wrap in, so it
            // breaks into several centred lines.
            Label label = new Label
            {
                Text = "没有找到符合条件的房源,您可以换个条件再试试",
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                LineBreakMode = LineBreakMode.WordWrap,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(100, 0, 100, 0),
            };
            // Zero spacing keeps the content area flush under the navigation bar.
            StackLayout sl = new StackLayout { Spacing = 0 };
            sl.Children.Add(this.SetCoustomNavBar());
            // The wrapper fills the height left under the bar, which lets CenterAndExpand on the
            // label centre it vertically in that space rather than in the whole page.
            sl.Children.Add(new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand, Children = { label } });
            base.Content = sl;
        }

        /// <summary>
        /// 设置自定义的ui的方法
        /// </summary>
        /// <returns></returns>
        private StackLayout SetCoustomNavBar()
        {
            EntryExt tb = new EntryExt
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入小区或商圈名称搜索",
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf"),
            };
            // The entry sits inside a ScrollView with a 120 width request, so long text stays
            // within the bar.
            ScrollView scrollView = new ScrollView
            {
                WidthRequest = 120,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = tb,
            };
            // Focusing the entry goes straight to the search home page, so the entry works as a
            // launcher rather than a place to type.
            tb.Focused += TopSearchBar_Focused;
            // Binding paths are plain strings; renaming the model property breaks the binding
            // without a compile error.
            tb.SetBinding(Entry.TextProperty, "TopSearchBarText");

            // iOS listens to the entry's Completed event, while every other platform listens to
            // the EntryExt SearchPressed event.
            if (Device.RuntimePlatform == Device.iOS)
            {
                tb.Completed += TopSearchBar_Completed;
            }
            else
            {
                tb.SearchPressed += Search_Droid;
            }
            Image lastRg = new Image { Source = "left.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            Image rgStep = new Image { Source = "right.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            Label searchTypLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 13,
            };
            searchTypLabel.SetBinding(Label.TextProperty, "TopSearchTypeStr");
            Image pullImgV = new Image
            {
                Source = "pullImgV",
                WidthRequest = 15,
                HeightRequest = 15,
                Aspect = Aspect.AspectFit,

            };
            // The arrow's rotation follows the model's ImgVRotation value.
            pullImgV.SetBinding(Image.RotationProperty, "ImgVRotation");
            StackLayout slOfImgLabel = new StackLayout
            {
                Children = { searchTypLabel, pullImgV },
                Spacing = 3,
                Orientation = StackOrientation.Horizontal,
            };
            BoxView line = UIFactory.CreateVertLine();
            Image searchImgV = new Image { Source = "topSearch", WidthRequest = 20, HeightRequest = 22, Aspect = Aspect.AspectFit };
            TapGestureRecognizer searchTapGer = new TapGestureRecognizer();
            searchTapGer.Tapped += SearchTapGer_Tapped;
            searchImgV.GestureRecognizers.Add(searchTapGer);
            this._CleanImgV = new Image
            {
                Source = "deleteImage.png",
                HeightRequest = 22,
                WidthRequest = 20,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
            };
            _CleanImgV.SetBinding(VisualElement.IsVisibleProperty, "IsShowCleanItem");
            TapGestureRecognizer cleanTapGer = new TapGestureRecognizer();
            // The clear icon's visibility and tap action both come from the model, through
            // IsShowCleanItem and CleanImgVGerCommand.
            cleanTapGer.SetBinding(TapGestureRecognizer.CommandProperty, "CleanImgVGerCommand");
            _CleanImgV.GestureRecognizers.Add(cleanTapGer);
            StackLayout slOfInputArea = new StackLayout
            {
                Spacing = 10,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(10, 5, 10, 5),
                Children = { slOfImgLabel, line, searchImgV, scrollView, this._CleanImgV },
                BackgroundColor = Color.White,
                HeightRequest = 30,
            };

            // On iOS the spacing becomes UIFactory.SetOppositeValue(10), and when the resolved
            // device-type service returns exactly "IPHONE_SIZE_4.0" the horizontal padding shrinks
            // from 10 to 2.
            if (Device.RuntimePlatform == Device.iOS)
            {
                slOfInputArea.Spacing = UIFactory.SetOppositeValue(10);
                IDeviceTypServer ids = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string strFull = ids.GetDeviceTypeStrFunc();
                if (strFull == "IPHONE_SIZE_4.0")
                {
                    slOfInputArea.Padding = new Thickness(2, 5, 2, 5);
                }
            }

            StackLayout result = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children = { lastRg, slOfInputArea, rgStep },
            };
            Image goBackImg = new Image { Source = "return_new.png" };
            TapGestureRecognizer goBackTapGer = new TapGestureRecognizer();
            goBackTapGer.SetBinding(TapGestureRecognizer.CommandProperty, "GoBackImgVGerCommand");
            goBackImg.GestureRecognizers.Add(goBackTapGer);
            // The whole bar is the back button followed by the framed input bar, padded 15 on each
            // side and 21 at the top.
            StackLayout slAll = new StackLayout
            {
                Children = { goBackImg, result },
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 21, 15, 15),
                BackgroundColor = Color.FromHex("#ffa509"),
                HeightRequest = 33
            }; ;
            return slAll;
        }

        /// <summary>
        /// Assigned only in SetCoustomNavBar, so it is set once the constructor returns.
        /// </summary>
        private Image _CleanImgV;

        private void TopSearchBar_Focused(object sender, FocusEventArgs e)
        {
            SelfViewMode.GoSearchHomePageFunc();
        }

        /// <summary>
        /// 点击搜索按钮的时候去跳转页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchTapGer_Tapped(object sender, EventArgs e)
        {
            // Does the same as focusing the entry, so either gesture leads to the search home
            // page.
            SelfViewMode.GoSearchHomePageFunc();
        }

        /// <summary>
        /// android点击搜索
        /// </summary>
        public void Search_Droid()
        {
        }

        private void TopSearchBar_Completed(object sender, EventArgs e)
        {
        }
    }
}
