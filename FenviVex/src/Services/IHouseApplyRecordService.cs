using System.Threading.Tasks;

namespace FenviVex.Services
{
    /// <summary>
    /// 房源状态申请记录
    /// </summary>
    public interface IHouseApplyRecordService
    {
        /// <summary>
        /// 提交房源状态申请
        /// </summary>
        Task<AddHouseApplyOutPutDto> PostHouseApply(AddMissionDto request);

        /// <summary>
        /// 获取房源状态申请记录
        /// </summary>
        Task<OutPutDto> GetRealtyStatusApplys();
    }
}
