// House sources (browse, search, detail and owner contact, photos,
// add, edit, survey photos, follow-ups, viewings), my listings and house status applications.
using System;
using System.IO;
using System.Linq;
using FenviVex.Pages.HouseApply;
using FenviVex.Pages.HouseSource;
using FenviVex.Pages.HouseSource.AddNewHouseSource;
using FenviVex.Pages.HouseSource.EditHouseSource;
using FenviVex.Pages.NewHouse;
using Xunit;

namespace FenviVex.Tests
{
    /// <summary>What the house tests share: rows, the keyboard's search key, the first house's detail.</summary>
    public abstract class HouseTest : AppTest
    {
        protected HouseTest(ApiFixture api) : base(api) { }

        /// <summary>Taps the list row holding text.</summary>
        protected string TapRow(string text)
        {
            // Its own snapshot as a List, so FindIndex and the row search below see the same
            // lines.
            var lines = App.Text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
            int at = lines.FindIndex(l => l.Contains(text));
            Assert.True(at >= 0, "no \"" + text + "\" on the screen:\n" + App.Text);
            int row = Enumerable.Range(0, at + 1).Reverse().First(i => lines[i].Trim().Split(' ').Skip(1).FirstOrDefault() == "item");
            return Run("tap " + lines[row].Trim().Split(' ')[0]);
        }

        /// <summary>The totals the detail shows: 0 viewings (带看记录), 1 follow-ups (跟进记录).</summary>
        protected int Records(int which) =>
            int.Parse(System.Text.RegularExpressions.Regex.Matches(App.Text, "共(\\d+)条")[which].Groups[1].Value);

        /// <summary>Signed in, 房源 tab, the first second-hand house (翠湖天地 1号楼 501, ES3001) opened.</summary>
        protected void OpenFirstHouse()
        {
            StartSignedIn();
            // Tab 1 is the 房源 tab.
            Run("tab 1");
            // The row is found by its area and floor text, which only the first house shows.
            TapRow("70m²,5/18层");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            Assert.Contains("label \"ES3001\"", App.Text);
        }
    }

    public class HouseBrowseTests : HouseTest
    {
        public HouseBrowseTests(ApiFixture api) : base(api) { }

        [Fact]
        public void House_tab_lists_second_hand_houses_and_filters_by_total_price()
        {
            StartSignedIn();
            Run("tab 1");
            Assert.Contains("label \"920万\"", App.Text);

            // The quotes match the price tab's label and not other text containing 总价.
            Tap("\"总价\"");
            Assert.Contains("label \"800万以上\"", App.Text);   // an open top end (high 999999999)
            TapRow("800万以上");
            // The open-ended range keeps exactly the two houses above 800万.
            Assert.Contains("list (2 items)", App.Text);
            Assert.Contains("label \"920万\"", App.Text);
            Assert.Contains("label \"1500万\"", App.Text);
            Assert.DoesNotContain("label \"680万\"", App.Text);

            Tap("\"总价\"");
            // 不限 clears the price filter before the business area filter is tried.
            TapRow("不限");
            Tap("\"商圈\"");                                     // a RecycleElement list
            // A district row opens its business areas; one area leaves a single house.
            TapRow("\"黄浦区\"");
            TapRow("\"淮海中路\"");
            Assert.Contains("list (1 items)", App.Text);
            Assert.Contains("label \"450万\"", App.Text);
        }
    }

    public class HouseSearchTests : HouseTest
    {
        public HouseSearchTests(ApiFixture api) : base(api) { }

        [Fact]
        public void House_tab_search_shows_the_houses_of_the_typed_community()
        {
            StartSignedIn();
            Run("tab 1");
            Tap("searchHouse.png");
            Assert.IsType<SearchHouseSourcePage>(App.Top);
            // Typing into the box found by its placeholder runs the search.
            Type("sis智能搜索", "翠湖");                                 // the keyboard's search key
            Assert.IsType<ShowSearchHouseSourceResultPage>(App.Top);
            // Three houses in the typed community, and none from other communities.
            Assert.Contains("list (3 items)", App.Text);
            Assert.Contains("label \"920万\"", App.Text);
            Assert.DoesNotContain("汤臣一品", App.Text);

            TapRow("920万");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            Assert.Contains("label \"ES3002\"", App.Text);
            // The detail shows the price with a space before 万, unlike the list.
            Assert.Contains("label \"920 万\"", App.Text);
        }

