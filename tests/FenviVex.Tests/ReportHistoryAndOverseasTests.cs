// New-house report history and detail, overseas projects, reporting a customer
// to an overseas project and the overseas report history. Helpers: NewHouseTest in MiniShopAndNewHouseTests.cs.
using FenviVex.Pages.AbroadHouseSource;
using FenviVex.Pages.AbroadHouseSource.Report;
using FenviVex.Pages.NewHouse;
using Xunit;

namespace FenviVex.Tests
{
    // 新房报备 › 历史报备: the state tabs, a report's detail, the history search. (我的消息 › 报备进度 › detail
    // is tested with the messages in MeToolsAndMessagesTests.cs.)
    public class ReportHistoryTests : NewHouseTest
    {
        public ReportHistoryTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// Reads only the seeded history and sends no report, so it signs in with StartSignedIn's
        /// default account rather than agent02.
        /// </summary>
        [Fact]
        public void History_filters_by_state_and_opens_a_reports_detail()
        {
            StartSignedIn();
            Tap("新房报备");
            Tap("历史报备");
            Assert.IsType<HistoryPage>(App.Top);
            Assert.Contains("label \"李女士\"", App.Text);
            Assert.Contains("label \"钱先生\"", App.Text);

            // The quotes make Tap match the tab's exact label text, so it does not hit a row whose
            // status text merely contains 到访, such as 已到访.
            Tap("\"到访\"");
            Assert.Contains("label \"钱先生\"", App.Text);
            Assert.DoesNotContain("李女士", App.Text);

            // After the 到访 filter only the visited report is listed, so the first line showing
            // this status is that report's row, and tapping it opens its detail.
            Tap("已到访");
            Assert.IsType<ReportDetailPage>(App.Top);
            Assert.Contains("label \"7002\"", App.Text);
            Assert.Contains("label \"张江科学城花园\"", App.Text);
            Assert.Contains("label \"2026-11-28 15:30:00\"", App.Text);
            Assert.Contains("label \"刘经理\"", App.Text);                    // the 到访 step's operator

            // TapAfter looks for phone.png only below the 案场经理 line, so it taps the manager's
            // phone and not an earlier one. If the icon's line is not tappable itself, TapAfter
            // climbs to the nearest less-indented tap-area above it. Answering 拨打 confirms the
            // call dialog, and then the dial is logged.
            TapAfter("案场经理", "phone.png");
            Run("answer 拨打");
            Assert.Contains("[dial] 13700007777", App.Lines);
        }

        [Fact]
        public void A_reports_progress_shows_the_latest_step_first()
        {
            StartSignedIn();
            Tap("新房报备");
            Tap("历史报备");
            Tap("已到访");
            // Cutting the text at the 报备进度 heading keeps any earlier status text on the page out
            // of the comparison. If the heading is missing, IndexOf gives -1 and Substring throws,
            // so the test fails. For example, 已到访 at offset 20 and 已报备 at offset 60 means the
            // latest step is listed first.
            var progress = App.Text.Substring(App.Text.IndexOf("报备进度"));
            Assert.True(progress.IndexOf("已到访") < progress.IndexOf("已报备"), App.Text);
        }

        [Fact]
        public void Searching_the_history_by_customer_finds_the_report()
        {
            StartSignedIn();
            Tap("新房报备");
            Tap("历史报备");
            Tap("请输入楼盘名称或客户电话进行搜索");
            Assert.IsType<SearchHistoryReportPage>(App.Top);
            // Typing the query is enough to reach the result page. The single character matches
            // the customer's name, not any project name.
            Type("请输入楼盘名称或客户电话进行搜索", "钱");

            Assert.IsType<SearchHistoryReportResultPage>(App.Top);
            Assert.Contains("label \"钱先生\"", App.Text);
            Assert.Contains("label \"30天\"", App.Text);                       // the report's protection period
            Assert.DoesNotContain("李女士", App.Text);
        }
    }

    // 工作台 › 海外房源: the overseas list, a project's detail, search; the hot rows on 工作台.
    public class OverseasBrowseTests : NewHouseTest
    {
        public OverseasBrowseTests(ApiFixture api) : base(api) { }

        [Fact]
        public void The_overseas_list_opens_a_project_and_search_finds_one_by_country()
        {
            StartSignedIn();
            Tap("海外房源");
            Assert.IsType<AbroadHouseSourcePage>(App.Top);
            Assert.Contains("label \"伦敦金丝雀码头\"", App.Text);

            Tap("伦敦金丝雀码头");
            Assert.IsType<AbroadHouseDetailPage>(App.Top);
            Assert.Contains("label \"¥650万起\"", App.Text);
            Assert.Contains("label \"永久\"", App.Text);
            // The carousel image is found by its path, and tapping it opens the photo browser.
            Tap("/img/overseas/6003-1.png");
            Assert.IsType<PhonoBrowserPage>(App.Top);
            Assert.Contains("label \"实景图(1)\"", App.Text);
            Run("back");
            Run("back");

            // The list's search box and the search page's entry show different placeholder texts,
            // so the tap and the type use different anchors.
            Tap("请输入国家名或楼盘名称搜索");
            Type("请输入国家名或楼盘名称进行搜索", "泰国");
            Assert.IsType<SearchResult_AbroadHousePage>(App.Top);
            Assert.Contains("曼谷素坤逸公寓", App.Text);
            Assert.DoesNotContain("伦敦", App.Text);
        }

