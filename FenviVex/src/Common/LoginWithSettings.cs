/*
 * Logs in with the stored account and password through the login service and, on a successful
 * reply carrying a token, copies identity, city and profile fields into Settings. The method is
 * async void, so callers cannot await it or observe its outcome, and any exception is caught and
 * dropped.
 */
using FenviVex.Helpers;
using FenviVex.Services;
using System;

namespace FenviVex.Common
{
    /// <summary>
    /// 应用中使用帐号登录。当要登录的时候（比如清除的打开，或添加租客需要登录等）都需要使用记住的帐密登录调用接口获取token，一次登录token将长期使用。
    /// </summary>
    public class LoginWithSettings
    {
        ILoginService _loginService;
        public LoginWithSettings(ILoginService loginService)
        {
            _loginService = loginService;
        }

        public async void InitOrUpdataSettingDatas()
        {
            try
            {
                var tempDto = await _loginService.GetToken(Settings.InsertUID, Settings.InsertPWD);
                var dto = tempDto;
                // Both the success flag and a non-blank token are required; otherwise every
                // Settings value, including IsSighIn, keeps what it held before.
                if (dto.IsOK && !string.IsNullOrWhiteSpace(dto.Token))
                {
                    Settings.IsSighIn = true;
                    Settings.TenantName = dto.tenantName;
                    Settings.CccnCode = dto.CccnCode;
                    Settings.UserId = dto.UserId;
                    // CityId is stored as its string form, because Settings keeps it as text.
                    Settings.UserCityId = dto.CityId.ToString();
                    Settings.Name = dto.Name;
                    Settings.Mobile = dto.Mobile;
                    Settings.Token = dto.Token;
                    Settings.KuSchoolUrl = dto.openUrl;
                    Settings.City = dto.CityName;
                    Settings.UserTitle = dto.Title;
                    Settings.Head = dto.AvatarUrl;
                }
            }
            catch (Exception)
            {

            }
        }
    }

}
