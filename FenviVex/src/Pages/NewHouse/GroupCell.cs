/*
 * Builds a white cell showing a PageTypeGroup's FirstInitial, with a grey bar above it shown only
 * when the group's Visible flag is true.
 */
using FenviVex.Models;
using Xamarin.Forms;
namespace FenviVex.Pages.NewHouse
{
    public class GroupCell : ViewCell
    {
        public GroupCell()
        {
            var sl = new StackLayout { Spacing = 0 ,BackgroundColor=Color.White};
            Label labCity = new Label
            {
                BackgroundColor=Color.White,
                Margin = new Thickness(15, 8, 0, 8),
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment=TextAlignment.Center
            };
            // The cell's BindingContext is expected to be a PageTypeGroup; FirstInitial becomes
            // the label text.
            labCity.SetBinding<PageTypeGroup>(Label.TextProperty, m => m.FirstInitial);
            BoxView boxView = new BoxView
            {
                HeightRequest = 8,
                IsVisible = false,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // Once a context is set, this binding replaces the IsVisible = false default.
            boxView.SetBinding<PageTypeGroup>(VisualElement.IsVisibleProperty, m => m.Visible);
            // The bar is added before the label, so it sits above it.
            var firstPage = new StackLayout { Children = { boxView, labCity },VerticalOptions=LayoutOptions.Start, HorizontalOptions = LayoutOptions.FillAndExpand };
            sl.Children.Add(firstPage);
            View = sl;
        }
    }
}
