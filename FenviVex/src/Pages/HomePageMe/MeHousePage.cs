/*
 * Builds a house-listing screen entirely in code and connects it to a MeHousePageModel through
 * string-named bindings and direct method calls. The constructor first runs InitCtrls, which
 * creates every control and binds it to view-model properties and commands. It then runs
 * SetLayouts, which nests those controls into WholeLayout, and that layout becomes the page
 * content. Because SetLayouts only places controls that already exist, InitCtrls must run first.
 * The page is a custom orange bar, a search strip, a filter tab bar and a single overlaid grid. In
 * that grid, the two house lists, the dropdown filter panel, the floating buttons and the sort
 * sheet are stacked, and bound visibility flags decide which of them show. Event handlers forward
 * taps to the view model. The ItemAppearing handlers load more rows in pages of ten and show or
 * hide the scroll-to-top button. The price entries rewrite their own text to whole numbers of at
 * most nine digits.
 */
using FreshMvvm;
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Services;
using FenviVex.PageModels.HomePageMe;
using FenviVex.Control;

namespace FenviVex.Pages.HomePageMe
{
    /// <summary>
    /// Every control lives in a field and is exposed through a property, so the same instances can
    /// be reached after construction. Handlers call ViewModel members directly, so they rely on
    /// BindingContext being a MeHousePageModel.
    /// </summary>
    public class MeHousePage : BaseContentPage
    {
        /// <summary>
        /// The navigation grid is the custom top bar. The toggle grid holds the second-hand/rental
        /// switch that sits inside that bar.
        /// </summary>
        private Grid _navigation, _toggleGrid;
        private StackLayout _searchBarStackL, _radioSearchStakLay, _navBarStackL;
        /// <summary>
        /// The setter compares with object.Equals and returns early, so PropertyChanged is raised
        /// only when a different instance is assigned. Reassigning the same instance, or null over
        /// null, raises nothing. Every control property in this class follows this same pattern.
        /// </summary>
        public Grid _Navigation
        {
            get { return _navigation; }
            set
            {
                if (object.Equals(this._navigation, value))
                {
                    return;
                }
                this._navigation = value;
                // The literal passed to OnPropertyChanged must match the property name. If the
                // property is renamed and the string is not, listeners are notified under the old
                // name.
                OnPropertyChanged("_Navigation");
            }
        }


        /// <summary>
        /// The toggle has two Auto columns, each sized by its widest child. NavigationBg spans both
        /// columns underneath the images and labels.
        /// </summary>
        public Grid ToggleGrid
        {
            get { return _toggleGrid; }
            set
            {
                if (object.Equals(this._toggleGrid, value))
                {
                    return;
                }
                this._toggleGrid = value;
                OnPropertyChanged("ToggleGrid");
            }
        }


        public StackLayout SearchBarStackL
        {
            get { return _searchBarStackL; }
            set
            {
                if (object.Equals(this._searchBarStackL, value))
                {
                    return;
                }
                this._searchBarStackL = value;
                OnPropertyChanged("SearchBarStackL");
            }
        }


        public StackLayout RadioSearchStakLay
        {
            get { return _radioSearchStakLay; }
            set
            {
                if (object.Equals(this._radioSearchStakLay, value))
                {
                    return;
                }
                this._radioSearchStakLay = value;
                OnPropertyChanged("RadioSearchStakLay");
            }
        }


        public StackLayout NavBarStackL
        {
            get { return _navBarStackL; }
            set
            {
                if (object.Equals(this._navBarStackL, value))
                {
                    return;
                }
                this._navBarStackL = value;
                OnPropertyChanged("NavBarStackL");
            }
        }

        /// <summary>
        /// These are the containers for the filter dropdown, the custom price row, the empty-result
        /// hint, the sort sheet and the page root. SetLayouts builds them.
        /// </summary>
        private StackLayout _filterLayout, _totalPriceLayout, _customePriceLayout, _priceBtn, _hintLayout, _sortListAndBgLayout, _wholeLayout;
        private Grid _custome, _listViewGrid, _wholeGrid, _screenGrid;
        /// <summary>
        /// SetLayouts configures this grid with a single star column and a single Auto row.
        /// </summary>
        public Grid WholeGrid
        {
            get { return _wholeGrid; }
            set
            {
                if (object.Equals(this._wholeGrid, value))
                {
                    return;
                }
                this._wholeGrid = value;
                OnPropertyChanged("WholeGrid");
            }
        }


