/*
 * Shows a white page with a title header above a list whose rows come from the binding context's
 * List property, each drawn as an AddCell; ViewModel returns that context as a
 * HouseApplyPropertyPageModel.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control.HouseSourceCell;
using System.Collections.Generic;
using FenviVex.PageModels.HouseApply;

namespace FenviVex.Pages.HouseApply
{
	public class HouseApplyPropertyPage: BaseContentPage
	{
		public HouseApplyPropertyPage()
		{
			BackgroundColor = Color.White;

			TitleName = "物业类型";

			// Set before InitTitleLayout so the header is built with a 40-unit right inset.
			titleThickness = new Thickness (0, 0, 40, 0);

			InitTitleLayout ();

			var listView = UIFactory.BuildListView ();

			listView.Margin = new Thickness (15,15,15,0);
		
			listView.HorizontalOptions = LayoutOptions.Fill;

			listView.SetBinding (ListView.ItemsSourceProperty, "List");

			listView.ItemTemplate = new DataTemplate (typeof(AddCell));

			StackLayout stack = new StackLayout () { Spacing = 0 };

			stack.Children.Add (baseLayout);

			stack.Children.Add (listView);

			Content = stack;

		}

		public HouseApplyPropertyPageModel ViewModel { get { return BindingContext as HouseApplyPropertyPageModel; } }
		}
}
