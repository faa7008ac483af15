/*
 * Shows a white, titled page holding a list that takes its items from the binding context's List
 * property and draws each one as an AddCell, stacked under the shared title layout.
 */
using System.Collections.Generic;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.HouseSourceCell;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class PropertyPage : BaseContentPage
	{
		/// <summary>
		/// Null whenever the binding context is not a PropertyPageModel.
		/// </summary>
		public PropertyPageModel ViewModel
        {
			get
			{
				return BindingContext as PropertyPageModel;
			}
		}

		public PropertyPage()
		{
			BackgroundColor = Color.White;
            TitleName = "物业类型";
            titleThickness = new Thickness(0, 0, 40, 0);
            // The title settings are assigned before InitTitleLayout runs, and baseLayout is added
            // to the page only after that call.
            InitTitleLayout();

			var InfoList = UIFactory.BuildListView();
            InfoList.IsPullToRefreshEnabled = false;
			InfoList.Margin = new Thickness(15, 15, 15, 0);
			InfoList.HorizontalOptions = LayoutOptions.Fill;
			InfoList.SetBinding(ListView.ItemsSourceProperty, "List");
			InfoList.ItemTemplate = new DataTemplate(typeof(AddCell));

			var MainLayout = new StackLayout { Spacing = 0 };
            MainLayout.Children.Add(baseLayout);
            MainLayout.Children.Add(InfoList);
            Content = MainLayout;
		}
	}
}
