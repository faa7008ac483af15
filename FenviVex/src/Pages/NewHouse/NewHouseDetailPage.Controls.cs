/*
 * Builds the new-house detail page's control tree in code and stores each reusable piece in a
 * field of this partial page class. InitControl runs from top to bottom and builds, in order: a
 * banner carousel with overlays, a basic-information grid, a three-column client row, a
 * house-facts grid with tags, a two-cell layout preview, a hidden detail grid, and three text
 * sections. Some values and most visibility flags are bindings resolved against the inherited
 * BindingContext, whose typed paths assume a NewHouseDetailPageModel. Many labels, such as
 * _realEstateName or _openDate, get no binding and start empty. Taps go either to commands bound
 * on that model or to event handlers of this class. The top-level layouts stay in fields and are
 * not attached to any parent here.
 */
namespace FenviVex.Pages.NewHouse
{
	using global::System;
	using global::System.Collections.Generic;
	using global::System.Linq.Expressions;
	using global::System.Reflection;
	using global::Xamarin.Forms;
	using global::Xamarin.Forms.Xaml;
	using global::CarouselView.FormsPlugin.Abstractions;
	using global::Plugin.Messaging;
	using global::Acr.UserDialogs;
	using global::FFImageLoading.Forms;
	
	
	
	public partial class NewHouseDetailPage : FenviVex.Common.BaseContentPage
	{
		
