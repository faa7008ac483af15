/*
 * Builds one list row that shows the bound item's Type text and runs its NextCommand when pressed.
 * On iOS it uses a bordered Button. Elsewhere it uses a Label inside an AsNum Border with a tap
 * recognizer. Both forms bind the same text, command and parameter, so the command sees the same
 * call on either platform.
 */
using System;
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using AsNum.XFControls;

namespace FenviVex.Control.HouseSourceCell
{
    public class AddCell : ViewCell
    {
        public AddCell()
        {
			// The platform is checked once, in the constructor, so each cell's layout stays fixed
			// for its lifetime.
			if (Device.OS == TargetPlatform.iOS)
			{
				var layout = new StackLayout();
				View = layout;
				layout.Orientation = StackOrientation.Vertical;

				var button = new Button
				{
					TextColor = Color.FromHex("#333333"),
					HeightRequest = 40,
					BackgroundColor = Color.White,
					BorderRadius = 5,
					Margin = new Thickness(15, 15, 15, 15),
					BorderColor = Color.FromHex("#afafaf"),
					BorderWidth = 1
				};
				button.SetBinding(Button.TextProperty, "Type");
				button.SetBinding(Button.CommandProperty, (Property m) => m.NextCommand);
				// The "." path binds the parameter to the cell's own BindingContext, so the
				// command receives the tapped item itself.
				button.SetBinding(Button.CommandParameterProperty, ".");

				layout.Children.Add(button);
			}
			else
			{
				var label = new Label
				{
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.Center,
					FontSize = 14,
					TextColor = Color.FromHex("#333333"),
				};
				label.SetBinding(Label.TextProperty, "Type");

				var border = new Border
				{
					HeightRequest = 40,
					BackgroundColor = Color.White,
					CornerRadius = 5,
					Stroke = Color.FromHex("#afafaf"),
					StrokeThickness = 1,
					IsClippedToBorder = true,
					IsClippedToBounds = true,
					Content = label
				};

				// The Border raises no command here, so this recognizer supplies the press
				// handling and binds the command and parameter the same way the iOS button does.
				TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, (Property m) => m.NextCommand);
				tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				border.GestureRecognizers.Add(tapGestureRecognizer);

				// The top margin here is 0, where the iOS branch uses 15. Height 40 matches the
				// border.
				var layout = new StackLayout
				{
					HeightRequest = 40,
					Spacing = 0,
					Margin = new Thickness(15, 0, 15, 15),
					Children = { border },
				};

				View = layout;
			}
        }
    }
}
