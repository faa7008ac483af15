/*
 * Backs the personal profile screen. It exposes bindable user details, real-name verification
 * state, a new-message count, an ad slot and navigation commands, and raises a change notification
 * for each. Init fills the name, phone, city/title line and avatar from Settings, then loads the
 * ad when the network check passes. Each "PageStart" message received through MessagingCenter
 * refreshes the message count, then the verification state, then the phone. Changing the avatar
 * runs from picking or capturing a photo, through resizing and an Azure blob upload, to a server
 * call that returns the avatar URL the page displays.
 */
namespace FenviVex.PageModels.Me
{
    #region

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using FenviVex.Common;
    using FenviVex.Models;
    using System.Threading.Tasks;
    using Models.User;
    using Helpers;
    using FenviVex.Services;
    using PageModels.Authentication;
    using Microsoft.WindowsAzure.Storage;
    using Microsoft.WindowsAzure.Storage.Blob;
    using Plugin.Media;
    using Plugin.Media.Abstractions;
    using Xamarin.Forms;
	#endregion

	/// <summary>
	/// Me page model.
	/// </summary>
	public class MePageModel : BasePageModel
	{
		
		/// <summary>
		/// Supplies the avatar storage details, the avatar update call and the verification status;
		/// set once in the constructor.
		/// </summary>
		private IMeService _meService;

		/// <summary>
		/// Backing field for _mainService, the source of the message count and the ad data.
		/// </summary>
		private IMainService _mainServiceField;
		/// <summary>
		/// A notifying property named with a leading underscore; its setter raises PropertyChanged
		/// under that same name. Like every setter in this class, it raises nothing when the value
		/// is unchanged.
		/// </summary>
		public IMainService _mainService 
		{ 
			get 
			{ 
				return _mainServiceField; 
			} 
			set 
			{ 
				if (object.Equals(_mainServiceField, value)) 
				{ 
					return; 
				} 
				_mainServiceField = value; 
				RaisePropertyChanged("_mainService"); 
			} 
		}

		private IPlatformService _platformServiceField;
		/// <summary>
		/// Performs the image resizing that ResizeImage relies on; notifies the same way as
		/// _mainService.
		/// </summary>
		public IPlatformService _platformService 
		{ 
			get 
			{ 
				return _platformServiceField; 
			} 
			set 
			{ 
				if (object.Equals(_platformServiceField, value)) 
				{ 
					return; 
				} 
				_platformServiceField = value; 
				RaisePropertyChanged("_platformService"); 
			} 
		}

		private ImageSource _userHead ;
		/// <summary>
		/// Falls back to a bundled file when Settings holds no head URL, and is replaced by the
		/// server-returned URL after a successful upload.
		/// </summary>
		public ImageSource UserHead
		{ 
			get { return _userHead; } 
			set { if (object.Equals(_userHead, value)) { return; } _userHead = value; RaisePropertyChanged("UserHead"); } 
		}

		/// <summary>
		/// The name.
		/// </summary>
		private string _name;
        public string Name
        {
            get { return _name; }
            // The ordinal comparison means a value that differs only in case still counts as a
            // change and notifies.
            set { if (string.Equals(_name, value, StringComparison.Ordinal)) { return; } _name = value; RaisePropertyChanged("Name"); }
        }

		/// <summary>
		/// The mobile phone.
		/// </summary>
	    private string _mobilePhone;
        public string MobilePhone
        {
            get { return _mobilePhone; }
            set { if (string.Equals(_mobilePhone, value, StringComparison.Ordinal)) { return; } _mobilePhone = value; RaisePropertyChanged("MobilePhone"); }
        }

		/// <summary>
		/// The info.
		/// </summary>
        private string _info;
        public string Info
        {
            get { return _info; }
            set { if (string.Equals(_info, value, StringComparison.Ordinal)) { return; } _info = value; RaisePropertyChanged("Info"); }
        }

		/// <summary>
		/// The new messages.
		/// </summary>
        private string _newNessages;
        /// <summary>
        /// Held as text: GetMessageNumber stores "0" when the server sends nothing, and
        /// MessageNumberVisible is derived by comparing against that exact string.
        /// </summary>
        public string NewMessageNumber
        {
			get { return _newNessages; }
			set { if (string.Equals(_newNessages, value, StringComparison.Ordinal)) { return; } _newNessages = value; RaisePropertyChanged("NewMessageNumber"); }
        }