        [Fact]
        public void My_listings_search_picks_a_community_and_shows_my_houses_there()
        {
            StartSignedIn();
            Tap("我的房源");
            Tap("topSearch");
            // Fully qualified because the my-listings search is a different page type from the 房源
            // tab's SearchHouseSourcePage.
            Assert.IsType<FenviVex.Pages.HouseSource.SearchHouseSource.SearchHouseSourcePage>(App.Top);
            Type("sis智能搜索", "淮海");
            TapRow("淮海公寓");
            Assert.IsType<FenviVex.Pages.HouseSource.SearchHouseSource.SearchHouseSourceResultPage>(App.Top);
            Assert.Contains("list (1 items)", App.Text);
            Assert.Contains("label \"450万\"", App.Text);

            Tap("\"户型\"");
            TapRow("三室");
            Assert.Contains("label \"暂无可查询房源!\"", App.Text);       // my house there has two rooms
            Tap("\"户型\"");
            TapRow("二室");
            Assert.Contains("label \"450万\"", App.Text);
            Assert.DoesNotContain("暂无可查询房源!", App.Text);
            // The sort icon is shown once the filtered list has results.
            Assert.Contains("image sort.png", App.Text);

            Run("back");
            Tap("\"二手房\"");                                             // now 出租房
            // The box still holds the earlier keyword, so it is located by that text.
            Type("淮海", "淮海");
            TapRow("淮海公寓");
            Assert.Contains("label \"8500元/月\"", App.Text);
            Tap("\"户型\"");
            TapRow("一室");
            Assert.Contains("label \"暂无可查询房源!\"", App.Text);       // my rental there has three rooms
            Tap("\"户型\"");
            TapRow("三室");
            Assert.Contains("label \"8500元/月\"", App.Text);
            Assert.DoesNotContain("暂无可查询房源!", App.Text);
            Tap("\"户型\"");
            // 不限 lifts the room filter and the rental stays.
            TapRow("不限");
            Assert.Contains("label \"8500元/月\"", App.Text);
        }

        [Fact]
        public void My_listings_search_toggled_to_rent_and_back_shows_each_sides_price_tab()
        {
            StartSignedIn();
            Tap("我的房源");
            Tap("topSearch");
            Type("sis智能搜索", "300");                                  // no community: my houses numbered 300x
            Assert.IsType<FenviVex.Pages.HouseSource.SearchHouseSource.SearchHouseSourceResultPage>(App.Top);
            Assert.Contains("label \"680万\"", App.Text);

            Tap("pullImgV");                                              // now 出租房
            Assert.Contains("label \"8500元/月\"", App.Text);
            // On the rent side, the price tab reads 租价 instead of 总价.
            Assert.Contains("label \"租价\"", App.Text);
            Assert.DoesNotContain("label \"总价\"", App.Text);

            Tap("pullImgV");                                              // back to 二手房, already loaded
            Assert.Contains("label \"680万\"", App.Text);
            Tap("\"总价\"");
            // The sale ranges and the 万/套 unit come back; no rent range is left over.
            Assert.Contains("label \"300万以下\"", App.Text);
            Assert.DoesNotContain("5000元以下", App.Text);
            Assert.Contains("label \"万/套\"", App.Text);
        }

