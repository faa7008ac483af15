/*
 * Shows a scrollable wrap of 100x75 image tiles: tiles mirrored from a bound ItemsSource of
 * ImageData come first, then photos the user takes or picks from the gallery, then an add tile
 * that stays last. Tapping the add tile checks whether the picked count is still below
 * _maxImgNums, asks for camera or gallery, and handles the matching permission. It then appends
 * picked tiles, keeping their bytes in SelectImageList and their sources in PostImgDataList in the
 * same order. Bound tiles follow the source collection's change events, and ImgArrListData's Count
 * marks where picked tiles begin. After tile changes, CurrentAllImgNums is reset to the wrap's
 * child count and both listener events are raised.
 */
using FFImageLoading.Forms;
using FreshMvvm;
using FenviVex.Models;
using FenviVex.Services;
using FenviVex.Services.Comman;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace FenviVex.Control
{
    /// <summary>
    /// The index arithmetic throughout assumes bound tiles come first in wl and BordCV is its last
    /// child. For example, the picked count is wl.Children.Count - ImgArrListData.Count - 1.
    /// </summary>
    [Obsolete("功能全部实现，待优化完善_QH")]
    public class AddImgWithWarpView : ContentView
    {
        /// <summary>
        /// Feeds the bound tiles through OnItemsSourceChanged. Items are cast with as ImageData, so
        /// an item of another type still produces a tile, but with a null binding context.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
                    BindableProperty.Create("ItemsSource", typeof(System.Collections.IEnumerable), typeof(AddImgWithWarpView), null, propertyChanged: OnItemsSourceChanged);
        /// <summary>
        /// Raised with no arguments by ListenerBackFunc after tile additions and removals, so
        /// subscribers can read CurrentAllImgNums and the lists at that point.
        /// </summary>
        public event ListenerHandler Listener;
        /// <summary>
        /// Raised right after Listener inside ListenerBackFunc, under the same conditions.
        /// </summary>
        public event ListenerHandler_LeasHouse Listener_LeasHouse;

        /// <summary>
        /// Holds every tile; the order of its children is what all index math in this class relies
        /// on.
        /// </summary>
        protected WrapLayout wl;
        /// <summary>
        /// A single recognizer attached to both addImg and BordCV; a tap runs InitAddImgsFunc.
        /// </summary>
        protected TapGestureRecognizer tapGer;
        private ImageSource _AddImgWithIO;
        /// <summary>
        /// The add tile's image; ChenckMaxImgNumsWhenEdited sets its enabled state.
        /// </summary>
        protected TagImgV addImg;

        protected ImageSource AddImgWithIO
        {
            get => _AddImgWithIO;
            set
            {
                // Raises a change notification only when the new source differs by Equals.
                if (Equals(_AddImgWithIO, value))
                {
                    return;
                }
                _AddImgWithIO = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Default true, two-way. A change only toggles BordCV's visibility, hiding or showing the
        /// add tile without touching any image tile.
        /// </summary>
        public static readonly BindableProperty IsVisiblePropertyAddImg = BindableProperty.Create<AddImgWithWarpView, bool>(p => p.IsVisible, true, BindingMode.TwoWay, propertyChanged: VisibleChanged);
        protected bool IsShowCancelCrtl = false;
        protected bool IsCanDeltetImg = false;
        private bool _IsCanAddImg = false;

        /// <summary>
        /// Set to false when a tap finds the limit reached, and recomputed after each picked-tile
        /// removal. ChenckMaxImgNumsWhenEdited copies it onto the enabled state of addImg and
        /// BordCV.
        /// </summary>
        protected bool IsCanAddImg
        {
            get { return _IsCanAddImg; }
            set
            {
                if (_IsCanAddImg == value)
                {
                    return;
                }
                _IsCanAddImg = value;
                OnPropertyChanged();
            }
        }

        private static void VisibleChanged(BindableObject bindable, bool oldValue, bool newValue)
        {
            // The cast result is dereferenced directly, so this callback relies on the bindable
            // being this view type.
            var item = bindable as AddImgWithWarpView;
            item.BordCV.IsVisible = newValue;
        }

        /// <summary>
        /// Default 0, two-way. The callback copies the value into _maxImgNums, which caps picked
        /// images only.
        /// </summary>
        public static readonly BindableProperty MaxImgNumsProperty = BindableProperty.Create<AddImgWithWarpView, int>(p => p._maxImgNums, 0, BindingMode.TwoWay, propertyChanged: VisibleChanged_MaxImgNums);

        private static void VisibleChanged_MaxImgNums(BindableObject bindable, int oldValue, int newValue)
        {
            var item = bindable as AddImgWithWarpView;
            item._maxImgNums = newValue;
        }

        /// <summary>
        /// Gray container around addImg and the wrap's last child. Picked tiles are inserted at
        /// wl.Children.Count - 1 so that it stays last.
        /// </summary>
        protected ContentView BordCV;
        private ObservableCollection<ImageData> _ImgArrListData;

        /// <summary>
        /// Mirrors the bound source in tile order. Its Count is both the number of bound tiles at
        /// the front of wl and the index where picked tiles start.
        /// </summary>
        public ObservableCollection<ImageData> ImgArrListData
        {
            get => _ImgArrListData;
            set
            {
                if (Equals(_ImgArrListData, value))
                {
                    return;
                }
                _ImgArrListData = value;
                OnPropertyChanged();
            }
        }

        private ObservableCollection<ImageSource> _PostImgDataList;

        /// <summary>
        /// Sources of picked tiles in insertion order. A removal finds the tile's source here by
        /// reference, and ChenckMaxImgNumsWhenEdited compares its Count to the limit.
        /// </summary>
        public ObservableCollection<ImageSource> PostImgDataList
        {
            get { return _PostImgDataList; }
            set
            {
                if (Equals(_PostImgDataList, value))
                {
                    return;
                }
                _PostImgDataList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 存图片在本地的list
        /// </summary>

        private ObservableCollection<Byte[]> _SelectImageList;

        /// <summary>
        /// Bytes of picked images, index-aligned with the picked tiles. A tile at wl index i maps
        /// to entry i - ImgArrListData.Count.
        /// </summary>
        public ObservableCollection<byte[]> SelectImageList
        {
            get { return _SelectImageList; }
            set
            {
                if (Equals(_SelectImageList, value))
                {
                    return;
                }
                _SelectImageList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 单张图片
        /// </summary>

        private MediaFile _mediaFile;

        /// <summary>
        /// Holds the last file returned by the camera; GetTakeImageStream copies its stream into a
        /// byte array.
        /// </summary>
        private MediaFile mediaFile
        {
            get { return _mediaFile; }
            set
            {
                if (Equals(_mediaFile, value))
                {
                    return;
                }
                _mediaFile = value;
                OnPropertyChanged();
            }
        }

        private int _maxImgNumsValue = 0;

        /// <summary>
        /// Limits picked images only; bound tiles never count against it. With the default 0 the
        /// add check in InitAddImgsFunc can never pass, so every tap shows the limit alert.
        /// </summary>
        protected int _maxImgNums
        {
            get => _maxImgNumsValue;
            set
            {
                if (_maxImgNumsValue == value)
                {
                    return;
                }
                _maxImgNumsValue = value;
                OnPropertyChanged();
            }
        }

        private int _currentAllImgNums = 0;

        /// <summary>
        /// Always assigned wl.Children.Count, so it includes bound tiles and the add tile. For
        /// example, two bound tiles plus one picked tile give 4.
        /// </summary>
        public int CurrentAllImgNums
        {
            get => _currentAllImgNums;
            set
            {
                if (_currentAllImgNums == value)
                {
                    return;
                }
                _currentAllImgNums = value;
                OnPropertyChanged();
            }
        }

        private byte[] _photoResult = null;

        /// <summary>
        /// Bytes of the most recent camera capture, or null when the capture was cancelled or
        /// failed.
        /// </summary>
        public byte[] photoResult
        {
            get => _photoResult;
            set
            {
                if (Equals(_photoResult, value))
                {
                    return;
                }
                _photoResult = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 图片是否能够被取消
        /// true,显示角标,且能取消,
        /// false,不显示角标,且不能取消
        /// </summary>
        private static bool isCancalImg = true;

        /// <summary>
        /// The old collection stops feeding updates here and its tiles are removed. A null new
        /// value only does that.
        /// </summary>
        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The static callback reaches instance state only through this cast.
            var wrapLay = bindable as AddImgWithWarpView;

            if (oldValue is INotifyCollectionChanged notifyOld)
                notifyOld.CollectionChanged -= wrapLay.OnCollectionChanged;

            wrapLay.ClearBoundTiles();

            if (newValue == null)
                return;

            // Each item becomes a 100x75 tile inserted after the earlier bound tiles and is also
            // appended to ImgArrListData. This places bound tiles at the front of wl in source
            // order.
            foreach (var item in (IEnumerable)newValue)
            {
                // A non-ImageData item gives null here, yet a tile is still built and null is
                // added to ImgArrListData.
                var imgData = item as ImageData;
                var imageV = new TagImgV()
                {
                    DownsampleHeight = 75,
                    DownsampleWidth = 100,
                    Aspect = Aspect.AspectFill,
                    BackgroundColor = Color.Black,
                };

                // The image, badge and tile all use the item as binding context. The Source and
                // DeleteImgVisible bindings therefore follow later changes to the item instead of
                // copying values once.
                imageV.BindingContext = imgData;

                imageV.SetBinding(CachedImage.SourceProperty, "Source", BindingMode.Default);

                var crlImage = new TagImgV()
                {
                    Source = "cancel.png",
                    WidthRequest = 16,
                    HeightRequest = 16,
                };

                crlImage.BindingContext = imgData;

                crlImage.SetBinding(IsVisibleProperty, "DeleteImgVisible", BindingMode.Default);

                var absoLay = new AbsoluteLayout();
                absoLay.WidthRequest = 100;
                absoLay.HeightRequest = 75;

                AbsoluteLayout.SetLayoutBounds(imageV, new Rectangle(0.0, 0.0, 1.0, 1.0));
                AbsoluteLayout.SetLayoutFlags(imageV, AbsoluteLayoutFlags.All);
                absoLay.Children.Add(imageV);

                // isCancalImg is static, so the value passed to the most recent constructor
                // decides, for every instance, whether newly built bound tiles get a badge. Picked
                // tiles always get one.
                if (isCancalImg)
                {
                    // The 16x16 badge sits at x=82, y=2 inside the 100-wide tile, leaving a 2-unit
                    // right margin (82 + 16 = 98).
                    AbsoluteLayout.SetLayoutBounds(crlImage, new Rectangle(82, 2, 16, 16));
                    AbsoluteLayout.SetLayoutFlags(crlImage, AbsoluteLayoutFlags.None);
                    absoLay.Children.Add(crlImage);
                }
                absoLay.BindingContext = imgData;

                var delImagGesTap = new TapGestureRecognizer();
                delImagGesTap.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteCommand");
                // The tile tap runs the item's DeleteCommand with the item itself as parameter.
                // This view never removes a bound tile on tap; a tile disappears only when the
                // source collection raises a removal or reset.
                delImagGesTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                absoLay.GestureRecognizers.Add(delImagGesTap);

                // ImgArrListData.Count is the index just after the bound tiles, ahead of picked
                // tiles and the add tile, which stays last.
                wrapLay.wl.Children.Insert(wrapLay.ImgArrListData.Count, absoLay);

                wrapLay.ImgArrListData.Add(imgData);
                // The listeners fire once per inserted item, not once per batch.
                wrapLay.CurrentAllImgNums = wrapLay.wl.Children.Count;
                wrapLay.ListenerBackFunc();
            }

            // Subscribed only after the initial tiles exist, so later events index into a fully
            // built ImgArrListData.
            if (newValue is INotifyCollectionChanged notifyNew)
                notifyNew.CollectionChanged += wrapLay.OnCollectionChanged;

            // Layout is refreshed once, after all items are in place.
            wrapLay.UpdateChildrenLayout();
            wrapLay.InvalidateLayout();
        }

        /// <summary>
        /// Keeps bound tiles and ImgArrListData in step with the source by editing both at the same
        /// indices, so their positions keep matching.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removes one tile and one ImageData at OldStartingIndex per event. A Reset carries
            // neither OldItems nor NewItems, so it clears all bound tiles and rebuilds them from
            // the source.
            if (e.Action == NotifyCollectionChangedAction.Reset)
                ClearBoundTiles();

            // A Replace or Move carries both OldItems and NewItems, so it removes here and then
            // inserts below. For example, replacing index 1 removes wl[1] and ImgArrListData[1],
            // then inserts the new tile at 1.
            if (e.OldItems != null)
            {
                // OldStartingIndex works directly as a wl index because bound tiles start at index
                // 0.
                wl.Children.RemoveAt(e.OldStartingIndex);
                CurrentAllImgNums = wl.Children.Count;
                // The listeners fire before ImgArrListData drops the item, so they see the new
                // tile count but the old list.
                ListenerBackFunc();
                ImgArrListData.RemoveAt(e.OldStartingIndex);
                UpdateChildrenLayout();
                this.InvalidateLayout();
            }

            var newItems = e.Action == NotifyCollectionChangedAction.Reset ? sender as IEnumerable : e.NewItems;
            if (newItems == null)
                return;

            // New items go in at NewStartingIndex among the bound tiles, or after them when it is
            // unset.
            int insertAt = e.NewStartingIndex >= 0 && e.NewStartingIndex <= ImgArrListData.Count ? e.NewStartingIndex : ImgArrListData.Count;
            foreach (var item in newItems)
            {
                var imgData = item as ImageData;
                var imageV = new TagImgV()
                {
                    DownsampleHeight = 75,
                    DownsampleWidth = 100,
                    Aspect = Aspect.AspectFill,
                    BackgroundColor = Color.Black,
                };

                imageV.BindingContext = imgData;

                imageV.SetBinding(CachedImage.SourceProperty, "Source", BindingMode.Default);

                var crlImage = new TagImgV()
                {
                    Source = "cancel.png",
                    WidthRequest = 16,
                    HeightRequest = 16,
                };

                crlImage.BindingContext = imgData;

                crlImage.SetBinding(IsVisibleProperty, "DeleteImgVisible", BindingMode.Default);

                var absoLay = new AbsoluteLayout();
                absoLay.WidthRequest = 100;
                absoLay.HeightRequest = 75;

                AbsoluteLayout.SetLayoutBounds(imageV, new Rectangle(0.0, 0.0, 1.0, 1.0));
                AbsoluteLayout.SetLayoutFlags(imageV, AbsoluteLayoutFlags.All);
                absoLay.Children.Add(imageV);

                if (isCancalImg)
                {
                    AbsoluteLayout.SetLayoutBounds(crlImage, new Rectangle(82, 2, 16, 16));
                    AbsoluteLayout.SetLayoutFlags(crlImage, AbsoluteLayoutFlags.None);
                    absoLay.Children.Add(crlImage);
                }

                absoLay.BindingContext = imgData;

                var delImagGesTap = new TapGestureRecognizer();
                delImagGesTap.SetBinding(TapGestureRecognizer.CommandProperty, "DeleteCommand");
                delImagGesTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                absoLay.GestureRecognizers.Add(delImagGesTap);
                wl.Children.Insert(insertAt, absoLay);
                ImgArrListData.Insert(insertAt, imgData);
                // Advancing the index keeps a multi-item add in source order.
                insertAt++;

                CurrentAllImgNums = wl.Children.Count;
                ListenerBackFunc();
            }

            this.UpdateChildrenLayout();
            this.InvalidateLayout();
        }

        /// <summary>
        /// Removes wl children from index ImgArrListData.Count - 1 down to 0, relying on bound
        /// tiles being the first children. Going backwards keeps every remaining index valid. With
        /// no bound tiles it returns without raising the listeners.
        /// </summary>
        private void ClearBoundTiles()
        {
            if (ImgArrListData.Count == 0)
                return;
            for (int i = ImgArrListData.Count - 1; i >= 0; i--)
                wl.Children.RemoveAt(i);
            ImgArrListData.Clear();
            CurrentAllImgNums = wl.Children.Count;
            ListenerBackFunc();
        }

        public event EventHandler<ItemTappedEventArgs> AddTapped;

        /// <summary>
        /// Builds the add tile and the wrap; a new instance starts with BordCV as the only child of
        /// wl.
        /// </summary>
        public AddImgWithWarpView(int maxImgNums, bool isCancalImage)
        {
            // Writes the static flag, which affects bound tiles built afterwards by every
            // instance, not just this one.
            isCancalImg = isCancalImage;
            // The three lists are created before any tap or binding can run, since the add check
            // and the removal handlers read their Counts.
            PostImgDataList = new ObservableCollection<ImageSource>() { };
            ImgArrListData = new ObservableCollection<ImageData>();
            SelectImageList = new ObservableCollection<byte[]>();
            IsCanAddImg = true;

            tapGer = new TapGestureRecognizer();
            tapGer.Tapped += TapGer_Tapped;

            addImg = new TagImgV()
            {
                Source = "addImage.png",
                WidthRequest = 100,
                HeightRequest = 75,
                BackgroundColor = Color.White,
                Aspect = Aspect.AspectFit
            };

            addImg.GestureRecognizers.Add(tapGer);

            BordCV = new ContentView()
            {
                BackgroundColor = Color.FromHex("#afafaf"),
                Content = addImg
            };
            BordCV.GestureRecognizers.Add(tapGer);

            wl = new WrapLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(0, 0, 0, 20),
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
            };

            // Runs after wl exists and before BordCV is added, so it sees 0 children and sets a
            // bottom padding of 20 on every platform.
            AutomaticPaddingFunc();


            // Added last and never moved, so it stays the final child as tiles are inserted before
            // it.
            wl.Children.Add(BordCV);

            IEnumerable<View> postImagIe = wl.Children.Reverse();

            // Starts at 1, the add tile alone.
            CurrentAllImgNums = wl.Children.Count;

            // The ScrollView lets the wrap grow past the view's height as rows are added.
            this.Content = new ScrollView { Content = wl };

            IList<View> views = wl.Children;
        }

        /// <summary>
        /// Sets only the wrap's bottom padding, from a child count that includes bound tiles and
        /// the add tile. A count above 15 matches no branch and leaves the padding as it was.
        /// Example: on Android, 8 children give a padding of 30.
        /// </summary>
        protected void AutomaticPaddingFunc()
        {
            int wlCount = this.wl.Children.Count;

            if (Device.RuntimePlatform == "iOS")
            {
                // Resolved from the container on every iOS call; the returned device string
                // selects between two step tables.
                var iOSDeviceServ = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string deviceTyoeStr = iOSDeviceServ.GetDeviceTypeStrFunc();

                // For this device string the steps are larger; for example, 8 children give 40
                // instead of 30.
                if (deviceTyoeStr == "IPHONE_SIZE_4.0")
                {

                    if (wlCount >= 0 && wlCount <= 6)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 20);
                    }
                    else if (wlCount > 6 && wlCount <= 8)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 40);
                    }
                    else if (wlCount > 8 && wlCount <= 10)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 50);
                    }
                    else if (wlCount > 10 && wlCount <= 12)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 60);
                    }
                    else if (wlCount > 12 && wlCount <= 15)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 80);
                    }
                }
                else
                {
                    if (wlCount >= 0 && wlCount <= 6)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 20);
                    }
                    else if (wlCount > 6 && wlCount <= 9)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 30);
                    }
                    else if (wlCount > 9 && wlCount <= 12)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 40);
                    }
                    else if (wlCount > 12 && wlCount <= 15)
                    {
                        this.wl.Padding = new Thickness(0, 0, 0, 50);
                    }
                }

            }
            else
            {
                if (wlCount >= 0 && wlCount <= 6)
                {
                    this.wl.Padding = new Thickness(0, 0, 0, 20);
                }
                else if (wlCount > 6 && wlCount <= 9)
                {
                    this.wl.Padding = new Thickness(0, 0, 0, 30);
                }
                else if (wlCount > 9 && wlCount <= 12)
                {
                    this.wl.Padding = new Thickness(0, 0, 0, 40);
                }
                else if (wlCount > 12 && wlCount <= 15)
                {
                    this.wl.Padding = new Thickness(0, 0, 0, 50);
                }
            }
        }

        private void TapGer_Tapped(object sender, EventArgs e)
        {
            InitAddImgsFunc();
        }

        /// <summary>
        /// Virtual, so subclasses can replace the whole add flow. Runs as async void from the tap
        /// handler, so nothing awaits it.
        /// </summary>
        public virtual async void InitAddImgsFunc()
        {

            // The left side is the picked count: children minus bound tiles minus the add tile.
            // With a limit of 3, 2 bound tiles and 1 picked tile there are 4 children; 4 - 2 - 1 =
            // 1 < 3, so adding proceeds.
            if ((this.wl.Children.Count - ImgArrListData.Count - 1) < (this._maxImgNums))
            {

                // Adjusts padding using the count before anything is added; each add path adjusts
                // it again afterwards.
                AutomaticPaddingFunc();

                if (Device.RuntimePlatform == "iOS")
                {
                    // Cancelling or dismissing the sheet yields a value that matches neither
                    // option, so nothing further happens.
                    string action = await App.Current.MainPage.DisplayActionSheet("请选择一种方式上传", "取消", null, new string[] { "拍照", "相册" });
                    // On iOS the code waits half a second after the sheet before any permission
                    // prompt or picker opens.
                    await Task.Delay(500);
                    if (action == "相册")
                    {
                        // The gallery path checks Permission.Photos on iOS and Permission.Storage
                        // elsewhere; the camera path checks Permission.Camera on both.
                        var pStatue = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);

                        //如果没权限
                        if (pStatue == PermissionStatus.Unknown)
                        {
                            //询问是否需要向用户解释哦为什么要相应权限
                            if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Photos))
                            {
                                await App.Current.MainPage.DisplayAlert("温馨提示", "星河社区请求访问相册", "确定");
                            }

                            // Only an Unknown status is requested, and the lookup reads the result
                            // for the one permission asked. If it is still Unknown afterwards,
                            // neither the picker nor the settings prompt appears.
                            pStatue = (await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Permission.Photos))[Permission.Photos];
                        }

                        if (pStatue == PermissionStatus.Granted)
                        {
                            // Passes the full limit; AddPickImages works out how many images
                            // remain.
                            await AddPickImages(this._maxImgNums);
                        }
                        else
                        {
                            //用户设备受限
                            if (pStatue != PermissionStatus.Unknown && pStatue != PermissionStatus.Granted)
                            {
                                // Any status other than Granted or Unknown, such as a denial,
                                // leads to an offer to open the app's settings page.
                                bool isOpenPer = await App.Current.MainPage.DisplayAlert("温馨提示", "您尚未开启相册权限,您可以去 设置->隐私->相册 开启访问相册权限", "立即开启", "取消");
                                if (isOpenPer)
                                {
                                    CrossPermissions.Current.OpenAppSettings();
                                }
                            }
                        }
                    }
                    else if (action == "拍照")
                    {
                        var pStatue = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);

                        //如果没权限
                        if (pStatue == PermissionStatus.Unknown)
                        {
                            //询问是否需要向用户解释哦为什么要相应权限
                            if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                            {
                                await App.Current.MainPage.DisplayAlert("温馨提示", "星河社区请求访问相机", "确定");
                            }

                            pStatue = (await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera))[Permission.Camera];
                        }

                        if (pStatue == PermissionStatus.Granted)
                        {
                            await AddTakeImages();
                        }
                        else
                        {
                            //用户设备受限
                            if (pStatue != PermissionStatus.Unknown && pStatue != PermissionStatus.Granted)
                            {
                                bool isOpenPer = await App.Current.MainPage.DisplayAlert("温馨提示", "您尚未开启相机权限,您可以去 设置->隐私->相机 开启访问相机权限", "立即开启", "取消");
                                if (isOpenPer)
                                {
                                    CrossPermissions.Current.OpenAppSettings();
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Same flow as iOS, without the delay and with Storage in place of Photos for
                    // the gallery.
                    string action = await App.Current.MainPage.DisplayActionSheet("请选择一种方式上传", "取消", null, new string[] { "拍照", "相册" });
                    if (action == "相册")
                    {
                        var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);

                        //如果没权限
                        if (status == PermissionStatus.Unknown)
                        {
                            //询问是否需要向用户解释哦为什么要相应权限
                            if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                            {
                                await App.Current.MainPage.DisplayAlert("温馨提示", "星河社区请求访问相册", "确定");
                            }

                            status = (await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage))[Permission.Storage];
                        }

                        if (status == PermissionStatus.Granted)
                        {
                            await AddPickImages(this._maxImgNums);
                        }
                        else
                        {
                            //用户设备受限
                            if (status != PermissionStatus.Unknown && status != PermissionStatus.Granted)
                            {
                                bool isOpenPer = await App.Current.MainPage.DisplayAlert("温馨提示", "您尚未开启相册权限,您可以去 设置->隐私->相册 开启访问相册权限", "立即开启", "取消");
                                if (isOpenPer)
                                {
                                    CrossPermissions.Current.OpenAppSettings();
                                }
                            }
                        }
                    }
                    else if (action == "拍照")
                    {
                        var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);

                        //如果没权限
                        if (status == PermissionStatus.Unknown)
                        {
                            //询问是否需要向用户解释哦为什么要相应权限
                            if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                            {
                                await App.Current.MainPage.DisplayAlert("温馨提示", "星河社区请求访问相机", "确定");
                            }

                            status = (await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera))[Permission.Camera];
                        }

                        if (status == PermissionStatus.Granted)
                        {
                            await AddTakeImages();
                        }
                        else
                        {
                            //用户设备受限
                            if (status != PermissionStatus.Unknown && status != PermissionStatus.Granted)
                            {
                                bool isOpenPer = await App.Current.MainPage.DisplayAlert("温馨提示", "您尚未开启相机权限,您可以去 设置->隐私->相机 开启访问相机权限", "立即开启", "取消");
                                if (isOpenPer)
                                {
                                    CrossPermissions.Current.OpenAppSettings();
                                }
                            }
                        }
                    }
                }
            }
            else if (_maxImgNums == 0)
            {
                // Reached when the picked count is not below the limit. A limit of 0 gets its own
                // message; otherwise the message includes the limit. Only IsCanAddImg changes
                // here; the add tile's enabled state is left alone.
                IsCanAddImg = false;
                var msg = "已达到最多上传张数";
                await App.Current.MainPage.DisplayAlert("", msg, "确定");
            }
            else
            {
                IsCanAddImg = false;
                var msgTwo = "最多可上传" + _maxImgNums.ToString() + "张";
                await App.Current.MainPage.DisplayAlert("", msgTwo, "确定");
            }
        }

        /// <summary>
        /// Captures one photo and appends it as a picked tile; does nothing when the capture
        /// returns null.
        /// </summary>
        private async Task AddTakeImages()
        {
            photoResult = await GetTakeImageStream();

            if (photoResult != null)
            {
                // Bytes are added before the tile, so SelectImageList and the picked tiles grow in
                // the same order.
                SelectImageList.Add(photoResult);

                var newImgV = new TagImgV()
                {
                    CacheDuration = TimeSpan.FromMinutes(16),
                    CacheType = FFImageLoading.Cache.CacheType.Memory,
                    DownsampleToViewSize = true,
                    DownsampleHeight = 75,
                    DownsampleWidth = 100,
                    Aspect = Aspect.AspectFill,
                    BackgroundColor = Color.Black,
                };
                // A new TagImgV starts at 0, so every picked image carries tag 1.
                newImgV.tag = newImgV.tag + 1;

                var crlImage = new TagImgV()
                {
                    Source = "cancel.png",
                    WidthRequest = 16,
                    HeightRequest = 16,
                };

                var newImgVAbso = new AbsoluteLayout();
                newImgVAbso.WidthRequest = 100;
                newImgVAbso.HeightRequest = 75;

                AbsoluteLayout.SetLayoutBounds(newImgV, new Rectangle(0.0, 0.0, 1.0, 1.0));
                AbsoluteLayout.SetLayoutFlags(newImgV, AbsoluteLayoutFlags.All);
                newImgVAbso.Children.Add(newImgV);

                // The badge is added regardless of isCancalImg, so picked tiles can always be
                // removed.
                AbsoluteLayout.SetLayoutBounds(crlImage, new Rectangle(82, 2, 16, 16));
                AbsoluteLayout.SetLayoutFlags(crlImage, AbsoluteLayoutFlags.None);
                newImgVAbso.Children.Add(crlImage);

                var stream = new MemoryStream(photoResult);

                newImgV.Source = ImageSource.FromStream(() =>
                {
                    return stream;
                });

                // Count - 1 places the tile just before BordCV and after all earlier picked tiles.
                wl.Children.Insert(wl.Children.Count - 1, newImgVAbso);
                IEnumerable<View> newImgIe = wl.Children.Reverse();
                // The tile's source is kept so the removal handler can find and drop it by
                // reference.
                PostImgDataList.Add(newImgV.Source);
                CurrentAllImgNums = wl.Children.Count;

                var newImgVTapGes = new TapGestureRecognizer();
                // Removal is wired to the badge, not the whole tile. The handler finds the tile's
                // position at tap time, so earlier removals do not misalign it. For example, with
                // 2 bound tiles, a tile now at wl index 3 maps to SelectImageList index 1.
                newImgVTapGes.Tapped += (s, even) =>
                {
                    var childrenArr = newImgVAbso.Children.ToList();
                    // The first child is the image because it was added before the badge.
                    TagImgV tagImg = childrenArr.First() as TagImgV;
                    var newImgVAbsoIndex = wl.Children.IndexOf(newImgVAbso);

                    int tempSelectAllCount = (newImgVAbsoIndex - ImgArrListData.Count);

                    PostImgDataList.Remove(tagImg.Source);

                    SelectImageList.RemoveAt(tempSelectAllCount);

                    wl.Children.Remove(newImgVAbso);

                    CurrentAllImgNums = wl.Children.Count;

                    // Re-evaluates whether adding is allowed and updates the enabled state of the
                    // add tile.
                    ChenckMaxImgNumsWhenEdited();
                    ListenerBackFunc();

                };

                crlImage.GestureRecognizers.Add(newImgVTapGes);

                ListenerBackFunc();

                AutomaticPaddingFunc();
            }

        }

        /// <summary>
        /// Returns the captured photo as bytes, or null if the user cancels or any exception is
        /// thrown; exceptions are swallowed.
        /// </summary>
        private async Task<byte[]> GetTakeImageStream()
        {
            try
            {

                var cameraMediaOptions = new StoreCameraMediaOptions
                {
                    AllowCropping = false,
                    DefaultCamera = CameraDevice.Rear,
                    SaveToAlbum = false,
                    PhotoSize = PhotoSize.Small,
                    CompressionQuality = 60,
                };

                await Task.Yield();
                mediaFile = await CrossMedia.Current.TakePhotoAsync(cameraMediaOptions);

                if (mediaFile != null)
                {
                    // Copies the whole media stream into a new array; the using block disposes
                    // only the MemoryStream.
                    using (MemoryStream ms = new MemoryStream())
                    {
                        mediaFile.GetStream().CopyTo(ms);
                        var arr = ms.ToArray();
                        return arr;
                    }
                }
            }
            catch (Exception)
            {
            }

            return null;

        }

        /// <summary>
        /// Opens the gallery for as many images as remain under max and appends each returned image
        /// as a picked tile. An exception, including one from the gallery service, ends the add
        /// silently and keeps any tiles already added.
        /// </summary>
        private async Task AddPickImages(int max)
        {
            try
            {
                int imgNums = 0;

                // Both branches compute max minus the picked count: children minus the add tile
                // when there are no bound tiles, or SelectImageList.Count otherwise. Example: max
                // 9 with 3 picked asks for up to 6.
                if (ImgArrListData.Count == 0)
                {
                    imgNums = max - (this.wl.Children.Count - 1);
                }
                else
                {
                    imgNums = max - (SelectImageList.Count);
                }

                // The returned items are used directly as byte arrays, both for SelectImageList
                // and for each tile's stream.
                var mediaFiles = await FreshIOC.Container.Resolve<IMediaService>().OpenGallery(imgNums);

                if (mediaFiles != null)
                {
                    for (int i = 0; i < mediaFiles.Count; i++)
                    {
                        // Checked per item, so if the gallery returns more images than were asked
                        // for, the extras are skipped rather than added.
                        if ((this.wl.Children.Count - ImgArrListData.Count - 1) < _maxImgNums)
                        {
                            SelectImageList.Add(mediaFiles[i]);

                            var newImgV = new TagImgV()
                            {
                                DownsampleHeight = 75,
                                DownsampleWidth = 100,
                                Aspect = Aspect.AspectFill,
                                BackgroundColor = Color.Black,
                            };
                            newImgV.tag = newImgV.tag + 1;

                            var stream = new MemoryStream(mediaFiles[i]);

                            newImgV.Source = ImageSource.FromStream(() =>
                            {
                                return stream;
                            });

                            var crlImage = new TagImgV()
                            {
                                Source = "cancel.png",
                                WidthRequest = 16,
                                HeightRequest = 16,
                            };

                            var newImgVAbso = new AbsoluteLayout();
                            newImgVAbso.WidthRequest = 100;
                            newImgVAbso.HeightRequest = 75;

                            AbsoluteLayout.SetLayoutBounds(newImgV, new Rectangle(0.0, 0.0, 1.0, 1.0));
                            AbsoluteLayout.SetLayoutFlags(newImgV, AbsoluteLayoutFlags.All);
                            newImgVAbso.Children.Add(newImgV);

                            AbsoluteLayout.SetLayoutBounds(crlImage, new Rectangle(82, 2, 16, 16));
                            AbsoluteLayout.SetLayoutFlags(crlImage, AbsoluteLayoutFlags.None);
                            newImgVAbso.Children.Add(crlImage);

                            wl.Children.Insert(wl.Children.Count - 1, newImgVAbso);
                            IEnumerable<View> newImgIe = wl.Children.Reverse();
                            PostImgDataList.Add(newImgV.Source);
                            CurrentAllImgNums = wl.Children.Count;

                            var newImgVTapGes = new TapGestureRecognizer();
                            newImgVTapGes.Tapped += (sender, even) =>
                            {
                                var childrenArr = newImgVAbso.Children.ToList();
                                TagImgV tagImg = childrenArr.First() as TagImgV;
                                var newImgVAbsoIndex = wl.Children.IndexOf(newImgVAbso);

                                int tempSelectAllCount = (newImgVAbsoIndex - ImgArrListData.Count);
                                PostImgDataList.Remove(tagImg.Source);

                                SelectImageList.RemoveAt(tempSelectAllCount);

                                wl.Children.Remove(newImgVAbso);

                                CurrentAllImgNums = wl.Children.Count;

                                ChenckMaxImgNumsWhenEdited();
                                ListenerBackFunc();

                                // Padding is recalculated after the removal so that it follows the
                                // smaller child count.
                                AutomaticPaddingFunc();

                            };

                            crlImage.GestureRecognizers.Add(newImgVTapGes);

                            ListenerBackFunc();

                            AutomaticPaddingFunc();
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Called after a picked tile is removed. When the number of picked sources equals the
        /// limit, it disables adding and shows an alert without awaiting it; otherwise it
        /// re-enables adding. In both cases the result is copied to addImg and BordCV.
        /// </summary>
        protected void ChenckMaxImgNumsWhenEdited()
        {
            if (PostImgDataList.Count == _maxImgNums)
            {
                IsCanAddImg = false;
                var msgTwo = "最多可上传" + _maxImgNums.ToString() + "张";
                Application.Current.MainPage.DisplayAlert("温馨提示", msgTwo, "确定");
            }
            else
            {
                IsCanAddImg = true;
            }
            addImg.IsEnabled = IsCanAddImg;
            BordCV.IsEnabled = IsCanAddImg;
        }

        protected void CheckMaxImgNumsForEdit()
        {

        }

        /// <summary>
        /// Raises Listener and then Listener_LeasHouse, each only when it has subscribers.
        /// </summary>
        protected void ListenerBackFunc()
        {
            if (Listener != null)
            {
                Listener();
            }

            if (Listener_LeasHouse != null)
            {
                Listener_LeasHouse();
            }
        }

        /// <summary>
        /// A CachedImage with an added int tag and parentView, each raising a change notification
        /// only when the value differs. ContImgVSour is a read-only pass-through to Source.
        /// </summary>
        public class TagImgV : CachedImage
        {
            private int _tag;

            public int tag
            {
                get => _tag;
                set
                {
                    if (_tag == value)
                    {
                        return;
                    }
                    _tag = value;
                    OnPropertyChanged();
                }
            }

            private View _parentView;

            public View parentView
            {
                get => _parentView;
                set
                {
                    if (Equals(_parentView, value))
                    {
                        return;
                    }
                    _parentView = value;
                    OnPropertyChanged();
                }
            }

            public ImageSource ContImgVSour
            {
                get => this.Source;
            }
        }
    }
}
