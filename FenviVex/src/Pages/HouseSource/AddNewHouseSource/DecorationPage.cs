/*
 * Builds a white page with the shared title bar above a list bound to the page model's "List"
 * property, with each item drawn by AddCell. The list is inset 15 points on the left, right and
 * top. Its footer is a centered gray label with empty text. No tap handler is attached to this
 * list.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using FenviVex.Control.HouseSourceCell;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class DecorationPage:BaseContentPage
	{
		public DecorationPageModel ViewModel
		{
			get{ return this.BindingContext as DecorationPageModel; }
		}

		public DecorationPage()
		{
			this.BackgroundColor = Color.White;
			this.TitleName = "装修";
			this.titleThickness = new Thickness (0, 0, 40, 0);
			this.InitTitleLayout ();

			var listview = UIFactory.BuildListView ();
			listview.SetBinding (ListView.ItemsSourceProperty, "List");
			listview.Margin = new Thickness (15, 15, 15, 0);
			listview.ItemTemplate = new DataTemplate (typeof(AddCell));

			listview.Footer = new Label { 
				Text = "",
				FontSize=14,
				TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(0,20,0,0)
			};

			// Zero spacing puts the list directly under the title layout, so the only gap comes
			// from the list's own 15-point top margin.
			var stack = new StackLayout () { Spacing = 0 };
			stack.Children.Add (this.baseLayout);
			stack.Children.Add (listview);

			this.Content = stack;
		}


	}
}