        /// <summary>
        /// This is the root vertical stack and becomes Content in the constructor. Its children are
        /// added top to bottom: the navigation bar, the search strip, the filter tabs, a divider
        /// line and ListViewGrid.
        /// </summary>
        public StackLayout WholeLayout
        {
            get { return _wholeLayout; }
            set
            {
                if (object.Equals(this._wholeLayout, value))
                {
                    return;
                }
                this._wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }


        public Grid ScreenGrid
        {
            get { return _screenGrid; }
            set
            {
                if (object.Equals(this._screenGrid, value))
                {
                    return;
                }
                this._screenGrid = value;
                OnPropertyChanged("ScreenGrid");
            }
        }


        /// <summary>
        /// This is a one-cell grid in which the hint, both house lists, the filter panel, the
        /// floating buttons and the sort sheet all overlap. Children added later are drawn above
        /// children added earlier.
        /// </summary>
        public Grid ListViewGrid
        {
            get { return _listViewGrid; }
            set
            {
                if (object.Equals(this._listViewGrid, value))
                {
                    return;
                }
                this._listViewGrid = value;
                OnPropertyChanged("ListViewGrid");
            }
        }


        public Grid Custome
        {
            get { return _custome; }
            set
            {
                if (object.Equals(this._custome, value))
                {
                    return;
                }
                this._custome = value;
                OnPropertyChanged("Custome");
            }
        }


        /// <summary>
        /// This row holds the custom label, the low and high price entries, the unit label and the
        /// confirm button. Its visibility follows isCustome.
        /// </summary>
        public StackLayout CustomePriceLayout
        {
            get { return _customePriceLayout; }
            set
            {
                if (object.Equals(this._customePriceLayout, value))
                {
                    return;
                }
                this._customePriceLayout = value;
                OnPropertyChanged("CustomePriceLayout");
            }
        }


        /// <summary>
        /// The confirm button is a StackLayout. It carries the tap command itself, and the Confirm
        /// label inside it is only text.
        /// </summary>
        public StackLayout PriceBtn
        {
            get { return _priceBtn; }
            set
            {
                if (object.Equals(this._priceBtn, value))
                {
                    return;
                }
                this._priceBtn = value;
                OnPropertyChanged("PriceBtn");
            }
        }


        public StackLayout TotalPriceLayout
        {
            get { return _totalPriceLayout; }
            set
            {
                if (object.Equals(this._totalPriceLayout, value))
                {
                    return;
                }
                this._totalPriceLayout = value;
                OnPropertyChanged("TotalPriceLayout");
            }
        }


        /// <summary>
        /// This holds the image and text shown when there are no results. SetLayouts binds its
        /// visibility to isHintLayout.
        /// </summary>
        public StackLayout HintLayout
        {
            get { return _hintLayout; }
            set
            {
                if (object.Equals(this._hintLayout, value))
                {
                    return;
                }
                this._hintLayout = value;
                OnPropertyChanged("HintLayout");
            }
        }


        /// <summary>
        /// This is the dropdown panel. It stacks the four option lists, the custom price row and a
        /// dimmed backdrop, and is visible while isFilterLayout is true.
        /// </summary>
        public StackLayout FilterLayout
        {
            get { return _filterLayout; }
            set
            {
                if (object.Equals(this._filterLayout, value))
                {
                    return;
                }
                this._filterLayout = value;
                OnPropertyChanged("FilterLayout");
            }
        }


        /// <summary>
        /// This is the sort sheet: a dimmed backdrop with the sort options list below it. The whole
        /// container follows isSequenceBgLayout.
        /// </summary>
        public StackLayout SortListAndBgLayout
        {
            get { return _sortListAndBgLayout; }
            set
            {
                if (object.Equals(this._sortListAndBgLayout, value))
                {
                    return;
                }
                this._sortListAndBgLayout = value;
                OnPropertyChanged("SortListAndBgLayout");
            }
        }

        /// <summary>
        /// Topper and Sequence are the floating scroll-to-top and sort images. The matching
        /// BoxViews in the next line are transparent tap targets placed exactly over them.
        /// </summary>
        private Image _topper, _sequence;
        private BoxView _topperBoxView, _sequenceBoxView, _sequenceTransparentBg, _transparentBg;
        /// <summary>
        /// The first four lists are the dropdown option lists. The next two are the second-hand and
        /// rental house lists, and the last is the sort options list.
        /// </summary>
        private ListView _residential, _houseType, _totalPrice, _area, _secondList, _rentList, _sortList;
        private Label _customeLabel, _confirm;
        /// <summary>
        /// Hint, navigation and toggle images, followed by the two end caps and the icon of the
        /// search strip.
        /// </summary>
        private Image _hintImage, _navigationBg, _backImage, _addImage, _leftImage, _rightImage, _lfetImgV, _rightImgV, _serechImgV;
        private Label _hintLabel, _secondLabel, _rentalLabel;
        /// <summary>
        /// These are the numeric entries for the custom price range. Their TextChanged handlers
        /// normalise whatever the user types.
        /// </summary>
        private Entry _lowPrice, _highPrice;
        private Label _unit;
        private EntryExt _topSearchBar;
        /// <summary>
        /// The search entry in the grey strip. Focusing it calls ViewModel.TopSearchBar.
        /// </summary>
        public EntryExt TopSearchBar
        {
            get { return _topSearchBar; }
            set
            {
                if (object.Equals(this._topSearchBar, value))
                {
                    return;
                }
                this._topSearchBar = value;
                OnPropertyChanged("TopSearchBar");
            }
        }

        private FilterControl _filterControl;
        /// <summary>
        /// This is the filter tab bar below the search strip. Its items come from
        /// _FilterControlList, and taps on them go to FilterSelect.
        /// </summary>
        public FilterControl _FilterControl
        {
            get { return _filterControl; }
            set
            {
                if (object.Equals(this._filterControl, value))
                {
                    return;
                }
                this._filterControl = value;
                OnPropertyChanged("_FilterControl");
            }
        }


        /// <summary>
        /// The bar background image is stretched with Aspect.Fill across both toggle columns.
        /// </summary>
        public Image NavigationBg
        {
            get { return _navigationBg; }
            set
            {
                if (object.Equals(this._navigationBg, value))
                {
                    return;
                }
                this._navigationBg = value;
                OnPropertyChanged("NavigationBg");
            }
        }


        /// <summary>
        /// Tapping this image runs the view model's GoBack command.
        /// </summary>
        public Image BackImage
        {
            get { return _backImage; }
            set
            {
                if (object.Equals(this._backImage, value))
                {
                    return;
                }
                this._backImage = value;
                OnPropertyChanged("BackImage");
            }
        }


        /// <summary>
        /// Tapping this image runs AddNewHouseCommand.
        /// </summary>
        public Image AddImage
        {
            get { return _addImage; }
            set
            {
                if (object.Equals(this._addImage, value))
                {
                    return;
                }
                this._addImage = value;
                OnPropertyChanged("AddImage");
            }
        }


        public Label CustomeLabel
        {
            get { return _customeLabel; }
            set
            {
                if (object.Equals(this._customeLabel, value))
                {
                    return;
                }
                this._customeLabel = value;
                OnPropertyChanged("CustomeLabel");
            }
        }


        /// <summary>
        /// Only text. The tap recognizer that confirms the custom price is on PriceBtn.
        /// </summary>
        public Label Confirm
        {
            get { return _confirm; }
            set
            {
                if (object.Equals(this._confirm, value))
                {
                    return;
                }
                this._confirm = value;
                OnPropertyChanged("Confirm");
            }
        }


        public Image lfetImgV
        {
            get { return _lfetImgV; }
            set
            {
                if (object.Equals(this._lfetImgV, value))
                {
                    return;
                }
                this._lfetImgV = value;
                OnPropertyChanged("lfetImgV");
            }
        }


        public Image rightImgV
        {
            get { return _rightImgV; }
            set
            {
                if (object.Equals(this._rightImgV, value))
                {
                    return;
                }
                this._rightImgV = value;
                OnPropertyChanged("rightImgV");
            }
        }


        /// <summary>
        /// The search icon at the left of the search strip. Tapping it runs TopSearchBarCommand.
        /// </summary>
        public Image _SerechImgV
        {
            get { return _serechImgV; }
            set
            {
                if (object.Equals(this._serechImgV, value))
                {
                    return;
                }
                this._serechImgV = value;
                OnPropertyChanged("_SerechImgV");
            }
        }


        /// <summary>
        /// The initial text is replaced by UnitText once the binding resolves.
        /// </summary>
        public Label Unit
        {
            get { return _unit; }
            set
            {
                if (object.Equals(this._unit, value))
                {
                    return;
                }
                this._unit = value;
                OnPropertyChanged("Unit");
            }
        }


        /// <summary>
        /// This is the left half of the switch. Its text colour and background are bound, and a tap
        /// runs SecondHandCommand.
        /// </summary>
        public Label SecondLabel
        {
            get { return _secondLabel; }
            set
            {
                if (object.Equals(this._secondLabel, value))
                {
                    return;
                }
                this._secondLabel = value;
                OnPropertyChanged("SecondLabel");
            }
        }


        /// <summary>
        /// This is the right half of the switch. Its text colour and background are bound, and a
        /// tap runs RentalHouseCommand.
        /// </summary>
        public Label RentalLabel
        {
            get { return _rentalLabel; }
            set
            {
                if (object.Equals(this._rentalLabel, value))
                {
                    return;
                }
                this._rentalLabel = value;
                OnPropertyChanged("RentalLabel");
            }
        }


        /// <summary>
        /// The Source of this image is bound to the view model's LeftImage. It sits under
        /// SecondLabel in the same grid cell.
        /// </summary>
        public Image LeftImage
        {
            get { return _leftImage; }
            set
            {
                if (object.Equals(this._leftImage, value))
                {
                    return;
                }
                this._leftImage = value;
                OnPropertyChanged("LeftImage");
            }
        }


        /// <summary>
        /// The Source of this image is bound to the view model's RightImage. It sits under
        /// RentalLabel in the same grid cell.
        /// </summary>
        public Image RightImage
        {
            get { return _rightImage; }
            set
            {
                if (object.Equals(this._rightImage, value))
                {
                    return;
                }
                this._rightImage = value;
                OnPropertyChanged("RightImage");
            }
        }


        /// <summary>
        /// The Text of this entry is bound to LowPriceText, and LowPrice_TextChanged rewrites it
        /// into digits only.
        /// </summary>
        public Entry LowPrice
        {
            get { return _lowPrice; }
            set
            {
                if (object.Equals(this._lowPrice, value))
                {
                    return;
                }
                this._lowPrice = value;
                OnPropertyChanged("LowPrice");
            }
        }


        /// <summary>
        /// The Text of this entry is bound to HighPriceText, and HighPrice_TextChanged rewrites it
        /// into digits only.
        /// </summary>
        public Entry HighPrice
        {
            get { return _highPrice; }
            set
            {
                if (object.Equals(this._highPrice, value))
                {
                    return;
                }
                this._highPrice = value;
                OnPropertyChanged("HighPrice");
            }
        }


        /// <summary>
        /// The residential option list. Its height, items and visibility are all bound.
        /// </summary>
        public ListView Residential
        {
            get { return _residential; }
            set
            {
                if (object.Equals(this._residential, value))
                {
                    return;
                }
                this._residential = value;
                OnPropertyChanged("Residential");
            }
        }


        public ListView HouseType
        {
            get { return _houseType; }
            set
            {
                if (object.Equals(this._houseType, value))
                {
                    return;
                }
                this._houseType = value;
                OnPropertyChanged("HouseType");
            }
        }


        public ListView TotalPrice
        {
            get { return _totalPrice; }
            set
            {
                if (object.Equals(this._totalPrice, value))
                {
                    return;
                }
                this._totalPrice = value;
                OnPropertyChanged("TotalPrice");
            }
        }


        public ListView Area
        {
            get { return _area; }
            set
            {
                if (object.Equals(this._area, value))
                {
                    return;
                }
                this._area = value;
                OnPropertyChanged("Area");
            }
        }


        /// <summary>
        /// The half-opaque backdrop under the dropdown lists. Tapping it runs TransparentBgCommand.
        /// </summary>
        public BoxView TransparentBg
        {
            get { return _transparentBg; }
            set
            {
                if (object.Equals(this._transparentBg, value))
                {
                    return;
                }
                this._transparentBg = value;
                OnPropertyChanged("TransparentBg");
            }
        }


        /// <summary>
        /// The second-hand house list. It supports pull-to-refresh and loads further pages as its
        /// last row appears.
        /// </summary>
        public ListView SecondList
        {
            get { return _secondList; }
            set
            {
                if (object.Equals(this._secondList, value))
                {
                    return;
                }
                this._secondList = value;
                OnPropertyChanged("SecondList");
            }
        }


        /// <summary>
        /// The rental house list. It is wired exactly like SecondList, but against the rental
        /// collection and commands.
        /// </summary>
        public ListView RentList
        {
            get { return _rentList; }
            set
            {
                if (object.Equals(this._rentList, value))
                {
                    return;
                }
                this._rentList = value;
                OnPropertyChanged("RentList");
            }
        }


        /// <summary>
        /// The scroll-to-top image. It only shows while isTopper is true, and the ItemAppearing
        /// handlers drive that flag.
        /// </summary>
        public Image Topper
        {
            get { return _topper; }
            set
            {
                if (object.Equals(this._topper, value))
                {
                    return;
                }
                this._topper = value;
                OnPropertyChanged("Topper");
            }
        }


        /// <summary>
        /// The sort image has no visibility binding, so it is always shown. Taps reach
        /// SequenceBoxView, which lies over it.
        /// </summary>
        public Image Sequence
        {
            get { return _sequence; }
            set
            {
                if (object.Equals(this._sequence, value))
                {
                    return;
                }
                this._sequence = value;
                OnPropertyChanged("Sequence");
            }
        }


        /// <summary>
        /// Taps on this box are handled in code by Gesture_Tapped rather than by a command, because
        /// scrolling needs the ListView instances that only the page holds.
        /// </summary>
        public BoxView TopperBoxView
        {
            get { return _topperBoxView; }
            set
            {
                if (object.Equals(this._topperBoxView, value))
                {
                    return;
                }
                this._topperBoxView = value;
                OnPropertyChanged("TopperBoxView");
            }
        }


        public BoxView SequenceBoxView
        {
            get { return _sequenceBoxView; }
            set
            {
                if (object.Equals(this._sequenceBoxView, value))
                {
                    return;
                }
                this._sequenceBoxView = value;
                OnPropertyChanged("SequenceBoxView");
            }
        }


        /// <summary>
        /// The sort options list. Its items come from the view model's SortList and its visibility
        /// from SortListVisible.
        /// </summary>
        public ListView SortList
        {
            get { return _sortList; }
            set
            {
                if (object.Equals(this._sortList, value))
                {
                    return;
                }
                this._sortList = value;
                OnPropertyChanged("SortList");
            }
        }


        /// <summary>
        /// The dimmed backdrop of the sort sheet. Tapping it runs SequenceBgCommand.
        /// </summary>
        public BoxView SequenceTransparentBg
        {
            get { return _sequenceTransparentBg; }
            set
            {
                if (object.Equals(this._sequenceTransparentBg, value))
                {
                    return;
                }
                this._sequenceTransparentBg = value;
                OnPropertyChanged("SequenceTransparentBg");
            }
        }


        public Label HintLabel
        {
            get { return _hintLabel; }
            set
            {
                if (object.Equals(this._hintLabel, value))
                {
                    return;
                }
                this._hintLabel = value;
                OnPropertyChanged("HintLabel");
            }
        }


        public Image HintImage
        {
            get { return _hintImage; }
            set
            {
                if (object.Equals(this._hintImage, value))
                {
                    return;
                }
                this._hintImage = value;
                OnPropertyChanged("HintImage");
            }
        }

        /// <summary>
        /// The as-cast returns null whenever BindingContext is missing or of another type.
        /// Gesture_Tapped checks for that case.
        /// </summary>
        public MeHousePageModel ViewModel
        {
            get
            {
                return BindingContext as MeHousePageModel;
            }
        }

        /// <summary>
        /// Everything is built once here, and the bindings take effect whenever BindingContext is
        /// assigned later.
        /// </summary>
        public MeHousePage()
        {
            // The system navigation bar is hidden because the page draws its own bar (_Navigation)
            // at the top of WholeLayout.
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);

            // Padding is set to zero on iOS only. Other platforms keep whatever padding the page
            // already has.
            if (Device.RuntimePlatform == Device.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }

            this.BackgroundColor = Color.White;
            // InitCtrls must run before SetLayouts, because SetLayouts adds the controls created
            // here. In the other order it would add null children.
            InitCtrls();
            SetLayouts();

            // WholeLayout exists only after SetLayouts has run, so this assignment has to come
            // last.
            this.Content = WholeLayout;

        }

