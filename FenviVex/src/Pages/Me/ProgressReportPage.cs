/*
 * Shows report progress in a pull-to-refresh ListView whose rows use ProgressReportCell. Its
 * items, refresh command and refreshing flag bind by name to ProgressReportListVDatas,
 * ProgressReportListFreshCommand and IsRefreshing on the ProgressReportPageModel in
 * BindingContext. Scrolling the last row into view requests the next batch of ten whenever the
 * current count is a multiple of ten.
 */
using System;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.PageModels.Me;
using Xamarin.Forms;
using FenviVex.Control;
using System.Linq;

namespace FenviVex.Pages.Me
{
    public class ProgressReportPage : BaseContentPage
	{
        public ListView ProgressReport_ListV
        {
            get { return _ProgressReport_ListV; }
            set
            {
                if (object.Equals(_ProgressReport_ListV, value)) return;
                _ProgressReport_ListV = value;
                OnPropertyChanged("ProgressReport_ListV");
            }

        }
        ListView _ProgressReport_ListV;

        /// <summary>
        /// Null until a ProgressReportPageModel is set as BindingContext; the appearing handler
        /// dereferences it directly.
        /// </summary>
        public ProgressReportPageModel ThisViewModel => BindingContext as ProgressReportPageModel;
        public ProgressReportPage()
		{
            this.TitleName = "报备进度";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            InitCtrls();
            ProgressReport_ListV.ItemTemplate = new DataTemplate(typeof(ProgressReportCell));
            ProgressReport_ListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "ProgressReportListVDatas");
            ProgressReport_ListV.SetBinding(ListView.RefreshCommandProperty, "ProgressReportListFreshCommand");
            ProgressReport_ListV.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            ProgressReport_ListV.ItemAppearing += ProgressReport_ListV_ItemAppearing;

            StackLayout stackl = new StackLayout
            {
                Spacing = 0,

                Children =
                {
                    baseLayout,
                    ProgressReport_ListV
                }


            };
            this.Content = stackl;
        }

        /// <summary>
        /// Rows are compared by id, so only the final row triggers loading. Example: with 30 rows
        /// loaded, row 30 appearing calls LoadProgressReportData(3, false), while 27 rows means the
        /// last batch was partial and no call is made.
        /// </summary>
        async void ProgressReport_ListV_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {

            var o = e.Item as ProgressReportModel;
            var lastItem = ThisViewModel.ProgressReportListVDatas.LastOrDefault();
            if (o.id == lastItem.id)
            {
                if (ThisViewModel.ProgressReportListVDatas.Count > 0)
                {
                    if (ThisViewModel.ProgressReportListVDatas.Count % 10 == 0)
                    {
                        await ThisViewModel.LoadProgressReportData(ThisViewModel.ProgressReportListVDatas.Count / 10, false);
                    }
                }

            }
        }
        public void InitCtrls()
        {
            // Only builds and configures the list; the constructor attaches the template, bindings
            // and appearing handler after this returns.
            ProgressReport_ListV = UIFactory.BuildListView();
            ProgressReport_ListV.HasUnevenRows = true;
            ProgressReport_ListV.IsPullToRefreshEnabled = true;
            ProgressReport_ListV.SeparatorVisibility = SeparatorVisibility.None;

        }
    }
}
