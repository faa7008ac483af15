/*
 * Builds a customer list screen with its own orange header, in which two labels switch between a
 * purchase list and a rent list. Below the header sit a search row, a filter bar with dropdown
 * lists, two paged lists, floating scroll-to-top and sort buttons, and a sort panel. The
 * constructor calls InitCtrls, which creates every control and binds it by property name to
 * MeCustomersPageModel. It then calls SetLayouts, which stacks those controls into WholeLayout.
 * Visibility flags, list contents, the sort choice and the active list are all kept in the view
 * model. The code-behind handlers derive page indexes from the item counts, clean up typed prices
 * and call GetPurchase or GetRent with a mode and a page index.
 */
using FreshMvvm;
using System;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.Services;
using FenviVex.PageModels.HomePageMe;

namespace FenviVex.Pages.HomePageMe
{
    public class MeCustomersPage :BaseContentPage
    {
        /// <summary>
        /// Each field backs the public property of matching name below; the properties exist so
        /// other code can read a control after InitCtrls or SetLayouts has created it.
        /// </summary>
        private Grid navigation;
        private Image navigationBg;
        private Image backImage;
        private Image addImage;
        private Label purchaseLabel;
        private Label rentLabel;
        private Grid toggleGrid;
        private Image leftImage;
        private Image rightImage;
        private EntryExt topSearchBar;
        /// <summary>
        /// lfetImage backs lfetImgV and _rightImage backs rightImgV, the images on either side of
        /// the search row; they are separate from leftImage and rightImage, which back the two
        /// halves of the header toggle.
        /// </summary>
        private Image lfetImage;
        private Image _rightImage;
        private Image serechImgV;
        private StackLayout searchBarStackL;
        private StackLayout radioSearchStakLay;
        private StackLayout navBarStackL;
        private FilterControl filterControl;
        private Grid screenGrid;
        private ListView circulation;
        private ListView residential;
        private ListView totalPrice;
        private StackLayout totalPriceLayout;
        private ListView area;
        private StackLayout filterLayout;
        private Label customeLabel;
        private Label confirm;
        private StackLayout customePriceLayout;
        private Grid custome;
        private Entry lowPrice;
        private Entry highPrice;
        private Label unit;
        private StackLayout priceBtn;
        private BoxView transparentBg;
        private ListView purchaseList;
        private ListView rentList;
        private Image topper;
        private Image sequence;
        private BoxView topperBoxView;
        private BoxView sequenceBoxView;
        private ListView sortList;
        private BoxView sequenceTransparentBg;
        private StackLayout sortListAndBgLayout;
        private Image hintImage;
        private Label hintLabel;
        private StackLayout hintLayout;
        private StackLayout wholeLayout;
        private Grid wholeGrid;
        private Grid listViewGrid;
       
        /// <summary>
        /// Every control property below skips assignment and notification when the same instance is
        /// set again.
        /// </summary>
        public Grid _Navigation
        {
            get { return navigation; }
            set
            {
                if (object.Equals(navigation, value))
                    return;
                navigation = value;
                // The name passed is a string literal, so if the property is renamed this literal
                // has to be changed with it or listeners hear the old name; the same applies to
                // every property below.
                OnPropertyChanged("_Navigation");
            }
        }
        public Image NavigationBg
        {
            get { return navigationBg; }
            set
            {
                if (object.Equals(navigationBg, value))
                    return;
                navigationBg = value;
                OnPropertyChanged("NavigationBg");
            }
        }
       
        /// <summary>
        /// Assigned in InitCtrls from a local label and placed in the left cell of ToggleGrid by
        /// SetLayouts.
        /// </summary>
        public Label PurchaseLabel
        {
            get { return purchaseLabel; }
            set
            {
                if (object.Equals(purchaseLabel, value))
                    return;
                purchaseLabel = value;
                OnPropertyChanged("PurchaseLabel");
            }
        }
        /// <summary>
        /// Placed in the right cell of ToggleGrid, over RightImage.
        /// </summary>
        public Label RentLabel
        {
            get { return rentLabel; }
            set
            {
                if (object.Equals(rentLabel, value))
                    return;
                rentLabel = value;
                OnPropertyChanged("RentLabel");
            }
        }
        public Image BackImage
        {
            get { return backImage; }
            set
            {
                if (object.Equals(backImage, value))
                    return;
                backImage = value;
                OnPropertyChanged("BackImage");
            }
        }
        public Image AddImage
        {
            get { return addImage; }
            set
            {
                if (object.Equals(addImage, value))
                    return;
                addImage = value;
                OnPropertyChanged("AddImage");
            }
        }
        /// <summary>
        /// Left half of the header toggle; its source is bound in InitCtrls, so the image follows
        /// the view model.
        /// </summary>
        public Image LeftImage
        {
            get { return leftImage; }
            set
            {
                if (object.Equals(leftImage, value))
                    return;
                leftImage = value;
                OnPropertyChanged("LeftImage");
            }
        }

        public Image RightImage
        {
            get { return rightImage; }
            set
            {
                if (object.Equals(rightImage, value))
                    return;
                rightImage = value;
                OnPropertyChanged("RightImage");
            }
        }

        /// <summary>
        /// Two-column grid holding NavigationBg, the toggle images and the two labels; it is
        /// centred in the header.
        /// </summary>
        public Grid ToggleGrid
        {
            get { return toggleGrid; }
            set
            {
                if (object.Equals(toggleGrid, value))
                    return;
                toggleGrid = value;
                OnPropertyChanged("ToggleGrid");
            }
        }

        /// <summary>
        /// The search entry, an EntryExt, which is this program's own Entry type; focusing it hands
        /// control to the view model.
        /// </summary>
        public FenviVex.Control.EntryExt TopSearchBar
        {
            get { return topSearchBar; }
            set
            {
                if (object.Equals(topSearchBar, value))
                    return;
                topSearchBar = value;
                OnPropertyChanged("TopSearchBar");
            }
        }
        /// <summary>
        /// The property name keeps the spelling of its field, and the notification string uses the
        /// same spelling.
        /// </summary>
        public Image lfetImgV
        {
            get { return lfetImage; }
            set
            {
                if (object.Equals(lfetImage, value))
                    return;
                lfetImage = value;
                OnPropertyChanged("lfetImgV");
            }
        }
        public Image rightImgV
        {
            get { return _rightImage; }
            set
            {
                if (object.Equals(_rightImage, value))
                    return;
                _rightImage = value;
                OnPropertyChanged("rightImgV");
            }
        }
        /// <summary>
        /// Magnifier image in front of the search entry; tapping it runs TopSearchBarCommand.
        /// </summary>
        public Image _SerechImgV
        {
            get { return serechImgV; }
            set
            {
                if (object.Equals(serechImgV, value))
                    return;
                serechImgV = value;
                OnPropertyChanged("_SerechImgV");
            }
        }
        public StackLayout SearchBarStackL
        {
            get { return searchBarStackL; }
            set
            {
                if (object.Equals(searchBarStackL, value))
                    return;
                searchBarStackL = value;
                OnPropertyChanged("SearchBarStackL");
            }
        }

