// Issue 4: the app's own service classes (resolved from FreshIOC after App.ConfigIoC, as its page models get
// them) against the stand-in API: signing in, lists and searches, adding and editing, the answers the app
// reads as errors, and a picture through the app's own WindowsAzure.Storage upload to Azurite.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using FenviVex.Helpers;
using FenviVex.Models.ClientSource;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using FenviVex.Services.MyHouseAndCustomers;
using FreshMvvm;
using Xunit;

namespace FenviVex.Tests
{
    public class ApiSignInTests : AppTest
    {
        public ApiSignInTests(ApiFixture api) : base(api) { }

        [Fact]
        public async Task Sign_in_stores_the_agents_values_and_a_stale_token_reads_as_the_servers_message()
        {
            StartSignedIn();
            var me = await FreshIOC.Container.Resolve<ILoginService>().GetToken("agent01", "123456");
            Assert.True(me.IsOK && me.Token.Length > 0, me.ErrorMessage);
            Assert.Equal((me.UserId, "王小明", "13800000001", "FV1001", "上海", me.AvatarUrl),
                (Settings.UserId, Settings.Name, Settings.Mobile, Settings.CccnCode, Settings.City, Settings.Head));

            var myHouses = FreshIOC.Container.Resolve<IMyHouseService>();
            Assert.True((await myHouses.GetSecondScreening()).IsOK);
            Settings.Token = "stale";
            Assert.Equal("登录已失效，请重新登录", (await myHouses.GetSecondScreening()).ErrorMessage);
        }
    }

    public class ApiListAndSearchTests : AppTest
    {
        public ApiListAndSearchTests(ApiFixture api) : base(api) { }

        [Fact]
        public async Task House_list_takes_the_filter_and_customer_search_finds_by_name()
        {
            await ApiServiceSteps.As02(Start);
            var houses = await FreshIOC.Container.Resolve<IHouseSourceService>().GetHouse(0,
                new HouseListFilter { TradeType = 1, RealtyType = 1201, StartSaleSumPrice = 600, EndSaleSumPrice = 800 });
            var nums = houses.items.Select(h => h.realtyNum).ToList();
            Assert.Contains("ES3001", nums);
            Assert.Contains("ES3010", nums);
            Assert.DoesNotContain("ES3002", nums);                 // 920万
            Assert.DoesNotContain("ES3003", nums);                 // 450万

            var found = await FreshIOC.Container.Resolve<IClientSourceServices>().GetClientSource(
                new ClientParam { BizRealtyType = 1301, listTradeType = new() { 1 }, LikeCondition = "李女士" }, 0);
            var row = Assert.Single(found.items);
            Assert.Equal(("QG4001", "李女士", "500", "800"), (row.customerCode, row.customerName, row.salePriceStart, row.salePriceEnd));
        }
    }

    public class ApiAddThenSeeTests : AppTest
    {
        public ApiAddThenSeeTests(ApiFixture api) : base(api) { }

        [Fact]
        public async Task Added_customer_is_found_by_search_and_its_follow_up_is_listed()
        {
            await ApiServiceSteps.As02(Start);
            var clients = FreshIOC.Container.Resolve<IClientSourceServices>();
            var (id, name) = await ApiServiceSteps.AddCustomer(clients);

            var found = await clients.GetClientSource(new ClientParam { LikeCondition = name }, 0);
            var row = Assert.Single(found.items);
            Assert.Equal((id, "300", "450", "求购"), (row.customerID, row.salePriceStart, row.salePriceEnd, row.strTradeType));

            var type = (await clients.GetFollowUpTypeDataFunc()).Rootitems.First();
            var added = await clients.PostFollowUpDataFunc(new AddFollowUpPostModel
            { auditSourceID = id, followRegisterType = type.key, tradeType = 1, businessType = 1301, message = "电话回访客户看房意向" });
            Assert.Equal(0, added.returnState);
            var records = await clients.GetCustomerDetailFollowUpListDataFunc(id, 0);
            var record = Assert.Single(records.items);
            Assert.Equal(("电话回访客户看房意向", type.value, "陈小红"), (record.content, record.followRegisterName, record.employeeName));
        }