		/// <summary>
		/// Whether the new message number is visible.
		/// </summary>
        private bool _messageNumberVisible;
        public bool MessageNumberVisible
        {
			get { return _messageNumberVisible; }
			set { if (_messageNumberVisible == value) { return; } _messageNumberVisible = value; RaisePropertyChanged("MessageNumberVisible"); }
        }

		private Command _change;
        public Command ChooseCommand
		{
			get { return _change; }
			set { if (object.Equals(_change, value)) { return; } _change = value; RaisePropertyChanged("ChooseCommand"); }
		}

		private string _realNameStatuStr;
        public string RealNameStatuStr
        {
            get { return _realNameStatuStr; }
            set { if (string.Equals(_realNameStatuStr, value, StringComparison.Ordinal)) { return; } _realNameStatuStr = value; RaisePropertyChanged("RealNameStatuStr"); }
        }

		private int _realNameStatu;
        /// <summary>
        /// Mirrors the server status (0–3) that CheckRealName sets; GoRealNamePage reads it to
        /// choose a page, and it stays 0 until a status arrives.
        /// </summary>
        public int RealNameStatu
        {
			get { return _realNameStatu; }
			set { if (_realNameStatu == value) { return; } _realNameStatu = value; RaisePropertyChanged("RealNameStatu"); }
        }

		/// <summary>
		/// Gets the real name statu color.
		/// </summary>
		/// <value>The real name statu color.</value>
		private Color _realNameStatuColor;
		public Color RealNameStatuColor
        {
			get { return _realNameStatuColor; }
			// Compared by value, so reassigning the same colour raises no notification.
			set { if (EqualityComparer<Color>.Default.Equals(_realNameStatuColor, value)) { return; } _realNameStatuColor = value; RaisePropertyChanged("RealNameStatuColor"); }
        }

		/// <summary>
		/// Gets the go real name command.
		/// </summary>
		/// <value>The go real name command.</value>
		private Command _goRealname;
		public Command GoRealNameCommand
		{
			get { return _goRealname; }
			set { if (object.Equals(_goRealname, value)) { return; } _goRealname = value; RaisePropertyChanged("GoRealNameCommand"); }
		}

		private AdUnit _ad;
		/// <summary>
		/// Starts as the empty AdUnit made in the constructor and is replaced by whatever GetAd
		/// fetches, including null; OpenAdLink passes this object on.
		/// </summary>
		public AdUnit ad
		{ 
			get { return _ad; } 
			set { if (object.Equals(_ad, value)) { return; } _ad = value; RaisePropertyChanged("ad"); } 
		}

		private Uri _adImage;
        /// <summary>
        /// AdImage and AdLinkUrl are only updated together, when the fetched ad has an image URL.
        /// </summary>
        public Uri AdImage
        {
			get { return _adImage; }
			set { if (object.Equals(_adImage, value)) { return; } _adImage = value; RaisePropertyChanged("AdImage"); }
        }

		private string _adUrl;
        public string AdLinkUrl
        {
			get { return _adUrl; }
			set { if (string.Equals(_adUrl, value, StringComparison.Ordinal)) { return; } _adUrl = value; RaisePropertyChanged("AdLinkUrl"); }
        }

		private Command _adLink;
        public Command ADLink
        {
			get { return _adLink; }
			set { if (object.Equals(_adLink, value)) { return; } _adLink = value; RaisePropertyChanged("ADLink"); }
        }

		private Command _goAboutCommand;
        public Command GoAboutCommand
		{
			get { return _goAboutCommand; }
			set { if (object.Equals(_goAboutCommand, value)) { return; } _goAboutCommand = value; RaisePropertyChanged("GoAboutCommand"); }
		}

		private Command _feedBackCommand;
        public Command FeedBackCommand
		{
			get { return _feedBackCommand; }
			set { if (object.Equals(_feedBackCommand, value)) { return; } _feedBackCommand = value; RaisePropertyChanged("FeedBackCommand"); }
		}

		private Command _contactCommand;
        public Command ContactCommand
		{
			get { return _contactCommand; }
			set { if (object.Equals(_contactCommand, value)) { return; } _contactCommand = value; RaisePropertyChanged("ContactCommand"); }
		}

		private Command _messageCommand;
        public Command MessageCommand
		{
			get { return _messageCommand; }
			set { if (object.Equals(_messageCommand, value)) { return; } _messageCommand = value; RaisePropertyChanged("MessageCommand"); }
		}

		private Command _kuSchoolCommandHome;
		public Command KuSchoolCommandHome
		{
			get { return _kuSchoolCommandHome; }
			set { if (object.Equals(_kuSchoolCommandHome, value)) { return; } _kuSchoolCommandHome = value; RaisePropertyChanged("KuSchoolCommandHome"); }
		}

