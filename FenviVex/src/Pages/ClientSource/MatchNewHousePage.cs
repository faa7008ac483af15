/*
 * Builds a display-only page of matched new-house listings: a title bar, a no-match label and a
 * list of MatchNewHouseCell rows bound to HouseList. Unlike the other matching pages it wires no
 * tap, refresh or paging handlers, so the list shows only what the model puts in HouseList.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.ClientSource;
using FenviVex.Control.ClientSource;

namespace FenviVex.Pages.ClientSource
{
    public class MatchNewHousePage : BaseContentPage
    {
        public MatchNewHousePageModel ViewModel
        {
            get
            {
                return BindingContext as MatchNewHousePageModel;
            }
        }
        public MatchNewHousePage()
        {
            TitleName = "匹配新房房源";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            var villageList = UIFactory.BuildListView();
            villageList.Margin = new Thickness(0, 10, 0, 0);
            villageList.Footer = UIFactory.SetFotter();
            villageList.ItemTemplate = new DataTemplate(typeof(MatchNewHouseCell));
            villageList.SetBinding(ListView.ItemsSourceProperty, "HouseList");
            var noHouseLable = new Label()
            {
                Text = "没有相匹配的房源",
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 5),
            };
            // Visibility follows the model's TagVisible, and the label sits between the title
            // layout and the list in the stack, so it appears above any rows.
            noHouseLable.SetBinding(IsVisibleProperty, "TagVisible");
            var lay = new StackLayout();
            lay.Children.Add(baseLayout);
            lay.Children.Add(noHouseLable);
            lay.Children.Add(villageList);
            this.Content = lay;
        }

    }
}
