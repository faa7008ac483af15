/*
 * Splits a collection of Banner items, passed in at initialization, into three image lists by each
 * banner's Type string, and exposes each list and its size as bindable properties. The constructor
 * creates empty collections so views bind to non-null lists before Init runs. Init then appends
 * AllImage entries to those same instances and sets the counts. Every setter raises change
 * notification only when the new value differs from the stored one.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Pages.HouseSource;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource
{
public class AllImagePageModel : BasePageModel
    {
        #region Properties

        #region Banner

        private ObservableCollection<Banner> bannerList;
        /// <summary>
        /// 获取或取得【Banner轮播图集合】
        /// </summary>
        public ObservableCollection<Banner> BannerList
        {
            get { return bannerList; }
            set
            {
                // ObservableCollection does not override Equals, so this is a reference check:
                // assigning a different instance with identical items still notifies, while
                // reassigning the same instance does not.
                if (object.Equals(bannerList, value))
                {
                    return;
                }
                bannerList = value;
                // The string must match the property name exactly, or bound views will not
                // refresh.
                RaisePropertyChanged("BannerList");
            }
        }

        #endregion

        #region 室内

        private ObservableCollection<AllImage> inDoorImage;
        /// <summary>
        /// 获取或取得【室内图片集合】
        /// </summary>
        public ObservableCollection<AllImage> InDoorImage
        {
            get { return inDoorImage; }
            set
            {
                if (object.Equals(inDoorImage, value))
                {
                    return;
                }
                inDoorImage = value;
                RaisePropertyChanged("InDoorImage");
            }
        }

        #endregion

        #region 房型图片

        private ObservableCollection<AllImage> houseLayoutImage;
        /// <summary>
        /// 获取或取得【户型图片集合】
        /// </summary>
        public ObservableCollection<AllImage> HouseLayoutImage
        {
            get { return houseLayoutImage; }
            set
            {
                if (object.Equals(houseLayoutImage, value))
                {
                    return;
                }
                houseLayoutImage = value;
                RaisePropertyChanged("HouseLayoutImage");
            }
        }

        #endregion

        #region 外景

        private ObservableCollection<AllImage> outDoorImage;
        /// <summary>
        /// 获取或取得【外景图片集合】
        /// </summary>
        public ObservableCollection<AllImage> OutDoorImage
        {
            get { return outDoorImage; }
            set
            {
                if (object.Equals(outDoorImage, value))
                {
                    return;
                }
                outDoorImage = value;
                RaisePropertyChanged("OutDoorImage");
            }
        }

        #endregion

        #region 室内数量

        private int inDoorCount;
        /// <summary>
        /// 获取或取得【室内图片数量】
        /// </summary>
        public int InDoorCount
        {
            get { return inDoorCount; }
            set
            {
                // Counts compare by value, so setting the same number again raises no
                // notification.
                if (inDoorCount == value)
                {
                    return;
                }
                inDoorCount = value;
                RaisePropertyChanged("InDoorCount");
            }
        }
        #endregion

        #region 房型数量

        private int houseLayoutCount;
        /// <summary>
        /// 获取或取得【房型图片数量】
        /// </summary>
        public int HouseLayoutCount
        {
            get { return houseLayoutCount; }
            set
            {
                if (houseLayoutCount == value)
                {
                    return;
                }
                houseLayoutCount = value;
                RaisePropertyChanged("HouseLayoutCount");
            }
        }

        #endregion

        #region 外景数量

        private int outDoorCount;
        /// <summary>
        /// 获取或取得【外景图片数量】
        /// </summary>
        public int OutDoorCount
        {
            get { return outDoorCount; }
            set
            {
                if (outDoorCount == value)
                {
                    return;
                }
                outDoorCount = value;
                RaisePropertyChanged("OutDoorCount");
            }
        }
        #endregion

        #endregion

        #region Constructor

		/// <summary>
		/// 初始化一个新的实例
		/// </summary>
		public AllImagePageModel()
		{
		    //赋予默认值
		    BannerList = new ObservableCollection<Banner>();
            // Init adds to these instances rather than replacing them, so bound views receive the
            // new items through collection-change events.
            InDoorImage = new ObservableCollection<AllImage>();
            HouseLayoutImage = new ObservableCollection<AllImage>();
            OutDoorImage = new ObservableCollection<AllImage>();
        }
        #endregion

        #region Method

		/// <summary>
		/// 页面初始化数据方法
		/// </summary>
		/// <param name="initData"></param>
		public override void Init(object initData)
		{
			base.Init(initData);
		    // With null initData, BannerList keeps its empty collection, all three lists stay
		    // empty and every count stays 0.
		    if (initData != null)
		    {
                //初始化Banner数据
                BannerList = initData as ObservableCollection<Banner>;
		        // initData must be an ObservableCollection<Banner>; for any other type the as-cast
		        // gives null and the filter below would throw. Index is the position within the
		        // filtered subset, not within BannerList. For banners [indoor A, outdoor B, indoor
		        // C], InDoorImage gets A at 0 and C at 1, and OutDoorImage gets B at 0.
		        for (int i = 0;
		            i <
		            BannerList.Where(x => x.Type == "室内图片")
		                .ToList()
		                .Count;
		            i++)
		        {
		            // The filter is re-run for every item, but BannerList is not changed inside
		            // the loop, so position i always points at the same banner. Source order is
		            // kept.
		            var item = BannerList.Where(x => x.Type == "室内图片")
		                .ToList()[i];
                    InDoorImage.Add(new AllImage()
                    {
                        ImageUrl = item.ImageUrl,
                        Index = i
                    });
		        }
                // Same pattern for the layout type string. Each type string must match exactly; a
                // banner whose Type matches none of the three strings lands in no list.
                for (int i = 0;
		            i <
		            BannerList.Where(x => x.Type == "房型图片")
		                .ToList()
		                .Count;
		            i++)
		        {
		            var item = BannerList.Where(x => x.Type == "房型图片")
		                .ToList()[i];
                    HouseLayoutImage.Add(new AllImage()
                    {
                        ImageUrl = item.ImageUrl,
                        Index = i
                    });
		        }
                // Same pattern for the outdoor type string, with indexes again counted from 0
                // within this subset.
                for (int i = 0;
		            i <
		            BannerList.Where(x => x.Type == "外景图片")
		                .ToList()
		                .Count;
		            i++)
		        {
		            var item = BannerList.Where(x => x.Type == "外景图片")
		                .ToList()[i];
                    OutDoorImage.Add(new AllImage()
                    {
                        ImageUrl = item.ImageUrl,
                        Index = i
                    });
		        }
                // The counts are taken once, after all items are added. They equal the number of
                // banners of each type, and later changes to the collections do not update them.
                InDoorCount = InDoorImage.Count;
                HouseLayoutCount = HouseLayoutImage.Count;
                OutDoorCount = OutDoorImage.Count;
            }
		}
		#endregion
    }
}
