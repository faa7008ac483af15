/*
 * Backs a page for editing one category of house survey photos: it shows the photos already
 * uploaded, lets the user mark some for deletion and pick new ones, and applies both on save. Init
 * loads the existing photos, fetching bytes from blob storage for URLs on the configured storage
 * account and loading the rest by URI. DeleteImage only moves an item into DeleteImgList; nothing
 * is removed until SaveFunc runs. SaveFunc uploads each picked photo as a resized original and a
 * thumbnail, registers them with the house service, then sends the pending deletions, and finally
 * pops back with the updated model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenviVex.Common;
using FenviVex.Helpers;
using FenviVex.Models;
using FenviVex.Models.Comman;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    /// <summary>
    /// SelectImageList holds the raw bytes of newly picked photos, ImageList the photos on screen,
    /// CloudImageList the blob URLs produced during upload, and DeleteImgList the existing photos
    /// marked for removal.
    /// </summary>
    public class Edit_SurveyImagePageModel : BasePageModel
    {
        private ObservableCollection<ImageData> _deleteImgList;
        private string _title;

        public ObservableCollection<ImageData> DeleteImgList
        {
            get { return _deleteImgList; }
            set
            {
                if (Equals(_deleteImgList, value))
                {
                    return;
                }
                _deleteImgList = value;
                RaisePropertyChanged(nameof(DeleteImgList));
            }
        }

        /// <summary>
        /// Setting Title also raises a change for Tip, because Tip is computed from Title and has
        /// no setter of its own.
        /// </summary>
        public string Title
        {
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }
                _title = value;
                RaisePropertyChanged(nameof(Tip));
                RaisePropertyChanged(nameof(Title));
            }
            get { return _title; }
        }

        /// <summary>
        /// Builds the prompt shown to the user from the current Title; Init shortens one title
        /// before this is read.
        /// </summary>
        public string Tip
        {
            get
            {
                var tip = $"请上传{Title}图";
                return tip;
            }
        }

        private ObservableCollection<byte[]> _selectImageList;
        /// <summary>
        /// Filled with photo bytes from outside this class; SaveFunc treats an empty list as
        /// meaning no uploads.
        /// </summary>
        public ObservableCollection<byte[]> SelectImageList
        {
            get { return _selectImageList; }
            set
            {
                if (Equals(_selectImageList, value))
                {
                    return;
                }
                _selectImageList = value;
                RaisePropertyChanged(nameof(SelectImageList));
            }
        }

        private ObservableCollection<ImageData> _imageList;
        public ObservableCollection<ImageData> ImageList
        {
            get { return _imageList; }
            set
            {
                if (Equals(_imageList, value))
                {
                    return;
                }
                _imageList = value;
                RaisePropertyChanged(nameof(ImageList));
            }
        }

        private ObservableCollection<ImageCloud> _cloudImageList;
        /// <summary>
        /// Rebuilt during UploadImage with one entry per photo that uploaded without an exception,
        /// keyed by the photo's position in SelectImageList.
        /// </summary>
        public ObservableCollection<ImageCloud> CloudImageList
        {
            get { return _cloudImageList; }
            set
            {
                if (Equals(_cloudImageList, value))
                {
                    return;
                }
                _cloudImageList = value;
                RaisePropertyChanged(nameof(CloudImageList));
            }
        }

        private string _imageClass;
        public string ImageClass
        {
            get { return _imageClass; }
            set
            {
                if (string.Equals(_imageClass, value, StringComparison.Ordinal))
                {
                    return;
                }
                _imageClass = value;
                RaisePropertyChanged(nameof(ImageClass));
            }
        }

        private string _imageName;
        public string ImageName
        {
            get { return _imageName; }
            set
            {
                if (string.Equals(_imageName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _imageName = value;
                RaisePropertyChanged(nameof(ImageName));
            }
        }

        private int _maxCount;
        /// <summary>
        /// Starts from the model's SelectMaxCount and grows by one for each photo marked for
        /// deletion, so freed slots can be filled with new picks.
        /// </summary>
        public int MaxCount
        {
            get { return _maxCount; }
            set
            {
                if (_maxCount == value)
                {
                    return;
                }
                _maxCount = value;
                RaisePropertyChanged(nameof(MaxCount));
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
                RaisePropertyChanged(nameof(SaveCommand));
            }
        }


        //UpLoadImageModel
        private UpLoadImageModel _model;
        /// <summary>
        /// Only _model, _key and _postInfoResult carry state between Init and SaveFunc; _model is
        /// also handed back to the previous page when this one is popped.
        /// </summary>
        private IPlatformService _platFormService;
        private IMeService _meService;
        private IHouseSourceService _houseService;
        private int _key;
        private SISBlobSettingsOutput _postInfoResult;

        /// <summary>
        /// All four collections are created here so that Init, DeleteImage and SaveFunc can add to
        /// them without null checks.
        /// </summary>
        public Edit_SurveyImagePageModel(IMeService service, IPlatformService platService, IHouseSourceService houseService)
        {
            _meService = service;
            _houseService = houseService;
            _platFormService = platService;
            SelectImageList = new ObservableCollection<byte[]>();
            ImageList = new ObservableCollection<ImageData>();
            CloudImageList = new ObservableCollection<ImageCloud>();
            DeleteImgList = new ObservableCollection<ImageData>();
            SaveCommand = new Command(SaveFunc);
        }

        /// <summary>
        /// Runs as async void, so the storage settings are awaited before initData is read, and the
        /// page may already be visible while the photos are still loading.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            _postInfoResult = await _meService.GetSisConnStrFunc();
            if (initData != null)
            {
                // initData must be an UpLoadImageModel; any other non-null value leaves _model
                // null and the next line throws.
                _model = initData as UpLoadImageModel;
                Title = _model.Title;
                ImageClass = _model.ImageClass;
                ImageName = _model.ImageName;
                // For example, a Title of "户型图" becomes "户型", so Tip yields "请上传户型图" instead of
                // repeating the last character.
                if (Title == "户型图")
                {
                    Title = "户型";
                }
                // Key must have a value here; reading Value on an empty nullable throws
                // InvalidOperationException.
                _key = _model.Key.Value;
                _model.AlreadyUploadImgList?.Reverse();
                if (null != _model.AlreadyUploadImgList && _model.AlreadyUploadImgList.Count != 0)
                {
                    foreach (var item in _model.AlreadyUploadImgList)
                    {
                        if (!string.IsNullOrEmpty(item.ImageUrl))
                        {

                            Uri uri = new Uri(item.ImageUrl);

                            var imageListItem = new ImageData()
                            {
                                ImgUrl = item.ImageUrl,
                                ImageIdByDelete = item.ImageID,
                                DeleteImgVisible = false
                            };

                            // Photos stored under the configured blob account are fetched as bytes
                            // through SIS_DownlowdBlob; any other URL is loaded by the image
                            // system from its address.
                            if (_postInfoResult != null && item.ImageUrl.Contains(_postInfoResult.AzureBlobAccount))
                            {
                                var sislist = await SIS_DownlowdBlob(
                                   new List<string>
                                   {
                                       item.ImageUrl
                                   }, _postInfoResult);
                                if (null != sislist && sislist.Count != 0)
                                {
                                    // The factory creates a new MemoryStream over the same byte
                                    // array on every call, so the image can be decoded more than
                                    // once without an exhausted stream.
                                    imageListItem.Source = ImageSource.FromStream
                                     (() =>
                                     {
                                         var stream = new System.IO.MemoryStream(sislist[0]);
                                         stream.Position = 0;
                                         return stream;
                                     });
                                }


                            }
                            else
                            {
                                // A URL on the blob account whose download returns nothing leaves
                                // Source unset, while this branch is reached only for URLs on
                                // other hosts or when the settings are missing.
                                imageListItem.Source = ImageSource.FromUri(new Uri(item.ImageUrl));
                            }
                            // A delete button is wired only when IsDelete is present and true; a
                            // null IsDelete is treated the same as false.
                            if (_model.IsDelete.HasValue)
                            {
                                if (_model.IsDelete.Value)
                                {
                                    imageListItem.DeleteImgVisible = true;
                                    imageListItem.DeleteCommand = new Command(DeleteImage);
                                }
                            }
                            // Items with an empty ImageUrl are skipped entirely, so ImageList can
                            // be shorter than AlreadyUploadImgList.
                            ImageList.Add(imageListItem);
                        }
                    }
                }
                MaxCount = _model.SelectMaxCount;
            }
        }

        /// <summary>
        /// Deferred delete: the item leaves the visible list and waits in DeleteImgList until
        /// SaveFunc sends the IDs to the backend.
        /// </summary>
        private void DeleteImage(object obj)
        {
            var model = obj as ImageData;
            ImageList.Remove(model);
            DeleteImgList.Add(model);
            MaxCount = MaxCount + 1;
        }

        /// <summary>
        /// Runs as async void from SaveCommand, so any exception outside the try block, such as
        /// from the tenant alert, is not observed by the caller.
        /// </summary>
        public async void SaveFunc()
        {
            // The tenant name forms part of both container paths below, so saving stops here if it
            // is missing.
            if (string.IsNullOrEmpty(Settings.TenantName))
            {
                await CoreMethods.DisplayAlert("", "用户区域验证失败,请重新登录,再次尝试.", "确定");
                return;
            }
            try
            {
                ShowBusyIndicator("加载中");
                // With nothing picked and nothing marked for deletion, the page stays open and
                // only asks the user to pick a photo.
                if (SelectImageList.Count == 0 && DeleteImgList.Count == 0)
                {
                    HideBusyIndicator();
                    await CoreMethods.DisplayAlert("", "请选择图片", "确定");
                    return;
                }

                // Storage settings are fetched again on each save rather than reusing
                // _postInfoResult from Init.
                var postInfo = await _meService.GetSisConnStrFunc();
                string storageConnectionString = postInfo.StorageConnectionString;
                CloudStorageAccount storageAccount = CloudStorageAccount.Parse(storageConnectionString);
                CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();
                // Both the full-size and the thumbnail container references combine a settings
                // value with the tenant name, for example "<container>/<tenant>".
                var sisContainerName = $"{postInfo.AzureBlobStorageContainerName}/{Settings.TenantName}";
                CloudBlobContainer container = blobClient.GetContainerReference(sisContainerName);
                CloudBlobContainer suoLveContainer = blobClient.GetContainerReference($"{postInfo.ThumbnailContainerName}/{Settings.TenantName}");

                ReturnResult result = new ReturnResult();
                ReturnResult deleteResult = new ReturnResult();
                // Exactly one of the three count-based branches runs, because the empty/empty case
                // has already returned.
                if (SelectImageList.Count > 0 && DeleteImgList.Count > 0)
                {
                    result = await UploadImage(container, result, suoLveContainer);
                    deleteResult = await DeleteImage(container, deleteResult);
                    HideBusyIndicator();
                    // Alerts and navigation are posted to the main thread because the awaits
                    // inside UploadImage resume without the captured context.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Any return state other than the ones checked here shows no alert, but
                        // the page is still popped with the model.
                        if (result != null && deleteResult != null)
                        {
                            if (result.returnState == 0 && deleteResult.returnState == 0)
                            {
                                await CoreMethods.DisplayAlert("", "保存成功", "确定");
                            }
                            else if (result.returnState == 5)
                            {
                                await CoreMethods.DisplayAlert("", "无上传实勘权限", "确定");
                            }
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "部分图片处理失败!", "确定");
                        }
                       
                        // Passing _model back lets the previous page see AlreadyUploadImgList
                        // after DeleteImage has removed the deleted entries.
                        await CoreMethods.PopPageModel(_model, false, true);
                    });
                    return;
                }

                if (SelectImageList.Count > 0 && DeleteImgList.Count == 0)
                {
                    result = await UploadImage(container, result, suoLveContainer);
                    HideBusyIndicator();
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (result != null)
                        {
                            if (result.returnState == 0)
                            {
                                await CoreMethods.DisplayAlert("", "保存成功", "确定");
                            }
                            else if (result.returnState == 5)
                            {
                                await CoreMethods.DisplayAlert("", "无上传实勘权限", "确定");
                            }
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "部分图片处理失败!", "确定");
                        }
                        await CoreMethods.PopPageModel(_model, false, true);
                    });
                    return;
                }

                // Delete-only saves report state 1 as a failure; upload saves instead check state
                // 5.
                if (SelectImageList.Count == 0 && DeleteImgList.Count > 0)
                {
                    deleteResult = await DeleteImage(container, deleteResult);
                    HideBusyIndicator();
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (deleteResult != null)
                        {
                            if (deleteResult.returnState == 0)
                            {
                                await CoreMethods.DisplayAlert("", "保存成功", "确定");
                            }
                            else if (deleteResult.returnState == 1)
                            {
                                await CoreMethods.DisplayAlert("", "保存失败", "确定");
                            }
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "部分图片处理失败!", "确定");
                        }
                        await CoreMethods.PopPageModel(_model, false, true);
                    });
                }
            }
            catch (Exception ex)
            {
                // Reached by failures such as an unparsable connection string or a non-numeric
                // image ID; the page is popped without returning the model.
                HideBusyIndicator();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await CoreMethods.DisplayAlert("", "保存失败", "确定");
                    await CoreMethods.PopPageModel(false, true);
                });
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Sends one batch to AddHouseImage covering every CloudImageList entry, pairing each
        /// full-size URL with its thumbnail URL; with no entries it still sends an empty batch.
        /// </summary>
        private async Task<ReturnResult> AddHouseTypeImage()
        {
            var filelist = new List<CreateImageInput>();
            foreach (var item in CloudImageList)
            {
                var fileItem = new CreateImageInput();
                fileItem.RealtyID = _model.HouseID;
                fileItem.ImageClass = ImageClass;
                fileItem.ImageName = ImageName;
                // Each entry is looked up again by Index and always holds one item with IsSuoLve
                // true and one with it false, so both lookups find a URL.
                var thumImgurl = CloudImageList.Where(x => x.Index == item.Index).FirstOrDefault().ImageList.Where(x => x.IsSuoLve).FirstOrDefault().ImgUrl;
                fileItem.ThumbnailUrl = thumImgurl;
                var fileImgUrl = CloudImageList.Where(x => x.Index == item.Index).FirstOrDefault().ImageList.Where(x => x.IsSuoLve == false).FirstOrDefault().ImgUrl;
                fileItem.FileURIId = fileImgUrl;
                filelist.Add(fileItem);
            }
            var result = await _houseService.AddHouseImage(filelist);
            return result;
        }

        /// <summary>
        /// Reads the whole stream into a buffer, then rewinds it to the start so the same stream
        /// can be read again by CompressImage.
        /// </summary>
        private byte[] ResizeImage(System.IO.Stream stream, int Compressedsize)
        {
            byte[] imageData = new byte[stream.Length];
            stream.Read(imageData, 0, imageData.Length);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] resizeImage = _platFormService.ResizeImage(imageData, 800, 600, Compressedsize);
            return resizeImage;
        }

        /// <summary>
        /// Takes the same stream that ResizeImage already read; that rewind is what lets this
        /// method read the full image again rather than zero bytes.
        /// </summary>
        private byte[] CompressImage(System.IO.Stream stream)
        {
            byte[] imageData = new byte[stream.Length];
            stream.Read(imageData, 0, imageData.Length);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] resizeImage = _platFormService.CompressImage(imageData, 200, 200, 200);
            return resizeImage;
        }

        /// <summary>
        /// The result argument is replaced by AddHouseTypeImage's result; null comes back when any
        /// single photo threw, even if the batch registration succeeded.
        /// </summary>
        private async Task<ReturnResult> UploadImage(CloudBlobContainer container, ReturnResult result, CloudBlobContainer suoLveContainer)
        {
            bool uploadFailed = false;
            for (int i = 0; i < SelectImageList.Count; i++)
            {
                try
                {
                    var item = SelectImageList[i];
                    System.IO.Stream imageStream = new System.IO.MemoryStream(item);
                    // Fallback streams are used only when the platform service returns null for
                    // that version of the photo.
                    var originalImgStream = new System.IO.MemoryStream(new byte[1024]);
                    var secondeImageStream = new System.IO.MemoryStream(new byte[1024]);

                    // ResizeImage must run before CompressImage here, since both read imageStream
                    // and depend on the rewind that ResizeImage performs.
                    var originalImageData = ResizeImage(imageStream, 80);
                    var secondeImageData = CompressImage(imageStream);
                    if (originalImageData != null)
                    {
                        originalImgStream = new System.IO.MemoryStream(originalImageData);
                    }
                    if (secondeImageData != null)
                    {
                        secondeImageStream = new System.IO.MemoryStream(secondeImageData);
                    }

                    Console.WriteLine("上传云端");
                    // Format "N" gives 32 hex digits with no hyphens, so each blob name is unique
                    // and the original and thumbnail get unrelated names.
                    var name = $"{Guid.NewGuid().ToString("N")}.jpg";
                    CloudBlockBlob imageBlob = container.GetBlockBlobReference(name);
                    await imageBlob.UploadFromStreamAsync(originalImgStream).ConfigureAwait(false);

                    var name2 = $"{Guid.NewGuid().ToString("N")}.jpg";
                    CloudBlockBlob imageBlob2 = suoLveContainer.GetBlockBlobReference(name2);
                    await imageBlob2.UploadFromStreamAsync(secondeImageStream).ConfigureAwait(false);

                    // The entry is added only after both uploads finish, so a photo whose
                    // thumbnail upload throws is left out even though its full-size blob already
                    // exists.
                    CloudImageList.Add(new ImageCloud()
                    {
                        Index = i,
                        ImageList = new System.Collections.Generic.List<ImageData>()
                        {
                            new ImageData()
                            {
                                ImgUrl = string.IsNullOrEmpty(imageBlob.Uri.ToString()) ? "" : imageBlob.Uri.ToString(),
                                IsSuoLve = false
                            },
                            new ImageData()
                            {
                                ImgUrl = string.IsNullOrEmpty(imageBlob2.Uri.ToString()) ? "" : imageBlob2.Uri.ToString(),
                                IsSuoLve = true
                            }
                        }
                    });


                }
                catch (Exception ex)
                {
                    // A failure on one photo is logged and the loop moves on. That photo gets no
                    // CloudImageList entry, so it is not registered with the backend, and the
                    // save reports 部分图片处理失败 instead of success.
                    Console.WriteLine($"上传崩溃{ex.Message}");
                    uploadFailed = true;
                }
            }
            // Registration runs even after failures, covering only the photos that made it into
            // CloudImageList.
            result = await AddHouseTypeImage();
            return uploadFailed ? null : result;
        }

        /// <summary>
        /// Removes the marked photos from the model's own list first, so the page popped back to
        /// sees the change, then asks the backend to delete them in one call.
        /// </summary>
        private async Task<ReturnResult> DeleteImage(CloudBlobContainer container, ReturnResult deleteResult)
        {
            Console.WriteLine($"删除图片时间开始: {DateTime.Now}");
            // Each removal swallows its own exception, so an ID not found in the model does not
            // stop the backend delete below.
            foreach (var item in DeleteImgList)
            {
                try
                {
                    _model.AlreadyUploadImgList.Remove(
                        _model.AlreadyUploadImgList.Where(x => x.ImageID == item.ImageIdByDelete).FirstOrDefault());
                }
                catch (Exception)
                {
                }
            }
            Console.WriteLine($"删除图片时间结束: {DateTime.Now}");

            var deleteImgInputList = new List<DeleteImgInput>();
            foreach (var item in DeleteImgList)
            {
                // ImageIdByDelete must hold an integer; int.Parse throws on anything else, and
                // SaveFunc's catch then reports the save as failed.
                deleteImgInputList.Add(new DeleteImgInput()
                {
                    fileURIId = int.Parse(item.ImageIdByDelete)
                });
            }
            // The backend call happens only after the model list is updated, so a backend failure
            // still leaves those photos gone from the returned model.
            deleteResult = await _houseService.DeleteHouseImage(deleteImgInputList);
            return deleteResult;
        }
    }


}
