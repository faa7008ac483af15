using System;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// 房源详情页面组合的imagelist
    /// </summary>
    public class AllImage
    {
        /// <summary>
        /// 图片类型
        /// </summary>
        public ImageSource ImageUrl { set; get; }
        /// <summary>
        /// 第几个
        /// </summary>
        public int Index { set; get; }

        /// <summary>
        /// 组合需要的图片
        /// </summary>
        public ImageSource ImgSource { set; get; }
    }
}
