// Password, phone number, app settings, about/update, promoted
// content, avatar, real-name authentication. Tests that change an account use agent03 (333333), the
// seed's account for that, so agent01 stays as the other tests expect it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FenviVex.Control;
using FenviVex.PageModels.Me;
using FenviVex.Pages;
using FenviVex.Pages.Authentication;
using FenviVex.Pages.Me;
using FenviVex.Services;
using Stubs.Host;
using Xamarin.Forms;
using Xunit;

namespace FenviVex.Tests
{
    /// <summary>What the 我的 tests share: signing in as a given agent and the 我的 tab.</summary>
    public abstract class MeTest : AppTest
    {
        protected MeTest(ApiFixture api) : base(api) { }

        /// <summary>First launch, past the guide, signed in as user: the home tab shows.</summary>
        /// <summary>Signs in on a sign-in page that remembers the last agent (its fields filled).</summary>
        protected void SignInAgain(string user, string password)
        {
            // App.Number looks up the screen number of the element that matches the given text;
            // the password field is told apart by its [password] marker. Both fields are
            // overwritten even though the page fills them in.
            Run("type " + App.Number("entry ") + " " + user);
            Run("type " + App.Number("entry [password]") + " " + password);
            // The quotes match the label exactly, because the text screen prints labels in quotes;
            // without them, a longer label that contains 登录, such as 返回登录, could match too.
            Tap("\"登录\"");
        }

        protected void ToMe()
        {
            // Switches to the 我的 tab by its place on the tab bar. The type check fails at once if
            // the tab order no longer puts MePage there.
            Run("tab 3");
            Assert.IsType<MePage>(App.Top);
        }

        /// <summary>Taps the list item whose row shows text (a row of a list reacting to item taps).</summary>
        protected void TapItem(string text)
        {
            // TapItem works on the text screen rather than on the element tree: it finds the first
            // line that contains the text, then walks back to the nearest row header and taps that
            // header's number.
            var lines = App.Text.Split('\n').ToList();
            int at = lines.FindIndex(l => l.Contains(text));
            // Walks from the matched line upward to the first line shaped like "12 item 0". For
            // example, with lines "12 item 0" and "13 label \"系统公告\"", at is 1, so indexes 1 and
            // then 0 are checked and "12" is tapped. If the text is absent, at is -1, the range is
            // empty and item falls back to -1.
            int item = Enumerable.Range(0, at + 1).Reverse().FirstOrDefault(i => System.Text.RegularExpressions.Regex.IsMatch(lines[i].TrimEnd(), @"^\s*\d+ item \d+$"), -1);
            Assert.True(item >= 0, "no list item showing \"" + text + "\":\n" + App.Text);
            // The first token of a header line is the element's screen number, which is what the
            // tap command takes.
            Run("tap " + lines[item].Trim().Split(' ')[0]);
        }

