namespace FenviVex.Models.HouseSourceModel
{
    /// <summary>
    /// 新增编辑租售必须房源信息
    /// </summary>
    public class EditLeaseHousModel: BaseDto
    {
        /// <summary>
        /// 需要修改项目名称，显示的文字
        /// </summary>
        public string showHousNameLabStr { set; get; }
        /// <summary>
        /// 房源类型（出租必须数据）
        /// </summary>
        public string HouseType{ set; get; }
        /// <summary>
        /// 面积（出租必须数据）
        /// </summary>
        public string HouseAear { set; get; }
        /// <summary>
        /// 价格（出租必须数据）
        /// </summary>
        public string HousePrice { set; get; }
        /// <summary>
        ///  需要修改项目房源类型，显示的文字
        /// </summary>
        public string houseTypeLabStr { set; get; }
        /// <summary>
        /// 年限（出售必须数据）
        /// </summary>
        public string editYearLimmitLabStr { set; get; }
        /// <summary>
        /// 需要修改项目状态，显示的文字
        /// </summary>
        public string decorationLabStr { set; get; }
        /// <summary>
        /// 需要修改项目状态，显示的文字
        /// </summary>
        public string oratationLabStr { set; get; }
        /// <summary>
        ///  需要修改项目产品，显示的文字
        /// </summary>
        public string industryCPLabStr { set; get; }
        /// <summary>
        ///  需要修改项目产品，显示的文字
        /// </summary>
        public string propertyCPLabStr { set; get; }
        /// <summary>
        /// 需要修改项目室
        /// </summary>
        public string shiNum { set; get; }
        /// <summary>
        /// 需要修改厅
        /// </summary>
        public string tingNum { set; get; }
        /// <summary>
        /// 需要修改卫
        /// </summary>
        public string weiNum { set; get; }
        /// <summary>
        ///状态信息（顶部状态）
        /// </summary>
        public string showStaueLabStr { set; get; }
        /// <summary>
        /// 当前状态
        /// </summary>
        public string showNowStaueLabStr { set; get; }
        /// <summary>
        /// 来源信息
        /// </summary>
        public string showSourceLabStr { set; get; }
        /// <summary>
        /// 需要修改受托日期
        /// </summary>
        public string showDelegateLabStr { set; get; }
        /// <summary>
        /// 受托日期信息
        /// </summary>
        public string showDelegateNum { set; get; }
    }
}
