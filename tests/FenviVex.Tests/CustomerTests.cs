// My customers, my follow-ups, my viewings, the 客源 tab,
// searching, adding and viewing a customer (the rest is in CustomerDetailTests.cs).
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using FenviVex.Control.ClientSource;
using FenviVex.Models;
using FenviVex.PageModels.ClientSource;
using FenviVex.Pages.ClientSource;
using FenviVex.Pages.ClientSource.AddClient;
using FenviVex.Pages.HomePageMe;
using FenviVex.Pages.HouseSource;
using FenviVex.Pages.Me;
using Stubs.Host;
using Xamarin.Forms;
using Xunit;

namespace FenviVex.Tests
{
    /// <summary>What the customer tests share: ways to reach lines of the numbered screen.</summary>
    public abstract class CustomerTest : AppTest
    {
        protected CustomerTest(ApiFixture api) : base(api) { }

        /// <summary>
        /// Re-reads App.Text on every access and drops a trailing carriage return from each line,
        /// so the regex and Contains checks behave the same with either line ending. Callers that
        /// need several lookups to agree copy it into a local first.
        /// </summary>
        protected string[] Screen => App.Text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();

        /// <summary>Numbers of every element whose line contains text, top to bottom.</summary>
        protected int[] Numbers(string text) =>
            Screen.Select(l => l.Trim()).Where(l => Regex.IsMatch(l, @"^\d+ ") && l.Substring(l.IndexOf(' ')).Contains(text))
                .Select(l => int.Parse(l.Split(' ')[0])).ToArray();

        /// <summary>The number of the first element showing text below the line showing anchor.</summary>
        protected int NumberAfter(string anchor, string text)
        {
            // One snapshot, so the anchor and the text are looked up in the same screen.
            var lines = Screen;
            // If the anchor is absent, FindIndex gives -1 and the search below then starts at the
            // top of the screen instead of failing.
            int at = Array.FindIndex(lines, l => l.Contains(anchor));
            // First throws InvalidOperationException when no later line holds text.
            var line = lines.Skip(at + 1).First(l => l.Contains(text)).Trim();
            // The element number is the first space-separated token of the trimmed line, e.g. "42
            // image phone.png" gives 42.
            return int.Parse(line.Split(' ')[0]);
        }

        /// <summary>Picks the row showing the label text in the list that holds it.</summary>
        protected string PickItem(string text)
        {
            // One snapshot, so the label, row and list numbers all come from the same rendering.
            var lines = Screen;
            // Matches the whole quoted label, so a longer label that merely contains text is not
            // taken.
            int at = Array.FindIndex(lines, l => l.Contains("label \"" + text + "\""));
            // The failure message carries the whole screen, so a missing label can be diagnosed
            // from the test output.
            Assert.True(at >= 0, "no \"" + text + "\" on the screen:\n" + App.Text);
            // -1 means no row line has been met yet.
            int item = -1;
            // Walks upward from the label. The nearest "N item M" line gives the row index M, and
            // the first "N list (" line gives the list's number. For example, lines "12 list (3
            // items)", "13 item 0", "14 item 1" and then the label yield Run("item 12 1").
            for (int i = at; i >= 0; i--)
            {
                var t = lines[i].Trim();
                // The item < 0 check keeps the nearest row only; rows higher up belong to earlier
                // entries of the same list.
                if (item < 0 && Regex.IsMatch(t, @"^\d+ item \d+$")) item = int.Parse(t.Split(' ')[2]);
                if (Regex.IsMatch(t, @"^\d+ list \("))
                    return Run("item " + t.Split(' ')[0] + " " + item);
            }
            // Reached only when no list line lies above the label.
            throw new InvalidOperationException("no list holds \"" + text + "\"");
        }

