// Mortgage calculator, training, industry news, business
// data, data rank, messages, feedback, service terms, contact us.
using System;
using System.Linq;
using FenviVex.Pages;
using FenviVex.Pages.DataRank;
using FenviVex.Pages.KuSchool;
using FenviVex.Pages.Me;
using FenviVex.Pages.MortgageCalculation;
using FenviVex.Pages.News;
using Xunit;

namespace FenviVex.Tests
{
    public class MeMortgageCalculatorTests : MeTest
    {
        public MeMortgageCalculatorTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Commercial_loan_gives_the_monthly_payment_for_both_ways_of_paying_back()
        {
            // No ToMe here: the 房贷计算 tile is reached from the home tab where sign-in lands.
            StartSignedIn("agent01", "123456");
            Tap("房贷计算");
            Assert.IsType<TheSwitchPage>(App.Top);
            // The commercial loan tab opens on the base rate, 4.9%.
            Assert.Contains("label \"商业利率4.9%\"", App.Text);
            Assert.Contains("picker \"基准利率\"", App.Text);
            Assert.Contains("entry \"4.9\"", App.Text);        // the default case: 300万, 30年, 基准利率

            Tap("开始计算");
            double r = 0.049 / 12, f = Math.Pow(1 + r, 360);    // equal instalments: P·r·(1+r)^n / ((1+r)^n − 1)
            // Rounded half away from zero to whole yuan. Traced: r = 0.049/12 ≈ 0.0040833 and f ≈
            // 4.3363, so 3,000,000 × r × f / (f − 1) ≈ 15921.7, giving 15922.
            Assert.Contains("label \"" + Math.Round(3000000 * r * f / (f - 1), MidpointRounding.AwayFromZero) + "元\"", App.Text);
            Assert.Contains("label \"360个月\"", App.Text);
            // The total interest: 360 × 15921.7 − 3,000,000 ≈ 2,731,812 yuan, which is 273.18万.
            Assert.Contains("label \"273.18万元\"", App.Text);

            Tap("\"等额本金\"");
            // Equal principal: the first month is 3,000,000/360 ≈ 8333.33 plus 3,000,000 × r =
            // 12250, about 20583. Each later month drops by 8333.33 × r ≈ 34.03, shown as 34.
            Assert.Contains("label \"20583元  每月递减34元\"", App.Text);
            Assert.Contains("label \"221.12万元\"", App.Text);

            Tap("\"组合贷款\"");
            Assert.Contains("entry \"4.9\"", App.Text);        // the default case: 300万 商业 + 100万 公积金, 30年, 基准利率
            Assert.Contains("entry \"3.25\"", App.Text);
            Tap("开始计算");
            // The fund term uses the 3.25% rate. Both monthly payments are added before rounding,
            // so the sum is rounded only once.
            double g = 0.0325 / 12, h = Math.Pow(1 + g, 360);
            Assert.Contains("label \"" + Math.Round(3000000 * r * f / (f - 1) + 1000000 * g * h / (h - 1), MidpointRounding.AwayFromZero) + "元\"", App.Text);
        }

        [Fact]
        public void Provident_fund_loan_uses_the_fund_rate()
        {
            StartSignedIn("agent01", "123456");
            Tap("房贷计算");
            Tap("\"公积金贷款\"");
            Assert.Contains("entry \"3.25\"", App.Text);       // the default case: 300万, 30年, 基准利率
            Tap("开始计算");
            // Traced: g = 0.0325/12 ≈ 0.0027083 and (1+g)^360 ≈ 2.6477, so 3,000,000 × g × 2.6477
            // / 1.6477 ≈ 13056.1, giving 13056.
            Assert.Contains("label \"13056元\"", App.Text);
        }