        [Fact]
        public void My_listings_search_opened_on_rent_toggles_to_sale_and_sorts_by_total_price()
        {
            StartSignedIn();
            Tap("我的房源");
            // The search is opened from the rent side of my listings.
            Tap("\"出租房\"");
            Tap("topSearch");
            Type("sis智能搜索", "300");
            Assert.Contains("label \"8500元/月\"", App.Text);

            Tap("pullImgV");                                              // the first tap switches to 二手房
            Assert.Contains("label \"二手房\"", App.Text);
            Assert.Contains("label \"680万\"", App.Text);
            Tap("sort.png");
            TapRow("总价由低到高");
            // App.Text is the failure message; both checks together require the prices in
            // ascending order.
            Assert.True(App.Text.IndexOf("label \"450万\"") < App.Text.IndexOf("label \"680万\""), App.Text);
            Assert.True(App.Text.IndexOf("label \"680万\"") < App.Text.IndexOf("label \"1500万\""), App.Text);
        }
    }

    public class MyListingsTests : HouseTest
    {
        public MyListingsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void My_listings_show_only_my_second_hand_houses_and_open_their_detail()
        {
            StartSignedIn();
            Tap("我的房源");
            Assert.IsType<FenviVex.Pages.HomePageMe.MeHousePage>(App.Top);
            Assert.Contains("label \"450万\"", App.Text);
            Assert.Contains("label \"1500万\"", App.Text);
            Assert.DoesNotContain("label \"920万\"", App.Text);   // agent02's house

            TapRow("450万");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            Assert.Contains("label \"ES3003\"", App.Text);

            Run("back");
            Tap("\"总价\"");
            TapRow("800万以上");                                  // an open top end (High 999999999)
            Assert.Contains("list (1 items)", App.Text);
            Assert.Contains("label \"1500万\"", App.Text);
            Tap("\"户型\"");
            TapRow("二室");
            Assert.Contains("list (0 items)", App.Text);                    // no two-room house above 800万
        }
    }

    // Also covers the forced follow-up after reading an owner's number.
    public class HouseContactTests : HouseTest
    {
        public HouseContactTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Calling_the_owner_dials_the_full_number_and_forces_a_follow_up()
        {
            OpenFirstHouse();
            // Records(1) reads the second 共N条 count on the detail; it is taken before the call so
            // the end can check that it grew by exactly one.
            int followUps = Records(1);
            // The map icon opens a web page; back returns to the detail.
            Run("tap " + App.Number("map.png"));
            Assert.Contains("web https://api.map.baidu.com/marker?location=31.2183,121.4778", App.Text);   // the community's map
            Run("back");
            Tap("去联系");
            Assert.Contains("label \"张先生\"", App.Text);
            // The contacts list does not show the owner's number.
            Assert.DoesNotContain("13912343001", App.Text);
            Run("tap " + (App.Number("label \"业主\"") + 1));     // the row's phone icon
            Assert.Contains("dialog: [alert] 13912343001 (拨打 | 取消)", App.Text);   // fetched: the list hides it
            Run("answer 拨打");
            Assert.Contains("[dial] 13912343001", App.Lines);

            // Back to the list; opening any house there is blocked until the follow-up is written.
            Run("back");
            TapRow("70m²,5/18层");
            Assert.Contains("存在查看业主后未写跟进的操作，请先填写房源跟进", App.Text);
            Run("answer 确定");
            Assert.IsType<WriteFollowUpPage>(App.Top);
            Assert.DoesNotContain("return_new.png", App.Text);        // forced: no way back

            Run("type " + App.Number("editor ()") + " " + "业主说下周可以看房");
            Tap("\"提交\"");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            // Exactly one follow-up record was added.
            Assert.Equal(followUps + 1, Records(1));
        }

        [Fact]
        public void Closing_the_contacts_after_a_later_call_still_forces_a_follow_up()
        {
            OpenFirstHouse();
            Tap("去联系");
            Run("tap " + (App.Number("list (") - 1));                 // the mask: closed without a call
            Assert.DoesNotContain("dialog:", App.Text);

            Tap("去联系");
            // The element right after the 业主 label is the row's phone icon.
            Run("tap " + (App.Number("label \"业主\"") + 1));
            Run("answer 拨打");
            // Closing through the mask after the call triggers the forced follow-up.
            Run("tap " + (App.Number("list (") - 1));
            Assert.Contains("dialog: [alert] 存在查看业主后未写跟进的操作，请先填写房源跟进 (确定)", App.Text);
            Run("answer 确定");
            Run("type " + App.Number("editor ()") + " " + "业主没接，明天再打");
            Tap("\"提交\"");
            Assert.IsType<SecondHandDetailPage>(App.Top);
        }
    }