		private Command _settingCommand;
        public Command SettingCommand
        {
			get { return _settingCommand; }
			set { if (object.Equals(_settingCommand, value)) { return; } _settingCommand = value; RaisePropertyChanged("SettingCommand"); }
        }

		private Command _serviceCommand;
		public Command ServiceCommand
		{
			get { return _serviceCommand; }
			set { if (object.Equals(_serviceCommand, value)) { return; } _serviceCommand = value; RaisePropertyChanged("ServiceCommand"); }
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="FenviVex.PageModels.Me.MePageModel"/> class.
		/// </summary>
		public MePageModel(IMeService meService,IMainService mainService,IPlatformService platformService)
        {
			_meService = meService;
			_mainService = mainService;
			_platformService = platformService;
			// Gives ADLink an object to pass before any ad fetch has completed.
			ad = new AdUnit();
			ChooseCommand = new Command(ChooseHead);
			GoRealNameCommand = new Command(GoRealNamePage);
			GoAboutCommand = new Command(GoAbout);
			FeedBackCommand = new Command(GoFeedBack);
			ServiceCommand = new Command(GoService);
			ContactCommand = new Command(GoContact);
			SettingCommand = new Command(GoSetting);
			MessageCommand = new Command(GoMessage);
			ADLink = new Command(OpenAdLink);
            // Each "PageStart" message sent with a string sender triggers PageStart, which
            // refreshes the page state.
            MessagingCenter.Subscribe<string>(this, "PageStart", PageStart);
		}

		#region 前往实名页面
		void GoRealNamePage(object obj)
		{
            // Statuses 0 and 2 open the authentication page and 3 opens the under-review page,
            // each passing the status value as the first argument. Status 1 and any other value do
            // nothing.
            switch (RealNameStatu)
            {
                case 0:
                    CoreMethods.PushPageModel<AuthenticationPageModel>(0, false, true);
                    break;
                case 2:
					CoreMethods.PushPageModel<AuthenticationPageModel>(2, false, true);
                    break;
                case 3:
                    CoreMethods.PushPageModel<UnderReviewPageModel>(3, false, true);
                    break;
            }
		}
		#endregion

		#region 页面显示监听

		async void PageStart(string obj)
        {
            // The count request completes before the verification request starts, because each
            // call is awaited in turn.
            await GetMessageNumber();
            await CheckRealName();
            // Re-reads the phone from Settings on every refresh and shows placeholder text when it
            // is empty.
            MobilePhone = string.IsNullOrEmpty(Settings.Mobile) ? "未知" : Settings.Mobile;
        }
		#endregion
        
		public override async void Init(object initData)
        {
            base.Init(initData);

            // Any exception here is swallowed, for example a Settings.Head value that new Uri
            // rejects. It also skips GetData, so the ad is not loaded.
            try
            {
				Name = Settings.Name;
				MobilePhone = string.IsNullOrEmpty(Settings.Mobile) ? "未知" : Settings.Mobile;
				// For example, city A and title B give "A - B"; empty or null settings still yield
				// " - ".
				Info = Settings.City + " - " + Settings.UserTitle;
                UserHead = string.IsNullOrEmpty(Settings.Head) ? ImageSource.FromFile("avatar.png") : ImageSource.FromUri(new Uri(Settings.Head));
				await GetData();
            }
            catch(Exception)
            {
            }
        }

		#region 从服务端获取后台数据
		 async Task GetData()
         {
            
               // Only the ad is loaded here; the message count and verification status come from
               // PageStart instead.
               bool isConnect = await CheckNetWork();

               if (isConnect)
               {
                   await GetAd();
               }
         }
		#endregion

		#region 从服务端获取消息条数
		public async Task GetMessageNumber()
        {
			bool isConnect = await CheckNetWork();

            if (isConnect)
            {
        
                var messageNumber = await _mainService.GetNewMwssageNumber();

                // An empty or null count from the server becomes "0".
                NewMessageNumber = string.IsNullOrEmpty(messageNumber.NumberOfNewMessages) ? "0" : messageNumber.NumberOfNewMessages;

                // Visible for any text other than exactly "0": "3" shows the badge, while an empty
                // reply becomes "0" and hides it.
                MessageNumberVisible = NewMessageNumber == "0" ? false : true;
            }
        }
		#endregion

		public async Task GetAd()
		{
			// Any exception from the fetch or from new Uri is swallowed, so the page stays without
			// a new ad.
			try
			{
				// Overwritten even with a null result; when the result lacks an image URL, AdImage
				// and AdLinkUrl keep their earlier values.
				ad = await _mainService.GetAd("ad01");
				if (ad != null && !string.IsNullOrEmpty(ad.ImageUrl))
				{
					AdImage = new Uri(ad.ImageUrl);
					AdLinkUrl = ad.ExternalUrl;
				}

			}
			catch (Exception)
			{
			}
		}

		#region 更换头像
		/// <summary>
		/// Runs in stages: choose a source, get a MediaFile, then in finally resize, check the
		/// network, upload the blob and register its URL with the server. The finally block runs
		/// even when picking throws, and uses whatever mediaFile was set by then.
		/// </summary>
		async void ChooseHead()
       {
			// The media plugin is initialized before any pick or capture call below.
			await CrossMedia.Current.Initialize();
            MediaFile mediaFile = null;
		    Stream stream = null;
		    string action="";
            try
            {
                // The returned button text drives every later step: the album entry picks, the
                // camera entry captures, and the cancel text blocks the upload. Any other result
                // leaves mediaFile null, so nothing is uploaded.
                action = await CoreMethods.DisplayActionSheet("请选择一种方式上传", "取消", null, "拍照", "相册");

                if (action == "相册")
                {
                    // Without photo permission, mediaFile stays null and the finally block goes no
                    // further than the network check.
                    bool hasPermission = await CheckPhotoPermisson();
                    if (hasPermission)
                    {
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            // Task.Yield makes the rest of the method resume asynchronously before
                            // the picker opens.
                            await Task.Yield();
                            mediaFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions { PhotoSize = PhotoSize.Large, CompressionQuality = 100, CustomPhotoSize = 100 });
                        }
                        else
                        {
                            await Task.Yield();
                            mediaFile = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions { PhotoSize = PhotoSize.Large, CompressionQuality = 100, CustomPhotoSize = 100 });
                        }
                    }
                }

