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
            s.All("miniShop").FirstOrDefault(m => m.Int("id") == id && m.Str("userId") == c.Uid());

        static JsonArray ShopImages(Store s, JsonObject m)
        {
            var arr = new JsonArray();
            foreach (var i in m.Arr("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                arr.Add(new JsonObject { ["imageUrl"] = s.Url(i.Str("imageUrl")), ["type"] = i.Str("type") ?? "", ["id"] = i.Int("id") ?? 0 });
            return arr;
        }

        static IResult MessageError(string msg) => Results.Text(System.Text.Json.JsonSerializer.Serialize(new { message = msg }, Store.Opts), "application/json; charset=utf-8", statusCode: 400);

        static async Task<IResult> CreateShopItem(Store s, HttpContext c, int type)
        {
            var b = await c.Request.Body() as JsonObject;
            lock (s.Gate)
            {
                var src = b.Str("sourceId");
                int.TryParse(src, out var sid);
                if (type == 1 && s.Find("newHouses", "id", sid) == null) return Http.Text("新房项目不存在", 400);
                if (type != 1 && s.Find("houses", "realtyID", sid) == null) return Http.Text("房源不存在", 400);
                if (s.All("miniShop").Any(m => m.Str("userId") == c.Uid() && m.Int("type") == type && m.Str("sourceId") == src))
                    return Http.Text("该房源已在微店中", 400);
                var id = s.NextId();
                var m = new JsonObject
                {
                    ["id"] = id, ["userId"] = c.Uid(), ["type"] = type, ["sourceId"] = src,
                    ["title"] = b.Str("name") ?? "", ["description"] = "", ["totalVisited"] = 0, ["lastVisitedTime"] = "", ["created"] = Http.Now(),
                };
                foreach (var k in new[] { "name", "propertyType", "totalPrice", "unitPrice", "roomType", "totalArea", "architectType", "yearLimit", "decorationType", "toward",
                    "floor", "saleStatus", "tags", "project", "houseFrom", "houseDelegate", "businessCircle", "communityID", "Industry", "Property" })
                    if (b.Get(k) != null) m[k] = b.Get(k).DeepClone();
                var imgs = new JsonArray();
                foreach (var i in b.Arr("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    imgs.Add(new JsonObject { ["id"] = s.NextId(), ["imageUrl"] = i.Str("imageUrl"), ["type"] = i.Str("type") ?? "" });
                m["images"] = imgs;
                if (type == 1 && s.Find("newHouses", "id", sid) is JsonObject p)
                {
                    m["roomTypes"] = RoomTypesOut(s, p);
                    foreach (var k in new[] { "timeOpen", "timeDelivery", "timeAwardDue", "status" }) m[k] = p.Str(k) ?? "";
                    m["awardAmount"] = p.Int("awardAmount") ?? 0;
                    m["sellingPoint"] = p.Str("SellingPoint") ?? ""; m["traffic"] = p.Str("Traffic") ?? ""; m["around"] = p.Str("Around") ?? "";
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
                ["address"] = p.Str("address") ?? "", ["propertyType"] = p.Str("propertyType") ?? "", ["roomType"] = p.Str("roomType") ?? "",
                ["vendor"] = p.Str("vendor") ?? "", ["constructionArea"] = p.Num("constructionArea"), ["totalNumber"] = p.Int("totalNumber"),
                ["parkingNumber"] = p.Int("parkingNumber"), ["parkingRates"] = p.Str("parkingRates") ?? "", ["volumeRatio"] = p.Num("volumeRatio") ?? 0,
                ["propertyManagementFee"] = p.Num("propertyManagementFee") ?? 0, ["propertyCompany"] = p.Str("propertyCompany") ?? "", ["id"] = p.Int("id") ?? 0,
                ["decorationType"] = p.Str("decorationType") ?? "", ["greenRatio"] = p.Num("greenRatio") ?? 0, ["housingTypeName"] = p.Str("housingTypeName") ?? "",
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
                    var mine = s.All("miniShop").Where(m => m.Str("userId") == c.Uid()).ToList();
                    var uid = u.Int("UserId") ?? 0;
                    return Http.Json(new
                    {
                        userFullName = u.Str("Name") ?? "", userTitle = u.Str("Title") ?? "", userMobile = u.Str("Mobile") ?? "",
                        userAvatarUrl = s.Url(u.Str("AvatarUrl")), shopUrl = $"http://shop-h5.example?id={uid}&userid={uid}",
                        description = u.Str("shopDescription") ?? "",
                        totalVisited = mine.Sum(m => m.Int("totalVisited") ?? 0), totalUniqueVisitor = u.Int("shopUniqueVisitors") ?? 0,
                        toalFirstHand = mine.Count(m => m.Int("type") == 1), totalSecondHand = mine.Count(m => m.Int("type") == 2),
                        totalRental = mine.Count(m => m.Int("type") == 3), id = uid,
                    });
                }
            });

            api.MapPost("/minishop/updateinfo", async (HttpContext c) =>
            {
                var b = await c.Request.Body();
                var d = b?.Str("description");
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
                    var list = s.All("miniShop").Where(m => m.Str("userId") == c.Uid() && m.Int("type") == type).OrderByDescending(m => m.Str("created")).ToList();
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = list.Count,
                        ["items"] = Http.Page(list, c.Request.Page(), m => new JsonObject
                        {
                            ["id"] = m.Int("id"), ["name"] = m.Str("name") ?? "", ["title"] = m.Str("title") ?? "", ["propertyType"] = m.Str("propertyType") ?? "",
                            ["roomType"] = m.Str("roomType") ?? "", ["totalArea"] = m.Num("totalArea") ?? 0, ["floor"] = m.Str("floor") ?? "",
                            ["unitPrice"] = m.Num("unitPrice") ?? 0, ["totalPrice"] = m.Num("totalPrice") ?? 0,
                            ["imageUrl"] = ShopImages(s, m).FirstOrDefault()?.Str("imageUrl") ?? "", ["saleStatus"] = m.Str("saleStatus") ?? "",
                            ["tags"] = m.Get("tags")?.DeepClone() ?? new JsonArray(), ["businessCircle"] = m.Str("businessCircle") ?? "",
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
                        ["id"] = m.Int("id"), ["communityID"] = m.Int("communityID"), ["title"] = m.Str("title") ?? "", ["description"] = m.Str("description") ?? "",
                        ["totalVisited"] = m.Int("totalVisited") ?? 0, ["lastVisitedTime"] = m.Str("lastVisitedTime") ?? "", ["name"] = m.Str("name") ?? "",
                        ["propertyType"] = m.Str("propertyType") ?? "", ["totalPrice"] = m.Num("totalPrice") ?? 0, ["unitPrice"] = m.Num("unitPrice") ?? 0,
                        ["roomType"] = m.Str("roomType") ?? "", ["totalArea"] = m.Num("totalArea") ?? 0, ["architectType"] = m.Str("architectType") ?? "",
                        ["yearLimit"] = m.Int("yearLimit") ?? 0, ["decorationType"] = m.Str("decorationType") ?? "", ["toward"] = m.Str("toward") ?? "",
                        ["floor"] = m.Str("floor") ?? "", ["sourceId"] = m.Str("sourceId") ?? "", ["saleStatus"] = m.Str("saleStatus") ?? "",
                        ["images"] = ShopImages(s, m), ["tags"] = m.Get("tags")?.DeepClone() ?? new JsonArray(), ["project"] = ProjectOut(m.Get("project")),
                        ["sharableUrl"] = $"http://shop-h5.example#house/{m.Int("id")}", ["roomTypes"] = m.Get("roomTypes")?.DeepClone() ?? (m.Int("type") == 1 && s.Find("newHouses", "id", int.TryParse(m.Str("sourceId"), out var pid) ? pid : 0) is JsonObject np ? RoomTypesOut(s, np) : new JsonArray()),
                        ["timeOpen"] = m.Str("timeOpen") ?? "", ["timeDelivery"] = m.Str("timeDelivery") ?? "", ["awardAmount"] = m.Int("awardAmount") ?? 0,
                        ["timeAwardDue"] = m.Str("timeAwardDue") ?? "", ["status"] = m.Str("status") ?? "", ["houseFrom"] = m.Str("houseFrom") ?? "",
                        ["houseDelegate"] = m.Str("houseDelegate") ?? "", ["businessCircle"] = m.Str("businessCircle") ?? "", ["Industry"] = m.Str("Industry") ?? "",
                        ["Property"] = m.Str("Property") ?? "", ["sellingPoint"] = m.Str("sellingPoint") ?? "", ["traffic"] = m.Str("traffic") ?? "", ["around"] = m.Str("around") ?? "",
                    };
                    return Http.Json(o);
                }
            });

            api.MapPost("/minishop/updatetitle", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                var t = (b.Str("titleOrDescription") ?? "").Trim();
                if (t.Length > 30) return MessageError("标题不能超过30个字");
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, b.Int("id"));
                    if (m == null) return MessageError("微店中没有该房源");
                    m["title"] = t;
                    return Http.Json(true);
                }
            });

            api.MapPost("/minishop/updatedesc", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                var t = (b.Str("titleOrDescription") ?? "").Trim();
                if (t.Length > 500) return MessageError("描述不能超过500个字");
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, b.Int("id"));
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
                    foreach (var m in s.All("miniShop").Where(m => m.Str("userId") == c.Uid()))
                    {
                        var imgs = m.Arr("images");
                        foreach (var i in imgs?.OfType<JsonObject>().Where(i => ids.Contains(i.Int("id"))).ToList() ?? new List<JsonObject>()) { imgs.Remove(i); n++; }
                    }
                    return n < ids.Count ? Http.Text("图片不存在", 400) : Http.Json(true);
                }
            });

            api.MapPost("/minishop/AddImage", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                var imgs = b.Arr("images")?.OfType<JsonObject>().Where(i => !string.IsNullOrWhiteSpace(i.Str("imageUrl"))).ToList() ?? new List<JsonObject>();
                lock (s.Gate)
                {
                    var m = ShopItem(s, c, b.Int("miniShopHouseId"));
                    if (m == null) return Http.Text("微店中没有该房源", 400);
                    var arr = m.Arr("images") ?? new JsonArray();
                    m["images"] = arr;
                    foreach (var i in imgs) arr.Add(new JsonObject { ["id"] = s.NextId(), ["imageUrl"] = i.Str("imageUrl"), ["type"] = i.Str("type") ?? "" });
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
                var mine = s.All("miniShop").Where(m => m.Str("userId") == c.Uid());
                var list = (byTime ? mine.OrderByDescending(m => m.Str("lastVisitedTime")) : mine.OrderByDescending(m => m.Int("totalVisited") ?? 0)).ToList();
                return Http.Json(new JsonObject
                {
                    ["totalCount"] = list.Count,
                    ["items"] = Http.Page(list, c.Request.Page(), m => new JsonObject
                    {
                        ["id"] = m.Int("id"), ["title"] = m.Str("title") ?? "", ["name"] = m.Str("name") ?? "",
                        ["totalVisited"] = m.Int("totalVisited") ?? 0, ["lastVisitedTime"] = m.Str("lastVisitedTime") ?? "",
                    }),
                });
            }
        }
    }
}
