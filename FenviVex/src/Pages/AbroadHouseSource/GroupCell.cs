/*
 * Renders the header of each group in the layout list. It shows a label bound to the group's
 * FirstInitial and, above it, a grey 8-unit separator bar whose visibility is bound to the group's
 * Visible property. Both bindings resolve against the group object the grouped ListView supplies
 * as the cell's context.
 */
using Xamarin.Forms;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Common;
using FenviVex.Models;

namespace FenviVex.Pages.AbroadHouseSource
{
    public class GroupCell : ViewCell
    {
        public GroupCell()
        {
            var root = new StackLayout
            {
                Spacing = 0,
                BackgroundColor = Color.White
            };

            #region 分隔线
            var name = new Label
            {
                Margin = new Thickness(15, 8, 0, 8),
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                BackgroundColor=Color.White
            };
            name.SetBinding(Label.TextProperty, "FirstInitial");

            var line1 = new BoxView
            {
                HeightRequest = 8,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor =Color.FromHex("#eeeeee"),
                IsVisible=false
            };
            line1.SetBinding(BoxView.IsVisibleProperty, "Visible");

            // The separator is listed first so that, when shown, it appears above the group name.
            var stackline = new StackLayout()
            {
                Children =
                    {
                        line1,
                        name
                    },

                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            #endregion

            root.Children.Add(stackline);

            View = root;
        }
    }
}
