/*
 * A list-view cell that shows one search-history entry as grey text bound to the item, with a
 * horizontal divider line below it.
 */
using Xamarin.Forms;
using FenviVex.Common;


namespace FenviVex.Pages.NewHouse
{
	public class HistoryListCell : ViewCell
	{
		public HistoryListCell()
		{
			var historyLabel = new Label
			{
				FontSize = 14,
				TextColor = Color.FromHex ("#afafaf"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			// Resolves against the cell's BindingContext, which a ListView sets to each row's
			// item.
			historyLabel.SetBinding (Label.TextProperty, new Binding ("HisSearchItemSre"));
			var horline = UIFactory.CreateHorLine ();

			// StackLayout stacks vertically by default, so the divider falls below the label.
			this.View = new StackLayout {
				Children = {
					historyLabel,
					horline
				}
			};
		}
	}
}
