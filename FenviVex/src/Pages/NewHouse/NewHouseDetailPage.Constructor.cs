/*
 * Builds the whole new-house detail page in code, as the constructor of a partial class whose
 * controls and fields are set up elsewhere. The title bar is set up first. Then a scrollable body
 * is built from a banner, the info sections, a two-tab menu and a detail area, with a three-button
 * bottom bar beneath it. Both sit in a Grid, which fills an AbsoluteLayout that becomes the page
 * Content last. Visibility of the bottom bar and info section, and the bar's commands, come from
 * string-named or lambda bindings on the page model.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FFImageLoading.Forms;
using FenviVex.PageModels.NewHouse;
using System.Linq;

namespace FenviVex.Pages.NewHouse
{
    public partial class NewHouseDetailPage : BaseContentPage
    {
        public NewHouseDetailPage()
        {
			// The title text and padding are assigned before InitTitleLayout runs, so they are
			// already in place when it is called.
			TitleName = "项目详情";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
            
			BackgroundColor = Color.White;
			// InitControl and SetBinding run before the container below is built. The container
			// reads fields such as _basicInformationLayout and _hxGrid, so those must be assigned
			// by then.
			InitControl();
			SetBinding();
			_largeImage = new Image();
			// Sections are stacked with zero spacing. The CreateBox and UIFactory.CreateLine calls
			// put separators between them, and the tab menu and _detailLayout are appended further
			// down.
			var pageContainerLayout = new StackLayout
            {
				Spacing = 0,
				Children =
				{
					_basicInformationLayout,//基本信息
					CreateBox(),
					_clientLayout,
					CreateBox(),
					_houseLayout,//楼栋信息
					UIFactory.CreateLine(),
                    _layoutTypeLayout,
                    UIFactory.CreateLine(),
                    _hxGrid,
					CreateBox()
				}
			};


            // The tab menu has two equal star columns, one per tab. Each cell stacks a label, a
            // 2-high underline and a transparent tap target in the same grid cell.
            var contentMenu = new Grid
            {
                
    			HeightRequest = 45,
    			ColumnDefinitions = new ColumnDefinitionCollection
    			{
    				new ColumnDefinition{Width =new GridLength(1,GridUnitType.Star)},
    				new ColumnDefinition{Width =new GridLength(1,GridUnitType.Star)}
    			}
    		};

			// The first tab starts highlighted: orange text here and a primary-colored underline
			// below, while the second tab starts black with a transparent underline.
			var introduceLabel = new Label
			{
				FontSize = 14,
                VerticalOptions=LayoutOptions.CenterAndExpand,
                HorizontalOptions=LayoutOptions.CenterAndExpand,
				TextColor = Color.FromHex("#ffa509"),
				Text = "项目介绍",
			};
			contentMenu.Children.Add(introduceLabel, 0, 0);
            var projectIntroduceLine = new BoxView
            {
                HeightRequest = 2,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                VerticalOptions = LayoutOptions.EndAndExpand,
            };
            contentMenu.Children.Add(projectIntroduceLine, 0, 0);
            var introduceBoxView = new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Transparent
            };
            // Added last in its cell, so this transparent BoxView lies on top of the label and
            // underline and receives the taps for the whole cell.
            contentMenu.Children.Add(introduceBoxView, 0, 0);

			var detailLabel = new Label
			{
				FontSize = 14,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Text = "详细参数"
			};
			contentMenu.Children.Add(detailLabel, 1, 0);
			var projectDetailLine = new BoxView
			{
				HeightRequest = 2,
				BackgroundColor = Color.Transparent,
				VerticalOptions = LayoutOptions.EndAndExpand,
			};
			contentMenu.Children.Add(projectDetailLine, 1, 0);
			var detailBoxView = new BoxView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent
			};
			contentMenu.Children.Add(detailBoxView, 1, 0);

            //添加点击手势
            var introduceTapGestureRecognizer = new TapGestureRecognizer { };
            introduceBoxView.GestureRecognizers.Add(introduceTapGestureRecognizer);
            // Selecting the first tab recolors both underlines and labels so that only this tab is
            // highlighted. It also hides _detailGrid and shows _introduceLayout, so exactly one of
            // the two is visible after any tap.
            introduceTapGestureRecognizer.Tapped += (sender, e) => {
                projectIntroduceLine.BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                projectDetailLine.BackgroundColor = Color.Transparent;
                introduceLabel.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                detailLabel.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;

                _detailGrid.IsVisible = false;
                _introduceLayout.IsVisible = true;
            };

            var detailTapGestureRecognizer = new TapGestureRecognizer { };
            detailBoxView.GestureRecognizers.Add(detailTapGestureRecognizer);
            // Mirror of the first handler: highlights the second tab and shows _detailGrid instead
            // of _introduceLayout.
            detailTapGestureRecognizer.Tapped += (sender, e) => {
               
                projectDetailLine.BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                projectIntroduceLine.BackgroundColor = Color.Transparent;
                introduceLabel.TextColor = UIFactory.COLOR_BLACK_FONTSIZE;
                detailLabel.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                _detailGrid.IsVisible = true;
                _introduceLayout.IsVisible = false;
            };

			
			
			//添加内容及菜单
            pageContainerLayout.Children.Add(contentMenu);
			pageContainerLayout.Children.Add(_detailLayout);

			// The banner and the page container scroll together as one StackLayout inside the
			// ScrollView.
			var pageOuterLayout = new ScrollView
			{
				Content = new StackLayout
				{
					Spacing = 0,
					Children =
						{
							_bannerGrid,
							pageContainerLayout
						}
				}
			};

			//底部底径
			var bottomLayout = new Grid
            {
                Padding=0,
				ColumnSpacing = 0,
				RowSpacing = 0,
				RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition{ Height=50 }
				},
                VerticalOptions=LayoutOptions.EndAndExpand
			};
           
            // The whole bar shows or hides with the page model's IsShowBottom value. The three
            // star columns added below split its 50-unit row evenly.
            bottomLayout.SetBinding(Grid.IsVisibleProperty, "IsShowBottom");
			for (var i = 0; i < 3; i++)
			{
				bottomLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			}
			var imgIcon = new Image()
			{
				WidthRequest=23,
				HeightRequest=23,
				Source="weidianshoucang.png",
				VerticalOptions=LayoutOptions.Center
			};
            // This binding replaces the literal Source above whenever the binding context supplies
            // miniShopImageSoure, so the literal image only shows until then.
            imgIcon.SetBinding(Image.SourceProperty, "miniShopImageSoure");
			var tapGestureRecognizer = new TapGestureRecognizer();
			// The icon, the label and the StackLayout holding both each get their own recognizer
			// bound to AddMiniShopCommand, so a tap anywhere in that group runs the same command.
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "AddMiniShopCommand");
			imgIcon.GestureRecognizers.Add(tapGestureRecognizer);

			var labelIcon = new Label
			{
				Text = "加入微店",
				FontSize = 14,
				TextColor = Color.FromHex("#333333"),
				VerticalOptions=LayoutOptions.Center
			};
			var weidianLayout = new StackLayout { HorizontalOptions = LayoutOptions.Center, Orientation = StackOrientation.Horizontal, Children = { imgIcon, labelIcon } };

			var weidianLayoutTapG = new TapGestureRecognizer();
			weidianLayoutTapG.SetBinding(TapGestureRecognizer.CommandProperty, "AddMiniShopCommand");
			weidianLayout.GestureRecognizers.Add(weidianLayoutTapG);

			var labelIconTapG = new TapGestureRecognizer();
			labelIconTapG.SetBinding(TapGestureRecognizer.CommandProperty, "AddMiniShopCommand");
			labelIcon.GestureRecognizers.Add(labelIconTapG);
            // Column 0 gets a white background BoxView first, so the icon group drawn after it
            // stays visible on top.
            bottomLayout.Children.Add(new BoxView
            {
                BackgroundColor=Color.White,
                VerticalOptions=LayoutOptions.Fill,
                HorizontalOptions=LayoutOptions.Fill
            }, 0, 0);

            bottomLayout.Children.Add(weidianLayout, 0, 0);
   
            bottomLayout.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#ffb709"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            },1,0);
            bottomLayout.Children.Add(new Label
            {
                Text="联系案场",
                FontSize=14,
                TextColor=Color.White,
                VerticalOptions=LayoutOptions.Center,
                HorizontalOptions=LayoutOptions.Center
            },1,0);
            // As in the tab menu, a transparent overlay added after the colored background and
            // label catches taps for the whole column 1 cell.
            var siteMangerBoxView = new BoxView
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
			var siteMangerTG = new TapGestureRecognizer();
			// Uses the typed, expression-based binding overload instead of a string path. The
			// property name is therefore checked against NewHouseDetailPageModel at compile time.
			siteMangerTG.SetBinding<NewHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.SiteMangerCommand);
			siteMangerBoxView.GestureRecognizers.Add(siteMangerTG);
            bottomLayout.Children.Add(siteMangerBoxView, 1, 0);

           

            bottomLayout.Children.Add(new BoxView
            {
                BackgroundColor = Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            },2,0);
            bottomLayout.Children.Add(new Label
            {
                Text = "报备客户",
                FontSize = 14,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            },2,0);
			var reportBoxView = new BoxView
			{
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill
			};
			var reportTG = new TapGestureRecognizer();
			// Same overlay pattern for column 2, bound to ReportCommand.
			reportTG.SetBinding<NewHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.ReportCommand);
			reportBoxView.GestureRecognizers.Add(reportTG);
			bottomLayout.Children.Add(reportBoxView, 2, 0);

			//页面布局
			layout = new AbsoluteLayout();

			// Row 0 sizes to the title bar in baseLayout. Row 1 takes the remaining height for the
			// scrolling body and bottom bar.
			contentLayout = new Grid
			{
				RowSpacing = 0,
				RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition{Height=GridLength.Auto},
					new RowDefinition{Height = new GridLength(1,GridUnitType.Star)}
				}
			};

			contentLayout.Children.Add(baseLayout, 0, 0);
            // Stacking the ScrollView above the bottom bar keeps the bar fixed under the scrolling
            // content.
            var bottomLayoutTotal = new StackLayout { Children = { pageOuterLayout, bottomLayout },
                Spacing=0
            };
			contentLayout.Children.Add(bottomLayoutTotal, 0, 1);

           //楼栋详细布局
            _pageLayout = new StackLayout
            {
                VerticalOptions=LayoutOptions.FillAndExpand,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                IsVisible = false,
                BackgroundColor = Color.FromHex("#333333"),
                Opacity = 0.5
            };
            // Placed in the same row as the body and added after it, so when made visible this
            // dark, half-transparent layer covers the body and bottom bar but not the title row.
            // It starts hidden.
            contentLayout.Children.Add(_pageLayout, 0, 1);

			

			// Proportional bounds (0,0,1,1) with AbsoluteLayoutFlags.All make contentLayout fill
			// the entire AbsoluteLayout at any screen size.
			AbsoluteLayout.SetLayoutBounds(contentLayout, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(contentLayout, AbsoluteLayoutFlags.All);

			layout.Children.Add(contentLayout);


			// FirstFloat and SecondFloat are called only after contentLayout is in layout.
			// Anything they add to layout therefore follows it in child order and is drawn above
			// it.
			FirstFloat();
            SecondFloat();
            // Hides or shows the whole info section from IsShowViews, while the banner above it
            // stays in place.
            pageContainerLayout.SetBinding(IsVisibleProperty, "IsShowViews");
			Content = layout;
        }

    }
    
} 
