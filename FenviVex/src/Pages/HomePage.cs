/*
 * Builds the workbench home screen in code: a banner carousel, a grid of eight shortcut tiles, a
 * row of four personal-work cells and a list of overseas listings, all inside one ScrollView
 * placed under baseLayout. Tiles reach the MainPageModel through tap gestures bound to its
 * commands, while the four personal cells use transparent overlays whose tap passes an index to
 * MyWorkBreak. OnAppearing loads banners from the view model, binds the carousel once and starts a
 * repeating timer that advances it; OnDisappearing disables that timer. The swipe and long-press
 * handlers on each banner stop and restart the same timer, so they all share the _timer and _flip
 * fields.
 */
using System;
using System.Linq;
using FenviVex.PageModels;
using Xamarin.Forms;
using AsNum.XFControls;
using System.Timers;
using FenviVex.Common;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Models;
using FenviVex.Control;
using CarouselView.FormsPlugin.Abstractions;
using FFImageLoading.Forms;

namespace FenviVex.Pages
{
	public class HomePage : BaseContentPage
	{
		/// <summary>
		/// Yields null whenever the BindingContext is not a MainPageModel, which is why OnAppearing
		/// checks it before doing any loading.
		/// </summary>
		public MainPageModel ViewModel{ get => BindingContext as MainPageModel; }
		#region page content
		private ListView _hotAbroadListV;
		//首页轮播图
		private StackLayout _banner;
        /// <summary>
        /// The carousel built in SetBanner; its Position is moved by the timer, by the swipe
        /// handlers, and read by the tap handler.
        /// </summary>
        private CarouselViewControl _flip;
        /// <summary>
        /// Created lazily in OnAppearing the first time banners are found, so it stays null until
        /// then; afterwards it is only enabled, disabled, stopped or started, never replaced.
        /// </summary>
        private System.Timers.Timer _timer;
        //页面是否第一次加载
        private bool _IsLoad;
        private bool _IsStrongUpdate;
		#endregion