                if (action == "拍照")
                {
                    bool isCamera = await CheckCameraPermisson();
                    if (isCamera)
                    {
                        await Task.Yield();
                        // The capture allows cropping, uses the rear camera and does not save into
                        // the album.
                        var options = new StoreCameraMediaOptions
                        {
                            AllowCropping = true,
                            DefaultCamera = CameraDevice.Rear,
                            SaveToAlbum = false,
                            PhotoSize = PhotoSize.Large
                        };

                        mediaFile = await CrossMedia.Current.TakePhotoAsync(options);
                    }
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                Byte[] headByte=null;
                if(mediaFile != null)
                {
                    // The resized bytes, not the original file, are what gets uploaded.
                    headByte = ResizeImage(mediaFile);
                }

                bool isConnected = await CheckNetWork();
                if (isConnected && headByte != null)
                {
                    // An empty array from the resizer is reported as a damaged image, and nothing
                    // is uploaded.
                    if (headByte.Length == 0)
                    {
                        await ShowToactIndicator("图片已损坏,请重新选择");
                    }
                    else if (action != "取消")
                    {
						// Each outcome below hides this indicator again: an upload exception, a
						// server success or a server rejection.
						ShowBusyIndicator("上传中...");
                        #region 使用Azure存储文件
						// The storage connection string and the avatar container name come from
						// the service call.
						var model = await _meService.GetConnStrFunc();
							string storageConnectionString = model.storageConnectionString;
							string containerId = model.containerAvatar;
							string url = "";
                        try
                        {
                            var storageAccount = CloudStorageAccount.Parse(storageConnectionString);
                            var blobClient = storageAccount.CreateCloudBlobClient();
                            var container = blobClient.GetContainerReference(containerId);


                            // A fresh GUID names each blob, so each upload gets a new blob name
                            // rather than replacing an earlier one.
                            string newFileName = Guid.NewGuid().ToString();

                            CloudBlockBlob imageBlob = container.GetBlockBlobReference(newFileName);

                            var stream_ = new MemoryStream(headByte);
                            await imageBlob.UploadFromStreamAsync(stream_);
                            // url stays empty unless the upload finished, and that is what gates
                            // the ChangeHead call below.
                            url = imageBlob.Uri.ToString();
                        }
                        catch (Exception)
                        {
							HideBusyIndicator();
							await CoreMethods.DisplayAlert("", "头像上传失败,请重试", "确定");
                        }
                        #endregion
			
                        if (!string.IsNullOrEmpty(url))
                        {
                        var result = await _meService.ChangeHead(url);

						// Success needs both IsOK and a null ErrorMessage; the page then shows the
						// server's AvatarUrl rather than the blob URL it sent.
						if (result.IsOK && result.ErrorMessage == null)
						{
							UserHead = ImageSource.FromUri(new Uri(result.AvatarUrl));
							HideBusyIndicator();
							await CoreMethods.DisplayAlert("", "成功上传头像", "确定");
						}
						else
						{
							HideBusyIndicator();
							await CoreMethods.DisplayAlert("", result.ErrorMessage, "确定");
						}
                        }
                    }
                }

            }
        }
	   #endregion

