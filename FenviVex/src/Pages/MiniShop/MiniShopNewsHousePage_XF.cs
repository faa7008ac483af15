/*
 * Stores references to Xamarin.Forms views (images, labels, stack layouts, grids and a carousel)
 * as members of a partial page class. Most members are properties that share one setter pattern:
 * if the incoming view equals the stored one, the setter returns; otherwise it stores the view and
 * calls OnPropertyChanged. A few banner members are plain fields, so assigning them raises no
 * notification. Nothing here creates views, so every member is null until something assigns it.
 */
namespace FenviVex.Pages.MiniShop
{
	using CarouselView.FormsPlugin.Abstractions;
	using FenviVex.Common;
	using Xamarin.Forms;

	public partial class MiniShopNewsHousePage : BaseContentPage
	{
		/// <summary>
		/// Backing field for Return; it holds whatever Image was last assigned, or null before any
		/// assignment.
		/// </summary>
		Xamarin.Forms.Image _return;
		public Xamarin.Forms.Image Return {
			get { return _return; }
			set {
				// object.Equals treats null with null as equal and two references to the same
				// instance as equal, so assigning the same Image twice or null over null returns
				// here without a notification.
				if(object.Equals(_return, value))
					return;
				
				_return = value;
				// The call comes after the field is updated, so a listener that reads the property
				// during the notification gets the new view, not the old one.
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _title;
		/// <summary>
		/// Backing field and notifying setter follow the same compare, store and notify order as
		/// Return; the same holds for each view property below.
		/// </summary>
		public Xamarin.Forms.Label Title {
			get { return _title; }
			set {
				if(object.Equals(_title, value))
					return;
				
				_title = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Image _more;
		public Xamarin.Forms.Image More {
			get { return _more; }
			set {
				if(object.Equals(_more, value))
					return;
				
				_more = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// NavigationBar is stored independently of Return, Title and More; replacing it does not
		/// change those properties.
		/// </summary>
		Xamarin.Forms.StackLayout _navigationBar;
		public Xamarin.Forms.StackLayout NavigationBar {
			get { return _navigationBar; }
			set {
				if(object.Equals(_navigationBar, value))
					return;
				
				_navigationBar = value;
				OnPropertyChanged();
			}
		}




		/// <summary>
		/// Edit, EditLable and EditLayout are three separate properties; setting one notifies only
		/// for that one, so each must be assigned on its own.
		/// </summary>
		Xamarin.Forms.Image _edit;
		public Xamarin.Forms.Image Edit {
			get { return _edit; }
			set {
				if(object.Equals(_edit, value))
					return;
				
				_edit = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _editLable;
		public Xamarin.Forms.Label EditLable {
			get { return _editLable; }
			set {
				if(object.Equals(_editLable, value))
					return;
				
				_editLable = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.StackLayout _editLayout;
		public Xamarin.Forms.StackLayout EditLayout {
			get { return _editLayout; }
			set {
				if(object.Equals(_editLayout, value))
					return;
				
				_editLayout = value;
				OnPropertyChanged();
			}
		}




		/// <summary>
		/// Delete, DeleteLable and DeleteLayout mirror the edit group and are likewise independent
		/// of each other and of it.
		/// </summary>
		Xamarin.Forms.Image _delete;
		public Xamarin.Forms.Image Delete {
			get { return _delete; }
			set {
				if(object.Equals(_delete, value))
					return;
				
				_delete = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _deleteLable;
		public Xamarin.Forms.Label DeleteLable {
			get { return _deleteLable; }
			set {
				if(object.Equals(_deleteLable, value))
					return;
				
				_deleteLable = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.StackLayout _deleteLayout;
		public Xamarin.Forms.StackLayout DeleteLayout {
			get { return _deleteLayout; }
			set {
				if(object.Equals(_deleteLayout, value))
					return;
				
				_deleteLayout = value;
				OnPropertyChanged();
			}
		}





		/// <summary>
		/// Edit_Delete_Layout here and Edit_Delete_Layouts below have different backing fields
		/// (_edit_deleteLayout and _edit_deletelayouts), so assigning one leaves the other
		/// unchanged.
		/// </summary>
		Xamarin.Forms.StackLayout _edit_deleteLayout;
		public Xamarin.Forms.StackLayout Edit_Delete_Layout {
			get { return _edit_deleteLayout; }
			set {
				if(object.Equals(_edit_deleteLayout, value))
					return;
				
				_edit_deleteLayout = value;
				OnPropertyChanged();
			}
		}



		/// <summary>
		/// Same compare, store and notify setter; a BoxView assigned here is only stored, and
		/// nothing in these setters changes its size or colour.
		/// </summary>
		Xamarin.Forms.BoxView _transparentBoxViewTop;
		public Xamarin.Forms.BoxView TransparentBoxViewTop {
			get { return _transparentBoxViewTop; }
			set {
				if(object.Equals(_transparentBoxViewTop, value))
					return;
				
				_transparentBoxViewTop = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// Separate from Edit_Delete_Layout above despite the near-identical name; code must pick
		/// the right one.
		/// </summary>
		Xamarin.Forms.StackLayout _edit_deletelayouts;
		public Xamarin.Forms.StackLayout Edit_Delete_Layouts {
			get { return _edit_deletelayouts; }
			set {
				if(object.Equals(_edit_deletelayouts, value))
					return;
				
				_edit_deletelayouts = value;
				OnPropertyChanged();
			}
		}


		Xamarin.Forms.Image _editBackgroundImage;
		public Xamarin.Forms.Image EditBackgroundImage {
			get { return _editBackgroundImage; }
			set {
				if(object.Equals(_editBackgroundImage, value))
					return;
				
				_editBackgroundImage = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// The only Grid exposed through a notifying property; BannerGrid below is a private field
		/// with no notification.
		/// </summary>
		Xamarin.Forms.Grid _edit_deleteGrid;
		public Xamarin.Forms.Grid Edit_Delete_Grid {
			get { return _edit_deleteGrid; }
			set {
				if(object.Equals(_edit_deleteGrid, value))
					return;
				
				_edit_deleteGrid = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// BannerView and BannerGrid are plain private fields with no setter, so assigning them
		/// raises no change notification.
		/// </summary>
		private Xamarin.Forms.CarouselView BannerView;
		private Xamarin.Forms.Grid BannerGrid;

		private Xamarin.Forms.Label _currentLabel;
		/// <summary>
		/// _totalLabel and BannerDefault are public fields rather than properties, so outside code
		/// can overwrite them directly and no listener is told; _currentLabel is private and
		/// reachable only inside the class.
		/// </summary>
		public Xamarin.Forms.Label _totalLabel;
		public Xamarin.Forms.Image BannerDefault;

		Xamarin.Forms.Label _titleName;
		public Xamarin.Forms.Label TitleName{
			get { return _titleName; }
			set {
				if(object.Equals(_titleName, value))
					return;
				
				_titleName = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// TitleNameLayout is a separate property from TitleName; setting the layout does not set
		/// or replace the label.
		/// </summary>
		Xamarin.Forms.StackLayout _titleNameLayout;
		public Xamarin.Forms.StackLayout TitleNameLayout{
			get { return _titleNameLayout; }
			set {
				if(object.Equals(_titleNameLayout, value))
					return;
				
				_titleNameLayout = value;
				OnPropertyChanged();
			}
		}


		Xamarin.Forms.Label _titleName_Area;
		public Xamarin.Forms.Label TitleName_Area{
			get { return _titleName_Area; }
			set {
				if(object.Equals(_titleName_Area, value))
					return;
				
				_titleName_Area = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _residentialLable;
		public Xamarin.Forms.Label ResidentialLable{
			get { return _residentialLable; }
			set {
				if(object.Equals(_residentialLable, value))
					return;
				
				_residentialLable = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.StackLayout _residentialLableLayout;
		public Xamarin.Forms.StackLayout ResidentialLableLayout{
			get { return _residentialLableLayout; }
			set {
				if(object.Equals(_residentialLableLayout, value))
					return;
				
				_residentialLableLayout = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The backing field name differs from the property name ResidentialLableLine; the one-line
		/// guard behaves like the multi-line guards above.
		/// </summary>
		Xamarin.Forms.StackLayout _residentialLableLayoutLine;
		public Xamarin.Forms.StackLayout ResidentialLableLine{
			get { return _residentialLableLayoutLine;}
			set{
				if(object.Equals(_residentialLableLayoutLine,value))return;
				_residentialLableLayoutLine = value;
				OnPropertyChanged();
			}
		}


		Xamarin.Forms.Label _averagePrice;
		public Xamarin.Forms.Label AveragePrice{
			get { return _averagePrice; }
			set {
				if(object.Equals(_averagePrice, value))
					return;
				
				_averagePrice = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// AveragePrice and AveragePriceNumber are independent; replacing one Label leaves the
		/// other in place and raises only its own notification.
		/// </summary>
		Xamarin.Forms.Label _averagePriceNumber;
		public Xamarin.Forms.Label AveragePriceNumber{
			get { return _averagePriceNumber; }
			set {
				if(object.Equals(_averagePriceNumber, value))
					return;
				
				_averagePriceNumber = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _earlyMorningTime;
		public Xamarin.Forms.Label EarlyMorningTime{
			get { return _earlyMorningTime; }
			set {
				if(object.Equals(_earlyMorningTime, value))
					return;
				
				_earlyMorningTime = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// EarlyMorningTimeNumber is independent of EarlyMorningTime above and of
		/// EarlyMorningMakingLayout below.
		/// </summary>
		Xamarin.Forms.Label _earlyMorningTimeNumber;
		public Xamarin.Forms.Label EarlyMorningTimeNumber{
			get { return _earlyMorningTimeNumber; }
			set {
				if(object.Equals(_earlyMorningTimeNumber, value))
					return;
				
				_earlyMorningTimeNumber = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _makingRoom;
		public Xamarin.Forms.Label MakingRoom{
			get { return _makingRoom; }
			set {
				if(object.Equals(_makingRoom, value))
					return;
				
				_makingRoom = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// MakingRoomNumber follows the same pattern; an equal value returns before the field or
		/// notification is touched.
		/// </summary>
		Xamarin.Forms.Label _makingRoomNumber;
		public Xamarin.Forms.Label MakingRoomNumber{
			get { return _makingRoomNumber; }
			set {
				if(object.Equals(_makingRoomNumber, value))
					return;
				
				_makingRoomNumber = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.StackLayout _earlyMorningMakingLayout;
		public Xamarin.Forms.StackLayout EarlyMorningMakingLayout{
			get { return _earlyMorningMakingLayout; }
			set {
				if(object.Equals(_earlyMorningMakingLayout, value))
					return;
				
				_earlyMorningMakingLayout = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The same setter is used for this combined layout; assigning it does not change
		/// TitleName, TitleName_Area or ResidentialLable.
		/// </summary>
		Xamarin.Forms.StackLayout _titleName_Area_ResidentialLayout;
		public Xamarin.Forms.StackLayout TitleName_Area_Residential_Layout{
			get { return _titleName_Area_ResidentialLayout; }
			set {
				if(object.Equals(_titleName_Area_ResidentialLayout, value))
					return;
				
				_titleName_Area_ResidentialLayout = value;
				OnPropertyChanged();
			}
		}
		Xamarin.Forms.Label _doorModel;
		public Xamarin.Forms.Label DoorModel{
			get { return _doorModel; }
			set {
				if(object.Equals(_doorModel, value))
					return;
				
				_doorModel = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// DoorModelName is separate from DoorModel; each keeps its own Label reference.
		/// </summary>
		Xamarin.Forms.Label _doorModelName;
		public Xamarin.Forms.Label DoorModelName{
			get { return _doorModelName; }
			set {
				if(object.Equals(_doorModelName, value))
					return;
				
				_doorModelName = value;
				OnPropertyChanged();
			}
		}

		Xamarin.Forms.Label _nature;
		public Xamarin.Forms.Label Nature{
			get { return _nature; }
			set {
				if(object.Equals(_nature, value))
					return;
				
				_nature = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// NatureName closes the set of notifying label properties; like the rest it stays null
		/// until assigned.
		/// </summary>
		Xamarin.Forms.Label _natureName;
		public Xamarin.Forms.Label NatureName{
			get { return _natureName; }
			set {
				if(object.Equals(_natureName, value))
					return;
				
				_natureName = value;
				OnPropertyChanged();
			}
		}
	}
}
