/*
 * Builds a list cell for one message. The top row shows the category with a small dot and the time
 * pushed to the right; below it is a one-line summary and then a thin grey divider. The
 * constructor must run the three setup steps in order: create the controls, bind them to the
 * MessagesItem fields, then nest them into layouts. The root layout becomes the cell's View. Each
 * control and layout is also exposed through a notifying property that the setup steps assign
 * through.
 */
using System;
using FenviVex.Models;
using Xamarin.Forms;

namespace FenviVex.Control
{
	public class MassageCell : ViewCell
	{
		private Label mMassageTypeLabel;
		private Label mMassageTimeLabel;
		private Label mMassageDetilsLabel;
		private Image mRedAlertBtn;
		private StackLayout rootStacklay;
		private StackLayout TopLineStack;
		private StackLayout MessageStack;
		private StackLayout BottomLineStack;
		private StackLayout TopAbsoLay;

		/// <summary>
		/// Each of these properties replaces its backing field and raises PropertyChanged only when
		/// given a different instance. Replacing one after construction does not put the new view
		/// into the layout tree that was already built.
		/// </summary>
		public Label MassageTypeLabel
		{
			get
			{
				return mMassageTypeLabel;
			}
			set
			{
				if (object.Equals(mMassageTypeLabel, value))
					return;

				mMassageTypeLabel = value;
				OnPropertyChanged("MassageTypeLabel");
			}
		}
		public Label MassageTimeLabel
		{
			get
			{
				return mMassageTimeLabel;
			}
			set
			{
				if (object.Equals(mMassageTimeLabel, value))
					return;

				mMassageTimeLabel = value;
				OnPropertyChanged("MassageTimeLabel");
			}
		}
		public Label MassageDetilsLabel
		{
			get
			{
				return mMassageDetilsLabel;
			}
			set
			{
				if (object.Equals(mMassageDetilsLabel, value))
					return;

				mMassageDetilsLabel = value;
				OnPropertyChanged("MassageDetilsLabel");
			}
		}

		public Image RedAlertBtn
		{
			get
			{
				return mRedAlertBtn;
			}
			set
			{
				if (object.Equals(mRedAlertBtn, value))
					return;

				mRedAlertBtn = value;
				OnPropertyChanged("RedAlertBtn");
			}
		}

		public StackLayout RootStacklay
		{
			get
			{
				return rootStacklay;
			}
			set
			{
				if (object.Equals(rootStacklay, value))
					return;

				rootStacklay = value;
				OnPropertyChanged("RootStacklay");
			}
		}

		public StackLayout TopLineStackLay
		{
			get
			{
				return TopLineStack;
			}
			set
			{
				if (object.Equals(TopLineStack, value))
					return;

				TopLineStack = value;
				OnPropertyChanged("TopLineStackLay");
			}
		}

		public StackLayout MessageStackLay
		{
			get
			{
				return MessageStack;
			}
			set
			{
				if (object.Equals(MessageStack, value))
					return;

				MessageStack = value;
				OnPropertyChanged("MessageStackLay");
			}
		}

		public StackLayout BottomLineStackLay
		{
			get
			{
				return BottomLineStack;
			}
			set
			{
				if (object.Equals(BottomLineStack, value))
					return;

				BottomLineStack = value;
				OnPropertyChanged("BottomLineStackLay");
			}
		}

		public StackLayout TopLeftAbsoLay
		{
			get
			{
				return TopAbsoLay;
			}
			set
			{
				if (object.Equals(TopAbsoLay, value))
					return;

				TopAbsoLay = value;
				OnPropertyChanged("TopLeftAbsoLay");
			}
		}

		/// <summary>
		/// The order is required: SetBindings needs the controls that InitCtrs creates, and
		/// SetLayouts both places them and assigns RootStacklay, which View then takes.
		/// </summary>
		public MassageCell()
		{
			InitCtrs();
			SetBindings();
			SetLayouts();

			View = RootStacklay;
		}