        public HomePage ()
        {
            _IsLoad = false;
            _IsStrongUpdate = false;
			TitleName = "工作台";
			LeftIcon_Visible = false;
            InitTitleLayout();
			Image icon_message = new Image()
			{
				WidthRequest = 22,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Margin = new Thickness(0,0,15,0),
				BackgroundColor = Color.Red,
			};
			Image icon_scan = new Image()
			{
				BackgroundColor = Color.Red,
				WidthRequest = 24,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Margin = new Thickness(15, 0, 0, 0),
			};
			var messageGesture = new TapGestureRecognizer();
			// Gesture recognizers take the BindingContext of the view they are attached to, so
			// this path resolves against the page's MainPageModel.
			messageGesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.MessageCommand);
			icon_scan.GestureRecognizers.Add(messageGesture);
			var navigationLayout = CreateNavigation();
			navigationLayout.IsVisible = false;
            var title = new Label
            {
                TextColor = Color.White,
                Text = "工作台",
                FontSize = 18,
                WidthRequest = 60,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.End,
                HorizontalTextAlignment = TextAlignment.End
            };
            // Children.Add(view, column, row) places the scan icon, title and message icon in
            // columns 0, 1 and 2 of row 1.
            navigationLayout.Children.Add(icon_scan, 0, 1);
			navigationLayout.Children.Add(title, 1, 1);
			navigationLayout.Children.Add(icon_message, 2, 1);
            // One style shared by the tile captions in CreateBGG and the section header labels, so
            // changing it restyles all of them together.
            Style labelStyle = new Style(typeof(Label))
            {
                Setters =
				{
					new Setter { Property = Label.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                    new Setter { Property = Label.MarginProperty, Value = new Thickness(0, 5, 0, 5) },
					new Setter { Property = Label.FontSizeProperty, Value = 14 },
					new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#333333") },
                }
            };

			// Must run before stackLayout is built, because it assigns _banner, which becomes that
			// layout's first child.
			SetBanner();

			// Builds the 4-by-2 grid of shortcut tiles shown directly under the banner.
			var bgg = CreateBGG(labelStyle);

			StackLayout stackLayout = new StackLayout()
			{
				Children =
				{
                    _banner,
                    bgg,
				},
				BackgroundColor = Color.White,
				Spacing =0,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};

			var nextImage = new Image()
			{
				Source = "nextPage.png",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(0,0,15,0)
			};

			var titleLabel = new Label()
			{
				Text = "更多",
				FontSize = 14,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				TextColor = UIFactory.COLOR_GRAY_FONTSIZE
			};

			var hotLayout = new StackLayout()
			{
				Children = { titleLabel, nextImage },
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.EndAndExpand,
			};

		    var tagGesture = new TapGestureRecognizer();
		    // Bound by path string; the recognizer is attached to the whole overseas header row
		    // further down, so tapping anywhere on it runs HotMoreCommand.
		    tagGesture.SetBinding(TapGestureRecognizer.CommandProperty, "HotMoreCommand");

            //海外房源
			var hotHouseImg = new Image()
			{
				Source = "hot_house.png",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness(15, 0, 10, 0),
                HeightRequest = 18,
                WidthRequest = 18,
			};

			var hotHouseLabel = new Label()
			{
				Text = "海外房源",
				Style = labelStyle,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand
			};

			var hotHouse = new StackLayout()
			{
				Children = { hotHouseImg, hotHouseLabel, hotLayout },
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HeightRequest = 40,
				Padding = new Thickness(0, 0, 0, 0),
			};
            hotHouse.GestureRecognizers.Add(tagGesture);

            // A 14-unit grey band separating the tile grid from the personal-work section; the
            // same band is reused below before the overseas header.
            stackLayout.Children.Add(new BoxView { HeightRequest = 14, BackgroundColor = Color.FromHex("#efefef"), HorizontalOptions = LayoutOptions.FillAndExpand });
			var individualLayout = new StackLayout() { HeightRequest = 40, HorizontalOptions = LayoutOptions.FillAndExpand, Orientation = StackOrientation.Horizontal };
			stackLayout.Children.Add(individualLayout);
			//个人业务
			var individualImg = new Image()
			{
				Source = "individual.png",
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness(15, 0, 10, 0),
				HeightRequest = 18,
				WidthRequest = 18,
			};
			individualLayout.Children.Add(new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Spacing = 0,
				Padding = new Thickness(0),
				Children =
				{
					individualImg,
					new Label
					{
						Text = "个人业务",
						Style = labelStyle,
						VerticalOptions = LayoutOptions.Center,
						HorizontalOptions = LayoutOptions.StartAndExpand
					}
				}
			});

