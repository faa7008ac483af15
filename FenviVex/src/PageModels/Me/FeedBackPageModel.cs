/*
 * Sends user feedback with optional images. Images held as byte arrays in ImgListIOS are resized
 * through IPlatformService and uploaded to an Azure blob container named by IMeService; their blob
 * URLs collect in PostList. Save then copies up to five of those URLs into the imageUrl fields. It
 * builds a PostFeedBackModel with the app version, device description and text, and posts it
 * through SaveFeedBack. On success it pushes FeedBackSucessPageModel and removes this page from
 * navigation; otherwise it shows the returned error.
 */
using Acr.UserDialogs;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Plugin.DeviceInfo;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Xamarin.Forms;

namespace FenviVex.PageModels.Me
{
    public class FeedBackPageModel : Common.BasePageModel
    {

        private IMeService _meService;
        private IPlatformService _platFormService;
        public FeedBackPageModel(IMeService meService, IPlatformService platFormService)
        {
            _meService = meService;
            _platFormService = platFormService;
            // Both collections are created here, so PostList.Add in Save always has a list to add
            // to. MediaFile_ImgList is left null.
            ImgListIOS = new ObservableCollection<byte[]>();
            PostList = new ObservableCollection<ImageData>();
        }

        MediaFile postImgMedFile;

        int index;
        Stream postImgStrm;
        /// <summary>
        /// There is one slot per attachment field of PostFeedBackModel, filled by Save from
        /// PostList indexes 0 to 4. A slot with no matching image keeps its earlier value, which is
        /// null on first use.
        /// </summary>
        string imageUrl1;
        string imageUrl2;
        string imageUrl3;
        string imageUrl4;
        string imageUrl5;
        /// <summary>
        /// Fixed at five, the same as the number of imageUrl slots Save can fill.
        /// </summary>
        public int MaxCount
        {
            get { return 5; }
        }
        #region ImgList
        private ObservableCollection<MediaFile> _mediaFile_ImgList;
        public ObservableCollection<MediaFile> MediaFile_ImgList
        {
            get { return _mediaFile_ImgList; }
            set
            {
                if (Equals(_mediaFile_ImgList, value))
                    return;
                _mediaFile_ImgList = value;
                RaisePropertyChanged("MediaFile_ImgList");
            }
        }
        private ObservableCollection<byte[]> _imgListIOS;
        public ObservableCollection<byte[]> ImgListIOS
        {
            get { return _imgListIOS; }
            set
            {
                if (Equals(_imgListIOS, value))
                    return;
                _imgListIOS = value;
                RaisePropertyChanged("ImgListIOS");
            }
        }

        #endregion

        /// <summary>
        /// Copies the picked file into memory and returns the bytes from
        /// IPlatformService.ResizeImage called with 800, 600 and 80. A null file gives null.
        /// </summary>
        public byte[] ResizeImage(MediaFile imageFile)
        {


            if (imageFile != null)
            {
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    imageFile.GetStream().CopyTo(memoryStream);

                    var resizedImageBytes = memoryStream.ToArray();
                    var resizedStream = _platFormService.ResizeImage(resizedImageBytes, 800, 600, 80);
                    var imgStream = resizedStream;
                    return imgStream;

                }
            }
            else
            {
                return null;
            }
        }

        ObservableCollection<ImageData> _postList;
        public ObservableCollection<ImageData> PostList
        {
            get { return _postList; }
            set
            {
                if (Equals(_postList, value))
                    return;
                _postList = value;
                RaisePropertyChanged("PostList");
            }
        }