        /// <summary>The from-to popup of the room, living-room and toilet rows: both lists, then 确定.</summary>
        protected void PickRange(int from, int to)
        {
            // Numbers returns list numbers top to bottom, so the popup's from and to lists are
            // taken as the last two lists on the screen.
            var lists = Numbers("list (");
            Run("item " + lists[lists.Length - 2] + " " + from);
            // Read again after the first pick rather than reusing the old array, so the second
            // pick works on the screen as it stands after the first.
            lists = Numbers("list (");
            Run("item " + lists[lists.Length - 1] + " " + to);
            // 确定 closes the popup and applies both picks.
            Run("tap " + App.Number("button \"确定\""));
        }

        /// <summary>On the follow-up page: types the content and submits it.</summary>
        protected void WriteFollowUp(string content)
        {
            // Types into the first element whose line contains "editor".
            Run("type " + App.Number("editor") + " " + content);
            Tap("提交");
            // The toast line in App.Lines is what shows that the submission went through.
            Assert.Contains("[toast] 跟进录入成功", App.Lines);
        }

        /// <summary>The 客源 tab, 求购 list.</summary>
        protected void ToCustomerTab()
        {
            StartSignedIn();
            Run("tab 2");
            // Tab 2 is the 客源 tab; the type check makes a wrong tab index fail here rather than in
            // a later lookup.
            Assert.IsType<ClientSourcePage>(App.Top);
        }
    }

    /// <summary>
    /// Only a container: each nested class derives from CustomerTest and takes the shared
    /// ApiFixture through its constructor.
    /// </summary>
    public class CustomerTests
    {
        // 工作台 › 我的客源.
        public class MyCustomers : CustomerTest
        {
            public MyCustomers(ApiFixture api) : base(api) { }

            [Fact]
            public void Lists_only_my_customers_and_filters_them()
            {
                StartSignedIn();
                Tap("我的客源");
                Assert.IsType<MeCustomersPage>(App.Top);
                Assert.Contains("label \"李女士\"", App.Text);
                Assert.Contains("label \"500-800万,60-120㎡,2-3居\"", App.Text);
                Assert.DoesNotContain("王先生", App.Text);                 // agent02's customer

                // Opens the price options; a 800万以上 row shows that the buy ranges are offered.
                Tap("总价");
                Assert.Contains("label \"800万以上\"", App.Text);
                // None of my customers falls under 300万, so the empty-list message must appear.
                PickItem("300万以下");
                Assert.Contains("没有找到相关客户信息!", App.Text);

                // Switching to the rent list shows only my renters.
                Tap("求租");
                Assert.Contains("label \"赵先生\"", App.Text);
                Assert.DoesNotContain("陈女士", App.Text);
            }

            [Fact]
            public void Filter_strip_stays_after_switching_tabs()
            {
                StartSignedIn();
                Tap("我的客源");
                // The rent price filter is opened on the rent tab first, so the next check can
                // prove that the buy tab gets its own ranges back.
                Tap("求租");
                Tap("租价");
                Assert.Contains("label \"5000元以下\"", App.Text);
                Tap("\"求购\"");
                Tap("总价");
                // Seeing the buy range 300万以下 under 总价 means the strip was reset to the buy
                // options and not left on the rent ones.
                Assert.Contains("label \"300万以下\"", App.Text);
            }

            [Fact]
            public void An_empty_further_page_keeps_the_customers_shown()
            {
                // A second account, whose office customers run to a tenth row.
                StartSignedIn("agent02", "654321");
                Tap("我的客源");
                Tap("住宅");
                PickItem("写字楼");                                   // agent02's ten offices: the tenth row asks for page 1, which is empty
                Assert.Contains("label \"朱女士\"", App.Text);
                Assert.Contains("label \"吴先生\"", App.Text);
                // The footer text shows the list knows it has reached its end, while the rows
                // already loaded stay.
                Assert.Contains("label \"没有更多了\"", App.Text);
            }

