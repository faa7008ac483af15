/*
 * Builds a form with two rows, property type and estate, whose right-hand values bind to BuildType
 * and LP, plus a bottom bar bound to NextCommand. Tapping either row goes to the view model
 * through ViewModel, calling GoPropertyModel or GoSerchLp, and the page keeps no state of its own.
 * The title fields are set before InitTitleLayout, and baseLayout is placed above the grid.
 */
using System;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class RealEstateInfoPage : BaseContentPage
	{
		public RealEstateInfoPageModel ViewModel
        {
			get
			{
				// Null whenever the binding context is not a RealEstateInfoPageModel, so the tap
				// handlers below depend on the page being bound to that type.
				return BindingContext as RealEstateInfoPageModel;
			}
		}

		public RealEstateInfoPage()
		{
			BackgroundColor = Color.White;
            TitleName = "楼盘信息";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();

			// Columns 0 and 3 are 15-point gutters, column 1 fits the captions to their natural
			// width and column 2 takes the rest. Rows 0 and 2 are the 45-high entry rows, rows 1
			// and 3 hold separator lines, and row 4 stays empty as 45 points of spacing.
			var Grid = new Grid
				{
					ColumnDefinitions = 
                    {
                        new ColumnDefinition { Width = 15 }, 
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }, 
                        new ColumnDefinition { Width = 15 }
                    },
					RowDefinitions = {
						new RowDefinition { Height = 45 },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = 45 },
						new RowDefinition { Height = GridLength.Auto },
						new RowDefinition { Height = 45 },
					}
				};

			Grid.Children.Add(UIFactory.CreateLabel("物业类型"), 1, 0);
			Grid.Children.Add(new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Children = {
						new Label {
							HorizontalOptions = LayoutOptions.EndAndExpand,
							FontSize = 14,
							VerticalOptions = LayoutOptions.CenterAndExpand,
							TextColor = UIFactory.COLOR_BLACK_FONTSIZE
							}.Apply(x => x.SetBinding(Label.TextProperty, "BuildType")),
						UIFactory.CreateNextImage()
						}
				}, 2, 0);

			// The transparent BoxView is added after the value stack in the same cell, so it sits
			// on top and catches taps anywhere in column 2 of row 0.
			Grid.Children.Add(new BoxView
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions =  LayoutOptions.FillAndExpand,
					Color = Color.Transparent,
					GestureRecognizers = {
						new TapGestureRecognizer().Apply(x => {
							x.Tapped += BuildTypeGesture_Tapped;
						}),
					}}, 2, 0);

			// The arguments are left 0, right 4, top 1 and bottom 2, so the separator spans all
			// four columns, gutters included, in row 1.
			Grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 1, 2);

			Grid.Children.Add(UIFactory.CreateLabel("所在楼盘"), 1, 2);

			Grid.Children.Add(new StackLayout
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					Orientation = StackOrientation.Horizontal,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					Children = {
						new Label {
							HorizontalOptions = LayoutOptions.EndAndExpand,
							FontSize = 14,
							VerticalOptions = LayoutOptions.CenterAndExpand,
							TextColor = UIFactory.COLOR_BLACK_FONTSIZE
							}.Apply(x => x.SetBinding(Label.TextProperty, "LP")),
						UIFactory.CreateNextImage()
						}
				}, 2, 2);

			// Same overlay as for the property type row, here covering column 2 of row 2 and
			// forwarding to LpGesture_Tapped.
			Grid.Children.Add(new BoxView
				{
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions =  LayoutOptions.FillAndExpand,
					Color = Color.Transparent,
					GestureRecognizers = {
						new TapGestureRecognizer().Apply(x => {
							x.Tapped += LpGesture_Tapped;
						}),
					}}, 2, 2);
			Grid.Children.Add(UIFactory.CreateHorLine(), 0, 4, 3, 4);

			// EndAndExpand pushes this 49-high bar to the bottom of the page's stack, and its tap
			// runs the bound NextCommand rather than a handler in this class.
			var NextLayout = new StackLayout { Spacing = 0, HeightRequest = 49, BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.EndAndExpand }.Apply(x => {
				x.Children.Add(new Label { Text = "下一步", BackgroundColor = Color.Transparent, TextColor = Color.White, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center});
				x.GestureRecognizers.Add(new TapGestureRecognizer().Apply(z => z.SetBinding(TapGestureRecognizer.CommandProperty, "NextCommand")));
			});

			var MainLayout = new StackLayout();
            MainLayout.Children.Add(baseLayout);
            MainLayout.Children.Add(Grid);
            MainLayout.Children.Add(NextLayout);

            Content = MainLayout;
		}

		private void LpGesture_Tapped(object sender, EventArgs e)
		{
            ViewModel.GoSerchLp();
		}

		private void BuildTypeGesture_Tapped(object sender, EventArgs e)
		{
            ViewModel.GoPropertyModel();
		}
	
	}
}
