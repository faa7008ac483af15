// Editing a customer, customer follow-ups, viewings,
// matching houses and picking a phone contact (helpers in CustomerTests.cs).
using System.IO;
using FenviVex.Pages;
using FenviVex.Pages.ClientSource;
using FenviVex.Pages.ClientSource.AddClient;
using FenviVex.Pages.ClientSource.CustomSearchHouse;
using Xunit;

namespace FenviVex.Tests
{
    public class CustomerDetailTests
    {
        // Customer detail › edit.
        public class EditCustomer : CustomerTest
        {
            /// <summary>
            /// The ApiFixture comes from the "app" collection, so every test here talks to the same
            /// in-process server at its BaseUrl.
            /// </summary>
            public EditCustomer(ApiFixture api) : base(api) { }

            /// <summary>
            /// Opens the edit form of the shop buyer 周老板: the 住宅 filter is switched to 商铺 first, so
            /// 周老板's row is on the screen for Tap to find.
            /// </summary>
            void ToShopBuyerEdit()
            {
                ToCustomerTab();
                Tap("住宅");
                PickItem("商铺");
                Tap("周老板");
                Assert.IsType<BuyDetailPage>(App.Top);
                // Tap matches any numbered line containing the text, so the edit icon is found by
                // the image name the screen prints for it.
                Tap("editClient.png");
                Assert.IsType<EditRentalDetailPage>(App.Top);
            }

            [Fact]
            public void Changed_price_and_trade_are_saved()
            {
                ToShopBuyerEdit();
                // Type finds the entry by the text it shows, so "600" and "1000" pick the low and
                // high price fields; the label then reads 700-1200 万.
                Type("entry \"600\"", "700");
                Type("entry \"1000\"", "1200");
                // App.Number returns the number on the first screen line holding "[0 餐饮", and
                // "pick N 1" selects the second item, which the saved detail must show as 零售.
                Run("pick " + App.Number("[0 餐饮") + " 1");
                Tap("完成");

                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.Contains("label \"700-1200 万\"", App.Text);
                Assert.Contains("label \"零售\"", App.Text);
            }

            [Fact]
            public void Area_low_above_high_is_refused()
            {
                ToShopBuyerEdit();
                // Raising the low area from 50 to 200 puts it above the high value, so saving must
                // stop with a toast and keep the edit page on top.
                Type("entry \"50\"", "200");
                Tap("完成");
                // App.Lines holds only what the last command printed, so this checks the toast
                // raised by the 完成 tap itself.
                Assert.Contains("[toast] 面积最小值不能大于最大值!", App.Lines);
                Assert.IsType<EditRentalDetailPage>(App.Top);
            }

            [Fact]
            public void Area_after_a_full_width_space_does_not_crash_the_save()
            {
                ToShopBuyerEdit();
                Type("entry \"50\"", "\u300070");                 // a Chinese IME's space passes the digit filter
                Tap("完成");
                // Any exception caught on the loop is written as an "[error] …" line, so none may
                // appear during the save.
                Assert.DoesNotContain(App.Lines, l => l.StartsWith("[error]"));
                Assert.IsType<EditRentalDetailPage>(App.Top);
            }

            [Fact]
            public void Edit_of_a_buyer_opened_from_my_viewings_shows_on_return()
            {
                StartSignedIn();
                Tap("我的带看");
                Tap("QG4001");
                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.DoesNotContain("豪装", App.Text);
                Tap("editClient.png");
                // Index 3 of the decoration picker is expected to read 豪装 on the detail after
                // saving.
                Run("pick " + App.Number("[0 毛坯") + " 3");
                Tap("请选择");                                        // 厅 and 卫, which the seed leaves unset
                PickRange(1, 1);
                Tap("请选择");
                PickRange(1, 1);
                Tap("完成");

                Assert.IsType<BuyDetailPage>(App.Top);
                Assert.Contains("label \"豪装\"", App.Text);
            }
        }

        // Customer detail › 写跟进 (the forced one after a call is in ViewCustomer).
        public class CustomerFollowUp : CustomerTest
        {
            public CustomerFollowUp(ApiFixture api) : base(api) { }

