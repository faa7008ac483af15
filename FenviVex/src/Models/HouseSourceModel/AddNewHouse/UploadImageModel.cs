using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    /// <summary>
    /// Photo categories grouped by use. imageType holds every category, and the other three lists
    /// are separate groupings.
    /// </summary>
    public class UploadImageModel 
        : BaseDto
    {
        /// <summary>
        /// 室内所需类型
        /// </summary>
        public List<ImageType> indoorType { get; set; }

        /// <summary>
        /// 楼栋型号
        /// </summary>
        public List<ImageType> exteriorType { get; set; }

        /// <summary>
        /// 报告所需类型
        /// </summary>
        public List<ImageType> houseType { get; set; }

        /// <summary>
        /// 所有类型
        /// </summary>
        public List<ImageType> imageType { get; set; }
    }

    /// <summary>
    /// One photo category. Every value is nullable, so absent numbers stay null rather than 0.
    /// </summary>
    public class ImageType
    {
        /// <summary>
        /// 图片类型
        /// </summary>
        public int? fieldID { get; set; }
        public int? key { get; set; }
        public string value { get; set; }
        public int? index { get; set; }

        /// <summary>
        /// 拍摄位置类型
        /// </summary>
        public int? positionLevel { get; set; }

        /// <summary>
        /// 最长有效期
        /// </summary>
        public int? realtyValidity { get; set; }

        /// <summary>
        /// 户型所需类型
        /// </summary>
        public string featureTags { get; set; }
    }
}
