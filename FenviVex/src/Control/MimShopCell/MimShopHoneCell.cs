/*
 * A Xamarin.Forms list cell that shows one shop item, with every text, image, colour, visibility
 * flag and tap command coming through bindings to the cell's BindingContext. The constructor
 * builds each view, binds it to a named property of the item, and then places the views in a
 * header row above a two-column grid. The image area sits in the left column, and the text rows,
 * tags and total price sit in the right column. The public properties only hold references to
 * these views and raise change notices. The layout is fixed at construction.
 */
using System;

using Xamarin.Forms;

using FenviVex.Models.MimShopModel;
using FenviVex.Common;

namespace FenviVex.Control.MimShopCell
{
	public class MimShopHoneCell : ViewCell
	{
		private Label projectNameLabel;

		public Label ProjectNameLabel
		{
			get { return projectNameLabel; }
			set
			{
                // Setting the same instance again returns early, so no change notice is raised;
                // setting a different label after the constructor has run does not replace the one
                // already placed in the layout.
                if (object.Equals(this.projectNameLabel, value)) { return; }
                projectNameLabel = value;
				OnPropertyChanged("ProjectNameLabel");
			}
		}

		private LabelBorder projectNameTypeLabel;

		public LabelBorder ProjectNameTypeLabel
		{
			get { return projectNameTypeLabel; }
			set
			{
				if (object.Equals(this.projectNameTypeLabel, value)) { return; }
				projectNameTypeLabel = value;
				OnPropertyChanged("ProjectNameTypeLabel");
			}
		}

		private Label projectSecontNameLabel;

		public Label ProjectSecontNameLabel
		{
			get { return projectSecontNameLabel; }
			set
			{
				if (object.Equals(this.projectSecontNameLabel, value)) { return; }
				projectSecontNameLabel = value;
				OnPropertyChanged("ProjectSecontNameLabel");
			}
		}

		private Label publishDateLabel;

		public Label PublishDateLabel
		{
			get { return publishDateLabel; }
			set
			{
				if (object.Equals(this.publishDateLabel, value)) { return; }
				publishDateLabel = value;
				OnPropertyChanged("PublishDateLabel");
			}
		}

		private Image projectImage;

		public Image ProjectImage
		{
			get { return projectImage; }
			set
			{
                if (object.Equals(this.projectImage, value)) { return; }
                projectImage = value;
				OnPropertyChanged("ProjectImage");
			}
		}

		private Label projectDetail;

		public Label ProjectDetail
		{
			get { return projectDetail; }
			set
			{
                if (object.Equals(this.projectDetail, value)) { return; }
                projectDetail = value;
				OnPropertyChanged("ProjectDetail");
			}
		}

		private Label totalPrice;

		public Label TotalPrice
		{
			get { return totalPrice; }
			set
			{
                if (object.Equals(this.totalPrice, value)) { return; }
                totalPrice = value;
				OnPropertyChanged("TotalPrice");
			}
		}

		private Label uintPriceLabel;

		public Label UintPriceLabel
		{
			get { return uintPriceLabel; }
			set
			{
                if (object.Equals(this.uintPriceLabel, value)) { return; }
                uintPriceLabel = value;
				OnPropertyChanged("UintPriceLabel");
			}
		}

		private LabelBorder tag1;

		public LabelBorder Tag1
		{
			get { return tag1; }
			set
			{
                if (object.Equals(this.tag1, value)) { return; }
                tag1 = value;
				OnPropertyChanged("Tag1");
			}
		}

		private LabelBorder tag2;

		public LabelBorder Tag2
		{
			get { return tag2; }
			set
			{
                if (object.Equals(this.tag2, value)) { return; }
                tag2 = value;
				OnPropertyChanged("Tag2");
			}
		}

		private LabelBorder tag3;

		public LabelBorder Tag3
		{
			get { return tag3; }
			set
			{
                if (object.Equals(this.tag3, value)) { return; }
                tag3 = value;
				OnPropertyChanged("Tag3");
			}
		}

		private TapGestureRecognizer detailgesture;

