/*
 * Holds one item's label text with its text and background colors, using Xamarin.Forms colors.
 */
using Xamarin.Forms;

namespace FenviVex.PageModels.HomePageMe
{
	public class CirculationListValue
	{
		public string CirculationLabelText { set; get; }
		public Color CirculationLabelTextColor { set; get; }
		public Color CirculationBankgroundColor { set; get; }
	}
}
