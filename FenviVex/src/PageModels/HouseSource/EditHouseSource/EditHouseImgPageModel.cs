/*
 * Edits the photos of one property listing in three groups: HuXing (floor-plan) images capped at
 * 6, indoor images capped at 15 and outdoor images capped at 10. Init takes the realty ID from the
 * passed DetailBase. On the first appearance, ViewIsAppearing builds one upload row per indoor and
 * exterior image type from the service dictionary, then reloads the existing images on every
 * appearance. GoNextPage fills an UpLoadImageModel with limits and keys and pushes the upload
 * page; when that page returns data, ReverseInit marks that images were added. Save then pops back
 * with ReturnData only if something was added.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Pages.HouseSource;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    /// <summary>
    /// Counts and lists are rebuilt from the server on each appearance, so they show what is stored
    /// remotely rather than local edits.
    /// </summary>
    public class EditHouseImgPageModel : BasePageModel
    {
        /// <summary>
        /// Floor-plan images as upload items; GoNextPage passes this list as the already-uploaded
        /// list for type 0.
        /// </summary>
        List<UpLoadImageListItem> _houseTypeList;
        public List<UpLoadImageListItem> HouseTypeList
        {
            get
            {
                return _houseTypeList;
            }
            set
            {
                if (Equals(_houseTypeList, value)) return;
                _houseTypeList = value;
                RaisePropertyChanged("HouseTypeList");
            }

        }

        /// <summary>
        /// Floor-plan images for display, each carrying the file ID used for deletion and the image
        /// name.
        /// </summary>
        ObservableCollection<ImageData> _houseTypeImgList;
        public ObservableCollection<ImageData> HouseTypeImgList
        {
            get
            {
                return _houseTypeImgList;
            }
            set
            {
                if (Equals(_houseTypeImgList, value)) return;
                _houseTypeImgList = value;
                RaisePropertyChanged("HouseTypeImgList");
            }

        }

        /// <summary>
        /// Indoor images from the server; their ImageTypeStr is matched against InDoorList row
        /// titles to count images per row.
        /// </summary>
        ObservableCollection<ImageData> _inDoorImgList;
        public ObservableCollection<ImageData> InDoorImgList
        {
            get
            {
                return _inDoorImgList;
            }
            set
            {
                if (Equals(_inDoorImgList, value)) return;
                _inDoorImgList = value;
                RaisePropertyChanged("InDoorImgList");
            }

        }

        /// <summary>
        /// Outdoor images, matched against OutDoorList titles the same way as the indoor ones.
        /// </summary>
        ObservableCollection<ImageData> _outDoorImgList;
        public ObservableCollection<ImageData> OutDoorImgList
        {
            get
            {
                return _outDoorImgList;
            }
            set
            {
                if (Equals(_outDoorImgList, value)) return;
                _outDoorImgList = value;
                RaisePropertyChanged("OutDoorImgList");
            }

        }

        /// <summary>
        /// Count of floor-plan images; the setter also notifies HuXingNumberStr so the bound
        /// "(n/6)" label refreshes.
        /// </summary>
        int huXingNumber; 
        public int HuXingNumber
        {
            get
            {
                return huXingNumber;
            }
            set
            {
                if (huXingNumber == value) return;
                huXingNumber = value;
                RaisePropertyChanged("HuXingNumberStr");
                RaisePropertyChanged("HuXingNumber");
            }
        }
        /// <summary>
        /// Formats the count against the cap of 6, e.g. 4 gives "(4/6)".
        /// </summary>
        public string HuXingNumberStr
        {
            get
            {
                return string.Format("({0}/6)", HuXingNumber);
            }
        }
        /// <summary>
        /// Count of indoor images; the setter also notifies IndoorNumberStr so the label updates
        /// with it.
        /// </summary>
        int indoorNumber; 
        public int IndoorNumber
        {
            get
            {
                return indoorNumber;
            }
            set
            {
                if (indoorNumber == value) return;
                indoorNumber = value;
                RaisePropertyChanged("IndoorNumberStr");
                RaisePropertyChanged("IndoorNumber");
            }
        }
        /// <summary>
        /// Formats the count against the cap of 15, e.g. 15 gives "(15/15)", the value at which
        /// GoNextPage blocks new indoor uploads.
        /// </summary>
        public string IndoorNumberStr
        {
            get
            {
                return string.Format("({0}/15)", IndoorNumber);
            }
        }

        /// <summary>
        /// Height for the indoor row list, set in SetHouseType as 46 per row.
        /// </summary>
        int inDoorHeight; 
        public int InDoorHeight
        {
            get
            {
                return inDoorHeight;
            }
            set
            {
                if (inDoorHeight == value) return;
                inDoorHeight = value;
                RaisePropertyChanged("InDoorHeight");
            }
        }

        /// <summary>
        /// One row per indoor image type from the dictionary; SetImage refreshes each row's count
        /// and uploaded images by matching titles.
        /// </summary>
        ObservableCollection<UpLoadImageModel> inDoorList;
        public ObservableCollection<UpLoadImageModel> InDoorList
        {
            get
            {
                return inDoorList;
            }
            set
            {
                if (Equals(inDoorList, value)) return;
                inDoorList = value;
                RaisePropertyChanged("InDoorList");
            }
        }
        /// <summary>
        /// Count of outdoor images, compared with 10 in GoNextPage.
        /// </summary>
        int outdoorNumber;
        public int OutdoorNumber 
        {
            get
            {
                return outdoorNumber;
            }
            set
            {
                if (outdoorNumber == value) return;
                outdoorNumber = value;
                RaisePropertyChanged("OutdoorNumberStr");
                RaisePropertyChanged("OutdoorNumber");
            }
        }
        /// <summary>
        /// Formats the count against the cap of 10, e.g. 3 gives "(3/10)".
        /// </summary>
        public string OutdoorNumberStr
        {
            get
            {
                return string.Format("({0}/10)", OutdoorNumber);
            }
        }
        /// <summary>
        /// Height for the outdoor row list, 46 per row.
        /// </summary>
        int outDoorHeight; 
        public int OutDoorHeight
        {
            get
            {
                return outDoorHeight;
            }
            set
            {
                if (outDoorHeight == value) return;
                outDoorHeight = value;
                RaisePropertyChanged("OutDoorHeight");
            }
        }

        /// <summary>
        /// One row per exterior image type, refreshed in SetImage the same way as InDoorList.
        /// </summary>
        ObservableCollection<UpLoadImageModel> outDoorList;
        public ObservableCollection<UpLoadImageModel> OutDoorList
        {
            get
            {
                return outDoorList;
            }
            set
            {
                if (Equals(outDoorList, value)) return;
                outDoorList = value;
                RaisePropertyChanged("OutDoorList");
            }
        }

        /// <summary>
        /// Bound to Save; it is created once in the constructor.
        /// </summary>
        Command saveCommand;
        public Command SaveCommand
        {
            get
            {
                return saveCommand;
            }
            set
            {
                if (Equals(saveCommand, value)) return;
                saveCommand = value;
                RaisePropertyChanged("SaveCommand");
            }
        }

        /// <summary>
        /// _model is kept from Init so SetImage can read the realty ID and GoNextPage can read the
        /// delete permission.
        /// </summary>
        IHouseSourceService _houseService;
        int _houseId;
        DetailBase _model;
        /// <summary>
        /// Key of the first house type in the image dictionary, given to floor-plan uploads in
        /// GoNextPage.
        /// </summary>
        int? _houseTypeKey;
        bool isAddImage;
        bool isFrist;
        /// <summary>
        /// 是否添加了照片
        /// </summary>
        /// <value><c>true</c> if is add image; otherwise, <c>false</c>.</value>
        public bool IsAddImage {
            get {
                return isAddImage;
            }
            set {
                if (isAddImage == value)
                    return;
                isAddImage = value;
                RaisePropertyChanged("IsAddImage");
            }
        }
        /// <summary>
        /// True until GoNextPage first pushes the upload page, so the type rows are built only on
        /// the first appearance.
        /// </summary>
        public bool IsFirst {
            get {
                return isFrist;
            }
            set {
                if (isFrist == value)
                    return;
                isFrist = value;
                RaisePropertyChanged("IsFirst");
            }
        }

        /// <summary>
        /// All collections start empty and non-null, so SetImage and SetHouseType can call Clear
        /// and Add on them without checks.
        /// </summary>
        public EditHouseImgPageModel(IHouseSourceService service)
        {
            IsAddImage=false;
            _houseService = service;
            HouseTypeList = new List<UpLoadImageListItem>();
            HuXingNumber = 0;
            InDoorList = new ObservableCollection<UpLoadImageModel>();
            OutDoorList = new ObservableCollection<UpLoadImageModel>();
            HouseTypeImgList = new ObservableCollection<ImageData>();
            InDoorImgList = new ObservableCollection<ImageData>();
            OutDoorImgList = new ObservableCollection<ImageData>();
            // Save is a synchronous method; the command calls it without parameters.
            SaveCommand = new Command(Save);

            IsFirst = true;
        }

        /// <summary>
        /// Shows an alert instead of closing when ReverseInit has not yet recorded a returned
        /// result.
        /// </summary>
        public void Save()
        {

            if (IsAddImage)
            {
                ReturnData returnData = new ReturnData();
                // Passing ReturnData lets the previous page model see the pop in its own
                // ReverseInit; the false and true arguments are FreshMvvm's modal and animate
                // flags.
                CoreMethods.PopPageModel(returnData, false, true);
            }
            else
            {
                CoreMethods.DisplayAlert("", "请选择图片", "确定");
            }
           
        }
        /// <summary>
        /// Pops with ReturnData whether or not images were added, unlike Save.
        /// </summary>
        public void Back()
        {
            ReturnData returnData = new ReturnData();
            CoreMethods.PopPageModel(returnData, false, true);
        }
        /// <summary>
        /// Pops without data, so the previous page receives nothing to react to.
        /// </summary>
        public void Close()
        {
            CoreMethods.PopPageModel( false, true);
        }

        /// <summary>
        /// Runs before the page appears, so _model and _houseId are set before ViewIsAppearing
        /// needs them.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            try {
                // With null initData, _model stays null and _houseId stays 0.
                if (initData != null) {
                    _model = initData as DetailBase;
                    _houseId = _model.field.realtyID.Value;
                } 
            } catch (Exception e) {
                // A failure here, such as initData not being a DetailBase or having no realty ID,
                // is only logged, and the page keeps loading.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Reloads all stored images for the listing, splits them into the three groups by
        /// imageClass, updates the counts and then refreshes every type row.
        /// </summary>
        async Task SetImage()
        {
            try {
                List<ImageList> list = await _houseService.GetHouseDetailImage(new HouseParm { RealtyID = _model.field.realtyID.Value });

                // All lists are cleared before the null check, so a null response leaves every
                // group empty and every count at zero.
                HouseTypeImgList.Clear();
                InDoorImgList.Clear();
                OutDoorImgList.Clear();
                HouseTypeList.Clear();
                if (list != null) {

                    // The filter is evaluated again on each pass of the loop; entries with an
                    // empty url are skipped and do not count toward HuXingNumber.
                    for (int i = 0; i < list.Where(x => x.imageClass == "房型图片").ToList().Count; i++) {
                        var item = list.Where(x => x.imageClass == "房型图片").ToList()[i];
                        if (!string.IsNullOrEmpty(item.url)) {
                            // Floor-plan images go into both HouseTypeList and HouseTypeImgList,
                            // because GoNextPage hands HouseTypeList to the upload page as its
                            // existing images.
                            HouseTypeList.Add(new UpLoadImageListItem { ImageID = item.FileID, ImageUrl = item.url });
                            ImageData data = new ImageData
                            {
                                ImgUrl = item.url+"",
                                ImageIdByDelete = item.FileID,
                                ImageTypeStr = item.imageName
                            };
                            HouseTypeImgList.Add(data);
                        }
                    }
                    // Counts come from the filtered display lists, e.g. 5 floor-plan entries with
                    // one empty url give 4 and "(4/6)".
                    HuXingNumber = HouseTypeImgList.Count;
                    for (int i = 0; i < list.Where(x => x.imageClass == "室内图片").ToList().Count; i++) {
                        var item = list.Where(x => x.imageClass == "室内图片").ToList()[i];
                        if (!string.IsNullOrEmpty(item.url)) {
                            ImageData data = new ImageData
                            {
                                ImgUrl = item.url + "",
                                ImageIdByDelete = item.FileID,
                                ImageTypeStr = item.imageName
                            };
                            InDoorImgList.Add(data);
                        }
                    }
                    IndoorNumber = InDoorImgList.Count;
                    for (int i = 0; i < list.Where(x => x.imageClass == "外景图片").ToList().Count; i++) {
                        var item = list.Where(x => x.imageClass == "外景图片").ToList()[i];
                        if (!string.IsNullOrEmpty(item.url)) {
                            ImageData data = new ImageData
                            {
                                ImgUrl = item.url + "",
                                ImageIdByDelete = item.FileID,
                                ImageTypeStr = item.imageName
                            };
                            OutDoorImgList.Add(data);
                        }
                    }

                    OutdoorNumber = OutDoorImgList.Count;
                } else {
                    HuXingNumber = 0;
                    IndoorNumber = 0;
                    OutdoorNumber = 0;
                }

                // Row counts and uploaded-image lists are recomputed here, because SetHouseType
                // runs before the first image load and gives every row 0.
                foreach (var item in InDoorList) {
                    // Counts indoor images whose image name equals this row's title, e.g. two
                    // images named like the row title give ImageCount 2.
                    var From = InDoorImgList.Where(x => x.ImageTypeStr == item.Title).Count();
                    var To = InDoorList.Where(x => x.Title == item.Title).FirstOrDefault();
                    To.ImageCount = From;

                    // A fresh list is built for each row, so images from an earlier load do not
                    // stay on it.
                    To.AlreadyUploadImgList = new List<UpLoadImageListItem>();
                    foreach (var image in InDoorImgList.Where(x => x.ImageTypeStr == item.Title)) {
                        To.AlreadyUploadImgList.Add(new UpLoadImageListItem { ImageID = image.ImageIdByDelete, ImageUrl = image.ImgUrl });
                    }

                }
                foreach (var item in OutDoorList) {
                    var From = OutDoorImgList.Where(x => x.ImageTypeStr == item.Title).Count();
                    var To = OutDoorList.Where(x => x.Title == item.Title).FirstOrDefault();
                    To.ImageCount = From;

                    To.AlreadyUploadImgList = new List<UpLoadImageListItem>();
                    foreach (var image in OutDoorImgList.Where(x => x.ImageTypeStr == item.Title)) {
                        To.AlreadyUploadImgList.Add(new UpLoadImageListItem { ImageID = image.ImageIdByDelete, ImageUrl = image.ImgUrl });
                    }

                }
            } catch (Exception) {
                // Any error while loading is swallowed here, and the lists keep whatever state
                // they had reached.
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// The loading indicator is disposed by the using block after both awaits finish.
        /// </summary>
        protected async override void ViewIsAppearing(object sender, EventArgs e)
        {
            using (ExtMethods.ShowLoading("加载中"))
            {
            
            // The type rows are built only while IsFirst is true, because SetHouseType appends
            // rows without clearing and would add duplicates on later appearances.
            if (IsFirst) {
                await SetHouseType();

            }
               // Runs on every appearance, so counts reflect images uploaded or deleted on the
               // child page.
               await SetImage();
            }
        }

        /// <summary>
        /// Builds the indoor and exterior type rows from the service's image dictionary; it does
        /// nothing when the network check fails or the dictionary is null.
        /// </summary>
        async Task SetHouseType()
        {
            var net = await CheckNetWork(true);
            if (net) {
                UploadImageModel model = new UploadImageModel();
                var getModel = await _houseService.GetImageDictionary();
                model = getModel;
                if (model != null) {

                    // Only the first house-type entry is used; all floor-plan uploads share its
                    // key.
                    _houseTypeKey = model.houseType.FirstOrDefault().key;
                    for (int i = 0; i < model.indoorType.Count; i++) {

                        var item = model.indoorType[i];
                        // On the first appearance the image lists are still empty here, so this
                        // count is 0 until SetImage runs.
                        var number = InDoorImgList.Where(x => x.ImageTypeStr == item.value).Count();
                        InDoorList.Add(new UpLoadImageModel { ImageCount = number, Title = item.value, Index = i, Key = item.key ,AlreadyUploadImgList=new List<UpLoadImageListItem>() });

                    }
                    // Grows by 46 per row, e.g. 5 indoor types give 230.
                    InDoorHeight = InDoorList.Count * 46;
                    for (int i = 0; i < model.exteriorType.Count; i++) {
                        var item = model.exteriorType[i];
                        var number = OutDoorImgList.Where(x => x.ImageTypeStr == item.value).Count();
                        OutDoorList.Add(new UpLoadImageModel { ImageCount = number, Title = item.value, Index = i, Key = item.key ,AlreadyUploadImgList = new List<UpLoadImageListItem>() });
                    }
                    OutDoorHeight = OutDoorList.Count * 46;
                }
            }
        }
        /// <summary>
        /// Prepares the chosen row for the upload page, or stops with a toast when that group is
        /// full and the row has no images of its own to manage.
        /// </summary>
        public void GoNextPage(UpLoadImageModel model)
        {
            // Each visit starts with an empty deletion list.
            model.DeletedImgList = new List<ImageData>();

            //如果室内图片已经有的15张了那么不允许进入拍照页面
            if (model.Type == 1 && IndoorNumber == 15 && model.AlreadyUploadImgList.Count == 0)
            {
                ShowToactIndicator("室内图数量已达上限,无法上传!");
                return;

            }
            //如果外景图片已经有的10张了那么不允许进入拍照页面
            if (model.Type == 2 && OutdoorNumber == 10 && model.AlreadyUploadImgList.Count == 0)
            {
                ShowToactIndicator("外景图数量已达上限,无法上传!");

                return;

            }

            // Type 0 is the floor-plan group, 1 indoor and 2 outdoor; any other type skips the
            // switch and keeps the row's own limits.
            switch (model.Type)
            {
                case 0:
                    // The upload page may add only the space that is left, e.g. 4 floor-plan
                    // images give 6 - 4 = 2.
                    model.SelectMaxCount = 6 - HuXingNumber;
                    model.AlreadyUploadImgList = HouseTypeList;
                    // Floor-plan rows take their key from the dictionary, while indoor and
                    // exterior rows keep the key set in SetHouseType.
                    model.Key = _houseTypeKey;
                    model.CurrentNumber = HuXingNumber;
                    model.ImageClass = "房型图片";
                    model.ImageName = "户型";
                    break;
                case 1:
                    model.SelectMaxCount = 15 - IndoorNumber;
                    model.CurrentNumber = IndoorNumber;
                    model.ImageClass = "室内图片";
                    model.ImageName = model.Title;
                    break;
                case 2:
                    model.SelectMaxCount = 10 - OutdoorNumber;
                    model.CurrentNumber = OutdoorNumber;
                    model.ImageClass = "外景图片";
                    model.ImageName = model.Title;
                    break;
            }
            model.HouseID = _houseId;
            // Reads the delete permission from the DetailBase passed to Init.
            model.IsDelete = _model.permission.DeleteImage;
            CoreMethods.PushPageModel<Edit_SurveyImagePageModel>(model, false,Animate);
            // Set after the push, so later appearances skip SetHouseType and only reload images.
            IsFirst = false;
        }



        /// <summary>
        /// Called when the upload page pops back; any non-null result counts as an added image and
        /// enables Save to close the page.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null) {

                IsAddImage = true;
            }
        }

    }
}