        public StackLayout RadioSearchStakLay
        {
            get { return radioSearchStakLay; }
            set
            {
                if (object.Equals(radioSearchStakLay, value))
                    return;
                radioSearchStakLay = value;
                OnPropertyChanged("RadioSearchStakLay");
            }
        }
        public StackLayout NavBarStackL
        {
            get { return navBarStackL; }
            set
            {
                if (object.Equals(navBarStackL, value))
                    return;
                navBarStackL = value;
                OnPropertyChanged("NavBarStackL");
            }
        }

        /// <summary>
        /// Filter bar under the search row; its items come from _FilterControlList and taps go to
        /// FilterSelect.
        /// </summary>
        public Control.FilterControl _FilterControl
        {
            get { return filterControl; }
            set
            {
                if (object.Equals(filterControl, value))
                    return;
                filterControl = value;
                OnPropertyChanged("_FilterControl");
            }
        }
        public Grid ScreenGrid
        {
            get { return screenGrid; }
            set
            {
                if (object.Equals(screenGrid, value))
                    return;
                screenGrid = value;
                OnPropertyChanged("ScreenGrid");
            }
        }

        /// <summary>
        /// First of the four dropdown lists stacked in FilterLayout; each is shown by its own flag,
        /// and its height is set by the view model.
        /// </summary>
        public ListView Circulation
        {
            get { return circulation; }
            set
            {
                if (object.Equals(circulation, value))
                    return;
                circulation = value;
                OnPropertyChanged("Circulation");
            }
        }
        public ListView Residential
        {
            get { return residential; }
            set
            {
                if (object.Equals(residential, value))
                    return;
                residential = value;
                OnPropertyChanged("Residential");
            }
        }
        public ListView TotalPrice
        {
            get { return totalPrice; }
            set
            {
                if (object.Equals(totalPrice, value))
                    return;
                totalPrice = value;
                OnPropertyChanged("TotalPrice");
            }
        }

        /// <summary>
        /// Built in SetLayouts as a holder for TotalPrice and the custom price row, which
        /// FilterLayout then takes over.
        /// </summary>
        public StackLayout TotalPriceLayout
        {
            get { return totalPriceLayout; }
            set
            {
                if (object.Equals(totalPriceLayout, value))
                    return;
                totalPriceLayout = value;
                OnPropertyChanged("TotalPriceLayout");
            }
        }
        /// <summary>
        /// Fourth dropdown list, shown by isArea and sized by AreaHeight.
        /// </summary>
        public ListView Area
        {
            get { return area; }
            set
            {
                if (object.Equals(area, value))
                    return;
                area = value;
                OnPropertyChanged("Area");
            }
        }
        /// <summary>
        /// Container for the four dropdowns, the custom price row and the dimmed background, shown
        /// only while isFilterLayout is true.
        /// </summary>
        public StackLayout FilterLayout
        {
            get { return filterLayout; }
            set
            {
                if (object.Equals(filterLayout, value))
                    return;
                filterLayout = value;
                OnPropertyChanged("FilterLayout");
            }
        }
        public Label CustomeLabel
        {
            get { return customeLabel; }
            set
            {
                if (object.Equals(customeLabel, value))
                    return;
                customeLabel = value;
                OnPropertyChanged("CustomeLabel");
            }
        }
        public Label Confirm
        {
            get { return confirm; }
            set
            {
                if (object.Equals(confirm, value))
                    return;
                confirm = value;
                OnPropertyChanged("Confirm");
            }
        }
        /// <summary>
        /// Horizontal row of label, minimum and maximum price entries, unit label and confirm
        /// button, shown by isCustome.
        /// </summary>
        public StackLayout CustomePriceLayout
        {
            get { return customePriceLayout; }
            set
            {
                if (object.Equals(customePriceLayout, value))
                    return;
                customePriceLayout = value;
                OnPropertyChanged("CustomePriceLayout");
            }
        }  
        public Grid Custome
        {
            get { return custome; }
            set
            {
                if (object.Equals(custome, value))
                    return;
                custome = value;
                OnPropertyChanged("Custome");
            }
        }

        /// <summary>
        /// Minimum price entry; its TextChanged handler rewrites what the user types before it
        /// reaches LowPriceText.
        /// </summary>
        public Entry LowPrice
        {
            get { return lowPrice; }
            set
            {
                if (object.Equals(lowPrice, value))
                    return;
                lowPrice = value;
                OnPropertyChanged("LowPrice");
            }
        }
        public Entry HighPrice
        {
            get { return highPrice; }
            set
            {
                if (object.Equals(highPrice, value))
                    return;
                highPrice = value;
                OnPropertyChanged("HighPrice");
            }
        }

        /// <summary>
        /// Unit label after the price entries; its text comes from UnitText.
        /// </summary>
        public Label Unit
        {
            get { return unit; }
            set
            {
                if (object.Equals(unit, value))
                    return;
                unit = value;
                OnPropertyChanged("Unit");
            }
        }
        /// <summary>
        /// Orange block holding the Confirm label; the tap recognizer sits on the block rather than
        /// on the label.
        /// </summary>
        public StackLayout PriceBtn
        {
            get { return priceBtn; }
            set
            {
                if (object.Equals(priceBtn, value))
                    return;
                priceBtn = value;
                OnPropertyChanged("PriceBtn");
            }
        }

        /// <summary>
        /// Half-transparent dark overlay below the dropdowns; it is shown by isTransparentBg and a
        /// tap on it runs TransparentBgCommand.
        /// </summary>
        public BoxView TransparentBg
        {
            get { return transparentBg; }
            set
            {
                if (object.Equals(transparentBg, value))
                    return;
                transparentBg = value;
                OnPropertyChanged("TransparentBg");
            }
        }
        /// <summary>
        /// Buyer list, shown while isPurchaseList is true and paged ten items at a time by
        /// PurchaseList_ItemAppearing.
        /// </summary>
        public ListView PurchaseList
        {
            get { return purchaseList; }
            set
            {
                if (object.Equals(purchaseList, value))
                    return;
                purchaseList = value;
                OnPropertyChanged("PurchaseList");
            }
        }

