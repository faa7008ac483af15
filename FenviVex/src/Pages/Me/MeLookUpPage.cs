/*
 * Shows viewing records as a pull-to-refresh list whose rows come from the page model's
 * MeFollowData, with a filter overlay opened by the title bar's 筛选 text. The constructor builds
 * the controls first and only then binds the main list to the model. Scrolling drives paging: when
 * the last row appears and the count is a whole multiple of 20, the next page is requested;
 * otherwise a no-more footer is shown. The filter overlay is a dimming box plus a bottom-aligned
 * choice list, stacked over the main list in one grid cell, with visibility, height and taps bound
 * by name to the page's binding context. Two nested cell types draw a viewing record and a filter
 * choice.
 */
using System;
using System.Linq;
using FenviVex.Common;
using FenviVex.Models.HomePageMe;
using FenviVex.PageModels.Me;
using Xamarin.Forms;

namespace FenviVex.Pages.Me
{
    /// <summary>
    /// 我带看的客户
    /// </summary>
	public class MeLookUpPage : BaseContentPage
	{
		private ListView _showSysMassListV;

		/// <summary>
		/// The as-cast yields null when the BindingContext is missing or is not a
		/// MeLookUpPageModel, so callers check it before use.
		/// </summary>
		public MeLookUpPageModel viewModel => BindingContext as MeLookUpPageModel;
		/// <summary>
		/// 带看的客户listView
		/// </summary>
		public ListView ShowSysMassListV
		{
			get { return _showSysMassListV; }
			set
			{
				// Reference equality on the same control returns early, so change notification
				// fires only for a new instance.
				if (Equals(_showSysMassListV, value))
				{
					return;
				}
				_showSysMassListV = value;
				OnPropertyChanged("ShowSysMassListV");
			}
		}

		bool _rightClick;
		/// <summary>
		/// 是否点击过
		/// </summary>
		public bool rightClick
		{
			get { return _rightClick; }
			set
			{
				if (_rightClick == value)
				{
					return;
				}
				_rightClick = value;
				OnPropertyChanged("rightClick");
			}
		}
		public MeLookUpPage()
		{
			// _rightClick already defaults to false, so this assignment stops at the equality
			// check and raises no change notification.
			rightClick = false;
			TitleName = "我的带看";
			titleThickness = new Thickness(40, 0, 0, 0);
			RightText_Visible = true;
			RightText = "筛选";
			InitTitleLayout();
			// InitCtrls must run before the bindings below, because ShowSysMassListV stays null
			// until InitCtrls assigns it and SetBinding would then throw.
			InitCtrls();

			ShowSysMassListV.SetBinding<MeLookUpPageModel>(ItemsView<Cell>.ItemsSourceProperty, m => m.MeFollowData);
			ShowSysMassListV.SetBinding<MeLookUpPageModel>(ListView.RefreshCommandProperty, m => m.SysOfAnouncementListFreshCommand);
			ShowSysMassListV.SetBinding<MeLookUpPageModel>(ListView.IsRefreshingProperty, m => m.IsRefreshing);

		}
		public override void OnRightTextClick(object obj, EventArgs args)
		{
			// The guard checks ViewModel, while the call goes through the lower-case viewModel
			// cast of BindingContext.
			if (ViewModel != null)
			{
				viewModel.ClickeFilter();
			}
		}
		/// <summary>
		/// listView显示
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void ShowSysMassListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
		{
			if (viewModel == null)
			{
				return;
			}
			// e.Item is the bound record of the row being drawn; the cast gives null for any other
			// item type.
			var curretnItem = e.Item as MeFollowModel;
			// When there is no data yet, any appearing row starts a load from page 0
			// and skips the end-of-list check below.
			if (viewModel.MeFollowData == null || viewModel.MeFollowData.Count == 0)
			{
				await viewModel.SysOfAnouncementListData(viewModel.sort,false,0);
				return;
			}
			// Rows are compared by id against the last record, so the test holds only when the
			// final loaded row scrolls into view.
			MeFollowModel lastshow = viewModel.MeFollowData.LastOrDefault();
			if (curretnItem.id == lastshow.id)
			{
				// A count that divides evenly by 20 is read as a full last page that may have more
				// behind it. With 35 rows, 35 % 20 is 15, so no request is made and the footer is
				// shown instead.
				if (viewModel.MeFollowData.Count > 0 && viewModel.MeFollowData.Count % 20 == 0)
				{
 				    // The last argument is the current count divided by 20, so 20 items pass 1 and
 				    // 40 items pass 2.
 				    await viewModel.SysOfAnouncementListData(viewModel.sort, false,viewModel.MeFollowData.Count / 20);
				}
				else
				{
					viewModel.IsFooterShow=true;
					viewModel.FooterLabel = "没有更多了";
				}
			}
		}

