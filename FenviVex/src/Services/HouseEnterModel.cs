using System.Net.Http;
using FenviVex.Models;


namespace FenviVex.Services
{
    /// <summary>
    /// 获取楼尽证件返回包信息
    /// </summary>
    public class CerCateOutputDto : BaseDto
    {
        /// <summary>
        /// Not nullable, so a missing field reads as 0 and cannot be told apart from an explicit 0.
        /// </summary>
        public int ReturnState { get; set; }
        public string ErrorMsg { get; set; }
        /// <summary>
        /// Null when the response has no ReturnData, so check it before reading the picture fields.
        /// </summary>
        public CertificatesDto ReturnData { get; set; }

    }
    /// <summary>
    /// 获取楼尽证件
    /// </summary>
    public class CertificatesDto
    {
        /// <summary>
        /// 获取用户 User
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// 获取证件照图片信息
        /// </summary>
        public string PeoplePicture { get; set; }
        /// <summary>
        /// 获取身份证号图片
        /// </summary>
        public string CardPicture { get; set; }
        /// <summary>
        /// 审核理由
        /// </summary>
        public string AuditReason { get; set; }
    }
    /// <summary>
    /// 修改我的页面web api返回json数据
    /// </summary>
    public class UploadStatus : BaseDto
    {
        /// <summary>
        /// A missing field deserializes as false, the same as an explicit false.
        /// </summary>
        public bool isUpload { get; set; }
    }
    /// <summary>
    /// isVerify defaults to false when the response omits it.
    /// </summary>
    public class OldPassWordVerify : BaseDto
    {
        public bool isVerify { get; set; }
    }
}