        [Fact]
        public void Each_loan_uses_a_rate_typed_in_twice()
        {
            StartSignedIn("agent01", "123456");
            Tap("房贷计算");
            // 4% and 3% are the corrected rates. The fund loan alone is also typed down to 4%, so
            // its expected payment uses r and f as well.
            double r = 0.04 / 12, f = Math.Pow(1 + r, 360), g = 0.03 / 12, h = Math.Pow(1 + g, 360);
            // The first typing leaves the entry showing "5", and the second finds it by that text,
            // so only the last value may count.
            Run("type " + App.Number("entry \"4.9\"") + " 5");
            Run("type " + App.Number("entry \"5\"") + " 4");   // the rate corrected: the picker is left on 自定义
            Tap("开始计算");
            Assert.Contains("label \"" + Math.Round(3000000 * r * f / (f - 1), MidpointRounding.AwayFromZero) + "元\"", App.Text);

            Tap("\"公积金贷款\"");
            Run("type " + App.Number("entry \"3.25\"") + " 5");
            Run("type " + App.Number("entry \"5\"") + " 4");
            Tap("开始计算");
            // The same expectation as the commercial loan, because this tab was also set to 4%.
            Assert.Contains("label \"" + Math.Round(3000000 * r * f / (f - 1), MidpointRounding.AwayFromZero) + "元\"", App.Text);

            Tap("\"组合贷款\"");
            Run("type " + App.Number("entry \"4.9\"") + " 5");
            Run("type " + App.Number("entry \"5\"") + " 4");
            Run("type " + App.Number("entry \"3.25\"") + " 5");
            Run("type " + App.Number("entry \"5\"") + " 3");
            Tap("开始计算");
            Assert.Contains("label \"" + Math.Round(3000000 * r * f / (f - 1) + 1000000 * g * h / (h - 1), MidpointRounding.AwayFromZero) + "元\"", App.Text);
        }

        [Fact]
        public void Each_loan_asks_for_an_amount_that_is_not_a_number()
        {
            StartSignedIn("agent01", "123456");
            Tap("房贷计算");
            // A lone "-" cannot be read as an amount. Each loan kind is checked in turn, and
            // answering dismisses the alert so the next tab can be tapped.
            Run("type " + App.Number("entry \"300\"") + " -");
            Tap("开始计算");
            Assert.Contains("[alert] 请输入贷款总额 (确定)", App.Lines);
            Run("answer 0");

            Tap("\"公积金贷款\"");
            Run("type " + App.Number("entry \"300\"") + " -");
            Tap("开始计算");
            Assert.Contains("[alert] 请输入贷款总额 (确定)", App.Lines);
            Run("answer 0");

            Tap("\"组合贷款\"");
            // On the composite tab the 100 entry is the fund amount, so the alert names 公积金
            // instead.
            Run("type " + App.Number("entry \"100\"") + " -");
            Tap("开始计算");
            Assert.Contains("[alert] 请输入公积金贷款总额 (确定)", App.Lines);
        }

        [Fact]
        public void An_empty_rate_spreads_the_loan_evenly_over_the_months()
        {
            StartSignedIn("agent01", "123456");
            Tap("房贷计算");
            Run("type " + App.Number("entry \"4.9\"") + " 0");   // a zero rate empties the field
            Tap("开始计算");
            Assert.Contains("label \"8333元\"", App.Text);        // 3,000,000 / 360
        }

        [Fact]
        public void Rates_that_cannot_be_loaded_are_reported()
        {
            StartSignedIn("agent01", "123456");
            // The address is changed after signing in, so only the rate loading that follows meets
            // the dead address.
            Helpers.Settings.ApiUrl = "http://127.0.0.1:9/api";   // nothing answers there
            Tap("房贷计算");
            Assert.Contains("[alert] 服务器连接失败，请稍后重试。 (确定)", App.Lines);
            Run("answer 确定");
            // Switching to the composite tab loads its rates again, so the failure is reported a
            // second time.
            Tap("\"组合贷款\"");
            Assert.Contains("[alert] 服务器连接失败，请稍后重试。 (确定)", App.Lines);
        }
    }

    public class MeTrainingTests : MeTest
    {
        public MeTrainingTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Training_opens_the_agents_school_page_and_closes_back_home()
        {
            StartSignedIn("agent01", "123456");
            Tap("酷学堂");
            Assert.IsType<KuSchoolPage>(App.Top);
            // The web view opens the school page for the signed-in agent.
            Assert.Contains("web http://school.example/agent01", App.Text);
            Tap("refresh.png");
            Assert.Contains("[reload] http://school.example/agent01", App.Lines);
            Assert.DoesNotContain("closetrue.png", App.Text);  // the reloaded page has finished: the ✕ goes
            // A second refresh, after the page has finished, reloads the same address again.
            Tap("refresh.png");
            Assert.Contains("[reload] http://school.example/agent01", App.Lines);

            // 关闭 leaves the school page and returns to the home tab.
            Tap("关闭");
            Assert.IsType<HomePage>(App.Top);
        }
    }

