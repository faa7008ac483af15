/*
 * Backs the confirmation screen shown after a new-house report is submitted. Init turns the
 * ReportResult it receives into display labels for the report number and for the reporter's name,
 * taken from Settings. The constructor starts loading the "ad02" advertisement in the background
 * and wires three commands: open the report history, return to the listing, and follow the ad. The
 * two navigation handlers and the ad loader are virtual and may be overridden.
 */
using System;
using System.Threading.Tasks;
using FenviVex.Models.NewHouse;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Helpers;
using FenviVex.Services;
using FenviVex.Common;

namespace FenviVex.PageModels.NewHouse
{
    public class CommitHoseReportPageModel : BasePageModel
    {

        private Command _adLink;
        /// <summary>
        /// 广告位点击
        /// </summary>
        public Command ADLink
        {
            get { return _adLink; }
            set
            {
                if (Equals(_adLink, value))
                    return;
                _adLink = value;
                RaisePropertyChanged("ADLink");
            }
        }

        private Command _goBackToHistoryRreportComm;
        /// <summary>
        /// 查看报备情况点击
        /// </summary>
        public Command GoBackToHistoryRreportComm
        {
            get { return _goBackToHistoryRreportComm; }
            set
            {
                if (Equals(_goBackToHistoryRreportComm, value))
                    return;
                _goBackToHistoryRreportComm = value;
                RaisePropertyChanged("GoBackToHistoryRreportComm");
            }
        }

        private Command _goBackToNewHouseListComm;
        /// <summary>
        /// 返回新房列表
        /// </summary>
        public Command GoBackToNewHouseListComm
        {
            get { return _goBackToNewHouseListComm; }
            set
            {
                if (Equals(_goBackToNewHouseListComm, value))
                    return;
                _goBackToNewHouseListComm = value;
                RaisePropertyChanged("GoBackToNewHouseListComm");
            }
        }


        private string _postId;
        public string PostId
        {
            get { return _postId; }
            set
            {
                if (string.Equals(_postId, value, StringComparison.Ordinal))
                    return;
                _postId = value;
                RaisePropertyChanged("PostId");
            }
        }

        private string _postName;
        public string PostName
        {
            get { return _postName; }
            set
            {
                if (string.Equals(_postName, value, StringComparison.Ordinal))
                    return;
                _postName = value;
                RaisePropertyChanged("PostName");
            }
        }

        private Uri _adImage;
        public Uri AdImage
        {
            get { return _adImage; }
            set
            {
                if (Equals(_adImage, value))
                    return;
                _adImage = value;
                RaisePropertyChanged("AdImage");
            }
        }

        /// <summary>
        /// Filled from the ad's ExternalUrl for binding; ADLinkCommFunc passes the whole ad object
        /// to AdLinkJump rather than this string.
        /// </summary>
        string adLinkUrl;

        public string AdLinkUrl
        {
            get { return adLinkUrl; }
            set
            {
                if (string.Equals(adLinkUrl, value, StringComparison.Ordinal))
                    return;
                adLinkUrl = value;
                RaisePropertyChanged("AdLinkUrl");
            }
        }

        /// <summary>
        /// The ReportResult received in Init; protected so derived page models can read it.
        /// </summary>
        protected FenviVex.Models.NewHouse.ReportResult model;
        /// <summary>
        /// Set by GetAdvertisementImageFunc; it stays null until the request completes, or stays
        /// null if the request fails, and ADLinkCommFunc passes it on as is.
        /// </summary>
        FenviVex.Models.AdUnit ad;
        MainService _mainService;
        public CommitHoseReportPageModel(MainService service)
        {
            _mainService = service;

            GoBackToHistoryRreportComm = new Command(GoBackToHistoryRreportCommFunc);

            GoBackToNewHouseListComm = new Command(GoBackToNewHouseListCommFunc);

            // Not awaited, so the constructor returns before the ad arrives; AdImage and AdLinkUrl
            // reach the view later through change notifications.
            GetAdvertisementImageFunc();

            ADLink = new Command(ADLinkCommFunc);
        }


        /// <summary>
        /// 查看报备详情
        /// </summary>
        protected virtual void GoBackToHistoryRreportCommFunc()
        {
            // The history page is pushed first, and then this page is removed from the stack, so
            // going back from the history page skips this confirmation.
            CoreMethods.PushPageModel<HistoryPageModel>(Animate);
            CoreMethods.RemoveFromNavigation<CommitHoseReportPageModel>();
        }

        /// <summary>
        /// 返回新房列表
        /// </summary>
        protected virtual void GoBackToNewHouseListCommFunc()
        {
            // Removes the detail page beneath this one first, so the unanimated pop below lands on
            // the page that preceded the detail page.
            CoreMethods.RemoveFromNavigation<NewHouseDetailPageModel>();

            CoreMethods.PopPageModel(false);
        }

        public override void Init(object initData)
        {
            base.Init(initData);

            // initData is expected to be a ReportResult; another type makes model null, and the
            // ReportID access then throws.
            if (initData != null)
            {
                model = initData as ReportResult;
                PostId = "报备编号： " + model.ReportID.ToString();

                // The reporter's name is read from Settings once, when Init runs.
                PostName = "    报备人    ： " + Settings.Name;
            }


        }

        /// <summary>
        /// Empty ImageUrl or ExternalUrl values are skipped, leaving the previous values in place.
        /// Any failure, including a malformed image URL, is swallowed and leaves the remaining ad
        /// fields unset.
        /// </summary>
        public virtual async Task GetAdvertisementImageFunc()
        {
            try
            {
                ad = await _mainService.GetAd("ad02");
                if (ad != null)
                {
                    if (!string.IsNullOrEmpty(ad.ImageUrl))
                    {
                        AdImage = new Uri(ad.ImageUrl);
                    }
                    if (!string.IsNullOrEmpty(ad.ExternalUrl))
                    {
                        AdLinkUrl = ad.ExternalUrl;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        void ADLinkCommFunc()
        {
            // The analytics event is recorded before navigation, even when ad is still null.
            UmengAnalytics.TrackEvent("广告位-新房报备完成");
            AdLinkJump(ad);
        }

    }

}