        /// <summary>
        /// Creates each control, gives it fixed styling, binds its properties and commands to
        /// view-model members by path string, and hooks the page's event handlers. A path that does
        /// not exist on the view model leaves that binding without effect rather than throwing.
        /// </summary>
        public void InitCtrls()
        {
            // These fixed colours are replaced by the SecondLabelColor and SecondHouseLabelColor
            // bindings below.
            SecondLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "二手房",
                FontSize = 16,
                TextColor = Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
            };

            SecondLabel.SetBinding(Label.TextColorProperty, "SecondLabelColor");
            var SecondHouse = new TapGestureRecognizer();
            SecondHouse.SetBinding(TapGestureRecognizer.CommandProperty, "SecondHandCommand");
            SecondLabel.SetBinding(VisualElement.BackgroundColorProperty, "SecondHouseLabelColor");
            SecondLabel.GestureRecognizers.Add(SecondHouse);

            RentalLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "出租房",
                FontSize = 16,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };

            RentalLabel.SetBinding(Label.TextColorProperty, "RentalLabelColor");
            RentalLabel.SetBinding(VisualElement.BackgroundColorProperty, "RentalHouseLabelColor");
            var RentalHouse = new TapGestureRecognizer();
            RentalHouse.SetBinding(TapGestureRecognizer.CommandProperty, "RentalHouseCommand");
            RentalLabel.GestureRecognizers.Add(RentalHouse);

