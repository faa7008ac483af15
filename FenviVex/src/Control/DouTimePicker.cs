/*
 * A TimePicker subclass that adds only an empty constructor here.
 */
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class DouTimePicker : TimePicker
    {
        public DouTimePicker()
        {
        }
    }
}