        public async void  Save(string content)
        {
            bool bo = await CheckNetWork(true);
            if (bo)
            {
                // Rejects empty text and text equal to the fixed prompt string, so an untouched
                // prompt is never sent.
                if (string.IsNullOrEmpty(content) || content == "请提出您宝贵的的意见,酷客部落会尽快解决,谢谢您的支持~")
                {
                    await CoreMethods.DisplayAlert("", "内容不能为空", "确定"); 
                    return;
                }
                FeedBack feedBackResult = new FeedBack();


               
                 ShowBusyIndicator("发送中...");

                var appVersion = _platFormService.GetVersion();
                string deviceInfo = "";
                // On iOS the device description comes from the platform service. Other platforms
                // use the device model plus the version number from CrossDeviceInfo.
                if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
                {
                    deviceInfo = _platFormService.GetDeviceHardware();
                }
                else
                {
                    deviceInfo = CrossDeviceInfo.Current.Model + " " + CrossDeviceInfo.Current.VersionNumber;
                }
                // The storage connection string and container name are fetched from IMeService on
                // every send.
                var connModel = await _meService.GetConnStrFunc();
                var storageConnectionString = connModel.storageConnectionString;
                var containerFeedback = connModel.containerFeedback;
                try
                {
                    CloudStorageAccount storageAccount = CloudStorageAccount.Parse(storageConnectionString);
                    CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();
                    CloudBlobContainer container = blobClient.GetContainerReference(containerFeedback);
                    // Each stored image is resized and uploaded under a new GUID name, so two
                    // uploads never share a blob, and its URI is added to PostList. An empty entry
                    // makes Save return at once, without posting.
                    if (ImgListIOS != null && ImgListIOS.Count > 0)
                    {

                        for (int i = 0; i < ImgListIOS.Count; i++)
                        {
                            Stream fileStm = new MemoryStream(ImgListIOS[i]);

                            if (fileStm == null || fileStm.Length == 0)
                                return;

                            var resize = ResizeImage(fileStm);


                            MemoryStream fileStream = new MemoryStream(resize);
                            string newFileName = Guid.NewGuid().ToString();

                            CloudBlockBlob imageBlob = container.GetBlockBlobReference(newFileName);


                            await imageBlob.UploadFromStreamAsync(fileStream);



                            PostList.Add(
                                new ImageData
                                {
                                    ImgUrl = string.IsNullOrEmpty(imageBlob.Uri.ToString()) ? "" : imageBlob.Uri.ToString()
                                });


                        }
                    }
                }
                catch (Exception)
                {
                }
                // Exceptions from the connection string or the uploads were caught and ignored
                // above, so this loop uses whatever URLs were added before a failure. Index i goes
                // to imageUrl(i+1), and entries past the fifth are ignored. PostList is not
                // cleared in this class, so URLs from an earlier Save stay at the front.
                for (int i = 0; i < PostList.Count; i++)
                {
                    switch (i)
                    {
                        case 0:
                            imageUrl1 = PostList[i].ImgUrl;
                            break;
                        case 1:
                            imageUrl2 = PostList[i].ImgUrl;
                            break;
                        case 2:
                            imageUrl3 = PostList[i].ImgUrl;
                            break;
                        case 3:
                            imageUrl4 = PostList[i].ImgUrl;
                            break;
                        case 4:
                            imageUrl5 = PostList[i].ImgUrl;
                            break;
                    }
                }

                var postModel = new PostFeedBackModel()
                {
                    appVersion = appVersion,
                    deviceInfo = deviceInfo,
                    content = content,
                    attachedImageUrl = imageUrl1,
                    attachedImageUrl2 = imageUrl2,
                    attachedImageUrl3 = imageUrl3,
                    attachedImageUrl4 = imageUrl4,
                    attachedImageUrl5 = imageUrl5

                };
                // Both branches post the same model. They differ only in when HideBusyIndicator
                // runs: before the request when there are no images, after the result otherwise.
                if (PostList == null || PostList.Count == 0)
                {
                    HideBusyIndicator();
                    feedBackResult = await _meService.SaveFeedBack(postModel);
                    if (feedBackResult != null && feedBackResult.IsOK)
                    {
                        UmengAnalytics.TrackEvent("意见反馈 - 发送");
                        //提示
                        await CoreMethods.PushPageModel<FeedBackSucessPageModel>(true);
                        // The feedback page is removed after the success page is pushed, so
                        // leaving the success page does not return to the form.
                        CoreMethods.RemoveFromNavigation<FeedBackPageModel>(true);
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", feedBackResult?.ErrorMessage, "确定");
                    }
                }
                else
                {
                    feedBackResult = await _meService.SaveFeedBack(postModel);
                    if (feedBackResult != null && feedBackResult.IsOK)
                    {
                        HideBusyIndicator();
                        UmengAnalytics.TrackEvent("意见反馈 - 发送");
                        //提示
                        await CoreMethods.PushPageModel<FeedBackSucessPageModel>(true);
                        CoreMethods.RemoveFromNavigation<FeedBackPageModel>(true);
                    }
                    else
                    {
                         
                        HideBusyIndicator();
                        await CoreMethods.DisplayAlert("", feedBackResult?.ErrorMessage, "确定");
                        return;
                    }
                }




            }

        }
        /// <summary>
        /// Reads the whole stream into a buffer sized by its Length and rewinds it. It then returns
        /// the resized bytes, using the same 800, 600 and 80 arguments as the MediaFile overload.
        /// </summary>
        byte[] ResizeImage(Stream stream)
        {
            byte[] imgs = new byte[stream.Length];
            stream.Read(imgs, 0, imgs.Length);
            stream.Seek(0, SeekOrigin.Begin);

            var resizedStream = this._platFormService.ResizeImage(imgs, 800, 600, 80);
            return resizedStream;
        }



    }
}