        /// <summary>Every element under element (the page's tree as the text screen walks it).</summary>
        protected static IEnumerable<Element> Tree(Element element)
        {
            // The walk is pre-order and depth-first over LogicalChildren, and it is lazy. The cast
            // is needed because LogicalChildren is reached through IElementController.
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var e in Tree(child))
                    yield return e;
        }
    }

    public class MeChangePasswordTests : MeTest
    {
        public MeChangePasswordTests(ApiFixture api) : base(api) { }

        void ChangePassword(string oldPassword, string newPassword)
        {
            // Reaches the form from the 我的 tab through 个人设置, so the caller must already be signed
            // in. This helper only submits; each test checks the outcome itself.
            ToMe();
            Tap("个人设置");
            Tap("修改密码");
            Assert.IsType<EditPwdPage>(App.Top);
            // Type finds each field by its placeholder text.
            Type("请输入旧密码", oldPassword);
            Type("请输入新密码", newPassword);
            Tap("确认修改");
        }

        [Fact]
        public void New_password_signs_out_and_is_the_one_that_signs_in()
        {
            StartSignedIn("agent03", "333333");
            ChangePassword("333333", "abc12345");
            // On success the form is replaced by a 返回登录 prompt, which is why the old-password
            // placeholder is no longer on screen.
            Assert.Contains("label \"返回登录\"", App.Text);
            Assert.DoesNotContain("请输入旧密码", App.Text);

            Tap("返回登录");
            Assert.IsType<LoginPage>(App.Top);
            // The old password now fails with the server's alert. That alert must be answered
            // before the second attempt can type.
            SignInAgain("agent03", "333333");
            Assert.Contains("dialog: [alert] 用户名或密码错误 (确定)", App.Text);
            Run("answer 确定");
            SignInAgain("agent03", "abc12345");
            Assert.IsType<HomePage>(App.Top);

            // back to the seeded password, for the other tests that sign in as agent03
            ChangePassword("abc12345", "333333");
            // If any check above throws, the restore never runs: agent03 keeps abc12345, and the
            // other tests that sign in with 333333 fail.
            Assert.Contains("label \"返回登录\"", App.Text);
        }

        [Fact]
        public void New_password_with_other_characters_is_refused_before_asking_the_server()
        {
            StartSignedIn("agent03", "333333");
            // abc#1234 has 8 characters, inside the 6-10 range, so only the character rule can
            // trip. The page stays open and nothing is sent.
            ChangePassword("333333", "abc#1234");
            Assert.Contains("dialog: [alert] 密码由6-10位数字/英文组成 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<EditPwdPage>(App.Top);
        }

        [Fact]
        public void Wrong_old_password_shows_the_servers_message_and_stays()
        {
            StartSignedIn("agent01", "123456");
            // agent01's seeded password is 123456, so 111111 is wrong but still passes the local
            // six-digit check. That leaves the refusal to the server, whose message is shown.
            ChangePassword("111111", "abc12345");
            Assert.Contains("dialog: [alert] 原密码错误 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<EditPwdPage>(App.Top);
            Assert.Contains("label \"确认修改\"", App.Text);
            Assert.DoesNotContain("返回登录", App.Text);
        }
    }

    public class MeChangePhoneTests : MeTest
    {
        public MeChangePhoneTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// The password step comes first; 下一步 then leads on to entering the new number.
        /// </summary>
        void ToEditPhone(string password)
        {
            ToMe();
            Tap("个人设置");
            Tap("修改手机号");
            Assert.IsType<EditPhonePage>(App.Top);
            Type("请输入登录密码", password);
            Tap("下一步");
        }

        [Fact]
        public void New_number_is_confirmed_by_sms_code_and_shows_on_me()
        {
            StartSignedIn("agent03", "333333");
            ToEditPhone("333333");
            // The number is checked again on the 我的 page at the end, to show that the change was
            // stored.
            Type("请输入手机号", "13900000003");
            Tap("获取验证码");
            Assert.Contains("dialog: [alert] 发送成功 (确定)", App.Text);
            Run("answer 确定");
            // the code the SMS carries: the server answers with it and the app keeps it
            var code = HeadlessForms.Loop.Invoke(() => ((EditPhonePageModel)App.Top.BindingContext).NewVerificationCode.VerifyCode);
            Type("请输入短信验证码", code);
            Tap("下一步");
            Assert.Contains("label \"返回个人资料\"", App.Text);

            Tap("返回个人资料");
            Assert.IsType<MePage>(App.Top);
            Assert.Contains("label \"13900000003\"", App.Text);
        }

        [Fact]
        public void Wrong_code_is_refused_by_the_server()
        {
            StartSignedIn("agent01", "123456");
            ToEditPhone("123456");
            // Shows that the password step was passed before a number is entered.
            Assert.Contains("请输入手机号", App.Text);
            Type("请输入手机号", "13900000001");
            Tap("获取验证码");
            // Dismisses the send confirmation; the code the server sent is never read here.
            Run("answer 确定");
            // The test counts on 000000 not being the code the server sent, so the server refuses
            // it.
            Type("请输入短信验证码", "000000");
            Tap("下一步");
            Assert.Contains("dialog: [alert] 验证码错误 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<EditPhonePage>(App.Top);
            // No change was made, so the completion prompt must not appear.
            Assert.DoesNotContain("返回个人资料", App.Text);
        }
    }

    public class MeForgetPasswordTests : MeTest
    {
        public MeForgetPasswordTests(ApiFixture api) : base(api) { }

        // the sign-in page hides 忘记密码?, so the reset is called as its page calls it
        [Fact]
        public async Task Reset_needs_the_code_the_sms_carried()
        {
            StartToSignIn();
            var servic = new SettingServic();
            // PhoneSms asks the server to send a code, and the code comes back in VerifyCode.
            var sms = await servic.PhoneSms("13800000003");
            // The wrong code is tried first. It fails with the server's message and leaves the
            // password unchanged.
            var reset = await servic.ForgetPwd("13800000003", "000000", "abc12345");
            Assert.False(reset.IsSuccess);
            Assert.Equal("验证码错误", reset.ErrorMessage);
            // The double quotes are stripped from VerifyCode before use. Resetting to 333333
            // leaves agent03 with its seeded password, so the other tests can still sign in.
            Assert.True((await servic.ForgetPwd("13800000003", sms.VerifyCode.Replace("\"", ""), "333333")).IsSuccess);
        }
    }

    public class MeAppSettingsTests : MeTest
    {
        public MeAppSettingsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Settings_page_offers_password_phone_and_log_out_and_keeps_the_alert_choices()
        {
            StartSignedIn("agent01", "123456");
            // Both choices are read before the page opens, so the checks after going back show
            // that the visit changed neither stored value.
            bool sound = Helpers.Settings.IsSound, shock = Helpers.Settings.IsShock;
            ToMe();
            Tap("个人设置");
            Assert.IsType<SettingPage>(App.Top);
            foreach (var row in new[] { "修改密码", "修改手机号", "退出当前账号" })
                Assert.Contains("label \"" + row + "\"", App.Text);
            // sound, vibration and cache rows are built hidden; the notification row is iOS only
            foreach (var row in new[] { "声音提醒", "震动提醒", "清除缓存", "后台消息通知" })
                Assert.DoesNotContain(row, App.Text);

            // Going back returns to the 我的 tab, where the stored choices are compared.
            Run("back");
            Assert.IsType<MePage>(App.Top);
            Assert.Equal(sound, Helpers.Settings.IsSound);
            Assert.Equal(shock, Helpers.Settings.IsShock);
        }
    }

    public class MeAboutTests : MeTest
    {
        public MeAboutTests(ApiFixture api) : base(api) { }

        [Fact]
        public void About_shows_the_version_and_opens_the_newer_release()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            Tap("关于我们");
            Assert.IsType<AboutMePage>(App.Top);
            // The installed version shown on the page; the check after it shows the page knows a
            // newer release exists.
            Assert.Contains("label \"版本号： V1.0.0\"", App.Text);
            Assert.DoesNotContain("当前版本为最新版本", App.Text);   // the server has 1.0.1

            Tap("更新版本");
            // Opening a link shows up in App.Lines, the host's log of side effects, not in the
            // rendered App.Text.
            Assert.Contains("[open] http://download.example/fenvivex-1.0.1.apk", App.Lines);
        }
    }

    public class MePromotedContentTests : MeTest
    {
        public MePromotedContentTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Me_ad_opens_its_external_link()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            // The ad has no text of its own, so it is tapped by its image source path.
            Tap("/img/ad/ad01.png");
            Assert.Contains("[open] http://promo.example/ad01", App.Lines);
            // The link opens outside the app, and the 我的 page stays on top.
            Assert.IsType<MePage>(App.Top);
        }

        [Fact]
        public void Banner_with_an_internal_link_opens_its_new_house()
        {
            StartSignedIn("agent01", "123456");
            // Moves the home carousel to its item 1 before the tap is played out by hand below.
            Run("item " + App.Number("carousel") + " 1");
            // The Host does not pass taps on to LongPressMaskingView (the Android renderer's part):
            // do what the renderer does on a tap, on a banner view made from the carousel's template.
            var home = (HomePage)App.Top;
            HeadlessForms.Loop.Invoke(() =>
            {
                // Single fails if the home page holds no carousel or more than one.
                var carousel = Tree(home).OfType<CarouselView.FormsPlugin.Abstractions.CarouselViewControl>().Single();
                var banner = (LongPressMaskingView)carousel.ItemTemplate.CreateContent();
                // HandTapUped is the handler the renderer calls when a tap ends; the sender and
                // empty args here match what the renderer does on a tap.
                banner.HandTapUped(banner, EventArgs.Empty);
            });
            // Renders the screen again, so the navigation started inside the invoked tap is
            // visible to the checks.
            Run("show");
            Assert.IsType<FenviVex.Pages.NewHouse.NewHouseDetailPage>(App.Top);
            Assert.Contains("滨江壹号", App.Text);
        }
    }

    public class MeAvatarTests : MeTest
    {
        public MeAvatarTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Picked_photo_becomes_the_avatar_kept_by_the_server()
        {
            StartSignedIn("agent03", "333333");
            ToMe();
            Run("photo " + MeTestFiles.Png());
            Tap("/img/avatar/agent03.png");
            // Chooses the album from the action sheet that tapping the avatar opens.
            Run("answer 相册");
            Assert.Contains("dialog: [alert] 成功上传头像 (确定)", App.Text);
            Run("answer 确定");
            // The avatar now points under the Azure storage emulator's default account, where the
            // upload went, in place of the seeded image.
            Assert.Contains("/devstoreaccount1/avatar/", App.Text);
            Assert.DoesNotContain("/img/avatar/agent03.png", App.Text);

            // signing in again reads the avatar from the server
            Tap("个人设置");
            // Signing out returns to the sign-in page, which remembers the agent, so SignInAgain
            // can fill it in.
            Tap("退出当前账号");
            SignInAgain("agent03", "333333");
            ToMe();
            Assert.Contains("/devstoreaccount1/avatar/", App.Text);
        }
    }

    public class MeRealNameAuthenticationTests : MeTest
    {
        public MeRealNameAuthenticationTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Failed_agent_sends_both_photos_and_then_waits_for_review()
        {
            StartSignedIn("agent03", "333333");
            ToMe();
            // agent03 is seeded with a failed authentication, so the status link reads 认证失败> and
            // the page shows the stored reason.
            Tap("认证失败>");
            Assert.IsType<AuthenticationPage>(App.Top);
            Assert.Contains("认证失败原因:身份证照片模糊", App.Text);

            // Submitting with no photo is refused on the page with a toast, before the server is
            // called.
            Tap("提交认证申请");
            Assert.Contains("[toast] 请上传手持证件照片", App.Lines);

            Run("photo " + MeTestFiles.Png());
            // Each photo-and-tap pair fills one slot. The camera.png number is looked up again
            // each time, so the second tap reaches the slot still left empty.
            Run("tap " + App.Number("camera.png"));
            Run("photo " + MeTestFiles.Png());
            Run("tap " + App.Number("camera.png"));
            // With both photos in place, no camera.png placeholder is left.
            Assert.DoesNotContain("camera.png", App.Text);
            Tap("提交认证申请");
            Assert.IsType<UploadedSuccessfullyPage>(App.Top);
            Assert.Contains("信息提交成功，等待审核", App.Text);

            Tap("返回“我的”页面");
            Assert.IsType<MePage>(App.Top);
            // After the submission the status link reads 待审核> instead of 认证失败>.
            Tap("待审核>");
            Assert.IsType<UnderReviewPage>(App.Top);
            // The review page shows the stored paths of both uploaded pictures.
            Assert.Contains("/certificates/fenvivex/FV1031PPL", App.Text);
            Assert.Contains("/certificates/fenvivex/FV1031Card", App.Text);
        }
    }

    static class MeTestFiles
    {
        /// <summary>A small PNG in the temp folder (what the camera or gallery stand-in returns).</summary>
        public static string Png()
        {
            // A fixed name in the temp folder, so every test and run shares the same file.
            var path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fenvivex-me-photo.png");
            // The bytes are written only when the file is missing; later calls reuse it.
            if (!System.IO.File.Exists(path))
                System.IO.File.WriteAllBytes(path, Convert.FromBase64String(
                    "iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFklEQVR42mP4v5STJMQwqmFUw/DVAAAHnq0Qr9MyTQAAAABJRU5ErkJggg=="));
            return path;
        }
    }
}
