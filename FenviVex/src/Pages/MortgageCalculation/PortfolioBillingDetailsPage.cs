/*
 * Builds a billing details page for a combined loan as one vertical stack under the base page's
 * title area. The top row shows the loan total and interest total, whose values are bound to
 * LoanTotalText and InterestText. Below it are a thin divider and a header row for period,
 * principal, interest and monthly payment, then a grouped ListView bound to listAllValue. The
 * constructor must call InitCtrls before SetLayouts, because SetLayouts places the controls that
 * InitCtrls creates. Every exposed control raises a property change only when it is replaced by a
 * different instance.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FFImageLoading.Forms;

namespace FenviVex.Pages.MortgageCalculation
{
	/// <summary>
	/// 组合贷账单详情
	/// </summary>
	public class PortfolioBillingDetailsPage : BaseContentPage
	{
		private Label loanTotal;

		public Label LoanTotal
		{
			get { return loanTotal; }
			set
			{
				// The static object.Equals compares by reference here, since a Label does not
				// override Equals. Assigning the same control again returns early and raises no
				// change notification.
				if (Equals(loanTotal, value))
				{
					return;
				}
				loanTotal = value;
				this.OnPropertyChanged("LoanTotal");
			}
		}

		private Label loanTotalNumber;

		/// <summary>
		/// 金额总数字
		/// </summary>
		/// <value>The loan total number.</value>
		public Label LoanTotalNumber
		{
			get { return loanTotalNumber; }
			set
			{
				if (Equals(loanTotalNumber, value))
				{
					return;
				}
				loanTotalNumber = value;
				this.OnPropertyChanged("LoanTotalNumber");
			}
		}

		private Label interestTotal;

		public Label InterestTotal
		{
			get { return interestTotal; }
			set
			{
				if (Equals(interestTotal, value))
				{
					return;
				}
				interestTotal = value;
				this.OnPropertyChanged("InterestTotal");
			}
		}
		private Label interestTotalNumber;

		/// <summary>
		/// 利息总数字
		/// </summary>
		/// <value>The interest total number.</value>
		public Label InterestTotalNumber
		{
			get { return interestTotalNumber; }
			set
			{
				if (Equals(interestTotalNumber, value))
				{
					return;
				}
				interestTotalNumber = value;
				this.OnPropertyChanged("InterestTotalNumber");
			}
		}

		private Label nper;

		public Label Nper
		{
			get { return nper; }
			set
			{
				if (Equals(nper, value))
				{
					return;
				}
				nper = value;
				this.OnPropertyChanged("Nper");
			}
		}

		private Label principal;

		public Label Principal
		{
			get { return principal; }
			set
			{
				if (Equals(principal, value))
				{
					return;
				}
				principal = value;
				this.OnPropertyChanged("Principal");
			}
		}

		private Label interest;

		public Label Interest
		{
			get { return interest; }
			set
			{
				if (Equals(interest, value))
				{
					return;
				}
				interest = value;
				this.OnPropertyChanged("Interest");
			}
		}

		private Label monthlyPayments;

		public Label MonthlyPayments
		{
			get { return monthlyPayments; }
			set
			{
				if (Equals(monthlyPayments, value))
				{
					return;
				}
				monthlyPayments = value;
				this.OnPropertyChanged("MonthlyPayments");
			}
		}

		private Label yearTitle;
		/// <summary>
		/// 第几年
		/// </summary>
		/// <value>The year title.</value>
		public Label YearTitle
		{
			get { return yearTitle; }
			set
			{
				if (Equals(yearTitle, value))
				{
					return;
				}
				yearTitle = value;
				this.OnPropertyChanged("YearTitle");
			}
		}
		private Label fillYear;
		/// <summary>
		/// 空年份文职填充
		/// </summary>
		/// <value>The fill year.</value>
		public Label FillYear
		{
			get { return fillYear; }
			set
			{
				if (Equals(fillYear, value))
				{
					return;
				}
				fillYear = value;
				this.OnPropertyChanged("FillYear");
			}
		}

		private StackLayout interestTotalLayout;

		public StackLayout InterestTotalLayout
		{
			get { return interestTotalLayout; }
			set
			{
				if (Equals(interestTotalLayout, value))
				{
					return;
				}
				interestTotalLayout = value;
				this.OnPropertyChanged("InterestTotalLayout");
			}
		}

		private StackLayout firstRow;

		public StackLayout FirstRow
		{
			get { return firstRow; }
			set
			{
				if (Equals(firstRow, value))
				{
					return;
				}
				firstRow = value;
				this.OnPropertyChanged("FirstRow");
			}
		}

		private StackLayout secondRow;

		public StackLayout SecondRow
		{
			get { return secondRow; }
			set
			{
				if (Equals(secondRow, value))
				{
					return;
				}
				secondRow = value;
				this.OnPropertyChanged("SecondRow");
			}
		}

		private StackLayout secondRowWithin;
		/// <summary>
		/// 第二行中第2个布局
		/// </summary>
		/// <value>The second row within.</value>
		public StackLayout SecondRowWithin
		{
			get { return secondRowWithin; }
			set
			{
				if (Equals(secondRowWithin, value))
				{
					return;
				}
				secondRowWithin = value;
				this.OnPropertyChanged("SecondRowWithin");
			}
		}

		private StackLayout threeRowWithin;
		/// <summary>
		/// 第3行中第2个布局
		/// </summary>
		/// <value>The three row within.</value>
		public StackLayout ThreeRowWithin
		{
			get { return threeRowWithin; }
			set
			{
				if (Equals(threeRowWithin, value))
				{
					return;
				}
				threeRowWithin = value;
				this.OnPropertyChanged("ThreeRowWithin");
			}
		}

		private StackLayout wholeLayout;

		/// <summary>
		/// 整体布局
		/// </summary>
		/// <value>The whole layout.</value>
		public StackLayout WholeLayout
		{
			get { return wholeLayout; }
			set
			{
				if (Equals(wholeLayout, value))
				{
					return;
				}
				wholeLayout = value;
				this.OnPropertyChanged("WholeLayout");
			}
		}

		private ListView detailsList;
		public ListView DetailsList
		{
			get { return detailsList; }
			set
			{
				if (Equals(detailsList, value))
				{
					return;
				}
				detailsList = value;
				this.OnPropertyChanged("DetailsList");
			}
		}

		public PortfolioBillingDetailsPage()
		{
			// TitleName and titleThickness are both assigned before InitTitleLayout runs.
			base.TitleName = "账单详情";
			// Thickness takes left, top, right, bottom, so only a 40-unit right inset is set.
			this.titleThickness = new Thickness(0, 0, 40, 0);
			this.InitTitleLayout();
			if (Device.RuntimePlatform == Device.iOS)
			{
				// Only iOS has its page padding reset to zero; other platforms keep their existing
				// padding.
				this.Padding = new Thickness(0, 0, 0, 0);
			}
			this.BackgroundColor = Color.White;
			// Order matters here: SetLayouts reads the labels and the list built by InitCtrls, and
			// WholeLayout does not exist until SetLayouts has run.
			this.InitCtrls();
			SetLayouts();
			// Zero spacing keeps the title layout and the page body flush, with no gap between
			// them.
			StackLayout stackLayout = new StackLayout { Spacing = 0 };
			stackLayout.Children.Add(this.baseLayout);
			stackLayout.Children.Add(this.WholeLayout);
			this.Content = stackLayout;
		}
		public void InitCtrls()
		{
			this.LoanTotal = new Label
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Text = "贷款总额:",
				FontSize = 14,
				TextColor = Color.FromHex("#afafaf")
			};
			this.LoanTotalNumber = new Label
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,

				FontSize = 14,
				TextColor = Color.FromHex("#333333")
			};
			// Only the value labels are bound. Their text comes from LoanTotalText on the page's
			// BindingContext, while the caption labels keep fixed text.
			this.LoanTotalNumber.SetBinding(Label.TextProperty, "LoanTotalText");
			this.InterestTotal = new Label
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Text = "利息总额:",
				FontSize = 14,
				TextColor = Color.FromHex("#afafaf")
			};
			this.InterestTotalNumber = new Label
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,

				FontSize = 14,
				TextColor = Color.FromHex("#333333")
			};
			this.InterestTotalNumber.SetBinding(Label.TextProperty, "InterestText");
			// The four column header labels share the same settings: FillAndExpand shares the row
			// width among them, and their white backgrounds work with the gray spacing set in
			// SetLayouts.
			this.Nper = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				BackgroundColor = Color.White,
				HeightRequest = 22.5,
				Text = "期数",
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 14,
				TextColor = Color.FromHex("#333333"),
			};
			this.Principal = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				BackgroundColor = Color.White,
				HeightRequest = 22.5,
				Text = "本金",
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 14,
				TextColor = Color.FromHex("#333333"),
			};
			this.Interest = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				BackgroundColor = Color.White,
				HeightRequest = 22.5,
				Text = "利息",
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 14,
				TextColor = Color.FromHex("#333333"),
			};
			this.MonthlyPayments = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalTextAlignment = TextAlignment.Center,
				BackgroundColor = Color.White,
				HeightRequest = 22.5,
				Text = "月供",
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = 14,
				TextColor = Color.FromHex("#333333"),
			};
			// The text is fixed at the first year. Nothing in this class updates it.
			this.YearTitle = new Label
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Text = "第1年",
				FontSize = 14,
				TextColor = Color.FromHex("#333333")
			};
			// The empty label uses StartAndExpand to take up the rest of its row.
			this.FillYear = new Label
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				Text = "",
			};
			this.DetailsList = UIFactory.BuildListView();
			DetailsList.HeightRequest = 30;
			this.DetailsList.IsPullToRefreshEnabled = false;
			// With grouping on, each element of listAllValue is treated as a group that is itself
			// a sequence of rows. Each group object becomes the binding context of a TitleCell
			// header, and each row inside it becomes the context of a DetailsCell.
			this.DetailsList.IsGroupingEnabled = true;
			DetailsList.SetBinding(ListView.ItemsSourceProperty, "listAllValue");
			this.DetailsList.ItemTemplate = new DataTemplate(typeof(DetailsCell));
			this.DetailsList.GroupHeaderTemplate = new DataTemplate(typeof(TitleCell));

		}

		public void SetLayouts()
		{
			this.WholeLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Padding = new Thickness(0, 0, 0, 0)
			};
			// EndAndExpand pushes the interest caption and value to the right end of the first
			// row, while the loan total pair stays on the left.
			this.InterestTotalLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children =
							{
								this.InterestTotal,
								this.InterestTotalNumber
							}
			};
			// The 15-unit left padding matches the left margin of the divider from
			// CreateCrossLine, so the two start at the same indent.
			this.FirstRow = new StackLayout
			{
				BackgroundColor = Color.White,
				Padding = new Thickness(15, 0, 15, 0),
				HeightRequest = 45,
				Orientation = StackOrientation.Horizontal,
				Children =
							{
								this.LoanTotal,
								this.LoanTotalNumber,
								this.InterestTotalLayout,
							}
			};

			// The labels have white backgrounds and this layout is light gray. The 0.5 spacing
			// therefore shows as thin gray lines between the four columns, which looks like table
			// grid lines.
			this.SecondRowWithin = new StackLayout
			{
				BackgroundColor = Color.FromHex("#d5d5d5"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0.5,
				Orientation = StackOrientation.Horizontal,
				Children =
							{
								this.Nper,
								this.Principal,
								this.Interest,
								this.MonthlyPayments
							}
			};
			// The inner header is vertically centered, and its labels request a height of 22.5. In
			// this 45-high white row, that leaves white space above and below the header.
			this.SecondRow = new StackLayout
			{
				BackgroundColor = Color.White,
				HeightRequest = 45,
				Orientation = StackOrientation.Horizontal,
				Children =
							{
								this.SecondRowWithin
							}
			};
			this.ThreeRowWithin = new StackLayout
			{
				BackgroundColor = Color.FromHex("#efefef"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children =
							{
								this.YearTitle,
								this.FillYear
							}
			};
			// The children stack from top to bottom in this order: totals row, divider, column
			// headers, then the grouped detail list.
			this.WholeLayout.Children.Add(this.FirstRow);
			this.WholeLayout.Children.Add(CreateCrossLine());
			this.WholeLayout.Children.Add(SecondRow);//第二行布局
			this.WholeLayout.Children.Add(DetailsList);//利息详情

		}
		/// <summary>
		/// 创建隔离线
		/// </summary>
		/// <returns>The cross line.</returns>
		public static BoxView CreateCrossLine()
		{
			var boxView = new BoxView();
			boxView.Margin = new Thickness(15, 0, 0, 0);
			boxView.HeightRequest = 0.5;
			boxView.BackgroundColor = Color.FromHex("#eeeeee");
			boxView.HorizontalOptions = LayoutOptions.FillAndExpand;
			return boxView;
		}
	}
}