            // The switch geometry works out as follows. Each image is 70 wide plus a 1-unit outer
            // margin, which gives 71 per column and 142 in total. Each image is 30 tall plus 1
            // above and 1 below, which gives 32. These totals match NavigationBg's 142 × 32
            // request.
            LeftImage = new Image { HeightRequest = 30, WidthRequest = 70, Margin = new Thickness(1, 1, 0, 1) };
            LeftImage.SetBinding(Image.SourceProperty, "LeftImage");

            RightImage = new Image { HeightRequest = 30, WidthRequest = 70, Margin = new Thickness(0, 1, 1, 1) };
            RightImage.SetBinding(Image.SourceProperty, "RightImage");


            // This source is a fixed file rather than a binding, so the bar background does not
            // change with the toggle state.
            NavigationBg = new Image { WidthRequest = 142, HeightRequest = 32, Source = "topBg.png", Aspect = Aspect.Fill };

            BackImage = new Image
            {
                IsVisible = true,
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "return_new.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(15, 0, 0, 0),
            };


            // Tapping the back image runs the view model's GoBack command.
            var BackGestureReconginer = new TapGestureRecognizer();
            BackGestureReconginer.SetBinding(TapGestureRecognizer.CommandProperty, "GoBack");
            BackImage.GestureRecognizers.Add(BackGestureReconginer);

            AddImage = new Image
            {
                IsVisible = true,
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "topAdd.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 15, 0),
            };

            var AddGestureReconginer = new TapGestureRecognizer();
            AddGestureReconginer.SetBinding(TapGestureRecognizer.CommandProperty, "AddNewHouseCommand");
            AddImage.GestureRecognizers.Add(AddGestureReconginer);

