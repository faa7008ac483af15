/*
 * Builds a pull-to-refresh list page for hot houses, bound to HotHousePageModel, and loads more
 * entries as the user scrolls. The list's items, refresh state and refresh command come from the
 * view model's HotHouseList, HotRefresh and HotCommand. Tapped items go to GoDetail, and when the
 * last item appears the next page of ten may be fetched.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Helpers;
using FenviVex.PageModels;
using System;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.Pages
{
    public class HotHousePage : BaseContentPage
    {
        
        public HotHousePageModel ViewModel
        {
            get
            {
                // Null while BindingContext is not a HotHousePageModel, which List_ItemAppearing
                // checks before using it.
                return BindingContext as HotHousePageModel;
            }
        }

        public HotHousePage()
        {
            AnalyticsService.TrackEvent("HotHouse");
            BackgroundColor = Color.White;
            TitleName = "热门房源";
            InitTitleLayoutMargin("right", 40);

            //绑定ItemSource
            var list = UIFactory.BuildListView();

            list.SetBinding(ListView.ItemsSourceProperty, new Binding("HotHouseList", BindingMode.Default, null, null, null, null));
            list.SetBinding(ListView.IsRefreshingProperty, new Binding("HotRefresh", BindingMode.Default, null, null, null, null));
            list.SetBinding(ListView.RefreshCommandProperty, new Binding("HotCommand", BindingMode.Default, null, null, null, null));

            list.Footer = UIFactory.SetFotter();

            list.ItemTemplate = new DataTemplate(typeof(SecondHouseCell));
            list.ItemAppearing += List_ItemAppearing;

            list.ItemTapped += list_ItemTapped;

            var content = new StackLayout
            {
                Spacing = 0,
            };

            // Added before the list so it stacks above it with no spacing.
            content.Children.Add(baseLayout);
            content.Children.Add(list);

            Content = content;

        }

        void list_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.GoDetail(e.Item);   
        }

        //监测addtems
        async void List_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (ViewModel == null) {
                return;
            }
            var item = e.Item as Models.HouseSourceModel.SecondHandHouse;
            // Acts only when the item shown is the last in the list, matched by RealtyID.
            if (ViewModel.HotHouseList != null && ViewModel.HotHouseList.Count > 0 && item.RealtyID == ViewModel.HotHouseList.LastOrDefault().RealtyID)
            {
                // A count divisible by 10 is taken as a full last page, so more may exist: with 20
                // items the page index is 20 / 10 = 2.
                if (ViewModel.HotHouseList.Count > 0 && ViewModel.HotHouseList.Count % 10 == 0)
                {
                    var item2 = ViewModel.HotHouseList.Count / 10;
                    await ViewModel.GetHotHouseSource(item2, false);
                    ViewModel.IsFooterShow = false;
                }
                else if (ViewModel.HotHouseList.Count < 20)
                {
                    // A short list under 20 items ends without the end-of-list footer.
                    ViewModel.IsFooterShow = false;
                }
                else 
                {
                    // Otherwise, as with 23 items, the last page was short, so the footer shows
                    // that nothing more remains.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel ="没有更多了"; 
                }
            } 
        }
    }
}