        [Fact]
        public async Task Missing_contact_or_name_comes_back_as_returnState_and_errorMsg()
        {
            await ApiServiceSteps.As02(Start);
            var clients = FreshIOC.Container.Resolve<IClientSourceServices>();
            var noContact = await clients.AddCustomer(new AddClientData { TradeType = 1, BizRealtyType = 1301 });
            Assert.True(noContact.IsOK);                             // the call went through: the app reads the answer
            Assert.Equal((1, "请填写客户联系人"), (noContact.returnState, noContact.errorMsg));

            var noName = await clients.AddCustomer(new AddClientData
            {
                TradeType = 1, BizRealtyType = 1301,
                BizContactorList = new() { new AddClientData.BizContactor { ContactorPhone = "13912345678", IsMain = true } },
            });
            Assert.Equal((1, "请填写客户姓名"), (noName.returnState, noName.errorMsg));
        }
    }

    public class ApiEditThenSeeTests : AppTest
    {
        public ApiEditThenSeeTests(ApiFixture api) : base(api) { }

        [Fact]
        public async Task Edited_customer_shows_the_new_values_in_its_detail()
        {
            await ApiServiceSteps.As02(Start);
            var clients = FreshIOC.Container.Resolve<IClientSourceServices>();
            var (id, name) = await ApiServiceSteps.AddCustomer(clients);

            // as EditRentalDetailPageModel sends it: the whole form, with an empty contact list
            var edited = await clients.EditCustomer(new EditCustomerDto
            {
                CustomerID = id, TradeType = 1, BizRealtyType = 1301, SalePriceStart = 400, SalePriceEnd = 600,
                RoomNumStart = 2, RoomNumEnd = 3, Memo = "改为两到三室", BizContactorList = new(),
            });
            Assert.Equal((0, true), (edited.returnState ?? -1, edited.IsOK));

            var detail = (await clients.GetCustomerDetailById(id)).returnData;
            Assert.Equal((400d, 600d, 2, 3, "改为两到三室", name),
                (detail.salePriceStart, detail.salePriceEnd, detail.roomNumStart, detail.roomNumEnd, detail.memo, detail.customerName));
        }
    }

    public class ApiBlobTests : AppTest
    {
        public ApiBlobTests(ApiFixture api) : base(api) { }

        [Fact]
        public async Task Avatar_goes_to_blob_storage_and_reads_back_from_the_url_the_app_keeps()
        {
            Directory.CreateDirectory(DataFolder);
            var photo = Path.Combine(DataFolder, "face.png");
            File.WriteAllBytes(photo, Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEUlEQVR4nGO4sCABK2IYWhIAb2t0AWClKGQAAAAASUVORK5CYII="));
            Start();                                             // agent02, so agent01's seeded avatar stays for other tests
            Run("item " + App.Number("carousel") + " 3");
            Tap("tap-area");
            SignIn("agent02", "654321");
            Run("tab 3");
            Run("photo " + photo);
            Run("tap " + App.Number("image http"));               // MePageModel.ChooseHead: uploadSettings, blob upload, user/avatar
            Run("answer 相册");
            Assert.Contains("dialog: [alert] 成功上传头像 (确定)", App.Text);

            var stored = Settings.Head;
            Assert.Contains("/devstoreaccount1/avatar/", stored);
            var sent = FreshIOC.Container.Resolve<IPlatformService>().ResizeImage(File.ReadAllBytes(photo), 200, 200, 80);
            using var http = new HttpClient();
            Assert.Equal(sent, await http.GetByteArrayAsync(stored));
            var again = await FreshIOC.Container.Resolve<ILoginService>().GetToken("agent02", "654321");
            Assert.Equal(stored, again.AvatarUrl);                 // the server keeps the new address too
        }
    }

    /// <summary>What the service tests above share: signing in as agent02 through LoginService (agent01's
    /// pending follow-ups, which other tests may leave behind, would narrow its lists), and adding a customer.</summary>
    static class ApiServiceSteps
    {
        public static async Task As02(Func<Stubs.Host.HostSession> start)
        {
            start();
            var user = await FreshIOC.Container.Resolve<ILoginService>().GetToken("agent02", "654321");
            Assert.True(user.IsOK, user.ErrorMessage);
            Settings.Token = user.Token;
        }

        public static async Task<(int id, string name)> AddCustomer(IClientSourceServices clients)
        {
            var tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            var phone = "139" + (Math.Abs(tag.GetHashCode()) % 100000000).ToString("D8");
            var added = await clients.AddCustomer(new AddClientData
            {
                TradeType = 1, BizRealtyType = 1301, UseType = 0, SalePriceStart = 300, SalePriceEnd = 450, Memo = "测试",
                BizContactorList = new() { new AddClientData.BizContactor { ContactorName = "测试客户" + tag, ContactorPhone = phone, IsMain = true } },
            });
            Assert.True(added.returnState == 0, added.errorMsg);
            return (Convert.ToInt32(added.returnData.ToString()), "测试客户" + tag);
        }
    }
}
