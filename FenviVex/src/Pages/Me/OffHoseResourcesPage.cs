/*
 * Lists off-shelf housing entries in a pull-to-refresh ListView whose rows use
 * OffHoseResourcesCell. The list binds by name to OffHouseListDatas, OffHouseListFreshCommand and
 * IsRefreshing on the OffHoseResourcesPageModel in BindingContext. Paging is driven by
 * ItemAppearing: when the last loaded row scrolls into view, the page asks the model for the next
 * batch of ten.
 */
using System;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.Me;
using Xamarin.Forms;

using FenviVex.Models;
using System.Collections.ObjectModel;
using System.Linq;

namespace FenviVex.Pages.Me
{
    public class OffHoseResourcesPage : BaseContentPage
    {
        public ListView ShowHoseListV
        {
            get { return _ShowHoseListV; }
            set
            {
                if (object.Equals(_ShowHoseListV, value)) return;
                _ShowHoseListV = value;
                OnPropertyChanged("ShowHoseListV");
            }
        }
        ListView _ShowHoseListV;
        public ObservableCollection<OffHouseResModel> LisVItemSData
        {
            get { return _LisVItemSData; }
            set
            {
                if (object.Equals(_LisVItemSData, value)) return;
                _LisVItemSData = value;
                OnPropertyChanged("LisVItemSData");
            }
        }
        ObservableCollection< OffHouseResModel> _LisVItemSData;



        public OffHoseResourcesPageModel ViewModel => BindingContext as OffHoseResourcesPageModel;

        public OffHoseResourcesPage()
        {
            BackgroundColor = Color.White;
            titleThickness= new Thickness(0,0,40,0);
            this.TitleName = "下架房源";
            InitTitleLayout();
            initCtrls();
            // The template, bindings and handler are attached here rather than in initCtrls, so
            // they must follow that call, which creates the list.
            ShowHoseListV.ItemTemplate = new DataTemplate(typeof(OffHoseResourcesCell));
            ShowHoseListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "OffHouseListDatas");
            ShowHoseListV.SetBinding(ListView.RefreshCommandProperty, "OffHouseListFreshCommand");
            ShowHoseListV.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            ShowHoseListV.ItemAppearing += ShowHoseListV_ItemAppearing;
            var stackl = new StackLayout
            {
                Spacing = 0,
                Children ={
                    baseLayout,
                    ShowHoseListV
                }

            };

            Content = stackl;
        }

        /// <summary>
        /// Infinite-scroll trigger: a load is requested only for the last row and only when the row
        /// count is an exact multiple of 10, so a batch shorter than ten stops further requests.
        /// Example: with 20 rows, the twentieth row appearing calls LoadOffHouseData(2, false);
        /// with 25 rows nothing more is loaded.
        /// </summary>
        async void ShowHoseListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var o = e.Item as OffHouseResModel;
            var lastItem = ViewModel.OffHouseListDatas.LastOrDefault();
            if (o.ID == lastItem.ID)
            {
                if (ViewModel.OffHouseListDatas.Count > 0)
                {
                    if (ViewModel.OffHouseListDatas.Count % 10 == 0)
                    {
                        await ViewModel.LoadOffHouseData(ViewModel.OffHouseListDatas.Count / 10, false);
                    }
               
                }

            }
        }

        public void initCtrls()
        {
            // Only builds and configures the list; the constructor binds it after this returns.
            ShowHoseListV = UIFactory.BuildListView();
            ShowHoseListV.IsPullToRefreshEnabled = true;
            ShowHoseListV.HasUnevenRows = true;
            ShowHoseListV.SeparatorVisibility = SeparatorVisibility.None;
            ShowHoseListV.IsEnabled = true;

        }

    }
}