        /// <summary>
        /// Renter list, with the same cell type and paging as PurchaseList, driven by
        /// RentHandHouseList.
        /// </summary>
        public ListView RentList
        {
            get { return rentList; }
            set
            {
                if (object.Equals(rentList, value))
                    return;
                rentList = value;
                OnPropertyChanged("RentList");
            }
        }
        /// <summary>
        /// Scroll-to-top image; it draws nothing tappable itself, since TopperBoxView above it
        /// takes the tap.
        /// </summary>
        public Image Topper
        {
            get { return topper; }
            set
            {
                if (object.Equals(topper, value))
                    return;
                topper = value;
                OnPropertyChanged("Topper");
            }
        }
        /// <summary>
        /// Sort button image, paired with SequenceBoxView.
        /// </summary>
        public Image Sequence
        {
            get { return sequence; }
            set
            {
                if (object.Equals(sequence, value))
                    return;
                sequence = value;
                OnPropertyChanged("Sequence");
            }
        }
        public BoxView TopperBoxView
        {
            get { return topperBoxView;}
            set
            {
                if (object.Equals(topperBoxView, value))
                    return;
                topperBoxView = value;
                OnPropertyChanged("TopperBoxView");
            }
        }
        public BoxView SequenceBoxView
        {
            get { return sequenceBoxView; }
            set
            {
                if (object.Equals(sequenceBoxView, value))
                    return;
                sequenceBoxView = value;
                OnPropertyChanged("SequenceBoxView");
            }
        }
        /// <summary>
        /// Sort options panel of MoreFilter items; a tap is handled by SortList_ItemTapped.
        /// </summary>
        public ListView SortList
        {
            get { return sortList; }
            set
            {
                if (object.Equals(sortList, value))
                    return;
                sortList = value;
                OnPropertyChanged("SortList");
            }
        }
        public BoxView SequenceTransparentBg
        {
            get { return sequenceTransparentBg; }
            set
            {
                if (object.Equals(sequenceTransparentBg, value))
                    return;
                sequenceTransparentBg = value;
                OnPropertyChanged("SequenceTransparentBg");
            }
        }
        /// <summary>
        /// Holds the dimmed sort background above SortList; its isSequenceBgLayout flag is one of
        /// the three flags cleared when a sort is chosen.
        /// </summary>
        public StackLayout SortListAndBgLayout
        {
            get { return sortListAndBgLayout; }
            set
            {
                if (object.Equals(sortListAndBgLayout, value))
                    return;
                sortListAndBgLayout = value;
                OnPropertyChanged("SortListAndBgLayout");
            }
        }

        public Image HintImage
        {
            get { return hintImage; }
            set
            {
                if (object.Equals(hintImage, value))
                    return;
                hintImage = value;
                OnPropertyChanged("HintImage");
            }
        }
        public Label HintLabel
        {
            get { return hintLabel; }
            set
            {
                if (object.Equals(hintLabel, value))
                    return;
                hintLabel = value;
                OnPropertyChanged("HintLabel");
            }
        }
        /// <summary>
        /// Empty-result hint of image and label, centred in ListViewGrid and shown by isHintLayout.
        /// </summary>
        public StackLayout HintLayout
        {
            get { return hintLayout; }
            set
            {
                if (object.Equals(hintLayout, value))
                    return;
                hintLayout = value;
                OnPropertyChanged("HintLayout");
            }
        }
        /// <summary>
        /// Root layout that the constructor sets as the page content.
        /// </summary>
        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (object.Equals(wholeLayout, value))
                    return;
                wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }
        public Grid WholeGrid
        {
            get { return wholeGrid; }
            set
            {
                if (object.Equals(wholeGrid, value))
                    return;
                wholeGrid = value;
                OnPropertyChanged("WholeGrid");
            }
        }

