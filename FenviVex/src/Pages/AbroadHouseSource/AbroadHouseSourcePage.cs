/*
 * Builds the overseas new-house list page entirely in code: a custom orange navigation bar with
 * back, search and history actions, a ListView of houses, and an empty-data view that sits in the
 * same grid cell as the list. Every visible state and every tap is routed through bindings to
 * AbroadHouseSourcePageModel properties and commands by name, so the page itself holds almost no
 * data. Paging is driven from the page: when the last row appears, the handler works out the next
 * page index from the current item count and asks the view model to load it.
 */
using System;
using System.Linq;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Services;
using FenviVex.Services.AbroadHouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.AbroadHouseSource
{   //海外新房 数据列表
    
    /// <summary>
    /// The list and empty view share one grid cell, so which one shows depends only on the
    /// IsShowContentListV and isNullLayout bindings.
    /// </summary>
    public class AbroadHouseSourcePage : BaseContentPage
    {
        /// <summary>
        /// Root container holding the navigation bar above the list grid; it is assigned to Content
        /// at the end of the constructor.
        /// </summary>
        private StackLayout RootStackL;
        private ListView _showContentListV;
        private StackLayout _navBarView; // 导航栏，顶部右侧“历史报备” 按钮
        /// <summary>
        /// Evaluates to null when the BindingContext is not an AbroadHouseSourcePageModel, which
        /// the paging handler relies on being caught.
        /// </summary>
        private AbroadHouseSourcePageModel SelfViewModel => BindingContext as AbroadHouseSourcePageModel;



        /// <summary>
        /// The equality check means assigning the same ListView instance again raises no
        /// property-changed notification.
        /// </summary>
        private ListView ShowContentListV { get => _showContentListV; set {
                if (Equals(_showContentListV, value))
                { 
                    return;
                }

                _showContentListV = value;
                OnPropertyChanged(nameof(ShowContentListV));
            } }



        private StackLayout NavBarView { get => _navBarView; set {
                if (Equals(_navBarView, value))
                {
                    return;
                }

                _navBarView = value;
                OnPropertyChanged(nameof(NavBarView));
            } }






        /// <summary>
        /// The order matters: the navigation bar and list must exist before they are placed into
        /// the layouts built at the end, because the collection initializers read the properties at
        /// that point.
        /// </summary>
        public AbroadHouseSourcePage()
        {
            //隐藏原生导航栏
            NavigationPage.SetHasNavigationBar(this, false);
            //获取自定义导航栏
            NavBarView = SetCoustomNavBar();

            // Paging depends on this handler, which fires as each row scrolls into view.
            ShowContentListV = UIFactory.BuildListView();
            /// ItemAppearing数据 分页 加载
            /// 网上搜索到的2种思路：
            /// 1. 观察最后条目 2. 观察最后条目前3条  ；
            ShowContentListV.ItemAppearing += ShowContentListV_ItemAppearing;
            // The footer is where the "没有更多" message appears once paging finds no further full
            // page.
            var footer = UIFactory.SetFotter();
            ShowContentListV.Footer = footer;
          
            ShowContentListV.ItemTemplate = new DataTemplate(typeof(Views.AbroadHouseCell));
            ShowContentListV.Margin = new Thickness(0, 15, 0, 0);
        
            // These paths must match view-model property names exactly; a misspelt path fails
            // silently and leaves the list empty or never refreshing.
            ShowContentListV.SetBinding(ListView.ItemsSourceProperty, "AbroadHouseList");
            ShowContentListV.SetBinding(ListView.IsVisibleProperty, "IsShowContentListV");
            ShowContentListV.SetBinding(ListView.RefreshCommandProperty, "ListVRefreshComm");
            ShowContentListV.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");


            // Both children are placed at row 0, column 0, so the empty view overlays the list
            // rather than stacking under it.
            var RootContentG = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    {ShowContentListV,0,0 },
                    {SetNullDataView(),0,0 },
                }
            };

            RootStackL = new StackLayout
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Children =
                {
                    NavBarView,
                    RootContentG,
                }
            };

            Content = RootStackL;
        }

        //监听是否滑动到最后，取数据进行分页
        /// ItemAppearing数据 分页 加载
        /// 网上搜索到的2种思路：
        /// 1. 观察最后条目 2. 观察最后条目前3条  ；


     
        private async void ShowContentListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Any exception, including a null item or empty list, ends the handler without loading
            // or changing the footer.
            try
            {
                // Items that are not AbroadHouseData become null here, and reading HouseId then
                // throws into the catch.
                var self = e.Item as AbroadHouseData;
                // Only the appearance of the row whose HouseId matches the last list entry
                // triggers paging; other rows are ignored.
                if (self.HouseId == SelfViewModel.AbroadHouseList.LastOrDefault().HouseId)//出现最后一条
                {
                    // A positive multiple of 10 is taken to mean the last page came back full, so
                    // another page may exist; e.g. 25 items goes to the else branch.
                    if (SelfViewModel.AbroadHouseList.Count > 0 && SelfViewModel.AbroadHouseList.Count % 10 == 0)
                    {
                        // Integer division gives the next page index, e.g. 20 items yields
                        // pageIndex 2.
                        int pageIndex = SelfViewModel.AbroadHouseList.Count / 10;
                        await SelfViewModel.LoadAbroadHouseData(pageIndex, false, false);
                    }
                    else
                    {
                        // These footer flags are set through ViewModel rather than SelfViewModel.
                        ViewModel.IsFooterShow = true;
                        ViewModel.FooterLabel = "没有更多";
                    }
                }
            }
            catch (Exception)
            {

            }      
        }






        /// <summary>
        /// Adds no behaviour beyond the base page.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }



        /// <summary>
        /// Builds the navigation row: back image, search bar framed by two edge images, and the
        /// "历史报备" label, each wired to a command by binding name.
        /// </summary>
        private StackLayout SetCoustomNavBar()
        {
            var searchImage = new Image()
            {
                Source = "topSearch",
                WidthRequest = 20,
                HeightRequest = 22,
                Aspect = Aspect.AspectFit,
                HorizontalOptions=LayoutOptions.Start
            };

            var SearchLable = new Label()
            {
                Text = "请输入国家名或楼盘名称搜索",
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment =TextAlignment.Center,

                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Fill,

                FontSize=11,
                LineBreakMode=LineBreakMode.NoWrap,
                TextColor = Color.FromHex("#afafaf"),
            };

            var LeftImg = new Image
            {
                Source = "left.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill,
            };
            // The same image as LeftImg, rotated 180 degrees so the two ends of the search bar
            // mirror each other.
            var RightImg = new Image
            {
                Source = "left.png",
                HeightRequest = 32,
                Rotation = 180,
                Aspect = Aspect.Fill,
            };


            var searchGroupContent = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,

                Padding = new Thickness(15, 5, 15, 5),
                Children =
                {
                    searchImage,
                    SearchLable,
                },
                BackgroundColor = Color.White,
                HeightRequest=30,
            };


            // On iOS, for the "IPHONE_SIZE_4.0" device type string, padding and spacing are
            // tightened to 10 and 5 from 15 and 10.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var _deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                //判断当前设备
                var deviceType = _deviceTypServer.GetDeviceTypeStrFunc();
                if (deviceType == "IPHONE_SIZE_4.0")
                {
                    searchGroupContent.Padding = new Thickness(10, 5, 10, 5);
                    searchGroupContent.Spacing = 5;
                }
            }


            // One recognizer instance is shared by three views so a tap on the label, inner stack
            // or outer stack all run SearchBarStackLGerCommand.
            var tapGestureRecognizerforSearchStacl = new TapGestureRecognizer();
            tapGestureRecognizerforSearchStacl.SetBinding(TapGestureRecognizer.CommandProperty, "SearchBarStackLGerCommand");
            searchGroupContent.GestureRecognizers.Add(tapGestureRecognizerforSearchStacl);
            
            // Added to the label too, so taps that land on the text run the same command.
            SearchLable.GestureRecognizers.Add(tapGestureRecognizerforSearchStacl);//lable标签也绑定stack手势
            
            var searchStackL = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Spacing = 0,
                Children =
                {
                    LeftImg,
                    searchGroupContent,
                    RightImg,
                }
            };
            // Taps on the edge images fall through to this outer stack, which runs the same search
            // command.
            searchStackL.GestureRecognizers.Add(tapGestureRecognizerforSearchStacl); //stacklayout绑定未命中手势，此时触发stack的绑定事件


            
         

            ///终止 搜索栏布局设置





            // 4.返回上级按钮 左侧按钮
            var previouImage = new Image
            {
                Source = "returnPreviou.png",
                HorizontalOptions=LayoutOptions.Start,
            };
            // Binds to goBackImgVLGerCommand on the view model; the page itself performs no
            // navigation.
            var previouTapg = new TapGestureRecognizer();
            previouTapg.SetBinding(TapGestureRecognizer.CommandProperty, "goBackImgVLGerCommand");
            previouImage.GestureRecognizers.Add(previouTapg);

            // 5.编辑按钮 右侧按钮
            var editLabel = new Label
            {
                Text = "历史报备",
                TextColor = Color.White,
                LineBreakMode = LineBreakMode.NoWrap,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.End,
                FontSize = 12
            };
            // Binds the "历史报备" label to historyLabGerComm.
            var editTaptap = new TapGestureRecognizer();
            editTaptap.SetBinding(TapGestureRecognizer.CommandProperty, "historyLabGerComm");
            editLabel.GestureRecognizers.Add(editTaptap);


            //6.导航栏的布局
            var row1StackL = new StackLayout
            {
                Children =
                {
                    previouImage,
                    searchStackL,
                    editLabel,
                },
                HorizontalOptions = LayoutOptions.Fill,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 21, 15, 15),
                BackgroundColor = Color.FromHex("#ffa509"),
                Spacing=15,

            };

            // The device service is resolved again here; for "IPHONE_SIZE_5.8" the top padding
            // grows from 21 to 44 while the other sides stay at 15.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var _deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                //判断当前设备
                var deviceType = _deviceTypServer.GetDeviceTypeStrFunc();
                // Any other iOS device type string keeps the default padding.
                if (deviceType == "IPHONE_SIZE_5.8")
                {
                    row1StackL.Padding = new Thickness(15, 44, 15, 15);
                }
            }


            return row1StackL;
        }


        //空数据时展示
        private StackLayout SetNullDataView()
        {

            // The literal Source is only the initial value; the binding set below takes over once
            // the view model supplies nullListImageSource.
            var ImageNullData = new Image
            {
                HeightRequest = 182,
                WidthRequest = 205,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Source = "houseNull.png",
                Aspect = Aspect.AspectFit,
            };

            // Two-way mode lets an image source change made on the view side flow back to
            // nullListImageSource.
            ImageNullData.SetBinding(Image.SourceProperty, "nullListImageSource", BindingMode.TwoWay);
            // iOS gets 120 top margin against 100 elsewhere; bottom margin is 30 on both.
            if (Device.RuntimePlatform == Device.iOS)
            {
                ImageNullData.Margin = new Thickness(0, 120, 0, 30);
            }
            else
            {
                ImageNullData.Margin = new Thickness(0, 100, 0, 30);
            }

            var LabelNullData = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14,
                Text = "暂无海外新房信息",
                Margin = new Thickness(0, 0, 0, 14),
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Start,
            };
            // The bound nullListLabelText replaces "暂无海外新房信息" whenever the view model provides it.
            LabelNullData.SetBinding(Label.TextProperty, "nullListLabelText");

            var LabelrefreshData = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 125,
                HeightRequest = 35,
                FontSize = 14,
                Text = "刷新重试",
                TextColor = Color.FromHex("#ffa509"),
                BackgroundColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
            };
            // The orange background showing through 1-unit padding around the white label draws a
            // thin border around the retry button.
            var FrameRefreshData = new StackLayout
            {
                WidthRequest = 125,
                HeightRequest = 35,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Children =
                {
                    LabelrefreshData,
                }
            };
            // The tap is on the outer stack, so a tap anywhere inside the bordered area runs
            // RefreshBtnCommand.
            var TpgInFrame = new TapGestureRecognizer();
            TpgInFrame.SetBinding(TapGestureRecognizer.CommandProperty, "RefreshBtnCommand");
            FrameRefreshData.GestureRecognizers.Add(TpgInFrame);
            // The retry button can be hidden independently of the rest of the empty view through
            // isRefreshBtn.
            FrameRefreshData.SetBinding(StackLayout.IsVisibleProperty, "isRefreshBtn");




            // Stacks image, message and retry button with no spacing, so vertical gaps come only
            // from the margins set above.
            var NullDataView = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    ImageNullData,
                    LabelNullData,
                    FrameRefreshData,
                },

            };
            // Visibility of the whole empty view follows isNullLayout.
            NullDataView.SetBinding(StackLayout.IsVisibleProperty, "isNullLayout");
            return NullDataView;
        }






    }
}