            [Fact]
            public void Search_from_my_customers_finds_only_mine()
            {
                StartSignedIn();
                Tap("我的客源");
                Type("请输入客户姓名或电话号码搜索", "x");         // the box opens the search page
                Assert.IsType<SearchClientPage>(App.Top);
                // A partial phone number is enough for the search.
                Type("请输入客户姓名或电话搜索", "1360000");
                Assert.IsType<SearchPassengerSourceResultPage>(App.Top);
                Assert.Contains("label \"李女士\"", App.Text);
                // A customer of another agent matches nothing here, because this search is limited
                // to my customers.
                Assert.DoesNotContain("王先生", App.Text);
            }
        }

        // 工作台 › 我的跟进.
        public class MyFollowUps : CustomerTest
        {
            public MyFollowUps(ApiFixture api) : base(api) { }

            [Fact]
            public void Shows_my_follow_ups_and_opens_the_house()
            {
                StartSignedIn();
                Tap("我的跟进");
                Assert.IsType<MeFollowUpPage>(App.Top);
                Assert.Contains("label \"ES3001-翠湖天地\"", App.Text);
                // Validity and way of contact are shown joined by a hyphen in one label.
                Assert.Contains("label \"有效-电话\"", App.Text);
                Assert.Contains("label \"2026-12-01 09:30:00\"", App.Text);
                Assert.Contains("业主确认价格可小刀", App.Text);

                // Tapping the house code row opens the house's own detail page.
                Tap("ES3001-翠湖天地");
                Assert.IsType<SecondHandDetailPage>(App.Top);
                Assert.Contains("label \"翠湖天地\"", App.Text);
            }
        }

        // 工作台 › 我的带看.
        public class MyViewings : CustomerTest
        {
            public MyViewings(ApiFixture api) : base(api) { }

            [Fact]
            public void Shows_my_viewings_and_opens_the_customer()
            {
                StartSignedIn();
                Tap("我的带看");
                Assert.IsType<MeLookUpPage>(App.Top);
                Assert.Contains("label \"淮海公寓 502\"", App.Text);
                Assert.Contains("label \"翠湖天地 501\"", App.Text);
                Assert.Contains("label \"2026-12-06 14:00:00\"", App.Text);
                Assert.Contains("客户对户型满意，考虑中", App.Text);

                Tap("淮海公寓 502");                                   // a second viewing there, 前天
                Tap("录带看");
                // The picker is found by its first option, 今天; index 2 is the day before
                // yesterday, the 前天 of the note above.
                Run("pick " + App.Number("[0 今天") + " 2");
                Tap("请选择");
                Type("请输入客户姓名或电话搜索", "陈");
                Tap("陈女士");
                Type("请输入带看单号", "DK1212");
                // An empty editor shows as "editor ()", which tells it apart from one that already
                // holds text.
                Run("type " + App.Number("editor ()") + " 客户再看一次");
                Tap("完成");
                Assert.IsType<LeaseHouseDetailPage>(App.Top);
                Run("back");
                Tap("筛选");
                PickItem("按带看时间正序");                             // oldest first inside the house too
                // A label prefix for the day-two-days-back date, matching the viewing recorded
                // above whatever today is.
                var day = "label \"" + DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd") + " ";
                // The lower bound 0 also makes the test fail if the fixture's viewing label is
                // missing. The upper bound requires that label to appear before the new viewing's
                // day on the screen.
                Assert.InRange(App.Text.IndexOf("label \"2026-12-07 10:00:00\""), 0, App.Text.IndexOf(day));

                // The customer code opens the buy detail of that customer.
                Tap("QG4001");
                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.Contains("label \"李女士\"", App.Text);
            }
        }

        // The 客源 tab.
        public class BrowseCustomers : CustomerTest
        {
            public BrowseCustomers(ApiFixture api) : base(api) { }

