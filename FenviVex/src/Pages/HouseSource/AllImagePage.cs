/*
 * Builds a page showing three image groups (house layout, indoor and outdoor), each as a caption
 * with a bound count above an AllImageControl bound to that group's images. Every text and item
 * source is bound by property name, so the page fills only from whatever BindingContext it is
 * given, and nothing here sets one.
 */
using FenviVex.Common;
using Xamarin.Forms;
using FFImageLoading.Forms;
using FenviVex.Control;
using FFImageLoading.Transformations;
namespace FenviVex.Pages.HouseSource
{
	public class AllImagePage : BaseContentPage
	{
		public AllImagePage()
		{
			this.Title = "全部图片";

			// The count labels start empty and get text only from their bindings; a property name
			// that does not match leaves them blank.
			var indoorcount = UIFactory.CreateHorLabel("");
			indoorcount.SetBinding(Label.TextProperty, "InDoorCount");
			var houselayoutcount = UIFactory.CreateHorLabel("");
			houselayoutcount.SetBinding(Label.TextProperty, "HouseLayoutCount");
			var outdoorcount = UIFactory.CreateHorLabel("");
			outdoorcount.SetBinding(Label.TextProperty, "OutDoorCount");


			//户型图
			var housePhotoListView = new AllImageControl();
			housePhotoListView.SetBinding(AllImageControl.ItemsSourceProperty, "HouseLayoutImage");

			//室内图
			var indoorListView = new AllImageControl();
			indoorListView.SetBinding(AllImageControl.ItemsSourceProperty, "InDoorImage");

			//外景图
			var outDoorListView = new AllImageControl();
			outDoorListView.SetBinding(AllImageControl.ItemsSourceProperty, "OutDoorImage");

			

			// Display order is layout, indoor, outdoor, regardless of the order the controls were
			// created above.
			var layout = new StackLayout
			{
				Children = {
					new StackLayout{
						// Zero spacing makes each caption row read as one string, e.g. a count of
						// 3 shows as "户型图(3)".
						Margin=new Thickness(15,5,0,5),
						Orientation=StackOrientation.Horizontal,
						Spacing=0,
						Children = {
							UIFactory.CreateHorLabel("户型图("),
							houselayoutcount,
							UIFactory.CreateHorLabel(")")
						}
					},
					housePhotoListView,
					new StackLayout{
						Margin=new Thickness(15,5,0,5),
						Orientation=StackOrientation.Horizontal,
						Spacing=0,
						Children = {
							UIFactory.CreateHorLabel("室内图("),
							indoorcount,
							UIFactory.CreateHorLabel(")")
						}
					},
					indoorListView,

					new StackLayout{
						Margin=new Thickness(15,5,0,5),
						Orientation=StackOrientation.Horizontal,
						Spacing=0,
						Children = {
							UIFactory.CreateHorLabel("外景图("),
							outdoorcount,
							UIFactory.CreateHorLabel(")")
						}
					},
					outDoorListView,
				}
			};

			Content = layout;


		}

	}
}
