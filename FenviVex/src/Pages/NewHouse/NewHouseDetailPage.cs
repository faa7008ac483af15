/*
 * Holds references to the controls of a detail page: carousels, grids, stack and absolute layouts,
 * labels, images and bordered labels, plus a typed view of the binding context. A few members are
 * properties that return early when the new value equals the current one, and otherwise store it
 * and raise a change notification under a fixed name. The rest are plain fields, several of them
 * public, and assigning them raises no notification.
 */
using Xamarin.Forms;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenviVex.Common;
using FenviVex.PageModels.NewHouse;
using FenviVex.Control;

using FFImageLoading.Work;
using Plugin.Messaging;
using FFImageLoading.Cache;
using FFImageLoading;
using CarouselView.FormsPlugin.Abstractions;

namespace FenviVex.Pages.NewHouse
{
	public partial class NewHouseDetailPage : BaseContentPage
	{

		private int BASE_SPACING;

		/// <summary>
		/// The notification name is the literal "_banner", which matches this property's name, so
		/// bindings on it refresh. Renaming the property without changing the string would leave
		/// those bindings stale.
		/// </summary>
		public CarouselViewControl _banner
		{
			get{ return banner;}
			set {
				// The static Equals call handles null on either side. For controls that do not
				// override equality it compares references, so assigning the same instance again
				// raises no notification.
				if (Equals (banner, value))
					return;
				banner = value;
				OnPropertyChanged ("_banner");
			}
		}
		private CarouselViewControl banner;
		private CarouselViewControl _flip;
		private CarouselViewControl _flip2;
		private Grid _bannerGrid;
		private Grid contentLayout;
		private Label _currentLabel;
		private Image _largeImage;
		private StackLayout s1;
		private StackLayout s2;
		private StackLayout _pageLayout;
		private AbsoluteLayout layout;
		private AbsoluteLayout layout2;
		private StackLayout _basicInformationLayout;
		private Grid _basicGrid;
		private Label _realEstateName;
		private Label _realEstatePrice;
		private Label _address;
		private Label _realEstateType;
		private Label _openDate;
		private Label _settlementDate;
		/// <summary>
		/// Same guarded pattern as _banner, but it notifies under "MapImageV", the property's own
		/// name, not the backing field's.
		/// </summary>
		public Image MapImageV {
			get{ return _mapImageV;}
			set {
				if (Equals (_mapImageV, value))
					return;
				_mapImageV = value;
				OnPropertyChanged ("MapImageV");
			}
		}
		private Image _mapImageV;

		public Image MapSalesImageV {
			get{ return _mapSalesImageV;}
			set {
				if (Equals (_mapSalesImageV, value))
					return;
				_mapSalesImageV = value;
				OnPropertyChanged ("MapSalesImageV");
			}
		}
		private Image _mapSalesImageV;
		private StackLayout _clientLayout;
		private Grid _clientGrid;
		private Label _clientOfIntention;
		private Label _scene;
		private Label _myClient;
		private StackLayout _houseLayout;
		private StackLayout _rewardLayout;
		private Grid _houseGrid;
		private Label _layoutType;
		private Label _property;
		private Label _status;
		private Label _money;
		private Label _stopDate;
		private LabelBorder _tag1;
		private LabelBorder _tag2;
		private LabelBorder _tag3;
		private LabelBorder _tag4;
		private StackLayout _layoutTypeLayout;
		private StackLayout _seeAll;
		private TapGestureRecognizer _seeAllGesture;

		/// <summary>
		/// Unlike the surrounding properties, these public fields raise no change notification, so
		/// swapping one of them is not seen by any binding.
		/// </summary>
		public Image _firstHX;
		public Label _firstHXName;
		public Label _firstHXStatus;
		public Label _firstHXDetail;
		public Label _firstHXArea;
		/// <summary>
		/// Notifies under "_firstHXGrid", matching the property name rather than the backing field
		/// firstHXGrid.
		/// </summary>
		public Grid _firstHXGrid {
			get{ return firstHXGrid;}
			set {
				if (Equals (firstHXGrid, value))
					return;
				firstHXGrid = value;
				OnPropertyChanged ("_firstHXGrid");
			}
		}
		private Grid firstHXGrid;
		public Label _firstHXLable {
			get{ return firstHXLable;}
			set {
				if (Equals (firstHXLable, value))
					return;
				firstHXLable = value;
				OnPropertyChanged ("_firstHXLable");
			}
		}
		private Label firstHXLable;

		public Image _secondHX;
		public Label _secondHXName;
		public Label _secondHXStatus;
		public Label _secondHXDetail;
		public Label _secondHXArea;
		/// <summary>
		/// Notifies under "_secondGrid", and the second-set label below follows the same pattern.
		/// </summary>
		public Grid _secondGrid {
			get{ return secondGrid;}
			set {
				if (Equals (secondGrid, value))
					return;
				secondGrid = value;
				OnPropertyChanged ("_secondGrid");
			}
		}
		private Grid secondGrid;
		public Label _secondHXLable {
			get{ return secondHXLable;}
			set {
				if (Equals (secondHXLable, value))
					return;
				secondHXLable = value;
				OnPropertyChanged ("_secondHXLable");
			}
		}
		private Label secondHXLable;
		private Grid _hxGrid;
		public Label _saleadAddress;
		public Label _huXingArea;
		public Label _bulidType;
		public Label _decorationSituation;
		public Label _developer;
		public Label _wuYeCompany;
		public Label _bulidArea;
		public Label _total;
		public Label _rongJiLv;
		public Label _lvHuaLv;
		public Label _cheWeiShu;
		public Label _cheWeiBi;
		public Label _wuYeFei;

		private Grid _detailGrid;
		private StackLayout _detailLayout;

		private StackLayout _introduceLayout;


        /// <summary>
        /// The as cast yields null when BindingContext is unset or of another type, so callers must
        /// check for null before use.
        /// </summary>
        public NewHouseDetailPageModel ViewModel { get => BindingContext as NewHouseDetailPageModel;  }
    }
}
