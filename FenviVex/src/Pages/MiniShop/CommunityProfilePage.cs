/*
 * Builds a page describing a residential community as twelve caption/value label pairs, from
 * address through management fee, with each value label's Text bound to a matching "…Text" path.
 * The constructor first assigns the title settings and calls InitTitleLayout. It then calls
 * InitCtrls to create every label, and SetLayouts to arrange them. Finally it stacks baseLayout, a
 * padded _detailGrid and a divider from CreateLine as the page Content. SetLayouts puts each pair
 * into its own horizontal StackLayout, collected in WholeLayout, and also into one row of the
 * two-column _detailGrid. Every control is exposed through a property whose setter raises a change
 * notification only when the value actually changes.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
using Plugin.Messaging;
using Plugin.Connectivity;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace FenviVex.Pages.MiniShop
{
	/// <summary>
	/// Derives from BaseContentPage, from which the constructor uses titleThickness, TitleName,
	/// InitTitleLayout and baseLayout. Each field is stored as a caption Label, a value Label and a
	/// horizontal StackLayout, all reached through notifying properties.
	/// </summary>
	public class CommunityProfilePage : BaseContentPage
	{
		//小区地址
		Label address;
		/// <summary>
		/// Caption label for the address row. All the control properties in this class follow the
		/// same setter pattern.
		/// </summary>
		public Label Address
		{
			get
			{
				return address;
			}
			set
			{
				// object.Equals returns true when both are null or when the stored value equals
				// the new one. Assigning the same control again therefore returns here without
				// raising PropertyChanged.
				if (object.Equals(address, value))
				{
					return;
				}
				address = value;
				// nameof yields the property's own name as a compile-time string, so a rename
				// keeps the notified name in step with the property.
				OnPropertyChanged(nameof(Address));
			}
		}

		/// <summary>
		/// Value label for the address. InitCtrls binds its Text to AddressNameText, and SetLayouts
		/// places it in column 1, row 0 of _detailGrid.
		/// </summary>
		Label addressName;
		public Label AddressName
		{
			get
			{
				return addressName;
			}
			set
			{
				if (object.Equals(addressName, value))
				{
					return;
				}
				addressName = value;
				OnPropertyChanged(nameof(AddressName));
			}
		}

		/// <summary>
		/// Horizontal row holding Address and AddressName. SetLayouts creates it and appends it to
		/// WholeLayout first, before the other rows.
		/// </summary>
		StackLayout addressLayout;
		public StackLayout AddressLayout
		{
			get
			{
				return addressLayout;
			}
			set
			{
				if (object.Equals(addressLayout, value))
				{
					return;
				}
				addressLayout = value;
				OnPropertyChanged(nameof(AddressLayout));
			}
		}

		//物业类型
		Label propertyType;
		/// <summary>
		/// Caption for the property type. With PropertyTypeName and PropertyTypeLayout below, it
		/// forms the second field, placed in grid row 1.
		/// </summary>
		public Label PropertyType
		{
			get
			{
				return propertyType;
			}
			set
			{
				if (object.Equals(propertyType, value))
				{
					return;
				}
				propertyType = value;
				OnPropertyChanged(nameof(PropertyType));
			}
		}

		/// <summary>
		/// Value label bound to PropertyTypeNameText.
		/// </summary>
		Label propertyTypeName;
		public Label PropertyTypeName
		{
			get
			{
				return propertyTypeName;
			}
			set
			{
				if (object.Equals(propertyTypeName, value))
				{
					return;
				}
				propertyTypeName = value;
				OnPropertyChanged(nameof(PropertyTypeName));
			}
		}

		StackLayout propertyTypeLayout;
		public StackLayout PropertyTypeLayout
		{
			get
			{
				return propertyTypeLayout;
			}
			set
			{
				if (object.Equals(propertyTypeLayout, value))
				{
					return;
				}
				propertyTypeLayout = value;
				OnPropertyChanged(nameof(PropertyTypeLayout));
			}
		}

		//建筑类型
		Label buildType;
		/// <summary>
		/// Caption, value and row for the building type, the third field, placed in grid row 2.
		/// </summary>
		public Label BuildType
		{
			get
			{
				return buildType;
			}
			set
			{
				if (object.Equals(buildType, value))
				{
					return;
				}
				buildType = value;
				OnPropertyChanged(nameof(BuildType));
			}
		}

		Label buildTypeName;
		public Label BuildTypeName
		{
			get
			{
				return buildTypeName;
			}
			set
			{
				if (object.Equals(buildTypeName, value))
				{
					return;
				}
				buildTypeName = value;
				OnPropertyChanged(nameof(BuildTypeName));
			}
		}

		StackLayout buildTypeLayout;
		public StackLayout BuildTypeLayout
		{
			get
			{
				return buildTypeLayout;
			}
			set
			{
				if (object.Equals(buildTypeLayout, value))
				{
					return;
				}
				buildTypeLayout = value;
				OnPropertyChanged(nameof(BuildTypeLayout));
			}
		}

		//开发商
		Label developers;
		/// <summary>
		/// Caption, value and row for the developer, placed in grid row 3.
		/// </summary>
		public Label Developers
		{
			get
			{
				return developers;
			}
			set
			{
				if (object.Equals(developers, value))
				{
					return;
				}
				developers = value;
				OnPropertyChanged(nameof(Developers));
			}
		}

		Label developersName;
		public Label DevelopersName
		{
			get
			{
				return developersName;
			}
			set
			{
				if (object.Equals(developersName, value))
				{
					return;
				}
				developersName = value;
				OnPropertyChanged(nameof(DevelopersName));
			}
		}

		StackLayout developersLayout;
		public StackLayout DevelopersLayout
		{
			get
			{
				return developersLayout;
			}
			set
			{
				if (object.Equals(developersLayout, value))
				{
					return;
				}
				developersLayout = value;
				OnPropertyChanged(nameof(DevelopersLayout));
			}
		}

		//物业公司
		Label propertyCompany;
		/// <summary>
		/// Caption, value and row for the property company, placed in grid row 4.
		/// </summary>
		public Label PropertyCompany
		{
			get
			{
				return propertyCompany;
			}
			set
			{
				if (object.Equals(propertyCompany, value))
				{
					return;
				}
				propertyCompany = value;
				OnPropertyChanged(nameof(PropertyCompany));
			}
		}

		Label propertyCompanyName;
		public Label PropertyCompanyName
		{
			get
			{
				return propertyCompanyName;
			}
			set
			{
				if (object.Equals(propertyCompanyName, value))
				{
					return;
				}
				propertyCompanyName = value;
				OnPropertyChanged(nameof(PropertyCompanyName));
			}
		}

		StackLayout propertyCompanyLayout;
		public StackLayout PropertyCompanyLayout
		{
			get
			{
				return propertyCompanyLayout;
			}
			set
			{
				if (object.Equals(propertyCompanyLayout, value))
				{
					return;
				}
				propertyCompanyLayout = value;
				OnPropertyChanged(nameof(PropertyCompanyLayout));
			}
		}

		//建筑面积
		Label constructionArea;
		/// <summary>
		/// Caption, value and row for the construction area, placed in grid row 5.
		/// </summary>
		public Label ConstructionArea
		{
			get
			{
				return constructionArea;
			}
			set
			{
				if (object.Equals(constructionArea, value))
				{
					return;
				}
				constructionArea = value;
				OnPropertyChanged(nameof(ConstructionArea));
			}
		}

		Label constructionAreaName;
		public Label ConstructionAreaName
		{
			get
			{
				return constructionAreaName;
			}
			set
			{
				if (object.Equals(constructionAreaName, value))
				{
					return;
				}
				constructionAreaName = value;
				OnPropertyChanged(nameof(ConstructionAreaName));
			}
		}

		StackLayout constructionAreaLayout;
		public StackLayout ConstructionAreaLayout
		{
			get
			{
				return constructionAreaLayout;
			}
			set
			{
				if (object.Equals(constructionAreaLayout, value))
				{
					return;
				}
				constructionAreaLayout = value;
				OnPropertyChanged(nameof(ConstructionAreaLayout));
			}
		}

		//总户数
		Label totalNumber;
		/// <summary>
		/// Caption, value and row for the household total, placed in grid row 6.
		/// </summary>
		public Label TotalNumber
		{
			get
			{
				return totalNumber;
			}
			set
			{
				if (object.Equals(totalNumber, value))
				{
					return;
				}
				totalNumber = value;
				OnPropertyChanged(nameof(TotalNumber));
			}
		}

		Label totalNumberName;
		public Label TotalNumberName
		{
			get
			{
				return totalNumberName;
			}
			set
			{
				if (object.Equals(totalNumberName, value))
				{
					return;
				}
				totalNumberName = value;
				OnPropertyChanged(nameof(TotalNumberName));
			}
		}

		StackLayout totalNumberLayout;
		public StackLayout TotalNumberLayout
		{
			get
			{
				return totalNumberLayout;
			}
			set
			{
				if (object.Equals(totalNumberLayout, value))
				{
					return;
				}
				totalNumberLayout = value;
				OnPropertyChanged(nameof(TotalNumberLayout));
			}
		}

		//容积率
		Label plotRatio;
		/// <summary>
		/// Caption, value and row for the plot ratio, placed in grid row 7.
		/// </summary>
		public Label PlotRatio
		{
			get
			{
				return plotRatio;
			}
			set
			{
				if (object.Equals(plotRatio, value))
				{
					return;
				}
				plotRatio = value;
				OnPropertyChanged(nameof(PlotRatio));
			}
		}

		Label plotRatioName;
		public Label PlotRatioName
		{
			get
			{
				return plotRatioName;
			}
			set
			{
				if (object.Equals(plotRatioName, value))
				{
					return;
				}
				plotRatioName = value;
				OnPropertyChanged(nameof(PlotRatioName));
			}
		}

		StackLayout plotRatioLayout;
		public StackLayout PlotRatioLayout
		{
			get
			{
				return plotRatioLayout;
			}
			set
			{
				if (object.Equals(plotRatioLayout, value))
				{
					return;
				}
				plotRatioLayout = value;
				OnPropertyChanged(nameof(PlotRatioLayout));
			}
		}

		//绿化率
		Label afforestationRate;
		/// <summary>
		/// Caption, value and row for the greening rate, placed in grid row 8.
		/// </summary>
		public Label AfforestationRate
		{
			get
			{
				return afforestationRate;
			}
			set
			{
				if (object.Equals(afforestationRate, value))
				{
					return;
				}
				afforestationRate = value;
				OnPropertyChanged(nameof(AfforestationRate));
			}
		}

		Label afforestationRateName;
		public Label AfforestationRateName
		{
			get
			{
				return afforestationRateName;
			}
			set
			{
				if (object.Equals(afforestationRateName, value))
				{
					return;
				}
				afforestationRateName = value;
				OnPropertyChanged(nameof(AfforestationRateName));
			}
		}

		StackLayout afforestationRateLayout;
		public StackLayout AfforestationRateLayout
		{
			get
			{
				return afforestationRateLayout;
			}
			set
			{
				if (object.Equals(afforestationRateLayout, value))
				{
					return;
				}
				afforestationRateLayout = value;
				OnPropertyChanged(nameof(AfforestationRateLayout));
			}
		}

		//车位数
		Label parkingSpaceNumber;
		/// <summary>
		/// Caption, value and row for the parking space count, placed in grid row 9.
		/// </summary>
		public Label ParkingSpaceNumber
		{
			get
			{
				return parkingSpaceNumber;
			}
			set
			{
				if (object.Equals(parkingSpaceNumber, value))
				{
					return;
				}
				parkingSpaceNumber = value;
				OnPropertyChanged(nameof(ParkingSpaceNumber));
			}
		}

		Label parkingSpaceNumberName;
		public Label ParkingSpaceNumberName
		{
			get
			{
				return parkingSpaceNumberName;
			}
			set
			{
				if (object.Equals(parkingSpaceNumberName, value))
				{
					return;
				}
				parkingSpaceNumberName = value;
				OnPropertyChanged(nameof(ParkingSpaceNumberName));
			}
		}

		StackLayout parkingSpaceNumberLayout;
		public StackLayout ParkingSpaceNumberLayout
		{
			get
			{
				return parkingSpaceNumberLayout;
			}
			set
			{
				if (object.Equals(parkingSpaceNumberLayout, value))
				{
					return;
				}
				parkingSpaceNumberLayout = value;
				OnPropertyChanged(nameof(ParkingSpaceNumberLayout));
			}
		}

		//车位比
		Label parkingSpaceThan;
		/// <summary>
		/// Caption, value and row for the parking ratio, placed in grid row 10.
		/// </summary>
		public Label ParkingSpaceThan
		{
			get
			{
				return parkingSpaceThan;
			}
			set
			{
				if (object.Equals(parkingSpaceThan, value))
				{
					return;
				}
				parkingSpaceThan = value;
				OnPropertyChanged(nameof(ParkingSpaceThan));
			}
		}

		Label parkingSpaceThanName;
		public Label ParkingSpaceThanName
		{
			get
			{
				return parkingSpaceThanName;
			}
			set
			{
				if (object.Equals(parkingSpaceThanName, value))
				{
					return;
				}
				parkingSpaceThanName = value;
				OnPropertyChanged(nameof(ParkingSpaceThanName));
			}
		}

		StackLayout parkingSpaceThanLayout;
		public StackLayout ParkingSpaceThanLayout
		{
			get
			{
				return parkingSpaceThanLayout;
			}
			set
			{
				if (object.Equals(parkingSpaceThanLayout, value))
				{
					return;
				}
				parkingSpaceThanLayout = value;
				OnPropertyChanged(nameof(ParkingSpaceThanLayout));
			}
		}

		//物业费
		Label propertyManagementFee;
		/// <summary>
		/// Caption, value and row for the management fee. This is the last field, placed in grid
		/// row 11.
		/// </summary>
		public Label PropertyManagementFee
		{
			get
			{
				return propertyManagementFee;
			}
			set
			{
				if (object.Equals(propertyManagementFee, value))
				{
					return;
				}
				propertyManagementFee = value;
				OnPropertyChanged(nameof(PropertyManagementFee));
			}
		}

		Label propertyManagementFeeName;
		public Label PropertyManagementFeeName
		{
			get
			{
				return propertyManagementFeeName;
			}
			set
			{
				if (object.Equals(propertyManagementFeeName, value))
				{
					return;
				}
				propertyManagementFeeName = value;
				OnPropertyChanged(nameof(PropertyManagementFeeName));
			}
		}

		StackLayout propertyManagementFeeLayout;
		public StackLayout PropertyManagementFeeLayout
		{
			get
			{
				return propertyManagementFeeLayout;
			}
			set
			{
				if (object.Equals(propertyManagementFeeLayout, value))
				{
					return;
				}
				propertyManagementFeeLayout = value;
				OnPropertyChanged(nameof(PropertyManagementFeeLayout));
			}
		}

		StackLayout lableLayout;
		public StackLayout LableLayout
		{
			get
			{
				return lableLayout;
			}
			set
			{
				if (object.Equals(lableLayout, value))
				{
					return;
				}
				lableLayout = value;
				OnPropertyChanged(nameof(LableLayout));
			}
		}

		/// <summary>
		/// Vertical stack with Spacing 0 and Padding 10. SetLayouts fills it with the twelve row
		/// layouts in display order, followed by one divider line.
		/// </summary>
		StackLayout wholeLayout;
		public StackLayout WholeLayout
		{
			get
			{
				return wholeLayout;
			}
			set
			{
				if (object.Equals(wholeLayout, value))
				{
					return;
				}
				wholeLayout = value;
				OnPropertyChanged(nameof(WholeLayout));
			}
		}

		/// <summary>
		/// Remains null until SetLayouts creates it. Unlike the controls above, it is a public
		/// field, so replacing it raises no change notification.
		/// </summary>
		public Grid _detailGrid;//表格布局，详情显示


		public CommunityProfilePage()
		{
			// Only on iOS does this constructor overwrite Padding, setting all four sides to 0.
			if (Device.RuntimePlatform == "iOS")
			{
				this.Padding = new Thickness(0, 0, 0, 0);
			}
			// Right inset of 40 for the title. This value and TitleName are both assigned before
			// InitTitleLayout is called below.
			titleThickness = new Thickness(0, 0, 40, 0);
			TitleName = "小区概况";

			// 布局
			InitTitleLayout();

			this.BackgroundColor = Color.White;

			// InitCtrls must run before SetLayouts, because SetLayouts reads every label property,
			// and those are all null until InitCtrls assigns them. SetLayouts must in turn run
			// before the next statement, because that statement reads _detailGrid.
			InitCtrls();
			SetLayouts();

			// Wraps the grid with 10 units of padding on every side. The Content stack that
			// follows uses Spacing 0, so baseLayout, these details and the bottom divider sit
			// directly against each other.
			var detailLayout = new StackLayout()
			{
				Padding = 10,
				Children = {
					_detailGrid,
				},
			};

			//声明布局对象
			Content = new StackLayout()
			{
				Spacing = 0,
				Children = {

					baseLayout,
					detailLayout,

					CreateLine()
				},
			};

		}

		/// <summary>
		/// Creates twelve caption labels and twelve value labels. Captions are Start-aligned and
		/// show a fixed text ending in a colon. Value labels use FillAndExpand and left-aligned
		/// text. All are size 14 in #afafaf. Calling this again replaces the labels and raises
		/// notifications, but layouts already built by SetLayouts keep the earlier instances.
		/// </summary>
		public void InitCtrls()
		{
			//小区地址
			Address = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "小区地址:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};
			// The value label gets a literal Text first. The SetBinding below then ties Text to a
			// path named after the property plus "Text". The binding has no Source, so it resolves
			// against the label's BindingContext, which it inherits from the page.
			AddressName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "某市某区示例路1号",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			// When the BindingContext has an AddressNameText property, its value replaces the
			// literal text above.
			AddressName.SetBinding(Label.TextProperty, new Binding("AddressNameText"));

			// Caption labels have no binding, so their text stays as written here.
			PropertyType = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "物业类型:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to PropertyTypeNameText, following the naming pattern of the address value.
			PropertyTypeName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "普通住宅",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			PropertyTypeName.SetBinding(Label.TextProperty, new Binding("PropertyTypeNameText"));

			BuildType = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "建筑类型:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to BuildTypeNameText.
			BuildTypeName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "板楼",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			BuildTypeName.SetBinding(Label.TextProperty, new Binding("BuildTypeNameText"));

			Developers = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "开发商:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to DevelopersNameText.
			DevelopersName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "示例地产开发公司",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			DevelopersName.SetBinding(Label.TextProperty, new Binding("DevelopersNameText"));

			PropertyCompany = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "物业公司:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to PropertyCompanyNameText.
			PropertyCompanyName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "示例物管服务公司",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			PropertyCompanyName.SetBinding(Label.TextProperty, new Binding("PropertyCompanyNameText"));

			ConstructionArea = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "建筑面积:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// The literal text carries its unit inside the string. A bound
			// ConstructionAreaNameText replaces the whole Text, so the bound value must include
			// any unit itself.
			ConstructionAreaName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "330000m²",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			ConstructionAreaName.SetBinding(Label.TextProperty, new Binding("ConstructionAreaNameText"));

			TotalNumber = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "总户数:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to TotalNumberNameText. The "户" suffix is part of the literal text, so it is
			// likewise dropped when a bound value arrives.
			TotalNumberName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "845户",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			TotalNumberName.SetBinding(Label.TextProperty, new Binding("TotalNumberNameText"));

			PlotRatio = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "容积率:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to PlotRatioNameText. The label holds text only; no number is parsed or
			// formatted here.
			PlotRatioName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "2.0",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			PlotRatioName.SetBinding(Label.TextProperty, new Binding("PlotRatioNameText"));

			AfforestationRate = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "绿化率:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to AfforestationRateNameText. The percent sign is part of the literal string.
			AfforestationRateName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "30%",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			AfforestationRateName.SetBinding(Label.TextProperty, new Binding("AfforestationRateNameText"));

			ParkingSpaceNumber = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "车位数:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to ParkingSpaceNumberNameText, which also replaces this whole string.
			ParkingSpaceNumberName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "1040",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			ParkingSpaceNumberName.SetBinding(Label.TextProperty, new Binding("ParkingSpaceNumberNameText"));

			ParkingSpaceThan = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "车位比:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to ParkingSpaceThanNameText. The literal uses a full-width colon between the
			// two numbers.
			ParkingSpaceThanName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "1：1.2",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			ParkingSpaceThanName.SetBinding(Label.TextProperty, new Binding("ParkingSpaceThanNameText"));

			PropertyManagementFee = new Label
			{
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "物业费:",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
			};

			// Bound to PropertyManagementFeeNameText. The unit "元/m²/月" is part of the literal, so
			// a bound value supersedes it.
			PropertyManagementFeeName = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = "9元/m²/月",
				TextColor = Color.FromHex("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center
			};
			PropertyManagementFeeName.SetBinding(Label.TextProperty, new Binding("PropertyManagementFeeNameText"));

		}
		/// <summary>
		/// Builds the grid and the row stacks in one pass, field by field in display order. For
		/// each field it creates the horizontal row and appends it to WholeLayout. It then adds the
		/// caption at column 0 and the value at column 1 of the same grid row, so row n holds field
		/// n. The rows run from 0 for the address to 11 for the management fee.
		/// </summary>
		public void SetLayouts()
		{
			// Column 0 is fixed at 65 units for the captions. Column 1 takes one star share, which
			// is all the width left after column 0. Only row 0 is declared explicitly; the other
			// eleven rows are referenced only through the indices passed to Children.Add below.
			_detailGrid = new Grid
			{
				ColumnDefinitions =
				{
					//第一列的宽度设置为65
					new ColumnDefinition {Width = 65 },
					//第二列的宽度设置为自动调整
					new ColumnDefinition
					{
						Width = new GridLength(1, GridUnitType.Star)
					},

				},
				RowDefinitions =
				{
					new RowDefinition
					{
						Height = GridLength.Auto
					}
				}
			};

			// Created before any row so that each row can be appended to it as soon as the row is
			// built.
			WholeLayout = new StackLayout
			{
				Spacing = 0,
				Padding = 10,
			};

			// Padding is 15 on the left, top and right, with 0 at the bottom. WholeLayout uses
			// Spacing 0, so the gap between two consecutive rows is exactly the 15-unit top
			// padding. Within a row, Spacing 10 separates caption from value.
			AddressLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					 Address,
					 AddressName
				}
			};
			// Appending in this order fixes the vertical order of the rows inside WholeLayout.
			WholeLayout.Children.Add(AddressLayout);
			// Grid.Children.Add(view, left, top) takes the column first and then the row. Here the
			// caption goes to (0, 0) and the value to (1, 0).
			_detailGrid.Children.Add(Address, 0, 0);
			_detailGrid.Children.Add(AddressName, 1, 0);

			PropertyTypeLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					PropertyType,
					PropertyTypeName
				}
			};
			WholeLayout.Children.Add(PropertyTypeLayout);
			// Second field, grid row 1.
			_detailGrid.Children.Add(PropertyType, 0, 1);
			_detailGrid.Children.Add(PropertyTypeName, 1, 1);

			BuildTypeLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					BuildType,
					BuildTypeName
				}
			};
			WholeLayout.Children.Add(BuildTypeLayout);
			// Third field, grid row 2.
			_detailGrid.Children.Add(BuildType, 0, 2);
			_detailGrid.Children.Add(BuildTypeName, 1, 2);

			DevelopersLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					Developers,
					DevelopersName
				}
			};
			WholeLayout.Children.Add(DevelopersLayout);
			// Grid row 3.
			_detailGrid.Children.Add(Developers, 0, 3);
			_detailGrid.Children.Add(DevelopersName, 1, 3);

			PropertyCompanyLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					PropertyCompany,
					PropertyCompanyName
				}
			};
			WholeLayout.Children.Add(PropertyCompanyLayout);
			// Grid row 4.
			_detailGrid.Children.Add(PropertyCompany, 0, 4);
			_detailGrid.Children.Add(PropertyCompanyName, 1, 4);

			ConstructionAreaLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					ConstructionArea,
					ConstructionAreaName
				}
			};
			WholeLayout.Children.Add(ConstructionAreaLayout);
			// Grid row 5.
			_detailGrid.Children.Add(ConstructionArea, 0, 5);
			_detailGrid.Children.Add(ConstructionAreaName, 1, 5);

			TotalNumberLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					TotalNumber,
					TotalNumberName
				}
			};
			WholeLayout.Children.Add(TotalNumberLayout);
			// Grid row 6.
			_detailGrid.Children.Add(TotalNumber, 0, 6);
			_detailGrid.Children.Add(TotalNumberName, 1, 6);

			PlotRatioLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					PlotRatio,
					PlotRatioName
				}
			};
			WholeLayout.Children.Add(PlotRatioLayout);
			// Grid row 7.
			_detailGrid.Children.Add(PlotRatio, 0, 7);
			_detailGrid.Children.Add(PlotRatioName, 1, 7);

			AfforestationRateLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					AfforestationRate,
					AfforestationRateName
				}
			};
			WholeLayout.Children.Add(AfforestationRateLayout);
			// Grid row 8.
			_detailGrid.Children.Add(AfforestationRate, 0, 8);
			_detailGrid.Children.Add(AfforestationRateName, 1, 8);

			ParkingSpaceNumberLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					ParkingSpaceNumber,
					ParkingSpaceNumberName
				}
			};
			WholeLayout.Children.Add(ParkingSpaceNumberLayout);
			// Grid row 9.
			_detailGrid.Children.Add(ParkingSpaceNumber, 0, 9);
			_detailGrid.Children.Add(ParkingSpaceNumberName, 1, 9);

			ParkingSpaceThanLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					ParkingSpaceThan,
					ParkingSpaceThanName
				}
			};
			WholeLayout.Children.Add(ParkingSpaceThanLayout);
			// Grid row 10.
			_detailGrid.Children.Add(ParkingSpaceThan, 0, 10);
			_detailGrid.Children.Add(ParkingSpaceThanName, 1, 10);

			// Only this last row also has a bottom padding of 15. The fee text therefore sits 15
			// units above the divider that follows, instead of touching it.
			PropertyManagementFeeLayout = new StackLayout
			{
				Spacing = 10,
				Padding = new Thickness(15, 15, 15, 15),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					PropertyManagementFee,
					PropertyManagementFeeName
				}
			};
			WholeLayout.Children.Add(PropertyManagementFeeLayout);
			// Grid row 11, the final index. A new field would need row 12 here and its own row
			// layout above.
			_detailGrid.Children.Add(PropertyManagementFee, 0, 11);
			_detailGrid.Children.Add(PropertyManagementFeeName, 1, 11);
			// The divider closes WholeLayout. CreateLine builds a fresh BoxView on each call, so
			// this line and the one in the page Content are separate views.
			WholeLayout.Children.Add(CreateLine());

		}

		/// <summary>
		/// Static factory for a horizontal rule: a full-width BoxView 0.5 units high with zero
		/// margin in #eeeeee. It holds no state, so the constructor and SetLayouts can each call it
		/// independently.
		/// </summary>
		public static BoxView CreateLine()
		{
			BoxView line = new BoxView()
			{
				Margin = new Thickness(0, 0, 0, 0),
				HeightRequest = 0.5,
				BackgroundColor = Color.FromHex("#eeeeee"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			return line;
		}
	}
}
