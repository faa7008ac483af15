/*
 * Builds list rows for filter choices, each bound to a PivotItemModel: the Title shows as text,
 * and SelectedColor and SelectedBackColor give the text and background colours. Both cells use the
 * same grid, with a 45-unit content row over an auto-sized row for a bottom divider, between
 * 15-unit side margins. FilterCell centres its text and colours the divider row too, while
 * PriceFilterCell left-aligns its text and colours only the content row.
 */
using Xamarin.Forms;
using FenviVex.Models;
using FenviVex.Common;

namespace FenviVex.Pages.NewHouse
{
    public class FilterCell : ViewCell
    {
        public FilterCell()
        {
            // Zero spacing keeps the 15-unit margin columns flush with the content column.
            Grid gUI = new Grid { RowSpacing = 0, ColumnSpacing = 0 };
            gUI.RowDefinitions = new RowDefinitionCollection()
            {
                new RowDefinition(){Height=45},
                new RowDefinition(){Height=GridLength.Auto},
            };

            gUI.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition(){Width=15},
                new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition(){Width=15},
            };

            Label lblContent = new Label() { FontSize = 14 
				, VerticalOptions = LayoutOptions.CenterAndExpand
				, HorizontalOptions = LayoutOptions.CenterAndExpand
			};
            // Paths resolve against the BindingContext the list gives each row.
            lblContent.SetBinding(Label.TextProperty, (PivotItemModel m) => m.Title);
            lblContent.SetBinding(Label.TextColorProperty, (PivotItemModel m) => m.SelectedColor as object);

            BoxView bvBack = new BoxView() { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.FillAndExpand };
            bvBack.SetBinding(VisualElement.BackgroundColorProperty, (PivotItemModel m) => m.SelectedBackColor as object);
            // Spans (left, right, top, bottom) are end-exclusive, so columns 0 to 2 and both rows
            // are covered and the divider sits on the background.
            gUI.Children.Add(bvBack, 0, 3, 0, 2);
            gUI.Children.Add(lblContent, 1, 0);

            var bvHorBottomLine = UIFactory.CreateHorLine();
            // Covers columns 1 to 2, so the divider is indented 15 on the left only and reaches
            // the right edge.
            gUI.Children.Add(bvHorBottomLine, 1, 3, 1, 2);

            this.View = gUI;
        }
    }
    public class PriceFilterCell:ViewCell{
		public PriceFilterCell(){
			Grid gUI = new Grid { RowSpacing = 0 };
			gUI.RowDefinitions = new RowDefinitionCollection()
				{
					new RowDefinition(){Height=45},
					new RowDefinition(){Height=GridLength.Auto},
				};

			gUI.ColumnDefinitions = new ColumnDefinitionCollection()
				{
					new ColumnDefinition(){Width=15},
					new ColumnDefinition(){Width=new GridLength(1,GridUnitType.Star)},
					new ColumnDefinition(){Width=15},
				};

			// The fixed #333333 applies only until the SelectedColor binding below supplies a
			// value.
			Label lblContent = new Label() { FontSize = 14,TextColor=Color.FromHex("#333333") , VerticalOptions = LayoutOptions.CenterAndExpand };
			lblContent.SetBinding(Label.TextProperty, (PivotItemModel m) => m.Title);
			lblContent.SetBinding(Label.TextColorProperty, (PivotItemModel m) => m.SelectedColor as object);

			BoxView bvBack = new BoxView() { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.FillAndExpand };
			bvBack.SetBinding(VisualElement.BackgroundColorProperty, (PivotItemModel m) => m.SelectedBackColor as object);
			// Unlike FilterCell, only row 0 is covered, so the divider row keeps the grid's own
			// background.
			gUI.Children.Add(bvBack, 0, 3, 0, 1);
			gUI.Children.Add(lblContent, 1, 0);

			var bvHorBottomLine = UIFactory.CreateHorLine();
			gUI.Children.Add(bvHorBottomLine, 1, 3, 1, 2);

			this.View = gUI;
		}
	}
}