            [Fact]
            public void Buy_list_filters_by_price_and_rent_list_shows_renters()
            {
                ToCustomerTab();
                Assert.Contains("label \"李女士\"", App.Text);
                Assert.Contains("label \"500-800万,60-120㎡,2-3居\"", App.Text);
                Assert.Contains("label \"王先生\"", App.Text);

                Tap("总价");
                Assert.Contains("label \"800万以上\"", App.Text);
                // Under 300万 only the cheaper buyer is left.
                PickItem("300万以下");
                Assert.Contains("label \"王先生\"", App.Text);
                Assert.DoesNotContain("李女士", App.Text);

                Tap("求租");
                Assert.Contains("label \"赵先生\"", App.Text);
                Assert.Contains("label \"6000-10000元/月,60-100㎡,2-2居\"", App.Text);
                Assert.Contains("label \"陈女士\"", App.Text);

                Tap("陈女士");                                         // a viewing today puts her before 赵先生
                Tap("录带看");
                Tap("带看房源");
                Tap("小区");
                Type("请输入楼盘名称进行搜索", "汤臣");
                Tap("汤臣一品");
                // The building and room pickers are found by their first option; index 1 and index
                // 0 choose the rows that the detail flow saves.
                Run("pick " + App.Number("[0 1号楼") + " 1");
                Run("pick " + App.Number("[0 501") + " 0");
                Tap("保存");
                Type("请输入带看编号", "DK1214");
                Run("type " + App.Number("editor") + " 客户看中了阳台");
                Tap("完成");
                Assert.Contains("[toast] 带看录入成功", App.Lines);
                Run("back");
                // The sort icon opens the sort labels; 带看时间倒序 puts the most recent viewing first.
                Tap("sort.png");
                PickItem("带看时间倒序");
                // The customer with today's viewing must appear above the one without.
                Assert.InRange(App.Text.IndexOf("label \"陈女士\""), 0, App.Text.IndexOf("label \"赵先生\""));

                Tap("更多");
                Assert.Single(Numbers("\"50㎡以下\""));                         // the 求购 options replaced, not doubled
                Tap("50㎡以下");
                // 确认 applies the area choice; reopening 更多 and choosing 140㎡以上 then replaces it.
                Tap("确认");
                Tap("更多");
                Tap("140㎡以上");
                Tap("确认");
                Assert.Contains("label \"陈女士\"", App.Text);                  // from 140㎡, the 50㎡ maximum not kept
                Assert.DoesNotContain("赵先生", App.Text);
            }

            [Fact]
            public void Calling_from_the_list_forces_a_follow_up_before_browsing_on()
            {
                ToCustomerTab();
                // NumberAfter takes the phone icon below this customer's name and not the icon of
                // an earlier row.
                Run("tap " + NumberAfter("label \"李女士\"", "phone.png"));
                Assert.Contains("dialog: [alert] 13600001111 (拨打 | 取消)", App.Text);
                Run("answer 拨打");
                // The dial request appears in the log lines once 拨打 is answered.
                Assert.Contains("[dial] 13600001111", App.Lines);

                // After a call, changing tab is refused with an alert until a follow-up is
                // written.
                Tap("求租");
                Assert.Contains("dialog: [alert] 您已经查看业主信息,但未填写跟进,请填写跟进信息 (确定)", App.Text);
                Run("answer 确定");
                Assert.IsType<AddFollowUpPage>(App.Top);
                WriteFollowUp("电话已联系，客户下周看房");

                // Submitting the follow-up returns to the tab, and the tab change now goes
                // through.
                Assert.IsType<ClientSourcePage>(App.Top);
                Tap("求租");
                Assert.Contains("label \"赵先生\"", App.Text);
            }