		/// <summary>
		/// Creates the four content controls with styling only; their text and visibility come
		/// later from bindings.
		/// </summary>
		public void InitCtrs()
		{
			MassageTypeLabel = new Label
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.Start,
				Margin = new Thickness(15, 10, 0, 0),
				VerticalTextAlignment = TextAlignment.End,
				FontSize = 14,
				TextColor = Color.FromHex("#333333")

			};
			// A 6x6 dot aligned to the top, placed beside the category label in the title row.
			RedAlertBtn = new Image
			{
				Margin = new Thickness(0, 10, 0, 0),
				Source = "yellowpoint.png",
				HeightRequest = 6,
				WidthRequest = 6,
				VerticalOptions = LayoutOptions.Start
			};
			MassageTimeLabel = new Label
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.End,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				TextColor = Color.FromHex("#afafaf"),
				Margin = new Thickness(0, 10, 0, 0)
			};
			// Tail truncation shows the summary as one line, cut at the end when it does not fit.
			MassageDetilsLabel = new Label
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.End,
				FontSize = 12,
				TextColor = Color.FromHex("#afafaf"),
				LineBreakMode = LineBreakMode.TailTruncation,
				Margin = new Thickness(15, 15, 15, 0)
			};
		}

		/// <summary>
		/// Binds against a MessagesItem expected as the cell's BindingContext. The category, time
		/// and summary fields fill the labels, and isNews shows or hides the dot.
		/// </summary>
		public void SetBindings()
		{
			MassageTypeLabel.SetBinding(Label.TextProperty, (MessagesItem m) => m.category);
			MassageTimeLabel.SetBinding(Label.TextProperty, (MessagesItem m) => m.time);
			MassageDetilsLabel.SetBinding(Label.TextProperty, (MessagesItem m) => m.summary);
			RedAlertBtn.SetBinding(Image.IsVisibleProperty, (MessagesItem m) => m.isNews);

		}
		/// <summary>
		/// Nests the controls into two rows plus a divider and assigns each layout through its
		/// property. The top row must exist before the root layout refers to TopLineStackLay.
		/// </summary>
		public void SetLayouts()
		{
			StackLayout titleStacklay = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0, 0, 0, 0),
				Margin = new Thickness(0, 0, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0.5,
				Children =
					{
						MassageTypeLabel,
						RedAlertBtn
					}
			};
			TopLeftAbsoLay = titleStacklay;
			// EndAndExpand takes the leftover width of the top row, so the time sits against the
			// right edge.
			StackLayout Messagestacklay = new StackLayout
			{
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Padding = new Thickness(10, 0, 10, 0),
				Margin = new Thickness(0, 0, 0, 0),
				Children =
					{
						MassageTimeLabel
					}
			};
			MessageStackLay = Messagestacklay;
			StackLayout toplinestacklay = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children =
					{
						TopLeftAbsoLay,
						MessageStackLay
					}
			};
			TopLineStackLay = toplinestacklay;

			StackLayout bottomlinestacklay = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Children =
					{
						MassageDetilsLabel
					}

			};
			BottomLineStackLay = bottomlinestacklay;

			// A Label that is 1 unit high with a grey background serves as the divider. Its
			// 15-unit left margin lines it up with the 15-unit text indent of the labels above.
			Label bottomline = new Label
			{
				Margin = new Thickness(15, 10, 0, 0),
				BackgroundColor = Color.FromHex("#dedfe0"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 1,
				VerticalOptions = LayoutOptions.End
			};

			// A spacing of 1 keeps the rows and the divider tightly stacked.
			RootStacklay = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Spacing = 1,
				Padding = new Thickness(0, 0, 0, 0),
				Margin = new Thickness(0, 0, 0, 0),
				Children =
					{
						TopLineStackLay,
						BottomLineStackLay,
						bottomline
					}
			};

		}
	}
}
