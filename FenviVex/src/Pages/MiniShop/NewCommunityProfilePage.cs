/*
 * Builds a white, full-screen Xamarin.Forms page that shows a community overview as thirteen
 * caption/value rows, stacked under the page's title area and closed by a thin divider. The
 * constructor sets the title and then calls InitCtrls, which creates each caption Label and each
 * value Label and binds every value's Text to a *NameText path on the page's BindingContext.
 * SetLayouts then pairs those labels into horizontal rows, stores each row in its *Layout property
 * and appends the rows to WholeLayout. The constructor places WholeLayout below baseLayout as
 * Content. Every label and row is held in a notifying property, so outside code can reach any
 * single piece after construction.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;

namespace FenviVex.Pages.MiniShop
{
    /// <summary>
    /// Full-screen page listing a community overview as caption/value rows. Each row is a caption
    /// Label, a value Label and the horizontal StackLayout holding them. Each piece is exposed as a
    /// property so other code can reach, restyle or hide a single row after construction.
    /// </summary>
    public class NewCommunityProfilePage : BaseContentPage
    {
		/// <summary>
		/// Caption label of the first row. It is null until InitCtrls assigns it, and SetLayouts
		/// reads it through the property, so SetLayouts must not run before InitCtrls.
		/// </summary>
		private Label address;

		/// <summary>
		/// All the Label and StackLayout properties below follow one pattern. Assigning the
		/// instance already held is a no-op and raises no PropertyChanged. Any other value, null
		/// included, is stored and then announced under the property's own name.
		/// </summary>
		public Label Address {
			get {
				// Returns the stored instance without creating one, so reading this before
				// InitCtrls yields null.
				return address;
			}
			// Every assignment in InitCtrls and SetLayouts goes through setters like this one.
			// Construction therefore raises one PropertyChanged per created view: 26 labels, then
			// WholeLayout, then 13 rows, which is 40 notifications in all.
			set {
				// object.Equals is true for the same instance and for null with null. Re-assigning
				// a view, or clearing an already empty slot, therefore fires no change
				// notification.
				if (object.Equals (address,value)) {
					return;
				}
				// The field is written before OnPropertyChanged, so any handler that reads Address
				// during the notification already sees the new label.
				address = value;
				// The name string must match the property name exactly, or bindings on this
				// property will not see the change.
				OnPropertyChanged ("Address");
			}
		}

		/// <summary>
		/// Value label of the first row. Only this one of the pair carries a binding, to
		/// AddressNameText, and the caption keeps fixed text.
		/// </summary>
		private Label addressName;

		public Label AddressName {
			get {
				return addressName;
			}
			set {
				if (object.Equals (addressName,value)) {
					return;
				}
				addressName = value;
				OnPropertyChanged ("AddressName");
			}
		}

		/// <summary>
		/// Horizontal row that holds Address and AddressName. SetLayouts assigns it, so it stays
		/// null between InitCtrls and SetLayouts.
		/// </summary>
		private StackLayout addressLayout;

		public StackLayout AddressLayout {
			get {
				return addressLayout;
			}
			set {
				if (object.Equals (addressLayout,value)) {
					return;
				}
				addressLayout = value;
				OnPropertyChanged ("AddressLayout");
			}
		}

		private Label roomType;

		public Label RoomType {
			get {
				return roomType;
			}
			set {
				if (object.Equals (roomType,value)) {
					return;
				}
				roomType = value;
				OnPropertyChanged ("RoomType");
			}
		}

		private Label roomTypeName;

		public Label RoomTypeName {
			get {
				return roomTypeName;
			}
			set {
				// Assigning a new value label here only swaps the field. The old label stays
				// inside its row on screen and keeps its binding, because this setter does not
				// touch the row's children.
				if (object.Equals (roomTypeName,value)) {
					return;
				}
				roomTypeName = value;
				OnPropertyChanged ("RoomTypeName");
			}
		}

		private StackLayout roomTypeLayout;

		public StackLayout RoomTypeLayout {
			get {
				return roomTypeLayout;
			}
			set {
				if (object.Equals (roomTypeLayout,value)) {
					return;
				}
				// Replacing the row through this setter likewise leaves the old row in
				// WholeLayout.Children. The new instance is not displayed unless it is also added
				// there.
				roomTypeLayout = value;
				OnPropertyChanged ("RoomTypeLayout");
			}
		}

		private Label buildType;

		public Label BuildType {
			get {
				return buildType;
			}
			set {
				if (object.Equals (buildType,value)) {
					return;
				}
				buildType = value;
				OnPropertyChanged ("BuildType");
			}
		}

		private Label buildTypeName;

		public Label BuildTypeName {
			get {
				return buildTypeName;
			}
			set {
				if (object.Equals (buildTypeName,value)) {
					return;
				}
				buildTypeName = value;
				OnPropertyChanged ("BuildTypeName");
			}
		}

		private StackLayout buildTypeLayout;

		public StackLayout BuildTypeLayout {
			get {
				return buildTypeLayout;
			}
			set {
				if (object.Equals (buildTypeLayout,value)) {
					return;
				}
				buildTypeLayout = value;
				OnPropertyChanged ("BuildTypeLayout");
			}
		}

		private Label decorate;

		public Label Decorate {
			get {
				return decorate;
			}
			set {
				if (object.Equals (decorate,value)) {
					return;
				}
				decorate = value;
				OnPropertyChanged ("Decorate");
			}
		}

		private Label decorateName;

		public Label DecorateName {
			get {
				return decorateName;
			}
			set {
				if (object.Equals (decorateName,value)) {
					return;
				}
				decorateName = value;
				OnPropertyChanged ("DecorateName");
			}
		}

		private StackLayout decorateLayout;

		public StackLayout DecorateLayout {
			get {
				return decorateLayout;
			}
			set {
				if (object.Equals (decorateLayout,value)) {
					return;
				}
				decorateLayout = value;
				OnPropertyChanged ("DecorateLayout");
			}
		}

		private Label developers;

		public Label Developers {
			get {
				return developers;
			}
			set {
				if (object.Equals (developers,value)) {
					return;
				}
				developers = value;
				OnPropertyChanged ("Developers");
			}
		}

		private Label developersName;

		public Label DevelopersName {
			get {
				return developersName;
			}
			set {
				if (object.Equals (developersName,value)) {
					return;
				}
				developersName = value;
				OnPropertyChanged ("DevelopersName");
			}
		}

		private StackLayout developersLayout;

		public StackLayout DevelopersLayout {
			get {
				return developersLayout;
			}
			set {
				if (object.Equals (developersLayout,value)) {
					return;
				}
				developersLayout = value;
				OnPropertyChanged ("DevelopersLayout");
			}
		}

		private Label propertyCompany;

		public Label PropertyCompany {
			get {
				return propertyCompany;
			}
			set {
				if (object.Equals (propertyCompany,value)) {
					return;
				}
				propertyCompany = value;
				OnPropertyChanged ("PropertyCompany");
			}
		}

		private Label propertyCompanyName;

		public Label PropertyCompanyName {
			get {
				return propertyCompanyName;
			}
			set {
				if (object.Equals (propertyCompanyName,value)) {
					return;
				}
				propertyCompanyName = value;
				OnPropertyChanged ("PropertyCompanyName");
			}
		}

		private StackLayout propertyCompanyLayout;

		public StackLayout PropertyCompanyLayout {
			get {
				return propertyCompanyLayout;
			}
			set {
				if (object.Equals (propertyCompanyLayout,value)) {
					return;
				}
				propertyCompanyLayout = value;
				OnPropertyChanged ("PropertyCompanyLayout");
			}
		}

		private Label constructionArea;

		public Label ConstructionArea {
			get {
				return constructionArea;
			}
			set {
				if (object.Equals (constructionArea,value)) {
					return;
				}
				constructionArea = value;
				OnPropertyChanged ("ConstructionArea");
			}
		}

		private Label constructionAreaName;

		public Label ConstructionAreaName {
			get {
				return constructionAreaName;
			}
			set {
				if (object.Equals (constructionAreaName,value)) {
					return;
				}
				constructionAreaName = value;
				OnPropertyChanged ("ConstructionAreaName");
			}
		}

		private StackLayout constructionAreaLayout;

		public StackLayout ConstructionAreaLayout {
			get {
				return constructionAreaLayout;
			}
			set {
				if (object.Equals (constructionAreaLayout,value)) {
					return;
				}
				constructionAreaLayout = value;
				OnPropertyChanged ("ConstructionAreaLayout");
			}
		}

		private Label totalNumber;

		public Label TotalNumber {
			get {
				return totalNumber;
			}
			set {
				if (object.Equals (totalNumber,value)) {
					return;
				}
				totalNumber = value;
				OnPropertyChanged ("TotalNumber");
			}
		}

		private Label totalNumberName;

		public Label TotalNumberName {
			get {
				return totalNumberName;
			}
			set {
				if (object.Equals (totalNumberName,value)) {
					return;
				}
				totalNumberName = value;
				OnPropertyChanged ("TotalNumberName");
			}
		}

		private StackLayout totalNumberLayout;

		public StackLayout TotalNumberLayout {
			get {
				return totalNumberLayout;
			}
			set {
				if (object.Equals (totalNumberLayout,value)) {
					return;
				}
				totalNumberLayout = value;
				OnPropertyChanged ("TotalNumberLayout");
			}
		}

		private Label plotRatio;

		public Label PlotRatio {
			get {
				return plotRatio;
			}
			set {
				if (object.Equals (plotRatio,value)) {
					return;
				}
				plotRatio = value;
				OnPropertyChanged ("PlotRatio");
			}
		}

		private Label plotRatioName;

		public Label PlotRatioName {
			get {
				return plotRatioName;
			}
			set {
				if (object.Equals (plotRatioName,value)) {
					return;
				}
				plotRatioName = value;
				OnPropertyChanged ("PlotRatioName");
			}
		}

		private StackLayout plotRatioLayout;

		public StackLayout PlotRatioLayout {
			get {
				return plotRatioLayout;
			}
			set {
				if (object.Equals (plotRatioLayout,value)) {
					return;
				}
				plotRatioLayout = value;
				OnPropertyChanged ("PlotRatioLayout");
			}
		}

		private Label afforestationRate;

		public Label AfforestationRate {
			get {
				return afforestationRate;
			}
			set {
				if (object.Equals (afforestationRate,value)) {
					return;
				}
				afforestationRate = value;
				OnPropertyChanged ("AfforestationRate");
			}
		}

		private Label afforestationRateName;

		public Label AfforestationRateName {
			get {
				return afforestationRateName;
			}
			set {
				if (object.Equals (afforestationRateName,value)) {
					return;
				}
				afforestationRateName = value;
				OnPropertyChanged ("AfforestationRateName");
			}
		}

		private StackLayout afforestationRateLayout;

		public StackLayout AfforestationRateLayout {
			get {
				return afforestationRateLayout;
			}
			set {
				if (object.Equals (afforestationRateLayout,value)) {
					return;
				}
				afforestationRateLayout = value;
				OnPropertyChanged ("AfforestationRateLayout");
			}
		}

		private Label parkingSpaceNumber;

		public Label ParkingSpaceNumber {
			get {
				return parkingSpaceNumber;
			}
			set {
				if (object.Equals (parkingSpaceNumber,value)) {
					return;
				}
				parkingSpaceNumber = value;
				OnPropertyChanged ("ParkingSpaceNumber");
			}
		}

		private Label parkingSpaceNumberName;

		public Label ParkingSpaceNumberName {
			get {
				return parkingSpaceNumberName;
			}
			set {
				if (object.Equals (parkingSpaceNumberName,value)) {
					return;
				}
				parkingSpaceNumberName = value;
				OnPropertyChanged ("ParkingSpaceNumberName");
			}
		}

		private StackLayout parkingSpaceNumberLayout;

		public StackLayout ParkingSpaceNumberLayout {
			get {
				return parkingSpaceNumberLayout;
			}
			set {
				if (object.Equals (parkingSpaceNumberLayout,value)) {
					return;
				}
				parkingSpaceNumberLayout = value;
				OnPropertyChanged ("ParkingSpaceNumberLayout");
			}
		}

		private Label parkingSpaceThan;

		public Label ParkingSpaceThan {
			get {
				return parkingSpaceThan;
			}
			set {
				if (object.Equals (parkingSpaceThan,value)) {
					return;
				}
				parkingSpaceThan = value;
				OnPropertyChanged ("ParkingSpaceThan");
			}
		}

		private Label parkingSpaceThanName;

		public Label ParkingSpaceThanName {
			get {
				return parkingSpaceThanName;
			}
			set {
				if (object.Equals (parkingSpaceThanName,value)) {
					return;
				}
				parkingSpaceThanName = value;
				OnPropertyChanged ("ParkingSpaceThanName");
			}
		}

		private StackLayout parkingSpaceThanLayout;

		public StackLayout ParkingSpaceThanLayout {
			get {
				return parkingSpaceThanLayout;
			}
			set {
				if (object.Equals (parkingSpaceThanLayout,value)) {
					return;
				}
				parkingSpaceThanLayout = value;
				OnPropertyChanged ("ParkingSpaceThanLayout");
			}
		}

		private Label propertyManagementFee;

		public Label PropertyManagementFee {
			get {
				return propertyManagementFee;
			}
			set {
				if (object.Equals (propertyManagementFee,value)) {
					return;
				}
				propertyManagementFee = value;
				OnPropertyChanged ("PropertyManagementFee");
			}
		}

		private Label propertyManagementFeeName;

		public Label PropertyManagementFeeName {
			get {
				return propertyManagementFeeName;
			}
			set {
				if (object.Equals (propertyManagementFeeName,value)) {
					return;
				}
				propertyManagementFeeName = value;
				OnPropertyChanged ("PropertyManagementFeeName");
			}
		}

		private StackLayout propertyManagementFeeLayout;

		public StackLayout PropertyManagementFeeLayout {
			get {
				return propertyManagementFeeLayout;
			}
			set {
				if (object.Equals (propertyManagementFeeLayout,value)) {
					return;
				}
				propertyManagementFeeLayout = value;
				OnPropertyChanged ("PropertyManagementFeeLayout");
			}
		}

		private StackLayout lableLayout;

		public StackLayout LableLayout {
			get {
				return lableLayout;
			}
			set {
				if (object.Equals (lableLayout,value) ) {
					return;
				}
				lableLayout = value;
				OnPropertyChanged ("LableLayout");
			}
		}

		/// <summary>
		/// Vertical container for every row and the closing divider. It is null until SetLayouts
		/// runs, and the constructor places it under baseLayout in the page content.
		/// </summary>
		private StackLayout wholeLayout;

		/// <summary>
		/// Holds a reference only. Assigning a different StackLayout after construction does not
		/// change what is on screen, because Content keeps the padded StackLayout that contains the
		/// original instance.
		/// </summary>
		public StackLayout WholeLayout {
			get {
				return wholeLayout;
			}
			set {
				if (object.Equals (wholeLayout,value) ) {
					return;
				}
				wholeLayout = value;
				OnPropertyChanged ("WholeLayout");
			}
		}


		/// <summary>
		/// Construction order matters. InitCtrls creates the labels, SetLayouts reads them to build
		/// the rows and WholeLayout, and only then can Content be assembled from WholeLayout.
		/// </summary>
		public NewCommunityProfilePage()
        {
            // TitleName is assigned before InitTitleLayout is called, so it is in place when the
            // title layout is built.
            this.TitleName = "小区概况";
            // Runs before the rows exist and before Content is assigned, so nothing it prepares
            // can depend on WholeLayout, which is still null at this point.
            this.InitTitleLayout();
            // On iOS the page Padding is forced to zero. Other platforms keep whatever Padding is
            // already set.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Thickness(0,0,0,0) clears the left, top, right and bottom padding, so on iOS the
                // title area and the rows start at the page edges.
                Padding = new Thickness(0, 0, 0, 0);
            }
			// The rows set no background of their own, so this white fills behind every row and
			// gap, including the 15-unit padding strips.
			BackgroundColor = Color.White;

			// Must run before SetLayouts, which places these labels into rows.
			InitCtrls ();

            // Creates and fills WholeLayout. Without this call WholeLayout would still be null
            // when it is added to the content below.
            SetLayouts();
			// Spacing 0 keeps the rows directly under baseLayout with no gap between the title
			// area and the first row.
			StackLayout padded = new StackLayout {
				Spacing = 0,
				Children = {
					this.baseLayout,
					WholeLayout,
				},
			};
			
			// Content is assigned last, when every label, row and WholeLayout already exist. From
			// this point the labels are in the page's visual tree and inherit its BindingContext,
			// which feeds their *NameText bindings.
			Content = padded;
		}
		/// <summary>
		/// Creates the caption and value Label of every row. Captions are fixed text. Values start
		/// with sample text and are then bound to a property of the page's BindingContext. Calling
		/// it again replaces every label instance, and rows already built keep the old ones.
		/// </summary>
		public void InitCtrls(){
		
			// Captions use Start so they take only their own width. The value label next to them
			// takes the rest of the row.
			Address = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("售楼地址"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// FillAndExpand with Start text alignment makes the value fill the remaining width and
			// wrap there, left-aligned after the caption.
			AddressName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("示例市中心区样板路1号"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// The binding path is a plain string matched at run time against the BindingContext.
			// It must equal the source property's name, and a misspelling is not caught by the
			// compiler. The same holds for every *NameText path below.
			AddressName.SetBinding(Label.TextProperty, "AddressNameText");

			// Every caption from here on repeats the Address settings: Start width, size 14, gray
			// #afafaf and centered text. Changing the look of all captions means editing each
			// initializer, because no shared style is applied.
			RoomType = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("户型面积"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// String.Format is called with no arguments, so the text comes back unchanged as long
			// as it holds no braces. A sample containing { or } would need them doubled, or the
			// call throws FormatException.
			RoomTypeName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("普通住宅"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// Label.Text binds one-way by default, from the source to the label. The label updates
			// later only when the source object raises PropertyChanged for RoomTypeNameText.
			RoomTypeName.SetBinding(Label.TextProperty, "RoomTypeNameText");

			BuildType = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("建筑类型"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// The sample text from the initializer stays visible only until a BindingContext that
			// supplies BuildTypeNameText is applied. The binding then overwrites it.
			BuildTypeName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("板楼"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			BuildTypeName.SetBinding(Label.TextProperty, "BuildTypeNameText");
			// Caption of the fourth row. Its position on screen comes from the order of the Add
			// calls in SetLayouts, not from the order in which labels are created here.
			Decorate = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("装修状况"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			DecorateName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("简装"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// If DecorateName is later replaced through its property, the new label has no binding
			// unless SetBinding is called on it again.
			DecorateName.SetBinding(Label.TextProperty, "DecorateNameText");

			Developers = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("开发商"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			DevelopersName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("示例地产集团"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// Captions are never bound, so their fixed text remains after a BindingContext is set.
			// Only the *Name labels follow the data.
			DevelopersName.SetBinding(Label.TextProperty, "DevelopersNameText");

			PropertyCompany = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("物业公司"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			PropertyCompanyName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("示例物管服务中心"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			PropertyCompanyName.SetBinding(Label.TextProperty, "PropertyCompanyNameText");

			ConstructionArea = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("建筑面积"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// Long values wrap instead of being cut off, because Label's default LineBreakMode
			// wraps words and FillAndExpand limits the width to what is left of the row. For
			// example, on a 375-unit-wide page, 345 units remain after the row's 15+15 side
			// padding; subtracting the caption's width and the 10-unit spacing gives the value's
			// width.
			ConstructionAreaName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("330000m²"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			ConstructionAreaName.SetBinding(Label.TextProperty, "ConstructionAreaNameText");

			TotalNumber = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("总户数"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			TotalNumberName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("845户"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// The binding sets no converter and no StringFormat, so the source property's value is
			// shown as it comes, and any unit such as the household suffix must already be part of
			// it.
			TotalNumberName.SetBinding(Label.TextProperty, "TotalNumberNameText");

			PlotRatio = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("容积率"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// The sample 2.0 is a literal string, so no number formatting or culture rules apply
			// to it.
			PlotRatioName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("2.0"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			PlotRatioName.SetBinding(Label.TextProperty, "PlotRatioNameText");

			AfforestationRate = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("绿化率"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			AfforestationRateName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("30%"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			AfforestationRateName.SetBinding(Label.TextProperty, "AfforestationRateNameText");

			ParkingSpaceNumber = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("车位数"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			ParkingSpaceNumberName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("1040"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			ParkingSpaceNumberName.SetBinding(Label.TextProperty, "ParkingSpaceNumberNameText");

			ParkingSpaceThan = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("车位比"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			ParkingSpaceThanName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("1：1.2"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			ParkingSpaceThanName.SetBinding(Label.TextProperty, "ParkingSpaceThanNameText");
			// Last caption created. In SetLayouts its row is the only one with bottom padding.
			PropertyManagementFee = new Label {
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("物业费"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			PropertyManagementFeeName = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				FontSize = 14,
				Text = String.Format ("9元/m²/月"),
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// After this binding, all thirteen value labels are bound. None is in the page's tree
			// yet, so none receives the page's BindingContext until the constructor assigns
			// Content.
			PropertyManagementFeeName.SetBinding(Label.TextProperty, "PropertyManagementFeeNameText");

		}

		/// <summary>
		/// Wraps each caption/value pair in a horizontal row, stores the row in its *Layout
		/// property, and appends rows to WholeLayout. The append order is the top-to-bottom order
		/// on screen.
		/// </summary>
		public void SetLayouts()
        {
			// Spacing 0 because each row carries its own top padding. This gives 15 units between
			// rows with no extra gap added by the container.
			WholeLayout = new StackLayout {
				Padding = new Thickness (0, 0, 0, 0),
				Spacing = 0,
			};

			// The local StackLayout has the same name as the Label property, so inside its
			// initializer and below, this.Address is needed to reach the Label. The plain name
			// means the local row. The same shadowing applies to each row below.
			StackLayout Address = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.Address,
					this.AddressName,
				},
			};
			// The row is stored in its property before it is appended, so code holding
			// AddressLayout refers to the same instance shown on screen.
			this.AddressLayout = Address;
			// Storing and appending are two separate steps. Skipping the Add would leave the row
			// reachable through AddressLayout but never displayed.
			WholeLayout.Children.Add (this.AddressLayout);
			// Within a row, Spacing 10 sets the gap between caption and value. Padding
			// (15,15,15,0) gives 15 on the left, top and right and nothing below, so the next
			// row's top 15 is the whole visible gap between two rows.
			StackLayout RoomType = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.RoomType,
					this.RoomTypeName,
				},
			};
			// Code that gets the row through RoomTypeLayout and sets IsVisible to false removes
			// the row's full height from the stack, including its 15-unit top padding.
			this.RoomTypeLayout = RoomType;
			WholeLayout.Children.Add (this.RoomTypeLayout);

			StackLayout BuildType = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.BuildType,
					this.BuildTypeName,
				},
			};

			this.BuildTypeLayout = BuildType;
			WholeLayout.Children.Add (this.BuildTypeLayout);

			StackLayout Decorate = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.Decorate,
					this.DecorateName,
				},
			};

			this.DecorateLayout = Decorate;
			WholeLayout.Children.Add (this.DecorateLayout);
			StackLayout Developers = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.Developers,
					this.DevelopersName,
				},
			};
			this.DevelopersLayout = Developers;
			WholeLayout.Children.Add (this.DevelopersLayout);
			StackLayout PropertyCompany = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.PropertyCompany,
					this.PropertyCompanyName,
				},
			};
			this.PropertyCompanyLayout = PropertyCompany;
			WholeLayout.Children.Add (this.PropertyCompanyLayout);
			StackLayout ConstructionArea = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.ConstructionArea,
					this.ConstructionAreaName,
				},
			};
			this.ConstructionAreaLayout = ConstructionArea;
			WholeLayout.Children.Add (this.ConstructionAreaLayout);
			StackLayout TotalNumber = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.TotalNumber,
					this.TotalNumberName,
				},
			};
			this.TotalNumberLayout = TotalNumber;
			WholeLayout.Children.Add (this.TotalNumberLayout);
			StackLayout PlotRatio = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.PlotRatio,
					this.PlotRatioName,
				},
			};
			this.PlotRatioLayout = PlotRatio;
			WholeLayout.Children.Add (this.PlotRatioLayout);
			StackLayout AfforestationRate = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.AfforestationRate,
					this.AfforestationRateName,
				},
			};
			this.AfforestationRateLayout = AfforestationRate;
			WholeLayout.Children.Add (this.AfforestationRateLayout);
			StackLayout ParkingSpaceNumber = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.ParkingSpaceNumber,
					this.ParkingSpaceNumberName,
				},
			};
			this.ParkingSpaceNumberLayout = ParkingSpaceNumber;
			WholeLayout.Children.Add (this.ParkingSpaceNumberLayout);
			StackLayout ParkingSpaceThan = new StackLayout {
				Padding = new Thickness (15,15,15,0),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.ParkingSpaceThan,
					this.ParkingSpaceThanName,
				},
			};
			this.ParkingSpaceThanLayout = ParkingSpaceThan;
			// This line reaches WholeLayout through this, which is the same property every other
			// row uses, because no local variable here is named WholeLayout.
			this.WholeLayout.Children.Add (this.ParkingSpaceThanLayout);
			// Last row: it adds a bottom padding of 15, so the block ends with the same 15 margin
			// before the divider as between rows.
			StackLayout PropertyManagementFee = new StackLayout {
				Padding = new Thickness (15,15,15,15),
				Spacing = 10,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.PropertyManagementFee,
					this.PropertyManagementFeeName,
				},
			};
			// Because of the extra bottom padding, this row is 15 units taller than the others for
			// the same content. One line of text of height h gives h+30 here, against h+15 for the
			// earlier rows.
			this.PropertyManagementFeeLayout = PropertyManagementFee;
			WholeLayout.Children.Add (this.PropertyManagementFeeLayout);
			// Divider appended after the last row, closing the block.
			WholeLayout.Children.Add (CreateLine ());
		}
		/// <summary>
		/// Returns a new BoxView on every call. A view can have only one parent, so each divider
		/// placement needs its own instance. Being static, it needs no page instance.
		/// </summary>
		public static BoxView CreateLine(){
			// HeightRequest 0.5 asks for half a device-independent unit. With zero Margin and
			// FillAndExpand, the line spans WholeLayout's full width edge to edge, unlike the
			// rows, which inset their content by 15 on each side.
			return new BoxView {
				Margin = new Thickness (0, 0, 0, 0),
				HeightRequest = 0.5,
				BackgroundColor = Color.FromHex ("#eeeeee"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
		}
    }
}