            [Fact]
            public void Empty_next_page_hides_the_loading_footer_in_both_lists()
            {
                ToCustomerTab();
                Tap("住宅");
                PickItem("写字楼");                                   // ten 租购 offices: the tenth row asks for page 1
                Assert.Contains("label \"吴先生\"", App.Text);
                // When the next page is empty, the loading footer is hidden rather than left
                // spinning.
                Assert.DoesNotContain("label \"加载中...\"", App.Text);

                // The rent list is checked the same way with its own office filter.
                Tap("求租");
                Tap("住宅");
                PickItem("写字楼");
                Assert.Contains("label \"5-8元/㎡·天,200-500㎡\"", App.Text);
                Assert.DoesNotContain("label \"加载中...\"", App.Text);
            }

            [Fact]
            public void A_label_grid_shows_the_items_its_list_already_holds()
            {
                // No sign-in is needed; the test only builds a control.
                Start();
                // Forms objects are created and read inside HeadlessForms.Loop.Invoke, which
                // returns the lambda's result to the test thread.
                var titles = HeadlessForms.Loop.Invoke(() =>
                {
                    var grid = new ClientLabelControl();
                    var sorts = new ObservableCollection<MoreFilter>
                    {
                        new MoreFilter { Title = "默认排序", Index = 0 },
                        new MoreFilter { Title = "带看时间倒序", Index = 1 },
                    };
                    // Two items are bound first and a third is added afterwards, so the grid must
                    // show both the items it was given and the later addition.
                    grid.ItemsSource = sorts;
                    sorts.Add(new MoreFilter { Title = "客户级别顺序", Index = 2 });
                    // Reads the Label texts inside each StackLayout of ItemsPanel in panel order,
                    // so the assertion checks order as well as content.
                    return grid.ItemsPanel.Children.OfType<StackLayout>().SelectMany(v => v.Children.OfType<Label>()).Select(l => l.Text).ToList();
                });
                Assert.Equal(new[] { "默认排序", "带看时间倒序", "客户级别顺序" }, titles);
            }

            [Fact]
            public void Back_on_the_buy_tab_the_more_panel_offers_the_shop_options()
            {
                ToCustomerTab();
                Tap("住宅");
                // Choosing 商铺 on the buy tab puts the shop customers in the list.
                PickItem("商铺");
                Assert.Contains("label \"周老板\"", App.Text);

                Tap("求租");
                // Going to 求租 and back to 求购 must bring back the shop options for the 更多 panel.
                Tap("求购");
                Tap("更多");
                Assert.Contains("label \"餐饮\"", App.Text);                    // the 商铺 trades under 行业
            }

            [Fact]
            public void Tapping_the_buy_tab_offline_tells_the_agent_and_keeps_the_list()
            {
                ToCustomerTab();
                // .invalid is a reserved top-level domain, so resolving the ping host fails as if
                // the network were down.
                Helpers.Settings.PingHost = "host.invalid";                      // the network drops
                Tap("求购");
                Assert.Contains("[toast] 网络未连接，请检查网络设置", App.Lines);
                // Neither an error line nor a loading indicator may appear; the offline case stops
                // at the toast.
                Assert.DoesNotContain(App.Lines, l => l.StartsWith("[error]") || l == "[loading] 加载中");
                Assert.Contains("label \"李女士\"", App.Text);
            }
        }

        // 客源 search bar.
        public class SearchCustomers : CustomerTest
        {
            public SearchCustomers(ApiFixture api) : base(api) { }

            [Fact]
            public void Finds_a_customer_by_name_and_keeps_the_history()
            {
                ToCustomerTab();
                Tap("searchHouse.png");
                Assert.IsType<SearchClientPage>(App.Top);
                // Searching with an empty box is refused with a toast.
                Tap("topSearch");
                Assert.Contains("[toast] 请输入搜索关键字", App.Lines);

                Type("请输入客户姓名或电话搜索", "王");
                Assert.IsType<SearchPassengerSourceResultPage>(App.Top);
                Assert.Contains("label \"王先生\"", App.Text);
                Assert.DoesNotContain("李女士", App.Text);

                // Going back shows the keyword that was just searched under 历史搜索.
                Run("back");
                Assert.Contains("label \"历史搜索\"", App.Text);
                Assert.Contains("label \"王\"", App.Text);

                // After tapping the 求购 label, a search for a renter's name finds him and his row
                // opens the rental detail.
                Tap("\"求购\"");
                Type("请输入客户姓名或电话搜索", "赵");
                Tap("赵先生");
                Assert.IsType<RentalDetailPage>(App.Top);
                Assert.Contains("label \"求租-住宅\"", App.Text);
                Assert.Contains("label \"6000-10000元/月\"", App.Text);
            }

