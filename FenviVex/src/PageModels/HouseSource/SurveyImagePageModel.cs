/*
 * Lets the user manage the survey photos of one house. Init loads the photos already stored for
 * the house into ImageList, and DeleteImg moves a photo into DeleteImgList. SaveCommand runs Save,
 * which uploads every byte array in SelectImageList to Azure blob storage twice, once resized and
 * once as a thumbnail, and records both URLs in CloudImageList. AddHouseImage then registers those
 * URLs with the house service, after which Save asks the same service to delete the photos queued
 * in DeleteImgList. Init must run before Save because Save and AddHouseImage read _model, and
 * after a save the page pops and hands _model back.
 */
using System;
using System.Threading.Tasks;
using FenviVex.Common;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services;
using System.IO;
using FenviVex.Models;
using Microsoft.WindowsAzure.Storage.Blob;
using System.Collections.Generic;
using System.Linq;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Microsoft.WindowsAzure.Storage;
using FenviVex.Models.Comman;
using FenviVex.Helpers;

namespace FenviVex.PageModels.HouseSource
{
    public class SurveyImagePageModel : BasePageModel
    {
        /// <summary>
        /// Photos removed by the user. Only DeleteImg adds to it, and DeleteImage sends their
        /// ImageIdByDelete values to the house service.
        /// </summary>
        private ObservableCollection<ImageData> _deleteImgList;
        /// <summary>
        /// 要删除的图片List
        /// </summary>
        public ObservableCollection<ImageData> DeleteImgList
        {
            get
            {
                return _deleteImgList;
            }
            set
            {
                if (Equals(_deleteImgList, value))
                {
                    return;
                }
                _deleteImgList = value;
                RaisePropertyChanged(() => DeleteImgList);
            }
        }

