/*
 * Extends BaseDto with a single boolean flag named editphone.
 */
namespace FenviVex.Services
{
    public class PhoneState:Models.BaseDto
    {
        public bool editphone { get; set; }
    }
    
}
