/*
 * Carries a real-name status as code and name, plus a return state and error message.
 */
namespace FenviVex.Models.User
{
    public class RealNameStatuOutPut
    {
        public int status { get; set; }
        public string statusName { get; set; }
        public int returnState { get; set; }
        public string errorMsg { get; set; }
    }
}