            [Fact]
            public void Written_follow_up_shows_on_the_detail()
            {
                ToCustomerTab();
                Tap("求租");
                Tap("赵先生");
                Tap("写跟进");
                Assert.IsType<AddFollowUpPage>(App.Top);
                // An empty submit must be refused with a toast before any content is given.
                Tap("提交");
                Assert.Contains("[toast] 请输入跟进内容", App.Lines);

                // Choosing index 1 in the first picker on the screen before the content is
                // written.
                Run("pick " + App.Number("picker") + " 1");
                WriteFollowUp("好的");
                Assert.IsType<RentalDetailPage>(App.Top);
                Assert.Contains("label \"好的\"", App.Text);
            }
        }

        // Customer detail › 录带看 / 带看记录.
        public class CustomerViewings : CustomerTest
        {
            public CustomerViewings(ApiFixture api) : base(api) { }

            [Fact]
            public void Viewing_history_lists_the_houses_seen()
            {
                ToCustomerTab();
                Tap("李女士");
                Tap("带看记录(30天内)");
                Assert.IsType<TapLookHistoryPage>(App.Top);
                Assert.Contains("label \"房源: ES3001-翠湖天地 501\"", App.Text);
                Assert.Contains("带看反馈:客户对户型满意，考虑中", App.Text);
            }

            [Fact]
            public void Viewing_of_a_picked_house_is_recorded()
            {
                ToCustomerTab();
                Tap("李女士");
                Tap("录带看");
                Tap("带看房源");
                Assert.IsType<SelectHousePage>(App.Top);
                // Switching to search by 小区 so the building search entry appears.
                Tap("小区");
                Type("请输入楼盘名称进行搜索", "翠湖");
                Tap("翠湖天地");
                // Picks the first building and then the first unit; the saved house must come back
                // to the viewing form as ES3001.
                Run("pick " + App.Number("[0 1号楼") + " 0");
                Run("pick " + App.Number("[0 501") + " 0");
                Tap("保存");
                Assert.IsType<TapLookPage>(App.Top);
                Assert.Contains("ES3001", App.Text);

                Type("请输入带看编号", "DK1001");
                Run("pick " + App.Number("[0 首看") + " 0");
                // The editor is reached through the raw type command with the number of the first
                // line containing "editor".
                Run("type " + App.Number("editor") + " 客户很满意采光");
                Tap("完成");
                Assert.Contains("[toast] 带看录入成功", App.Lines);
                Assert.IsType<BuyDetailPage>(App.Top);
                // Reopening the history proves the new feedback was stored through the API, not
                // only shown in the form.
                Tap("带看记录(30天内)");
                Assert.Contains("带看反馈:客户很满意采光", App.Text);
            }

            [Fact]
            public void Viewing_without_a_house_is_refused()
            {
                ToCustomerTab();
                Tap("李女士");
                Tap("录带看");
                Assert.IsType<TapLookPage>(App.Top);
                Tap("完成");
                // An open alert is drawn into App.Text as a "dialog:" line with its buttons, until
                // an answer command closes it.
                Assert.Contains("dialog: [alert] 请选择带看房源 (确定)", App.Text);
            }
        }

        // 求购 detail › 匹配二手房源 and 匹配新房源.
        public class MatchHouses : CustomerTest
        {
            public MatchHouses(ApiFixture api) : base(api) { }

            [Fact]
            public void Second_hand_houses_matching_the_buyer_are_listed()
            {
                ToCustomerTab();
                Tap("李女士");
                Tap("匹配二手房源");
                Assert.IsType<MatchSecondPage>(App.Top);
                Assert.Contains("label \"翠湖天地-1号楼\"", App.Text);
                Assert.Contains("label \"680万\"", App.Text);
                // 汤臣 must be absent, so houses that do not match the buyer are filtered out.
                Assert.DoesNotContain("汤臣", App.Text);

                // back returns to the buying detail so the second match button can be tapped.
                Run("back");
                Tap("匹配新房源");                                   // 住宅 (1201) at 元/㎡ from the buyer's budget and area
                Assert.IsType<MatchNewHousePage>(App.Top);
                Assert.Contains("label \"滨江壹号-[陆家嘴]\"", App.Text);
            }

