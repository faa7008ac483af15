/*
 * Handles the overseas variant of the report-history screen on top of HistoryPageModel: status
 * counts and paged history come from the abroad calls of INewHouseService, and taps go to abroad
 * search, detail and house pages. Both loaders first await CheckNetWork(true) and stop quietly
 * when it reports no connection.
 */
using System;
using FenviVex.Common;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using FenviVex.Services.AbroadHouseSource;
using Xamarin.Forms;

namespace FenviVex.PageModels.AbroadHouseSource
{
    public class AbroadHistoryReportPageModel:HistoryPageModel
    {
        public AbroadHistoryReportPageModel(INewHouseService newHouseReport) : base(newHouseReport)
        {
            _newHouseReport = newHouseReport;
        }

        /// <summary>
        /// Being async void, callers cannot await this, so the status list is refreshed whenever
        /// the service call completes.
        /// </summary>
        protected override async void LoadHistoryStatuAsync()
        {
            var result = await CheckNetWork(true);
            if (!result)
            {
                return;

            }
            var statu = await _newHouseReport.GetAbroadReportHistoryStatu();
            RefeshStateList(statu);
        }

        public override async void  LoadAllHistory(int pageIndex)
        {
            var result = await CheckNetWork(true);
            if (!result)
            {
                return;
            }
            // The footer shows the loading text before the request starts, so it is visible while
            // the await is pending.
            IsFooterShow = true;
            FooterLabel = "加载中...";
            // The version is copied before the await so that it can be compared with the current
            // value once the page arrives.
            int loadVersion = _loadVersion;
            var history = await _newHouseReport.GetAbroadReportHistory(_StatusCode, pageIndex);
            // A page requested before the status tab changed belongs to the old filter.
            if (loadVersion != _loadVersion)
                return;
            RefreshListDate(history, pageIndex);
        }

        public override void HistoryDetail(ReportHistory item)
        {
            // Sets only the abroad flag on the item; opening the detail page is done in
            // GoHistoryDetail.
            item.IsAbroadHouse = true;
        }

        protected override void SearchBarStackLGerCommandFunc()
        {
            CoreMethods.PushPageModel<AbroadSearchReportPageModel>(true);
        }
        protected override void GoHistoryDetail(object item)
        {
            var history = item as ReportHistory;
            CoreMethods.PushPageModel<NewHouse.ReportDetailPageModel>(history, false, true);
        }

        protected override void CheckHouseSouseTapGerCommandFunc(object obj)
        {
            var history = obj as ReportHistory;
            //房源详情
            var data = new AbroadHouseData() {
                HouseId = history.ProjectId,
            };
            PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, data, true);
        }

        protected override void Declaration()
        {
            CoreMethods.PopPageModel(false, true);
        }
    }
}
