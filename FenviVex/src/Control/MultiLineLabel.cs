/*
 * A Label subclass that adds a public Lines field with a default of 3.
 */
using Xamarin.Forms;

namespace FenviVex.Control
{
	class MultiLineLabel : Label
	{
		public int Lines = 3;

		public MultiLineLabel()
		{
		}
	}
}
