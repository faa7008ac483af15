using System;
using System.Collections.Generic;
using FenviVex.Models;

namespace FenviVex.Services
{
    /// <summary>
    /// 流转意向列表
    /// </summary>
    public class HouseApplyRecordItem
    {
        /// <summary>
        /// These two members are UI state, not wire data; if this item is deserialized from JSON
        /// they stay unset.
        /// </summary>
        public Xamarin.Forms.Command ItemCommand { get; set; }
        /// <summary>
        /// Despite the name this holds a Color, not a bool.
        /// </summary>
        public Xamarin.Forms.Color isRed { get; set; }
        /// <summary>
        /// 楼盘申请ID
        /// </summary>
        public int? ID { get; set; }

        /// <summary>
        /// 楼盘ID
        /// </summary>
        public int? SourceID { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string SourceNum { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        public string ApproveDepartmentName { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? CreateDateTime { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public string CreateDateTimeStr { get; set; }

        /// <summary>
        /// 意向录入时间
        /// </summary>
        public DateTime? ExpectedApprovedDateTime { get; set; }

        /// <summary>
        /// 楼盘名称PhoneNumber
        /// </summary>
        public string MissionDescription
        {
            get;
            set;
        }

        /// <summary>
        /// 申请状态
        /// </summary>
        public string CompletedStr { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string CompletedMemo { get; set; }
    }

    /// <summary>
    /// Wrapper whose Items holds the list; an absent or null Items in the response leaves it null,
    /// not empty.
    /// </summary>
    public class HouseApplyRecordModel
    {
        /// <summary>
        /// 获取流转意向返回的基础实体
        /// </summary>
        public List<HouseApplyRecordItem> Items { get; set; }
    }





    /// <summary>
    /// The service response envelope; ReturnState and ErrorMsg describe the business result apart
    /// from the HTTP code in BaseOutput.
    /// </summary>
    public class OutPutDto
    {
        public int? ReturnState { get; set; }

        public List<GetMissionosDto> ReturnData { get; set; }

        public string ErrorMsg { get; set; }
    }




    /// <summary>
    /// All value fields are nullable so that missing JSON fields stay null rather than becoming 0
    /// or a minimum date.
    /// </summary>
    public class GetMissionosDto
    {
        
        /// <summary>
        /// 流转意向ID
        /// </summary>
        public int? ID { get; set; }

        /// <summary>
        /// 楼盘ID
        /// </summary>
        public int? SourceID { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string SourceNum { get; set; }

        /// <summary>
        /// 任务类型
        /// </summary>
        public int? Type { get; set; }

        /// <summary>
        /// 提交人ID
        /// </summary>
        public int? EmployeeID { get; set; }

        /// <summary>
        /// 提交人姓名
        /// </summary>
        public string EmployeeName { get; set; }

        /// <summary>
        /// 提交人部门ID
        /// </summary>
        public int? EmployeeDepartmentID { get; set; }

        /// <summary>
        /// 提交人部门名称
        /// </summary>
        public string EmployeeDepartmentName { get; set; }

        /// <summary>
        /// 指定审批人ID
        /// </summary>
        public int? ApproveEmployeeID { get; set; }

        /// <summary>
        /// 指定审批人姓名
        /// </summary>
        public string ApproveEmployeeName { get; set; }

        /// <summary>
        /// 指定审批部门ID
        /// </summary>
        public int? ApproveDepartmentID { get; set; }

        /// <summary>
        /// 指定审批部门名称
        /// </summary>
        public string ApproveDepartmentName { get; set; }

        /// <summary>
        /// 任务下达时间
        /// </summary>
        public DateTime? CreateDateTime { get; set; }

        /// <summary>
        /// 任务约定完成时间
        /// </summary>
        public DateTime? ExpectedApprovedDateTime { get; set; }

        /// <summary>
        /// 任务描述
        /// </summary>
        public string MissionDescription { get; set; }

        /// <summary>
        /// 任务完成时间
        /// </summary>
        public DateTime? CompletedDateTime { get; set; }

        /// <summary>
        /// 是否已经完成
        /// </summary>
        public int? Completed { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string CompletedMemo { get; set; }
    }

    /// <summary>
    /// Request body for adding a transfer intent, sent through the POST method as JSON.
    /// </summary>
    public class AddMissionDto
    {
        /// <summary>
        /// 楼盘ID
        /// </summary>
        public int? SourceID { get; set; }

        /// <summary>
        /// 预计带看时间
        /// </summary>
        public DateTime? ExpectedApprovedDateTime { get; set; }

        /// <summary>
        /// 备注信息
        /// </summary>
        public string MissionDescription { get; set; }
    }

    /// <summary>
    /// ReturnData is typed object, so any JSON shape is accepted and it must be cast or reparsed
    /// before use.
    /// </summary>
    public class AddHouseApplyOutPutDto
    {
        public int? ReturnState { get; set; }

        public object ReturnData { get; set; }

        public string ErrorMsg { get; set; }
    }
}
