/*
 * Shows a pull-to-refresh list of system announcements whose items, refresh command and refreshing
 * flag are bound to the page model held in BindingContext. The constructor builds the title bar
 * and the list, binds the list, then stacks both as the page content. When the last row appears,
 * the item count decides whether to load another page of ten or to change the footer.
 */
namespace FenviVex.Pages.Me
{
    using System;
    using Xamarin.Forms;
    using System.Linq;
    using FenviVex.Common;
    using FenviVex.Control;
    using FenviVex.PageModels.Me;

    public class SystemOfAnnouncementPage : BaseContentPage
    {
        ListView showSysMassListV;

        public SystemOfAnnouncementPageModel viewModel => BindingContext as SystemOfAnnouncementPageModel;

        public ListView ShowSysMassListV
        {
            get { return showSysMassListV; }
            set
            {
                // Assigning the same list again raises no change notification.
                if (Object.Equals(showSysMassListV, value))
                    return;
                showSysMassListV = value;
                OnPropertyChanged(nameof(ShowSysMassListV));
            }
        }

        public SystemOfAnnouncementPage()
        {
            this.TitleName = "系统公告";
            titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();
            // The list is created here, so this call must come before the bindings below.
            this.InitCtrls();

            ShowSysMassListV.SetBinding<SystemOfAnnouncementPageModel>(ItemsView<Cell>.ItemsSourceProperty, m => m.SysOfAnouncementListDatas);
            ShowSysMassListV.SetBinding<SystemOfAnnouncementPageModel>(ListView.RefreshCommandProperty, m => m.SysOfAnouncementListFreshCommand);
            ShowSysMassListV.SetBinding<SystemOfAnnouncementPageModel>(ListView.IsRefreshingProperty, m => m.IsRefreshing);

            StackLayout stackLayout = new StackLayout() { Spacing = 0, Children = { baseLayout, ShowSysMassListV } };
            Content = stackLayout;
        }

        void InitCtrls()
        {
            ShowSysMassListV = UIFactory.BuildListView();
            ShowSysMassListV.IsPullToRefreshEnabled = true;
            ShowSysMassListV.Footer = UIFactory.SetFotter();
            ShowSysMassListV.HasUnevenRows = true;
            ShowSysMassListV.IsEnabled = true;
            ShowSysMassListV.ItemTemplate = new DataTemplate(typeof(SystemOfAnnouncementCell));
            ShowSysMassListV.ItemAppearing += ShowSysMassListV_ItemAppearing;
        }

        async void ShowSysMassListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var _item = e.Item as Models.SystemOfAnnouncementModel;
            if (_item.id == viewModel.SysOfAnouncementListDatas.LastOrDefault().id)
            {
                // A full multiple of ten suggests more may exist: with 20 items, 20 / 10 = 2 is
                // passed as the next page index.
                if (viewModel.SysOfAnouncementListDatas.Count > 0 && viewModel.SysOfAnouncementListDatas.Count % 10 == 0)
                {
                    await viewModel.SysOfAnouncementListData(viewModel.SysOfAnouncementListDatas.Count / 10, false);
                }
                else if (viewModel.SysOfAnouncementListDatas.Count < 10)
                {
                    viewModel.IsFooterShow = false;
                }
                else
                {
                    viewModel.IsFooterShow = true;
                    viewModel.FooterLabel = "没有更多了";
                }
            }
        }
    }
}