		#region 图片压缩
		/// <summary>
		/// Copies the whole picked stream into memory and has the platform service resize it with
		/// the arguments 200, 200 and 80; returns null for a null file.
		/// </summary>
		private Byte[] ResizeImage(MediaFile imageFile)
        {
            if (imageFile!= null)
            {
                using (MemoryStream temp = new MemoryStream())
                {
                    imageFile.GetStream().CopyTo(temp);
                    var results = temp.ToArray();
                    Byte[] img = _platformService.ResizeImage(results, 200, 200, 80);

                    return img;
                }
            }
            return null;
        }

        /// <summary>
        /// Same resizing as ResizeImage, but from a caller-supplied stream, which is read from its
        /// current position and not disposed here.
        /// </summary>
        private Byte[] ResizeImageStream(Stream stream)
        {
            if (stream != null)
            {
                using (MemoryStream temp = new MemoryStream())
                {
                    stream.CopyTo(temp);
                    var results = temp.ToArray();
                    Byte[] img = _platformService.ResizeImage(results, 200, 200, 80);

                    return img;
                }
            }
            return null;
        }
		#endregion

		#region 關於Page Command
		void GoAbout()
        {
			CoreMethods.PushPageModel<AboutMePageModel>(false);
        }
		#endregion

		#region 意见反馈Page Command
		void GoFeedBack()
        {
            // Records an analytics event before opening the feedback page.
            UmengAnalytics.TrackEvent("意见反馈");
            CoreMethods.PushPageModel<FeedBackPageModel>(true);
        }
		#endregion

		#region 設置Page Command
		void GoSetting()
        {
            UmengAnalytics.TrackEvent("个人设置");
            CoreMethods.PushPageModel<SettingPageModel>(Animate);
        }
		#endregion

		#region 服務條款Page Command
		void GoService()
        {
			CoreMethods.PushPageModel<ServerProtectedPageModel>(true);
        }
		#endregion

		#region 聯繫我們Page Command
		void GoContact()
        {
            UmengAnalytics.TrackEvent("联系我们");
            // Delegates to CallingFunc with a title and a fixed number.
            CallingFunc("联系我们", "4000000000");
        }
		#endregion

		#region 消息Page Command
		void GoMessage()
		{
			UmengAnalytics.TrackEvent("我的消息");
			CoreMethods.PushPageModel<MyMassagePageModel>(Animate);
		}
		#endregion

		#region 点击广告
		public void OpenAdLink()
		{
            UmengAnalytics.TrackEvent("广告位-我的");
			// Passes the whole ad so the base handler decides where to go; before GetAd succeeds,
			// this is the constructor's empty AdUnit, or null if the fetch returned null.
			AdLinkJump(ad);
		}
		#endregion

		#region 查询实名状态
		/// <summary>
		/// Updates the label, colour and RealNameStatu together for statuses 0–3. No network, a
		/// null result or any other status leaves all three as they were.
		/// </summary>
		async Task CheckRealName()
		{

			bool isConnected = await CheckNetWork();

			if (isConnected)
			{
				RealNameStatuOutPut result = null;
				result = await _meService.GetAuthenticationStatus();
				if (result != null)
				{
					switch (result.status)
					{
						case 0:
							// The labels ending in '>' mark exactly statuses 0, 2 and 3, which are
							// the ones GoRealNamePage navigates from; status 1 has none.
							RealNameStatuStr = "未认证>";
							RealNameStatuColor = Color.FromHex("#FF1A09");
							RealNameStatu = 0;
							break;
						case 1:
							RealNameStatuStr = "已认证";
							RealNameStatuColor = Color.FromHex("#333333");
							RealNameStatu = 1;
							break;
						case 2:
							RealNameStatuStr = "认证失败>";
							RealNameStatuColor = Color.FromHex("#FF1A09");
							RealNameStatu = 2;
							break;
						case 3:
							RealNameStatuStr = "待审核>";
							RealNameStatuColor = Color.FromHex("#FDA42B");
							RealNameStatu = 3;
							break;

					}
				}

			}


		}
		#endregion


	}
}