    public class HouseFollowUpTests : HouseTest
    {
        public HouseFollowUpTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Follow_up_needs_content_then_shows_in_the_records()
        {
            OpenFirstHouse();
            Tap("\"写跟进\"");
            Assert.IsType<WriteFollowUpPage>(App.Top);
            // An empty follow-up is refused with a toast, and the page stays open.
            Tap("\"提交\"");
            Assert.Contains("[toast] 请输入跟进内容", App.Lines);
            Assert.IsType<WriteFollowUpPage>(App.Top);

            Run("type " + App.Number("editor ()") + " " + "业主同意降价十万");
            Tap("\"提交\"");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            // The new text shows on the records page.
            Tap("跟进记录");
            Assert.IsType<RecordInformationPage>(App.Top);
            Assert.Contains("label \"业主同意降价十万\"", App.Text);
        }
    }

    public class HouseRecordsTests : HouseTest
    {
        public HouseRecordsTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Records_page_shows_follow_ups_and_viewings_of_the_house()
        {
            OpenFirstHouse();
            Tap("跟进记录");
            Assert.IsType<RecordInformationPage>(App.Top);
            Assert.Contains("label \"业主确认价格可小刀，周末可看房\"", App.Text);
            Assert.Contains("label \"陈小红\"", App.Text);

            // The viewing tab shows the viewing entries, and the follow-up text is gone.
            Tap("\"带看\"");
            Assert.Contains("image RIPcircle.png", App.Text);
            Assert.Contains("label \"新天地店\"", App.Text);
            Assert.DoesNotContain("业主确认价格可小刀", App.Text);

            Run("back");                                                    // a rental house's viewings
            Run("back");
            // Switches the 房源 tab to its rental list.
            Tap("出租房");
            TapRow("8500元/月");
            Tap("跟进记录");
            Tap("\"带看\"");
            Assert.Contains("label \"2026-12-07\"", App.Text);
        }
    }

    public class HouseViewingTests : HouseTest
    {
        public HouseViewingTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Viewing_needs_a_customer_then_is_recorded_on_the_house()
        {
            OpenFirstHouse();
            // Records(0) is the first 共N条 count, the viewing total.
            int viewings = Records(0);
            Tap("录带看");
            Assert.IsType<HouseTapLookPage>(App.Top);
            // Finishing without a customer is refused with a toast.
            Tap("完成");
            Assert.Contains("[toast] 请选择客源!", App.Lines);

            Tap("请选择");
            Type("请输入客户姓名或电话搜索", "李");
            Tap("李女士");
            Assert.IsType<HouseTapLookPage>(App.Top);
            Assert.Contains("label \"李女士-QG4001\"", App.Text);
            // Index 0 of the picker is 首看, a first viewing.
            Run("pick " + App.Number("首看 | 1 复看") + " 0");
            Type("请输入带看单号", "DK20261213");
            Run("type " + App.Number("editor ()") + " 客户满意采光");
            Tap("完成");
            Assert.Contains("[toast] 带看录入成功", App.Lines);
            Assert.IsType<SecondHandDetailPage>(App.Top);
            // Exactly one viewing was added to the total.
            Assert.Equal(viewings + 1, Records(0));
        }
    }