            // FillAndExpand lets the entry take the width left over after the search icon inside
            // its row.
            TopSearchBar = new EntryExt
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "sis智能搜索",
                WidthRequest = 120,
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf")
            };

            // This handler fires on every focus, not only the first, so each focus calls
            // ViewModel.TopSearchBar again.
            TopSearchBar.Focused += TopSearchBar_Focused;

            lfetImgV = new Image { Source = "left.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            rightImgV = new Image { Source = "right.png", HeightRequest = 32, Aspect = Aspect.AspectFill };
            _SerechImgV = new Image { Source = "topSearch", WidthRequest = 20, HeightRequest = 22, Aspect = Aspect.AspectFit };

            // The search icon runs TopSearchBarCommand on tap. Focusing the entry instead calls
            // the view model method directly.
            var topSearchBar = new TapGestureRecognizer();
            topSearchBar.SetBinding(TapGestureRecognizer.CommandProperty, "TopSearchBarCommand");
            _SerechImgV.GestureRecognizers.Add(topSearchBar);

            _FilterControl = new FilterControl();
            _FilterControl.SetBinding(FilterControl.ItemsSourceProperty, "_FilterControlList");
            _FilterControl.ItemTapped += _FilterControl_ItemTapped;

            // For each dropdown option list, pull-to-refresh is off, the list is top-aligned on
            // white, and its HeightRequest is bound to the view model. Binding the height lets the
            // panel size the list to its options, and the backdrop below it fills the rest of the
            // space.
            Residential = UIFactory.BuildListView();
            Residential.IsPullToRefreshEnabled = false;
            Residential.VerticalOptions = LayoutOptions.Start;
            Residential.BackgroundColor = Color.White;
            Residential.Margin = new Thickness(0, 0, 0, 0);
            Residential.SetBinding(VisualElement.HeightRequestProperty, "ResidentialHeight");
            Residential.ItemTemplate = new DataTemplate(typeof(ResidentialCell));
            Residential.SetBinding(ListView.ItemsSourceProperty, "ResidentialList");
            Residential.SetBinding(VisualElement.IsVisibleProperty, "isResidential");
            // A tapped residential option is forwarded to ResidentialScreening.
            Residential.ItemTapped += Residential_ItemTapped;

            HouseType = UIFactory.BuildListView();
            HouseType.IsPullToRefreshEnabled = false;
            HouseType.VerticalOptions = LayoutOptions.Start;
            HouseType.BackgroundColor = Color.White;
            HouseType.SetBinding(VisualElement.HeightRequestProperty, "HouseTypeHeight");
            HouseType.ItemTemplate = new DataTemplate(typeof(HouseTypeCell));
            HouseType.SetBinding(ListView.ItemsSourceProperty, "HouseTypeList");
            HouseType.SetBinding(VisualElement.IsVisibleProperty, "isHouseType");

            // A tapped house-type option is forwarded to HouseTypeScreening.
            HouseType.ItemTapped += HouseType_ItemTapped;

            TotalPrice = UIFactory.BuildListView();
            TotalPrice.IsPullToRefreshEnabled = false;
            TotalPrice.VerticalOptions = LayoutOptions.Start;
            TotalPrice.BackgroundColor = Color.White;
            TotalPrice.SetBinding(VisualElement.HeightRequestProperty, "TotalPriceHeight");
            TotalPrice.ItemTemplate = new DataTemplate(typeof(TotalPriceCell));
            TotalPrice.SetBinding(ListView.ItemsSourceProperty, "TotalPriceList");
            TotalPrice.SetBinding(VisualElement.IsVisibleProperty, "isTotalPrice");
            // A tapped total-price option is forwarded to TotalPriceScreening.
            TotalPrice.ItemTapped += TotalPrice_ItemTapped;

            // NoWrap keeps the label on one line inside the 55-high custom price row.
            CustomeLabel = new Label { Text = "自定义", FontSize = 14, LineBreakMode = LineBreakMode.NoWrap, TextColor = Color.FromHex("#333333") };
            CustomeLabel.VerticalOptions = LayoutOptions.CenterAndExpand;

            // A numeric keyboard can still produce characters such as '.' or '-'.
            // LowPrice_TextChanged strips dots, and any text that does not parse is reverted.
            LowPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 12,
                Placeholder = "最低",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(14, 0, 20, 0)
            };

            // TextChanged also fires for values pushed in from LowPriceText, so the handler
            // normalises those too. Its rewrites flow back out through the same binding.
            LowPrice.SetBinding(Entry.TextProperty, "LowPriceText");
            LowPrice.TextChanged += LowPrice_TextChanged;
            HighPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 12,
                Placeholder = "最高",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            // HighPrice gets the same normalisation as LowPrice, through HighPrice_TextChanged.
            HighPrice.SetBinding(Entry.TextProperty, "HighPriceText");
            HighPrice.TextChanged += HighPrice_TextChanged;
            Unit = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "元",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(15, 0, 20, 0),
            };

            // The unit text comes from UnitText, so the view model can change it.
            Unit.SetBinding(Label.TextProperty, "UnitText");

            Confirm = new Label
            {
                Text = "确认",
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            // The area option list is configured like the other dropdown lists, and taps go to
            // AreaScreening.
            Area = UIFactory.BuildListView();
            Area.IsPullToRefreshEnabled = false;
            Area.VerticalOptions = LayoutOptions.Start;
            Area.BackgroundColor = Color.White;
            Area.SetBinding(VisualElement.HeightRequestProperty, "AreaHeight");
            Area.ItemTemplate = new DataTemplate(typeof(AreaCell));
            Area.SetBinding(ListView.ItemsSourceProperty, "AreaList");
            Area.SetBinding(VisualElement.IsVisibleProperty, "isArea");
            Area.ItemTapped += Area_ItemTapped;

            // The footer comes from UIFactory.SetFotter. The view model drives it through
            // IsFooterShow and FooterLabel while pages load.
            SecondList = UIFactory.BuildListView();
            SecondList.Footer = UIFactory.SetFotter();
            SecondList.ItemTemplate = new DataTemplate(typeof(Control.HouseSourceCell.SecondHouseCell));
            SecondList.SetBinding(ListView.ItemsSourceProperty, "SecondHandHouseList");
            SecondList.SetBinding(VisualElement.IsVisibleProperty, "isSecondList");
            // IsRefreshing is bound to SecondIsRefresh, so the view model decides when the
            // pull-to-refresh spinner stops.
            SecondList.SetBinding(ListView.IsRefreshingProperty, "SecondIsRefresh");
            SecondList.Refreshing += SecondList_Refreshing;
            // ItemAppearing fires for each row that scrolls into view. SecondList_ItemAppearing
            // uses it for paging and for the scroll-to-top button.
            SecondList.ItemAppearing += SecondList_ItemAppearing;
            SecondList.ItemTapped += SecondList_ItemTapped;

            // The rental list has the same wiring, against RentHandHouseList, RentIsRefresh and
            // the rental handlers.
            RentList = UIFactory.BuildListView();
            RentList.Footer = UIFactory.SetFotter();
            RentList.ItemTemplate = new DataTemplate(typeof(Control.HouseSourceCell.RentHouseCell));
            RentList.SetBinding(ListView.ItemsSourceProperty, "RentHandHouseList");
            RentList.SetBinding(VisualElement.IsVisibleProperty, "isRentList");
            RentList.SetBinding(ListView.IsRefreshingProperty, "RentIsRefresh");
            RentList.Refreshing += RentList_Refreshing;
            RentList.ItemAppearing += RentList_ItemAppearing;
            RentList.ItemTapped += RentList_ItemTapped;
            HintImage = new Image
            {
                HeightRequest = 182,
                WidthRequest = 205,
                Source = "houseNull.png",
                Aspect = Aspect.AspectFit
            };

            HintLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "暂无可查询房源!",
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 30, 0, 0)
            };

            // Topper and Sequence are both 41 tall with right margins of 17. Sequence sits 20 up
            // from the bottom, covering 20 to 61, and Topper sits 76 up, covering 76 to 117. That
            // leaves a gap of 15 between them.
            Topper = new Image
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "top.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 76)
            };

            Topper.SetBinding(VisualElement.IsVisibleProperty, "isTopper");

            Sequence = new Image
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "sort.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 20)
            };

            // This box has the same size, alignment and margin as Topper, so it covers the image
            // exactly. It shares isTopper, so the image and its tap target appear and disappear
            // together.
            TopperBoxView = new BoxView
            {
                WidthRequest = 41,
                HeightRequest = 41,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 76),
                BackgroundColor = Color.Transparent,
            };

            TopperBoxView.SetBinding(VisualElement.IsVisibleProperty, "isTopper");
            var topperTap = new TapGestureRecognizer();
            topperTap.Tapped += Gesture_Tapped;
            TopperBoxView.GestureRecognizers.Add(topperTap);

            // This box lies exactly over Sequence and has no visibility binding. Tapping it runs
            // SequenceCommand.
            SequenceBoxView = new BoxView
            {
                WidthRequest = 41,
                HeightRequest = 41,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 20),
                BackgroundColor = Color.Transparent,
            };

            var sequenceTap = new TapGestureRecognizer();
            sequenceTap.SetBinding(TapGestureRecognizer.CommandProperty, "SequenceCommand");
            SequenceBoxView.GestureRecognizers.Add(sequenceTap);

            // The backdrop is half-opaque and fills all the space above the sort list inside
            // SortListAndBgLayout.
            SequenceTransparentBg = new BoxView
            {
                Opacity = .5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = UIFactory.COLOR_BLACK_FONTSIZE
            };

            SequenceTransparentBg.SetBinding(VisualElement.IsVisibleProperty, "isSequenceBg");

            var sequenceTransparentBgTap = new TapGestureRecognizer();
            sequenceTransparentBgTap.SetBinding(TapGestureRecognizer.CommandProperty, "SequenceBgCommand");
            SequenceTransparentBg.GestureRecognizers.Add(sequenceTransparentBgTap);

            // The sort list has a fixed height of 230 and is aligned to the end. With the backdrop
            // filling the space above it, the list sits at the bottom like a sheet.
            SortList = UIFactory.BuildListView();
            SortList.IsPullToRefreshEnabled = false;
            SortList.HeightRequest = 230;
            SortList.BackgroundColor = Color.White;
            SortList.ItemTemplate = new DataTemplate(typeof(Models.SortFilterCell));
            SortList.VerticalOptions = LayoutOptions.End;
            SortList.SetBinding(ListView.ItemsSourceProperty, "SortList");
            SortList.SetBinding(VisualElement.IsVisibleProperty, "SortListVisible");
            SortList.ItemTapped += SortList_ItemTapped;

        }

        /// <summary>
        /// Raised each time the search entry gains focus.
        /// </summary>
        private void TopSearchBar_Focused(object sender, FocusEventArgs e)
        {
            ViewModel.TopSearchBar();
        }

        /// <summary>
        /// The tapped row object is passed unchanged to GoSecondDetail.
        /// </summary>
        private void SecondList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoSecondDetail(e.Item);
        }

        /// <summary>
        /// The tapped row object is passed unchanged to GoRentalDetail.
        /// </summary>
        private void RentList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoRentalDetail(e.Item);
        }

        /// <summary>
        /// Hides the sort sheet by clearing SortListVisible, isSequenceBg and isSequenceBgLayout.
        /// It marks the tapped option selected and every option with a different Title unselected.
        /// It copies the option's Key and SortFlag into realty_Input, then reloads the first page
        /// of whichever house type is active.
        /// </summary>
        private void SortList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var moreFilter = e.Item as Models.MoreFilter;
            ViewModel.SortListVisible = false;
            ViewModel.isSequenceBg = false;
            ViewModel.isSequenceBgLayout = false;
            moreFilter.IsSelected = true;

            // Options are matched by Title, so any other option that shares the tapped Title keeps
            // its current IsSelected value.
            foreach (var item in ViewModel.SortList.Where(x => x.Title != moreFilter.Title))
            {
                item.IsSelected = false;
            }

            if (moreFilter != null)
            {
                // The sort column and direction are set on realty_Input before the reload, so the
                // reload can use them.
                ViewModel.realty_Input.ColumnName = moreFilter.Key;
                ViewModel.realty_Input.SortFlag = moreFilter.SortFlag;

                // A second_rent value of 0 selects the second-hand list, and any other value
                // selects the rental list. Both calls use the (1, 0) arguments that the
                // pull-to-refresh handlers also use.
                if (ViewModel.second_rent == 0)
                {
                    ViewModel.GetSecondHouse(1, 0);
                }
                else
                {
                    ViewModel.GetRentalHouse(1, 0);
                }
            }
        }

        /// <summary>
        /// The isSecondList flag picks which list to scroll. The handler scrolls that list to the
        /// start of its item at index 0 with animation, then hides the scroll-to-top button.
        /// </summary>
        void Gesture_Tapped(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                if (ViewModel.isSecondList)
                {
                    if (ViewModel.SecondHandHouseList != null)
                    {
                        // ScrollTo needs an item from the bound collection, so the first element
                        // of the view model's list is looked up rather than an index.
                        var toppedRoom = ViewModel.SecondHandHouseList[0];

                        if (toppedRoom != null)
                        {
                            SecondList.ScrollTo(toppedRoom, ScrollToPosition.Start, true);
                        }
                    }
                }
                else
                {
                    if (ViewModel.RentHandHouseList != null)
                    {
                        var toppedRoom = ViewModel.RentHandHouseList[0];

                        if (toppedRoom != null)
                        {
                            RentList.ScrollTo(toppedRoom, ScrollToPosition.Start, true);
                        }
                    }
                }

                // Clearing isTopper hides both Topper and TopperBoxView, because both are bound to
                // it. ItemAppearing shows them again once a row beyond index 8 appears.
                ViewModel.isTopper = false;
            }
        }

        /// <summary>
        /// Runs for each second-hand row that appears. It first shows or hides the scroll-to-top
        /// button from the row's index. When the appearing row is the last loaded row, it either
        /// requests the next page or shows the end-of-list footer.
        /// </summary>
        private void SecondList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            ViewModel.IsFooterShow = true;
            var SecondListItem = e.Item as Models.HouseSourceModel.SecondHandHouse;
            // IndexOf gives the row's position in the bound collection, which the threshold below
            // uses.
            var indexNumber = ViewModel.SecondHandHouseList.IndexOf(SecondListItem);

            // An index greater than 8 means the tenth row or later is visible. For example, index
            // 9 shows the button, while index 8 or lower hides it, which happens as rows near the
            // top reappear.
            if (indexNumber > 8)
            {
                if (!ViewModel.isTopper)
                {
                    ViewModel.isTopper = true;
                }
            }
            else
            {
                ViewModel.isTopper = false;
            }

            // The appearing row counts as the last loaded row when its RealtyID matches that of
            // the list's last element. Any row sharing that RealtyID therefore takes this path
            // too.
            if (SecondListItem.RealtyID == ViewModel.SecondHandHouseList.LastOrDefault<Models.HouseSourceModel.SecondHandHouse>().RealtyID)
            {
                // A count that is a positive multiple of 10 is treated as meaning more pages may
                // exist. A count such as 23 means the last page came back short.
                if (ViewModel.SecondHandHouseList.Count > 0 && ViewModel.SecondHandHouseList.Count % 10 == 0)
                {
                    // Worked example: with 30 rows loaded, the page is 30 / 10 = 3, and the call
                    // is GetSecondHouse(2, 3).
                    int page = ViewModel.SecondHandHouseList.Count / 10;
                    ViewModel.GetSecondHouse(2, page);
                    // Returning here skips the footer message, so it only appears when no further
                    // page is requested.
                    return;
                }
                else
                {
                    // With no further page to request, the footer is shown with a fixed message.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Follows SecondList_ItemAppearing step for step, but over RentHandHouseList and
        /// GetRentalHouse. Rows are read as SecondHandHouse for the IndexOf and RealtyID checks.
        /// </summary>
        private void RentList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            ViewModel.IsFooterShow = true;
            var SecondListItem = e.Item as Models.HouseSourceModel.SecondHandHouse;
            var indexNumber = ViewModel.RentHandHouseList.IndexOf(SecondListItem);

            if (indexNumber > 8)
            {
                if (!ViewModel.isTopper)
                {
                    ViewModel.isTopper = true;
                }
            }
            else
            {
                ViewModel.isTopper = false;
            }

            if (SecondListItem.RealtyID == ViewModel.RentHandHouseList.LastOrDefault<Models.HouseSourceModel.SecondHandHouse>().RealtyID)
            {
                if (ViewModel.RentHandHouseList.Count > 0 && ViewModel.RentHandHouseList.Count % 10 == 0)
                {
                    // Worked example: with 20 rental rows loaded, this requests GetRentalHouse(2,
                    // 2).
                    int page = ViewModel.RentHandHouseList.Count / 10;
                    ViewModel.GetRentalHouse(2, page);
                    return;
                }
                else
                {
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }

        }

        /// <summary>
        /// The footer is hidden while the list reloads from its first page. The (1, 0) arguments
        /// are the same ones used after a sort change.
        /// </summary>
        private void SecondList_Refreshing(object sender, EventArgs e)
        {
            ViewModel.IsFooterShow = false;
            ViewModel.GetSecondHouse(1, 0);
        }

        /// <summary>
        /// The rental refresh does the same as the second-hand one, against GetRentalHouse.
        /// </summary>
        private void RentList_Refreshing(object sender, EventArgs e)
        {
            ViewModel.IsFooterShow = false;
            ViewModel.GetRentalHouse(1, 0);
        }



        /// <summary>
        /// Rewrites the low price into a plain integer string. Null or whitespace-only text is left
        /// as it is. Dots are removed before checking length and parsing.
        /// </summary>
        private void LowPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            string newTstPrice = "";
            // An empty or whitespace-only value skips every branch, so clearing the entry is
            // allowed.
            if (e.NewTextValue != null && e.NewTextValue.Trim() != "")
            {
                if (e.NewTextValue.Contains("."))
                {
                    // Every dot is removed, not only the first. For example, "1.5" becomes "15"
                    // and "." becomes empty, which clears the entry.
                    newTstPrice = e.NewTextValue.Replace(".", "");
                    if (newTstPrice.Trim() == "")
                    {
                        this.LowPrice.Text = "";
                        return;
                    }

                }
                else
                {
                    newTstPrice = e.NewTextValue;
                }

                // The nine-digit limit keeps values at or below 999,999,999, well under Int32's
                // maximum of 2,147,483,647, so TryParse cannot overflow on digits alone.
                if (newTstPrice.Length <= 9)
                {
                    int lowValue;
                    if (Int32.TryParse(newTstPrice, out lowValue))
                    {
                        // Parsing normalises the text. For example, "007" becomes "7", " 12"
                        // becomes "12" and "+5" becomes "5". A leading minus sign parses, so "-3"
                        // stays negative. The assignment raises TextChanged again with the
                        // rewritten text.
                        this.LowPrice.Text = lowValue.ToString();
                    }
                    else
                    {
                        // Text that does not parse, such as "-" or "12a", is reverted to the value
                        // it had before the edit.
                        this.LowPrice.Text = e.OldTextValue;
                    }
                }
                else if (newTstPrice.Length > 9)
                {
                    // The last character of the unstripped text is dropped. For example,
                    // "1234567890" becomes "123456789". Likewise "1.234567890" becomes
                    // "1.23456789", and the re-entry then strips the dot to give "123456789".
                    this.LowPrice.Text = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
                    this.DisplayAlert("", "价格不能大于9位!", "确定");
                }
            }
        }

        /// <summary>
        /// Works exactly like LowPrice_TextChanged but on HighPrice: it strips dots, caps the value
        /// at nine digits, parses to an integer and reverts text that does not parse.
        /// </summary>
        private void HighPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            string newTstPrice = "";
            if (e.NewTextValue != null && e.NewTextValue.Trim() != "")
            {
                if (e.NewTextValue.Contains("."))
                {
                    newTstPrice = e.NewTextValue.Replace(".", "");
                    if (newTstPrice.Trim() == "")
                    {
                        this.HighPrice.Text = "";
                        return;
                    }

                }
                else
                {
                    newTstPrice = e.NewTextValue;
                }

                if (newTstPrice.Length <= 9)
                {
                    int highValue;
                    if (Int32.TryParse(newTstPrice, out highValue))
                    {
                        // Writing the parsed value back raises TextChanged again, and the
                        // rewritten text then parses to itself.
                        this.HighPrice.Text = highValue.ToString();
                    }
                    else
                    {
                        this.HighPrice.Text = e.OldTextValue;
                    }
                }
                else if (newTstPrice.Length > 9)
                {
                    // The tenth character is dropped from the unstripped text, and an alert
                    // reports the nine-digit limit.
                    this.HighPrice.Text = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
                    this.DisplayAlert("", "价格不能大于9位!", "确定");
                }
            }
        }


        /// <summary>
        /// The as-cast gives null when the tapped item is not a PivotItemModel, and that null is
        /// passed on to FilterSelect.
        /// </summary>
        void _FilterControl_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var val = e.Item as Models.PivotItemModel;
            ViewModel.FilterSelect(val);
        }

        /// <summary>
        /// The tapped residential option is passed to ResidentialScreening, or null if it is
        /// another type.
        /// </summary>
        void Residential_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var val = e.Item as ResidentialListValue;
            ViewModel.ResidentialScreening(val);
        }

        /// <summary>
        /// The tapped house-type option is passed to HouseTypeScreening, or null if it is another
        /// type.
        /// </summary>
        void HouseType_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var val = e.Item as HouseTypeListValue;
            ViewModel.HouseTypeScreening(val);
        }

        /// <summary>
        /// The tapped total-price option is passed to TotalPriceScreening, or null if it is another
        /// type.
        /// </summary>
        void TotalPrice_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var val = e.Item as TotalPriceListValue;
            ViewModel.TotalPriceScreening(val);
        }

        /// <summary>
        /// The tapped area option is passed to AreaScreening, or null if it is another type.
        /// </summary>
        void Area_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var val = e.Item as AreaListValue;
            ViewModel.AreaScreening(val);
        }

        /// <summary>
        /// Assembles the controls made by InitCtrls into containers. The final order of
        /// WholeLayout's children is the bar, the search strip, the filter tabs, the divider and
        /// ListViewGrid, and that order is the screen order from top to bottom.
        /// </summary>
        public void SetLayouts()
        {
            this.WholeGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 0,
                RowSpacing = 0
            };

            this.WholeGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star),
            });

            this.WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Spacing = 0,
            };

            // Centring the toggle grid keeps the switch in the middle of the bar, whatever the
            // widths of the back and add images.
            ToggleGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition{Width=GridLength.Auto},
                    new ColumnDefinition{Width=GridLength.Auto}
                }
            };

            // NavigationBg spans columns 0 to 2 in row 0 and is added first, so it is drawn
            // underneath. Each label is added after the image in its cell, so the text lies on top
            // of its image.
            ToggleGrid.Children.Add(NavigationBg, 0, 2, 0, 1);
            ToggleGrid.Children.Add(LeftImage, 0, 0);
            ToggleGrid.Children.Add(RightImage, 1, 0);
            ToggleGrid.Children.Add(SecondLabel, 0, 0);
            ToggleGrid.Children.Add(RentalLabel, 1, 0);

            // All three bar controls share a single cell and are separated only by alignment: back
            // at the start, the toggle centred and add at the end.
            _Navigation = CreateNavigation();
            _Navigation.BackgroundColor = Color.FromHex("#ffa509");

            // On iOS the bar controls go into row 1 of the grid from CreateNavigation, and on
            // other platforms into row 0.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _Navigation.Children.Add(BackImage, 1, 1);
                _Navigation.Children.Add(ToggleGrid, 1, 1);
                _Navigation.Children.Add(AddImage, 1, 1);
            }
            else
            {
                _Navigation.Children.Add(BackImage, 1, 0);
                _Navigation.Children.Add(ToggleGrid, 1, 0);
                _Navigation.Children.Add(AddImage, 1, 0);
            }

            WholeLayout.Children.Add(_Navigation);

            // A white 30-high row holding the search icon followed by the entry, with 10 units
            // between them.
            var searchBarStackL1 = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Padding = new Thickness(10, 5, 10, 5)
            };

            searchBarStackL1.Children.Add(_SerechImgV);
            searchBarStackL1.Children.Add(TopSearchBar);

            searchBarStackL1.BackgroundColor = Color.White;
            searchBarStackL1.HeightRequest = 30;

            if (Device.RuntimePlatform == Device.iOS)
            {
                searchBarStackL1.Spacing = UIFactory.SetOppositeValue(10);

                // The device-type service is resolved from FreshIOC only on iOS. When it returns
                // exactly "IPHONE_SIZE_4.0", the horizontal padding drops from 10 to 2.
                var DeviceType = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string strDeviceInfo = DeviceType.GetDeviceTypeStrFunc();

                if (strDeviceInfo == "IPHONE_SIZE_4.0")
                {
                    searchBarStackL1.Padding = new Thickness(2, 5, 2, 5);
                }
            }

            // With zero spacing, the left cap, the white search row and the right cap join edge to
            // edge.
            var radioSearchStakLay = new StackLayout
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Children = {
                    lfetImgV,
                    searchBarStackL1,
                    rightImgV,
                },

            };

            // The grey strip adds 15 units of side padding and 10 units above and below around the
            // search row.
            var navBarStackL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                BackgroundColor=Color.FromHex("#eeeeee"),
                HeightRequest = 33,
                Children = {
                    radioSearchStakLay,
                }
            };
   
            WholeLayout.Children.Add(navBarStackL);

            // The custom price row is 55 high with a grey background and 15 units of side padding.
            // Its children are laid out horizontally in the order they are added below.
            CustomePriceLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55
            };

            CustomePriceLayout.SetBinding(VisualElement.IsVisibleProperty, "isCustome");


            Custome = new Grid { BackgroundColor = Color.FromHex("#eeeeee"), RowSpacing = 0, ColumnSpacing = 0, RowDefinitions = { new RowDefinition { Height = 55 } }, ColumnDefinitions = { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }, Padding = new Thickness(15, 0, 15, 0) };
            CustomePriceLayout.Children.Add(CustomeLabel);
            CustomePriceLayout.Children.Add(LowPrice);
            CustomePriceLayout.Children.Add(HighPrice);
            CustomePriceLayout.Children.Add(Unit);


            // PriceBtn carries the tap that runs CustomePriceCommand, and the Confirm label is
            // centred inside it.
            PriceBtn = new StackLayout { HeightRequest = 32, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("#ffa509") };
            PriceBtn.Children.Add(Confirm);

            var CustomePriceGesture = new TapGestureRecognizer();
            CustomePriceGesture.SetBinding(TapGestureRecognizer.CommandProperty, "CustomePriceCommand");
            PriceBtn.GestureRecognizers.Add(CustomePriceGesture);

            CustomePriceLayout.Children.Add(PriceBtn);
            TotalPriceLayout = new StackLayout { Spacing = 0, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill };
            TotalPriceLayout.Children.Add(TotalPrice);
            TotalPriceLayout.Children.Add(CustomePriceLayout);

            // This backdrop is the last child of FilterLayout. FillAndExpand lets it take all the
            // height below the visible dropdown list, and tapping it runs TransparentBgCommand.
            TransparentBg = new BoxView
            {
                Opacity = .5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = UIFactory.COLOR_BLACK_FONTSIZE
            };

            TransparentBg.SetBinding(VisualElement.IsVisibleProperty, "isTransparentBg");

            var TransparentBgGesture = new TapGestureRecognizer();
            TransparentBgGesture.SetBinding(TapGestureRecognizer.CommandProperty, "TransparentBgCommand");
            TransparentBg.GestureRecognizers.Add(TransparentBgGesture);

            // One star row and one star column give a single cell that fills all the remaining
            // height under the filter tabs.
            ListViewGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
            };

            ListViewGrid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = new GridLength(1, GridUnitType.Star),
            });

            ListViewGrid.RowDefinitions.Add(new RowDefinition
            {
                Height = GridLength.Star,
            });

            HintLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center
            };

            HintLayout.Children.Add(HintImage);
            HintLayout.Children.Add(HintLabel);

            HintLayout.SetBinding(VisualElement.IsVisibleProperty, "isHintLayout");

            FilterLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
            };

            FilterLayout.SetBinding(VisualElement.IsVisibleProperty, "isFilterLayout");

            // The backdrop is added before the sort list, so in this vertical stack it fills the
            // space above the end-aligned list.
            SortListAndBgLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };

            SortListAndBgLayout.SetBinding(VisualElement.IsVisibleProperty, "isSequenceBgLayout");
            SortListAndBgLayout.Children.Add(SequenceTransparentBg);
            SortListAndBgLayout.Children.Add(SortList);

            WholeLayout.Children.Add(_FilterControl);
            // CreateLine returns a new divider on each call, so this line belongs to WholeLayout
            // alone.
            WholeLayout.Children.Add(CreateLine());

            // The four option lists are stacked above the custom price row, and the backdrop comes
            // last. The visibility flags decide which of them show.
            FilterLayout.Children.Add(Residential);
            FilterLayout.Children.Add(HouseType);
            FilterLayout.Children.Add(TotalPrice);
            FilterLayout.Children.Add(Area);
            FilterLayout.Children.Add(CustomePriceLayout);
            FilterLayout.Children.Add(TransparentBg);

            // All children share cell (0, 0), and later children are drawn above earlier ones. The
            // hint is at the bottom, then the two lists, then the filter panel over the lists.
            // Next come the floating images, then their tap boxes over those images, and finally
            // the sort sheet over everything.
            ListViewGrid.Children.Add(HintLayout, 0, 0);
            ListViewGrid.Children.Add(SecondList, 0, 0);
            ListViewGrid.Children.Add(RentList, 0, 0);
            ListViewGrid.Children.Add(FilterLayout, 0, 0);
            ListViewGrid.Children.Add(Topper, 0, 0);
            ListViewGrid.Children.Add(Sequence, 0, 0);
            ListViewGrid.Children.Add(TopperBoxView, 0, 0);
            ListViewGrid.Children.Add(SequenceBoxView, 0, 0);
            ListViewGrid.Children.Add(SortListAndBgLayout, 0, 0);

            WholeLayout.Children.Add(ListViewGrid);

        }

        /// <summary>
        /// While the page is on screen, each "AddFllowUp" message carrying a string reloads the
        /// first page of the active list through GetPageList.
        /// </summary>
        protected override void OnAppearing()
        {
            MessagingCenter.Subscribe<string>(this, "AddFllowUp", (action) =>
            {
                GetPageList(action);
            });
        }

        /// <summary>
        /// Unsubscribing here pairs with the subscription in OnAppearing. Without it, the page
        /// would keep reloading after it left the screen, and each return would stack another
        /// subscription.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<string>(this, "AddFllowUp");
        }

        /// <summary>
        /// The text argument is not used. isSecondList chooses the second-hand reload, otherwise
        /// the rental reload, both with the (1, 0) first-page arguments.
        /// </summary>
        public void GetPageList(string text)
        {
            if (ViewModel.isSecondList)
            {
                var x = new object();
                ViewModel.GetSecondHouse(1, 0);
            }
            else
            {
                var x = new object();
                ViewModel.GetRentalHouse(1, 0);
            }
        }


        /// <summary>
        /// Returns a new 0.5-high grey full-width divider on each call. A view can have only one
        /// parent, so every place that needs a divider needs its own instance.
        /// </summary>
        public static BoxView CreateLine()
        {
            var Line = new BoxView();
            Line.Margin = new Thickness(0, 0, 0, 0);
            Line.HeightRequest = 0.5;
            Line.BackgroundColor = Color.FromHex("#eeeeee");
            Line.HorizontalOptions = LayoutOptions.FillAndExpand;
            return Line;
        }
    }
}
