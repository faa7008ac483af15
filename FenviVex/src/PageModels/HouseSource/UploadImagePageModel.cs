/*
 * Drives the screen where survey photos are attached to one house listing, split into floor-plan,
 * indoor and outdoor groups with caps of 6, 15 and 10. Init stores the AddImageInput from the
 * previous page, and that must happen before the page appears because SetImage reads its HouseID.
 * On each appearance ViewIsAppearing may first build the indoor and outdoor category rows from the
 * service's image dictionary, then reloads the house's current images, sorts them into the three
 * groups and updates counts and per-row upload lists. Tapping a row goes through GoNextPage, which
 * fills that row with its remaining quota and pushes SurveyImagePageModel. Non-null data returned
 * from that page sets IsAdd, which lets Save and Back log the tracking event and pop back with a
 * ReturnData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models;
using FenviVex.PageModels.HouseSource;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;

namespace FenviVex.PageModels.HouseSource
{
    public class UploadImagePageModel:BasePageModel
    {
        #region 属性
        /// <summary>
        /// 房型数组
        /// </summary>
        private List<UpLoadImageListItem> _houseTypeList;

        /// <summary>
        /// Floor-plan images as ID/URL pairs. SetImage clears and refills this same instance, and
        /// GoNextPage passes it by reference to type-0 rows, so the next page sees the current
        /// floor-plan uploads.
        /// </summary>
        public List<UpLoadImageListItem> HouseTypeList
        {
            get { return _houseTypeList; }
            set
            {
                if (Equals(_houseTypeList, value))
                {
                    return;
                }

                _houseTypeList = value;
                RaisePropertyChanged("HouseTypeList");
            }
        }

        /// <summary>
        /// 房型集合
        /// </summary>
        private ObservableCollection<ImageData> _houseTypeImgList;

        /// <summary>
        /// SetImage clears and refills this collection in place instead of replacing it, so bound
        /// views get item-level change notifications.
        /// </summary>
        public ObservableCollection<ImageData> HouseTypeImgList
        {
            get { return _houseTypeImgList; }
            set
            {
                if (Equals(_houseTypeImgList, value))
                {
                    return;
                }

                _houseTypeImgList = value;
                RaisePropertyChanged("HouseTypeImgList");
            }
        }

        /// <summary>
        /// 室内集合
        /// </summary>
        private ObservableCollection<ImageData> _indoorImgList;

        public ObservableCollection<ImageData> InDoorImgList
        {
            get { return _indoorImgList; }
            set
            {
                if (Equals(_indoorImgList, value))
                {
                    return;
                }

                _indoorImgList = value;
                RaisePropertyChanged("InDoorImgList");
            }
        }

        /// <summary>
        /// 外景集合
        /// </summary>
        private ObservableCollection<ImageData> _outDoorImgList;

        public ObservableCollection<ImageData> OutDoorImgList
        {
            get { return _outDoorImgList; }
            set
            {
                if (Equals(_outDoorImgList, value))
                {
                    return;
                }

                _outDoorImgList = value;
                RaisePropertyChanged("OutDoorImgList");
            }
        }

        /// <summary>
        /// 户型数量
        /// </summary>
        private int _huXingNumber;

        public int HuXingNumber
        {
            get { return _huXingNumber; }
            set
            {
                if (_huXingNumber == value)
                {
                    return;
                }

                _huXingNumber = value;
                // HuXingNumberStr has no setter of its own, so its change is raised here; without
                // it the "(n/6)" label would keep an old count.
                RaisePropertyChanged("HuXingNumberStr");
                RaisePropertyChanged("HuXingNumber");
            }
        }
        /// <summary>
        /// 户型数量个数
        /// </summary>
        public string HuXingNumberStr
        {
            // For example, HuXingNumber 4 gives "(4/6)"; the 6 matches the floor-plan cap that
            // GoNextPage subtracts from.
            get { return string.Format("({0}/6)", HuXingNumber); }
        }
        /// <summary>
        /// 图片数量
        /// </summary>
        private int _indoorNumber;

        public int IndoorNumber
        {
            get { return _indoorNumber; }
            set
            {
                if (_indoorNumber == value)
                {
                    return;
                }

                _indoorNumber = value;
                RaisePropertyChanged("IndoorNumberStr");
                RaisePropertyChanged("IndoorNumber");
            }
        }
        public string IndoorNumberStr
        {
            get
            {
                // Shows the indoor count against the cap of 15 that GoNextPage checks, e.g.
                // "(15/15)" when full.
                return string.Format("({0}/15)", IndoorNumber);
            }
        }
        /// <summary>
        /// 室内高度
        /// </summary>
        private int _indoorHeight;

        /// <summary>
        /// Set by SetHouseType to 46 per indoor row, so 5 rows give 230.
        /// </summary>
        public int InDoorHeight
        {
            get { return _indoorHeight; }
            set
            {
                if (_indoorHeight == value)
                {
                    return;
                }

                _indoorHeight = value;
                RaisePropertyChanged("InDoorHeight");
            }
        }

        /// <summary>
        /// 室内数组
        /// </summary>
        private ObservableCollection<UpLoadImageModel> _indoorList;

        public ObservableCollection<UpLoadImageModel> InDoorList
        {
            get { return _indoorList; }
            set
            {
                if (Equals(_indoorList, value))
                {
                    return;
                }

                _indoorList = value;
                RaisePropertyChanged("InDoorList");
            }
        }

        /// <summary>
        /// 外景数量
        /// </summary>
        private int _outdoorNumber;

        public int OutdoorNumber
        {
            get { return _outdoorNumber; }
            set
            {
                if (_outdoorNumber == value)
                {
                    return;
                }

                _outdoorNumber = value;
                RaisePropertyChanged("OutdoorNumberStr");
                RaisePropertyChanged("OutdoorNumber");
            }
        }
        /// <summary>
        /// Outdoor counterpart of the labels above, using the cap of 10.
        /// </summary>
        public string OutdoorNumberStr { get { return string.Format("({0}/10)", OutdoorNumber); } }
        /// <summary>
        /// 外景高度
        /// </summary>
        private int _outDoorHeight;

        public int OutDoorHeight
        {
            get { return _outDoorHeight; }
            set
            {
                if (_outDoorHeight == value)
                {
                    return;
                }

                _outDoorHeight = value;
                RaisePropertyChanged("OutDoorHeight");
            }
        }

        /// <summary>
        /// 外景数组
        /// </summary>
        private ObservableCollection<UpLoadImageModel> _outDoorList;

        public ObservableCollection<UpLoadImageModel> OutDoorList
        {
            get { return _outDoorList; }
            set
            {
                if (Equals(_outDoorList, value))
                {
                    return;
                }

                _outDoorList = value;
                RaisePropertyChanged("OutDoorList");
            }
        }

        private Command _saveCommand;

        public Command SaveCommand
        {
            get { return _saveCommand; }
            set
            {
                if (Equals(_saveCommand, value))
                {
                    return;
                }

                _saveCommand = value;
                RaisePropertyChanged("SaveCommand");
            }
        }
        #endregion
        //房源service
        IHouseSourceService _houseService;
        private int _houseId;
        /// <summary>
        /// Stays null until SetHouseType reads the first house-type key from the dictionary;
        /// GoNextPage copies it onto floor-plan rows.
        /// </summary>
        private int? _houseTypeKey;
        //报文
        public AddImageInput _model;
        //保存
        private bool _isAdd;

        /// <summary>
        /// Set to true only in ReverseInit and never reset here, so once any upload page has
        /// returned data, Save and Back keep logging the success event for the rest of this page's
        /// life.
        /// </summary>
        public bool IsAdd
        {
            get { return _isAdd; }
            set
            {
                if (_isAdd == value)
                {
                    return;
                }

                _isAdd = value;
                RaisePropertyChanged("IsAdd");
            }
        }
        private bool _isFirst;

        /// <summary>
        /// Gates the dictionary load in ViewIsAppearing; GoNextPage and a successful SetHouseType
        /// both clear it.
        /// </summary>
        public bool IsFirst
        {
            get { return _isFirst; }
            set
            {
                if (_isFirst == value)
                {
                    return;
                }

                _isFirst = value;
                RaisePropertyChanged("IsFirst");
            }
        }
        public UploadImagePageModel(IHouseSourceService service)
        {
            // The setter ignores equal values, so this assignment over the default false changes
            // nothing; the assignment to true at the end is what makes the first appearance load
            // the category rows.
            IsFirst = false;
            _houseService = service;
            HouseTypeImgList = new ObservableCollection<ImageData>();
            InDoorImgList = new ObservableCollection<ImageData>();
            OutDoorImgList = new ObservableCollection<ImageData>();
            HouseTypeList = new List<UpLoadImageListItem>();
            HuXingNumber = 0;
            InDoorList = new ObservableCollection<UpLoadImageModel>();
            OutDoorList = new ObservableCollection<UpLoadImageModel>();
            // Both the command and Back end by popping with a ReturnData, which gives the previous
            // page a non-null value in its reverse init.
            SaveCommand = new Command(Save);
            IsFirst = true;
        }



        /// <summary>
        /// Pops only after at least one upload page has returned data; otherwise it asks the user
        /// to choose images and stays on this page.
        /// </summary>
        public void Save()
        {
            if (IsAdd)
            {
                Dictionary<string, string> dicData4 = new Dictionary<string, string>();
                dicData4.Add("房源编号", _houseId.ToString());
                UmengAnalytics.TrackEvent("房源-实勘成功", dicData4);
                ReturnData returnData = new ReturnData();
                CoreMethods.PopPageModel(returnData, false, true);
            }
            else
            {
                CoreMethods.DisplayAlert("", "请选择图片", "确定");
            }
        }
        /// <summary>
        /// 返回
        /// </summary>
        public void Back()
        {
            // Unlike Save, always pops with a ReturnData; IsAdd only decides whether the event is
            // logged first.
            if (IsAdd)
            {
                Dictionary<string, string> dicData4 = new Dictionary<string, string>();
                dicData4.Add("房源编号", _houseId.ToString());
                UmengAnalytics.TrackEvent("房源-实勘成功", dicData4);
            }
            ReturnData returnData = new ReturnData();
            CoreMethods.PopPageModel(returnData, false, true);
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Pops without return data, so the previous page receives none.
            CoreMethods.PopPageModel(false, true);
        }
        /// <summary>
        /// Nothing here is awaited; the handler only writes the message to the console, so after a
        /// failure _model and _houseId keep their earlier values.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            try
            {
                if (initData != null)
                {
                    _model = initData as AddImageInput;
                    _houseId = _model.HouseID;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }

        public void GoNextPage(UpLoadImageModel model)
        {
            // A full quota blocks only rows that have no uploaded images yet. With IndoorNumber
            // 15, a row with 0 images shows the toast, while a row with 3 images still opens, with
            // SelectMaxCount 0.
            if (model.Type == 1 && IndoorNumber == 15 && model.AlreadyUploadImgList.Count == 0)
            {
                ShowToactIndicator("室内图数量已达上限,无法上传!");
                return;
            }
            if (model.Type == 2 && OutdoorNumber == 10 && model.AlreadyUploadImgList.Count == 0)
            {
                ShowToactIndicator("外景图数量已达上限,无法上传!");
                return;
            }
            // Each branch sets SelectMaxCount to the quota left, e.g. 6 - 4 = 2 floor-plan slots.
            // Indoor and outdoor rows keep the AlreadyUploadImgList that SetImage built for their
            // title. Only floor-plan rows get the shared HouseTypeList and the dictionary key. Any
            // other Type value leaves the row as it is, apart from HouseID.
            switch (model.Type)
            {
                case 0:
                    {
                        model.SelectMaxCount = 6 - HuXingNumber;
                        model.Key = _houseTypeKey;
                        model.CurrentNumber = HuXingNumber;
                        model.AlreadyUploadImgList = HouseTypeList;
                        // These class strings match the imageClass values SetImage filters on,
                        // which is how uploads come back into the right group.
                        model.ImageClass = "房型图片";
                        model.ImageName = "户型";
                    }
                    break;
                case 1:
                    {
                        model.SelectMaxCount = 15 - IndoorNumber;
                        model.CurrentNumber = IndoorNumber;
                        model.ImageClass = "室内图片";
                        model.ImageName = model.Title;
                    }
                    break;
                case 2:
                    {
                        model.SelectMaxCount = 10 - OutdoorNumber;
                        model.CurrentNumber = OutdoorNumber;
                        model.ImageClass = "外景图片";
                        model.ImageName = model.Title;
                    }
                    break;
            }

            model.HouseID = _houseId;
            this.CoreMethods.PushPageModel<SurveyImagePageModel>(model, false, Animate);
            // Clearing IsFirst keeps the return trip from running SetHouseType again; it appends
            // rows without clearing InDoorList or OutDoorList, so a second run would add every row
            // twice.
            IsFirst = false;
        }

        public override void ReverseInit(object returnedData)
        {
            // Any non-null value from the pushed page counts as a successful upload.
            if (returnedData != null)
            {
                IsAdd = true;
            }
        }

        /// <summary>
        /// Rebuilds all image collections and counts from the server; it runs on every appearance,
        /// so counts reflect uploads made on the pushed page.
        /// </summary>
        private async Task SetImage()
        {
            try
            {
                List<ImageList> imageList;
                // Requires Init to have set _model; the HouseID from it is the query key.
                var result = await _houseService.GetHouseDetailImage(new HouseParm() { RealtyID = _model.HouseID });
                imageList = result;
                // Clearing first keeps repeated appearances from duplicating images; HouseTypeList
                // is a plain List, so clearing it raises no notification.
                HouseTypeImgList.Clear();
                InDoorImgList.Clear();
                OutDoorImgList.Clear();
                HouseTypeList.Clear();
                if (imageList != null)
                {
                    // Entries with an empty url are skipped, so the counts derived below include
                    // only images that have a URL.
                    for (int i = 0; i < imageList.Where(x=>x.imageClass=="房型图片").ToList().Count; i++)
                    {
                        var item = imageList.Where(x=>x.imageClass=="房型图片").ToList()[i];
                        if (!string.IsNullOrEmpty(item.url))
                        {
                            HouseTypeList.Add(new UpLoadImageListItem { ImageID = item.FileID, ImageUrl = item.url });
                            // ImageTypeStr holds the server's imageName, which for indoor and
                            // outdoor images is the row Title that GoNextPage sent as ImageName;
                            // the per-row grouping below relies on this.
                            var img = new ImageData { ImgUrl = item.url.ToString(), ImageIdByDelete = item.FileID, ImageTypeStr = item.imageName };
                            HouseTypeImgList.Add(img);
                        }
                    }
                    for (int i = 0; i < imageList.Where(x=>x.imageClass=="室内图片").ToList().Count; i++)
                    {
                        var item = imageList.Where(x=>x.imageClass=="室内图片").ToList()[i];
                        if (!string.IsNullOrEmpty(item.url))
                        {
                            var img = new ImageData { ImgUrl = item.url.ToString(), ImageIdByDelete = item.FileID, ImageTypeStr = item.imageName };
                            InDoorImgList.Add(img);
                        }
                    }
                    for (int i = 0; i < imageList.Where(x => x.imageClass == "外景图片").ToList().Count; i++)
                    {
                        var item = imageList.Where(x=>x.imageClass=="外景图片").ToList()[i];
                        if (!string.IsNullOrEmpty(item.url))
                        {
                            var img = new ImageData { ImgUrl = item.url.ToString(), ImageIdByDelete = item.FileID, ImageTypeStr = item.imageName };
                            OutDoorImgList.Add(img);
                        }
                    }
                }
                // These setters also raise the "(n/cap)" labels, so a refresh updates the header
                // counts.
                HuXingNumber = HouseTypeImgList.Count;
                IndoorNumber = InDoorImgList.Count;
                OutdoorNumber = OutDoorImgList.Count;
                // Each row's count and upload list come from the images whose ImageTypeStr equals
                // its Title. A fresh list replaces the old one, so images removed on the server
                // disappear from the row. If a row titled "Kitchen" has 2 matching images,
                // ImageCount becomes 2 and the list holds those 2 ID/URL pairs.
                foreach (UpLoadImageModel item in InDoorList)
                {
                    var count = InDoorImgList.Where(x => x.ImageTypeStr == item.Title).Count();
                    var temp = InDoorList.Where(x => x.Title == item.Title).FirstOrDefault();
                    temp.ImageCount = count;
                    temp.AlreadyUploadImgList = new List<UpLoadImageListItem>();
                    foreach (var list in InDoorImgList.Where(x => x.ImageTypeStr == item.Title))
                    {
                        temp.AlreadyUploadImgList.Add(new UpLoadImageListItem { ImageID = list.ImageIdByDelete, ImageUrl = list.ImgUrl });
                    }

                }
                // Same per-title grouping as the indoor pass, applied to the outdoor rows.
                foreach (UpLoadImageModel item in OutDoorList)
                {
                    var count = OutDoorImgList.Where(x => x.ImageTypeStr == item.Title).Count();
                    var temp = OutDoorList.Where(x => x.Title == item.Title).FirstOrDefault();
                    temp.ImageCount = count;
                    temp.AlreadyUploadImgList = new List<UpLoadImageListItem>();
                    foreach (var list in OutDoorImgList.Where(x => x.ImageTypeStr == item.Title))
                    {
                        temp.AlreadyUploadImgList.Add(new UpLoadImageListItem { ImageID = list.ImageIdByDelete, ImageUrl = list.ImgUrl });
                    }
                }
            }
            catch (Exception)
            {
                // After an exception only the busy indicator is hidden; collections cleared or
                // partly filled before the failure stay that way until the next appearance.
                HideBusyIndicator();
            }
        }
        /// <summary>
        /// The dictionary load is awaited before SetImage because the per-row grouping in SetImage
        /// needs the rows to exist; the loading scope covers both calls.
        /// </summary>
        protected async override void ViewIsAppearing(object sender, EventArgs e)
        {
            using (ExtMethods.ShowLoading("加载中"))
            {
                if (IsFirst)
                {
                    await SetHouseType();
                }
                await SetImage();
            }

        }
        /// <summary>
        /// 选择房型
        /// </summary>
        private async Task SetHouseType()
        {
            // If this returns false, nothing is loaded and IsFirst stays true, so the next
            // appearance tries again unless GoNextPage has cleared the flag.
            var networkIsAvailable = await CheckNetWork(true);
            if (networkIsAvailable)
            {
                var backData = new UploadImageModel();
                var result = await _houseService.GetImageDictionary();
                backData = result;
                if (backData != null)
                {
                    // Only the first house-type entry's key is kept; floor-plan images are not
                    // split into categories.
                    _houseTypeKey = backData.houseType.FirstOrDefault().key;
                    for (int i = 0; i < backData.indoorType.Count; i++)
                    {
                        var item = backData.indoorType[i];
                        // Index records the row's position in the dictionary list; ImageCount
                        // starts at 0 and SetImage fills in real counts right after.
                        InDoorList.Add(new UpLoadImageModel { ImageCount = 0, Title = item.value, Index = i, Key = item.key, AlreadyUploadImgList = new List<UpLoadImageListItem>() });
                    }
                    // Each row takes 46 units of height, so 6 indoor rows give 276.
                    InDoorHeight = InDoorList.Count * 46;
                    for (int i = 0; i < backData.exteriorType.Count; i++)
                    {
                        var item = backData.exteriorType[i];
                        OutDoorList.Add(new UpLoadImageModel { ImageCount = 0, Title = item.value, Index = i, Key = item.key, AlreadyUploadImgList = new List<UpLoadImageListItem>() });
                    }
                    OutDoorHeight = OutDoorList.Count * 46;
                    // Cleared only after the dictionary came back non-null, so a null response
                    // leaves the load to be retried.
                    IsFirst = false;
                }
            }
        }
    }
}