        private string _title;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                // Tip is built from Title, so bindings to Tip are told to refresh whenever Title
                // changes.
                RaisePropertyChanged(() => Tip);
                RaisePropertyChanged(() => Title);
            }
        }

        /// <summary>
        /// 提示
        /// </summary>
        public string Tip
        {
            get
            {
                // For example, a Title of 客厅 yields 请上传客厅图(支持批量上传).
                return string.Format("请上传{0}图(支持批量上传)", Title);
            }
        }

        /// <summary>
        /// Raw bytes of newly picked photos, in pick order. UploadImage uses the position of each
        /// entry as its ImageCloud.Index.
        /// </summary>
        private ObservableCollection<byte[]> _selectImageList;
        /// <summary>
        /// 要上传的图片List
        /// </summary>
        public ObservableCollection<byte[]> SelectImageList
        {
            get
            {
                return _selectImageList;
            }
            set
            {
                if (Equals(_selectImageList, value))
                {
                    return;
                }
                _selectImageList = value;
                RaisePropertyChanged(() => SelectImageList);
            }
        }

        /// <summary>
        /// Photos shown on the page: the stored ones loaded by Init, minus any removed through
        /// DeleteImg.
        /// </summary>
        private ObservableCollection<ImageData> _imageList;
        /// <summary>
        /// 保证上和显示的List
        /// </summary>
        public ObservableCollection<ImageData> ImageList
        {
            get
            {
                return _imageList;
            }
            set
            {
                if (Equals(_imageList, value))
                {
                    return;
                }
                _imageList = value;
                RaisePropertyChanged(() => ImageList);
            }
        }

        /// <summary>
        /// Holds one entry per photo that reached blob storage, with its full-size URL (IsSuoLve
        /// false) and its thumbnail URL (IsSuoLve true). AddHouseImage turns these entries into
        /// server records.
        /// </summary>
        private ObservableCollection<ImageCloud> _cloudImageList;
        /// <summary>
        /// 上传云端后返回的图片List
        /// </summary>
        public ObservableCollection<ImageCloud> CloudImageList
        {
            get
            {
                return _cloudImageList;
            }
            set
            {
                if (Equals(_cloudImageList, value))
                {
                    return;
                }
                _cloudImageList = value;
                RaisePropertyChanged(() => CloudImageList);
            }
        }

        /// <summary>
        /// How many more photos may be picked. Init sets it from the page argument, and each
        /// DeleteImg raises it by one.
        /// </summary>
        private int _maxCount;
        /// <summary>
        /// 最大选择数
        /// </summary>
        public int MaxCount
        {
            get
            {
                return _maxCount;
            }
            set
            {
                if (_maxCount == value)
                {
                    return;
                }
                _maxCount = value;
                RaisePropertyChanged(() => MaxCount);
            }
        }

        private string _imageClass;
        /// <summary>
        /// 图片类型
        /// </summary>
        public string ImageClass
        {
            get
            {
                return _imageClass;
            }
            set
            {
                if (string.Equals(_imageClass, value, StringComparison.Ordinal))
                {
                    return;
                }
                _imageClass = value;
                RaisePropertyChanged(() => ImageClass);
            }
        }

        private string _imageName;
        /// <summary>
        /// 图片类型名字
        /// </summary>
        public string ImageName
        {
            get
            {
                return _imageName;
            }
            set
            {
                if (string.Equals(_imageName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _imageName = value;
                RaisePropertyChanged(() => ImageName);
            }
        }

        private Command _saveCommand;

        public Command SaveCommand
        {
            get
            {
                return _saveCommand;
            }
            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }
                _saveCommand = value;
                RaisePropertyChanged(() => SaveCommand);
            }
        }




        /// <summary>
        /// SIS外网Blob连接信息
        /// </summary>
        private SISBlobSettingsOutput _postInfoResult;

        /// <summary>
        /// 用户Service
        /// </summary>
        private readonly IMeService _meService;

        /// <summary>
        /// 房源Service
        /// </summary>
        private readonly IHouseSourceService _houseService;

        /// <summary>
        /// 平台Service
        /// </summary>
        private readonly IPlatformService _platFormService;

        /// <summary>
        /// Page argument from Init. AddHouseImage reads its HouseID, and Save passes it back when
        /// the page pops.
        /// </summary>
        private UpLoadImageModel _model;
        private int _key;

        public SurveyImagePageModel(IMeService service, IPlatformService platService,
            IHouseSourceService houseService)
        {
            _meService = service;
            _houseService = houseService;
            _platFormService = platService;
            SelectImageList = new ObservableCollection<byte[]>();
            ImageList = new ObservableCollection<ImageData>();
            CloudImageList = new ObservableCollection<ImageCloud>();
            DeleteImgList = new ObservableCollection<ImageData>();
            // The command starts Save without awaiting it, so the handler returns at once while
            // the save carries on. The continuation does nothing with the finished task.
            SaveCommand = new Command((obj) =>
            {
                Save().ContinueWith((t) =>
                {

                });
            });
        }

        /// <summary>
        /// This method is async void, so callers cannot wait for the stored photos to finish
        /// loading. The blob settings are fetched before initData is checked and are kept in
        /// _postInfoResult, which decides how each stored photo is displayed.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);

            _postInfoResult = await _meService.GetSisConnStrFunc();

            if (initData != null)
            {
                // initData is expected to be an UpLoadImageModel whose Key has a value, because
                // Key.Value is read directly.
                _model = initData as UpLoadImageModel;
                Title = _model.Title;
                ImageClass = _model.ImageClass;
                ImageName = _model.ImageName;
                _key = _model.Key.Value;

                //已上传图片初始化
                if (_model.AlreadyUploadImgList != null && _model.AlreadyUploadImgList.Count != 0)
                {
                    foreach (var item in _model.AlreadyUploadImgList)
                    {
                        // Stored entries with no URL are skipped and never shown.
                        if (!string.IsNullOrEmpty(item.ImageUrl))
                        {
                            // new Uri throws UriFormatException on a malformed URL, which stops
                            // Init at this photo.
                            Uri uriResult = new Uri(item.ImageUrl);
                            // Each stored photo carries its server ID in ImageIdByDelete and a
                            // delete button bound to DeleteImg, so it can later be queued for
                            // deletion.
                            var imageItem = new ImageData() { ImgUrl = item.ImageUrl, ImageIdByDelete = item.ImageID, DeleteCommand = new Command(DeleteImg), DeleteImgVisible = true };

                            // Photos whose URL contains the blob account name are fetched through
                            // SIS_DownlowdBlob and shown from bytes. Every other URL, and any URL
                            // when the settings call returned null, is loaded directly from the
                            // web.
                            if (_postInfoResult != null && item.ImageUrl.Contains(_postInfoResult.AzureBlobAccount))
                            {
                                //从sis下载图片，显示到手机端
                                var sislist = await SIS_DownlowdBlob(new List<string>() { item.ImageUrl }, _postInfoResult);
                                // If the download yields nothing, the item is still added, but
                                // without a Source.
                                if (sislist != null && sislist.Count != 0)
                                {
                                    // The factory builds a fresh MemoryStream on every call, so
                                    // the image source can be read again from the same downloaded
                                    // bytes.
                                    imageItem.Source = ImageSource.FromStream(() =>
                                    {
                                        var strm = new MemoryStream(sislist[0]);
                                        strm.Position = 0;
                                        return strm;
                                    });
                                }
                            }
                            else
                            {
                                imageItem.Source = ImageSource.FromUri(new Uri(item.ImageUrl));
                            }

                            ImageList.Add(imageItem);
                        }

                    }
                }
                // MaxCount is set after the loop from SelectMaxCount, and within this class only
                // DeleteImg changes it afterwards.
                MaxCount = _model.SelectMaxCount;
                //继续上传页面也会初始化，但不影响，因为UpLoadImageModel 是个引用类型
            }
        }

        /// <summary>
        /// Moves the tapped photo from the visible list to the delete queue and frees one pick
        /// slot. Nothing is removed from the server until Save runs DeleteImage.
        /// </summary>
        private void DeleteImg(object obj)
        {
            ImageData data = obj as ImageData;
            ImageList.Remove(data);
            DeleteImgList.Add(data);
            MaxCount = MaxCount + 1;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public async Task Save()
        {
            // Both blob container paths end with the tenant name, so without it Save stops before
            // it shows the busy indicator.
            if (string.IsNullOrEmpty(FenviVex.Helpers.Settings.TenantName))
            {
                await CoreMethods.DisplayAlert("", "用户区域验证失败,请重新登录,再次尝试.", "确定");
                return;
            }

            try
            {
                //上传原图
                ShowBusyIndicator("加载中");

                // With nothing picked and nothing queued for deletion there is no work to do, so
                // the indicator is hidden and the user is asked to pick photos.
                if (SelectImageList.Count == 0 && DeleteImgList.Count == 0)
                {
                    HideBusyIndicator();
                    await CoreMethods.DisplayAlert("", "请选择图片", "确定");
                    return;
                }

                // The settings are fetched again here instead of reading _postInfoResult, so Save
                // works with the settings returned at save time.
                var postInfoResult = await _meService.GetSisConnStrFunc();

                if (postInfoResult != null && postInfoResult.StorageConnectionString != null)
                {
                    string StorageConnectionString = postInfoResult.StorageConnectionString;

                    CloudStorageAccount storageAccount;
                    storageAccount = CloudStorageAccount.Parse(StorageConnectionString);
                    var blobClient = storageAccount.CreateCloudBlobClient();

                    // Full-size images go under the storage container name and thumbnails under
                    // the thumbnail container name, each followed by the tenant name. For example,
                    // container images and tenant t1 give images/t1.
                    var containerPath = string.Format("{0}/{1}", postInfoResult.AzureBlobStorageContainerName, FenviVex.Helpers.Settings.TenantName);
                    var container = blobClient.GetContainerReference(containerPath);

                    var suoLveContainerPath = string.Format("{0}/{1}", postInfoResult.ThumbnailContainerName, FenviVex.Helpers.Settings.TenantName);
                    var suoLveContainer = blobClient.GetContainerReference(suoLveContainerPath);

                    // The branch that runs reassigns these results. A branch that skips an
                    // operation leaves its ReturnResult as it is constructed here.
                    var result = new ReturnResult();
                    ReturnResult deleteResult = new ReturnResult();

                    // Uploads run before deletions, and the success message needs both to report
                    // returnState 0. A returnState of 5 from the upload is shown as a missing
                    // upload permission.
                    if (SelectImageList.Count > 0 && DeleteImgList.Count > 0)
                    {
                        result = await UploadImage(container, result, suoLveContainer);

                        deleteResult = await DeleteImage(container, deleteResult);

                        HideBusyIndicator();

                        // Alerts and navigation are posted to the main thread, and Save does not
                        // wait for them. Save therefore returns before the user dismisses the
                        // alert and the page pops with _model.
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (result != null && deleteResult != null && result.returnState == 0 && deleteResult.returnState == 0)
                            {
                                await CoreMethods.DisplayAlert("", "保存成功", "确定");
                            }
                            else if (result != null && result.returnState == 5)
                            {
                                await CoreMethods.DisplayAlert("", "无上传实勘权限", "确定");
                            }
                            else
                            {
                                await CoreMethods.DisplayAlert("", "部分图片处理失败!", "确定");
                            }

                            await CoreMethods.PopPageModel(_model, false, true);
                        });

                    }
                    else if (SelectImageList.Count > 0 && DeleteImgList.Count == 0)
                    {
                        // Upload only: returnState 0 means saved, 5 means no upload permission,
                        // and anything else, including null, means the upload failed.
                        result = await UploadImage(container, result, suoLveContainer);

                        HideBusyIndicator();

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (result != null && result.returnState == 0)
                            {
                                await CoreMethods.DisplayAlert("", "保存成功", "确定");
                            }
                            else if (result != null && result.returnState == 5)
                            {
                                await CoreMethods.DisplayAlert("", "无上传实勘权限", "确定");
                            }
                            else
                            {
                                await CoreMethods.DisplayAlert("", "上传失败", "确定");
                            }

                            await CoreMethods.PopPageModel(_model, false, true);
                        });
                    }
                    //删除
                    else if (SelectImageList.Count == 0 && DeleteImgList.Count > 0)
                    {
                        // Delete only: any result other than returnState 0, including null, is
                        // reported as a failed save.
                        deleteResult = await DeleteImage(container, deleteResult);

                        HideBusyIndicator();

                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            if (deleteResult != null && deleteResult.returnState == 0)
                            {
                                await CoreMethods.DisplayAlert("", "保存成功", "确定");
                            }
                            else
                            {
                                await CoreMethods.DisplayAlert("", "保存失败", "确定");
                            }

                            await CoreMethods.PopPageModel(_model, false, true);
                        });
                    }

                }
                else
                {
                    // Without a connection string nothing is uploaded or deleted, and, unlike the
                    // other outcomes, the page stays open.
                    HideBusyIndicator();
                    await CoreMethods.DisplayAlert("", "保存失败", "确定");
                }

            }
            catch (Exception e)
            {
                // Any exception not handled further down shows its message and pops the page
                // without passing _model back. This covers an unparsable connection string and a
                // non-numeric image ID in DeleteImage.
                HideBusyIndicator();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await CoreMethods.DisplayAlert("", e.Message, "确定");
                    await CoreMethods.PopPageModel(false, true);
                });
                System.Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Uploads each picked photo in turn, then registers all successful uploads in one
        /// AddHouseImage call. If AddHouseImage throws, the result argument is returned unchanged.
        /// </summary>
        private async Task<ReturnResult> UploadImage(CloudBlobContainer container,
            ReturnResult result, CloudBlobContainer suoLveContainer)
        {
            bool uploadFailed = false;
            for (int i = 0; i < SelectImageList.Count; i++)
            {
                try
                {
                    byte[] postImgByte = SelectImageList[i];

                    Stream stream = new MemoryStream(postImgByte);

                    var original = new MemoryStream(new byte[1024]);
                    var resized = new MemoryStream(new byte[1024]);

                    // ResizeImage rewinds the stream after reading it, which lets CompressImage
                    // read the same bytes from the start. Without the rewind, the thumbnail would
                    // be built from a buffer that was never filled.
                    byte[] fileByteCutFirst = ResizeImage(stream, 80);

                    byte[] cut_postImgByteSecond = CompressImage(stream);


                    System.Console.WriteLine("上传云端");

                    //将图片按一定质量上传到SIS
                    string blobName_first = System.Guid.NewGuid().ToString("N") + ".jpg";
                    // Each blob gets a fresh GUID name in N format, 32 hex digits plus .jpg, so
                    // each upload gets its own blob name.
                    CloudBlockBlob imageBlob = container.GetBlockBlobReference(blobName_first);
                    // The full-size upload happens first. If it throws, the thumbnail is not
                    // uploaded and the photo gets no CloudImageList entry.
                    await imageBlob.UploadFromByteArrayAsync(fileByteCutFirst, 0, fileByteCutFirst.Length);

                    //新增缩略图
                    string blobName_suoLve = System.Guid.NewGuid().ToString("N") + ".jpg";
                    CloudBlockBlob imageBlob2 = suoLveContainer.GetBlockBlobReference(blobName_suoLve);
                    await imageBlob2.UploadFromByteArrayAsync(cut_postImgByteSecond, 0, cut_postImgByteSecond.Length);

                    // Index records the photo's position in SelectImageList, and AddHouseImage
                    // uses it to pair the two URLs.
                    CloudImageList.Add(new ImageCloud()
                    {
                        Index = i,
                        ImageList = new List<ImageData>() {
                            new ImageData(){ImgUrl =string.IsNullOrEmpty(imageBlob.Uri.ToString())?"":imageBlob.Uri.ToString(),IsSuoLve=false},
                            new ImageData(){ImgUrl =string.IsNullOrEmpty(imageBlob2.Uri.ToString())?"":imageBlob2.Uri.ToString(),IsSuoLve=true}
                        }
                    });

                }
                catch (Exception e)
                {
                    // A failure here is logged and flagged, and the loop moves on. That photo gets no
                    // CloudImageList entry, so AddHouseImage does not register it, and the user is
                    // not told which photo failed.
                    uploadFailed = true;
                    System.Console.WriteLine(string.Format("上传崩溃{0}", e.Message));
                }

            }

            try
            {
                // AddHouseImage runs even when every upload failed, and then sends an empty list.
                result = await AddHouseImage();
                // A success from the server does not hide a failed upload: the result becomes
                // null, which Save reports as a failure. For example, with three photos and one
                // failed upload, two are registered and the failure message is shown.
                if (uploadFailed && result != null && result.returnState == 0)
                    result = null;
            }
            catch (Exception e)
            {
                // This handler pops the page on its own, and Save still receives the returned
                // result and goes on to show its own message.
                HideBusyIndicator();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await CoreMethods.DisplayAlert("", e.Message, "确定");
                    await CoreMethods.PopPageModel(false, true);
                });
                System.Console.WriteLine(e.Message);
            }
            return result;
        }

        /// <summary>
        /// Collects the server ID of each queued photo and deletes them all in one service call.
        /// The service result replaces the deleteResult argument.
        /// </summary>
        private async Task<ReturnResult> DeleteImage(CloudBlobContainer container,
            ReturnResult deleteResult)
        {
            // int.Parse throws FormatException for an ID that is not a number, and the exception
            // reaches Save's catch before any deletion is sent.
            List<DeleteImgInput> input = new List<DeleteImgInput>();
            foreach (var item in DeleteImgList)
            {
                input.Add(new DeleteImgInput()
                {
                    fileURIId = int.Parse(item.ImageIdByDelete)
                });
            }

            //调用webservice删除数据库图片
            deleteResult = await _houseService.DeleteHouseImage(input);

            return deleteResult;
        }

        /// <summary>
        /// 上传图片
        /// </summary>
        /// <returns></returns>
        private async Task<ReturnResult> AddHouseImage()
        {
            List<CreateImageInput> inputList = new List<CreateImageInput>();
            foreach (var item in CloudImageList)
            {
                CreateImageInput data = new CreateImageInput();
                data.RealtyID = _model.HouseID;
                data.ImageClass = ImageClass;
                data.ImageName = ImageName;

                //缩略图
                data.ThumbnailUrl = CloudImageList
                .Where(x => x.Index == item.Index).FirstOrDefault()?
                .ImageList.Where(x => x.IsSuoLve == true).FirstOrDefault()?.ImgUrl;

                // Each entry is looked up again by its Index, which UploadImage assigns uniquely,
                // so the lookup finds the same entry. The thumbnail URL goes to ThumbnailUrl above
                // and the full-size URL to FileURIId. For example, the entry with Index 2 yields
                // the two blob URLs uploaded for SelectImageList[2].
                data.FileURIId = CloudImageList
                .Where(x => x.Index == item.Index).FirstOrDefault()?
                .ImageList.Where(x => x.IsSuoLve == false).FirstOrDefault()?.ImgUrl;

                inputList.Add(data);
            }

            System.Console.WriteLine(string.Format("上传到api时间开始{0}", DateTime.Now));
            // The timestamps around this call are only written to the console.
            var result = await _houseService.AddHouseImage(inputList);
            System.Console.WriteLine(string.Format("上传到api时间结束{0}", DateTime.Now));

            System.Console.WriteLine(string.Format("-----上传原图和缩略图结束------{0}", DateTime.Now));
            return result;
        }

        /// <summary>
        /// 压缩图片
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="Compressedsize">指定压缩质量</param>
        /// <returns></returns>
        private byte[] ResizeImage(Stream stream, int Compressedsize)
        {
            // Reads the whole stream into an array of its length and rewinds it so the next reader
            // starts at the beginning. The bytes then go to the platform service with 800, 600 and
            // the given quality, and UploadImage passes 80.
            byte[] streamByte = new byte[stream.Length];
            stream.Read(streamByte, 0, streamByte.Length);

            stream.Seek(0, SeekOrigin.Begin);
            return _platFormService.ResizeImage(streamByte,
            800, 600, Compressedsize);
        }

        /// <summary>
        /// 压缩图片指定比例长宽
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        private byte[] CompressImage(Stream stream)
        {
            // Uses the same read and rewind as ResizeImage, then calls the platform service with
            // 200, 200 and 200 to produce the thumbnail bytes.
            byte[] streamByte = new byte[stream.Length];
            stream.Read(streamByte, 0, streamByte.Length);

            stream.Seek(0, SeekOrigin.Begin);

            return _platFormService.CompressImage(streamByte, 200, 200, 200);
        }
    }
}