		public TapGestureRecognizer Detailgesture
		{
			get { return detailgesture; }
			set
			{
                if (object.Equals(this.detailgesture, value)) { return; }
                detailgesture = value;
				OnPropertyChanged("Detailgesture");
			}
		}

		/// <summary>
		/// All views are created and bound before they are placed, because the layout section adds
		/// them by reading these properties back.
		/// </summary>
		public MimShopHoneCell()
		{

			#region Init
			this.ProjectNameLabel = new Label() { 
				FontSize = 13,
                TextColor = Color.FromHex("#333333")
			};
			// Binding paths are plain property names resolved against whatever object the list
			// assigns as the cell's BindingContext; a missing property leaves the text unset
			// rather than throwing.
			this.ProjectNameLabel.SetBinding(Label.TextProperty, new Binding("ProjectName"));

			this.ProjectNameTypeLabel = new LabelBorder() { 
				Margin = new Thickness(3,0,0,0)
			};
			// Both the text and the tint of the type badge come from the item, so each row can
			// colour its own badge.
			this.ProjectNameTypeLabel.SetBinding(LabelBorder.LabelTextProperty, new Binding("ProjectType"));
			this.ProjectNameTypeLabel.SetBinding(LabelBorder.TintColorProperty, new Binding("ProjectTypeColor"));

			this.ProjectSecontNameLabel = new Label()
			{
				FontSize = 12,
                TextColor = Color.FromHex("#333333")
			};
			this.ProjectSecontNameLabel.SetBinding(Label.TextProperty, new Binding("ProjectSecondName"));

			this.PublishDateLabel = new Label()
			{
				FontSize = 9,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.EndAndExpand
			};
			this.PublishDateLabel.SetBinding(Label.TextProperty, new Binding("PublishDate"));

			this.ProjectDetail= new Label()
			{
				FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
			};
			this.ProjectDetail.SetBinding(Label.TextProperty, new Binding("Detail"));

			this.UintPriceLabel= new Label()
			{
				FontSize = 12,
                TextColor = Color.FromHex("#ff1a09")
			};
			this.UintPriceLabel.SetBinding(Label.TextProperty, new Binding("UintPrice"));

			this.TotalPrice= new Label()
			{
                TextColor = Color.FromHex("#ff1a09"),
                FontSize= 13,
                HorizontalOptions = LayoutOptions.EndAndExpand,
			};
			this.TotalPrice.SetBinding(Label.TextProperty, new Binding("TotalPrice"));

			this.Tag1 = new LabelBorder();
			this.Tag1.SetBinding(LabelBorder.LabelTextProperty, new Binding("Tag1"));
			this.Tag1.SetBinding(LabelBorder.TintColorProperty, new Binding("Tag1Color"));
			// Each tag is hidden or shown by its own flag, so a row with two tags can turn off
			// Tag3 while the horizontal stack keeps Tag1 and Tag2 in place.
			this.Tag1.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag1Visible",mode: BindingMode.OneWay));

			this.Tag2 = new LabelBorder();
			this.Tag2.SetBinding(LabelBorder.LabelTextProperty,new Binding("Tag2"));
			this.Tag2.SetBinding(LabelBorder.TintColorProperty,new Binding("Tag2Color"));
			this.Tag2.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag2Visible", mode: BindingMode.OneWay));

			this.Tag3 = new LabelBorder();
			this.Tag3.SetBinding(LabelBorder.LabelTextProperty,new Binding("Tag3"));
			this.Tag3.SetBinding(LabelBorder.TintColorProperty,new Binding("Tag3Color"));
			this.Tag3.SetBinding(LabelBorder.IsVisibleProperty, new Binding("Tag3Visible", mode: BindingMode.OneWay));
			#endregion

			#region Layout
			// The header row puts the name and type badge on the left; the publish date's
			// EndAndExpand pushes it to the right edge, and the bottom margin of 10 separates it
			// from the grid.
			var topJj = new StackLayout()
			{
				Children = { ProjectNameLabel, ProjectNameTypeLabel, PublishDateLabel },
				Orientation = StackOrientation.Horizontal,
				Margin = new Thickness(0,0,0,10)
			};

			// A single fixed cell of 100 by 75 gives the image a constant size whatever the
			// source's own dimensions, with Aspect.Fill stretching it to fit.
			var room = new Grid 
			{
				VerticalOptions = LayoutOptions.StartAndExpand,RowDefinitions = 
				{
					new RowDefinition { Height = 75},
				},
                ColumnDefinitions = 
                { 
					new ColumnDefinition{ Width = 100}
                },
                RowSpacing = 0
			};

			ProjectImage = new Image ()
			{
						VerticalOptions = LayoutOptions.StartAndExpand,
						HorizontalOptions = LayoutOptions.StartAndExpand,
				Aspect  = Aspect.Fill
			};
			ProjectImage.SetBinding(Image.SourceProperty, new Binding("ProjectImage", BindingMode.OneWay));
			// The image and the badge below are both added to cell (0,0); the later child draws on
			// top.
			room.Children.Add (ProjectImage,0,0);

			var label = new Label(){
				Text = "热",
				FontSize = 11,
				TextColor = Color.White
			};

			// The badge is a red strip with the label inside, and its Start options keep it in the
			// top-left corner of the image.
			var hotImageFrame = new StackLayout {
				Children = { label },
				Padding = new Thickness(2,0,2,0),
				BackgroundColor = Color.Red,
				VerticalOptions = LayoutOptions.StartAndExpand,HorizontalOptions = LayoutOptions.StartAndExpand
			};
			// The badge is visible only when the item's IsHot is true.
			hotImageFrame.SetBinding(StackLayout.IsVisibleProperty,new Binding("IsHot",BindingMode.OneWay));
			room.Children.Add (hotImageFrame,0,0);

			var pad = new Grid
			{
				RowSpacing = 2,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				ColumnDefinitions = 
					{
						new ColumnDefinition{Width = GridLength.Auto },
						new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
					},
			};
			// Four equal star rows share the height that the image spans, and a fifth Auto row
			// holds the divider line.
			for (int i = 0; i < 4; i++) {
				pad.RowDefinitions.Add (new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
			}
				pad.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			Grid.SetColumn (room, 0);
			Grid.SetRow (room, 0);
			// Spanning rows 0 to 3 lets the image sit beside all four text rows in the right
			// column.
			Grid.SetRowSpan (room, 4);
			pad.Children.Add (room);

			pad.Children.Add (ProjectSecontNameLabel,1,0);

			// Spacing 0 places the unit price directly after the detail text on one line.
			pad.Children.Add(new StackLayout(){ Spacing = 0,	Orientation = StackOrientation.Horizontal,
				Children = { ProjectDetail,UintPriceLabel } },1,1);

			pad.Children.Add(
				new StackLayout()
				{	Orientation = StackOrientation.Horizontal,
					Children = {	Tag1,	Tag2, Tag3	}
				}, 1,2);

			pad.Children.Add(TotalPrice,1,3);

			var _hline =FenviVex.Common.UIFactory.CreateHorLine();
			_hline.Margin = new Thickness (0,15,0,0);
			// The arguments are left, right, top and bottom, so the line covers columns 0 and 1 in
			// row 4 and runs under both the image and the text.
			pad.Children.Add (_hline, 0, 2, 4, 5);

			this.Detailgesture = new TapGestureRecognizer ();
			Detailgesture.SetBinding (TapGestureRecognizer.CommandProperty, new Binding("DetailCommand",BindingMode.OneWay));
			// The "." path passes the whole BindingContext item as the command parameter, so one
			// DetailCommand can tell which row was tapped.
			Detailgesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));

			// The recognizer is attached only to the image grid, so taps on the text or tags do
			// not run DetailCommand.
			room.GestureRecognizers.Add(Detailgesture);
			var layout = new StackLayout{ 
				HorizontalOptions = LayoutOptions.Fill	,Spacing = 0,
				Padding = new Thickness(15,10,15,10),
				Children = { topJj,pad}
			};
			#endregion

			// The outer stack adds 15 of horizontal padding and 10 of vertical padding around the
			// header and grid, with Spacing 0 so that only the header's margin separates them.
			View = layout;
		}
	}
}
