using System.Threading.Tasks;
using FenviVex;

namespace FenviVex.Services
{
    public interface ISettingServic
    {        Task<PasswordState> SaveEditPassword(string oldPassword, string newPassword);

        /// <summary>
        /// Changing the phone needs the new number, its SMS code and the old password together.
        /// </summary>
        Task<PhoneState> SaveEditPhone(string phone, string Code, string old_password);

        /// <summary>
        /// Both calls take only a phone number and return the same VerifyPhone result type.
        /// </summary>
        Task<VerifyPhone> PhoneSms(string phone);
        Task<VerifyPhone> NewVerifyPhone(string phone);

        Task<OldPassWordVerify> PassWordVerify(string password);

        /// <summary>
        /// Unlike SaveEditPassword, no old password is passed here; the phone and the SMS code sent
        /// to it identify the account.
        /// </summary>
        Task<ResetPwd> ForgetPwd(string phone, string code, string newPassword);

    }
}