			// Seven columns: four equal star columns hold the cells at 0, 2, 4 and 6, separated by
			// three 1-unit columns. With a width of 361, each cell gets (361 - 3) / 4 = 89.5
			// units.
			var myHouse_Grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnSpacing = 0,
				ColumnDefinitions =
				{
					new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition() { Width = new GridLength(1) },
					new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition() { Width = new GridLength(1) },
					new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
					new ColumnDefinition() { Width = new GridLength(1) },
					new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) },
				},
				RowDefinitions =
				{
					new RowDefinition() { Height = GridLength.Auto }
				}
			};

			//我的房源//
			var myhouseImg = new Image()
			{
				Source = "MyHouse.png",
			};
			// The transparent box from CreateBox is added to the same cell after the content, so
			// it is drawn on top and receives the tap; indexes 0 to 3 follow the column order of
			// the four cells.
			myHouse_Grid.Children.Add(new StackLayout { Children = { myhouseImg, UIFactory.CreateHorLabel("我的房源") }, Padding = new Thickness(0, 10, 0, 10) }, 0, 0);
			myHouse_Grid.Children.Add(CreateBox(0), 0, 0);

			//我的客源//
			var myguestImg = new Image()
			{
				Source = "MyCustomer.png",
			};
			myHouse_Grid.Children.Add(new StackLayout { Children = { myguestImg, UIFactory.CreateHorLabel("我的客源") }, Padding = new Thickness(0, 10, 0, 10) }, 2, 0);
			myHouse_Grid.Children.Add(CreateBox(1), 2, 0);
			//我的跟进//
			var myFollowImg = new Image() { Source = "MyFollowUp.png" };
			myHouse_Grid.Children.Add(new StackLayout { Children = { myFollowImg, UIFactory.CreateHorLabel("我的跟进") }, Padding = new Thickness(0, 10, 0, 10) }, 4, 0);
			myHouse_Grid.Children.Add(CreateBox(2), 4, 0);
			//我的带看//
			var myLookupImg = new Image() { Source = "MyLookUp.png" };
			myHouse_Grid.Children.Add(new StackLayout { Children = { myLookupImg, UIFactory.CreateHorLabel("我的带看") }, Padding = new Thickness(0, 10, 0, 10) }, 6, 0);
			myHouse_Grid.Children.Add(CreateBox(3), 6, 0);
			stackLayout.Children.Add(myHouse_Grid);
			stackLayout.Children.Add(new BoxView { HeightRequest = 14, BackgroundColor = Color.FromHex("#efefef"), HorizontalOptions = LayoutOptions.FillAndExpand});
			stackLayout.Children.Add(hotHouse);
			stackLayout.Children.Add(new BoxView() { HeightRequest = 1, BackgroundColor = Color.FromHex("#eeeeee"), HorizontalOptions = LayoutOptions.FillAndExpand, Margin = new Thickness(0, 0, 0, 15) });

			// HeightRequest is bound to HotHouseHeight below, so the list's height comes from the
			// view model rather than from its rows, and the surrounding ScrollView does the
			// scrolling.
			_hotAbroadListV = new DisableScrollListView()
			{
				BackgroundColor = Color.White,
				HasUnevenRows = true,
				IsPullToRefreshEnabled = true,
				SeparatorVisibility = SeparatorVisibility.None,
				SeparatorColor = Color.Transparent,
			};

            // Pull-to-refresh ends up disabled, so the IsRefreshing binding only mirrors the view
            // model's IsRefresh flag and is never set by the user.
            _hotAbroadListV.IsPullToRefreshEnabled = false;
			_hotAbroadListV.SetBinding<MainPageModel>(ListView.ItemsSourceProperty, vm => vm.HotHouseList);
			_hotAbroadListV.SetBinding<MainPageModel>(ListView.HeightRequestProperty, vm => vm.HotHouseHeight);
			_hotAbroadListV.SetBinding<MainPageModel>(ListView.IsRefreshingProperty, vm => vm.IsRefresh);
			// Each row is created from the AbroadHouseCell type, with its BindingContext set to
			// one item of HotHouseList.
			_hotAbroadListV.ItemTemplate = new DataTemplate(typeof(AbroadHouseSource.Views.AbroadHouseCell));

            var orangeBg = new StackLayout
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                Spacing = 0,
                Children = {stackLayout,_hotAbroadListV},
            };

            // baseLayout sits above the ScrollView rather than inside it, so it does not scroll
            // away with the banner, tiles and list.
            var content = new StackLayout
            {
                Padding = new Thickness(0),
                Spacing = 0,
                Children = {
                    baseLayout,
                    new ScrollView
                    {
                        Content = orangeBg
                    }
                }
            };

			Content = content;
		}
		#region life cycle
		~HomePage(){ }

        /// <summary>
        /// Only disables the timer; it is kept rather than disposed so the next OnAppearing can
        /// re-enable the same instance. Any exception here is swallowed.
        /// </summary>
        protected override void OnDisappearing()
        {
	        try
	        {
		        if (_timer != null)
		        {
			        Device.BeginInvokeOnMainThread(() =>
				        {
					        _timer.Enabled = false;
				        }
			        );
		        }
	        }
	        catch (Exception)
	        {
	        }
        }

		/// <summary>
		/// async void: the banner fetch, carousel setup, hot-listing fetch and StrongUpdateFunc run
		/// in that order each time the page appears. Without a view model nothing is loaded.
		/// </summary>
		protected async override void OnAppearing ()
		{
			base.OnAppearing ();
			if (ViewModel == null)
				return;
            await ViewModel.GetHomePageBannerSourFunc();
			// With no banners, the carousel stays unbound and the timer is not started or
			// re-enabled on this appearance.
			if (ViewModel.BannerList != null && ViewModel.BannerList.Count > 0)
			{
                // The block is queued to the main thread, so GetHotHouseSource below may start
                // before the binding and timer setup actually run.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Path binding resolved against the inherited BindingContext, so the carousel
                    // then follows later changes to BannerList.
                    if (!_IsLoad) _flip.SetBinding(CarouselViewControl.ItemsSourceProperty, "BannerList");
                    _IsLoad = true;
                    //搞一个定时器， 轮播
                    if (_timer == null)
                    {
                        // The Elapsed event fires on a thread-pool thread, which is why
                        // _timer_Elapsed posts the position change back to the main thread. iOS
                        // uses a 3000 ms interval instead of 3500 ms.
                        _timer = new System.Timers.Timer(3500);
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            _timer.Interval = 3000;
                        }
                        _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
                    }
                    // Set on every appearance so that a timer disabled in OnDisappearing resumes
                    // repeating auto-advance.
                    _timer.AutoReset = true;
                    _timer.Enabled = true;
                }
					);
            }
			await ViewModel.GetHotHouseSource ();
            ViewModel.StrongUpdateFunc();

		}
		

        #endregion

        private void SetBanner()
        {
            _banner = new StackLayout() { Margin = new Thickness(0, 0, 0, 5), HeightRequest = 155 };
            // IsSwipingEnabled is false, so the carousel's own swiping is off; page changes come
            // only from the timer and the swipe events raised by LongPressMaskingView in the item
            // template.
            _flip = new CarouselViewControl
            {
                Position = 0,
                InterPageSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
				CurrentPageIndicatorTintColor = Color.White,
                IndicatorsTintColor = Color.FromHex("#ffa509"),
                Orientation = CarouselViewOrientation.Horizontal,
                AnimateTransition = true,
                IsSwipingEnabled = false,
                ShowIndicators = true,
                IndicatorsShape = IndicatorsShape.Circle,
                ItemTemplate = new DataTemplate(() =>
               {
                   // Each banner image comes from the item's Image property and stays cached for
                   // 32 minutes in every cache type.
                   var banner = new CachedImage()
                   {
                       CacheDuration = TimeSpan.FromMinutes(32),
                       CacheType =FFImageLoading.Cache.CacheType.All,
                       HorizontalOptions = LayoutOptions.Fill,
                       VerticalOptions = LayoutOptions.Fill,
                       Aspect = Aspect.AspectFill
                   };
                   banner.SetBinding(CachedImage.SourceProperty, new Binding("Image"));
                   // Wrapping the image lets one view raise long-press, tap and swipe events,
                   // which pause the timer, open the banner's URL or move the carousel by one.
                   var palette = new LongPressMaskingView
                   {
                       HorizontalOptions = LayoutOptions.Fill,
                       VerticalOptions = LayoutOptions.Fill
                   };
                   palette.Content = banner;
                   palette.LongPressActivated += Image_LongPressActivated;
                   palette.LongPressEnd += Image_LongPressEnd;
                   palette.TapUPed += BannerItemViews_TapUPed;
                   palette.Swiping_Left += BannerItemViews_Swiping_Left;
                   palette.Swiping_Right += BannerItemViews_Swiping_Right;

                   return palette;
               })
            };
            // On iOS the height comes from UIFactory.SetOppositeValue(155), and a device type
            // string of "IPHONE_SIZE_4.0" replaces it with a fixed 140.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _banner.HeightRequest = UIFactory.SetOppositeValue(155);
                var deviceTypeService = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceTypeStr = deviceTypeService.GetDeviceTypeStrFunc();
                if (deviceTypeStr == "IPHONE_SIZE_4.0")
                {
                    _banner.HeightRequest = 140;
                }
            }

            _banner.Children.Add(_flip);
        }


        /// <summary>
        /// Advances one page and wraps around: with 3 banners at position 2, (2 + 1) % 3 = 0
        /// returns to the first.
        /// </summary>
        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (_flip != null && _flip.ItemsSource.GetCount() != 0 && _flip.ItemsSource != null)
            {
                int currentPosition = _flip.Position;
                // The target is computed on the timer thread, but Position is assigned only on the
                // main thread.
                int newPosition = (currentPosition + 1) % _flip.ItemsSource.GetCount();
                Device.BeginInvokeOnMainThread(() =>
                {
                    _flip.Position = newPosition;
                });

            }
        }

        /// <summary>
        /// Swiping right shows the previous banner, and from position 0 wraps to the last: with 3
        /// banners, 0 becomes 2.
        /// </summary>
        void BannerItemViews_Swiping_Right(object sender, EventArgs e)
        {
            if (_flip != null && _flip.ItemsSource.GetCount() != 0 && _flip.ItemsSource != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Stop followed by Start restarts the interval, so auto-advance does not fire
                    // immediately after the manual move.
                    _timer.Stop();
                    int currentPosition = _flip.Position;
                    int newPosition = 0;
                    newPosition = currentPosition - 1;
                    if (currentPosition <= 0)
                    {
                        newPosition = _flip.ItemsSource.GetCount() - 1;
                    }
                    _flip.Position = newPosition;
                    _timer.Start();
                });
            }
        }

        /// <summary>
        /// Swiping left shows the next banner, and from the last position wraps to 0: with 3
        /// banners, 2 becomes 0.
        /// </summary>
        void BannerItemViews_Swiping_Left(object sender, EventArgs e)
        {
            if (_flip != null && _flip.ItemsSource.GetCount() != 0 && _flip.ItemsSource != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _timer.Stop();
                    int currentPosition = _flip.Position;
                    int newPosition = 0;
                    newPosition = currentPosition + 1;
                    if (currentPosition >= _flip.ItemsSource.GetCount() - 1)
                    {
                        newPosition = 0;
                    }
                    _flip.Position = newPosition;
                    _timer.Start();
                });
            }
        }
        void BannerItemViews_TapUPed(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                // Position is captured at tap time, before the work is queued, so a timer tick in
                // between does not change which banner is opened.
                var index = _flip.Position;
                Device.BeginInvokeOnMainThread(() =>
                    {
                        if ((_flip != null && _flip.ItemsSource.GetCount() != 0 && _flip.ItemsSource != null) || index <= _flip.ItemsSource.GetCount() && index >= 0)
                        {
                            ViewModel.OpenUrl(index);
                        }
                    }
                );
            }
        }

        /// <summary>
        /// 顶部轮播图长按
        /// </summary>
        private void Image_LongPressEnd(object sender, EventArgs e)
        {
            // Restarts the timer stopped by Image_LongPressActivated, so auto-advance resumes a
            // full interval after the finger lifts.
            Device.BeginInvokeOnMainThread(() =>
            {
                _timer.Start();
            }
                );
        }

        /// <summary>
        /// 顶部轮播图长按
        /// </summary>
        private void Image_LongPressActivated(object sender, EventArgs e)
        {
            // Keeps the carousel still while a banner is held down.
            Device.BeginInvokeOnMainThread(() =>
            {
                _timer.Stop();
            }
               );
        }

        private void _list_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			// Passes the tapped list item itself to GoAbroadHouseDetail.
			ViewModel.GoAbroadHouseDetail(e.Item);
		}


        /// <summary>
        /// Four equal star columns and two auto-height rows hold eight tiles. The first seven get
        /// their commands through CreateGesture indexes 1 to 7, and the ranking tile binds
        /// "paihangCommand" by path directly.
        /// </summary>
        private static Grid CreateBGG(Style labelStyle)
        {
            var bgg = new Grid
            {
                BackgroundColor = Color.White,
                Margin = new Thickness(0,10,0,10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };

            // Equal star widths divide the width into quarters: a width of 360 gives 90 per tile.
            for (var i = 0; i < 4; i++)
            {
                //添加列样式
                bgg.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            }
            for (var i = 0; i < 2; i++)
            {
                //添加行样式
                bgg.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            }

            //商城StackLayout
            var shoppingLayout = CreateStackLayout("我的微店", "minishop.png", labelStyle);
            bgg.Children.Add(shoppingLayout, 0, 0);
            CreateGesture(shoppingLayout, 1);
            //新房报备
            var newHouseLayout = CreateStackLayout("新房报备", "newHouse.png", labelStyle);
            bgg.Children.Add(newHouseLayout, 1, 0);
            CreateGesture(newHouseLayout, 2);
            //房贷计算
            var loanLayout = CreateStackLayout("房贷计算", "mortgage.png", labelStyle);
            bgg.Children.Add(loanLayout, 2, 0);
            CreateGesture(loanLayout, 3);
            //房源申请
            var houseLayout = CreateStackLayout("房源申请", "applyHouse.png", labelStyle);
            bgg.Children.Add(houseLayout, 3, 0);
            CreateGesture(houseLayout, 4);

            //酷学堂
            var kuLayout = CreateStackLayout("酷学堂", "kuSchool.png", labelStyle);
            bgg.Children.Add(kuLayout, 0, 1);
            CreateGesture(kuLayout, 5);

            //行业资讯
            var dynamicLayout = CreateStackLayout("行业资讯", "zixun.png", labelStyle);
            CreateGesture(dynamicLayout, 6);
            bgg.Children.Add(dynamicLayout, 1, 1);


            var dataLayout = CreateStackLayout("业务数据", "shuju.png", labelStyle);
            CreateGesture(dataLayout, 7);
            bgg.Children.Add(dataLayout, 2, 1);


            var rankLayout = CreateStackLayout("数据排行", "paihang.png", labelStyle);
            var numberGesture = new TapGestureRecognizer();
            numberGesture.SetBinding(TapGestureRecognizer.CommandProperty, "paihangCommand");
            rankLayout.GestureRecognizers.Add(numberGesture);
            bgg.Children.Add(rankLayout, 3, 1);


            return bgg;
        }

        /// <summary>
        /// Maps indexes 1 to 7 to MainPageModel command properties; for any other index the
        /// recognizer is still added but has no command, so tapping does nothing.
        /// </summary>
        private static void CreateGesture(StackLayout layout, int index)
        {
	        var gesture = new TapGestureRecognizer();
            switch (index)
            {

                case 1:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.GoMimShopComand);
                    break;
                case 2:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.NewHouseReportCommand);
                    break;
                case 3:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.MortgageCommand);
                    break;
                case 4:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.TaskCommand);
                    break;
                case 5:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.KuSchoolCommandHome);
                    break;
                case 6:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.GoNewsCommand);
                    break;
                case 7:
                    gesture.SetBinding<MainPageModel>(TapGestureRecognizer.CommandProperty, m => m.BusinessDataCommand);
                    break;
                default:
                    break;
            }
            layout.GestureRecognizers.Add(gesture);
        }

        /// <summary>
        /// Stacks the image above a caption that uses the shared label style; the layout has no
        /// gesture until the caller adds one.
        /// </summary>
        public static StackLayout CreateStackLayout(string title, string ImageName, Style labelStyle)
        {
            var CustomerService = new StackLayout();
            var label = new Label()
            {
                Style = labelStyle
            };
            label.Text = title;
            var image = new Image { Source = ImageName };
            CustomerService.Children.Add(image);
            CustomerService.Children.Add(label);
            return CustomerService;
        }

		/// <summary>
		/// Builds an invisible box that fills its grid cell and catches taps for the cell beneath
		/// it. The index is stored as CommandParameter without any Command, only so the Tapped
		/// handler can read it back.
		/// </summary>
		public BoxView CreateBox(int index)
		{
			var bv = new BoxView()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,

				BackgroundColor = Color.Transparent,
			};
			var tapGesture = new TapGestureRecognizer();
			tapGesture.Tapped += BoxGesture_Tapped;
			// TappedEventArgs.Parameter carries this value into BoxGesture_Tapped.
			tapGesture.CommandParameter = index;
			bv.GestureRecognizers.Add(tapGesture);
			return bv;
		}


		private void BoxGesture_Tapped(object sender, EventArgs e)
		{
			var t = e as TappedEventArgs;
            // The boxed int goes through ToString and back, so an index of 2 becomes "2" and then
            // 2.
            var index = int.Parse(t.Parameter.ToString());
            // MyWorkBreak receives 0 to 3 in the cells' column order, starting with the
            // MyHouse.png cell and ending with the MyLookUp.png cell.
            ViewModel.MyWorkBreak(index);
		}
    }
}
