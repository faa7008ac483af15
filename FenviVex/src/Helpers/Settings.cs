/*
 * Persists the app's user, session and preference values in the cross-platform settings store from
 * Plugin.Settings. Each property reads its own key with a fixed default and writes with
 * AddOrUpdateValue, so values survive app restarts. The login page fills most of these values
 * after a successful login. JudgeNullForReLogin reads them back to decide whether the stored
 * session is complete and matches the running app version. Defaults vary by property: empty
 * strings for the URLs and credentials, null for profile fields, true for IsFirstInstall, false
 * for the other flags, and DateTime.Now for LastCheckTime.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using FreshMvvm;
using FenviVex.Pages.NewHouse;
using FenviVex.PageModels;
using FenviVex.Services;
using Newtonsoft.Json;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
namespace FenviVex.Helpers
{
    /// <summary>
    /// This is the Settings static class that can be used in your Core solution or in any
    /// of your client applications. All settings are laid out the same exact way with getters
    /// and setters. 
    /// </summary>
    public static class Settings
    {
        //公司名称（租户名称）
        private const string KEY_Tenant_Name = "tenantName"; 
        //是否播放声音
        private const string KEY_IS_SOUND = "IsSound";
        //当前登录的用户名
        private const string KEY_USERNAME = "UserName";
        //当前登录的手机号
        private const string KEY_MOBILE = "Mobile";

        //用户编号
        private const string KEY_USER_ID= "UserId";
        //当前渠道商代码
        private const string KEY_CCCN_CODE= "cccnCode";

        //城市编号
        private const string KEY_USER_AREA_CODE = "UserAreaCode";
        //应款房第一登录保存的当前应款房版本号编号
        private const string KEY_APP_VERSION= "AppVersion";
        //当前人岗位编号
        private const string KEY_POSTID = "PostId";
        //是否震动
        private const string KEY_IS_SHOCK = "IsShock";
        //当前登录用户的口令编号
        private const string KEY_TOKEN = "Token";
        //应用标志编号     如果等于1是应款房，其他值不做判断
        private const string KEY_APP_NUMBER = "appNumber";
        //对方头像路径
        private const string KEY_USERHEAD = "UserHead";
        //保存搜索条件超时时间
        private const string KEY_SeaveSearchDatas = "SeaveSearchDatas";
        //保存检查更新时间
        private const string KEY_CHECKTIME = "CheckTime";
        //判断是否登录
        private const string KEY_SIGHIN = "SighIn";
        //当前用户所在城市名字
        private const string KEY_USERCITY = "UserCity";
        //用户职称（女士 先生）
        private const string KEY_USERTITLE = "UserTitle";        
        //判断是不是应款房第一次登录应款房
        private const string KEY_FirstInstall = "FirstInstall";


        /// <summary>
        /// Keys for the credentials kept only while the remember box on the login page is checked.
        /// </summary>
        private const string KEY_REMRMBER_PWD = "RememberPWD";
        private const string KEY_REMRMBER_UID = "RememberUID";

        /// <summary>
        /// Keys for the credentials of the latest login attempt, which are stored whatever the
        /// remember box says.
        /// </summary>
        private const string KEY_INSERT_PWD = "insertPWD";
        private const string KEY_INSERT_UID = "insertUID";

        //学习网 URL
        private const string KEY_KUSCHOOL_URL = "KuSchoolUrl";
        //服务器接口地址（为空时用代码里写的地址）
        private const string KEY_API_URL = "ApiUrl";
        //网络检测时 ping 的地址
        private const string KEY_PING_HOST = "PingHost";



        /// <summary>
        /// Each access returns the plugin's current store, and every property below reads and
        /// writes through it under the key constants above.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static string KuSchoolUrl
        {
            // Reads as an empty string, not null, when nothing has been stored; login stores the
            // server's openUrl value here.
            get { return AppSettings.GetValueOrDefault(KEY_KUSCHOOL_URL, ""); }
            set { AppSettings.AddOrUpdateValue(KEY_KUSCHOOL_URL, value); }
        }

        public static string ApiUrl
        {
            // Empty by default, which WebApiHelper.Api treats as no override; storing any
            // non-empty string redirects every address built through that helper.
            get { return AppSettings.GetValueOrDefault(KEY_API_URL, ""); }
            set { AppSettings.AddOrUpdateValue(KEY_API_URL, value); }
        }

        public static string PingHost
        {
            // When no host has been stored, the getter falls back to the fixed address literal
            // given here.
            get { return AppSettings.GetValueOrDefault(KEY_PING_HOST, "119.75.217.109"); }
            set { AppSettings.AddOrUpdateValue(KEY_PING_HOST, value); }
        }


        public static string RememberUID
        {
            // The login page writes this when the remember box is checked and empties it when the
            // box is not; the login page model's constructor prefills the account field from a
            // non-empty value.
            get { return AppSettings.GetValueOrDefault(KEY_REMRMBER_UID, ""); }
            set { AppSettings.AddOrUpdateValue(KEY_REMRMBER_UID, value); }
        }
        public static string RememberPWD
        {
            // Paired with RememberUID; the login page model's constructor copies a non-empty value
            // into the password field.
            get { return AppSettings.GetValueOrDefault(KEY_REMRMBER_PWD, ""); }
            set { AppSettings.AddOrUpdateValue(KEY_REMRMBER_PWD, value); }
        }

        public static string InsertUID
        {
            // Unlike RememberUID, this is overwritten on every login attempt that passes the
            // empty-field checks.
            get { return AppSettings.GetValueOrDefault(KEY_INSERT_UID, ""); }
            set { AppSettings.AddOrUpdateValue(KEY_INSERT_UID, value); }
        }
        public static string InsertPWD
        {
            // Set together with InsertUID from the password entered at the latest login attempt.
            get { return AppSettings.GetValueOrDefault(KEY_INSERT_PWD, ""); }
            set { AppSettings.AddOrUpdateValue(KEY_INSERT_PWD, value); }
        }

        public static string TenantName
        {
            // Null until a successful login stores the server's tenant name; JudgeNullForReLogin
            // requires it to be non-null.
            get { return AppSettings.GetValueOrDefault(KEY_Tenant_Name, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_Tenant_Name, value); }
        }


        public static string City
        {
            get { return AppSettings.GetValueOrDefault(KEY_USERCITY, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_USERCITY, value); }
        }
        public static string UserTitle
        {
            get { return AppSettings.GetValueOrDefault(KEY_USERTITLE, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_USERTITLE, value); }
        }


        public static bool IsFirstInstall
        {
            // Reads true until something stores false, so a fresh install starts out as a first
            // install.
            get { return AppSettings.GetValueOrDefault(KEY_FirstInstall, true); }
            set { AppSettings.AddOrUpdateValue(KEY_FirstInstall, value); }
        }
        public static bool IsSighIn
        {
            // The login page sets this to true once the server has returned a non-blank token.
            get { return AppSettings.GetValueOrDefault(KEY_SIGHIN, false); }
            set { AppSettings.AddOrUpdateValue(KEY_SIGHIN, value); }
        }

        public static System.DateTime LastCheckTime
        {
            // With nothing stored, the default is DateTime.Now evaluated at each read, so an unset
            // value always reads as the current moment.
            get { return AppSettings.GetValueOrDefault(KEY_CHECKTIME, System.DateTime.Now); }
            set { AppSettings.AddOrUpdateValue(KEY_CHECKTIME, value); }
        }

        /// <summary>
        /// 用户编号
        /// </summary>
        public static long UserId
        {
            // Zero when unset; JudgeNullForReLogin counts only a value above zero as a stored
            // user.
            get { return AppSettings.GetValueOrDefault(KEY_USER_ID, (long)0); }
            set { AppSettings.AddOrUpdateValue(KEY_USER_ID, value); }
        }
        /// <summary>
        /// 渠道商编号
        /// </summary>
        public static string CccnCode
        {
            get { return AppSettings.GetValueOrDefault(KEY_CCCN_CODE, (string)null); }
            set
            {
                AppSettings.AddOrUpdateValue(KEY_CCCN_CODE, value);
            }
        }


        public static string KKAppVersion
        {
            // Holds the platform version recorded at the last successful login.
            // JudgeNullForReLogin compares it with the running version, so after an app update
            // that method returns true.
            get { return AppSettings.GetValueOrDefault(KEY_APP_VERSION, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_APP_VERSION, value); }
        }


        /// <summary>
        /// 区域编号
        /// </summary>
        public static string UserCityId
        {
            get { return AppSettings.GetValueOrDefault(KEY_USER_AREA_CODE, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_USER_AREA_CODE, value); }
        }
        /// <summary>
        /// 是否播放声音
        /// </summary>
        public static bool IsSound
        {
            get { return AppSettings.GetValueOrDefault(KEY_IS_SOUND, false); }
            set { AppSettings.AddOrUpdateValue(KEY_IS_SOUND, value); }
        }
        /// <summary>
        /// 接口口令编号
        /// </summary>
        public static string Token
        {
            get { return AppSettings.GetValueOrDefault(KEY_TOKEN, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_TOKEN, value); }
        }


        /// <summary>
        /// 应用标志编号  应款房应用
        /// </summary>
        public static string AppNumber
        {
            // Login stores "1" here, and JudgeNullForReLogin accepts only that exact string.
            get { return AppSettings.GetValueOrDefault(KEY_APP_NUMBER, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_APP_NUMBER, value); }
        }
        /// <summary>
        /// 是否震动
        /// </summary>
        public static bool IsShock
        {
            get { return AppSettings.GetValueOrDefault(KEY_IS_SHOCK, false); }
            set { AppSettings.AddOrUpdateValue(KEY_IS_SHOCK, value); }
        }

        public static string Head
        {
            get { return AppSettings.GetValueOrDefault(KEY_USERHEAD, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_USERHEAD, value); }
        }

        public static string Name
        {
            get { return AppSettings.GetValueOrDefault(KEY_USERNAME, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_USERNAME, value); }
        }

        public static string Mobile
        {
            get { return AppSettings.GetValueOrDefault(KEY_MOBILE, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_MOBILE, value); }
        }

        /// <summary>
        /// 获取岗位
        /// </summary>
        public static string PostId
        {
            get { return AppSettings.GetValueOrDefault(KEY_POSTID, (string)null); }
            set { AppSettings.AddOrUpdateValue(KEY_POSTID, value); }
        }



        /// <summary>
        /// Returns false only when every listed value is non-null, UserId is above zero, the stored
        /// version equals IPlatformService.GetVersion() and AppNumber is "1"; any missing value or
        /// mismatch returns true. For example, a stored version "1.0" with the app now reporting
        /// "1.1" returns true even when all other values are set. The platform service is resolved
        /// from the FreshMvvm container on each call.
        /// </summary>
        public static bool JudgeNullForReLogin()
        {
            var _platformService = FreshIOC.Container.Resolve<IPlatformService>();
            string version = _platformService.GetVersion();
            if (Settings.City != null &&
                Settings.UserId > 0 &&
                Settings.CccnCode != null &&
                Settings.Head != null &&
                Settings.KuSchoolUrl != null &&
                Settings.Mobile != null &&
                Settings.Name != null &&
                Settings.RememberUID != null &&
                Settings.RememberPWD != null &&
                Settings.TenantName != null &&
                Settings.Token != null &&
                Settings.UserCityId != null &&
                Settings.UserTitle != null &&
                Settings.KKAppVersion != null &&
                Settings.KKAppVersion == version && Settings.AppNumber != null && Settings.AppNumber == "1")
            {
                return false;
            }
            else
            {
                return true;
            }

        }





        public static ObservableCollection<SearchItemsModel> SeaveSearchDatas
        {
            get
            {
                // Null when nothing has been stored under the search-data key.
                return AppSettings.GetValueOrDefault(KEY_SeaveSearchDatas, (ObservableCollection<SearchItemsModel>)null);
            }
            set { AppSettings.AddOrUpdateValue(KEY_SeaveSearchDatas, value); }
        }




    }




}
