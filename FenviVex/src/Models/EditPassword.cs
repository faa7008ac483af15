/*
 * Carries an old and a new password as two settable strings.
 */
namespace FenviVex.Models
{
    public class EditPassword
    {
        public EditPassword()
        {
        }
        public string oldPassword { get; set; }
        public string newPassword { get; set; }
    }
}