            [Fact]
            public void Matching_rentals_after_calling_an_owner_forces_the_house_follow_up()
            {
                StartSignedIn();
                // The house tab, where calling an owner sets up the follow-up the customer side
                // later demands.
                Run("tab 1");
                PickItem("2室1厅1卫,70m²,5/18层,");
                Tap("去联系");
                // Elements are numbered in screen order; if the 业主 label is number 14, number 15
                // is tapped.
                Run("tap " + (App.Number("label \"业主\"") + 1));        // the owner's phone icon
                // Answers the call dialog with its 拨打 button, which records that the owner was
                // contacted.
                Run("answer 拨打");
                Run("back");

                Run("tab 2");
                Tap("求租");
                Tap("赵先生");
                Tap("匹配出租房");
                Assert.Contains("dialog: [alert] 存在查看业主后未写跟进的操作，请先填写房源跟进 (确定)", App.Text);
                // Dismissing the alert leads to the house follow-up page.
                Run("answer 确定");
                Assert.IsType<FenviVex.Pages.HouseSource.WriteFollowUpPage>(App.Top);
                Run("type " + App.Number("editor ()") + " 业主说下周可以看房");
                Tap("\"提交\"");
            }
        }

        // 通讯录 on the add-customer form.
        public class PickContact : CustomerTest
        {
            public PickContact(ApiFixture api) : base(api) { }

            void ToContactForm()
            {
                ToCustomerTab();
                Tap("topAdd.png");
                Tap("住宅");
                Assert.IsType<AddClientPage>(App.Top);
            }

            [Fact]
            public void Picked_contact_fills_name_and_phone()
            {
                // The contacts file is written before Start, which is the first call to create the
                // data folder, so it must be created here.
                Directory.CreateDirectory(DataFolder);
                // Only the first contact's number contains "139", and its dashes must be gone once
                // it fills the form.
                File.WriteAllText(Path.Combine(DataFolder, "contacts.json"),
                    "[{\"DisplayName\":\"周杰\",\"LastName\":\"周\",\"Phones\":[{\"Number\":\"139-0000-8888\"}]}," +
                    "{\"DisplayName\":\"Alice\",\"LastName\":\"Li\",\"Phones\":[{\"Number\":\"13800001234\"}]}]");
                ToContactForm();
                Tap("通讯录");
                Assert.IsType<ContactsListPage>(App.Top);
                Assert.Contains("label \"Alice\"", App.Text);
                Type("请输入要搜索的联系人或手机号", "139");
                // Searching "139" must hide Alice, whose number 13800001234 does not contain it.
                Assert.DoesNotContain("Alice", App.Text);
                PickItem("周杰");

                Assert.IsType<AddClientPage>(App.Top);
                Assert.Contains("entry \"周杰\"", App.Text);
                Assert.Contains("entry \"13900008888\"", App.Text);
            }

            [Fact]
            public void No_contacts_on_the_phone_gives_a_notice()
            {
                // With no contacts.json in the data folder the picker has nothing to list, which
                // the app reports as an alert.
                ToContactForm();
                Tap("通讯录");
                Assert.Contains("dialog: [alert] 请检查通讯录和通讯录权限 (确定)", App.Text);
                Run("answer 确定");
                Assert.IsType<AddClientPage>(App.Top);
            }

            [Fact]
            public void Contacts_added_after_the_form_opened_are_loaded_and_shown()
            {
                ToContactForm();
                // The file is written after the form is open, so the contacts must be read when
                // 通讯录 is tapped rather than when the form loads.
                File.WriteAllText(Path.Combine(DataFolder, "contacts.json"),
                    "[{\"DisplayName\":\"Alice\",\"LastName\":\"Li\",\"Phones\":[{\"Number\":\"13800001234\"}]}]");
                Tap("通讯录");
                Assert.IsType<ContactsListPage>(App.Top);
                Assert.Contains("label \"Alice\"", App.Text);
            }
        }
    }
}
