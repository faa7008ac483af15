// The mini shop (H5 page and its native edit pages), adding a project to the
// mini shop, browsing and searching new-house projects, reporting a customer to a project.
// Report history and overseas projects are in ReportHistoryAndOverseasTests.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FenviVex.Pages.MiniShop;
using FenviVex.Pages.NewHouse;
using Stubs.Host;
using Xunit;

namespace FenviVex.Tests
{
    /// <summary>
    /// What the new-house, mini-shop and overseas tests share: finding things by the text near them. The tests that send reports
    /// sign in as agent02, so agent01's seeded reports and report messages stay as the other tests expect them.
    /// </summary>
    public abstract class NewHouseTest : AppTest
    {
        protected NewHouseTest(ApiFixture api) : base(api) { }

        List<string> ScreenLines() => App.Text.Split('\n').Select(l => l.TrimEnd('\r')).ToList();
        static bool Numbered(string line) => int.TryParse(line.Trim().Split(' ')[0], out _);
        static int Indent(string line) => line.Length - line.TrimStart().Length;

        /// <summary>Taps the first line showing text below the line showing anchor (or the tap area holding it).</summary>
        protected string TapAfter(string anchor, string text)
        {
            var lines = ScreenLines();
            int from = lines.FindIndex(l => Numbered(l) && l.Contains(anchor));
            Assert.True(from >= 0, "no \"" + anchor + "\" on the screen:\n" + App.Text);
            int at = lines.FindIndex(from, l => Numbered(l) && l.Contains(text));
            Assert.True(at >= 0, "no \"" + text + "\" below \"" + anchor + "\":\n" + App.Text);
            if (!lines[at].EndsWith("(tap)") && !lines[at].Contains(" tap-area"))
            {
                int indent = Indent(lines[at]);
                at = Enumerable.Range(0, at).Reverse().First(i => Numbered(lines[i]) && Indent(lines[i]) < indent && lines[i].Contains("tap-area"));
            }
            return Run("tap " + lines[at].Trim().Split(' ')[0]);
        }

        /// <summary>Types into the first entry or editor below the label showing label.</summary>
        protected string TypeAfter(string label, string value)
        {
            var lines = ScreenLines();
            int from = lines.FindIndex(l => Numbered(l) && l.Contains(label));
            Assert.True(from >= 0, "no \"" + label + "\" on the screen:\n" + App.Text);
            int at = lines.FindIndex(from, l => Numbered(l) && (l.Contains(" entry ") || l.Contains(" editor ")));
            return Run("type " + lines[at].Trim().Split(' ')[0] + " " + value);
        }
    }

    // 工作台 › 我的微店 opens the H5 shop; its 编辑 messages open the native edit pages.
    public class MiniShopTests : NewHouseTest
    {
        public MiniShopTests(ApiFixture api) : base(api) { }

        [Fact]
        public void My_mini_shop_opens_the_signed_in_agents_shop()
        {
            StartSignedIn("agent02", "654321");
            Tap("我的微店");
            Assert.IsType<MiniShopWebViewPage>(App.Top);
            Assert.Contains("web http://shop-h5.example?id=1002&userid=1002", App.Text);
        }

