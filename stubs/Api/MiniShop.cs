// Stand-in for the app's backend web API: the agent's mini shop (微店): its items, pictures, titles and visit stats.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Stubs.Api
{
    static partial class Routes
    {
        static JsonObject ShopItem(Store s, HttpContext c, int? id) =>
            s.All("miniShop").FirstOrDefault(m => m.I("id") == id && m.S("userId") == c.Uid());

        static JsonArray ShopImages(Store s, JsonObject m)
        {
            var arr = new JsonArray();
            foreach (var i in m.A("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                arr.Add(new JsonObject { ["imageUrl"] = s.Url(i.S("imageUrl")), ["type"] = i.S("type") ?? "", ["id"] = i.I("id") ?? 0 });
            return arr;
        }

        static IResult MessageError(string msg) => Results.Text(System.Text.Json.JsonSerializer.Serialize(new { message = msg }, Store.Opts), "application/json; charset=utf-8", statusCode: 400);

        static async Task<IResult> CreateShopItem(Store s, HttpContext c, int type)
        {
            var b = await c.Request.Body() as JsonObject;
            lock (s.Gate)
            {
                var src = b.S("sourceId");
                int.TryParse(src, out var sid);
                if (type == 1 && s.Find("newHouses", "id", sid) == null) return Http.Text("新房项目不存在", 400);
                if (type != 1 && s.Find("houses", "realtyID", sid) == null) return Http.Text("房源不存在", 400);
                if (s.All("miniShop").Any(m => m.S("userId") == c.Uid() && m.I("type") == type && m.S("sourceId") == src))
                    return Http.Text("该房源已在微店中", 400);
                var id = s.NextId();
                var m = new JsonObject
                {
                    ["id"] = id, ["userId"] = c.Uid(), ["type"] = type, ["sourceId"] = src,
                    ["title"] = b.S("name") ?? "", ["description"] = "", ["totalVisited"] = 0, ["lastVisitedTime"] = "", ["created"] = Http.Now(),
                };
                foreach (var k in new[] { "name", "propertyType", "totalPrice", "unitPrice", "roomType", "totalArea", "architectType", "yearLimit", "decorationType", "toward",
                    "floor", "saleStatus", "tags", "project", "houseFrom", "houseDelegate", "businessCircle", "communityID", "Industry", "Property" })
                    if (b.G(k) != null) m[k] = b.G(k).DeepClone();
                var imgs = new JsonArray();
                foreach (var i in b.A("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    imgs.Add(new JsonObject { ["id"] = s.NextId(), ["imageUrl"] = i.S("imageUrl"), ["type"] = i.S("type") ?? "" });
                m["images"] = imgs;
                if (type == 1 && s.Find("newHouses", "id", sid) is JsonObject p)
                {
                    m["roomTypes"] = RoomTypesOut(s, p);
                    foreach (var k in new[] { "timeOpen", "timeDelivery", "timeAwardDue", "status" }) m[k] = p.S(k) ?? "";
                    m["awardAmount"] = p.I("awardAmount") ?? 0;
                    m["sellingPoint"] = p.S("SellingPoint") ?? ""; m["traffic"] = p.S("Traffic") ?? ""; m["around"] = p.S("Around") ?? "";
                }
                s.Arr("miniShop").Add(m);
                return Http.Text(id.ToString());
            }
        }

        static JsonObject ProjectOut(JsonNode p)
        {
            p ??= new JsonObject();
            return new JsonObject
            {
                ["address"] = p.S("address") ?? "", ["propertyType"] = p.S("propertyType") ?? "", ["roomType"] = p.S("roomType") ?? "",
                ["vendor"] = p.S("vendor") ?? "", ["constructionArea"] = p.D("constructionArea"), ["totalNumber"] = p.I("totalNumber"),
                ["parkingNumber"] = p.I("parkingNumber"), ["parkingRates"] = p.S("parkingRates") ?? "", ["volumeRatio"] = p.D("volumeRatio") ?? 0,
                ["propertyManagementFee"] = p.D("propertyManagementFee") ?? 0, ["propertyCompany"] = p.S("propertyCompany") ?? "", ["id"] = p.I("id") ?? 0,
                ["decorationType"] = p.S("decorationType") ?? "", ["greenRatio"] = p.D("greenRatio") ?? 0, ["housingTypeName"] = p.S("housingTypeName") ?? "",
            };
        }

        static void MapMiniShop(RouteGroupBuilder api, Store s)
        {
            api.MapPost("/minishop/1hand/create", (HttpContext c, HttpRequest r) => CreateShopItem(s, c, 1));
            api.MapPost("/minishop/2hand/create", (HttpContext c, HttpRequest r) => CreateShopItem(s, c, 2));
            api.MapPost("/minishop/rental/create", (HttpContext c, HttpRequest r) => CreateShopItem(s, c, 3));

            api.MapGet("/minishop/info", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var u = c.User();
                    var mine = s.All("miniShop").Where(m => m.S("userId") == c.Uid()).ToList();
                    var uid = u.I("UserId") ?? 0;
                    return Http.Json(new
                    {
                        userFullName = u.S("Name") ?? "", userTitle = u.S("Title") ?? "", userMobile = u.S("Mobile") ?? "",
                        userAvatarUrl = s.Url(u.S("AvatarUrl")), shopUrl = $"http://shop-h5.example?id={uid}&userid={uid}",
                        description = u.S("shopDescription") ?? "",
                        totalVisited = mine.Sum(m => m.I("totalVisited") ?? 0), totalUniqueVisitor = u.I("shopUniqueVisitors") ?? 0,
                        toalFirstHand = mine.Count(m => m.I("type") == 1), totalSecondHand = mine.Count(m => m.I("type") == 2),
                        totalRental = mine.Count(m => m.I("type") == 3), id = uid,
                    });
                }
            });

            api.MapPost("/minishop/updateinfo", async (HttpContext c) =>
            {
                var b = await c.Request.Body();
                var d = b?.S("description");
                if (d == null) return Http.Text("请填写微店介绍", 400);
                lock (s.Gate) c.User()["shopDescription"] = d;
                return Http.Json(true);
            });

            api.MapPost("/minishop/delete/{id?}", (HttpContext c, string id) =>
            {
                lock (s.Gate)
                {
                    var m = int.TryParse(id, out var i) ? ShopItem(s, c, i) : null;
                    if (m == null) return Http.Text("微店中没有该房源", 400);
                    s.Arr("miniShop").Remove(m);
                    return Http.Json(true);
                }
            });

            api.MapGet("/minishop/list", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var type = c.Request.QueryInt("type") ?? 1;
                    var list = s.All("miniShop").Where(m => m.S("userId") == c.Uid() && m.I("type") == type).OrderByDescending(m => m.S("created")).ToList();
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = list.Count,
                        ["items"] = Http.Page(list, c.Request.Page(), m => new JsonObject
                        {
                            ["id"] = m.I("id"), ["name"] = m.S("name") ?? "", ["title"] = m.S("title") ?? "", ["propertyType"] = m.S("propertyType") ?? "",
                            ["roomType"] = m.S("roomType") ?? "", ["totalArea"] = m.D("totalArea") ?? 0, ["floor"] = m.S("floor") ?? "",
                            ["unitPrice"] = m.D("unitPrice") ?? 0, ["totalPrice"] = m.D("totalPrice") ?? 0,
                            ["imageUrl"] = ShopImages(s, m).FirstOrDefault()?.S("imageUrl") ?? "", ["saleStatus"] = m.S("saleStatus") ?? "",
                            ["tags"] = m.G("tags")?.DeepClone() ?? new JsonArray(), ["businessCircle"] = m.S("businessCircle") ?? "",
                        }),
                    });
                }
            });

            api.MapGet("/minishop/{id:int}", (HttpContext c, int id) =>
            {
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, id);
                    if (m == null) return Http.Text("微店中没有该房源", 400);
                    var o = new JsonObject
                    {
                        ["id"] = m.I("id"), ["communityID"] = m.I("communityID"), ["title"] = m.S("title") ?? "", ["description"] = m.S("description") ?? "",
                        ["totalVisited"] = m.I("totalVisited") ?? 0, ["lastVisitedTime"] = m.S("lastVisitedTime") ?? "", ["name"] = m.S("name") ?? "",
                        ["propertyType"] = m.S("propertyType") ?? "", ["totalPrice"] = m.D("totalPrice") ?? 0, ["unitPrice"] = m.D("unitPrice") ?? 0,
                        ["roomType"] = m.S("roomType") ?? "", ["totalArea"] = m.D("totalArea") ?? 0, ["architectType"] = m.S("architectType") ?? "",
                        ["yearLimit"] = m.I("yearLimit") ?? 0, ["decorationType"] = m.S("decorationType") ?? "", ["toward"] = m.S("toward") ?? "",
                        ["floor"] = m.S("floor") ?? "", ["sourceId"] = m.S("sourceId") ?? "", ["saleStatus"] = m.S("saleStatus") ?? "",
                        ["images"] = ShopImages(s, m), ["tags"] = m.G("tags")?.DeepClone() ?? new JsonArray(), ["project"] = ProjectOut(m.G("project")),
                        ["sharableUrl"] = $"http://shop-h5.example#house/{m.I("id")}", ["roomTypes"] = m.G("roomTypes")?.DeepClone() ?? (m.I("type") == 1 && s.Find("newHouses", "id", int.TryParse(m.S("sourceId"), out var pid) ? pid : 0) is JsonObject np ? RoomTypesOut(s, np) : new JsonArray()),
                        ["timeOpen"] = m.S("timeOpen") ?? "", ["timeDelivery"] = m.S("timeDelivery") ?? "", ["awardAmount"] = m.I("awardAmount") ?? 0,
                        ["timeAwardDue"] = m.S("timeAwardDue") ?? "", ["status"] = m.S("status") ?? "", ["houseFrom"] = m.S("houseFrom") ?? "",
                        ["houseDelegate"] = m.S("houseDelegate") ?? "", ["businessCircle"] = m.S("businessCircle") ?? "", ["Industry"] = m.S("Industry") ?? "",
                        ["Property"] = m.S("Property") ?? "", ["sellingPoint"] = m.S("sellingPoint") ?? "", ["traffic"] = m.S("traffic") ?? "", ["around"] = m.S("around") ?? "",
                    };
                    return Http.Json(o);
                }
            });

            api.MapPost("/minishop/updatetitle", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                var t = (b.S("titleOrDescription") ?? "").Trim();
                if (t.Length > 30) return MessageError("标题不能超过30个字");
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, b.I("id"));
                    if (m == null) return MessageError("微店中没有该房源");
                    m["title"] = t;
                    return Http.Json(true);
                }
            });

            api.MapPost("/minishop/updatedesc", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                var t = (b.S("titleOrDescription") ?? "").Trim();
                if (t.Length > 500) return MessageError("描述不能超过500个字");
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, b.I("id"));
                    if (m == null) return MessageError("微店中没有该房源");
                    m["description"] = t;
                    return Http.Json(true);
                }
            });

            api.MapGet("/minishop/stats/time", (HttpContext c) => ShopStats(s, c, byTime: true));
            api.MapGet("/minishop/stats/visit", (HttpContext c) => ShopStats(s, c, byTime: false));

            api.MapPost("/minishop/deleteImage", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonArray;
                var ids = b?.Select(JsonExt.ToInt).Where(i => i != null).ToList() ?? new List<int?>();
                lock (s.Gate)
                {
                    int n = 0;
                    foreach (var m in s.All("miniShop").Where(m => m.S("userId") == c.Uid()))
                    {
                        var imgs = m.A("images");
                        foreach (var i in imgs?.OfType<JsonObject>().Where(i => ids.Contains(i.I("id"))).ToList() ?? new List<JsonObject>()) { imgs.Remove(i); n++; }
                    }
                    return n < ids.Count ? Http.Text("图片不存在", 400) : Http.Json(true);
                }
            });

            api.MapPost("/minishop/AddImage", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                var imgs = b.A("images")?.OfType<JsonObject>().Where(i => !string.IsNullOrWhiteSpace(i.S("imageUrl"))).ToList() ?? new List<JsonObject>();
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, b.I("miniShopHouseId"));
                    if (m == null) return Http.Text("微店中没有该房源", 400);
                    var arr = m.A("images") ?? new JsonArray();
                    m["images"] = arr;
                    foreach (var i in imgs) arr.Add(new JsonObject { ["id"] = s.NextId(), ["imageUrl"] = i.S("imageUrl"), ["type"] = i.S("type") ?? "" });
                    return Http.Json(true);
                }
            });

            api.MapGet("/minishop/GetImages", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, c.Request.QueryInt("MiniHouseId"));
                    if (m == null) return Http.Text("微店中没有该房源", 400);
                    return Http.Json(ShopImages(s, m));
                }
            });

            api.MapGet("/minishop/CommonBool", () => { lock (s.Gate) return Http.Json(s.Data["shareEnabled"]?.GetValue<bool>() ?? true); });
        }

        static IResult ShopStats(Store s, HttpContext c, bool byTime)
        {
            lock (s.Gate)
            {
                var mine = s.All("miniShop").Where(m => m.S("userId") == c.Uid());
                var list = (byTime ? mine.OrderByDescending(m => m.S("lastVisitedTime")) : mine.OrderByDescending(m => m.I("totalVisited") ?? 0)).ToList();
                return Http.Json(new JsonObject
                {
                    ["totalCount"] = list.Count,
                    ["items"] = Http.Page(list, c.Request.Page(), m => new JsonObject
                    {
                        ["id"] = m.I("id"), ["title"] = m.S("title") ?? "", ["name"] = m.S("name") ?? "",
                        ["totalVisited"] = m.I("totalVisited") ?? 0, ["lastVisitedTime"] = m.S("lastVisitedTime") ?? "",
                    }),
                });
            }
        }
    }
}