    public class HousePhotoTests : HouseTest
    {
        public HousePhotoTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Tapping_a_photo_opens_the_browser_by_category_and_saves_to_the_album()
        {
            OpenFirstHouse();
            // Tapping a photo opens the browser on that photo.
            Tap("3001-2.png");
            Assert.IsType<PhonoBrowserPage>(App.Top);
            Assert.Contains("carousel (2 items", App.Text);
            Assert.Contains("label \"室内图(2)\"", App.Text);
            Assert.Contains("label \"外景图(0)\"", App.Text);
            Assert.Contains("label \"卧室\"", App.Text);              // the shown photo's name
            Assert.Matches("label \"1\"\\s+\\d+ label \"/\"\\s+\\d+ label \"2\"", App.Text);   // not swiped: at 1/2
            Run("back");
            Run("item " + App.Number("carousel") + " 1");             // swiped to the second photo
            Tap("3001-1.png");
            // The carousel reports its position as "at 1", the second photo.
            Assert.Contains("carousel (2 items, at 1)", App.Text);
            Assert.Contains("label \"客厅\"", App.Text);
            Assert.Matches("label \"2\"\\s+\\d+ label \"/\"\\s+\\d+ label \"2\"", App.Text);

            // Saving writes the shown photo to the album folder.
            Tap("downloadimg.png");
            Assert.Contains("[toast] 保存图像成功！", App.Lines);
            // Exactly one file in DataFolder's album folder shows that only the one save was
            // written.
            Assert.Single(Directory.GetFiles(Path.Combine(DataFolder, "album")));
        }
    }

    public class HouseSurveyPhotoTests : HouseTest
    {
        public HouseSurveyPhotoTests(ApiFixture api) : base(api) { }

