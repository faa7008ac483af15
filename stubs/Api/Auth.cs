// Stand-in for the app's backend web API: sign-in, the user's own data, password/phone/SMS, upload settings.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Stubs.Api
{
    static partial class Routes
    {
        static readonly Regex PhoneRx = new Regex(@"^1\d{10}$");

        static object UserDto(Store s, JsonObject u, string token) => new
        {
            UserId = (long)(u.Int("UserId") ?? 0),
            Name = u.Str("Name") ?? "",
            AvatarUrl = s.Url(u.Str("AvatarUrl")) ?? "",
            CccnCode = u.Str("CccnCode") ?? "",
            CityName = u.Str("CityName") ?? "",
            CityId = u.Int("CityId") ?? 0,
            Title = u.Str("Title") ?? "",
            Mobile = u.Str("Mobile") ?? "",
            Token = token ?? "",
            openId = u.Str("openId") ?? "",
            openUrl = u.Str("openUrl") ?? "",
            tenantName = u.Str("tenantName") ?? "",
        };

        static JsonObject UserBy(Store s, Func<JsonObject, bool> f) => s.All("users").FirstOrDefault(f);

        static void MapAuth(RouteGroupBuilder api, Store s)
        {
            api.MapPost("/auth", async (HttpRequest r) =>
            {
                var b = await r.Body();
                var id = b?.Str("userId")?.Trim();
                var pwd = b?.Str("password");
                if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(pwd)) return Http.Text("请输入用户名和密码", 400);
                lock (s.Gate)
                {
                    var u = UserBy(s, x => string.Equals(x.Str("userId"), id, StringComparison.OrdinalIgnoreCase));
                    if (u == null || u.Str("password") != pwd) return Http.Text("用户名或密码错误", 400);
                    var token = Store.SessionToken(u);
                    return Http.Json(UserDto(s, u, token));
                }
            });

            api.MapGet("/user/message", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var n = s.All("messages").Count(m => m.Str("userId") == c.Uid() && m.Bool("isRead") != true);
                    return Http.Json(new { NumberOfNewMessages = n.ToString() });
                }
            });

            api.MapPost("/user/avatar", (HttpContext c) =>
            {
                var url = c.Request.QueryValue("url");
                lock (s.Gate) c.User()["AvatarUrl"] = url;
                return Http.Json(true);
            });

            api.MapGet("/user/GetAuthenticationStatus", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var st = c.User().Int("authStatus") ?? 0;
                    var names = new[] { "未认证", "已认证", "认证失败", "待审核" };
                    return Http.Json(new { status = st, statusName = st >= 0 && st < 4 ? names[st] : "", returnState = 0, errorMsg = "" });
                }
            });

            api.MapGet("/user/GetCertificates", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var u = c.User();
                    return Http.Json(new
                    {
                        ReturnState = 0,
                        ErrorMsg = "",
                        ReturnData = new
                        {
                            UserID = u.Int("UserId") ?? 0,
                            PeoplePicture = u.Str("peoplePicture") ?? "",
                            CardPicture = u.Str("cardPicture") ?? "",
                            AuditReason = u.Str("auditReason") ?? "",
                        }
                    });
                }
            });

            api.MapPost("/user/AddCertificates", (HttpContext c) =>
            {
                var people = c.Request.QueryValue("peoplePicture");
                var card = c.Request.QueryValue("cardPicture");
                if (string.IsNullOrEmpty(people) || string.IsNullOrEmpty(card)) return Http.Text("请上传本人照片和身份证照片", 400);
                lock (s.Gate)
                {
                    var u = c.User();
                    u["peoplePicture"] = people;
                    u["cardPicture"] = card;
                    u["authStatus"] = 3; // 待审核
                    u["auditReason"] = "";
                }
                return Http.Json(new { isUpload = true });
            });

            api.MapGet("/user/uploadSettings", () => Http.Json(new
            {
                storageConnectionString = s.BlobConnectionString,
                containerFeedback = "feedback",
                containerAvatar = "avatar",
                containerSecondHandHouse = "sisimages",
            }));

            api.MapGet("/user/sisUploadSettings", () => Http.Json(new
            {
                StorageConnectionString = s.BlobConnectionString,
                AzureImageSiteRoot = s.BlobEndpoint.Length > 0 ? s.BlobEndpoint + "/" : "",
                AzureBlobAccount = Azurite.Account,
                AzureBlobAccessKey = Azurite.Key,
                CyberenAzureBlobAccount = Azurite.Account,
                AzureBlobStorageContainerName = "sisimages",
                ThumbnailContainerName = "sisthumbnails",
            }));

            api.MapGet("/user/authUploadSettings", () => Http.Json(new
            {
                storageConnectionString = s.BlobConnectionString,
                azureImageSiteRoot = s.BlobEndpoint.Length > 0 ? s.BlobEndpoint + "/" : "",
                azureBlobAccount = Azurite.Account,
                azureBlobAccessKey = Azurite.Key,
                azureBlobStorageContainerName = "certificates",
                cyberenAzureBlobAccount = Azurite.Account,
            }));

            // ---- settings: password, phone, SMS ----
            api.MapPost("/user/password", async (HttpContext c) =>
            {
                var f = await c.Request.FormBody();
                var oldP = f.Value("oldPassword");
                var newP = f.Value("newPassword");
                lock (s.Gate)
                {
                    var u = c.User();
                    if (u.Str("password") != oldP) return Http.Text("原密码错误", 400);
                    if (string.IsNullOrEmpty(newP) || newP.Length < 6) return Http.Text("新密码至少6位", 400);
                    if (newP == oldP) return Http.Text("新密码不能与原密码相同", 400);
                    u["password"] = newP;
                }
                return Http.Json(true);
            });

            api.MapPost("/user/verifyOldPassword", async (HttpContext c) =>
            {
                var f = await c.Request.FormBody();
                lock (s.Gate)
                    return c.User().Str("password") == f.Value("oldPassword") ? Http.Json(true) : Http.Text("密码错误", 400);
            });

            api.MapGet("/user/SendphoneCode", (HttpContext c) =>
            {
                var phone = c.Request.QueryValue("sendPhone");
                if (phone == null || !PhoneRx.IsMatch(phone)) return Http.Text("手机号格式不正确", 400);
                lock (s.Gate)
                {
                    var code = s.NewCode();
                    s.SmsCodes[phone] = code;
                    Console.WriteLine($"[sms] {phone}: 验证码 {code}");   // the text message the agent would get
                    return Http.Json(code);
                }
            });

            api.MapPost("/user/phone_20171019", async (HttpContext c) =>
            {
                var f = await c.Request.FormBody();
                var phone = f.Value("phone");
                var code = f.Value("smsCode");
                var pwd = f.Value("oldPassword");
                lock (s.Gate)
                {
                    var u = c.User();
                    if (u.Str("password") != pwd) return Http.Text("密码错误", 400);
                    if (phone == null || !PhoneRx.IsMatch(phone)) return Http.Text("手机号格式不正确", 400);
                    if (!s.SmsCodes.TryGetValue(phone, out var sent) || !string.Equals(sent, code, StringComparison.OrdinalIgnoreCase))
                        return Http.Text("验证码错误", 400);
                    s.SmsCodes.Remove(phone);
                    u["Mobile"] = phone;
                }
                return Http.Json(true);
            });

            api.MapGet("/sms", (HttpRequest r) =>
            {
                var phone = r.QueryValue("mobile");
                if (phone == null || !PhoneRx.IsMatch(phone)) return Http.Text("手机号格式不正确", 400);
                lock (s.Gate)
                {
                    if (UserBy(s, x => x.Str("Mobile") == phone) == null) return Http.Text("该手机号未注册", 400);
                    var code = s.NewCode();
                    s.SmsCodes[phone] = code;
                    Console.WriteLine($"[sms] {phone}: 验证码 {code}");
                    return Http.Json(code);
                }
            });

            api.MapPost("/resetpwd", async (HttpRequest r) =>
            {
                var f = await r.FormBody();
                var phone = f.Value("mobile");
                var code = f.Value("smsCode");
                var pwd = f.Value("newPassword");
                lock (s.Gate)
                {
                    var u = phone == null ? null : UserBy(s, x => x.Str("Mobile") == phone);
                    if (u == null) return Http.Text("该手机号未注册", 400);
                    if (!s.SmsCodes.TryGetValue(phone, out var sent)) return Http.Text("请先获取验证码", 400);
                    if (!string.Equals(sent, code, StringComparison.OrdinalIgnoreCase)) return Http.Text("验证码错误", 400);
                    if (string.IsNullOrEmpty(pwd) || pwd.Length < 6) return Http.Text("新密码至少6位", 400);
                    u["password"] = pwd;
                    s.SmsCodes.Remove(phone);
                    // a reset password ends every session of that account (the token is made from it)
                }
                return Http.Json(true);
            });

            api.MapGet("/appversions/checkVersion", (HttpRequest r) =>
            {
                var platform = r.QueryInt("platform") ?? 2;
                lock (s.Gate)
                {
                    var v = s.All("appVersions").Where(x => x.Int("platform") == platform).OrderByDescending(x => x.Int("id")).FirstOrDefault();
                    if (v == null) return Http.Json(new { releaseVersion = (string)null, releaseNote = (string)null, releaseLink = (string)null, forceUpdateNeeded = false, id = 0 });
                    return Http.Json(new { releaseVersion = v.Str("releaseVersion"), releaseNote = v.Str("releaseNote"), releaseLink = v.Str("releaseLink"), forceUpdateNeeded = v.Bool("forceUpdateNeeded") ?? false, id = v.Int("id") ?? 0 });
                }
            });
        }
    }
}
