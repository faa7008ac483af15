/*
 * Backs an about page that shows the installed app version and whether the server offers a newer
 * release. The constructor stores the injected services, formats Version and starts the update
 * request without awaiting it. When a usable response arrives, the request stores it in
 * UpdateModel and sets the two update flags. GoUpdateCommand later passes the stored release link
 * to the download service.
 */
using System;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models.MimShopModel;
using FenviVex.Services;

namespace FenviVex.PageModels.Me
{
    public class AboutMePageModel : BasePageModel
    {
        #region 正常属性
        private string _version;

        public string Version
        {
            get { return _version; }
            set
            {
                // The equality guard means PropertyChanged fires only when the text actually
                // changes.
                if (string.Equals(_version, value) == true)
                {
                    return;
                }

                _version = value;
                RaisePropertyChanged(nameof(Version));
            }
        }

        private IPlatformService _platFormService;

        private IMeService _meServer;

        private ICheckUpdateAndDownload _UpdateServer;

        /// <summary>
        /// Starts as an empty model and is replaced only by a response that has both a version and
        /// a link.
        /// </summary>
        private CheckUpdateModel UpdateModel;
        #endregion
        
        #region 绑定属性
        
        /// <summary>
        /// Every assignment in this class sets this flag and IsShouldUpdate to opposite values.
        /// </summary>
        private bool _IsNoUpdate;
        public bool IsNoUpdate
        {
            get { return _IsNoUpdate; }
            set
            {
                if (_IsNoUpdate == value)
                {
                    return;
                }
                _IsNoUpdate = value;
                RaisePropertyChanged(nameof(IsNoUpdate));
            }
        }

        private bool _IsShouldUpdate;
        public bool IsShouldUpdate
        {
            get { return _IsShouldUpdate; }
            set
            {
                if (_IsShouldUpdate == value)
                {
                    return;
                }
                _IsShouldUpdate = value;
                RaisePropertyChanged(nameof(IsShouldUpdate));
            }
        }

        private Command _GoUpdateCommand;
        public Command GoUpdateCommand
        {
            get { return _GoUpdateCommand; }
            set
            {
                if (object.Equals(_GoUpdateCommand, value) == true)
                {
                    return;
                }
                _GoUpdateCommand = value;
                RaisePropertyChanged(nameof(GoUpdateCommand));
            }
        }
        #endregion

        #region 构造
        public AboutMePageModel(IPlatformService platServices, IMeService meSever, ICheckUpdateAndDownload updateServer)
        {
            _platFormService = platServices;
            _meServer = meSever;

            _UpdateServer = updateServer;
            UpdateModel = new CheckUpdateModel();

            Version = string.Format("版本号： V{0}",_platFormService.GetVersion());
            // Being async void, this call cannot be awaited, so the constructor carries on while
            // the request is pending.
            CheckUpdateOrDownloadFunc();

            GoUpdateCommand = new Command(GoUpdateCommandFunc);
            IsNoUpdate = true;
            IsShouldUpdate = false;
        }
        #endregion

        #region 事件处理
        private void GoUpdateCommandFunc()
        {
            // Before any usable response arrives, this is the link of the empty model created in
            // the constructor.
            string downloadLink = UpdateModel.releaseLink;
            _UpdateServer.DoCheckUpdateAndDownloadFunc(downloadLink);
        }
        #endregion

        #region 内部方法
        private async void CheckUpdateOrDownloadFunc()
        {
            // iOS sends 1 and Android sends 2; any other platform keeps the default of 1.
            int deviceTypeValue = 1;
            if (Device.RuntimePlatform == Device.iOS)
            {
                deviceTypeValue = 1;
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                deviceTypeValue = 2;
            }
            string currentVs = _platFormService.GetVersion();
            CheckUpdateModel model = await _meServer.GoUpdateAndDownload(deviceTypeValue, currentVs);        // 进入更新
            // A null model, or one missing its version or link, leaves UpdateModel and both flags
            // as they were.
            if (model != null && model.releaseVersion != null && model.releaseLink != null)
            {
                UpdateModel = model;
                // Versions are split at the dots and compared segment by segment as integers, with
                // missing segments counted as 0. For example, local "1.2.9" is older than server
                // "1.2.10", so an update is offered. int.Parse throws if a segment is not digits.
                if (CompareVersions(UpdateModel.releaseVersion, _platFormService.GetVersion()) > 0)
                {
                    IsNoUpdate = false;
                    IsShouldUpdate = true;
                }
                else
                {
                    IsNoUpdate = true;
                    IsShouldUpdate = false;
                }
            }
        }

        /// <summary>
        /// Returns a negative, zero or positive value in the manner of CompareTo, decided by the
        /// first segment that differs. For example, "2.0" against "2.0.0" gives n = 3, pads the
        /// missing third segment with 0 and returns 0. "1.3" against "1.2.9" returns 1 at i = 1
        /// without reading the third segment. A null argument throws at Split.
        /// </summary>
        internal static int CompareVersions(string a, string b)
        {
            string[] pa = a.Split('.');
            string[] pb = b.Split('.');
            int n = Math.Max(pa.Length, pb.Length);
            for (int i = 0; i < n; i++)
            {
                int x = i < pa.Length ? int.Parse(pa[i]) : 0;
                int y = i < pb.Length ? int.Parse(pb[i]) : 0;
                if (x != y)
                {
                    return x.CompareTo(y);
                }
            }
            return 0;
        }
        #endregion
    }
}
