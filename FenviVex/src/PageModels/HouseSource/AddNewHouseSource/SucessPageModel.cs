/*
 * Backs the page shown after a house source is saved. Init stores the AddHouseSourceModel, splits
 * its HouseNumber into an ID and a display number, and then awaits GetAd. GetAd fetches one ad
 * unit through IMainService and exposes its image and link, ignoring any failure. The commands log
 * analytics events tagged with the parsed ID before pushing the detail, image-upload, certificate,
 * house-code or ad pages. The detail command also removes this page from navigation, so going back
 * from the detail page does not return here.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Helpers;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using FenviVex.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class SucessPageModel : BasePageModel
    {
        #region Commands
        private Command _goDetail;

        public Command GoDetailCommand
        {
            get { return _goDetail; }
            set
            {
                if (Equals(_goDetail, value))
                {
                    return;
                }

                _goDetail = value;
                RaisePropertyChanged("GoDetailCommand");
            }
        }

        private Command _upLoad;

        public Command UpLoadCommand
        {
            get { return _upLoad; }
            set
            {
                if (Equals(_upLoad, value))
                {
                    return;
                }

                _upLoad = value;
                RaisePropertyChanged("UpLoadCommand");
            }
        }

        private Command _certificate;

        public Command CertificateCommand
        {
            get { return _certificate; }
            set
            {
                if (Equals(_certificate, value))
                {
                    return;
                }

                _certificate = value;
                RaisePropertyChanged("CertificateCommand");
            }
        }

        private Command _houseCode;

        public Command HouseCodeCommand
        {
            get { return _houseCode; }
            set
            {
                if (Equals(_houseCode, value))
                {
                    return;
                }

                _houseCode = value;
                RaisePropertyChanged("HouseCodeCommand");
            }
        }


		private Command _goAd;

		public Command GoAdCommand
		{
			get { return _goAd; }
			set
			{
				if (Equals(_goAd, value))
				{
					return;
				}

				_goAd = value;
				RaisePropertyChanged("GoAdCommand");
			}
		}

        #endregion
       /// <summary>
       /// Holds the model passed to Init; GoDetailPage reads its tradeType to pick the detail page.
       /// </summary>
       public AddHouseSourceModel _houseSource;
        private string _person;
        public string Person
        {
            get { return _person; }
            set
            {
                if (string.Equals(_person, value))
                {
                    return;
                }

                _person = value;
                RaisePropertyChanged("Person");
            }
        }

        private string _number;
        public string Number
        {
            get { return _number; }
            set
            {
                if (string.Equals(_number, value))
                {
                    return;
                }

                _number = value;
                RaisePropertyChanged("Number");
            }
        }
	    /// <summary>
	    /// Backing field for the service property below; the constructor assigns it once.
	    /// </summary>
	    private IMainService _mainServiceField;

	    public IMainService _mainService
	    {
	        get { return _mainServiceField; }
            set
            {
                if (Equals(_mainServiceField, value))
                {
                    return;
                }

                _mainServiceField = value;
                RaisePropertyChanged("_mainService");
            }
        }
	    private Uri _adImage;

	    public Uri AdImage
	    {
	        get { return _adImage; }
	        set
	        {
	            if (Equals(_adImage, value))
	            {
                    return;
	            }

                _adImage = value;
	            RaisePropertyChanged("AdImage");
	        }
	    }

	    private string _adLinkUrl;

	    public string AdLinkUrl
        {
	        get { return _adLinkUrl; }
	        set
	        {
	            if (string.Equals(_adLinkUrl, value))
	            {
                    return;
	            }

                _adLinkUrl = value;
	            RaisePropertyChanged("AdLinkUrl");
	        }
	    }

        /// <summary>
        /// Starts as an empty AdUnit from the constructor; GetAd replaces it with the service
        /// result, which may be null.
        /// </summary>
        private AdUnit _item;

        public AdUnit aditem
        {
            get { return _item; }
            set
            {
                if (Equals(_item, value))
                {
                    return;
                }

                _item = value;
                RaisePropertyChanged("aditem");
            }
        }
        public SucessPageModel(IMainService service)
        {
            _mainService = service;
            // Person is read once from Settings at construction and is not refreshed later.
            Person = Settings.Name;
            GoDetailCommand = new Command(GoDetailPage);
            UpLoadCommand = new Command(UploadImage);
            CertificateCommand = new Command(GoCertificate);
            HouseCodeCommand = new Command(GoHouseCode);
            GoAdCommand = new Command(GoAd);
            aditem = new AdUnit();
        }

        private void GoHouseCode(object obj)
        {
            CoreMethods.PushPageModel<HouseCodePageModel>( Animate);
        }

        private void GoCertificate(object obj)
        {
            CoreMethods.PushPageModel<CertificatePageModel>( Animate);
        }

        /// <summary>
        /// Logs the ad tap, then hands the current aditem to AdLinkJump, whatever GetAd left in it.
        /// </summary>
        private void GoAd()
        {
			UmengAnalytics.TrackEvent("广告位-新增房源完成");
            AdLinkJump(aditem);
        }

        /// <summary>
        /// Logs the event with the house ID, then opens the upload page with an AddImageInput
        /// carrying only that ID; the ID is 0 if HouseNumber was empty.
        /// </summary>
        private async void UploadImage(object obj)
        {
            var dir = new Dictionary<string, string>();
            dir.Add("房源编号", _houseId.ToString());
            UmengAnalytics.TrackEvent("新增房源完成-上传实勘", dir);
            var inp = new AddImageInput();
            inp.HouseID = _houseId;
            await CoreMethods.PushPageModel<UploadImagePageModel>(inp, false, Animate);
        }

        /// <summary>
        /// Every branch builds a HouseDetailInput with HasDetail false and a SecondHandHouse
        /// carrying only RealtyID. Lease houses open LeaseHouseDetailPageModel; second-hand and
        /// every other trade type open SecondHandDetailPageModel.
        /// </summary>
        private void GoDetailPage(object obj)
        {
            var dir = new Dictionary<string, string>();
            dir.Add("房源编号", _houseId.ToString());
            UmengAnalytics.TrackEvent("新增房源完成-查看详情", dir);
            if (_houseSource.AddHouseModel.tradeType==(int)BusinessType.SecondHandHouse)
            {
                var model = new Models.HouseSourceModel.SecondHandHouse();
                model.RealtyID = _houseId;
                var inpu = new Models.HouseSourceModel.HouseDetailInput();
                inpu.HasDetail = false;
                inpu.SimpleDetail = model;
                CoreMethods.PushPageModel<SecondHandDetailPageModel>(inpu, false, true);
                // Removing this page after the push means the back button on the detail page skips
                // the success page.
                CoreMethods.RemoveFromNavigation<SucessPageModel>(true);

            }else if
            (_houseSource.AddHouseModel.tradeType == (int)BusinessType.LeaseHouse)
            {
                var model = new Models.HouseSourceModel.SecondHandHouse();
                model.RealtyID = _houseId;
                var inpu = new Models.HouseSourceModel.HouseDetailInput();
                inpu.HasDetail = false;
                inpu.SimpleDetail = model;
                CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(inpu, false, true);
                CoreMethods.RemoveFromNavigation<SucessPageModel>(true);
            }else
            {
                var model = new Models.HouseSourceModel.SecondHandHouse();
                model.RealtyID = _houseId;
                var inpu = new Models.HouseSourceModel.HouseDetailInput();
                inpu.HasDetail = false;
                inpu.SimpleDetail = model;
                CoreMethods.PushPageModel<SecondHandDetailPageModel>(inpu, false, true);
                CoreMethods.RemoveFromNavigation<SucessPageModel>(true);
            }
        }

        /// <summary>
        /// Parsed from HouseNumber in Init; it stays 0 when no number was supplied.
        /// </summary>
        private int _houseId;
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData!=null)
            {
                _houseSource = initData as AddHouseSourceModel;
                // HouseNumber is read as "id,number". For example, "1024,A-88" gives _houseId 1024
                // and Number "A-88". Only the first two parts are used, and int.Parse throws if
                // the first part is not an integer.
                if (!string.IsNullOrEmpty(_houseSource.HouseNumber))
                {
                    Number = _houseSource.HouseNumber.Split(',')[1];
                    _houseId = int.Parse(_houseSource.HouseNumber.Split(',')[0]);
                }
               
            }
            // The ad is loaded even when initData is null.
            await GetAd();
        }

        /// <summary>
        /// Requests the ad unit keyed "ad03". The image and link are set only when their strings
        /// are non-empty, so otherwise they keep earlier values. Any exception is caught and
        /// dropped, leaving whatever aditem had been assigned by then.
        /// </summary>
        public async Task GetAd()
        {
            try
            {
                aditem = await _mainService.GetAd("ad03");

                if (aditem != null)
                {
                    if (!string.IsNullOrEmpty(aditem.ImageUrl))
                    {
                        // new Uri throws on a string that is not an absolute URI; the catch below
                        // absorbs it, so the link assignment that follows is skipped as well.
                        AdImage = new Uri(aditem.ImageUrl);
                    }

                    if (!string.IsNullOrEmpty(aditem.ExternalUrl))
                    {
                        AdLinkUrl = aditem.ExternalUrl;
                    }

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
