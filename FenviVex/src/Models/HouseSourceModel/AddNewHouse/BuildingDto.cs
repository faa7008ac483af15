/*
 * Response holding a list of buildings, each with its room list.
 */
using System.Collections.Generic;
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    //returnData逐层数据的实体
    public class BuildingDto
        : BaseDto
    {
        public List<ReturnBuding> returnData { get; set; }
    }
}