            [Fact]
            public void Another_property_type_keeps_the_search_text()
            {
                ToCustomerTab();
                Tap("searchHouse.png");
                Type("请输入客户姓名或电话搜索", "先生");
                Assert.Contains("label \"王先生\"", App.Text);
                Assert.DoesNotContain("李女士", App.Text);

                // The type tab is locked on this page; its list is opened through the model as the tab does.
                HeadlessForms.Loop.Invoke(() =>
                {
                    // The page's BindingContext is its model; it is cast here so the test can
                    // drive the filter the locked tab would open.
                    var model = (SearchPassengerSourceResultPageModel)App.Top.BindingContext;
                    // FilterSelected gets the filter whose Index is 1, the property type list.
                    model.FilterSelected(model.FilterList.First(x => x.Index == 1));
                });
                Run("show");
                // Office type with the kept keyword leaves one office customer and drops the
                // residential match.
                PickItem("写字楼");
                Assert.Contains("label \"吴先生\"", App.Text);
                Assert.DoesNotContain("郑女士", App.Text);
                Assert.DoesNotContain("王先生", App.Text);
            }
        }

        // 客源 “+”.
        public class AddCustomer : CustomerTest
        {
            public AddCustomer(ApiFixture api) : base(api) { }

            /// <summary>
            /// Shared path: 客源 tab, the + button, the property type page, then the contact form for
            /// 住宅.
            /// </summary>
            void ToContactForm()
            {
                ToCustomerTab();
                Tap("topAdd.png");
                Assert.IsType<BuildingTypePage>(App.Top);
                Tap("住宅");
                Assert.IsType<AddClientPage>(App.Top);
            }

            [Fact]
            public void New_buyer_is_saved_and_shown()
            {
                ToContactForm();
                // Each Type with "entry ()" fills the first empty entry, so the name goes in first
                // and the second call reaches the phone field.
                Type("entry ()", "孙先生");
                Type("entry ()", "13900007777");
                Tap("录入购房需求");
                Assert.IsType<BuyHouseDemendPage>(App.Top);

                // The district popup: a district row, then a business area row, then 保存.
                Tap("最多选择六个片区");
                PickItem("黄浦区");
                PickItem("新天地");
                Tap("保存");
                Assert.Contains("label \"黄浦区-新天地\"", App.Text);
                // The first 最小值/最大值 pair lands in area and the second in price, as the detail's
                // 80-120㎡ and 400-600 万 show.
                Type("最小值", "80");
                Type("最大值", "120");
                Type("最小值", "400");
                Type("最大值", "600");
                Tap("请选择");
                // PickRange takes list indexes: 1 and 2 in the room row show as 2-3 室, while 1 and
                // 1 in the other two rows show as 1 厅 1 卫.
                PickRange(1, 2);
                Tap("请选择");
                PickRange(1, 1);
                Tap("请选择");
                PickRange(1, 1);
                Tap("完成");

                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.Contains("label \"孙先生\"", App.Text);
                Assert.Contains("label \"求购-住宅\"", App.Text);
                Assert.Contains("label \"400-600 万\"", App.Text);
                Assert.Contains("label \"80-120㎡\"", App.Text);
                Assert.Contains("label \"2-3 室 1 厅 1 卫\"", App.Text);

                Run("back");
                Assert.IsType<ClientSourcePage>(App.Top);
                Assert.DoesNotContain("孙先生", App.Text);                   // the list loaded before he was added
                // A pull to refresh on the list loads the new buyer.
                Run("refresh " + App.Number("list ("));
                Assert.Contains("label \"孙先生\"", App.Text);
            }

