/*
 * Builds a bordered card for a Xamarin.Forms cell that shows a progress entry. The card holds a
 * status title, a separator line, a row with a fixed caption, bound content text and a LabelBorder
 * badge, a tappable detail link with an underline, and a time label. The constructor must run
 * three steps in order: InitCtrls creates the controls, SetCtrlBindings binds them to properties
 * of the cell's BindingContext, and SetGrid lays them out and wraps them, after which the
 * outermost wrapper becomes View. The controls live in private fields, and each is exposed through
 * a property that raises change notification only when a different instance is assigned.
 */
using System;
using FenviVex.Models;
using Xamarin.Forms;
namespace FenviVex.Control
{
    public class ProgressReportCell:ViewCell
    {
        #region Data
        /// <summary>
        /// Each control field is assigned by InitCtrls, except the grid and the two ContentView
        /// wrappers, which SetGrid assigns.
        /// </summary>
        private StackLayout mainStackLay;
        private StackLayout houseTpyeStacLay;
        private StackLayout houseTypeLabelView;
        private StackLayout doMoreDetailStackL;
        private ContentView bordContV;
        private ContentView rootContV;
        private Label houseStateLab;
        private Label nameLab;
        private Label houseNameLab;
        private LabelBorder houseTypeBtn;
        private Label doMoreDetailLab;
        private Label doMoreLine;
        private Label timeLab;
        private Label titleLineLab;
		private Grid mainGrid;
        #endregion

        #region Bindable Properties
        public StackLayout MainStackLay
        {
            get { return mainStackLay; }
            set
            {
                // object.Equals returns early for the same instance or for null replacing null, so
                // no notification is raised when nothing changes. Every property below follows
                // this same pattern.
                if (object.Equals(mainStackLay, value))
                    return;
                
                mainStackLay = value;
                OnPropertyChanged ("MainStackLay");
            }
        }
        public StackLayout HouseTpyeStacLay
        {
            get { return houseTpyeStacLay; }
            set
            {
                if (object.Equals(houseTpyeStacLay, value))
                    return;
                
                houseTpyeStacLay = value;
                OnPropertyChanged ("HouseTpyeStacLay");
            }
        }
        public StackLayout HouseTypeLabelView
        {
            get { return houseTypeLabelView; }
            set
            {
                if (object.Equals(houseTypeLabelView, value))
                    return;
                
                houseTypeLabelView = value;
                OnPropertyChanged ("HouseTypeLabelView");
            }
        }
        public StackLayout DoMoreDetailStackL
        {
            get { return doMoreDetailStackL; }
            set
            {
                if (object.Equals(doMoreDetailStackL, value))
                    return;
                
                doMoreDetailStackL = value;
                OnPropertyChanged ("DoMoreDetailStackL");
            }
        }
        /// <summary>
        /// Unlike the other properties this one is private, and only SetGrid assigns it.
        /// </summary>
        private ContentView BordContV
        {
            get { return bordContV; }
            set
            {
                if (object.Equals(bordContV, value))
                    return;
                
                bordContV = value;
                OnPropertyChanged ("BordContV");
            }
        }
        private ContentView RootContV
        {
            get { return rootContV; }
            set
            {
                if (object.Equals(rootContV, value))
                    return;
                
                rootContV = value;
                OnPropertyChanged ("RootContV");
            }
        }
        public Label HouseStateLab
        {
            get { return houseStateLab; }
            set
            {
                if (object.Equals(houseStateLab, value))
                    return;
                
                houseStateLab = value;
                OnPropertyChanged ("HouseStateLab");
            }
        }
        public Label NameLab
        {
            get { return nameLab; }
            set
            {
                if (object.Equals(nameLab, value))
                    return;
                
                nameLab = value;
                OnPropertyChanged ("NameLab");
            }
        }
        public Label HouseNameLab
        {
            get { return houseNameLab; }
            set
            {
                if (object.Equals(houseNameLab, value))
                    return;
                
                houseNameLab = value;
                OnPropertyChanged ("HouseNameLab");
            }
        }
        public LabelBorder HouseTypeBtn
        {
            get { return houseTypeBtn; }
            set
            {
                if (object.Equals(houseTypeBtn, value))
                    return;
                
                houseTypeBtn = value;
                OnPropertyChanged ("HouseTypeBtn");
            }
        }
        public Label DoMoreDetailLab
        {
            get { return doMoreDetailLab; }
            set
            {
                if (object.Equals(doMoreDetailLab, value))
                    return;
                
                doMoreDetailLab = value;
                OnPropertyChanged ("DoMoreDetailLab");
            }
        }
        public Label DoMoreLine
        {
            get { return doMoreLine; }
            set
            {
                if (object.Equals(doMoreLine, value))
                    return;
                
                doMoreLine = value;
                OnPropertyChanged ("DoMoreLine");
            }
        }
        public Label TimeLab
        {
            get { return timeLab; }
            set
            {
                if (object.Equals(timeLab, value))
                    return;
                
                timeLab = value;
                OnPropertyChanged ("TimeLab");
            }
        }
        public Label TitleLineLab
        {
            get { return titleLineLab; }
            set
            {
                if (object.Equals(titleLineLab, value))
                    return;
                
                titleLineLab = value;
                OnPropertyChanged ("TitleLineLab");
            }
		}
		/// <summary>
		/// This property name is lowercase, and the notification string "grid" matches it exactly.
		/// </summary>
		public Grid grid
		{
			get { return mainGrid; }
			set
			{
				if (object.Equals(mainGrid, value))
					return;
				
				mainGrid = value;
				OnPropertyChanged ("grid");
			}
		}
        #endregion