		/// <summary>
		/// Edit, EditLable, EditLayout, Delete, DeleteLable and DeleteLayout follow the same
		/// pattern: each setter ignores an identical reference and otherwise raises a change
		/// notification under the property's name.
		/// </summary>
		private Image _edit;

		public Image Edit
		{
			get { return _edit; }
			set
			{
				if (Equals(_edit, value))
				{
					return;
				}
				_edit = value;
				OnPropertyChanged("Edit");
			}
		}
		private Label _editLable;

		public Label EditLable
		{
			get { return _editLable; }
			set
			{
				if (Equals(_editLable, value))
				{
					return;
				}
				_editLable = value;
				OnPropertyChanged("EditLable");
			}
		}
		private StackLayout _editLayout;

		public StackLayout EditLayout
		{
			get { return _editLayout; }
			set
			{
				if (Equals(_editLayout, value))
				{
					return;
				}
				_editLayout = value;
				OnPropertyChanged("EditLayout");
			}
		}
		private Image _delete;

		public Image Delete
		{
			get { return _delete; }
			set
			{
				if (Equals(_delete, value))
				{
					return;
				}
				_delete = value;
				OnPropertyChanged("Delete");
			}
		}
		private Label _deleteLable;

		public Label DeleteLable
		{
			get { return _deleteLable; }
			set
			{
				if (Equals(_deleteLable, value))
				{
					return;
				}
				_deleteLable = value;
				OnPropertyChanged("DeleteLable");
			}
		}
		private StackLayout _deleteLayout;

		public StackLayout DeleteLayout
		{
			get { return _deleteLayout; }
			set
			{
				if (Equals(_deleteLayout, value))
				{
					return;
				}
				_deleteLayout = value;
				OnPropertyChanged("DeleteLayout");
			}
		}
		private void InitCtrls()
		{
			ShowSysMassListV = UIFactory.BuildListView();
			ShowSysMassListV.IsPullToRefreshEnabled = true;
			// The footer from UIFactory is where the model's IsFooterShow and FooterLabel values
			// show the no-more text at the end of the list.
			ShowSysMassListV.Footer = UIFactory.SetFotter();
			ShowSysMassListV.HasUnevenRows = true;
			ShowSysMassListV.IsEnabled = true;
			ShowSysMassListV.ItemTemplate = new DataTemplate(typeof(FollowUpDetailsCell));
			ShowSysMassListV.ItemAppearing += ShowSysMassListV_ItemAppearing;


			// The filter choice list binds by string path to DateList, DateHeight and DateVisible
			// on the page's binding context, so the model controls its content, height and
			// visibility.
			var DateList = UIFactory.BuildListView();
			DateList.ItemTapped += DateList_ItemTapped;
			DateList.BackgroundColor = Color.White;
			DateList.VerticalOptions = LayoutOptions.EndAndExpand;
			DateList.RowHeight = 46;
			DateList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "DateList");
			DateList.SetBinding(HeightRequestProperty, "DateHeight");
			DateList.SetBinding(IsVisibleProperty, "DateVisible");
			DateList.ItemTemplate = new DataTemplate(typeof(HistoryCell));

