/*
 * Extends BaseDto with a single boolean flag named editpassword.
 */
namespace FenviVex.Services
{
    public class PasswordState:Models.BaseDto
    {
        public bool editpassword { get; set; }
    }
}
