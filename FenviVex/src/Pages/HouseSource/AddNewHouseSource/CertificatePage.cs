/*
 * Builds a page that lists upload entries under the shared title bar and hands each tapped entry
 * to the page model. The list takes its items from the binding context's "List" property, and each
 * row is drawn by ListCell. Taps are cast to UpLoadImageModel and passed to GoNextPage, so the
 * binding context has to be a CertificatePageModel for taps to reach the model.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class CertificatePage:BaseContentPage
	{
		/// <summary>
		/// Cast with "as", so it returns null when BindingContext is unset or is of another type.
		/// </summary>
		public CertificatePageModel ViewModel
		{
			get{ return this.BindingContext as CertificatePageModel; }
		}

		public CertificatePage()
		{
			this.TitleName = "三证两书";
			this.titleThickness = new Thickness (0, 0, 40, 0);
			this.InitTitleLayout ();

			var listView = UIFactory.BuildListView ();
			listView.Margin = new Thickness (0, 10, 0, 0);
			listView.HeightRequest = 138;
			listView.IsPullToRefreshEnabled = false;
			listView.SetBinding (ListView.ItemsSourceProperty,"List");
			listView.ItemTemplate = new DataTemplate (typeof(ListCell));
			listView.ItemTapped += List_ItemTapped;

			var stack = new StackLayout () {};
			// baseLayout is added only after InitTitleLayout has run above, so the title bar sits
			// at the top of the stack.
			stack.Children.Add (this.baseLayout);
			stack.Children.Add (listView);

			this.Content = stack;
		}

		void List_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			// "as" gives null for an item of another type, and that null is still passed on to
			// GoNextPage.
			var model = e.Item as UpLoadImageModel;
			ViewModel.GoNextPage (model);
		}

		public class ListCell:ViewCell
		{
			public ListCell ()
			{
				// The two 15-point outer columns act as side padding, and the star column
				// stretches so the arrow image is pushed right.
				var gridTop = new Grid {
					ColumnDefinitions = {
						new ColumnDefinition{ Width =15 },
						new ColumnDefinition{ Width = GridLength.Auto },
						new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star) },
						new ColumnDefinition{ Width =15 }
					},
					RowDefinitions = { 
						new RowDefinition {Height = 45},
						new RowDefinition {Height = GridLength.Auto}
					}

				};

				var lblTitle = UIFactory.CreateLabel ("");
				lblTitle.SetBinding (Label.TextProperty, "TitleDisplay");

				gridTop.Children.Add (lblTitle, 1, 0);
				gridTop.Children.Add (UIFactory.CreateNextImage (), 2, 0);
			    // Column 0 with a span of 4 covers all four columns in row 1, so the divider runs
			    // the full width under each row.
			    gridTop.Children.Add (UIFactory.CreateHorLine (), 0, 4, 1, 2);

				View = gridTop;
			}
		}
	}
}