        [Fact]
        public void A_listing_edited_from_the_shop_is_stored()
        {
            var photo = Path.Combine(Directory.CreateDirectory(DataFolder).FullName, "room.png");
            File.WriteAllBytes(photo, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEUlEQVR4nGO4sCABK2IYWhIAb2t0AWClKGQAAAAASUVORK5CYII="));
            StartSignedIn();
            Tap("我的微店");
            Run("js 1 edithousedetail:{\"HouseID\":9301,\"HouseType\":2}");   // what the H5 page's 编辑 sends
            Assert.IsType<MiniShopEditSecondHousePage>(App.Top);
            Assert.Contains("label \"翠湖天地\"", App.Text);
            Assert.Contains("/img/house/3001-1.png", App.Text);            // the shop photo, in 室内图

            Tap("\"标题\"");
            Run("type " + App.Number("editor") + " 翠湖天地南北通透两房");
            Tap("\"保存\"");
            Assert.Contains("label \"翠湖天地南北通透两房\" (tap)", App.Text);
            Run("photo " + photo);
            Run("tap " + App.Number("addImage.png"));
            Run("answer 相册");
            Tap("3001-1.png");                                              // deletes the shop photo
            Tap("\"保存\"");
            Assert.IsType<MiniShopWebViewPage>(App.Top);

            Run("js 1 edithousedetail:{\"HouseID\":9301,\"HouseType\":2}");   // read back from the server
            Assert.Contains("label \"翠湖天地南北通透两房\" (tap)", App.Text);
            Assert.Contains("image (stream)", App.Text);                   // the new photo, from blob storage
            Assert.DoesNotContain("3001-1.png", App.Text);

            Tap("\"标题\"");                                                 // an empty title clears it
            Run("type " + App.Number("editor") + " ");
            Tap("\"保存\"");
            Tap("\"保存\"");
            Run("js 1 edithousedetail:{\"HouseID\":9301,\"HouseType\":2}");
            Assert.Contains("label \"请输入房源标题\" (tap)", App.Text);
        }

        [Fact]
        public void A_shop_photo_that_cannot_be_uploaded_is_not_reported_as_saved()
        {
            var file = Path.Combine(Directory.CreateDirectory(DataFolder).FullName, "room.jpg");
            File.WriteAllText(file, "not a picture");                         // a file the platform cannot read as a photo
            StartSignedIn();
            Tap("我的微店");
            Run("js 1 edithousedetail:{\"HouseID\":9301,\"HouseType\":2}");
            Run("photo " + file);
            Run("tap " + App.Number("addImage.png"));
            Run("answer 相册");
            Tap("\"保存\"");
            Assert.Contains("[toast] 图片上传失败", App.Lines);
            Assert.DoesNotContain("[success] 编辑成功", App.Lines);
        }

        [Fact]
        public void A_rental_the_server_no_longer_has_in_the_shop_is_not_popped_as_deleted()
        {
            StartSignedIn();
            Tap("我的微店");
            // The shop's rental detail (淮海公寓, item 9302), as the native shop list opens it on a row tap.
            HeadlessForms.Loop.Invoke(() => ((FreshMvvm.FreshBasePageModel)App.Top.BindingContext).CoreMethods
                .PushPageModel<FenviVex.PageModels.MiniShop.MiniShopLeaseHouseDetailsPageModel>(9302));
            Run("show");
            Assert.IsType<MiniShopLeaseHouseDetailsPage>(App.Top);
            Tap("房源详情");                                                   // the house itself: take it out of the shop there
            Tap("加入微店");
            Assert.Contains("[toast] 取消加入微店", App.Lines);
            Run("back");

            Tap("more.png");
            Tap("\"删除\"");
            Run("answer 确定");
            Assert.Contains("dialog: [alert] 微店中没有该房源 (确定)", App.Text);
            Run("answer 确定");
            Assert.IsType<MiniShopLeaseHouseDetailsPage>(App.Top);
        }

        [Fact]
        public void The_shops_call_message_dials_and_one_without_a_number_is_refused()
        {
            StartSignedIn();
            Tap("我的微店");
            Run("js 1 call:");
            Assert.Contains("dialog: [alert] 参数不正确 (确认)", App.Text);
            Run("answer 确认");

            Run("js 1 call:13800138000");
            Run("answer 拨打");
            Assert.Contains("[dial] 13800138000", App.Lines);
        }
    }

    // The 加入微店 button on a new-house project adds it to the mini shop and takes it out again.
    public class MiniShopListingTests : NewHouseTest
    {
        public MiniShopListingTests(ApiFixture api) : base(api) { }

        [Fact]
        public void A_project_is_added_to_the_mini_shop_and_removed_again()
        {
            StartSignedIn();
            Tap("新房报备");
            Tap("张江科学城花园-[张江]");
            Assert.IsType<NewHouseDetailPage>(App.Top);
            Assert.Contains("image weidian.png (tap)", App.Text);

            Tap("加入微店");
            Assert.Contains("[toast] 成功加入微店", App.Lines);
            Run("back");
            Tap("张江科学城花园-[张江]");                                    // the server now knows it
            Assert.Contains("image Addshop.png (tap)", App.Text);

            Tap("加入微店");
            Assert.Contains("[toast] 取消加入微店", App.Lines);
            Run("back");
            Tap("张江科学城花园-[张江]");
            Assert.Contains("image weidian.png (tap)", App.Text);

            Run("back");                                                    // a house for sale and rent, from the 出租房 list
            Run("back");
            Run("tab 1");
            Tap("出租房");
            Run("tap " + App.Number("item 0"));                             // 汤臣一品 ES3004, 28000元/月
            Assert.Contains("label \"ES3004\"", App.Text);
            Tap("加入微店");
            Assert.Contains("[toast] 成功加入微店", App.Lines);
            Run("back");
            Run("tap " + App.Number("item 0"));
            Assert.Contains("image Addshop.png", App.Text);
            Tap("加入微店");
            Assert.Contains("[toast] 取消加入微店", App.Lines);
        }
    }

    // 工作台 › 新房报备: the project list, a project's detail and its map, search, the 商圈, 均价 and 开盘时间 filters.
    public class NewHouseBrowseTests : NewHouseTest
    {
        public NewHouseBrowseTests(ApiFixture api) : base(api) { }

        [Fact]
        public void The_list_opens_a_project_and_search_finds_one_by_name()
        {
            StartSignedIn();
            Tap("新房报备");
            Assert.IsType<NewHousePage>(App.Top);
            Assert.Contains("label \"滨江壹号-[陆家嘴]\"", App.Text);
            Assert.Contains("label \"98000元/m²\"", App.Text);

            Tap("滨江壹号-[陆家嘴]");
            Assert.IsType<NewHouseDetailPage>(App.Top);
            Assert.Contains("/img/1hand/5001-1.png", App.Text);             // the photo carousel
            Assert.Matches("label \"1\"\\s+\\d+ label \"/\"\\s+\\d+ label \"2\"", App.Text);   // its counter
            Assert.Contains("label \"98000元/㎡\"", App.Text);
            Assert.Contains("label \"70年\"", App.Text);
            Assert.Contains("label \"A户型\"", App.Text);
            Tap("map.png");
            Assert.Contains("web https://api.map.baidu.com/marker?location=31.2397,121.5055", App.Text);
            Run("back");
            Run("back");

            Tap("请输入楼盘名称...");
            Assert.IsType<SearchNewHousePage>(App.Top);
            Type("请输入楼盘名称...", "张江");
            Assert.IsType<SearchHouseResultPage>(App.Top);
            Assert.Contains("张江科学城花园", App.Text);
            Assert.DoesNotContain("滨江壹号", App.Text);
        }

