// The first-launch guide, signing in, starting again signed in (and forced out by a
// stale token), logging out.
using System.Linq;
using FenviVex.Helpers;
using FenviVex.Pages;
using FenviVex.Pages.Me;
using Xamarin.Forms;
using Xunit;

namespace FenviVex.Tests
{
    /// <summary>
    /// AppTest gives each test a new temporary data folder, so the first Start in a test is a true
    /// first launch with nothing saved.
    /// </summary>
    public class FirstLaunchTests : AppTest
    {
        public FirstLaunchTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Guide_shows_once_and_its_last_slide_leads_to_sign_in()
        {
            Start();
            Assert.IsType<GuidPage>(App.Top);
            Assert.Contains("carousel (4 items, at 0)", App.Text);
            Assert.DoesNotContain("tap-area", App.Text);          // the way on shows on the last slide only

            // Moves the four-slide carousel to index 3, its last slide, which is the only one
            // showing the tap area.
            Run("item " + App.Number("carousel") + " 3");
            Tap("tap-area");
            Assert.IsType<LoginPage>(App.Top);
            // A one-entry stack on the root NavigationPage means sign-in replaced the guide
            // instead of being pushed on top of it.
            var stack = ((NavigationPage)App.Shown[0]).Navigation.NavigationStack;
            Assert.Single(stack);                                  // the guide left the stack

            // Starting again on the same data folder must skip the guide, which checks that
            // finishing it was stored.
            Start();
            Assert.IsType<LoginPage>(App.Top);
        }
    }

    public class SignInTests : AppTest
    {
        public SignInTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Agent_signs_in_to_the_home_tab()
        {
            StartToSignIn();
            SignIn("agent01", "123456");

            Assert.IsType<MainPage>(App.Shown[1]);
            Assert.IsType<HomePage>(App.Top);
            Assert.Contains("tabs: *0 工作台 | 1 房源 | 2 客源 | 3 我的", App.Text);
            Assert.Contains("/img/banner/", App.Text);
            foreach (var tile in new[] { "我的微店", "新房报备", "房贷计算", "房源申请", "酷学堂", "行业资讯", "业务数据", "数据排行" })
                Assert.Contains("label \"" + tile + "\"", App.Text);
            // The flag is read from the app's Settings rather than the screen, proving the sign-in
            // was saved.
            Assert.True(Settings.IsSighIn);
            Assert.Contains("[analytics] login agent01", App.Lines);
        }

        [Fact]
        public void Wrong_password_shows_the_servers_message_and_stays()
        {
            StartToSignIn();
            SignIn("agent01", "654321");

            Assert.Contains("dialog: [alert] 用户名或密码错误 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<LoginPage>(App.Top);
            Assert.False(Settings.IsSighIn);
        }

        [Fact]
        public void Empty_fields_are_refused_before_asking_the_server()
        {
            StartToSignIn();
            // With both fields empty the user name is checked first, so only that alert shows.
            Tap("\"登录\"");
            Assert.Contains("dialog: [alert] 请输入用户名 (确定)", App.Text);
            Run("answer 确定");

            Type("请输入统一编码", "agent01");
            Tap("\"登录\"");
            Assert.Contains("dialog: [alert] 请输入密码 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<LoginPage>(App.Top);
            // No loading line means the request was never sent, so the refusal happened on the
            // device.
            Assert.DoesNotContain("[loading] 登录...", App.Lines);
        }
    }

    public class SignedInStartTests : AppTest
    {
        public SignedInStartTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Starting_again_signed_in_opens_the_main_tabs()
        {
            StartSignedIn();

            // Start disposes the running session and launches again on the same data folder, so
            // the stored sign-in decides the first page.
            Start();
            Assert.IsType<HomePage>(App.Top);
            Assert.Contains("tabs: *0 工作台 | 1 房源 | 2 客源 | 3 我的", App.Text);
            Assert.Contains("/img/banner/", App.Text);
        }

        [Fact]
        public void A_start_with_a_token_the_server_no_longer_takes_returns_to_sign_in()
        {
            StartSignedIn();
            // The changed token is stored in the settings, so the next Start sends it.
            Settings.Token = "stale";                              // the server answers it 401

            Start();
            // The 401 only arrives once a request is made, so opening 我的 is what triggers the
            // return to sign-in.
            Run("tab 3");                                          // 我的 asks for the message count
            Assert.IsType<LoginPage>(App.Top);
            Assert.False(Settings.IsSighIn);
        }
    }

    public class LogOutTests : AppTest
    {
        public LogOutTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Logging_out_from_settings_returns_to_sign_in_for_good()
        {
            StartSignedIn();

            Run("tab 3");
            Assert.IsType<MePage>(App.Top);
            Tap("个人设置");
            Assert.IsType<SettingPage>(App.Top);
            Tap("退出当前账号");
            Assert.IsType<LoginPage>(App.Top);
            Assert.False(Settings.IsSighIn);

            // Restarting shows that logging out cleared the stored sign-in, not just the current
            // screen.
            Start();
            Assert.IsType<LoginPage>(App.Top);
        }
    }
}
