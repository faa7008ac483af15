/*
 * Builds a list cell for one contact entry: grey caption labels sit beside labels bound to the
 * item's name and relation, and a phone icon spanning both rows runs the item's own PhoneCommand
 * when tapped. Bindings resolve against whatever ClientContacts object the list sets as the cell's
 * BindingContext.
 */
#region

using Xamarin.Forms;
using FreshMvvm;
using Plugin.Contacts;
using Plugin.Media;
using FenviVex.Pages.ClientSource;
using FenviVex.Models.ClientSource;

#endregion

namespace FenviVex.Pages.ClientSource
{
    public class Client_OtherContactsCell : ViewCell
    {
        public Label NameLabel, RealtionName;
        public Image PhoneImage;

		public Client_OtherContactsCell()
		{
			this.NameLabel = new Label
			{
				FontSize = 12,
			};
			NameLabel.SetBinding<ClientContacts>(Label.TextProperty, m => m.contactorName);
			this.RealtionName = new Label
			{
				FontSize = 12,
			};
			RealtionName.SetBinding<ClientContacts>(Label.TextProperty, m => m.realtionName);
			this.PhoneImage = new Image
			{
				Source = "phone.png",
				WidthRequest = 44,
				HeightRequest = 44,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
			};
			//bind command
			var tap = new TapGestureRecognizer();
			tap.SetBinding<ClientContacts>(TapGestureRecognizer.CommandProperty, v => v.PhoneCommand);
			// The "." path binds the whole BindingContext, so the command receives the
			// ClientContacts item itself rather than one of its properties.
			tap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
			this.PhoneImage.GestureRecognizers.Add(tap);
			// Of the five columns, the two outer ones are fixed 15-unit margins, two are
			// auto-sized for caption and value, and one star column takes the remaining width and
			// holds the phone image.
			var grid = new Grid
			{
				RowSpacing = 10,
				HeightRequest = 60,
				Margin = new Thickness(0, 10, 0, 0),

				RowDefinitions =
					{
						new RowDefinition{Height = GridLength.Auto},
					   
					 new RowDefinition{Height = GridLength.Auto},
					},
				ColumnDefinitions =
					{
						new ColumnDefinition{Width=15},
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition {Width = GridLength.Auto},
						new ColumnDefinition{ Width = new GridLength(1, GridUnitType.Star)},
						new ColumnDefinition{ Width = 15},
					}
			};
			grid.Children.Add(GetGryLab("姓名"), 1,0);
			grid.Children.Add(NameLabel, 2,0);

			grid.Children.Add(GetGryLab("关系"), 1,1);
			grid.Children.Add(RealtionName, 2,1);
			// Spanning both rows lets the icon centre vertically against the two text rows.
			Grid.SetColumn(PhoneImage, 3); Grid.SetRowSpan(PhoneImage, 2); Grid.SetRow(PhoneImage, 0);
			grid.Children.Add(PhoneImage);
			View = grid;
		}

		/// <summary>
		/// Creates the light-grey caption labels placed in column 1.
		/// </summary>
		Label GetGryLab(string textStr)
		{
			var result = new Label
			{
				Text = textStr,
				TextColor = Color.FromHex("#afafaf"),
				FontSize = 12,
				HorizontalTextAlignment = TextAlignment.Start
			};
			return result;
		}

		/// <summary>
		/// Returns an unbound dark-grey label matching the caption labels' size and alignment.
		/// </summary>
		Label GetBlackLab()
		{
			var result = new Label
			{
				
				FontSize = 12,
				TextColor = Color.FromHex("#333333"),
				HorizontalTextAlignment = TextAlignment.Start
			};
			return result;
		}
    }
}