    public class MeIndustryNewsTests : MeTest
    {
        public MeIndustryNewsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void News_list_switches_category_and_opens_the_article()
        {
            StartSignedIn("agent01", "123456");
            // The news list is reached from the data rank page's 了解资讯 button.
            Tap("数据排行");
            Tap("了解资讯");
            Assert.IsType<NewsMainPage>(App.Top);
            Assert.Contains("label \"澳洲房产投资指南\"", App.Text);
            Assert.Contains("label \"2026-12-10 08:00:00\"", App.Text);
            // The list opens on its first category, so the other category's article is not shown
            // yet.
            Assert.DoesNotContain("年末楼市成交回暖", App.Text);

            Tap("房产资讯");
            Assert.Contains("label \"年末楼市成交回暖\"", App.Text);
            Assert.DoesNotContain("澳洲房产投资指南", App.Text);

            Tap("年末楼市成交回暖");
            Assert.IsType<NewsDetailsPage>(App.Top);
            // The article body is rendered as HTML in a web view.
            Assert.Contains("web (html", App.Text);
            Tap("share.png");
            // The share carries the title, the text and the article's link, separated by bars.
            Assert.Contains("[share] 年末楼市成交回暖 | 年末楼市成交回暖 | http://news.example/8002", App.Lines);
        }

        [Fact]
        public void Home_tile_opens_the_news_h5_page()
        {
            StartSignedIn("agent01", "123456");
            Tap("行业资讯");
            Assert.IsType<NewsWebPage>(App.Top);
            // The home tile opens the H5 news page, whose address holds this fragment.
            Assert.Contains("#news/index/", App.Text);
        }
    }

    public class MeBusinessDataTests : MeTest
    {
        public MeBusinessDataTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Business_data_tile_only_says_it_is_coming()
        {
            StartSignedIn("agent01", "123456");
            Tap("业务数据");
            // The tile only shows a toast and navigates nowhere.
            Assert.Contains("[toast] 程序小伙伴正在努力开发中,敬请期待~", App.Lines);
            Assert.IsType<HomePage>(App.Top);
        }
    }

    public class MeDataRankTests : MeTest
    {
        public MeDataRankTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Rank_lists_reports_and_viewings_and_leads_to_new_houses()
        {
            StartSignedIn("agent01", "123456");
            Tap("数据排行");
            Assert.IsType<DataRankLookPage>(App.Top);
            // The 报备 tab is shown first, and it covers new houses.
            Assert.Contains("(新房)", App.Text);
            Assert.Contains("label \"赵大伟\"", App.Text);
            Assert.Contains("label \"王小明\"", App.Text);

            Tap("\"带看\"");
            Assert.Contains("(二手房,出租房)", App.Text);
            var lines = App.Text.Split('\n').ToList();
            // Finds the first list row header; the lines after it are that row's contents.
            int first = lines.FindIndex(l => l.Trim().EndsWith(" item 0"));
            Assert.Contains("label \"1\"", lines[first + 1]);
            // The offsets follow the row layout: the rank label comes right after the header, and
            // the name comes two lines further down.
            Assert.Contains("label \"赵大伟\"", lines[first + 3]);   // most viewings in the seed

            // Switches back to 报备 before following the shortcut below the list.
            Tap("\"报备\"");
            Tap("关注房源");
            Assert.IsType<FenviVex.Pages.NewHouse.NewHousePage>(App.Top);
        }

        [Fact]
        public void Rank_offers_the_follow_up_shortcut()
        {
            StartSignedIn("agent01", "123456");
            Tap("数据排行");
            Tap("跟进客户");
            Assert.IsType<FenviVex.Pages.ClientSource.ClientSourcePage>(App.Top);
        }
    }

    public class MeMessagesTests : MeTest
    {
        public MeMessagesTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// Finds the 我的消息 label, takes the next line and parses the text inside its first pair of
        /// quotes; for example, label "3" gives 3. It throws if that line holds no quoted number.
        /// </summary>
        int Badge() => int.Parse(App.Text.Split('\n').SkipWhile(l => !l.Contains("\"我的消息\"")).Skip(1).First().Split('"')[1]);

        [Fact]
        public void Message_kinds_open_their_lists_and_reading_lowers_the_badge()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            // Read before any message list is opened, so the drop can be measured afterwards.
            int before = Badge();
            Tap("我的消息");
            Assert.IsType<MyMassagePage>(App.Top);
            foreach (var kind in new[] { "系统公告", "报备进度", "下架房源", "其他消息" })
                Assert.Contains("label \"" + kind + "\"", App.Text);