        [Fact]
        public void A_search_without_match_says_so_and_is_kept_in_the_search_history()
        {
            StartSignedIn();
            Tap("新房报备");
            Tap("请输入楼盘名称...");
            Type("请输入楼盘名称...", "不存在的楼盘");
            Assert.Contains("没有找到相关房源信息,换个词试试吧!", App.Text);

            Run("back");
            Assert.Contains("label \"历史搜索\"", App.Text);
            Assert.Contains("label \"不存在的楼盘\"", App.Text);
        }

        [Fact]
        public void The_business_circle_and_opening_time_filters_narrow_the_list()
        {
            StartSignedIn();
            Tap("新房报备");
            // The stand-in FreshMvvm binds the page before Init (FreshMvvm binds after it), so the filter strip,
            // built only when its ItemsSource is set, comes out empty here; setting the list again builds it.
            HeadlessForms.Loop.Invoke(() =>
            {
                var model = (FenviVex.PageModels.NewHouse.NewHousePageModel)App.Top.BindingContext;
                var tabs = model.FilterList;
                model.FilterList = null;
                model.FilterList = tabs;
                return 0;
            });
            Run("show");

            Tap("\"商圈\"");
            Run("item " + App.Number("list (4 items)") + " 2");                // 不限, 陆家嘴, 张江, 新天地
            Assert.Contains("张江科学城花园-[张江]", App.Text);
            Assert.DoesNotContain("滨江壹号", App.Text);

            Tap("\"商圈\"");
            Run("item " + App.Number("list (4 items)") + " 0");
            Assert.Contains("滨江壹号-[陆家嘴]", App.Text);
            Tap("\"均价\"");
            Assert.Contains("label \"100000元以上\"", App.Text);           // an open top end (high 999999999)

            Tap("\"更多\"");
            Tap("30天以上");
            Tap("确认");
            Assert.DoesNotContain("滨江壹号", App.Text);                        // opened 2026-10-01: no days to opening left
        }
    }

    // 报备 on a new-house project: the form, the receipt page and what the server stored.
    public class NewHouseReportTests : NewHouseTest
    {
        public NewHouseReportTests(ApiFixture api) : base(api) { }

        [Fact]
        public void A_reported_customer_shows_on_the_receipt_and_in_the_history()
        {
            StartSignedIn("agent02", "654321");
            Tap("新房报备");
            TapAfter("滨江壹号-[陆家嘴]", "\"报备\"");
            Assert.IsType<NewHouseReportPage>(App.Top);
            Assert.Contains("label \"滨江壹号-[陆家嘴]\"", App.Text);

            TypeAfter("客户姓名", "赵先生");
            TypeAfter("手机号码", "13912345678");
            Tap("提交客户");
            Assert.IsType<CommitHoseReportPage>(App.Top);
            Assert.Contains("报备完成 等待审核", App.Text);
            Assert.Contains("报备人    ： 陈小红", App.Text);

            Tap("查看历史报备");
            Assert.IsType<HistoryPage>(App.Top);
            Assert.Contains("label \"赵先生\"", App.Text);
        }

        [Fact]
        public void Reporting_from_the_detail_again_keeps_the_project_name()
        {
            StartSignedIn("agent02", "654321");
            Tap("新房报备");
            Tap("滨江壹号-[陆家嘴]");
            Tap("报备客户");
            Assert.Contains("label \"滨江壹号-[陆家嘴]\"", App.Text);
            Run("back");
            Tap("报备客户");
            Assert.IsType<NewHouseReportPage>(App.Top);
            Assert.Contains("label \"滨江壹号-[陆家嘴]\"", App.Text);
            Assert.DoesNotContain("-[陆家嘴]-[陆家嘴]", App.Text);
        }

        [Fact]
        public void An_empty_name_is_refused_and_another_agents_customer_is_turned_down()
        {
            StartSignedIn("agent02", "654321");
            Tap("新房报备");
            TapAfter("滨江壹号-[陆家嘴]", "\"报备\"");
            Tap("提交客户");
            Assert.Contains("dialog: [alert] 请输入客户姓名 (确认)", App.Text);
            Run("answer 确认");

            TypeAfter("客户姓名", "李女士");
            TypeAfter("手机号码", "13600001111");                              // agent01's customer at 滨江壹号
            Tap("提交客户");
            Assert.Contains("[toast] 该客户已被其他经纪人报备", App.Lines);
            Assert.IsType<NewHouseReportPage>(App.Top);
        }
    }
}
