/*
 * Backs the detail page for one overseas property. Init takes the AbroadHouseData passed in and
 * loads that project by id on a background task through LoadDetail. It then copies the result into
 * bindable properties: the banner gallery, up to two featured room layouts with their image lists,
 * and the visibility flags. LoadDetail turns the service DTO into an AbroadHouseDetail of display
 * strings, putting "--" or "暂无价格" where fields are empty, and it also decides RewardVisible. After
 * loading, HouseItem is overwritten from the detail. The report and contact commands read
 * HouseItem, so they carry server values once Init has applied a loaded detail.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.AbroadHouseSource;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using FenviVex.Services.AbroadHouseSource;
using Xamarin;
using Xamarin.Forms;

namespace FenviVex.PageModels.AbroadHouseSource
{
    /// <summary>
    /// Every property setter in this class returns early when the new value matches the current one
    /// (Equals for objects, a case-insensitive current-culture comparison for strings), so bindings
    /// are notified only on a real change.
    /// </summary>
    public class AbroadHouseDetailPageModel : BasePageModel
    {
        /// <summary>
        /// 图片默认显示
        /// </summary>
        private bool _defaultImageVisible;

		/// <summary>
		/// 图片默认显示
		/// </summary>
		public bool DefaultImageVisible
		{
			get => _defaultImageVisible;
			set
			{
				if (_defaultImageVisible == value)
					return;
				
				_defaultImageVisible = value;
				// TipLabelVisible is computed from this flag and has no setter of its own, so its
				// change has to be raised here; without it the tip label would keep its old state.
				RaisePropertyChanged(nameof(TipLabelVisible));
				RaisePropertyChanged(nameof(DefaultImageVisible));
			}
		}

		/// <summary>
		/// 提示文字显示
		/// </summary>
		public bool TipLabelVisible => !DefaultImageVisible;

        /// <summary>
		/// banner布局显示
		/// </summary>
		public bool BannerLayoutVisible => !IsShowViews;

		/// <summary>
		/// 红包布局显示
		/// </summary>
		private bool _rewardVisible;
        /// <summary>
		/// 红包布局显示
		/// </summary>
		public bool RewardVisible
        {
            get
            {
                return this._rewardVisible;
            }
            // Assigned inside LoadDetail, not in Init. A positive award amount turns it on, and a
            // non-empty award due date then decides the final value.
            set
            {
                if (this._rewardVisible == value)
                    return;
                this._rewardVisible = value;
                this.RaisePropertyChanged("RewardVisible");
            }
        }

        /// <summary>
		/// 房型布局显示
		/// </summary>
		private bool _layoutVisible;
        /// <summary>
		/// 房型布局显示
		/// </summary>
		public bool LayoutVisible
        {
            get
            {
                return this._layoutVisible;
            }
            set
            {
                if (this._layoutVisible == value)
                    return;
                this._layoutVisible = value;
                this.RaisePropertyChanged("LayoutVisible");
            }
        }

        /// <summary>
		/// 第一个户型效果图显示标签
		/// </summary>
		private bool _isfirstHXLable;
        /// <summary>
		/// 第一个户型效果图显示标签
		/// </summary>
		public bool isfirstHXLable
        {
            get
            {
                return this._isfirstHXLable;
            }
            // Init turns this on only when the first layout has two or more images.
            set
            {
                if (this._isfirstHXLable == value)
                    return;
                this._isfirstHXLable = value;
                this.RaisePropertyChanged("isfirstHXLable");
            }
        }

        /// <summary>
		/// 第二个户型效果图显示标签
		/// </summary>
		private bool _issecondHXLable;
        /// <summary>
		/// 第二个户型效果图显示标签
		/// </summary>
		public bool issecondHXLable
        {
            get
            {
                return this._issecondHXLable;
            }
            set
            {
                if (this._issecondHXLable == value)
                    return;
                this._issecondHXLable = value;
                this.RaisePropertyChanged("issecondHXLable");
            }
        }
        private ObservableCollection<HouseTypeLargeImg> currentList;

        /// <summary>
        /// 第一个户型小标签图片列表
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> CurrentList
        {
            get
            {
                return currentList;
            }

            set
            {
                // Only replacing the collection goes through this setter; Init adds items to the
                // existing instance, and that relies on the collection's own change events.
                if (Equals(currentList, value))
                    return;

                currentList = value;
                RaisePropertyChanged(() => CurrentList);
            }
        }

        private ObservableCollection<HouseTypeLargeImg> currentList2;

        /// <summary>
        /// 第二个户型小标签图片列表
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> CurrentList2
        {
            get
            {
                return currentList2;
            }

            set
            {
                if (Equals(currentList2, value))
                    return;

                currentList2 = value;
                RaisePropertyChanged(() => CurrentList2);
            }
        }

        /// <summary>
        /// The constructor leaves this and CurrentList4 null. Init assigns them the very same
        /// instances as CurrentList and CurrentList2, so each pair shows the same items.
        /// </summary>
        private ObservableCollection<HouseTypeLargeImg> _currentList3;

        /// <summary>
        /// 第一个户型大的列表
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> CurrentList3
        {
            get
            {
                return _currentList3;
            }

            set
            {
                if (Equals(_currentList3, value))
                    return;

                _currentList3 = value;
                RaisePropertyChanged(() => CurrentList3);
            }
        }

        private ObservableCollection<HouseTypeLargeImg> currentList4;

        /// <summary>
        /// 第二个户型大的列表
        /// </summary>
        public ObservableCollection<HouseTypeLargeImg> CurrentList4
        {
            get
            {
                return currentList4;
            }

            set
            {
                if (Equals(currentList4, value))
                    return;

                currentList4 = value;
                RaisePropertyChanged(() => CurrentList4);
            }
        }

        /// <summary>
        /// Replaced as a whole in Init with LoadDetail's result, so it becomes null when LoadDetail
        /// reports no network.
        /// </summary>
        private AbroadHouseDetail _houseDeatilItem;
        /// <summary>
        /// 详情数据
        /// </summary>
        public AbroadHouseDetail HouseDetailItem
        {
            get
            {
                return _houseDeatilItem;
            }
            set
            {
                if (Equals(_houseDeatilItem, value))
                    return;

                _houseDeatilItem = value;
                RaisePropertyChanged(nameof(HouseDetailItem));
            }
        }

        /// <summary>
        /// Created once in the constructor. Init sets its members in place rather than assigning a
        /// new object, so this setter's notification does not fire for those changes.
        /// </summary>
        private AbroadRoomItem _firstLayout;

        /// <summary>
        /// 第一个户型数据
        /// </summary>
        public AbroadRoomItem FirstLayout
        {
            get
            {
                return _firstLayout;
            }
            set
            {
                if (Equals(_firstLayout, value))
                    return;

                _firstLayout = value;
                RaisePropertyChanged(nameof(FirstLayout));
            }
        }

        Command reportCommand;
        /// <summary>
        /// 报备客户命令
        /// </summary>
        public Command ReportCommand
        {
            get
            {
                return reportCommand;
            }

            set
            {
                if (Equals(reportCommand, value))
                    return;

                reportCommand = value;
                RaisePropertyChanged(nameof(ReportCommand));
            }
        }

        Command siteMangerCommand;
        /// <summary>
        /// 联系案场命令
        /// </summary>
        public Command SiteMangerCommand
        {
            get
            {
                return siteMangerCommand;
            }

            set
            {
                if (Equals(siteMangerCommand, value))
                    return;

                siteMangerCommand = value;
                RaisePropertyChanged(nameof(SiteMangerCommand));
            }
        }


        private AbroadRoomItem _secondLayout;

        /// <summary>
        /// 第二个户型数据
        /// </summary>
        public AbroadRoomItem SecondLayout
        {
            get
            {
                return _secondLayout;
            }
            set
            {
                if (Equals(_secondLayout, value))
                    return;

                _secondLayout = value;
                RaisePropertyChanged(nameof(SecondLayout));
            }
        }

        private string realEstateType;

        public string RealEstateType
        {
            get
            {
                return realEstateType;
            }

            set
            {
                // A value that differs only in letter case, such as "villa" after "Villa", is
                // ignored and raises nothing.
                if (string.Equals(realEstateType, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                realEstateType = value;
                RaisePropertyChanged(nameof(RealEstateType));
            }
        }

        /// <summary>
        /// Built in Init from the layout detail and area joined by a comma, e.g. rooms 3, baths 2
        /// and area 95 give "3室2卫,95m²".
        /// </summary>
        private string firstDetail;
        /// <summary>
        /// 第一个户型的简介
        /// </summary>
        public string FirstDetail
        {
            get
            {
                return firstDetail;
            }

            set
            {
                if (string.Equals(firstDetail, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                firstDetail = value;
                RaisePropertyChanged(nameof(FirstDetail));
            }
        }

        private string secondDetail;
        /// <summary>
        /// 第二个户型的简介
        /// </summary>
        public string SecondDetail
        {
            get
            {
                return secondDetail;
            }

            set
            {
                if (string.Equals(secondDetail, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                secondDetail = value;
                RaisePropertyChanged(nameof(SecondDetail));
            }
        }

        /// <summary>
        /// Copied unchanged from the first room's toward value.
        /// </summary>
        private string firsttoward;
        /// <summary>
        /// 第一个户型朝向
        /// </summary>
        public string FirstToward
        {
            get
            {
                return firsttoward;
            }

            set
            {
                if (string.Equals(firsttoward, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                firsttoward = value;
                RaisePropertyChanged(nameof(FirstToward));
            }
        }

        private string secondtoward;
        /// <summary>
        /// 第二个户型朝向
        /// </summary>
        public string SecondToward
        {
            get
            {
                return secondtoward;
            }

            set
            {
                if (string.Equals(secondtoward, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                secondtoward = value;
                RaisePropertyChanged(nameof(SecondToward));
            }
        }

        /// <summary>
        /// Counts only the banners that had a non-empty image URL, not how many the server sent.
        /// </summary>
        private int total;
        /// <summary>
        /// 图片总数
        /// </summary>
        public int Total
        {
            get => total;
            set
            {
                if (total == value) return;
                total = value;
                RaisePropertyChanged(nameof(Total));
            }
        }

        /// <summary>
        /// Id read from the incoming AbroadHouseData in Init. LoadDetail requests this id, and Init
        /// writes it back into HouseItem. It stays 0 when Init gets no data on first use.
        /// </summary>
        public int _houseId;

        /// <summary>
        /// Holds the last DTO the service returned; only LoadDetail reads it.
        /// </summary>
        private Abroad_HouseDetailDto _result;

        /// <summary>
        /// Starts as an empty AbroadHouseData, is replaced by Init's argument, then has its fields
        /// overwritten from the loaded detail. GoReport and SiteManger read it.
        /// </summary>
        private AbroadHouseData _houseItem;
        /// <summary>
        /// 房源数据
        /// </summary>
        public AbroadHouseData HouseItem
        {
            get
            {
                return _houseItem;
            }
            set
            {
                if (Equals(_houseItem, value))
                    return;

                _houseItem = value;
                RaisePropertyChanged(nameof(HouseItem));

            }
        }

        /// <summary>
        /// 查看全部户型命令
        /// </summary>
        public Command SeeAllLayoutCommand
        {
            get
            {
                return seeAllLayoutCommand;
            }

            set
            {
                if (Equals(seeAllLayoutCommand, value))
                    return;

                seeAllLayoutCommand = value;
                RaisePropertyChanged(nameof(SeeAllLayoutCommand));
            }
        }

        private ObservableCollection<LayoutData> layoutList;

        /// <summary>
        /// 主力户型数据
        /// </summary>
        public ObservableCollection<LayoutData> LayoutList
        {
            get
            {
                return layoutList;
            }

            set
            {
                if (Equals(layoutList, value))
                    return;

                layoutList = value;
                RaisePropertyChanged(nameof(LayoutList));

            }
        }

        /// <summary>
        /// Init builds a new bag each time it applies a detail. GoLargeImagePage passes this same
        /// bag to the photo browser.
        /// </summary>
        private ConcurrentBag<Banner> bannerList;
        /// <summary>
        /// 顶部轮播图列表
        /// </summary>
        public ConcurrentBag<Banner> BannerList
        {
            get
            {
                return bannerList;
            }
            set
            {
                if (Equals(bannerList, value))
                    return;

                bannerList = value;
                RaisePropertyChanged(nameof(BannerList));
            }
        }

        private bool isShowView;
        /// <summary>
        /// 是否显示banner布局
        /// </summary>
        public bool IsShowViews
        {
            get
            {
                return isShowView;
            }

            set
            {
                if (isShowView == value)
                    return;

                isShowView = value;
                // BannerLayoutVisible is the negation of this flag, so its change is raised here
                // too. Init sets this false before loading and true only after a non-null detail
                // is applied.
                RaisePropertyChanged(nameof(BannerLayoutVisible));
                RaisePropertyChanged(nameof(IsShowViews));

            }
        }

        /// <summary>
        /// 保存当前页码 
        /// </summary>
        public string currentText
        {
            get
            {
                return _currentText;
            }

            set
            {
                // GoLargeImagePage hands the value held here to the photo browser.
                if (string.Equals(_currentText, value, StringComparison.CurrentCultureIgnoreCase))
                    return;

                _currentText = value;
                RaisePropertyChanged(nameof(currentText));
            }
        }

        Command seeAllLayoutCommand;
        /// <summary>
        /// Supplied through the constructor and used only by LoadDetail to fetch the detail.
        /// </summary>
        IAbroadHouseService _AbroadHouseService;

        string _currentText;

        /// <summary>
        /// True by default; Init clears it when the incoming data has IsFromReport set.
        /// </summary>
        private bool isShowBottom;

        public bool IsShowBottom
        {
            get
            {
                return isShowBottom;
            }
            set
            {
                if (isShowBottom == value)
                    return;

                isShowBottom = value;
                RaisePropertyChanged(nameof(IsShowBottom));
            }
        }

        /// <summary>
        /// Seeds the bound properties with empty objects, collections and commands before Init
        /// runs, so early bindings see no nulls for them. CurrentList3, CurrentList4 and LayoutList
        /// are not set here and stay null.
        /// </summary>
        public AbroadHouseDetailPageModel(IAbroadHouseService abroadHouseService)
        {
            _AbroadHouseService = abroadHouseService;
            DefaultImageVisible = false;
            LayoutVisible = true;
            RewardVisible = false;
            HouseItem = new AbroadHouseData();
            FirstLayout = new AbroadRoomItem();
            SecondLayout = new AbroadRoomItem();
            ReportCommand = new Command(GoReport);
            SiteMangerCommand = new Command(SiteManger);
            Total = 0;
            HouseDetailItem = new AbroadHouseDetail();
            BannerList = new ConcurrentBag<Banner>();
            SeeAllLayoutCommand = new Command(GoAllLayout);
            CurrentList = new ObservableCollection<HouseTypeLargeImg>();
            CurrentList2 = new ObservableCollection<HouseTypeLargeImg>();
            isfirstHXLable = false;
            issecondHXLable = false;
            IsShowBottom = true;
        }

        /// <summary>
        /// 联系案场
        /// </summary>
        /// <param name="obj">Object.</param>
        void SiteManger(object obj)
        {
            // The analytics event is recorded before the phone check, so a tap is counted even
            // when there is no number to call.
            Dictionary<string, string> dict = new Dictionary<string, string>() {
                { "国家", HouseItem.NationName},{ "项目ID", HouseItem.HouseId.ToString()},
            };
            UmengAnalytics.TrackEvent("海外房源-详情-联系案场", dict);

            // HouseDetailItem is null after a failed network check. The ?. turns that case into
            // the alert as well, instead of a null dereference.
            if (string.IsNullOrEmpty(HouseDetailItem?.SiteManagerPhone))
            {
                CoreMethods.DisplayAlert("", "案场经理没有留下手机号码", "确认");
                return;
            }
            // The label shown with the number is the manager's name prefixed with "案场经理:".
            CallingFunc("案场经理:" + HouseDetailItem.SiteManager, this.HouseDetailItem.SiteManagerPhone);
        }

        /// <summary>
		/// 报备客户，跳入
		/// </summary>
		void GoReport()
        {
            // Maps the entry source into the FromType value used by the report page: 1 becomes 2,
            // 3 becomes 4, and anything else becomes 0. HouseItem keeps its own value, so a second
            // tap maps the same source again.
            int fromType;
            if (HouseItem.FromType == 1)
                fromType = 2;
            else if (HouseItem.FromType == 3)
                fromType = 4;
            else fromType = 0;
            //当进入报备页面，报备项目名称为国家+城市，但当进入报备成功后返回至报备详情页时，项目名称变为项目的真实名称
            string tempname = "";
            // Example: NationName "Japan" with HouseDetail "80-120m²" gives "80-120m²,Japan". With
            // only one of them set, the name is that value alone, with no comma. After Init,
            // HouseDetail holds the area range that LoadDetail built.
            if (!string.IsNullOrEmpty(HouseItem.NationName)) tempname = HouseItem.NationName;
            if (!string.IsNullOrEmpty(HouseItem.HouseDetail))
            {
                string splitstr = tempname == "" ? "" : ",";
                tempname = HouseItem.HouseDetail + splitstr + tempname;
            }

            // items is a copy of HouseItem, so writing HouseDetail below leaves HouseItem.HouseDetail
            // as loaded, and pressing the button again builds the same name.
            var items = new AbroadHouseData {
                HouseImage = HouseItem.HouseImage, HouseId = HouseItem.HouseId, NationName = HouseItem.NationName,
                HouseName = HouseItem.HouseName, HouseType = HouseItem.HouseType, HousePrice = HouseItem.HousePrice,
                FromType = fromType
            };
            items.HouseDetail = tempname;

            Dictionary<string, string> dict = new Dictionary<string, string>() {
                { "国家", HouseItem.NationName},{ "项目ID", HouseItem.HouseId.ToString()},
            };
            // Tracked with the same country and id keys as the contact event, taken from HouseItem
            // before the page is pushed.
            UmengAnalytics.TrackEvent("海外房源-详情-报备客户", dict);

            CoreMethods.PushPageModel<AbroadHouseReportPageModel>(items);
        }

        /// <summary>
		/// 进入大图浏览界面
		/// </summary>
		void GoLargeImagePage(object item)
        {
            // Wraps the page's own banner bag and current page text; IsNew is always set true.
            LargeImage largeImage = new LargeImage();
            largeImage.BannerList = BannerList;
            largeImage.IsNew = true;
            largeImage.currentText = currentText;
            CoreMethods.PushPageModel<PhonoBrowserPageModel>(largeImage, false, Animate);
        }

        /// <summary>
		/// 查看全部户型
		/// </summary>
		void GoAllLayout()
        {
            // Passes the room list as LoadDetail set it; LoadDetail assigns it only when the
            // server returned at least one room type.
            CoreMethods.PushPageModel<Abroad_AllLayoutPageModel>(HouseDetailItem.RoomList, false, Animate);
        }

        // ReSharper disable once AsyncVoidMethod
        public async override void Init(object initData)
        {
            base.Init(initData);
            // Init expects an AbroadHouseData. Without initData, _houseId keeps its previous value
            // and HouseItem keeps the object from the constructor.
            if (initData != null)
            {
                HouseItem = initData as AbroadHouseData;
                _houseId = HouseItem.HouseId;
                // 从我推荐的收藏列表界面进入
                if (HouseItem.IsFromReport)
                {
                    IsShowBottom = false;
                }
            }

            // Starts as an empty detail, so this object is what gets applied below when LoadDetail
            // throws instead of returning.
            var result = new AbroadHouseDetail();

            IsShowViews = false;

            Device.BeginInvokeOnMainThread(() => ShowBusyIndicator("加载中"));
            // The awaited task is the ContinueWith continuation, which completes even when
            // LoadDetail throws. Such an exception therefore does not reach this method, and
            // result keeps the empty detail.
            await Task.Run(async () =>
            {
                result = await LoadDetail(_houseId);
            }).ContinueWith(second =>
            {
                // Runs whether the load completed or faulted, so the busy indicator is hidden in
                // both cases.
                Device.BeginInvokeOnMainThread(() => HideBusyIndicator());
            }


            );
            // Applies the loaded detail. An exception anywhere in this block skips the remaining
            // steps and only hides the busy indicator.
            try
            {
                HouseDetailItem = result;
                // Null means LoadDetail found no connection. Nothing below runs, and IsShowViews
                // stays false.
                if (HouseDetailItem != null)
                {
                    RealEstateType = HouseDetailItem.RealEstateType;
                    if (HouseDetailItem.RoomList != null)
                    {
                        if (HouseDetailItem.RoomList.Count > 0)
                        {
                            var first = HouseDetailItem.RoomList[0];
                            // Example: roomName "A", roomTypeNum 3, bath 2 and totalArea 95 give
                            // Name "A户型", Detail "3室2卫" and TotalArea "95m²".
                            FirstLayout.Name = first.roomName + "户型";
                            FirstLayout.Id = first.id;
                            FirstLayout.Detail = string.Format("{0}室{1}卫", first.roomTypeNum, first.bath);
                            FirstLayout.TotalArea = first.totalArea + "m²";

                            // Each image URL becomes one CurrentList entry, and the first also
                            // becomes the layout's cover. A string that is not an absolute URI
                            // makes new Uri throw, which ends Init in the catch below.
                            if (first.imageUrls != null && first.imageUrls.Count > 0)
                            {
                                FirstLayout.ImageUrl = new Uri(first.imageUrls[0]);

                                if (first.imageUrls.Count > 0)
                                {
                                    foreach (string url in first.imageUrls)
                                    {
                                        CurrentList.Add(new HouseTypeLargeImg { ImageUrl = new Uri(url) });
                                    }
                                }
                            }

                            // Example: three image URLs turn the label on, while a single URL
                            // leaves it off.
                            if (CurrentList.Count > 1)
                            {
                                isfirstHXLable = true;
                            }

                            // Assigns the same instance, not a copy, so CurrentList and
                            // CurrentList3 always list the same images.
                            CurrentList3 = CurrentList;

                            // Example: a null totalPrice shows "暂无价格", and 150 shows "¥150万".
                            FirstLayout.PriceStr = first.totalPrice == null ? "暂无价格" : "¥" + first.totalPrice.ToString() + "万";

                            FirstToward = first.toward;

                            FirstDetail = string.Format("{0},{1}", FirstLayout.Detail, FirstLayout.TotalArea);

                            if (HouseDetailItem.RoomList.Count > 1)
                            {
                                // The second room mirrors the first: same name, detail, area,
                                // image and price rules, but filling SecondLayout and
                                // CurrentList2.
                                var second = HouseDetailItem.RoomList[1];
                                SecondLayout.Name = second.roomName + "户型";
                                SecondLayout.Id = second.id;
                                SecondLayout.Detail = string.Format("{0}室{1}卫", second.roomTypeNum, second.bath);

                                SecondLayout.TotalArea = second.totalArea + "m²";

                                if (second.imageUrls != null && second.imageUrls.Count > 0)
                                {
                                    SecondLayout.ImageUrl = new Uri(second.imageUrls[0]);

                                    if (second.imageUrls.Count > 0)
                                    {
                                        foreach (string url in second.imageUrls)
                                        {
                                            CurrentList2.Add(new HouseTypeLargeImg { ImageUrl = new Uri(url) });
                                        }
                                    }
                                }

                                if (CurrentList2.Count > 1)
                                {
                                    issecondHXLable = true;
                                }

                                // Same aliasing as CurrentList3: CurrentList4 and CurrentList2 are
                                // one collection.
                                CurrentList4 = CurrentList2;
                                SecondToward = second.toward;

                                SecondDetail = string.Format("{0},{1}", SecondLayout.Detail, SecondLayout.TotalArea);

                                SecondLayout.PriceStr = second.totalPrice == null ? "暂无价格" : "¥" + second.totalPrice.ToString() + "万";
                            }
                        }

                        // Set true whenever the list is non-null; the check below then switches it
                        // off again for an empty list.
                        LayoutVisible = true;
                    }

                    // Covers both a missing and an empty room list, so the layout section is
                    // hidden in either case.
                    if (HouseDetailItem.RoomList == null || HouseDetailItem.RoomList.Count <= 0)
                    {
                        LayoutVisible = false;
                    }

                    // Built as a new bag and assigned once at the end, so the page never binds to
                    // a half-filled gallery.
                    var bigImageList = new ConcurrentBag<Banner>();

                    HouseDetailItem.BannerList?.Reverse();
                    if (HouseDetailItem.BannerList != null && HouseDetailItem.BannerList.Count != 0)
                    {
                        foreach (var banner in HouseDetailItem.BannerList)
                        {
                            // Banners with an empty image URL are dropped, so Total can be smaller
                            // than the server's banner count.
                            if (!string.IsNullOrEmpty(banner.imageUrl))
                            {
                                var item = new Banner
                                {
                                    ImageUrl = new Uri(banner.imageUrl),
                                    Type = banner.type,
                                    Id = banner.id.ToString()
                                };
                                // Each kept banner opens the photo browser with the whole gallery.
                                item.BrowserCommand = new Command(GoLargeImagePage);
                                bigImageList.Add(item);
                            }
                        }
                    }
                    else
                    {
                        // Only a null or empty server list shows the default image; a list whose
                        // URLs are all empty leaves the flag false.
                        DefaultImageVisible = true;
                    }

                    // Example: five server banners, two of them with empty URLs, give a Total of
                    // 3.
                    Total = bigImageList.Count;

                    BannerList = bigImageList;

                    // The cover becomes the first banner the bag yields when enumerated, and only
                    // when the server sent banners.
                    if (HouseDetailItem.BannerList != null && HouseDetailItem.BannerList.Count != 0)
                        HouseItem.HouseImage = BannerList.ToList()[0].ImageUrl;
                    // Refreshes HouseItem from the server detail so that GoReport and SiteManger
                    // send current values. HouseId is restored from _houseId.
                    HouseItem.HouseId = this._houseId;
                    HouseItem.HouseName = HouseDetailItem.RealEstateName;
                    HouseItem.HouseType = HouseDetailItem.RealEstateType;
                    // DetailInfo is the area range string built by LoadDetail, which GoReport
                    // later puts in the report name.
                    HouseItem.HouseDetail = HouseDetailItem.DetailInfo;
                    HouseItem.HousePrice = HouseDetailItem.RealEstatePrice;
                    HouseItem.NationName = HouseDetailItem.projectNationName;

                    // Flips BannerLayoutVisible to false now that the detail views are filled.
                    IsShowViews = true;
                }
            }
            catch (Exception)
            {
                // Hides the indicator again with a direct call; the main-thread hide from the
                // continuation has already been queued.
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// Returns null only when the network check fails. Otherwise it returns an
        /// AbroadHouseDetail, which keeps default members when the service returns null.
        /// </summary>
        async Task<AbroadHouseDetail> LoadDetail(int id)
        {
            var canConnect = await CheckNetWork(true);
            if (!canConnect)
            {
                return null;
            }

            // Stored in the _result field rather than a local, and read by the rest of this
            // method.
            _result = await _AbroadHouseService.GetAbroadHouseDetail(id);

            var houseDetailInfo = new AbroadHouseDetail();
            if (_result != null)
            {
                houseDetailInfo.BannerList = _result.images;
                houseDetailInfo.RealEstateName = _result.name;
                houseDetailInfo.RealEstateType = string.IsNullOrEmpty(_result.propertyType) ? "--" : _result.propertyType;
                // Example: a null minPrice gives "暂无价格", a minPrice that prints as "0" also gives
                // "暂无价格", and 120 gives "¥120万起".
                if (_result.minPrice == null) houseDetailInfo.RealEstatePrice = "暂无价格";
                else
                {
                    if (!string.IsNullOrEmpty(_result.minPrice.ToString()))
                        houseDetailInfo.RealEstatePrice = _result.minPrice.ToString() == "0" ? "暂无价格" : "¥" + _result.minPrice + "万起";
                }
                houseDetailInfo.projectNationName = _result.projectNationName;
                houseDetailInfo.Address = _result.address;
                houseDetailInfo.SettlementDate = string.IsNullOrEmpty(_result.timeDelivery) ? "--" : UIFactory.SetDatetime(_result.timeDelivery);
                houseDetailInfo.OpenDate = string.IsNullOrEmpty(_result.timeOpen) ? "--" : UIFactory.SetDatetime(_result.timeOpen);
                houseDetailInfo.addressMapUrl = _result.addressMapUrl;
                // A client count that the server leaves null is read as 0.
                houseDetailInfo.NumberOfInterestedClients = _result.numberOfInterestedClients.GetValueOrDefault();
                houseDetailInfo.NumberOfMyClients = _result.numberOfMyClients.GetValueOrDefault();
                houseDetailInfo.NumberOfVisitedClients = _result.numberOfVisitedClients.GetValueOrDefault();
                string grouplayout = "";
                if (_result.roomTypes != null)
                {
                    if (_result.roomTypes.Count > 0)
                    {
                        houseDetailInfo.LayoutCount = _result.roomTypes.Count;
                        houseDetailInfo.RoomList = _result.roomTypes;
                        // Groups rooms by roomTypeNum, in order of first appearance, so each
                        // bedroom count appears once in the summary.
                        List<IGrouping<int, AbroadRoomTypesItem>> groupLayout = houseDetailInfo.RoomList.GroupBy(x => x.roomTypeNum).ToList();
                        for (int i = 0; i < groupLayout.Count();i++)
                        {
                            grouplayout += string.Format("{0}居-", groupLayout[i].Key);//3居-
                            // This group's rooms, sorted by area from smallest to largest.
                            var listLayout = houseDetailInfo.RoomList.OrderBy(x => x.totalArea).Where(x => x.roomTypeNum == groupLayout[i].Key).ToList();
                            for (int j = 0; j < listLayout.Count; j++)
                            {
                                // Areas within a group are joined by "/" and followed by ",". Only
                                // a single-room last group ends without a comma. Example: rooms of
                                // 2 with 80 and 90, and of 3 with 120, give
                                // "2居-80m²/90m²,3居-120m²".
                                if (j == listLayout.Count - 1)
                                {//表示最后一个 
                                    if (j == 0)
                                    {
                                        if (i == groupLayout.Count - 1)
                                        {
                                            grouplayout += string.Format("{0}m²", listLayout[j].totalArea);
                                        }
                                        else
                                        {
                                            grouplayout += string.Format("{0}m²,", listLayout[j].totalArea);
                                        }
                                    }
                                    else
                                    {
                                        grouplayout += string.Format("{0}m²,", listLayout[j].totalArea);
                                    }
                                }
                                else
                                {
                                    grouplayout += string.Format("{0}m²/", listLayout[j].totalArea);
                                }
                            }
                        }
                    }
                }
                // Stays "--" when the server sent no room types.
                houseDetailInfo.LayoutType = string.IsNullOrEmpty(grouplayout) ? "--" : grouplayout;
                //户型标签：一个时 ，一房， 两个时，一房-二房
                string detaillayout = "";
                //面积标签：一个时 面积m2 ，两个时 面积1-面积2m2
                string area = "";
                if (houseDetailInfo.RoomList != null)
                {
                    if (houseDetailInfo.RoomList.Count >= 2)
                    {
                        detaillayout = houseDetailInfo.RoomList.FirstOrDefault().typeName + "-" + houseDetailInfo.RoomList.LastOrDefault().typeName;
                    }
                    else
                    {
                        detaillayout = houseDetailInfo.RoomList.FirstOrDefault().typeName;
                    }
                    if (houseDetailInfo.RoomList.Count >= 2)
                    {
                        // Example: areas 80, 95 and 120 give "80-120m²"; a single room of 95 gives
                        // "95m²".
                        area = houseDetailInfo.RoomList.Select(x => x.totalArea).Min() + "-" + houseDetailInfo.RoomList.Select(x => x.totalArea).Max() + "m²";
                    }
                    else
                    {
                        area = houseDetailInfo.RoomList.Select(x => x.totalArea).FirstOrDefault() + "m²";
                    }
                }
                // This area range is what Init later copies into HouseItem.HouseDetail.
                houseDetailInfo.DetailInfo = area;
                // Built from the same minPrice as RealEstatePrice, but with a full-width yen sign.
                // A zero price is not replaced here.
                houseDetailInfo.Status = _result.minPrice == null ? "--" : "￥" + _result.minPrice + "万起";
                // Example: "70" gives "70年", an empty value gives "--", and "永久" is restored to
                // plain "永久" by the next check.
                houseDetailInfo.Property = string.IsNullOrEmpty(_result.limitYears) ? "--" : _result.limitYears + "年";
                if (_result.limitYears == "永久")
                {
                    houseDetailInfo.Property = "永久";
                }
                // Appends "元" to the award amount as printed, e.g. 500 gives "500元".
                houseDetailInfo.Money = _result.awardAmount.ToString() + "元";
                houseDetailInfo.StopDate = string.IsNullOrEmpty(_result.timeAwardDue) ? "--" : UIFactory.SetDatetime(_result.timeAwardDue);
                // A positive award turns the reward section on. A non-empty due date below
                // overrides this either way.
                if (_result.awardAmount != null && _result.awardAmount > 0)
                {
                    RewardVisible = true;
                }
                if (!string.IsNullOrEmpty(_result.timeAwardDue))
                {
                    DateTime dt = DateTime.Parse(_result.timeAwardDue);
                    // Round-tripping through ToShortDateString gives today at midnight. Example: a
                    // due date of tomorrow is 1 day ahead, so the reward is shown; today's date at
                    // midnight is 0, so it is hidden; today at 18:00 is 0.75, so it is shown.
                    DateTime dt1 = DateTime.Parse(DateTime.Now.ToShortDateString());
                    TimeSpan days = dt.Subtract(dt1);
                    if (days.TotalDays > 0)
                    {//未超过截止日期
                        RewardVisible = true;
                    }
                    else
                    {
                        RewardVisible = false;
                    }
                }
                houseDetailInfo.SaleadAddress = string.IsNullOrEmpty(_result.salesAddress) ? "--" : _result.salesAddress;
                if (_result.roomTypes != null)
                {
                    if (_result.roomTypes.Count == 1)
                    {
                        // Same area formatting as DetailInfo, but read from the DTO's room types;
                        // an empty or missing list gives "--".
                        houseDetailInfo.HuXingArea = string.Format("{0}m²", _result.roomTypes.FirstOrDefault().totalArea);
                    }
                    else if (_result.roomTypes.Count >= 2)
                    {
                        houseDetailInfo.HuXingArea = string.Format("{0}-{1}m²", _result.roomTypes.Select(x => x.totalArea).Min(), _result.roomTypes.Select(x => x.totalArea).Max());
                    }
                    else if (_result.roomTypes.Count == 0)
                    {
                        houseDetailInfo.HuXingArea = "--";
                    }
                }
                else
                {
                    houseDetailInfo.HuXingArea = "--";
                }
                houseDetailInfo.BulidType = string.IsNullOrEmpty(_result.fLoorType) ? "--" : _result.fLoorType;
                houseDetailInfo.DecorationSituation = string.IsNullOrEmpty(_result.decoration) ? "--" : _result.decoration;
                houseDetailInfo.Developer = string.IsNullOrEmpty(_result.vendor) ? "--" : _result.vendor;
                houseDetailInfo.WuYeCompany = string.IsNullOrEmpty(_result.propertyCompany) ? "--" : _result.propertyCompany;
                // Rounded to two decimals, e.g. 1234.567 gives "1234.57m²"; null gives "--".
                houseDetailInfo.BulidArea = _result.constructionArea == null ? "--" : Math.Round((Double)_result.constructionArea, 2) + "m²";
                // These numeric fields keep null when the server sends none, instead of "--".
                houseDetailInfo.Total = _result.totalNumber.HasValue ? new int?(_result.totalNumber.Value) : null;
                houseDetailInfo.RongJiLv = _result.volumeRatio.HasValue ? new Double?(_result.volumeRatio.Value) : null;
                houseDetailInfo.LvHuaLv = _result.greenRate.HasValue ? new Double?(_result.greenRate.Value) : null;
                houseDetailInfo.CheWeiShu = _result.parkingNumber.HasValue ? new int?(_result.parkingNumber.Value) : null;
                houseDetailInfo.CheWeiBi = string.IsNullOrEmpty(_result.parkingRates) ? "--" : _result.parkingRates;
                // The remaining fields are copied as they come, with no "--" substitution.
                houseDetailInfo.WuYeFei = _result.propertyManagementFee;
                houseDetailInfo.salesAddressMapUrl = _result.salesAddressMapUrl;
                houseDetailInfo.SellingPoint = _result.SellingPoint;
                houseDetailInfo.Traffic = _result.Traffic;
                houseDetailInfo.Around = _result.Around;
                houseDetailInfo.SiteManagerPhone = _result.siteManagerPhone;
                houseDetailInfo.SiteManager = _result.siteManager;
                houseDetailInfo.BusinessCircleId = _result.BusinessCircleId;
                houseDetailInfo.BusinessCircleName = _result.BusinessCircleName;
            }

            return houseDetailInfo;
        }
    }
}