            TapItem("系统公告");
            Assert.IsType<SystemOfAnnouncementPage>(App.Top);
            Assert.Contains("本周六凌晨2点至4点系统升级，期间暂停服务。", App.Text);
            // A row numbered item 10 exists only once a further page has come in, and 没有更多了 after
            // it marks the end of the list.
            Assert.Matches(@"item 10\s+\d+ label ""停车场维修""[\s\S]*label ""没有更多了""", App.Text);   // the tenth row loads the next page
            Run("back");

            TapItem("下架房源");
            Assert.IsType<OffHoseResourcesPage>(App.Top);
            Assert.Contains("翠湖天地1号楼 房源已售出，已自动下架。", App.Text);
            Run("back");
            // The first back returns to the message kinds; the second returns to 我的.
            Run("back");
            Assert.IsType<MePage>(App.Top);
            // Opening the two lists above lowers the unread badge by exactly one.
            Assert.Equal(before - 1, Badge());
        }

        [Fact]
        public void Report_progress_message_opens_the_report_detail()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            Tap("我的消息");
            TapItem("报备进度");
            Assert.IsType<ProgressReportPage>(App.Top);
            Assert.Contains("滨江壹号：客户李女士报备成功", App.Text);
            Tap("点击查看详情");
            Assert.IsType<FenviVex.Pages.NewHouse.ReportDetailPage>(App.Top);
            Assert.Contains("label \"7001\"", App.Text);
            Tap("phone.png");                                        // the customer's
            // Confirms the call prompt; the dial is then logged in App.Lines.
            Run("answer 拨打");
            Assert.Contains("[dial] 13600001111", App.Lines);
        }
    }

    public class MeFeedbackTests : MeTest
    {
        public MeFeedbackTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Feedback_with_a_screenshot_is_sent_and_thanked()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            Tap("意见反馈");
            Assert.IsType<FeedBackPage>(App.Top);
            Tap("\"发送\"");
            // Empty content is refused on the page, and the form stays open.
            Assert.Contains("dialog: [alert] 内容不能为空 (确定)", App.Text);
            Run("answer 确定");

            Run("type " + App.Number("editor") + " 列表页加载太慢");
            // The counter counts characters: 列表页加载太慢 is seven.
            Assert.Contains("label \"7/500\"", App.Text);
            Run("photo " + MeTestFiles.Png());
            Tap("addImage.png");
            Run("answer 拍照");
            Assert.Contains("image (stream)", App.Text);
            Tap("\"发送\"");
            Assert.IsType<FeedBackSucessPage>(App.Top);
            Assert.Contains("label \"反馈成功\"", App.Text);

            Run("back");
            Assert.IsType<MePage>(App.Top);                      // the filled form left the stack
        }

        [Fact]
        public void Feedback_the_server_turns_down_is_not_thanked()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            Tap("意见反馈");
            // Screen elements are indexed from zero while screen numbers start at one, hence the
            // minus one.
            var editor = (Xamarin.Forms.Editor)App.Screen.Elements[App.Number("editor") - 1];
            Stubs.Host.HeadlessForms.Loop.Invoke(() => editor.Text = "   ");   // only spaces, which a typed command loses
            Tap("\"发送\"");
            // This message differs from the page's own 内容不能为空 check, so the refusal is the
            // server's; the form stays open.
            Assert.Contains("dialog: [alert] 反馈内容不能为空 (确定)", App.Text);
            Assert.IsType<FeedBackPage>(App.Top);
        }
    }

    public class MeServiceTermsTests : MeTest
    {
        public MeServiceTermsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Service_terms_page_shows_its_text()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            Tap("服务保障");
            Assert.IsType<ServerProtectedPage>(App.Top);
            Assert.Contains("web (html", App.Text);
            Run("back");
            Assert.IsType<MePage>(App.Top);
        }
    }

    public class MeContactUsTests : MeTest
    {
        public MeContactUsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Contact_us_calls_the_hotline_after_asking()
        {
            StartSignedIn("agent01", "123456");
            ToMe();
            Tap("联系我们");
            // The hotline prompt offers two buttons; only 拨打 places the call.
            Assert.Contains("dialog: [alert] 联系我们 4000000000 (拨打 | 取消)", App.Text);
            Run("answer 拨打");
            // The dial is logged in App.Lines, not shown on screen.
            Assert.Contains("[dial] 4000000000", App.Lines);
        }
    }
}