        [Fact]
        public void A_hot_row_on_the_home_tab_opens_its_project()
        {
            StartSignedIn();
            // The hot overseas rows are already on 工作台 after sign-in, so no navigation comes
            // before this tap.
            Tap("曼谷素坤逸公寓");
            Assert.IsType<AbroadHouseDetailPage>(App.Top);
            Assert.Contains("label \"曼谷素坤逸公寓\"", App.Text);
        }
    }

    // 报备 on an overseas project, the receipt and the overseas report history.
    public class OverseasReportTests : NewHouseTest
    {
        public OverseasReportTests(ApiFixture api) : base(api) { }

        [Fact]
        public void A_customer_reported_to_an_overseas_project_shows_in_the_overseas_history()
        {
            StartSignedIn("agent02", "654321");
            // Reports straight from the 工作台 row. TapAfter takes the first 报备 below this project's
            // name, not one belonging to another row.
            TapAfter("墨尔本中央公寓", "\"报备\"");
            Assert.IsType<AbroadHouseReportPage>(App.Top);

            TypeAfter("客户姓名", "孙先生");
            TypeAfter("手机号码", "13912340000");
            Tap("提交客户");
            Assert.IsType<AbroadReportSuccessPage>(App.Top);
            Assert.Contains("报备完成 等待审核", App.Text);

            Tap("查看历史报备");
            Assert.IsType<AbroadHistoryReportPage>(App.Top);
            TapAfter("孙先生", "phone.png");                                   // the customer's phone
            // The log lines are joined first so that a substring match can find the alert anywhere
            // in them before the call is confirmed.
            Assert.Contains("[alert]", string.Join("\n", App.Lines));
            Run("answer 拨打");
            Assert.Contains("[dial] 13912340000", App.Lines);
            Tap("已报备");
            Assert.IsType<ReportDetailPage>(App.Top);
            Assert.Contains("label \"墨尔本中央公寓\"", App.Text);
            Assert.Contains("label \"孙先生\"", App.Text);
            Assert.Contains("label \"60天\"", App.Text);                       // the project's protection period
        }

        [Fact]
        public void Reporting_from_a_project_a_second_time_keeps_its_name_and_the_way_back_to_the_list()
        {
            StartSignedIn("agent02", "654321");                 // agent01's 报备进度 messages stay as seeded
            Tap("海外房源");
            Tap("墨尔本中央公寓");
            Assert.IsType<AbroadHouseDetailPage>(App.Top);
            Tap("报备客户");
            // The overseas report form shows the project by its area and country.
            Assert.Contains("label \"55m²,澳大利亚\"", App.Text);
            Run("back");
            Tap("报备客户");
            Assert.Contains("label \"55m²,澳大利亚\"", App.Text);   // not prefixed again

            TypeAfter("客户姓名", "钱先生");
            TypeAfter("手机号码", "13912340001");
            Tap("提交客户");
            Assert.IsType<AbroadReportSuccessPage>(App.Top);
            Tap("返回海外列表");
            Assert.IsType<AbroadHouseSourcePage>(App.Top);            // the detail page it came from is closed
        }

        [Fact]
        public void A_phone_number_that_is_too_short_is_refused()
        {
            StartSignedIn();
            TapAfter("墨尔本中央公寓", "\"报备\"");
            TypeAfter("客户姓名", "孙先生");
            // A 7-digit number is short of the 11 digits the form requires, so an alert appears
            // and the form stays open.
            TypeAfter("手机号码", "1391234");
            Tap("提交客户");
            Assert.Contains("dialog: [alert] 请输入11位电话号码 (确认)", App.Text);
            Run("answer 确认");
            Assert.IsType<AbroadHouseReportPage>(App.Top);
        }

        [Fact]
        public void Searching_the_overseas_history_finds_the_report()
        {
            StartSignedIn();
            Tap("海外房源");
            Tap("历史报备");
            Assert.IsType<AbroadHistoryReportPage>(App.Top);
            Tap("请输入项目名称或客户电话进行搜索");
            // The overseas history search also matches by the customer's phone number.
            Type("请输入项目名称或客户电话进行搜索", "13600007777");

            Assert.IsType<AbroadReportSearchResultPage>(App.Top);
            Assert.Contains("label \"吴先生\"", App.Text);
            Assert.Contains("label \"30天\"", App.Text);
        }
    }
}
