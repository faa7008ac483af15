/*
 * Extends BaseDto with a single IsSuccess flag.
 */
namespace FenviVex.Services
{
    public class ResetPwd:Models.BaseDto
    {
        public bool IsSuccess { get; set; }
    }
}