        /// <summary>
        /// Single-cell grid in which the lists, filter dropdowns, floating buttons and sort panel
        /// are all stacked.
        /// </summary>
        public Grid ListViewGrid
        {
            get { return listViewGrid; }
            set
            {
                if (object.Equals(listViewGrid, value))
                    return;
                listViewGrid = value;
                OnPropertyChanged("ListViewGrid");
            }
        }
        /// <summary>
        /// Returns null when the BindingContext is missing or of another type.
        /// </summary>
        public MeCustomersPageModel ViewModel
        {
            get { return this.BindingContext as MeCustomersPageModel; }
        }
        /// <summary>
        /// Hides the navigation bar so the page draws its own orange header. Controls must be built
        /// before SetLayouts places them, and WholeLayout exists only once SetLayouts has run.
        /// </summary>
        public MeCustomersPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            if (Device.RuntimePlatform == "iOS")
            {
                // A zero padding on iOS lets the self-drawn header start at the very top edge of
                // the page.
                Padding = new Thickness(0, 0, 0, 0);
            }
            this.BackgroundColor = Color.White;
            InitCtrls();
            SetLayouts();
            // WholeLayout is only assigned inside SetLayouts, so this line must stay after that
            // call.
            this.Content = WholeLayout;
        }
        /// <summary>
        /// Creates every control and wires its bindings and events; nothing is placed in a layout
        /// here. Binding paths name properties on MeCustomersPageModel, which is the
        /// BindingContext.
        /// </summary>
        public void InitCtrls()
        {
            // Default styling shows the purchase side as selected: orange text, while the rent
            // label starts white.
            Label purchaseLabel1 =new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "求购",
                FontSize = 16,
                TextColor=Color.FromHex("#ffa509"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // The local is stored through the property so other members can reach the label.
            PurchaseLabel = purchaseLabel1;
            // The bound colour overrides the TextColor set above as soon as the binding context
            // provides a value; the same holds for the rent label.
            PurchaseLabel.SetBinding(Label.TextColorProperty, "PurchaseLabelColor");
            PurchaseLabel.SetBinding(View.BackgroundColorProperty, "PurchaseBgLabelColor");
            // A gesture recognizer takes the binding context of the view it is attached to, so
            // PurchaseCommand is looked up on the view model.
            TapGestureRecognizer purchaseTap = new TapGestureRecognizer();
            purchaseTap.SetBinding(TapGestureRecognizer.CommandProperty, "PurchaseCommand");
            PurchaseLabel.GestureRecognizers.Add(purchaseTap);
            // Starts with white text on a transparent background, the opposite of the purchase
            // label, until the bound colours arrive.
            RentLabel = new Label
            {
                BackgroundColor = Color.Transparent,
                Text = "求租",
                FontSize = 16,

                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            RentLabel.SetBinding(Label.TextColorProperty, "RentalLabelColor");
            RentLabel.SetBinding(View.BackgroundColorProperty, "RentalBgLabelColor");
            TapGestureRecognizer rentTap = new TapGestureRecognizer();
            rentTap.SetBinding(TapGestureRecognizer.CommandProperty, "RentalCommand");
            RentLabel.GestureRecognizers.Add(rentTap);

            // Toggle image sizes add up to the background: 70 wide plus a margin of 1 on each
            // outer side gives 71 per half, 142 in all, which matches NavigationBg; 30 high plus 1
            // above and 1 below gives 32.
            LeftImage = new Image
            {
                HeightRequest = 30,
                WidthRequest = 70,
                Margin=new Thickness(1,1,0,1)
            };
            LeftImage.SetBinding(Image.SourceProperty, "LeftImage");
            // Mirror of LeftImage, with the one-unit margin on the right instead of the left.
            RightImage = new Image
            {           
                HeightRequest = 30,
                WidthRequest = 70,
                Margin = new Thickness(0, 1, 1, 1)
            };
            RightImage.SetBinding(Image.SourceProperty, "RightImage");
            // Aspect.Fill stretches the background to exactly 142 by 32, so its edges line up with
            // the toggle images drawn over it.
            NavigationBg = new Image
            {

                WidthRequest = 142,
                HeightRequest = 32,
                Source = "topBg.png",
                Aspect=Aspect.Fill
            };
            // StartAndExpand pins the back button to the left of the header cell it shares with
            // the toggle and the add button.
            BackImage = new Image
            {
                IsVisible = true,
                WidthRequest = 22,
                HeightRequest = 22,
                Source = "return_new.png",
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(15, 0, 0, 0)
            };
            TapGestureRecognizer backImageTap = new TapGestureRecognizer();
            // GoBack is a command on the view model, so navigating back is decided there and not
            // by the page.
            backImageTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoBack");
            BackImage.GestureRecognizers.Add(backImageTap);
            // EndAndExpand pins the add button to the right end of the same header cell, with 15
            // units of right margin.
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
            TapGestureRecognizer addImageTap = new TapGestureRecognizer();
            addImageTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddCustomersCommand");
            AddImage.GestureRecognizers.Add(addImageTap);
            // WidthRequest 120 is only a starting size; FillAndExpand lets the entry take the free
            // width left in its horizontal row.
            TopSearchBar = new EntryExt
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入客户姓名或电话号码搜索",
                WidthRequest = 120,
                FontSize=12,
                TextColor = Color.FromHex("#afafaf"),
                PlaceholderColor = Color.FromHex("#afafaf"),
            };
            // Focusing the search box hands control to the view model, which decides what the
            // search does.
            TopSearchBar.Focused += TopSearchBar_Focused;
            // Left end piece of the search row; it is 32 high and uses AspectFill, so the picture
            // fills that height and may be cropped.
            lfetImgV = new Image
            {               
                Source = "left.png",              
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            rightImgV = new Image
            {
                Source = "right.png",
                HeightRequest = 32,
                Aspect = Aspect.AspectFill
            };
            // Both this tap and focusing the entry reach the view model, but by different routes:
            // this one through TopSearchBarCommand, the entry through a direct TopSearchBar call.
            _SerechImgV = new Image
            {
                Source = "topSearch",               
                WidthRequest = 20,
                HeightRequest = 22,
                Aspect=Aspect.AspectFit
            };
            TapGestureRecognizer serechImgVTap = new TapGestureRecognizer();
            serechImgVTap.SetBinding(TapGestureRecognizer.CommandProperty, "TopSearchBarCommand");
            _SerechImgV.GestureRecognizers.Add(serechImgVTap);

            // The control is created here and placed under the search row by SetLayouts.
            _FilterControl = new FilterControl();
            _FilterControl.SetBinding(Control.FilterControl.ItemsSourceProperty, "_FilterControlList");
           
            _FilterControl.ItemTapped += _FilterControl_ItemTapped;
            // Dropdown lists do not use pull-to-refresh; VerticalOptions Start keeps each one at
            // the top of FilterLayout instead of stretching over the screen.
            Circulation = UIFactory.BuildListView();
            Circulation.IsPullToRefreshEnabled = false;
            Circulation.VerticalOptions = LayoutOptions.Start;
            Circulation.BackgroundColor = Color.White;
            // The height is bound instead of fixed, so the view model can size the list to its
            // rows.
            Circulation.SetBinding(HeightRequestProperty, "CirculationHeight");
            Circulation.ItemTemplate = new DataTemplate(typeof(CirculationCell));
            Circulation.SetBinding(ListView.ItemsSourceProperty, "CirculationList");
            Circulation.SetBinding(IsVisibleProperty, "isCirculation");
            Circulation.ItemTapped += Circulation_ItemTapped;
            // Set up like Circulation, with its own height, items, visibility flag and tap
            // handler.
            Residential = UIFactory.BuildListView();
            Residential.IsPullToRefreshEnabled = false;
            Residential.VerticalOptions= LayoutOptions.Start;
            Residential.BackgroundColor = Color.White;
            Residential.Margin = new Thickness(0,0,0,0);
            Residential.SetBinding(HeightRequestProperty, "ResidentialHeight");
            Residential.ItemTemplate = new DataTemplate(typeof(ResidentialCell));
            Residential.SetBinding(ListView.ItemsSourceProperty, "ResidentialList");
            Residential.SetBinding(IsVisibleProperty, "isResidential");
            Residential.ItemTapped += Residential_ItemTapped;
            // Set up like the other dropdowns; the custom price row is placed right under it in
            // FilterLayout.
            TotalPrice = UIFactory.BuildListView();
            TotalPrice.IsPullToRefreshEnabled = false;
            TotalPrice.VerticalOptions = LayoutOptions.Start;
            TotalPrice.BackgroundColor = Color.White;
            TotalPrice.SetBinding(HeightRequestProperty, "TotalPriceHeight");
            TotalPrice.ItemTemplate = new DataTemplate(typeof(TotalPriceCell));
            TotalPrice.SetBinding(ListView.ItemsSourceProperty, "TotalPriceList");
            TotalPrice.SetBinding(IsVisibleProperty, "isTotalPrice");
            TotalPrice.ItemTapped += TotalPrice_ItemTapped;
            // NoWrap keeps the label on one line in the narrow price row.
            CustomeLabel = new Label
            {
                Text = "自定义",
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                LineBreakMode=LineBreakMode.NoWrap,
                TextColor = Color.FromHex("#333333")
            };
            // Numeric keyboard plus the TextChanged handler together keep this entry to whole
            // numbers of at most nine digits.
            LowPrice = new Entry
            {
                Keyboard=Keyboard.Numeric,
                FontSize = 12,
                Placeholder = "最低",
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions =   LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin=new Thickness(14,0,20,0)
            };
            // Entry text binds two ways by default, so both what the user types and the handler's
            // cleaned-up value flow into LowPriceText.
            LowPrice.SetBinding(Entry.TextProperty, "LowPriceText");
            LowPrice.TextChanged += LowPrice_TextChanged;
            HighPrice = new Entry
            {
                Keyboard = Keyboard.Numeric,
                FontSize = 12,
                Placeholder = "最高",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                PlaceholderColor = Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Two-way like LowPrice; the handler below rewrites the text before the view model
            // gets the final value.
            HighPrice.SetBinding(Entry.TextProperty, "HighPriceText");
            HighPrice.TextChanged += HighPrice_TextChanged;
            Unit = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "元",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin=new Thickness(15,0,20,0)
            };
            // The text set above is only shown until UnitText supplies a value.
            Unit.SetBinding(Label.TextProperty, "UnitText");
            // White text meant for the orange PriceBtn block it is placed in.
            Confirm = new Label
            {
                Text = "确认",
                TextColor = Color.White,
                FontSize = 12,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // Last dropdown; it sits under the custom price row in FilterLayout's order.
            Area = UIFactory.BuildListView();
            Area.IsPullToRefreshEnabled = false;
            Area.VerticalOptions = LayoutOptions.Start;
            Area.BackgroundColor = Color.White;
            Area.SetBinding(HeightRequestProperty, "AreaHeight");
            Area.ItemTemplate = new DataTemplate(typeof(AreaCell));
            Area.SetBinding(ListView.ItemsSourceProperty, "AreaList");
            Area.SetBinding(IsVisibleProperty, "isArea");
            Area.ItemTapped += Area_ItemTapped;
            PurchaseList = UIFactory.BuildListView();
            // Buyers and renters share one cell type and one item type, BuyList.
            PurchaseList.ItemTemplate = new DataTemplate(typeof(FenviVex.Control.ClientSource.BuyCell));
            // The footer comes from UIFactory; the ItemAppearing handler turns it on and sets its
            // text through IsFooterShow and FooterLabel.
            PurchaseList.Footer = UIFactory.SetFotter();
            PurchaseList.SetBinding(ListView.ItemsSourceProperty, "PurchaseHandHouseList");
            PurchaseList.SetBinding(IsVisibleProperty, "isPurchaseList");
            // The refreshing spinner follows PurchaseIsRefresh, so the view model is what stops it
            // after a reload.
            PurchaseList.SetBinding(ListView.IsRefreshingProperty, "PurchaseIsRefresh");
            // Pull-to-refresh reloads the first page, and ItemAppearing loads the next pages;
            // these two handlers are the only paging entry points for this list.
            PurchaseList.Refreshing += PurchaseList_Refreshing;
            PurchaseList.ItemAppearing += PurchaseList_ItemAppearing;
            RentList = UIFactory.BuildListView();
            // Same cell template as PurchaseList, since both lists hold BuyList items.
            RentList.ItemTemplate = new DataTemplate(typeof(FenviVex.Control.ClientSource.BuyCell));
            RentList.Footer = UIFactory.SetFotter();
            RentList.SetBinding(ListView.ItemsSourceProperty, "RentHandHouseList");
            RentList.SetBinding(IsVisibleProperty, "isRentList");
            RentList.SetBinding(ListView.IsRefreshingProperty, "RentIsRefresh");
            // Refresh and paging for the rent list go through GetRent instead of GetPurchase.
            RentList.Refreshing += RentList_Refreshing;
            RentList.ItemAppearing += RentList_ItemAppearing;
            // Bottom margin 76 places this button above the sort button, whose margin is 20.
            Topper = new Image
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "top.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17 , 76 )
            };
            // The scroll-to-top image and its tap area are both bound to isTopper so they show and
            // hide together.
            Topper.SetBinding(View.IsVisibleProperty, "isTopper");
            // With a bottom margin of 20 and a height of 41, this button's top edge is 61 from the
            // bottom, which leaves a 15-unit gap below the scroll-to-top button at 76.
            Sequence = new Image
            {
                WidthRequest = 41,
                HeightRequest = 41,
                Source = "sort.png",
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17 , 20 )
            }; 
            // Same size, alignment and margins as Topper, so it lies exactly over the image and
            // catches its taps.
            TopperBoxView = new BoxView
            {
                WidthRequest = 41,
                HeightRequest = 41,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 76),
                BackgroundColor = Color.Transparent
            };
            TopperBoxView.SetBinding(View.IsVisibleProperty, "isTopper");
            TapGestureRecognizer topperTap = new TapGestureRecognizer();
            // This tap is handled in code-behind, because scrolling needs the ListView itself and
            // not just a view-model property.
            topperTap.Tapped += Gesture_Tapped;
            TopperBoxView.GestureRecognizers.Add(topperTap);
            // Overlay for the sort image; like Sequence, its visibility is not bound, so the sort
            // button shows whenever ListViewGrid does.
            SequenceBoxView = new BoxView
            {
                WidthRequest = 41,
                HeightRequest = 41,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Margin = new Thickness(0, 0, 17, 20),
                BackgroundColor = Color.Transparent
            };
            TapGestureRecognizer sequenceTap = new TapGestureRecognizer();
            sequenceTap.SetBinding(TapGestureRecognizer.CommandProperty, "SequenceCommand");
            SequenceBoxView.GestureRecognizers.Add(sequenceTap);
            // Dims the screen above the sort panel; it fills the space SortListAndBgLayout has
            // left over above SortList.
            SequenceTransparentBg = new BoxView
            {
                Opacity=0.5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            SequenceTransparentBg.SetBinding(View.IsVisibleProperty, "isSequenceBg");
            TapGestureRecognizer sequenceBgTap = new TapGestureRecognizer();
            // A tap on the dimmed area runs SequenceBgCommand on the view model.
            sequenceBgTap.SetBinding(TapGestureRecognizer.CommandProperty, "SequenceBgCommand");
            SequenceTransparentBg.GestureRecognizers.Add(sequenceBgTap);


            // Fixed height 184 with End alignment keeps the sort options as a panel at the bottom,
            // below the dimmed background.
            SortList = UIFactory.BuildListView();
            SortList.IsPullToRefreshEnabled = false;
            SortList.HeightRequest = 184;
            SortList.BackgroundColor = Color.White;
            SortList.ItemTemplate = new DataTemplate(typeof(SortFilterCell));   
            SortList.VerticalOptions = LayoutOptions.End;           
            SortList.SetBinding(ListView.ItemsSourceProperty, "SortList");
            // SortListVisible is separate from the background flags, and all three are cleared
            // when an option is chosen.
            SortList.SetBinding(IsVisibleProperty, "SortListVisible");
            SortList.ItemTapped += SortList_ItemTapped;           
            // Shown with HintLabel in HintLayout when the view model sets isHintLayout.
            HintImage = new Image
            {
                HeightRequest = 182,
                WidthRequest = 205,
                Source = "clientNull.png",
                Aspect=Aspect.AspectFit
            };
            HintLabel = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment =TextAlignment.Center,
                FontSize = 14,
                Text= "没有找到相关客户信息!",
                TextColor = Color.FromHex("#afafaf"),
                Margin=new Thickness(0,30,0,0)
            };
          
        }
        /// <summary>
        /// Every handler below goes through ViewModel, which is null until a MeCustomersPageModel
        /// is the BindingContext.
        /// </summary>
        private void TopSearchBar_Focused(object sender, FocusEventArgs e)
        {
            ViewModel.TopSearchBar();
        }
        /// <summary>
        /// Choosing a sort closes the sort panel and its dimmed background, marks only the chosen
        /// option as selected, then reloads the first page of whichever list is active.
        /// </summary>
        private void SortList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            MoreFilter moreFilter = e.Item as MoreFilter;
           
            // The three flags that opened the sort panel are cleared before the reload starts, so
            // the panel closes at once.
            ViewModel.SortListVisible = false;
            ViewModel.isSequenceBg = false;
            ViewModel.isSequenceBgLayout = false;
            // The selected option is dereferenced here, before the null check further down, so a
            // tapped item that is not a MoreFilter fails at this point.
            moreFilter.IsSelected = true;
            // Options are matched by Title, so two options sharing a title would both stay
            // selected.
            foreach (var item in ViewModel.SortList.Where(x=>x.Title!=moreFilter.Title))
            {
                item.IsSelected = false;
            }
            if (moreFilter !=null)
            {
                // The chosen key and sort flag are written to customer_input before the reload is
                // started.
                ViewModel.customer_input.ColumnName = moreFilter.Key;
                ViewModel.customer_input.SortFlag = moreFilter.SortFlag;
                // purchase_rent 0 selects the buyer list; any other value selects the renter list.
                if (ViewModel.purchase_rent==0)
                {
                    // Mode 1 with page index 0 reloads from the first page, so the new order
                    // starts at the top.
                    ViewModel.GetPurchase(1,0);
                }
                else
                {
                    ViewModel.GetRent(1, 0);
                }
            }
           
        }
        /// <summary>
        /// Scroll-to-top handler: jumps the visible list to its first item and hides the button.
        /// The tap lands on a transparent BoxView placed over the button image.
        /// </summary>
        private void Gesture_Tapped(object sender, EventArgs e)
        {
            if (ViewModel != null)
            {
                // The list to scroll is chosen by isPurchaseList, the same flag that makes
                // PurchaseList visible.
                if (ViewModel.isPurchaseList)
                {
                    if (ViewModel.PurchaseHandHouseList != null)
                    {
                        // The first item is read by index, so an empty list throws here; only a
                        // null list is guarded against.
                        Models.ClientSource.BuyList TopItem = ViewModel.PurchaseHandHouseList[0];
                        if (TopItem != null)
                        {
                            // ScrollTo finds the row by the item object, so the item must come
                            // from the list bound to this ListView.
                            PurchaseList.ScrollTo(TopItem, ScrollToPosition.Start, true);
                        }
                    }
                }
                else
                {
                    if (ViewModel != null && ViewModel.RentHandHouseList != null)
                    {
                        Models.ClientSource.BuyList TopItem = ViewModel.RentHandHouseList[0];
                        if (TopItem != null)
                        {
                            RentList.ScrollTo(TopItem, ScrollToPosition.Start, true);
                        }
                    }
                }
                // The button hides after the jump; ItemAppearing shows it again once a row past
                // the ninth appears.
                ViewModel.isTopper = false;
            }
        }
        private void PurchaseList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // The footer is turned on for every appearing row, so it stays visible while scrolling
            // after a pull-to-refresh hid it.
            ViewModel.IsFooterShow = true;
            // An item of any other type becomes null here, and IndexOf then returns -1.
            Models.ClientSource.BuyList temp = e.Item as Models.ClientSource.BuyList;
            // IndexOf returns -1 when the item is not in the list, which falls into the else
            // branch and hides the scroll-to-top button.
            var index = ViewModel.PurchaseHandHouseList.IndexOf(temp);
            // Once an item past the ninth row (index 9 or more) appears, the scroll-to-top button
            // is shown; any appearing item at index 0 to 8 hides it again.
            if (index > 8)
            {
                // Only writes the flag when it changes, so repeated appearances past row nine do
                // not raise repeated property changes.
                if (!ViewModel.isTopper)
                {
                    ViewModel.isTopper = true;
                }
            }
            else
            {
                ViewModel.isTopper = false;
            }
            // The last loaded item becoming visible is the trigger for loading the next page; the
            // match is by CustomerID, not by reference.
            if (temp.CustomerID == ViewModel.PurchaseHandHouseList.LastOrDefault().CustomerID)
            {
                // Pages hold 10 items, so a count that is a multiple of 10 means the last page may
                // have been full and more may exist; any other count means the final page came
                // back short.
                if (ViewModel.PurchaseHandHouseList.Count > 0 && ViewModel.PurchaseHandHouseList.Count % 10 == 0)
                {
                    // The next page index is the number of full pages already loaded: 30 items
                    // gives index 3. Mode 2 of GetPurchase is used here and mode 1 with index 0
                    // for a fresh load, so mode 2 appears to append rather than reload.
                    int PageIndex = ViewModel.PurchaseHandHouseList.Count / 10;

                    ViewModel.GetPurchase(2, PageIndex);
                }
                else
                {
                    // A short final page sets the footer to the end-of-list text and does not
                    // request another page.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }

        }
        private void RentList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Footer handling is the same as for the purchase list.
            ViewModel.IsFooterShow = true;
            // The item is cast to BuyList because the rent list uses the same item type as the
            // purchase list.
            Models.ClientSource.BuyList temp = e.Item as Models.ClientSource.BuyList;
            // Same paging and scroll-to-top rules as the purchase list, applied to the rent list.
            var index = ViewModel.RentHandHouseList.IndexOf(temp);
            // Index 9 or higher shows the scroll-to-top button; lower indexes hide it.
            if (index > 8)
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
            // Compared by CustomerID against the last item loaded in RentHandHouseList.
            if (temp.CustomerID == ViewModel.RentHandHouseList.LastOrDefault().CustomerID)
            {
                // A multiple of 10 means another page may exist: 20 items requests page index 2.
                if (ViewModel.RentHandHouseList.Count > 0 && ViewModel.RentHandHouseList.Count % 10 == 0)
                {
                    int PageIndex = ViewModel.RentHandHouseList.Count / 10;

                    // Mode 2 with the number of full pages as the index, matching the purchase
                    // list's paging.
                    ViewModel.GetRent(2, PageIndex);
                }
                else
                {
                    // A count that is not a multiple of 10 marks the end; the footer keeps the
                    // end-of-list text.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }

        }
        private void PurchaseList_Refreshing(object sender, EventArgs e)
        {
            // The footer is hidden during a pull-to-refresh and shown again by the next
            // ItemAppearing.
            ViewModel.IsFooterShow = false;
            // Mode 1 with page index 0 reloads the first page under the current filters and sort.
            ViewModel.GetPurchase( 1, 0);
        }
        private void RentList_Refreshing(object sender, EventArgs e)
        {
            ViewModel.IsFooterShow = false;
            // Same first-page reload as the purchase list, through GetRent.
            ViewModel.GetRent(1, 0);
        }
        private void LowPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            // str holds the digits left after any dots are removed.
            string str = "";
            // Empty or blank text is left alone, so the user can clear the field and the empty
            // value reaches LowPriceText.
            if (e.NewTextValue != null && e.NewTextValue.Trim() != "")
            {
                // Dots are stripped, so a typed decimal like "12.5" becomes "125"; only whole
                // numbers are kept in the field.
                if (e.NewTextValue.Contains("."))
                {
                    str = e.NewTextValue.Replace(".", "");
                    // Input made only of dots clears the field rather than reaching int.TryParse with
                    // nothing to parse.
                    if (str.Trim() == "")
                    {
                        LowPrice.Text = "";
                        return;
                    }
                }
                else
                {
                    // Without a dot the text is checked as typed.
                    str = e.NewTextValue;
                }

                // Nine digits at most keeps the value inside int range (999,999,999 is below
                // int.MaxValue), so int.TryParse does not overflow.
                if (str.Length <= 9)
                {
                    // Writing the parsed value back drops leading zeros ("007" becomes "7") and
                    // raises TextChanged again, which then finds the text already normalised.
                    // Text that does not parse as a number reverts to the previous value.
                    LowPrice.Text = int.TryParse(str, out int lowValue) ? lowValue.ToString() : (e.OldTextValue ?? "");
                }
                else if (str.Length > 9)
                {
                    // The last character is dropped from the original text, not from str:
                    // "12345678.90" gives str "1234567890", ten digits, so the text becomes
                    // "12345678.9"; that change fires this handler again with str "123456789",
                    // which passes.
                    LowPrice.Text = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
                    // DisplayAlert is not awaited, so the handler returns while the alert is on
                    // screen.
                    DisplayAlert("", "价格不能大于9位!", "确定");
                }
            }
        }
        private void HighPrice_TextChanged(object sender, TextChangedEventArgs e)
        {
            // str holds the digits left after any dots are removed.
            string str = "";
            // Same rules as the minimum price field: dots stripped, leading zeros dropped, at most
            // nine digits.
            if(e.NewTextValue !=null && e.NewTextValue.Trim()!="")
            {
                if (e.NewTextValue.Contains("."))
                {
                    str = e.NewTextValue.Replace(".", "");
                    if (str.Trim() == "")
                    {
                        // Text made only of dots clears the field, as in the minimum field.
                        HighPrice.Text = "";
                        return;
                    }
                }
                else
                {
                    str = e.NewTextValue;
                }

                if (str.Length <= 9)
                {
                    // "0050" becomes "50"; text that does not parse reverts to the old value or to
                    // empty.
                    HighPrice.Text = int.TryParse(str, out int highValue) ? highValue.ToString() : (e.OldTextValue ?? "");
                }
                else if (str.Length > 9)
                {
                    // As in LowPrice, the final character of the original text is dropped and the
                    // handler runs again on the shorter text.
                    HighPrice.Text = e.NewTextValue.Substring(0, e.NewTextValue.Length - 1);
                    DisplayAlert("", "价格不能大于9位!", "确定");
                }
            }            
        }
       /// <summary>
       /// Filter taps are forwarded to the view model; a tap on an item that is not a
       /// PivotItemModel passes null.
       /// </summary>
       private void _FilterControl_ItemTapped(object sender, ItemTappedEventArgs e)
       {
            PivotItemModel temp = e.Item as PivotItemModel;           
            ViewModel.FilterSelect(temp);
       }
        private void Circulation_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Each of the four dropdown handlers passes the tapped row, cast to its row type or
            // null, to the matching Screening method on the view model.
            PageModels.HomePageMe.CirculationListValue temp = e.Item as PageModels.HomePageMe.CirculationListValue;
            ViewModel.CirculationScreening(temp);
        }
        private void Residential_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PageModels.HomePageMe.ResidentialListValue temp = e.Item as PageModels.HomePageMe.ResidentialListValue;
            // Residential rows go to ResidentialScreening.
            ViewModel.ResidentialScreening(temp);
        }
        private void TotalPrice_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PageModels.HomePageMe.TotalPriceListValue temp = e.Item as PageModels.HomePageMe.TotalPriceListValue;
            // Total price rows go to TotalPriceScreening; the custom range goes through
            // CustomePriceCommand instead.
            ViewModel.TotalPriceScreening(temp);
        }
        private void Area_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            PageModels.HomePageMe.AreaListValue temp = e.Item as PageModels.HomePageMe.AreaListValue;
            // Area rows go to AreaScreening.
            ViewModel.AreaScreening(temp);
        }  
        /// <summary>
        /// Places the controls made by InitCtrls into WholeLayout from top to bottom: header,
        /// search row, filter bar, divider, then the stacked list area, which takes the remaining
        /// height.
        /// </summary>
        public void SetLayouts()
        {
            // Built with one star column and one auto row.
            WholeGrid = new Grid {
                ColumnSpacing = 0,
                RowSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Spacing 0 lets the header, search row, filter bar and list area sit edge to edge.
            WholeLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.White,
                Spacing=0
            };
            // Both columns are Auto, so the grid takes its size from the 71-wide toggle halves and
            // stays centred in the header.
            ToggleGrid = new Grid
            {         
                ColumnSpacing=0,
                HorizontalOptions=LayoutOptions.Center,
                VerticalOptions=LayoutOptions.Center,
                ColumnDefinitions=
                {
                    new ColumnDefinition { Width=GridLength.Auto},
                    new ColumnDefinition { Width=GridLength.Auto}
                }
            };        
           // The background image spans both columns; the two half images and the two labels are
           // then stacked over it in the same cells, so the labels draw on top of the images.
           ToggleGrid.Children.Add(NavigationBg, 0, 2, 0, 1);
           ToggleGrid.Children.Add(LeftImage,0,0);
           ToggleGrid.Children.Add(RightImage,1,0);
           ToggleGrid.Children.Add(PurchaseLabel, 0, 0);
           ToggleGrid.Children.Add(RentLabel, 1, 0);      
            // CreateNavigation comes from the base page; its grid is tinted with the same orange
            // as the purchase label's default text.
            _Navigation = CreateNavigation();
            _Navigation.BackgroundColor = Color.FromHex("#ffa509");
            // On iOS the navigation grid's row 1 is used and elsewhere row 0, so the bar's content
            // sits in the row below what CreateNavigation sets aside for the status bar on iOS.
            if (Device.RuntimePlatform == "iOS")
            {
                // Back button, toggle and add button share one cell; their Start, Center and End
                // horizontal options spread them across it.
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
            // The header is the first child of WholeLayout, so it sits at the top.
            WholeLayout.Children.Add(_Navigation);

            // Magnifier first, then the entry, which expands to fill the rest of the row.
            StackLayout _SearchBarStackL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing=10,
                Padding =new Thickness(10,5,10,5),
                Children = { _SerechImgV, TopSearchBar },
                BackgroundColor = Color.White,
                HeightRequest = 30
            };
           // On iOS the search bar spacing comes from UIFactory.SetOppositeValue, and the smallest
           // listed screen size gets narrower side padding to fit the row.
           if(Device.RuntimePlatform== "iOS")
            {
                _SearchBarStackL.Spacing = UIFactory.SetOppositeValue(10);
                // The device size comes from IDeviceTypServer through the FreshMvvm container; the
                // string must match exactly for the narrow padding to apply.
                IDeviceTypServer deviceType = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string currentSize = deviceType.GetDeviceTypeStrFunc();
                if (currentSize == "IPHONE_SIZE_4.0")
                {
                    _SearchBarStackL.Padding = new Thickness(2, 5, 2, 5);
                }
            }
            // The search row is framed by the two end images, with no spacing between them.
            StackLayout _RadioSearchStakLay = new StackLayout
            {           
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Children = {
                    lfetImgV,
                    _SearchBarStackL,
                    rightImgV},
                HeightRequest = 30
            };
            // Grey strip with 15 units of side padding and 10 above and below around the framed
            // search row.
            StackLayout navBarStakLay = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(15, 10, 15, 10),
                Children = { _RadioSearchStakLay },
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 33
            };
            WholeLayout.Children.Add(navBarStakLay);
            // A 55-high grey row, shown only while isCustome is true.
            StackLayout customePriceLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,          
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 55
            };
            CustomePriceLayout = customePriceLayout;
            CustomePriceLayout.SetBinding(View.IsVisibleProperty, "isCustome");
            Grid custome = new Grid
            {
                BackgroundColor = Color.FromHex("#eeeeee"),
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                RowDefinitions = {
                  new RowDefinition {Height=55 }
                },
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition {Width=GridLength.Auto },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            Custome = custome;
            // Children are added in display order: label, minimum, maximum, unit, then the confirm
            // block.
            CustomePriceLayout.Children.Add(CustomeLabel);
            CustomePriceLayout.Children.Add(LowPrice);
            CustomePriceLayout.Children.Add(HighPrice);
            CustomePriceLayout.Children.Add(Unit);
            // The block is 32 high and centred in the 55-high row; FillAndExpand lets it take the
            // width left after the other controls.
            StackLayout priceBtn = new StackLayout
            {
                HeightRequest = 32,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#ffa509")
            };
            PriceBtn = priceBtn;
            PriceBtn.Children.Add(Confirm);
            TapGestureRecognizer priceBtnTap = new TapGestureRecognizer();
            // A tap anywhere on the orange block runs CustomePriceCommand, not only a tap on the
            // Confirm text.
            priceBtnTap.SetBinding(TapGestureRecognizer.CommandProperty, "CustomePriceCommand");
            PriceBtn.GestureRecognizers.Add(priceBtnTap);
            CustomePriceLayout.Children.Add(PriceBtn);
            // This layout receives TotalPrice and CustomePriceLayout, but both are added to
            // FilterLayout later as well; a view has only one parent, so FilterLayout ends up
            // holding them.
            StackLayout totalPriceLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0
            };
            TotalPriceLayout = totalPriceLayout;
            TotalPriceLayout.Children.Add(TotalPrice);
            TotalPriceLayout.Children.Add(CustomePriceLayout);
            // Same half-opacity dark fill as the sort background, with its own visibility flag and
            // command.
            BoxView _transparentBg = new BoxView {
                Opacity=0.5,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = UIFactory.COLOR_BLACK_FONTSIZE,
            };
            TransparentBg = _transparentBg;
            TransparentBg.SetBinding(View.IsVisibleProperty, "isTransparentBg");
            TapGestureRecognizer _transparentBgTap = new TapGestureRecognizer();
            _transparentBgTap.SetBinding(TapGestureRecognizer.CommandProperty, "TransparentBgCommand");
            TransparentBg.GestureRecognizers.Add(_transparentBgTap);
            // One star row and one star column give a single cell that fills all the space under
            // the filter bar.
            ListViewGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnSpacing = 0,
                Padding = new Thickness (0,0,0,0)                
            };
            ListViewGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            ListViewGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star});
            // Centred both ways in the list area, under the lists in drawing order.
            StackLayout hintLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.Center,
                Children = {
                    HintImage,
                    HintLabel
                }
            };
            HintLayout = hintLayout;
            HintLayout.SetBinding(View.IsVisibleProperty, "isHintLayout");
            // Spacing 0 keeps each dropdown flush against the overlay below it.
            StackLayout filterLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0
            };
            FilterLayout = filterLayout;
            FilterLayout.SetBinding(View.IsVisibleProperty, "isFilterLayout");
            // The dimmed background expands to fill the space above the fixed-height sort list.
            StackLayout sortListAndBgLayout = new StackLayout
            {
                Spacing=0,
                Padding=new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            SortListAndBgLayout = sortListAndBgLayout;
            SortListAndBgLayout.SetBinding(View.IsVisibleProperty, "isSequenceBgLayout");
            // Background first, then the list, so the options sit at the bottom of the panel.
            SortListAndBgLayout.Children.Add(SequenceTransparentBg);
            SortListAndBgLayout.Children.Add(SortList);
                // Filter bar and a hairline divider sit between the search row and the list area.
                WholeLayout.Children.Add(_FilterControl);
                WholeLayout.Children.Add(CreateLine());
                // Only one dropdown is normally visible through its flag; TransparentBg, added
                // last, fills the space under it.
                FilterLayout.Children.Add(Circulation);
            FilterLayout.Children.Add(Residential);
            FilterLayout.Children.Add(TotalPrice);
            FilterLayout.Children.Add(Area);
            FilterLayout.Children.Add(CustomePriceLayout);
            FilterLayout.Children.Add(TransparentBg);
            // All these views share the single cell of ListViewGrid; later children draw on top,
            // so the filter dropdowns cover the lists and the sort panel covers everything.
            // Changing this order changes which view catches taps.
            ListViewGrid.Children.Add(HintLayout, 0, 0);
            ListViewGrid.Children.Add(PurchaseList, 0, 0);
            ListViewGrid.Children.Add(RentList, 0, 0);
            ListViewGrid.Children.Add(FilterLayout, 0, 0);
            // Each floating button is an image with a transparent BoxView above it of the same
            // size and margins; the BoxView is what carries the tap.
            ListViewGrid.Children.Add(Topper, 0, 0);
            ListViewGrid.Children.Add(Sequence, 0, 0);
            ListViewGrid.Children.Add(TopperBoxView, 0, 0);
            ListViewGrid.Children.Add(SequenceBoxView, 0, 0);
            ListViewGrid.Children.Add(SortListAndBgLayout, 0, 0);
            // Added last, so the list area takes the height left after the header, search row,
            // filter bar and divider.
            WholeLayout.Children.Add(ListViewGrid);
        }
        /// <summary>
        /// A half-unit-high full-width divider in the same grey as the search row background.
        /// </summary>
        public static BoxView CreateLine()
        {
            // A height of 0.5 gives a hairline on screens with more than one pixel per unit.
            BoxView _line = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // A new divider is returned on each call, since a view can have only one parent.
            return _line;
        }
        /// <summary>
        /// The subscription lives only while the page is visible, so an "AddFllowUp" message sent
        /// while it is hidden does not reload the list.
        /// </summary>
        protected override void OnAppearing()
        {
            // The message name must match the sender's spelling exactly, including "Fllow".
            MessagingCenter.Subscribe<string>(this, "AddFllowUp", GetPageList);
        }
        protected override void OnDisappearing()
        {
            // Removes the subscription by the same sender type and message name used in
            // OnAppearing.
            MessagingCenter.Unsubscribe<string>(this, "AddFllowUp");
        }
        /// <summary>
        /// Reloads the first page of the list currently shown; the message text is not used.
        /// </summary>
        public void GetPageList(string text)
        {
            // The list is picked by isPurchaseList here, while the sort handler picks it by
            // purchase_rent; the view model keeps both values.
            if (ViewModel.isPurchaseList)
            {
                // Mode 1 with page index 0, the same first-page reload that pull-to-refresh uses.
                ViewModel.GetPurchase(1, 0);
            }
            else
            {
                ViewModel.GetRent(1, 0);
            }         
        }
    }
}