		/// <summary>
		/// Creates every control fresh and assigns it to a field, so those fields are null until
		/// this method has run. Bindings set here take effect once the controls sit under an
		/// element whose BindingContext is the page model, whether that context arrives before or
		/// after this call.
		/// </summary>
		private void InitControl()
		{
			// The carousel's own indicators are turned off, so the two indicator tint colors have
			// no visible effect while ShowIndicators stays false. The current/total labels
			// overlaid further down show the position instead.
			this._banner = new CarouselViewControl {
					Position = 0,
					InterPageSpacing = 0,
					ShowIndicators = false,
					HeightRequest = 230,
					VerticalOptions = LayoutOptions.FillAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					CurrentPageIndicatorTintColor = Color.FromHex("#ffa509"),
					IndicatorsTintColor = Color.AntiqueWhite,
					Orientation = CarouselViewOrientation.Horizontal,
					ItemTemplate = new DataTemplate(() => {
							// Each banner item gets its own CachedImage. AspectFill crops, rather
							// than stretches, any picture whose ratio differs from the 230-high
							// carousel page.
							CachedImage cachedImage = new CachedImage();
							// "ImageUrl" is resolved against each item in BannerList, not against the
							// page model.
							cachedImage.SetBinding(CachedImage.SourceProperty, "ImageUrl", BindingMode.Default, null, null);
							cachedImage.DownsampleUseDipUnits = true;
							// With DownsampleToViewSize false, the image is not scaled down to the
							// view's measured size.
							cachedImage.DownsampleToViewSize = false;
							cachedImage.Aspect = Aspect.AspectFill;
							return cachedImage;
						}),
				};
			// BannerList supplies the pages; while it is null or empty the carousel has nothing to
			// show. The default image added below, in the same cell, is the element that can fill
			// that space.
			this._banner.SetBinding(CarouselViewControl.ItemsSourceProperty, "BannerList", BindingMode.Default, null, null);
			// _banner_PositionSelected is the only handler wired to the carousel here.
			// _currentLabel, unlike totalLabel, gets no binding, so data binding does not keep its
			// text in step with the position.
			this._banner.PositionSelected += this._banner_PositionSelected;
			this._banner.Position = 0;
			// All four banner layers go into cell 0,0 of this grid, and later children draw on
			// top. The stacking order is therefore carousel, default image, position tip, then the
			// white cover.
			this._bannerGrid = new Grid {
					RowSpacing = 0,
				};
			this._bannerGrid.Children.Add(this._banner, 0, 0);
			// _currentLabel is kept in a field while totalLabel stays local, so only the
			// current-position label can be reached after this method returns.
			this._currentLabel = new Label {
					TextColor = Color.White,
					FontSize = 16,
				};
			Label totalLabel = new Label {
					TextColor = Color.White,
					FontSize = 16,
				};
			// This typed overload turns the lambda into the path Total. That path resolves against
			// the same BindingContext as the string paths used elsewhere.
			totalLabel.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(Label.TextProperty, vm => vm.Total);
			Image defaultImage = new Image {
					HeightRequest = 230,
					Aspect = Aspect.Fill,
					Source = "defaultDetail.png",
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill,
				};
			// DefaultImageVisible decides whether defaultDetail.png covers the carousel.
			// Aspect.Fill stretches it to the whole 230-high cell.
			defaultImage.SetBinding(VisualElement.IsVisibleProperty, "DefaultImageVisible", BindingMode.Default, null, null);
			this._bannerGrid.Children.Add(defaultImage, 0, 0);
			// Current label, slash and total sit side by side, pinned by the End options and a
			// 6-unit margin to the bottom-right corner. For example, labels holding 2 and 5 read
			// 2/5.
			var tipLayout = new StackLayout {
				Margin = new Thickness(0, 0, 6, 6),
				VerticalOptions = LayoutOptions.EndAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				BackgroundColor = Color.Transparent,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._currentLabel,
					new Label {
						Text = "/",
						TextColor = Color.White,
						FontSize = 16,
					},
					totalLabel,
				},
			};
			// TipLabelVisible hides or shows the whole counter at once, slash included.
			tipLayout.SetBinding(VisualElement.IsVisibleProperty, "TipLabelVisible", BindingMode.Default, null, null);
			this._bannerGrid.Children.Add(tipLayout, 0, 0);
			// Added last, this white stack sits above every other banner layer. With
			// BannerLayoutVisible true it blanks the banner area whatever the other three flags
			// say.
			var bannerCover = new StackLayout {
				HeightRequest = 230,
				HorizontalOptions = LayoutOptions.Fill,
				BackgroundColor = Color.White,
			};
			this._bannerGrid.Children.Add(bannerCover, 0, 0);
			bannerCover.SetBinding(VisualElement.IsVisibleProperty, "BannerLayoutVisible", BindingMode.Default, null, null);
			this._basicInformationLayout = new StackLayout {
					BackgroundColor = Color.White,
					Padding = new Thickness(BASE_SPACING),
				};
			// Column 0 takes the remaining width and column 1 sizes to its content. The right-hand
			// price and settlement-date stacks keep their natural width, and the left cells absorb
			// the rest.
			this._basicGrid = new Grid {
					ColumnDefinitions = {
					new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},new ColumnDefinition {
						Width = GridLength.Auto,
					},
					},
					RowSpacing = BASE_SPACING,
				};
			// These declare rows 0 to 2 as Auto. The open-date and settlement-date stacks added
			// further down use row 3, which this loop does not declare.
			for (int i = 0; (i < 3); i = (i + 1))
			{
				this._basicGrid.RowDefinitions.Add(new RowDefinition {
						Height = GridLength.Auto,
					});
			}
			// The name, price, address, date and type labels get no binding in this method and
			// start with no text.
			this._realEstateName = new Label {
					FontSize = 15,
					TextColor = Color.FromHex("#333333"),
				};
			this._realEstatePrice = new Label {
					FontSize = 14,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					TextColor = Color.FromHex("#ff1a09"),
				};
			Label priceLabel = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#afafaf"),
					Text = "均价: ",
				};
			this._address = new Label {
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontSize = 14,
					TextColor = Color.FromHex("#afafaf"),
				};
			this._openDate = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._settlementDate = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._realEstateType = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			// The Add(view, left, right, top, bottom) overload has an exclusive right edge. Here
			// the name stack covers columns 0 and 1 of row 0, so a long name can use the full
			// width.
			this._basicGrid.Children.Add(new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._realEstateName,
				},
			}, 0, 2, 0, 1);
			// The 17-unit map icon sits inside its own stack, and the tap recognizer goes on that
			// wrapper. The wrapper's whole area therefore responds to taps.
			this.MapImageV = new Image {
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Start,
					Source = "map.png",
					BackgroundColor = Color.White,
					HeightRequest = 17,
					WidthRequest = 17,
				};
			var mapLayout = new StackLayout {
				Children = {
					this.MapImageV,
				},
			};
			TapGestureRecognizer mapGesture = new TapGestureRecognizer();
			// A tap runs the model's MapImageVTapGerCommand. No CommandParameter is set, so the
			// command receives null.
			mapGesture.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.MapImageVTapGerCommand);
			mapLayout.GestureRecognizers.Add(mapGesture);
			Label addressLabel = new Label {
					VerticalOptions = LayoutOptions.StartAndExpand,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					FontSize = 14,
					TextColor = Color.FromHex("#afafaf"),
					Text = "楼盘地址: ",
				};
			// The address caption and value are 13 on iOS only when UIFactory.SetEquipment()
			// returns IPHONE_SIZE_4.0; every other iOS result gives 14. A null or empty result
			// leaves the initializer values, which are also 14, and other platforms set 14
			// explicitly. SetEquipment is called up to three times, once per comparison.
			if ((Device.RuntimePlatform == "iOS"))
			{
				if (((FenviVex.Common.UIFactory.SetEquipment() != null) 
							&& (FenviVex.Common.UIFactory.SetEquipment() != "")))
				{
					if ((FenviVex.Common.UIFactory.SetEquipment() == "IPHONE_SIZE_4.0"))
					{
						addressLabel.FontSize = 13;
						this._address.FontSize = 13;
					}
					else
					{
						addressLabel.FontSize = 14;
						this._address.FontSize = 14;
					}
				}
			}
			else
			{
				addressLabel.FontSize = 14;
				this._address.FontSize = 14;
			}
			// The columns are Auto, Star, Auto. The caption keeps its natural width, the address
			// fills what is left, and the map icon stays at the right edge.
			Grid addressGrid = new Grid {
				ColumnDefinitions = {
					new ColumnDefinition {
						Width = GridLength.Auto,
					},
					new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},
					new ColumnDefinition {
						Width = GridLength.Auto,
					},
				},
			};
			addressGrid.Children.Add(addressLabel, 0, 0);
			addressGrid.Children.Add(this._address, 1, 0);
			addressGrid.Children.Add(mapLayout, 2, 0);
			// Position is set through the attached properties before the parameterless Add. This
			// places the grid across columns 0 and 1 of row 1, the same as the five-argument
			// overload would.
			Grid.SetColumn(addressGrid, 0);
			Grid.SetRow(addressGrid, 1);
			Grid.SetColumnSpan(addressGrid, 2);
			this._basicGrid.Children.Add(addressGrid);
			// The Add(view, left, top) overload puts the property type at column 0, row 2. The
			// average-price stack beside it takes column 1 of the same row.
			this._basicGrid.Children.Add(new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("物业类型:", 14),
					this._realEstateType,
				},
			}, 0, 2);
			this._basicGrid.Children.Add(new StackLayout {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = {
					priceLabel,
					this._realEstatePrice,
				},
			}, 1, 2);
			// The open date goes to column 0 and the settlement date to column 1, both in row 3.
			this._basicGrid.Children.Add(new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("开盘时间:", 14),
					this._openDate,
				},
			}, 0, 3);
			this._basicGrid.Children.Add(new StackLayout {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("交房时间:", 14),
					this._settlementDate,
				},
			}, 1, 3);
			this._basicInformationLayout.Children.Add(this._basicGrid);
			// A fixed 40-unit strip with horizontal padding only. The grid inside is centred
			// vertically within it.
			this._clientLayout = new StackLayout {
					BackgroundColor = Color.White,
					Padding = new Thickness(BASE_SPACING, 0, BASE_SPACING, 0),
					HeightRequest = 40,
				};
			this._clientGrid = new Grid {
					VerticalOptions = LayoutOptions.CenterAndExpand,
				};
			// Three equal Star columns split the width into thirds. Their stacks align by default,
			// Center and End, so the three counts read left, middle and right.
			for (int m = 0; (m < 3); m = (m + 1))
			{
				this._clientGrid.ColumnDefinitions.Add(new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					});
			}
			this._clientOfIntention = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._scene = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._myClient = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._clientGrid.Children.Add(new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("意向客户:", 14),
					this._clientOfIntention,
				},
			}, 0, 0);
			this._clientGrid.Children.Add(new StackLayout {
				HorizontalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("现场带看:", 14),
					this._scene,
				},
			}, 1, 0);
			this._clientGrid.Children.Add(new StackLayout {
				HorizontalOptions = LayoutOptions.End,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("我的客户:", 14),
					this._myClient,
				},
			}, 2, 0);
			this._clientLayout.Children.Add(this._clientGrid);
			this._houseLayout = new StackLayout {
					Padding = new Thickness(BASE_SPACING, 14, BASE_SPACING, 10),
				};
			// An Auto caption column and a Star column. In rows 0 and 1 the right-hand stacks use
			// EndAndExpand to push against the right edge.
			this._houseGrid = new Grid {
					RowSpacing = BASE_SPACING,
					ColumnDefinitions = {
					new ColumnDefinition {
						Width = GridLength.Auto,
					},new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},
					},
				};
			// Three Auto rows match the rows used below: two rows of paired facts, then the reward
			// strip.
			for (int j = 0; (j < 3); j = (j + 1))
			{
				this._houseGrid.RowDefinitions.Add(new RowDefinition {
						Height = GridLength.Auto,
					});
			}
			this._layoutType = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._property = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			this._status = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#ffa509"),
				};
			this._money = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#ffa509"),
				};
			this._stopDate = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			// The four bordered tag controls get no property or binding here. They are shown side
			// by side in a stack under the grid.
			this._tag1 = new FenviVex.Control.LabelBorder();
			this._tag2 = new FenviVex.Control.LabelBorder();
			this._tag3 = new FenviVex.Control.LabelBorder();
			this._tag4 = new FenviVex.Control.LabelBorder();
			// _bulidType comes from CreateDetailLabel rather than a literal Label like its
			// neighbours, so its look follows that helper.
			this._bulidType = this.CreateDetailLabel();
			StackLayout layoutTypeStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("户型面积:", 14),
					this._layoutType,
				},
			};
			this._houseGrid.Children.Add(layoutTypeStack, 0, 0);
			// The status caption is built with CreateColorLabel using the same color as the
			// _status value. That sets it apart from the captions built with CreateLabel.
			var statusStack = new StackLayout {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateColorLabel("性质:", Color.FromHex("#ffa509")),
					this._status,
				},
			};
			this._houseGrid.Children.Add(statusStack, 1, 0);
			var propertyStack = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("产权年限:", 14),
					this._property,
				},
			};
			this._houseGrid.Children.Add(propertyStack, 0, 1);
			var buildTypeStack = new StackLayout {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("建筑类型:", 14),
					this._bulidType,
				},
			};
			this._houseGrid.Children.Add(buildTypeStack, 1, 1);
			// The reward amount sits on the left and the deadline is pushed right by EndAndExpand.
			// Both depend on the single RewardVisible flag, so they hide or show together.
			this._rewardLayout = new StackLayout {
				Orientation = StackOrientation.Horizontal,
				Children = {
					new StackLayout {
						Orientation = StackOrientation.Horizontal,
						Children = {
							this.CreateColorLabel("带看奖励:", Color.FromHex("#ffa509")),
							this._money,
						},
					},
					new StackLayout {
						HorizontalOptions = LayoutOptions.EndAndExpand,
						Orientation = StackOrientation.Horizontal,
						Children = {
							this.CreateLabel("奖励截至日期:", 14),
							this._stopDate,
						},
					},
				},
			};
			this._rewardLayout.SetBinding(VisualElement.IsVisibleProperty, "RewardVisible", BindingMode.Default, null, null);
			// The reward strip spans columns 0 and 1 of row 2.
			this._houseGrid.Children.Add(this._rewardLayout, 0, 2, 2, 3);
			this._houseLayout.Children.Add(this._houseGrid);
			this._houseLayout.Children.Add(new StackLayout {
				Spacing = 6,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._tag1,
					this._tag2,
					this._tag3,
					this._tag4,
				},
			});
			this._layoutTypeLayout = new StackLayout {
					Padding = BASE_SPACING,
				};
			// The see-all link is a caption followed by the nextPage.png arrow. EndAndExpand
			// pushes it to the right end of the header.
			StackLayout seeAllLayout = new StackLayout {
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.CreateLabel("查看全部", 14),
				},
			};
			seeAllLayout.Children.Add(new Image {
						Source = "nextPage.png",
						VerticalOptions = LayoutOptions.CenterAndExpand,
					});
			this._seeAll = seeAllLayout;
			// No Tapped handler or Command is attached to this recognizer here. Storing it in
			// _seeAllGesture keeps it reachable after this method returns.
			this._seeAllGesture = new TapGestureRecognizer();
			this._seeAll.GestureRecognizers.Add(this._seeAllGesture);
			Label layoutCountLabel = new Label {
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
			// The path is HouseDetailItem.LayoutCount. While HouseDetailItem is null the binding
			// yields no value and the count stays empty.
			layoutCountLabel.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(Label.TextProperty, m => m.HouseDetailItem.LayoutCount);
			// Spacing 0 joins the opening caption, the count and the closing bracket into one run
			// of text. For example, a count of 3 reads 户型(3).
			StackLayout layoutHeader = new StackLayout {
					VerticalOptions = LayoutOptions.Center,
					Orientation = StackOrientation.Horizontal,
					Spacing = 0,
				};
			layoutHeader.Children.Add(this.CreateColorLabel("户型(", Color.FromHex("#333333")));
			layoutHeader.Children.Add(layoutCountLabel);
			layoutHeader.Children.Add(this.CreateColorLabel(")", Color.FromHex("#333333")));
			layoutHeader.Children.Add(this._seeAll);
			var headerLayout = layoutHeader;
			this._layoutTypeLayout.Children.Add(headerLayout);
			// Two equal columns hold one layout preview each. Row 0 is fixed at 120, matching the
			// image height; rows 1 and 2 hold the name/status and detail/area lines.
			this._hxGrid = new Grid {
					RowSpacing = 0,
					ColumnSpacing = BASE_SPACING,
					Padding = BASE_SPACING,
					ColumnDefinitions = {
					new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},
					},
					RowDefinitions = {
					new RowDefinition {
						Height = 120,
					},new RowDefinition {
						Height = GridLength.Auto,
					},new RowDefinition {
						Height = GridLength.Auto,
					},
					},
				};
			// Both elements bind LayoutVisible because _hxGrid is not a child of
			// _layoutTypeLayout. Hiding one does not hide the other.
			this._layoutTypeLayout.SetBinding(VisualElement.IsVisibleProperty, "LayoutVisible", BindingMode.Default, null, null);
			this._hxGrid.SetBinding(VisualElement.IsVisibleProperty, "LayoutVisible", BindingMode.Default, null, null);
			// The badge is aligned End/End, so it sits in the bottom-right corner of its cell. Its
			// visibility follows isfirstHXLable, a path matched case-sensitively against the
			// model's property name.
			this._firstHXLable = new Label {
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.End,
					HeightRequest = 17,
					WidthRequest = 35,
					BackgroundColor = Color.FromHex("#9f7be7"),
					TextColor = Color.White,
					FontSize = 12,
					Text = "多图",
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
				};
			this._firstHXLable.SetBinding(VisualElement.IsVisibleProperty, "isfirstHXLable", BindingMode.Default, null, null);
			this._secondHXLable = new Label {
					HorizontalOptions = LayoutOptions.End,
					VerticalOptions = LayoutOptions.End,
					HeightRequest = 17,
					WidthRequest = 35,
					BackgroundColor = Color.FromHex("#9f7be7"),
					TextColor = Color.White,
					FontSize = 12,
					Text = "多图",
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
				};
			this._secondHXLable.SetBinding(VisualElement.IsVisibleProperty, "issecondHXLable", BindingMode.Default, null, null);
			// Tapping the first preview image raises FirstGesture_Tapped, an event handler of this
			// page rather than a model command.
			this._firstHX = new Image {
					WidthRequest = 160,
					HeightRequest = 120,
					Aspect = Aspect.AspectFill,
				};
			TapGestureRecognizer firstGesture = new TapGestureRecognizer();
			firstGesture.Tapped += this.FirstGesture_Tapped;
			this._firstHX.GestureRecognizers.Add(firstGesture);
			// A one-column wrapper grid. The image and then the badge go into the same cell
			// (column 0, row 1), so the badge, added second, is drawn over the image's corner.
			this._firstHXGrid = new Grid {
					RowSpacing = 0,
					ColumnSpacing = 0,
					Padding = new Thickness(0, 0, 0, 0),
					ColumnDefinitions = {
					new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},
					},
					RowDefinitions = {
					new RowDefinition {
						Height = GridLength.Auto,
					},
					},
				};
			this._firstHXGrid.Children.Add(this._firstHX, 0, 1);
			this._firstHXGrid.Children.Add(this._firstHXLable, 0, 1);
			this._hxGrid.Children.Add(this._firstHXGrid, 0, 0);
			// The name and status labels start with fixed text and get no binding here. Any change
			// to them has to come from code that sets their Text.
			this._firstHXName = new Label {
					Text = "A户型",
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#afafaf"),
				};
			this._firstHXStatus = new Label {
					Text = "在售",
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#ff1a09"),
				};
			// The status label is pushed right by EndAndExpand, with 6 units of padding above and
			// below the pair.
			var firstNameLayout = new StackLayout {
				Padding = new Thickness(0, 6, 0, 6),
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._firstHXName,
					this._firstHXStatus,
				},
			};
			this._hxGrid.Children.Add(firstNameLayout, 0, 1);
			this._firstHXDetail = new Label {
					Text = "",
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#afafaf"),
				};
			this._firstHXArea = new Label {
					Text = "70m",
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#afafaf"),
				};
			var firstDetailLayout = new StackLayout {
				Padding = new Thickness(0, 2, 0, 10),
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._firstHXDetail,
					this._firstHXArea,
				},
			};
			this._hxGrid.Children.Add(firstDetailLayout, 0, 2);
			// The second preview mirrors the first in column 1. SecondGesture_Tapped is its tap
			// handler and issecondHXLable drives its badge.
			this._secondHX = new Image {
					WidthRequest = 160,
					HeightRequest = 120,
					Aspect = Aspect.AspectFill,
				};
			TapGestureRecognizer secondGesture = new TapGestureRecognizer();
			secondGesture.Tapped += this.SecondGesture_Tapped;
			this._secondHX.GestureRecognizers.Add(secondGesture);
			this._secondGrid = new Grid {
					RowSpacing = 0,
					ColumnSpacing = 0,
					Padding = new Thickness(0, 0, 0, 0),
					ColumnDefinitions = {
					new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},
					},
					RowDefinitions = {
					new RowDefinition {
						Height = GridLength.Auto,
					},
					},
				};
			this._secondGrid.Children.Add(this._secondHX, 0, 1);
			this._secondGrid.Children.Add(this._secondHXLable, 0, 1);
			this._hxGrid.Children.Add(this._secondGrid, 1, 0);
			this._secondHXName = new Label {
					Text = "B2户型",
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#afafaf"),
				};
			this._secondHXStatus = new Label {
					Text = "在售",
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#ff1a09"),
				};
			var secondNameLayout = new StackLayout {
				Padding = new Thickness(0, 6, 0, 6),
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._secondHXName,
					this._secondHXStatus,
				},
			};
			this._hxGrid.Children.Add(secondNameLayout, 1, 1);
			this._secondHXDetail = new Label {
					Text = "",
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#afafaf"),
				};
			this._secondHXArea = new Label {
					Text = "110m",
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 12,
					TextColor = Color.FromHex("#afafaf"),
				};
			var secondDetailLayout = new StackLayout {
				Padding = new Thickness(0, 2, 0, 6),
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._secondHXDetail,
					this._secondHXArea,
				},
			};
			this._hxGrid.Children.Add(secondDetailLayout, 1, 2);
			// _detailGrid starts hidden through IsVisible = false, with no binding for that
			// property. Only code that sets IsVisible can show this table.
			this._detailLayout = new StackLayout {
					Padding = BASE_SPACING,
				};
			this._detailGrid = new Grid {
					IsVisible = false,
					ColumnDefinitions = {
					new ColumnDefinition {
						Width = GridLength.Auto,
					},
					new ColumnDefinition {
						Width = new GridLength(1, GridUnitType.Star),
					},
					},
					RowDefinitions = {
					new RowDefinition {
						Height = GridLength.Auto,
					},
					},
				};
			// Every detail value label comes from CreateDetailLabel, and none of their texts is
			// bound in this method.
			this._saleadAddress = this.CreateDetailLabel();
			this._huXingArea = this.CreateDetailLabel();
			this._decorationSituation = this.CreateDetailLabel();
			this._developer = this.CreateDetailLabel();
			this._wuYeCompany = this.CreateDetailLabel();
			this._bulidArea = this.CreateDetailLabel();
			this._total = this.CreateDetailLabel();
			this._rongJiLv = this.CreateDetailLabel();
			this._lvHuaLv = this.CreateDetailLabel();
			this._cheWeiShu = this.CreateDetailLabel();
			this._cheWeiBi = this.CreateDetailLabel();
			this._wuYeFei = this.CreateDetailLabel();
			// Captions go in column 0 and values in column 1, one pair per row from 0 to 10. Only
			// row 0 has a declared definition.
			this._detailGrid.Children.Add(this.CreateLabel("售楼地址:", 13), 0, 0);
			this.MapSalesImageV = new Image {
					Source = "map.png",
					BackgroundColor = Color.White,
					HeightRequest = 18,
					WidthRequest = 18,
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Start,
				};
			// A 10-unit left margin separates the icon from the sales address.
			var mapSalesLayout = new StackLayout {
				Children = {
					this.MapSalesImageV,
				},
				Margin = new Thickness(10, 0, 0, 0),
			};
			TapGestureRecognizer mapSalesGesture = new TapGestureRecognizer();
			// A tap runs MapSalesImageVTapGerCommand with a null parameter, since no
			// CommandParameter is set.
			mapSalesGesture.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.MapSalesImageVTapGerCommand);
			mapSalesLayout.GestureRecognizers.Add(mapSalesGesture);
			var salesAddressLayout = new StackLayout {
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this._saleadAddress,
					mapSalesLayout,
				},
			};
			this._detailGrid.Children.Add(salesAddressLayout, 1, 0);
			this._detailGrid.Children.Add(this.CreateLabel("装修状况:", 13), 0, 1);
			this._detailGrid.Children.Add(this._decorationSituation, 1, 1);
			this._detailGrid.Children.Add(this.CreateLabel("开发商:", 13), 0, 2);
			this._detailGrid.Children.Add(this._developer, 1, 2);
			this._detailGrid.Children.Add(this.CreateLabel("物业公司:", 13), 0, 3);
			this._detailGrid.Children.Add(this._wuYeCompany, 1, 3);
			this._detailGrid.Children.Add(this.CreateLabel("建筑面积:", 13), 0, 4);
			this._detailGrid.Children.Add(this._bulidArea, 1, 4);
			this._detailGrid.Children.Add(this.CreateLabel("总户数:", 13), 0, 5);
			this._detailGrid.Children.Add(this._total, 1, 5);
			this._detailGrid.Children.Add(this.CreateLabel("容积率:", 13), 0, 6);
			this._detailGrid.Children.Add(this._rongJiLv, 1, 6);
			this._detailGrid.Children.Add(this.CreateLabel("绿化率:", 13), 0, 7);
			this._detailGrid.Children.Add(this._lvHuaLv, 1, 7);
			this._detailGrid.Children.Add(this.CreateLabel("车位数:", 13), 0, 8);
			this._detailGrid.Children.Add(this._cheWeiShu, 1, 8);
			this._detailGrid.Children.Add(this.CreateLabel("车位比:", 13), 0, 9);
			this._detailGrid.Children.Add(this._cheWeiBi, 1, 9);
			this._detailGrid.Children.Add(this.CreateLabel("物业费:", 13), 0, 10);
			this._detailGrid.Children.Add(this._wuYeFei, 1, 10);
			this._detailLayout.Children.Add(this._detailGrid);
			// _introduceLayout is added to _detailLayout after _detailGrid, as its own child. Its
			// three text sections therefore stay visible while the grid is hidden.
			this._introduceLayout = new StackLayout {
					IsVisible = true,
				};
			Label sellingPointTitle = new Label {
					FontSize = 14,
					TextColor = FenviVex.Common.UIFactory.COLOR_GRAY_FONTSIZE,
					Text = "核心卖点:",
				};
			// Each title and its body bind IsVisible to the same flag, so a section appears or
			// disappears as a pair. For example, SellingPointVisible false hides both the heading
			// and its text.
			sellingPointTitle.SetBinding(VisualElement.IsVisibleProperty, "HouseDetailItem.SellingPointVisible", BindingMode.Default, null, null);
			this._introduceLayout.Children.Add(sellingPointTitle);
			Label sellingPointLabel = new Label {
					FontSize = 13,
					TextColor = FenviVex.Common.UIFactory.COLOR_BLACK_FONTSIZE,
				};
			sellingPointLabel.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.SellingPoint);
			sellingPointLabel.SetBinding(VisualElement.IsVisibleProperty, "HouseDetailItem.SellingPointVisible", BindingMode.Default, null, null);
			this._introduceLayout.Children.Add(sellingPointLabel);
			Label trafficTitle = new Label {
					FontSize = 14,
					TextColor = FenviVex.Common.UIFactory.COLOR_GRAY_FONTSIZE,
					Text = "地理位置:",
				};
			trafficTitle.SetBinding(VisualElement.IsVisibleProperty, "HouseDetailItem.TrafficVisible", BindingMode.Default, null, null);
			this._introduceLayout.Children.Add(trafficTitle);
			Label trafficLabel = new Label {
					FontSize = 13,
					TextColor = FenviVex.Common.UIFactory.COLOR_BLACK_FONTSIZE,
				};
			// Like LayoutCount above, these text paths run through HouseDetailItem. They yield
			// nothing while that item is null.
			trafficLabel.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Traffic);
			trafficLabel.SetBinding(VisualElement.IsVisibleProperty, "HouseDetailItem.TrafficVisible", BindingMode.Default, null, null);
			this._introduceLayout.Children.Add(trafficLabel);
			Label aroundTitle = new Label {
					FontSize = 14,
					TextColor = FenviVex.Common.UIFactory.COLOR_GRAY_FONTSIZE,
					Text = "周边配套:",
				};
			aroundTitle.SetBinding(VisualElement.IsVisibleProperty, "HouseDetailItem.AroundVisible", BindingMode.Default, null, null);
			this._introduceLayout.Children.Add(aroundTitle);
			Label aroundLabel = new Label {
					FontSize = 13,
					TextColor = FenviVex.Common.UIFactory.COLOR_BLACK_FONTSIZE,
				};
			aroundLabel.SetBinding<FenviVex.PageModels.NewHouse.NewHouseDetailPageModel>(Label.TextProperty, vm => vm.HouseDetailItem.Around);
			aroundLabel.SetBinding(VisualElement.IsVisibleProperty, "HouseDetailItem.AroundVisible", BindingMode.Default, null, null);
			this._introduceLayout.Children.Add(aroundLabel);
			this._detailLayout.Children.Add(this._introduceLayout);
		}
	}
}