            [Fact]
            public void Missing_name_and_district_are_refused()
            {
                ToContactForm();
                // Going on with no name is stopped by an alert on the contact form.
                Tap("录入购房需求");
                Assert.Contains("dialog: [alert] 请输入联系人的姓名 (确定)", App.Text);
                Run("answer 确定");
                Assert.IsType<AddClientPage>(App.Top);

                Type("entry ()", "孙先生");
                Type("entry ()", "13900007777");
                Tap("录入购房需求");
                // Finishing with no district is stopped by a toast, and the demand page stays
                // open.
                Tap("完成");
                Assert.Contains("[toast] 请选择行政区", App.Lines);
                Assert.IsType<BuyHouseDemendPage>(App.Top);
            }
        }

        // A customer row.
        public class ViewCustomer : CustomerTest
        {
            public ViewCustomer(ApiFixture api) : base(api) { }

            [Fact]
            public void Renter_and_buyer_details_show_and_the_buyer_can_be_called()
            {
                ToCustomerTab();
                Tap("求租");
                Tap("赵先生");
                Assert.IsType<RentalDetailPage>(App.Top);
                Assert.Contains("label \"QZ4003\"", App.Text);
                Assert.Contains("label \"6000-10000元/月\"", App.Text);
                Assert.Contains("客户希望月底前入住", App.Text);
                Run("back");

                Tap("求购");
                Tap("李女士");
                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.Contains("label \"QG4001\"", App.Text);
                Assert.Contains("label \"500-800 万\"", App.Text);
                Assert.Contains("label \"2026-12-03 11:00:00\"", App.Text);
                Assert.Contains("客户预算可上浮到850万", App.Text);

                // 去联系 opens the contacts panel over the detail.
                Tap("去联系");
                Assert.Contains("label \"业主\"", App.Text);
                Run("tap " + App.Number("phone.png"));
                Assert.Contains("dialog: [alert] 13600001111 (拨打 | 取消)", App.Text);
                Run("answer 拨打");
                Assert.Contains("[dial] 13600001111", App.Lines);

                // closing the contacts a follow-up is owed for the call
                Run("tap " + Numbers("tap-area").Last(n => n < Numbers("list (").Last()));
                Assert.Contains("dialog: [alert] 存在查看业主后未写跟进的操作，请先填写客源跟进 (确定)", App.Text);
                Run("answer 确定");
                Assert.IsType<AddFollowUpPage>(App.Top);
                WriteFollowUp("客户接听，约周末面谈");
                // The follow-up lands back on the buy detail, and its text appears there.
                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.Contains("label \"客户接听，约周末面谈\"", App.Text);
            }

            [Fact]
            public void Closing_the_contacts_after_a_later_call_still_forces_a_follow_up()
            {
                ToCustomerTab();
                Tap("李女士");
                Tap("去联系");
                Run("tap " + Numbers("tap-area").Last(n => n < Numbers("list (").Last()));   // closed without a call
                // Closing without a call owes nothing, so no dialog appears.
                Assert.DoesNotContain("dialog:", App.Text);

                Tap("去联系");
                Run("tap " + App.Number("phone.png"));
                Run("answer 拨打");
                // After a call, the same close now demands a customer follow-up.
                Run("tap " + Numbers("tap-area").Last(n => n < Numbers("list (").Last()));
                Assert.Contains("dialog: [alert] 存在查看业主后未写跟进的操作，请先填写客源跟进 (确定)", App.Text);
                Run("answer 确定");
                WriteFollowUp("客户接听，下周再联系");
            }
        }
    }
}