		/// <summary>
		/// InitCtrls has to run first because SetCtrlBindings and SetGrid both dereference the
		/// controls it creates. SetGrid has to run before View is set, since RootContV stays null
		/// until SetGrid builds it.
		/// </summary>
		public ProgressReportCell()
		{
			
			InitCtrls();

			SetCtrlBindings();
			SetGrid ();
			this.View = RootContV;
		} 
		/// <summary>
		/// Calling this again after construction creates new control instances. They stay unbound
		/// and outside the grid unless SetCtrlBindings and SetGrid are run again as well.
		/// </summary>
		public void InitCtrls(){
			#region Init Ctrl
			HouseStateLab = new Label {
				Margin = new Thickness(10, 10, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = Color.Black,
				FontSize = 14,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			};
			// A label one unit high with a grey background and no text draws as a horizontal
			// separator across the card.
			TitleLineLab = new Label{HeightRequest = 1,BackgroundColor = Color.FromHex("#cfcfcf"),HorizontalOptions = LayoutOptions.FillAndExpand,};
			NameLab = new Label {
				HorizontalOptions = LayoutOptions.Start,
				TextColor = Color.FromHex("#afafaf"),
				FontSize = 14,
				Text = "项目名称:",
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			}; 
			HouseNameLab = new Label {
				HorizontalOptions = LayoutOptions.Start,
				TextColor = Color.FromHex("#afafaf"),
				FontSize=14,
				HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
				VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
			}; 
			HouseTypeBtn = new LabelBorder();
			DoMoreDetailLab = new Label { HorizontalOptions = LayoutOptions.StartAndExpand, TextColor = Color.FromHex("#ffa509"), HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center, Text = "点击查看详情", FontSize=12 };
			// Both the command and its parameter are bound to the BindingContext. A tap therefore
			// runs that item's DoDetailLabCommand with the item's internalUrl as the parameter. If
			// the context has no such properties, the bindings resolve to nothing and the tap does
			// nothing.
			var detailTap = new TapGestureRecognizer ();
			detailTap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("DoDetailLabCommand"));
			detailTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("internalUrl"));
			DoMoreDetailLab.GestureRecognizers.Add (detailTap);
			// This label repeats the link's text and font size but uses a fully transparent text
			// colour, so only its one-unit orange background shows. The result is an underline
			// sized to about the same width as the link text.
			DoMoreLine = new Label { Text = "点击查看详情", FontSize = 12, TextColor = Color.FromRgba (0, 0, 0, 0), HeightRequest = 1, BackgroundColor = Color.FromHex("#ffa509"), HorizontalOptions = LayoutOptions.StartAndExpand };
			// Spacing of 1 places the underline one unit below the link, and the left margin of 10
			// lines both up with the other rows.
			DoMoreDetailStackL = new StackLayout
			{
				BackgroundColor = Color.White,
				Margin = new Thickness (10, 0, 0, 0),
				Children ={ DoMoreDetailLab, DoMoreLine },
				Spacing = 1,
			};
			// Its bottom margin of 10 gives the space at the bottom of the card, because the time
			// label sits in the last grid row.
			TimeLab = new Label { Margin = new Thickness (10, 0, 0, 10), HorizontalOptions = LayoutOptions.StartAndExpand, TextColor = Color.FromHex("#ffa509"), HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start, VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,FontSize=12 };
			// Horizontal row containing the fixed caption, the bound content text and the badge,
			// in that order.
			HouseTpyeStacLay = new StackLayout
			{
				Margin = new Thickness (10, 0, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children = { NameLab, HouseNameLab, HouseTypeBtn }
			};
			#endregion
		}
		public void SetGrid()
		{
			// Every call builds a new grid and new wrappers, so calling it twice puts the same
			// child views into a second layout.
			grid = new Grid { BackgroundColor =  Color.White };
			// One Auto row is created for each of the five stacked controls. Adding another
			// control would need another row definition here.
			for (int i = 0; i < 5; i++)
			{
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			}
			// Children.Add(view, left, top) puts everything in column 0; the third argument is the
			// row index, from 0 at the top to 4 at the bottom.
			grid.Children.Add(HouseStateLab, 0, 0);
			grid.Children.Add(TitleLineLab, 0, 1);
			grid.Children.Add(HouseTpyeStacLay, 0, 2);
			grid.Children.Add(DoMoreDetailStackL, 0, 3);
			grid.Children.Add(TimeLab, 0, 4);
			// The grey background shows through the 1-unit padding around the white grid, which
			// draws a 1-unit frame around the card.
			BordContV = new ContentView { 
				Content =grid, 
				BackgroundColor =Color.FromHex("#cfcfcf"),
				Padding =new Thickness(1,1,1,1),
			}; 
			// The outer padding is 15 on the left, top and right and 0 at the bottom. Stacked
			// cells are therefore separated by the 15-unit top gap of each following cell.
			RootContV = new ContentView { 
				Content =BordContV,
				Padding = new Thickness(15,15,15,0),
				};

		} 
        public void SetCtrlBindings ()
        {
			#region Set Data Bindings
			// Binding paths are resolved against the cell's BindingContext, which child views
			// inherit, and the names must match the item's property names exactly, including case.
			HouseStateLab.SetBinding (Label.TextProperty, new Binding ("title"));
			HouseNameLab.SetBinding (Label.TextProperty, new Binding ("content"));
			// The badge takes its text from extra1 and its tint from extraColor, so each item
			// decides how its own badge looks.
			HouseTypeBtn.SetBinding (LabelBorder.LabelTextProperty, new Binding ("extra1"));
			HouseTypeBtn.SetBinding (LabelBorder.TintColorProperty, new Binding ("extraColor"));
			TimeLab.SetBinding (Label.TextProperty, new Binding ("time"));
			#endregion

        }
    }
}
