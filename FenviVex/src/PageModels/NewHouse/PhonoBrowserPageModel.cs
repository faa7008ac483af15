/*
 * Backs a full-screen photo browser that groups a property's pictures into tag categories and
 * saves the displayed picture to the device album. Init loads the storage settings and the
 * LargeImage passed in, builds the tag names, and then runs TypeList. TypeList splits AllList into
 * one bag per tag (lists) and into a single flattened list (listAllTpyes), and records where the
 * opening picture sits. CreatCategoryList and GetCurrentType then build and highlight the category
 * tabs, and GetCurrentList derives Total and the flattened start position. DownloadImgAsync reads
 * listAllTpyes at CurrentAllPostion, so every path that moves the viewer must keep that index
 * inside the flattened list.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Models;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Net;
using FenviVex.Common;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using FenviVex.Services;
using FenviVex.Models.Comman;

namespace FenviVex.PageModels.NewHouse
{
    public class PhonoBrowserPageModel : BasePageModel
    {
        /// <summary>
        /// Set to true in Init before the lists are built; while it stays true, GetCurrentList
        /// leaves CurrentAllPostion where TypeList placed it.
        /// </summary>
        public bool isFirst = false;
        ConcurrentBag<Banner> _CurrentList;
        public ConcurrentBag<Banner> CurrentList
        {
            get { return _CurrentList; }
            set
            {
                // Every setter in this class works the same way: Equals on a collection, array or
                // Command compares references, so assigning the same instance raises no change
                // notification, and neither does changing the contents of a held collection.
                if (Equals(_CurrentList, value))
                {
                    return;
                }

                _CurrentList = value;
                RaisePropertyChanged();
            }
        }


        ConcurrentBag<Banner> _AllList;
        public ConcurrentBag<Banner> AllList
        {
            get { return _AllList; }
            set
            {
                if (Equals(_AllList, value))
                {
                    return;
                }

                _AllList = value;
                RaisePropertyChanged();
            }
        }


        ConcurrentBag<Banner> _list0;
        /// <summary>
        /// A scratch bag that TypeList replaces for each tag; after TypeList it refers to the last
        /// category's bag.
        /// </summary>
        public ConcurrentBag<Banner> list0
        {
            get { return _list0; }
            set
            {
                if (Equals(_list0, value))
                {
                    return;
                }

                _list0 = value;
                RaisePropertyChanged();
            }
        }

        List<ConcurrentBag<Banner>> _lists;
        /// <summary>
        /// Holds one bag per entry of tagLists, at the same index, so lists[i], tagLists[i] and the
        /// CategoryList item whose Index is i all describe the same category.
        /// </summary>
        public List<ConcurrentBag<Banner>> lists
        {
            get { return _lists; }
            set
            {
                if (Equals(_lists, value))
                {
                    return;
                }

                _lists = value;
                RaisePropertyChanged();
            }
        }

        List<Banner> _listAllTpyes;
        /// <summary>
        /// Holds every categorized picture, with category 0's pictures first, then category 1's,
        /// and so on; CurrentAllPostion is a 0-based index into this list.
        /// </summary>
        public List<Banner> listAllTpyes
        {
            get { return _listAllTpyes; }
            set
            {
                if (Equals(_listAllTpyes, value))
                {
                    return;
                }

                _listAllTpyes = value;
                RaisePropertyChanged();
            }
        }

        Color _isTransparent;
        public Color isTransparent
        {
            get { return _isTransparent; }
            set
            {
                if (Equals(_isTransparent, value))
                {
                    return;
                }


                _isTransparent = value;
                RaisePropertyChanged();
            }
        }

        List<string> _tagList;
        public List<string> tagLists
        {
            get { return _tagList; }
            set
            {
                if (Equals(_tagList, value))
                {
                    return;
                }


                _tagList = value;
                RaisePropertyChanged();
            }
        }


        ObservableCollection<PivotItemModel> _CategoryList;
        public ObservableCollection<PivotItemModel> CategoryList
        {
            get { return _CategoryList; }
            set
            {
                if (Equals(_CategoryList, value))
                {
                    return;
                }


                _CategoryList = value;
                RaisePropertyChanged();
            }
        }

        Command _SelectedCommand;
        public Command SelectedCommand
        {
            get { return _SelectedCommand; }
            set
            {
                if (Equals(_SelectedCommand, value))
                {
                    return;
                }


                _SelectedCommand = value;
                RaisePropertyChanged();
            }
        }

        Command _DownloadImgCommand;
        public Command DownloadImgCommand
        {
            get { return _DownloadImgCommand; }
            set
            {
                if (Equals(_DownloadImgCommand, value))
                {
                    return;
                }


                _DownloadImgCommand = value;
                RaisePropertyChanged();
            }
        }


        int _CurrentPostion;
        /// <summary>
        /// When set by TypeList, this is the 1-based position of the opening picture inside its own
        /// category.
        /// </summary>
        public int CurrentPostion
        {
            get { return _CurrentPostion; }
            set
            {
                if (_CurrentPostion == value)
                {
                    return;
                }

                _CurrentPostion = value;
                RaisePropertyChanged();
            }
        }

        int _CurrentAllPostion;
        public int CurrentAllPostion
        {
            get { return _CurrentAllPostion; }
            set
            {
                if (_CurrentAllPostion == value)
                {
                    return;
                }

                _CurrentAllPostion = value;
                RaisePropertyChanged();
            }
        }

        int _CurrentTpye;
        public int CurrentTpye
        {
            get { return _CurrentTpye; }
            set
            {
                if (_CurrentTpye == value)
                {
                    return;
                }

                _CurrentTpye = value;
                RaisePropertyChanged();
            }
        }

        int _Total;
        public int Total
        {
            get { return _Total; }
            set
            {
                if (_Total == value)
                {
                    return;
                }
                _Total = value;
                RaisePropertyChanged();
            }
        }

        bool _IsEndPositon;
        public bool IsEndPositon
        {
            get { return _IsEndPositon; }
            set
            {
                if (_IsEndPositon == value)
                {
                    return;
                }

                _IsEndPositon = value;
                RaisePropertyChanged();
            }
        }

        bool _resultSaveImg;
        public bool resultSaveImg
        {
            get { return _resultSaveImg; }
            set
            {
                if (_resultSaveImg == value)
                {
                    return;
                }

                _resultSaveImg = value;
                RaisePropertyChanged();
            }
        }

        byte[] _imgBytes;
        public byte[] imgBytes
        {
            get { return _imgBytes; }
            set
            {
                if (Equals(_imgBytes, value))
                {
                    return;
                }


                _imgBytes = value;
                RaisePropertyChanged();
            }
        }

        string _documentsPath;
        public string documentsPath
        {
            get { return _documentsPath; }
            set
            {
                if (string.Equals(_documentsPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                _documentsPath = value;
                RaisePropertyChanged();
            }
        }

        string _localFilename;
        public string localFilename
        {
            get { return _localFilename; }
            set
            {
                if (string.Equals(_localFilename, value, StringComparison.Ordinal))
                {
                    return;
                }

                _localFilename = value;
                RaisePropertyChanged();
            }
        }

        string _CurrentName;
        public string CurrentName
        {
            get { return _CurrentName; }
            set
            {
                if (string.Equals(_CurrentName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _CurrentName = value;
                RaisePropertyChanged();
            }
        }

        string _CurrentImgUrl;
        public string CurrentImgUrl
        {
            get { return _CurrentImgUrl; }
            set
            {
                if (string.Equals(_CurrentImgUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                _CurrentImgUrl = value;
                RaisePropertyChanged();
            }
        }

        private LargeImage _model;

        private IMeService _meService;
        private SISBlobSettingsOutput _postInfoResult;
        public WebClient webClient;
        public PhonoBrowserPageModel(IMeService meService)
        {
            _meService = meService;
            AllList = new ConcurrentBag<Banner>();
            CurrentList = new ConcurrentBag<Banner>();
            CategoryList = new ObservableCollection<PivotItemModel>();
            list0 = new ConcurrentBag<Banner>();
            listAllTpyes = new List<Banner>();
            lists = new List<ConcurrentBag<Banner>>();
            tagLists = new List<string>();
            CurrentPostion = 0;
            // Field initializers run before the constructor body, so selectNum is still -1 here
            // and no category is selected yet.
            CurrentTpye = selectNum;
            CurrentAllPostion = 0;
            SelectedCommand = new Command(Selected);
            DownloadImgCommand = new Command(DownloadImgAsync);

            IsEndPositon = false;
            CurrentImgUrl = null;
            imgBytes = null;
            documentsPath = null;
            localFilename = null;
        }

        /// <summary>
        /// The picture is downloaded only after both the photo permission and the network checks
        /// pass; a failure at either check returns without a message from this method.
        /// </summary>
        async void DownloadImgAsync()
        {
            // Reads the picture currently shown in the flattened list, so CurrentAllPostion must
            // be within listAllTpyes.
            var b = listAllTpyes[CurrentAllPostion];
            CurrentImgUrl = b.ImageUrl.ToString();
            bool isPhotoPermisson = await CheckPhotoPermisson();
            if (isPhotoPermisson)
            {
                var isNetWork = await CheckNetWork(true);
                if (isNetWork)
                {
                    if (CurrentImgUrl.Length > 0)
                    {
                        webClient = new WebClient();
                        // 图片URL包含blob，则使用SAS Token方式下载
                        if (_postInfoResult != null && _postInfoResult.AzureBlobAccount != null && CurrentImgUrl.Contains(_postInfoResult.AzureBlobAccount))
                        {
                            List<string> li = new List<string>();
                            li.Add(CurrentImgUrl);
                            // The blob helper takes and returns lists, so the single URL is
                            // wrapped in a list and only the first result is used.
                            var resList = await SIS_DownlowdBlob(li, _postInfoResult);
                            if (resList != null && resList.Count > 0)
                            {
                                imgBytes = resList[0];
                            }
                        }
                        else
                        {
                            try
                            {
                                imgBytes = await webClient.DownloadDataTaskAsync(CurrentImgUrl);
                            }
                            catch (WebException)
                            {
                                imgBytes = null;
                            }
                        }
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                            // GetRandomFileName gives each save a distinct name, so repeated saves
                            // of the same picture do not overwrite each other.
                            localFilename = "看房相册" + Path.GetRandomFileName()+".png";
                            string localPath = Path.Combine(documentsPath, localFilename);
                            // OpenOrCreate opens the file or creates it if it doesn't exist; the
                            // stream is closed only after the album save and its message, at the
                            // end of this branch.
                            var fs = new FileStream(localPath, FileMode.OpenOrCreate);
                            if (imgBytes != null)
                            {
                                await fs.WriteAsync(imgBytes, 0, imgBytes.Length);
                                // On iOS the bytes are first written to the app's local folder,
                                // and this check confirms that path exists before the picture is
                                // watermarked and saved to the album.
                                if (File.Exists(localPath))
                                {
                                    byte[] imgWaterBytes = _platformService.WaterMarkImage(imgBytes);
                                    resultSaveImg = _platformService.saveImgToAlbum(imgWaterBytes, localFilename);
                                    if (resultSaveImg)
                                    {
                                        ShowToactIndicator("保存图像成功！");
                                    }
                                    else
                                    {
                                        ShowToactIndicator("保存图像失败！");
                                    }
                                }
                                else
                                {
                                    ShowToactIndicator("图片不存在！");
                                }
                            }
                            else
                            {
                                ShowToactIndicator("服务器存储的图片数据为空或网络请求错误！");
                            }
                            fs.Close();
                        }
                        else if (Device.RuntimePlatform == Device.Android)
                        {
                            // Unlike the iOS branch, the Android branch writes no local file and
                            // adds no watermark; it hands the downloaded bytes straight to the
                            // platform album save.
                            documentsPath = "/storage/emulated/0/看房相册/";
                            localFilename = "看房相册" + Path.GetRandomFileName()+".jpg";
                            if (imgBytes != null)
                            {
                                resultSaveImg = _platformService.saveImgToAlbum(imgBytes, localFilename);
                                if (resultSaveImg)
                                {
                                    ShowToactIndicator("保存图像成功！");
                                }
                                else
                                {
                                    ShowToactIndicator("保存图像失败！");
                                }
                            }
                            else
                            {
                                ShowToactIndicator("服务器存储的图片数据为空或网络请求错误！");
                            }
                        }
                    }
                    else
                    {
                        ShowToactIndicator("图片URL为空");
                    }
                }
            }

        }
        /// <summary>
        /// Called by SelectedCommand with the tapped tab's PivotItemModel; changePosition is true,
        /// so the flattened position may move to the start of that category.
        /// </summary>
        private void Selected(object item)
        {
            var model = item as PivotItemModel;
            GetCurrentType(model.Index, true);
        }


        int selectNum = -1;
        /// <summary>
        /// Order matters here: the storage settings must be loaded before TypeList decides how to
        /// fetch each image, tagLists must exist before TypeList, and lists must be filled before
        /// CreatCategoryList and GetCurrentType index into them.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            _postInfoResult = await _meService.GetSisConnStrFunc();
            isFirst = true;
            if (initData != null)
            {
                _model = initData as LargeImage;

                // currentText holds a 1-based position as text; for example, "3" matches the third
                // banner enumerated, and that banner's absolute URL becomes currentUrl, which
                // TypeList then looks for.
                int i = 1;
                foreach (var item in _model.BannerList)
                {
                    if ((i++).ToString() == _model.currentText)
                    {
                        _model.currentUrl = item.ImageUrl.AbsoluteUri;
                    }
                }

                AllList = _model.BannerList;
                InitTagList(_model.IsNew);
                await TypeList();
                CurrentList = GetOrderLists();
                CreatCategoryList();
            }
            // Uses the category index TypeList found for the opening picture; if no picture
            // matched currentUrl, selectNum stays -1.
            GetCurrentType(selectNum, true);
            var currentModel = listAllTpyes[CurrentAllPostion];
            // A picture with an empty name gets a transparent background; otherwise the background
            // is white at 0.2 alpha.
            isTransparent = string.IsNullOrEmpty(currentModel.ImgName) ? Color.Transparent : Color.FromRgba(255, 255, 255, 0.2);
        }
        /// <summary>
        /// Marks only the tab whose Index equals index as selected. Every other tab turns gray when
        /// its bag in lists is empty, or takes the black font color otherwise. Runs after
        /// CreatCategoryList in Init, so it replaces the colors that method chose.
        /// </summary>
        public void GetCurrentType(int index, bool changePosition)
        {
            CurrentTpye = index;
            foreach (var item in CategoryList)
            {
                if (item.Index == index)
                {
                    item.IsSelected = true;
                    item.SelectedColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                    item.SelectedBackColor = UIFactory.COLOR_PRIMARY_FONTSIZE;
                }
                else
                {
                    item.IsSelected = false;
                    item.SelectedColor = (lists[item.Index].Count == 0) ? Color.Gray : UIFactory.COLOR_BLACK_FONTSIZE;
                    item.SelectedBackColor = Color.Transparent;
                }
            }
            GetCurrentList(index,changePosition);
        }


        /// <summary>
        /// Sets Total to the size of the chosen category. An index outside lists, such as -1,
        /// throws inside the try block and is swallowed, so Total and CurrentAllPostion keep their
        /// previous values.
        /// </summary>
        public void GetCurrentList(int index, bool changePosition)
        {
            try
            {
                ConcurrentBag<Banner> list = new ConcurrentBag<Banner>();
                list = lists[index];
                if ((changePosition && !isFirst))
                {
                  
                    // Moves to the first picture of the category in the flattened list by adding
                    // up the sizes of all earlier categories; with category sizes 3, 5 and 2,
                    // index 2 gives 3 + 5 = 8.
                    CurrentAllPostion = (index == 0) ? 0 : GetListsIndexCount(index - 1);
                }

                Total = (list.Count== 0)? 0: list.Count;

            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// New-house listings always get four fixed tags. Other listings take the non-empty entries
        /// of imageType in their given order. If imageType is null, empty or holds only empty
        /// strings, they fall back to three fixed tags.
        /// </summary>
        void InitTagList(bool newHouse)
        {
            if (newHouse)
            {
                tagLists.Add("实景图");
                tagLists.Add("效果图");
                tagLists.Add("配套图");
                tagLists.Add("规划图");
            }
            else
            {
                if (_model.imageType != null && _model.imageType.Count > 0)
                {
                    for (int i = 0; i < _model.imageType.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(_model.imageType[i]))
                        {
                            tagLists.Add(_model.imageType[i]);
                        }
                    }
                    if (tagLists.Count <= 0)
                    {
                        tagLists.Add("室内图");
                        tagLists.Add("房型图");
                        tagLists.Add("外景图");
                    }
                }
                else
                {
                    tagLists.Add("室内图");
                    tagLists.Add("房型图");
                    tagLists.Add("外景图"); 
                }
            }
        }

        /// <summary>
        /// Runs once per Init and appends to lists and listAllTpyes without clearing them first.
        /// </summary>
        public async Task TypeList()
        {
            for (int i = 0; i < tagLists.Count; i++)
            {
                list0 = new ConcurrentBag<Banner>();
                // Type is matched by substring, so one picture whose Type contains several tag
                // names is copied into each of those categories and appears more than once in the
                // flattened list.
                foreach (var item in AllList.Where(x => x.Type.Contains(tagLists[i])))
                {
                    // The per-category bag keeps only the URL and Id, while listAllTpyes gets a
                    // fuller copy with name, type and a loaded Image.
                    list0.Add(new Banner { ImageUrl = item.ImageUrl,Id=item.Id});

                    Banner bannerItem = new Banner { ImageUrl = item.ImageUrl, Id = item.Id,ImgName= item.ImgName,Type=item.Type };
                    // If the opening picture matches in more than one category, the last match
                    // sets selectNum and both positions.
                    if (_model.currentUrl == item.ImageUrl.AbsoluteUri)

                    {
                        selectNum = i;
                        CurrentPostion = list0.Count;
                        // GetListsCount sums only the bags already added to lists, meaning the
                        // earlier categories, so this gives the 0-based flattened index. For
                        // example, with earlier categories of 3 and 5 and this picture second in
                        // its category, the result is 8 + 2 - 1 = 9.
                        CurrentAllPostion = GetListsCount()+list0.Count-1;
                    }
                    if (_postInfoResult != null && _postInfoResult.AzureBlobAccount != null && item.ImageUrl.ToString().Contains(_postInfoResult.AzureBlobAccount))
                    {
                        List<string> li = new List<string>();
                        li.Add(item.ImageUrl.ToString());
                        // Blob pictures are fetched one at a time, each awaited before the next
                        // item, and each is fully downloaded before it is displayed.
                        var sislist = await SIS_DownlowdBlob(li, _postInfoResult);
                        if (sislist != null && sislist.Count > 0)
                        {
                            // The factory builds a new MemoryStream over the same downloaded bytes
                            // each time the image source asks for a stream.
                            bannerItem.Image = ImageSource.FromStream(() => {
                                var stream = new MemoryStream(sislist[0]);
                                stream.Position = 0;
                                return stream;
                            });
                        }
                    }
                    else
                    { 
                        bannerItem.Image = ImageSource.FromUri(item.ImageUrl);            
                    }
                    listAllTpyes.Add(bannerItem);
                    // Each time this runs, the shown name is taken from the entry at
                    // CurrentAllPostion. That is the entry at 0 until a match is found, and the
                    // matched entry after that.
                    CurrentName = listAllTpyes[CurrentAllPostion].ImgName;
                }
                // The bag is added only after the inner loop, so GetListsCount inside the loop
                // never counts the category being built; empty categories are still added to keep
                // lists aligned with tagLists.
                lists.Add(list0);
            }
        }

        /// <summary>
        /// Sums categories 0 through index inclusive, so GetListsIndexCount(index - 1) is the
        /// flattened position where category index begins.
        /// </summary>
        public int GetListsIndexCount(int index)
        {
            int Count = 0;
            for (int j = 0; j < index+1; j++)
            {
                Count += lists[j].Count;
            }
            return Count;
        }
        public int GetListsCount()
        {
            int Count = 0;
            for (int j = 0; j< lists.Count; j++)
            {
                Count += lists[j].Count;
            }
            return Count;
        }
        /// <summary>
        /// Gives the first non-empty category the primary color, empty categories gray and the rest
        /// black. Each title is the display tag name followed by the category's count in brackets,
        /// and selection and background color depend only on selectNum.
        /// </summary>
        public void CreatCategoryList()
        {

            bool isSelectNum = false;
            for (int i = 0; i < tagLists.Count; i++)
            {
                Color Selected;
                if (!lists[i].IsEmpty && isSelectNum == false)
                {
                    Selected = UIFactory.COLOR_PRIMARY_FONTSIZE;
                    isSelectNum = true;
                }
                else
                {
                    Selected = lists[i].IsEmpty ? Color.Gray : Color.Black;
                }


                CategoryList.Add(new PivotItemModel { Title = AbnormalTagsTtile(tagLists[i]) + "(" + lists[i].Count + ")", Index = i, IsSelected = i == selectNum,
                    SelectedColor= Selected, SelectedBackColor =( i== selectNum)? UIFactory.COLOR_PRIMARY_FONTSIZE: Color.Transparent });

            }
        }
        /// <summary>
        /// Copies listAllTpyes into a new bag, adding from the last entry to the first; a
        /// ConcurrentBag does not promise an enumeration order.
        /// </summary>
        private ConcurrentBag<Banner> GetOrderLists()
        {
            ConcurrentBag<Banner> list = new ConcurrentBag<Banner>();
            for (int i=listAllTpyes.Count - 1; i >= 0; i--)
            {
                list.Add(listAllTpyes[i]);
            }
            return list;
        }
        /// <summary>
        /// Two tag names are shown under different labels; any other tag is shown with every "片"
        /// character removed.
        /// </summary>
        private string AbnormalTagsTtile(string title)
        {
            if (title.Contains("房型图"))
            {
                return "户型图";
            }
            else if (title.Contains("配套图"))
            {
                return "样板图";
            }
            return title.Replace("片","");
        }
    }
}
