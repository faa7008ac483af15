/*
 * Runs a two-photo verification screen. For each of two slots the user takes a photo, which is
 * resized, uploaded to an Azure blob container, and then downloaded again through SIS_DownlowdBlob
 * to show as the slot's preview. The two slots mirror each other: each has an image source, a
 * camera flag, a cancel flag, a blob URL field and a cancel command that restores the
 * constructor's state. The URL fields are the state shared between the upload path and SubmitBtn,
 * which sends both URLs to the service only when neither is empty. Init decides whether the
 * failure banner shows and appends the server's audit reason to its text.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using FenviVex.Common;
using FreshMvvm;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using FenviVex.Services;
using FenviVex.Models;
using Plugin.Permissions;
using static Plugin.Permissions.CrossPermissions;
using System.Collections.Generic;
using Acr.UserDialogs;
using Microsoft.WindowsAzure.Storage;
using FenviVex.Helpers;
using FenviVex.Models.Comman;
namespace FenviVex.PageModels.Authentication
{
    /// <summary>
    /// Bindable state and commands for the capture page; every bindable setter below returns early
    /// on an unchanged value, so PropertyChanged fires only on a real change.
    /// </summary>
    public class AuthenticationPageModel : BasePageModel
    {
		#region Service binding
        /// <summary>
        /// Set only by Init: false for initData 0, true for 2.
        /// </summary>
        private bool _isFailurePrompted;
        /// <summary>
        /// Slot 0's cancel flag. In every path shown it is the inverse of _isCameraImageSource:
        /// false with camera true at start and after Cancel, true with camera false after a
        /// successful upload.
        /// </summary>
        private bool isCancel;		
        private bool isCancelTwo;
        /// <summary>
        /// Starts as a file placeholder and is replaced by an image built from the re-downloaded
        /// blob bytes.
        /// </summary>
        private ImageSource _portraitImageSource;
        private ImageSource _portraitImageTwoSource;
        private bool _isCameraImageSource;
        private bool _isCameraImageSourceTwo;
        /// <summary>
        /// Holds a fixed prefix set in the constructor, onto which Init appends the audit reason.
        /// </summary>
        private string _failurePromptedText;
        private Command _askCommand;
        private Command _cameraImageCommand;
        private Command _cameraImageTwoCommand;
        private Command _cancelCommand;
        private Command _cancelTwoCommand;
        private Command _submitBtnCommand;
        private IPlatformService _platformService;
        private IMeService _meService;
        /// <summary>
        /// Both are reset to null at the start of each UploadImage call, and its finally block
        /// reads them to pick a resize method.
        /// </summary>
        public MediaFile mediaFile;
        public Stream stream;
        public bool IsFailurePrompted
        {
            get
            {
                return _isFailurePrompted;
            }
            set
            {
                if (_isFailurePrompted == value)
                {
                    return;
                }
                _isFailurePrompted = value;
                RaisePropertyChanged("IsFailurePrompted");
            }
        }
        public bool IsCancel
        {
            get
            {
                return isCancel;
            }
            set
            {
                if (isCancel == value)
                {
                    return;
                }
                isCancel = value;
                RaisePropertyChanged("IsCancel");
            }
        }
        public bool IsCancelTwo
        {
            get
            {
                return isCancelTwo;
            }
            set
            {
                if (isCancelTwo == value)
                {
                    return;
                }
                isCancelTwo = value;
                RaisePropertyChanged("IsCancelTwo");
            }
        }
        public ImageSource PortraitImageSource
        {
            get
            {
                return _portraitImageSource;
            }
            set
            {
                if (Equals(_portraitImageSource, value))
                {
                    return;
                }
                _portraitImageSource = value;
                RaisePropertyChanged("PortraitImageSource");
            }
        }
        public ImageSource PortraitImageTwoSource
        {
            get
            {
                return _portraitImageTwoSource;
            }
            set
            {
                if (Equals(_portraitImageTwoSource, value))
                {
                    return;
                }
                _portraitImageTwoSource = value;
                RaisePropertyChanged("PortraitImageTwoSource");
            }
        }
        public bool IsCameraImageSource
        {
            get
            {
                return _isCameraImageSource;
            }
            set
            {
                if (_isCameraImageSource == value)
                {
                    return;
                }
                _isCameraImageSource = value;
                RaisePropertyChanged("IsCameraImageSource");
            }
        }
        public bool IsCameraImageSourceTwo
        {
            get
            {
                return _isCameraImageSourceTwo;
            }
            set
            {
                if (_isCameraImageSourceTwo == value)
                {
                    return;
                }
                _isCameraImageSourceTwo = value;
                RaisePropertyChanged("IsCameraImageSourceTwo");
            }
        }
        public string FailurePromptedText
        {
            get
            {
                return _failurePromptedText;
            }
            set
            {
                // Ordinal comparison, so only an exact character-for-character match skips the
                // notification.
                if (string.Equals(_failurePromptedText, value, StringComparison.Ordinal))
                {
                    return;
                }
                _failurePromptedText = value;
                RaisePropertyChanged("FailurePromptedText");
            }
        }
        public Command AskCommand
        {
            get
            {
                return _askCommand;
            }
            set
            {
                if (Equals(_askCommand, value))
                {
                    return;
                }
                _askCommand = value;
                RaisePropertyChanged("AskCommand");
            }
        }
        public Command CameraImageCommand
        {
            get
            {
                return _cameraImageCommand;
            }
            set
            {
                if (Equals(_cameraImageCommand, value))
                {
                    return;
                }
                _cameraImageCommand = value;
                RaisePropertyChanged("CameraImageCommand");
            }
        }
        public Command CameraImageTwoCommand
        {
            get
            {
                return _cameraImageTwoCommand;
            }
            set
            {
                if (Equals(_cameraImageTwoCommand, value))
                {
                    return;
                }
                _cameraImageTwoCommand = value;
                RaisePropertyChanged("CameraImageTwoCommand");
            }
        }
        public Command CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }
                _cancelCommand = value;
                RaisePropertyChanged("CancelCommand");
            }
        }
        public Command CancelTwoCommand
        {
            get
            {
                return _cancelTwoCommand;
            }
            set
            {
                if (Equals(_cancelTwoCommand, value))
                {
                    return;
                }
                _cancelTwoCommand = value;
                RaisePropertyChanged("CancelTwoCommand");
            }
        }
        public Command SubmitBtnCommand
        {
            get
            {
                return _submitBtnCommand;
            }
            set
            {
                if (Equals(_submitBtnCommand, value))
                {
                    return;
                }
                _submitBtnCommand = value;
                RaisePropertyChanged("SubmitBtnCommand");
            }
        }
		#endregion
        /// <summary>
        /// Puts both slots in their empty state. Assigning a string to an ImageSource property uses
        /// Xamarin.Forms' implicit conversion from string to a file or URI image source.
        /// </summary>
        public AuthenticationPageModel(IPlatformService platformService, IMeService meService)
        {
            _platformService = platformService;
            _meService = meService;
            IsCameraImageSource = true;
            IsCameraImageSourceTwo = true;
            IsCancel = false;
            IsCancelTwo = false;
            PortraitImageSource = "Portrait.png";
            PortraitImageTwoSource = "Identification.png";
            FailurePromptedText = "认证失败原因:";
            AskCommand = new Command(Ask);
            CameraImageCommand = new Command(CameraImage);
            CameraImageTwoCommand = new Command(CameraImageTwo);
            SubmitBtnCommand = new Command(SubmitBtn);
            CancelCommand = new Command(Cancel);
            CancelTwoCommand = new Command(CancelTwo);
        }

        /// <summary>
        /// Stay empty until an upload of the matching slot completes; SubmitBtn tests them against
        /// "" to block submission, and the cancel commands reset them to "".
        /// </summary>
        private string peoplePictureUrl = "";
        private string cardPictureUrl = "";

		/// <summary>
		/// Restores slot 0 to its constructor state, so SubmitBtn will again refuse until a new
		/// upload sets peoplePictureUrl.
		/// </summary>
		private void Cancel(object obj)
        {
            IsCancel = false;
            PortraitImageSource = "Portrait.png";
            peoplePictureUrl = "";
            IsCameraImageSource = true;
        }
		private void CancelTwo(object obj)
        {
            IsCancelTwo = false;
            PortraitImageTwoSource = "Identification.png";
            cardPictureUrl = "";
            IsCameraImageSourceTwo = true;
        }
		/// <summary>
		/// Index 0 selects the first slot inside UploadImage; CameraImageTwo passes 1 for the
		/// second.
		/// </summary>
		private void CameraImage(object obj)
        {
            UploadImage(0);
        }
        private void CameraImageTwo(object obj)
        {
            UploadImage(1);
        }
        /// <summary>
        /// Checks the network, then both URLs, and only then shows the busy indicator and calls the
        /// service. Being async void, it cannot pass errors to its caller, so the catch block hides
        /// the indicator.
        /// </summary>
        private async void SubmitBtn()
        {

            UploadStatus is_upload = new UploadStatus();
            try
            {
                bool isNetwork = await CheckNetWork(true);
                if (isNetwork)
                {
                    // Slot 0 is checked first, so when both URLs are empty only the first message
                    // appears.
                    if(peoplePictureUrl == "")
                    {
                        await ShowToactIndicator("请上传手持证件照片");
                        return;
                    }
                    if(cardPictureUrl == "")
                    {
                        await ShowToactIndicator("请上传身份证人像照片");
                        return;
                    }
                    ShowBusyIndicator("上传中...");
                    is_upload = await _meService.UploadAuthenticationInformation(peoplePictureUrl, cardPictureUrl);
                    // On success the busy indicator is hidden before navigating to the success
                    // page; otherwise the service's error message is shown as a toast.
                    if (is_upload != null && is_upload.IsOK)
                    {
                        HideBusyIndicator();
                        await CoreMethods.PushPageModel<UploadedSuccessfullyPageModel>(true);
                    }
                    else
                    {
                        HideBusyIndicator();
                        await ShowToactIndicator(is_upload.ErrorMessage);
                    }
                }
			}
			catch 
			{
				HideBusyIndicator();
			}
        }

		/// <summary>
		/// 0：请求，
		/// 2：失败跳转，
		/// </summary>
        public override async void Init(object initData)
        {
            // A null initData leaves the constructor's state untouched, and values other than 0
            // and 2 change nothing. A non-null value must be a boxed int for the cast to succeed.
            if (initData != null)
            {
                int type = (int)initData;
                if (type == 0)
                {
                    IsFailurePrompted = false;
                }
                if (type == 2)
                {
                    IsFailurePrompted = true;
                    CerCateOutputDto getCerCateOutputDto = await _meService.GetCerCateOutputDto();
                    if (getCerCateOutputDto != null && getCerCateOutputDto.ReturnData != null)
                    {                      
                        // The reason is concatenated onto the current text, so each call with 2
                        // appends again.
                        FailurePromptedText += getCerCateOutputDto.ReturnData.AuditReason;
                    }                
                }
            }
        }
		/// <summary>
		/// Captures a photo for slot people_card (0 or 1), resizes it, and uploads it as a blob
		/// named from Settings.CccnCode plus a slot suffix. It then re-downloads that blob and,
		/// only if that yields bytes, shows it as the slot's preview.
		/// </summary>
		private async void UploadImage(int people_card)
        {
            // The media plugin is initialized before TakePhotoAsync is used.
            await CrossMedia.Current.Initialize();
            mediaFile = null;
            stream = null;
			string url = "";
			string action = "";
            try
            {
                // Without permission, mediaFile stays null, so the finally block ends up with no
                // bytes and uploads nothing.
                bool isGranted = await CheckCameraPermisson();
                if (isGranted)
                {
                    if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                    {
                        // Task.Yield returns control to the caller before the camera is opened.
                        await Task.Yield();
                        mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            AllowCropping = false,
                            DefaultCamera = CameraDevice.Rear,
                            SaveToAlbum = false,
                            PhotoSize = PhotoSize.Medium
                        });
                    }
                    else
                    {
                        await Task.Yield();
                        mediaFile = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                        {
                            AllowCropping = false,
                            DefaultCamera = CameraDevice.Rear,
                            SaveToAlbum = false,
                            PhotoSize = PhotoSize.Medium
                        });
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // mediaFile is checked second, so when both sources are present its resized bytes
                // win.
                byte[] headByte = null;
                if (stream != null)
                {
                    headByte = ResizeImageStream(stream);
                }
                if (mediaFile != null)
                {
                    headByte = ResizeImage(mediaFile);
                }
                
                // The network check runs even when nothing was captured; the upload needs both a
                // connection and non-null bytes.
                bool isNetwork = await CheckNetWork(true);
                if (isNetwork && headByte != null)
                {
                    ConfigurationModel postInfoResult = new ConfigurationModel();
                    // A zero-length resize result is treated as a damaged image and only produces
                    // a toast.
                    if (headByte.Length == 0)
                    {
                        await ShowToactIndicator("图片已损坏,请重新选择");

                    }else if(action != "取消")
                    {
                        try
                        {
                            ShowBusyIndicator("加载中...");
                            postInfoResult = await _meService.GetConfiguration();
                            string _connectionString = postInfoResult.storageConnectionString;
                            // The container path is the configured container name, a slash, then
                            // the tenant name; for example "photos" and "t1" give "photos/t1".
                            string item_container = string.Format("{0}/", postInfoResult.azureBlobStorageContainerName) + Settings.TenantName;
                            CloudStorageAccount storageAccount = CloudStorageAccount.Parse(_connectionString);
                            Microsoft.WindowsAzure.Storage.Blob.CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();
                            Microsoft.WindowsAzure.Storage.Blob.CloudBlobContainer container = blobClient.GetContainerReference(item_container);
                            string img_name;
                            // The blob name is fixed per user and slot, so retaking a photo for
                            // the same slot uploads under the same name, replacing the earlier
                            // blob.
                            if (people_card == 0)
                            {
                                img_name = Settings.CccnCode + "PPL";
                            }
                            else
                            {
                                img_name = Settings.CccnCode + "Card";
                            }
                            Microsoft.WindowsAzure.Storage.Blob.CloudBlockBlob imageBlob = container.GetBlockBlobReference(img_name);
                            Stream blockBlobStream = new MemoryStream(headByte);
                            await imageBlob.UploadFromStreamAsync(blockBlobStream);
                            // url is set only after the upload completes; the preview step below
                            // is skipped while it is still empty.
                            url = imageBlob.Uri.ToString();
                            // Marks the slot as uploaded and records its URL, which SubmitBtn
                            // later sends.
                            if (people_card == 0)
                            {
                                IsCameraImageSource = false;
                                peoplePictureUrl = imageBlob.Uri.ToString();
                                IsCancel = true;
                            }
                            else
                            {
                                IsCameraImageSourceTwo = false;
                                cardPictureUrl = imageBlob.Uri.ToString();
                                IsCancelTwo = true;
                            }
                        }
                        catch (Exception)
                        {
                            // On failure the indicator is hidden and url stays empty, so no
                            // preview is fetched. If the upload itself failed, the slot keeps its
                            // previous state.
                            HideBusyIndicator();
                        }
                        // The preview is built from bytes downloaded again from storage, using
                        // settings copied from the configuration, not from the local headByte.
                        if (!string.IsNullOrEmpty(url))
                        {
                            SISBlobSettingsOutput sis_config = new SISBlobSettingsOutput();
                            if (postInfoResult != null)
                            {
                                sis_config.AzureBlobAccessKey = postInfoResult.azureBlobAccessKey;
                                sis_config.AzureBlobAccount = postInfoResult.azureBlobAccount;
                                sis_config.AzureBlobStorageContainerName = postInfoResult.azureBlobStorageContainerName;
                                sis_config.AzureImageSiteRoot = postInfoResult.azureImageSiteRoot;
                            }
                            List<string> download_url = new List<string>();
                            download_url.Add(url);
                            List<byte[]> sis_byte = await SIS_DownlowdBlob(download_url, sis_config);
                            if (sis_byte != null && sis_byte.Count != 0)
                            {
                                if (people_card == 0)
                                {
                                    // The factory builds a fresh MemoryStream over the downloaded
                                    // bytes on each call, so the image can be loaded more than
                                    // once. Only the first downloaded item is used.
                                    PortraitImageSource =ImageSource.FromStream(() => { var iamgesource = new MemoryStream(sis_byte[0]); iamgesource.Position = 0; return iamgesource; });
                                }
                                else
                                {
                                    PortraitImageTwoSource = ImageSource.FromStream(() => { var iamgesource = new MemoryStream(sis_byte[0]); iamgesource.Position = 0; return iamgesource; });
                                }
                            }
                        }
                    // Reached whether or not the preview succeeded, so the indicator shown before
                    // the upload is always cleared on this branch.
                    HideBusyIndicator();
					}
				}
                
            }
        }
        /// <summary>
        /// Copies the whole stream into memory and hands the bytes to the platform service's
        /// ResizeImage with fixed arguments 200, 200 and 80; a null stream yields null.
        /// </summary>
        private byte[] ResizeImageStream(Stream stream)
        {
            if (stream != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    var imagBytes = ms.ToArray();
                    var imagNowBytes = _platformService.ResizeImage(imagBytes, 200, 200, 80);
                    return imagNowBytes;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Copies the captured photo's bytes into memory and delegates to the platform service's
        /// AuthenticationResizeImage; a null file yields null, so no upload follows.
        /// </summary>
        private byte[] ResizeImage(MediaFile imageFile)
        {
            if (imageFile != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    imageFile.GetStream().CopyTo(ms);
                    var imagBytes = ms.ToArray();
                    var imagNowBytes = _platformService.AuthenticationResizeImage(imagBytes);
                    return imagNowBytes;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Opens the photo requirements page, whose close command pops it again.
        /// </summary>
        private void Ask(object obj)
        {
            CoreMethods.PushPageModel<PhotoRequirementsPageModel>(false);

        }
    }
}
