/*
 * A ListView subclass that adds only an empty constructor here.
 */
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class DisableScrollListView : ListView
    {
		public DisableScrollListView()
		{
		}        
   }
}
