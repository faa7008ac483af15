/*
 * Shows one placeholder welcome label as the whole page content, with no bindings, events or state
 * of its own.
 */
using FenviVex.Common;
using FenviVex.Control;
using Xamarin.Forms;

namespace FenviVex.Pages
{
    public class ChooseCoustomerPage : BaseContentPage
    {
        public ChooseCoustomerPage()
        {
            Content = new StackLayout
            {
                Children = {
                    new Label { Text = "Welcome to Xamarin Forms!" }
                }
            };
        }
    }
}
