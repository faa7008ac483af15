/*
 * Provides a test screen with one red button that is used for exercising repeated taps. The
 * button's command is bound to BtnCommand and its enabled state to CanExecute on the binding
 * context.
 */
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels;
using Xamarin.Forms;

namespace FenviVex.Pages
{
    public class TestPage : ContentPage
    {
        public TestPageModel ViewModel { get { return BindingContext as TestPageModel; } }

        public TestPage()
        {
            Button btn1 = new Button
            {
                Text = "多次点击",
                TextColor = Color.Red
            };
            btn1.SetBinding(Button.CommandProperty, "BtnCommand");
            // IsEnabled is bound separately from the command, so the model's CanExecute property
            // also controls whether the button can be tapped.
            btn1.SetBinding(Button.IsEnabledProperty, "CanExecute");

            StackLayout MainConent = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    btn1
                }
            };

            Content = MainConent;
        }
    }
}