			// The half-transparent black box dims the records behind the filter list; tapping it
			// runs the model's BoxCommand, and BoxVisible shows or hides it.
			var box = new BoxView { BackgroundColor = Color.FromRgba(0, 0, 0, 0.5), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill };
			box.SetBinding(IsVisibleProperty, "BoxVisible");
			var boxTap = new TapGestureRecognizer();
			boxTap.SetBinding(TapGestureRecognizer.CommandProperty, "BoxCommand");
			box.GestureRecognizers.Add(boxTap);

			var grid = new Grid { RowSpacing = 0, VerticalOptions = LayoutOptions.FillAndExpand, ColumnSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) } }, RowDefinitions = new RowDefinitionCollection { new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) } } };
			// All three views share cell 0,0, so later children draw on top: the record list at
			// the bottom, then the dimming box, then the choice list, aligned to the bottom by
			// EndAndExpand.
			grid.Children.Add(ShowSysMassListV, 0, 0);
			grid.Children.Add(box, 0, 0);
			grid.Children.Add(DateList, 0, 0);
			// baseLayout sits above the grid in a zero-spacing stack, so the title bar and list
			// meet with no gap.
			var content = new StackLayout
			{
				Spacing = 0,

				Children =
					{
						baseLayout,grid
					}
			};
			Content = content;
		}

		void DateList_ItemTapped(object sender, ItemTappedEventArgs e)
		{
			// The tapped filter item goes to the model unchanged; unlike the other handlers, this
			// one does not check viewModel for null.
			viewModel.Filter(e.Item);
		}

		/// <summary>
		/// 带看的客户cell
		/// </summary>
		public class FollowUpDetailsCell : ViewCell
		{
			/// <summary>
			/// 带看房源
			/// </summary>
			public FollowUpDetailsCell()
			{
				// Shows the record's time on a 40-high row above the first divider.
				Label valueLabel = new Label()
				{
					HeightRequest = 40,
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = 14,
					
				};
				valueLabel.SetBinding<MeFollowModel>(Label.TextProperty,m=>m.time);
				Label titleLabel2 = new Label
				{
					HeightRequest = 40,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					HorizontalTextAlignment = TextAlignment.Start,
					LineBreakMode = LineBreakMode.WordWrap,
					FontSize = 14,
				};
				titleLabel2.SetBinding<MeFollowModel>(Label.TextProperty,m=> m.housename);
				Label valueLabel2 = new Label()
				{
					HeightRequest = 40,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					FontSize = 14
				};
				valueLabel2.SetBinding<MeFollowModel>(Label.TextProperty,m=>m.housestate);
				Label valueLabel3 = new Label()
				{
					TextColor = Color.FromHex("#afafaf"),
					VerticalTextAlignment = TextAlignment.Center,
					FontSize = 14,
					Margin = new Thickness(0, 10, 0, 10),
					LineBreakMode = LineBreakMode.WordWrap
				};
				valueLabel3.SetBinding<MeFollowModel>(Label.TextProperty,m=>m.housecontent);

				// This row's width is set once from the main page width: a 375-wide page gives the
				// house name column 375 - 118 = 257.
				StackLayout Prefix = new StackLayout
				{
					Spacing = 0,
					Orientation = StackOrientation.Horizontal,
					WidthRequest = 75,
					Padding = new Thickness(0, 0, 15, 0),
					Children =
							{
								new StackLayout
								{
									Spacing = 0,
									HeightRequest = 40,
									WidthRequest = 75,
									HorizontalOptions = LayoutOptions.Start,
									VerticalOptions = LayoutOptions.Start,
									Children = {UIFactory.CreateLabel("带看房源:")}
								},
								new StackLayout
								{
									Spacing = 0,
									WidthRequest=Application.Current.MainPage.Width-118,
									Padding=new Thickness(0,0,12,0),
									HorizontalOptions = LayoutOptions.Start,
									VerticalOptions = LayoutOptions.Center,
									Children ={titleLabel2}
								},
								UIFactory.CreateNextImage()
							},

				};
				var tap1 = new TapGestureRecognizer();
				// Both bindings resolve against the cell's item, so ToHouseDetail is looked up on
				// the MeFollowModel record and "." passes that record itself as the command
				// parameter.
				tap1.SetBinding(TapGestureRecognizer.CommandProperty, "ToHouseDetail");
				tap1.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				Prefix.GestureRecognizers.Add(tap1);
				StackLayout Prefix1 = new StackLayout
				{
					Spacing = 0,
					Orientation = StackOrientation.Horizontal,
					Padding = new Thickness(0, 0, 15, 0),
					Children =
							{
								new StackLayout
								{
									Spacing = 0,
									HeightRequest = 40,
									WidthRequest = 75,
									HorizontalOptions = LayoutOptions.Start,
									VerticalOptions = LayoutOptions.Start,
									Children = {UIFactory.CreateLabel("带看客户:")}
								},
								valueLabel2,
								UIFactory.CreateNextImage(),
							}
				};
				var tap2 = new TapGestureRecognizer();
				// As with the house row, ToCustomDetail comes from the row's record, and the
				// record is passed as the parameter.
				tap2.SetBinding(TapGestureRecognizer.CommandProperty, "ToCustomDetail");
				tap2.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				Prefix1.GestureRecognizers.Add(tap2);
				// The feedback column is 87 narrower than the page, so a 375-wide page gives 288,
				// and word wrap lets housecontent grow over several lines under uneven rows.
				StackLayout Prefix2 = new StackLayout
				{
					Spacing = 0,
					Orientation = StackOrientation.Horizontal,
					Children =
						{
							new StackLayout
							{
								Spacing = 0,
								HeightRequest = 40,
								WidthRequest = 75,
								HorizontalOptions = LayoutOptions.Start,
								VerticalOptions = LayoutOptions.Start,
								Children = {UIFactory.CreateLabel("带看反馈:")}
							},
							new StackLayout
							{
								Spacing = 0,
								WidthRequest = Application.Current.MainPage.Width-87,
								Padding=new Thickness(0,0,12,0),
								HorizontalOptions = LayoutOptions.End,
								VerticalOptions = LayoutOptions.Center,
								Children = { valueLabel3 }
							}
						}
				};

				StackLayout content = new StackLayout
				{
					Spacing = 0,
					Padding = new Thickness(12, 0, 0, 0),
					Children =
									{
										valueLabel,
										UIFactory.CreateHorLine(),
										Prefix,
										UIFactory.CreateHorLine(),
										Prefix1,
										UIFactory.CreateHorLine(),
										Prefix2
 									}
				};

				// A 6-high gray Label is used as a thick separator under each record.
				var xian = new Label() { HeightRequest = 6, HorizontalOptions = LayoutOptions.FillAndExpand, BackgroundColor = Color.FromHex("#cfcfcf") };
				StackLayout titlecontent = new StackLayout
				{
					Spacing = 0,
					Children =
							{
 								content,
								xian
							}
				};
				View = titlecontent;
			}
		}

		/// <summary>
		/// 筛选内容
		/// </summary>
		public class HistoryCell : ViewCell
		{
			public HistoryCell()
			{
				// A fixed 45-high first row holds the choice text, and an auto-height second row
				// holds the divider line.
				var grid = new Grid { RowSpacing = 0, RowDefinitions = new RowDefinitionCollection { new RowDefinition() { Height = 45 }, new RowDefinition() { Height = GridLength.Auto } } };
				var label = new Label { FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand, TextColor = UIFactory.COLOR_BLACK_FONTSIZE };
				// The text binds by name to a value property on each filter item.
				label.SetBinding(Label.TextProperty, "value");
				grid.Children.Add(label, 0, 0);
				grid.Children.Add(UIFactory.CreateHorLine(), 0, 1);
				View = grid;
			}
		}
	}
}
