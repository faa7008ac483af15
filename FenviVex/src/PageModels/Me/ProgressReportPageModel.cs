/*
 * Shows a paged list of progress reports from IMeService under the key "m04" and lets each item
 * open a report detail page. Loading clears the list on refresh and checks the network. It then
 * appends each fetched item after giving it a DoDetailLabCommand bound to DoDetailLabCommandFunc.
 * That handler takes a numeric ID from the text after the first backslash of the string the item
 * passes, and pushes ReportDetailPageModel with a ReportHistory carrying that ID. Appearing and
 * the refresh command both reload page 0 and await it.
 */
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using FenviVex.Common;
using Acr.UserDialogs;
using FenviVex.Services;
using FenviVex.Models;
using System;
using FenviVex.PageModels.NewHouse;

namespace FenviVex.PageModels.Me
{
    //进度报告串
    public class ProgressReportPageModel : BasePageModel
    {
        IMeService _meService;
        private Command _ProgressReportListFreshCommand;
        /// <summary>
        /// This instance is kept across loads: fetched items are added to it one by one rather than
        /// the collection being replaced.
        /// </summary>
        private ObservableCollection<ProgressReportModel> _ProgressReportListSource;
        public Command ProgressReportListFreshCommand
        {
            set
            {
                if (Equals(_ProgressReportListFreshCommand, value))
                    return;
                _ProgressReportListFreshCommand = value;
                RaisePropertyChanged(nameof(ProgressReportListFreshCommand));
            }
            get
            {
                return _ProgressReportListFreshCommand;
            }
        }

        public ObservableCollection<ProgressReportModel> ProgressReportListVDatas
        {
            set
            {
                if (Equals(_ProgressReportListSource, value))
                    return;
                _ProgressReportListSource = value;
                RaisePropertyChanged(nameof(ProgressReportListVDatas));
            }
            get
            {
                return _ProgressReportListSource;
            }

        }

        private bool _IsRefreshing;
        public bool IsRefreshing
        {
            set
            {
                if (_IsRefreshing == value)
                    return;
                _IsRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
            get
            {
                return _IsRefreshing;
            }
        }

        public ProgressReportPageModel(IMeService meService)
        {
            _meService = meService;
            ProgressReportListVDatas = new ObservableCollection<ProgressReportModel>();

            ProgressReportListFreshCommand = new Command(ProgressReportFreshFunc);

        }

        /// <summary>
        /// With refresh false, new items are appended after the existing ones, so the collection
        /// can hold several pages in a row.
        /// </summary>
        public async Task LoadProgressReportData(int pageIndex, bool refresh)
        {

            if (refresh)
            {
                ProgressReportListVDatas.Clear();
            }

            bool isOpen = await CheckNetWork(true);
            if (isOpen)
            {

                var tempPageInfo = await _meService.GetProgressReportListDatas("m04", pageIndex);


                // Every item gets its own command instance, and all of them point at the same
                // handler, which receives the item's string parameter.
                foreach (var item in tempPageInfo)
                {
                    item.DoDetailLabCommand = new Command<string>(DoDetailLabCommandFunc);
                    ProgressReportListVDatas.Add(item);
                }

            }

        }

        protected async override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            await this.LoadProgressReportData(0, true);
        }


        /// <summary>
        /// IsRefreshing is cleared only after the awaited load has completed.
        /// </summary>
        public async void ProgressReportFreshFunc()
        {
            await LoadProgressReportData(0, true);
            IsRefreshing = false;
        }

        public void DoDetailLabCommandFunc(string url)
        {
            // Null, empty or whitespace-only strings open nothing.
            if (string.IsNullOrWhiteSpace(url))
            {
                return;
            }

            // IndexOf finds the first backslash, despite the variable name. For example, for
            // "report\42" it returns 6, and the substring after it is "42".
            int lastIndex = url.IndexOf(@"\");
            if (lastIndex >= 0 && url.Length > lastIndex)
            {
                var testUrl = url.Substring(lastIndex + 1);
                int id = 0;
                // TryParse leaves id at 0 when the tail is not a whole integer, such as "42x", or
                // is empty because the string ends in a backslash.
                int.TryParse(testUrl, out id);

                // Only a positive ID opens the detail page. Zero or negative results do nothing.
                if (id > 0)
                {
                    ReportHistory item = new ReportHistory { ID = id };
                    CoreMethods.PushPageModel<ReportDetailPageModel>(item, false, true);
                }

            }
        }


    }
}
