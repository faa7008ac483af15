/*
 * Result of an add call: an integer state, a string payload and an error message.
 */
namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class AddResultDto
         : BaseDto
    {
        public int ReturnState { get; set; }
        public string ReturnData { get; set; }
        public string ErrorMsg { get; set; }
    }
}
