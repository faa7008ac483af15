// Stand-in for the app's backend web API: news, new-house projects (/1hand), overseas projects
// (/overseas) and the customer reports (报备) on both (/1handorder, /overseasorder).
using System.Globalization;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Stubs.Api
{
    static partial class Routes
    {
        static JsonArray Urls(Store s, JsonArray a)
        {
            var r = new JsonArray();
            foreach (var n in a ?? new JsonArray()) r.Add(s.Url(n?.ToString()));
            return r;
        }

        static JsonArray RoomTypesOut(Store s, JsonObject p)
        {
            var arr = new JsonArray();
            foreach (var rt in p.Arr("roomTypes")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var o = (JsonObject)rt.DeepClone();
                o["imageUrls"] = Urls(s, rt.Arr("imageUrls"));
                o["firstImageUrl"] = s.Url(rt.Arr("imageUrls")?.FirstOrDefault()?.ToString());
                arr.Add(o);
            }
            return arr;
        }

        static JsonObject ProjectItem(Store s, JsonObject p, bool overseas) => overseas
            ? new JsonObject
            {
                ["id"] = p.Int("id"), ["name"] = p.Str("name"), ["nationName"] = p.Str("nationName"), ["propertyType"] = p.Str("propertyType"),
                ["imageUrl"] = s.Url(p.Str("imageUrl")), ["areas"] = p.Get("areas")?.DeepClone() ?? new JsonArray(), ["roomTypes"] = RoomTypesOut(s, p),
                ["minPrice"] = p.Num("minPrice"), ["tags"] = p.Get("tags")?.DeepClone() ?? new JsonArray(), ["status"] = p.Str("status"),
            }
            : new JsonObject
            {
                ["id"] = p.Int("id"), ["name"] = p.Str("name"), ["businessCircle"] = p.Str("BusinessCircleName"), ["propertyType"] = p.Str("propertyType"),
                ["imageUrl"] = s.Url(p.Str("imageUrl")), ["areas"] = p.Get("areas")?.DeepClone() ?? new JsonArray(), ["roomTypes"] = RoomTypesOut(s, p),
                ["price"] = p.Str("price"), ["tags"] = p.Get("tags")?.DeepClone() ?? new JsonArray(), ["status"] = p.Str("status"),
            };

        static JsonObject ProjectDetail(Store s, JsonObject p, string uid, bool overseas)
        {
            var d = (JsonObject)p.DeepClone();
            foreach (var k in new[] { "propertyTypeId", "priceValue", "tagIds", "saleStatusId", "yearLimitId", "floorTypeId", "decorationId", "createdTime", "hotKeywords" })
                d.Remove(k);
            var imgs = new JsonArray();
            foreach (var i in p.Arr("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
            {
                var o = (JsonObject)i.DeepClone();
                o["imageUrl"] = s.Url(i.Str("imageUrl"));
                imgs.Add(o);
            }
            d["images"] = imgs;
            d["imageUrl"] = s.Url(p.Str("imageUrl"));
            d["roomTypes"] = RoomTypesOut(s, p);
            var reports = s.All(overseas ? "overseasReports" : "reports").Where(r => r.Int("projectId") == p.Int("id")).ToList();
            d["numberOfInterestedClients"] = reports.Count + (p.Int("baseInterested") ?? 0);
            d["numberOfVisitedClients"] = reports.Count(r => (r.Int("statusValue") ?? 1) >= 2 && r.Int("statusValue") != 6) + (p.Int("baseVisited") ?? 0);
            d["numberOfMyClients"] = reports.Count(r => r.Str("userId") == uid);
            d.Remove("baseInterested");
            d.Remove("baseVisited");
            var shop = s.All("miniShop").FirstOrDefault(m => m.Int("type") == 1 && m.Str("userId") == uid && m.Str("sourceId") == p.Int("id")?.ToString());
            d["miniShopHouseId"] = shop?.Int("id");
            if (overseas) d["projectNationName"] = p.Str("nationName");
            return d;
        }

        static IEnumerable<JsonObject> FilterNewHouses(Store s, JsonNode f, IEnumerable<JsonObject> list)
        {
            f ??= new JsonObject();
            var ptype = f.Int("propertyTypeId") ?? 0;
            var circle = f.Int("businessCircleId") ?? 0;
            var priceRange = f.Int("priceRangeId") ?? 0;
            double? lo = f.Int("customPriceLow") > 0 ? f.Int("customPriceLow") : null, hi = f.Int("customPriceHigh") > 0 ? f.Int("customPriceHigh") : null;
            if (priceRange > 0)
            {
                var pr = (s.Obj("newHouseFilters").Get("types")?.Arr("items")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    .SelectMany(t => t.Arr("priceRanges")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()).FirstOrDefault(x => x.Int("id") == priceRange);
                if (pr != null) { lo = pr.Num("low"); hi = pr.Num("high"); }
            }
            // The app sends a list holding a single 0 for "no choice" (its unfiltered starting state).
            List<int> Ids(string n) => f.Ints(n).Where(i => i > 0).ToList();
            var tags = Ids("tags"); var rooms = Ids("roomTypes"); var sale = Ids("saleStatus"); var areaIds = Ids("areaRanges");
            var years = Ids("yearLimits"); var floors = Ids("floorTypes"); var decos = Ids("decorationTypes");
            var areaDefs = s.Obj("newHouseFilters").Get("areas")?.Arr("items")?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
            // 开盘时间: days from today to the project's timeOpen, both bounds 0 for "no choice"
            var daysLo = f.Int("daysToOpenLow") ?? 0; var daysHi = f.Int("daysToOpenHight") ?? 0;
            foreach (var p in list)
            {
                if (ptype > 0 && p.Int("propertyTypeId") != ptype) continue;
                if (circle > 0 && p.Int("BusinessCircleId") != circle) continue;
                if (!InRange(p.Num("priceValue"), lo, hi)) continue;
                if (tags.Count > 0 && !p.Ints("tagIds").Any(tags.Contains)) continue;
                if (rooms.Count > 0 && !(p.Arr("roomTypes")?.OfType<JsonObject>().Any(r => rooms.Contains(r.Int("roomTypeNum") ?? -1)) ?? false)) continue;
                if (sale.Count > 0 && !sale.Contains(p.Int("saleStatusId") ?? -1)) continue;
                if (years.Count > 0 && !years.Contains(p.Int("yearLimitId") ?? -1)) continue;
                if (floors.Count > 0 && !floors.Contains(p.Int("floorTypeId") ?? -1)) continue;
                if (decos.Count > 0 && !decos.Contains(p.Int("decorationId") ?? -1)) continue;
                if (daysHi > 0 && !(DateTime.TryParse(p.Str("timeOpen"), out var open) && InRange((open.Date - DateTime.Today).Days, daysLo, daysHi))) continue;
                if (areaIds.Count > 0)
                {
                    var pa = p.Ints("areas");
                    if (!areaDefs.Where(a => areaIds.Contains(a.Int("id") ?? -1)).Any(a => pa.Any(x => InRange(x, a.Num("low"), a.Num("high"))))) continue;
                }
                yield return p;
            }
        }

        static JsonObject ReportItem(Store s, JsonObject r, bool overseas)
        {
            var p = s.Find(overseas ? "overseas" : "newHouses", "id", r.Int("projectId")) ?? new JsonObject();
            return new JsonObject
            {
                ["id"] = r.Int("id"), ["ClientName"] = r.Str("clientName"), ["clientPhone"] = r.Str("clientPhone"),
                ["statusValue"] = r.Int("statusValue") ?? 1, ["StatusName"] = ReportStateName(s, r.Int("statusValue"), overseas),
                ["projectId"] = r.Int("projectId"), ["ProjectName"] = p.Str("name"), ["ProjectType"] = p.Str("propertyType"),
                ["SiteManager"] = p.Str("siteManager"), ["siteManagerPhone"] = p.Str("siteManagerPhone"),
                ["SubmissionTime"] = r.Str("PublishDate")?.Replace('T', ' '), ["protectPeriod"] = r.Str("protectPeriod") ?? "",
            };
        }

        // The state names are the bare verbs ("报备"); the app shows them as "已" + name.
        static string ReportStateName(Store s, int? st, bool overseas) =>
            s.All(overseas ? "overseasReportStates" : "reportStates").FirstOrDefault(x => x.Int("id") == (st ?? 1))?.Str("name") ?? "";

        static void MapReports(RouteGroupBuilder api, Store s, string prefix, string coll, string projects, bool overseas)
        {
            api.MapGet(prefix + "/states", () =>
            {
                lock (s.Gate)
                    return Http.Json(new JsonObject { ["items"] = Http.ToArr(s.All(overseas ? "overseasReportStates" : "reportStates").Select(x => (JsonNode)new JsonObject { ["name"] = x.Str("name"), ["id"] = x.Int("id") })) });
            });

            api.MapGet(prefix + "/all", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var st = c.Request.QueryInt("status") ?? -1;
                    var list = s.All(coll).Where(r => r.Str("userId") == c.Uid() && (st <= 0 || r.Int("statusValue") == st)).OrderByDescending(r => r.Str("PublishDate")).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, c.Request.Page(), r => ReportItem(s, r, overseas)) });
                }
            });

            api.MapGet(prefix + "/search", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var f = c.Request.QueryValue("filter") ?? "";
                    var list = s.All(coll).Where(r => r.Str("userId") == c.Uid()).Where(r =>
                    {
                        var p = s.Find(projects, "id", r.Int("projectId"));
                        return r.Str("clientName").Has(f) || r.Str("clientPhone").Has(f) || (p?.Str("name")).Has(f);
                    }).OrderByDescending(r => r.Str("PublishDate")).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, c.Request.Page(), r => ReportItem(s, r, overseas)) });
                }
            });

            api.MapGet(prefix + "/get", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var r = s.Find(coll, "id", c.Request.QueryInt("id"));
                    if (r == null || r.Str("userId") != c.Uid()) return Http.Text("报备不存在", 404);
                    var p = s.Find(projects, "id", r.Int("projectId")) ?? new JsonObject();
                    return Http.Json(new JsonObject
                    {
                        ["ID"] = r.Int("id"), ["status"] = "已" + ReportStateName(s, r.Int("statusValue"), overseas), ["PublishDate"] = r.Str("PublishDate")?.Replace('T', ' '),
                        ["closeNote"] = r.Str("closeNote") ?? "", ["projectName"] = p.Str("name"), ["projectPropertyType"] = p.Str("propertyType"),
                        ["clientName"] = r.Str("clientName"), ["clientPhone"] = r.Str("clientPhone"), ["siteManager"] = p.Str("siteManager"),
                        ["siteManagerPhone"] = p.Str("siteManagerPhone"), ["DateOfProtection"] = r.Str("DateOfProtection") ?? "",
                        ["isAborted"] = r.Bool("isAborted") ?? false, ["protectPeriod"] = r.Str("protectPeriod") ?? "",
                        ["history"] = r.Get("history")?.DeepClone() ?? new JsonArray(), ["projectId"] = r.Int("projectId"),
                    });
                }
            });

            api.MapPost(prefix + "/new", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var p = s.Find(projects, "id", b.Int("projectId"));
                    if (p == null) return Http.Text("项目不存在", 400);
                    var name = (b.Str("clientName") ?? "").Trim();
                    var phone = (b.Str("clientPhone") ?? "").Trim();
                    if (name.Length == 0) return Http.Text("请填写客户姓名", 400);
                    if (!Regex.IsMatch(phone, @"^1\d{10}$") && !Regex.IsMatch(phone, @"^1\d{2}\*{4}\d{4}$")) return Http.Text("客户手机号格式不正确", 400);
                    var same = s.All(coll).Where(r => r.Int("projectId") == p.Int("id") && r.Str("clientPhone") == phone && r.Bool("isAborted") != true).ToList();
                    if (same.Any(r => r.Str("userId") == c.Uid())) return Results.StatusCode(410);
                    if (same.Count > 0) return Http.Text("该客户已被其他经纪人报备", 400);
                    var id = s.NextId();
                    var now = Http.Now();
                    var protectDays = p.Int("protectDays") ?? 30;
                    var r = new JsonObject
                    {
                        ["id"] = id, ["userId"] = c.Uid(), ["projectId"] = p.Int("id"), ["clientTitle"] = b.Str("clientTitle"), ["clientName"] = name,
                        ["clientPhone"] = phone, ["appointmentTime"] = b.Str("appointmentTime"), ["submitUserNote"] = b.Str("submitUserNote"),
                        ["statusValue"] = 1, ["PublishDate"] = now, ["closeNote"] = "", ["isAborted"] = false,
                        ["protectPeriod"] = protectDays + "天", ["DateOfProtection"] = Http.Day(DateTime.Now.AddDays(protectDays).ToString("yyyy-MM-dd")),
                        ["history"] = new JsonArray(new JsonObject { ["id"] = 1, ["status"] = "已" + ReportStateName(s, 1, overseas), ["operator"] = c.User().Str("Name"), ["time"] = now.Replace('T', ' ') }),
                    };
                    s.Arr(coll).Add(r);
                    AddMessage(s, c.Uid(), "m04", $"{p.Str("name")}：客户{name}报备成功", $"您为客户{name}报备的{p.Str("name")}已提交，请等待案场确认。", overseas ? "" : $"report\\{id}");
                    return Results.Text(id.ToString(), "text/plain", statusCode: 201);
                }
            });
        }

        static void MapNewHouse(RouteGroupBuilder api, Store s)
        {
            // ---- news ----
            api.MapGet("/news", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var cat = r.QueryValue("category");
                    var list = s.All("news").Where(n => cat == null || n.Str("categoryCode") == cat).OrderByDescending(n => n.Str("publishedTime")).ToList();
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = list.Count,
                        ["Items"] = Http.Page(list, r.Page(), n => new JsonObject
                        {
                            ["id"] = n.Int("id"), ["title"] = n.Str("title"), ["categoryCode"] = n.Str("categoryCode"), ["categoryName"] = n.Str("categoryName"),
                            ["imageUrl"] = s.Url(n.Str("imageUrl")), ["isPublic"] = n.Bool("isPublic") ?? true, ["publishedTime"] = n.Str("publishedTime")?.Replace('T', ' '),
                            ["isShareable"] = n.Bool("isShareable") ?? true, ["shareUrl"] = n.Str("shareUrl") ?? "",
                        }),
                    });
                }
            });
            api.MapGet("/news/{id:int}", (int id) =>
            {
                lock (s.Gate)
                {
                    var n = s.Find("news", "id", id);
                    if (n == null) return Http.Text("资讯不存在", 404);
                    return Http.Json(new JsonObject
                    {
                        ["ID"] = n.Int("id"), ["Title"] = n.Str("title"), ["Body"] = n.Str("body"), ["ImageUrl"] = s.Url(n.Str("imageUrl")),
                        ["PublishedTime"] = n.Str("publishedTime")?.Replace('T', ' '), ["categoryName"] = n.Str("categoryName"), ["ShareUrl"] = n.Str("shareUrl") ?? "",
                    });
                }
            });

            // ---- new houses ----
            api.MapGet("/1hand/filters", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("newHouseFilters"))); });

            api.MapPost("/1hand/all", async (HttpContext c) =>
            {
                var f = await c.Request.Body();
                lock (s.Gate)
                {
                    var list = FilterNewHouses(s, f, s.All("newHouses")).OrderByDescending(p => p.Str("createdTime")).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, c.Request.Page(), p => ProjectItem(s, p, false)) });
                }
            });

            api.MapGet("/1hand/search", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var name = r.QueryValue("name") ?? "";
                    var pt = r.QueryInt("propertyType") ?? 0;
                    var list = s.All("newHouses").Where(p => (p.Str("name").Has(name) || p.Str("BusinessCircleName").Has(name) || p.Str("address").Has(name))
                        && (pt <= 0 || p.Int("propertyTypeId") == pt)).ToList();
                    if (name.Length > 0 && r.Page() == 0)
                    {
                        var hot = s.All("hotSearch").FirstOrDefault(h => h.Str("keyword") == name);
                        if (hot == null) s.Arr("hotSearch").Add(hot = new JsonObject { ["keyword"] = name, ["numberOfSearched"] = 0 });
                        hot["numberOfSearched"] = (hot.Int("numberOfSearched") ?? 0) + 1;
                        hot["lastSearched"] = Http.Now();
                    }
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, r.Page(), p => ProjectItem(s, p, false)) });
                }
            });

            api.MapGet("/1hand/hot", () =>
            {
                lock (s.Gate)
                    return Http.Json(Http.ToArr(s.All("hotSearch").OrderByDescending(h => h.Int("numberOfSearched")).Take(10)
                        .Select(h => (JsonNode)new JsonObject { ["keyword"] = h.Str("keyword"), ["numberOfSearched"] = h.Int("numberOfSearched") ?? 0, ["lastSearched"] = h.Str("lastSearched") ?? "" })));
            });

            api.MapGet("/1hand/notification", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var t = r.QueryValue("lastCheckTime");
                    DateTime since = DateTime.MinValue;
                    if (t != null && !DateTime.TryParse(t, CultureInfo.InvariantCulture, DateTimeStyles.None, out since)
                        && !DateTime.TryParse(t, CultureInfo.GetCultureInfo("zh-CN"), DateTimeStyles.None, out since))
                        since = DateTime.MinValue;
                    var n = s.All("newHouses").Count(p => DateTime.TryParse(p.Str("createdTime"), out var ct) && ct > since);
                    return Http.Text(n.ToString());
                }
            });

            api.MapPost("/1hand/mapHouse", async (HttpContext c) =>
            {
                var f = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    // busincessId holds project types (1 住宅, 2 商业), propertyTypeId a realty type code (1201 住宅 …),
                    // priceStart/priceEnd a unit price in 元/㎡
                    var types = f.Ints("busincessId");
                    var pt = f.Int("propertyTypeId") ?? 0;
                    var list = s.All("newHouses").Where(p =>
                        (pt <= 0 || RealtyTypeName(pt) == p.Str("propertyType"))
                        && (types.Count == 0 || types.Contains(p.Int("propertyTypeId") ?? -1))
                        && InRange(p.Num("priceValue"), f.Num("priceStart"), f.Num("priceEnd"))
                        && (f.Int("constructionAreaStart") == null && f.Int("constructionAreaEnd") == null
                            || p.Ints("areas").Any(a => InRange(a, f.Num("constructionAreaStart"), f.Num("constructionAreaEnd"))))).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.ToArr(list.Take(Http.PageSize).Select(p => (JsonNode)ProjectItem(s, p, false))) });
                }
            });

            api.MapGet("/1hand/{id:int}", (HttpContext c, int id) =>
            {
                lock (s.Gate)
                {
                    var p = s.Find("newHouses", "id", id);
                    return p == null ? Http.Text("项目不存在", 404) : Http.Json(ProjectDetail(s, p, c.Uid(), false));
                }
            });

            MapReports(api, s, "/1handorder", "reports", "newHouses", false);

            // ---- overseas ----
            api.MapGet("/overseas/hot", () =>
            {
                lock (s.Gate) return Http.Json(Http.ToArr(s.All("overseas").Where(p => p.Bool("hot") == true).Select(p => (JsonNode)ProjectItem(s, p, true))));
            });
            api.MapGet("/overseas/all", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var list = s.All("overseas").ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, r.Page(), p => ProjectItem(s, p, true)) });
                }
            });
            api.MapGet("/overseas/search", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var name = r.QueryValue("name") ?? "";
                    var list = s.All("overseas").Where(p => p.Str("name").Has(name) || p.Str("nationName").Has(name) || p.Str("address").Has(name)).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, r.Page(), p => ProjectItem(s, p, true)) });
                }
            });
            api.MapGet("/overseas/{id:int}", (HttpContext c, int id) =>
            {
                lock (s.Gate)
                {
                    var p = s.Find("overseas", "id", id);
                    return p == null ? Http.Text("项目不存在", 404) : Http.Json(ProjectDetail(s, p, c.Uid(), true));
                }
            });

            MapReports(api, s, "/overseasorder", "overseasReports", "overseas", true);
        }
    }
}