        /// <summary>A small PNG in the data folder, for the camera to hand over.</summary>
        string WriteRoomPhoto()
        {
            // CreateDirectory makes DataFolder if it is missing and returns it, so the write
            // cannot fail on a missing folder.
            var png = Path.Combine(Directory.CreateDirectory(DataFolder).FullName, "room.png");
            File.WriteAllBytes(png, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAACgAAAAeCAIAAADRv8uKAAAAK0lEQVR4nO3NMQ0AAAgDsGlCE2KRhQw4mvRvputExGKxWCwWi8VisVj8N149iWj7EiSvqAAAAABJRU5ErkJggg=="));
            return png;
        }

        [Fact]
        public void A_camera_photo_uploads_to_a_room_and_shows_on_the_house()
        {
            // The file is written before the app starts, so it is ready for the camera step.
            var png = WriteRoomPhoto();
            StartSignedIn();
            Tap("我的房源");
            TapRow("淮海公寓-1号楼");
            Assert.Contains("label \"ES3003\"", App.Text);
            Tap("editClient.png");
            Tap("上传实勘");
            Assert.IsType<EditHouseImgPage>(App.Top);
            // The room page counts photos against a limit of 15; two exist before the upload.
            Assert.Contains("label \"(2/15)\"", App.Text);
            TapRow("厨房");
            Assert.IsType<Edit_SurveyImagePage>(App.Top);
            Assert.Contains("label \"请上传厨房图\"", App.Text);
            // The photo path is set before the add button and the 拍照 answer, which hand that file
            // over as the camera's shot.
            Run("photo " + png);
            Tap("addImage.png");
            Run("answer 拍照");
            Tap("\"保存\"");
            Assert.Contains("dialog: [alert] 保存成功 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<EditHouseImgPage>(App.Top);
            // The kitchen count and the total both go up by one after the save.
            Assert.Contains("label \"厨房(1)\"", App.Text);
            Assert.Contains("label \"(3/15)\"", App.Text);

            Run("back");
            // The house detail carousel now holds three photos.
            Assert.Contains("carousel (3 items", App.Text);
            Assert.Contains("/devstoreaccount1/", App.Text);            // the new photo is in the blob store
        }

        [Fact]
        public void A_photo_that_cannot_be_uploaded_is_reported_and_not_as_saved()
        {
            var png = WriteRoomPhoto();
            var bad = Path.Combine(DataFolder, "room.jpg");
            File.WriteAllText(bad, "not a picture");                       // a file the platform cannot read as a photo
            StartSignedIn();
            Tap("我的房源");
            TapRow("汤臣一品-1号楼");
            Tap("editClient.png");
            Tap("上传实勘");
            TapRow("厨房");
            Assert.IsType<Edit_SurveyImagePage>(App.Top);
            // The unreadable file is added first and the readable one second, so one save handles
            // both.
            Run("photo " + bad);
            Tap("addImage.png");
            Run("answer 拍照");
            Run("photo " + png);
            Tap("addImage.png");
            Run("answer 拍照");
            Tap("\"保存\"");
            // One failed image gives the partial-failure alert, not the success alert.
            Assert.Contains("dialog: [alert] 部分图片处理失败! (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<EditHouseImgPage>(App.Top);
            Assert.Contains("label \"厨房(1)\"", App.Text);             // the readable photo is kept
        }
    }

    public class HouseEditTests : HouseTest
    {
        public HouseEditTests(ApiFixture api) : base(api) { }

        [Fact]
        public void Edited_price_is_saved_and_shown_on_the_detail()
        {
            OpenFirstHouse();
            Tap("editClient.png");
            Tap("编辑房源");
            Assert.IsType<EditSecondHouseSourMsgPage>(App.Top);
            Assert.Empty(App.Lines.Where(l => l.StartsWith("[toast]")));   // the loaded area and price pass
            // The price entry is found by its current value, 680.
            Run("type " + App.Number("entry \"680\"") + " 700");
            Tap("\"保存\"");
            Assert.Contains("dialog: [alert] 温馨提示 保存成功 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            Assert.Contains("label \"700 万\"", App.Text);
            // Unit price follows from the new total: 7,000,000 元 over 70 m² is 100000 元/平.
            Assert.Contains("label \"100000 元/平\"", App.Text);

            Tap("editClient.png");                                     // the price back, for the other tests
            Tap("编辑房源");
            Run("type " + App.Number("entry \"700\"") + " 680");
            Tap("\"保存\"");
            Run("answer 确定");
            Assert.Contains("label \"680 万\"", App.Text);
        }
    }

    public class HouseAddTests : HouseTest
    {
        public HouseAddTests(ApiFixture api) : base(api) { }

        /// <summary>
        /// Defaults lead to a residential house in one community; the shop test passes its own
        /// type, search text and community.
        /// </summary>
        void ToHouseInput(string type = "住宅", string search = "张江", string community = "张江汤臣豪园")
        {
            StartSignedIn();
            Run("tab 1");
            Tap("topAdd.png");
            Assert.IsType<RealEstateInfoPage>(App.Top);
            Tap("下一步");
            // Going on without a property type is refused with a toast.
            Assert.Contains("[toast] 请选择物业类型", App.Lines);

            Tap("物业类型");
            // The type list is open once 写字楼 shows.
            Assert.Contains("label \"写字楼\"", App.Text);
            Tap("\"" + type + "\"");
            Tap("所在楼盘");
            Type("请输入楼盘名称进行搜索", search);
            Tap("\"" + community + "\"");
            Assert.Contains("label \"" + community + "\"", App.Text);
            Tap("下一步");
            Assert.IsType<HouseInputPage>(App.Top);
        }

        [Fact]
        public void Property_type_is_required_and_the_community_search_leads_to_the_house_input()
        {
            ToHouseInput();
            Assert.Contains("label \"浦东新区-张江\"", App.Text);
        }

        [Fact]
        public void A_sale_house_is_added_and_its_detail_opens()
        {
            ToHouseInput();
            // The floor picker is found by its first option; index 15 shows on the detail as 11层.
            Run("pick " + App.Number("[0 -5") + " 15");
            // Index i of the total-floors picker shows i+1, so index 17 gives 共18层.
            Run("pick " + App.Number("[0 1 | 1 2 | 2 3") + " 17");
            Type("请输入栋座号", "3号楼");
            Type("请输入房号", "1101");
            Tap("下一步");
            Tap("\"精装\"");
            Tap("\"南\"");
            Assert.IsType<BaseInfoPage>(App.Top);
            // The first empty entry takes the area (88) and the next the price (650).
            Run("type " + App.Number("entry ()") + " 88");
            Run("type " + App.Number("entry ()") + " 650");
            // The rooms picker is found by its nine options; the hall and toilet pickers are
            // numbered two and four after it.
            int rooms = App.Number("[0 1 | 1 2 | 2 3 | 3 4 | 4 5 | 5 6 | 6 7 | 7 8 | 8 9]");
            Run("pick " + rooms + " 1");                                 // 2室
            Run("pick " + (rooms + 2) + " 1");                           // 1厅
            Run("pick " + (rooms + 4) + " 1");                           // 1卫
            Tap("录入业主信息");
            Assert.IsType<OwnerPage>(App.Top);
            Run("type " + App.Number("entry ()") + " 赵");
            // Index 0 of the relation picker is 业主.
            Run("pick " + App.Number("[0 业主") + " 0");
            Run("type " + App.Number("entry ()") + " 13800001234");
            Tap("\"完成\"");
            Assert.IsType<SucessPage>(App.Top);
            // The success page shows the new house code, which starts with ES.
            Assert.Contains("label \"ES", App.Text);
            Assert.Contains("/img/ad/ad03.png", App.Text);
            Tap("查看详情");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            Assert.Contains("label \"650 万\"", App.Text);
            Assert.Contains("label \"11层,共18层\"", App.Text);
        }

        [Fact]
        public void A_shop_is_added_with_its_trade_shown_on_the_detail()
        {
            ToHouseInput("商铺", "陆家", "陆家嘴商务广场");
            Type("请输入栋座号", "A座");
            Type("请输入房号", "105");
            Tap("下一步");
            // A shop goes on to the trade page instead of the decoration and orientation choices.
            Assert.IsType<ShopTradePage>(App.Top);
            Tap("\"零售\"");
            Tap("\"商品房\"");
            Run("type " + App.Number("entry ()") + " 60");
            Run("type " + App.Number("entry ()") + " 300");
            Tap("录入业主信息");
            Run("type " + App.Number("entry ()") + " 钱");
            Run("pick " + App.Number("[0 业主") + " 0");
            Run("type " + App.Number("entry ()") + " 13800005678");
            Tap("\"完成\"");
            Tap("查看详情");
            Assert.IsType<SecondHandDetailPage>(App.Top);
            // The detail shows the chosen trade under 行业.
            Assert.Contains("label \"行业:\"", App.Text);
            Assert.Contains("label \"零售\"", App.Text);
        }
    }

    public class HouseApplyTests : HouseTest
    {
        public HouseApplyTests(ApiFixture api) : base(api) { }

        [Fact]
        public void A_non_circulating_house_is_found_applied_for_and_listed_in_the_records()
        {
            StartSignedIn();
            Tap("房源申请");
            Assert.IsType<HouseApplyPage>(App.Top);
            Tap("物业类型");
            Tap("\"住宅\"");
            Tap("\"小区\"");
            Type("请输入小区或商圈名称搜索", "翠湖");
            Tap("\"翠湖天地\"");
            Type("请输入栋座号", "1号楼");
            Tap("\"搜索\"");
            // Searching without a room number is refused with a toast.
            Assert.Contains("[toast] 请选择或输入房源的房号！", App.Lines);

            Type("请输入房号", "501");
            Tap("\"搜索\"");
            // A house that already circulates cannot be applied for, and the page stays.
            Assert.Contains("[toast] 该房源已经是流通房源了", App.Lines);
            Assert.IsType<HouseApplyPage>(App.Top);

            // The room entry still shows 501 and is found by that text to retype it.
            Type("entry \"501\"", "1202");
            Tap("\"搜索\"");
            Assert.IsType<ApplyForHousePage>(App.Top);
            Assert.Contains("label \"ES3010 - 翠湖天地\"", App.Text);
            // The apply page shows the status change that is requested.
            Assert.Contains("label \"将  带租约暂停  变更为  流通\"", App.Text);
            Tap("发起申请");
            Assert.IsType<HouseApplySuccessPage>(App.Top);

            Run("back");
            Run("back");
            // Two backs return to the apply page, whose record icon lists the applications.
            Tap("applyforhouserecord.png");
            Assert.IsType<HouseApplyRecordPage>(App.Top);
            // The records list holds two applications, including the new one for ES3010, still
            // unhandled.
            Assert.Contains("list (2 items)", App.Text);
            Assert.Contains("label \"ES3010\"", App.Text);
            Assert.Contains("label \"未处理\"", App.Text);
        }
    }
}
