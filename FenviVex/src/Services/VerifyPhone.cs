/*
 * Extends BaseDto with a verification code string and a success flag.
 */
namespace FenviVex.Services
{
    public class VerifyPhone:Models.BaseDto
    {
        public string VerifyCode { get; set; }
        public bool IsSuccess { get; set; }
    }
}
