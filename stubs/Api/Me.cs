// Stand-in for the app's backend web API: messages, announcements, banners, ads, feedback, mortgage
// parameters, data rank.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Stubs.Api
{
    static partial class Routes
    {
        static void AddMessage(Store s, string userId, string category, string title, string content, string internalUrl = "")
        {
            s.Arr("messages").Add(new JsonObject
            {
                ["id"] = s.NextId(),
                ["userId"] = userId,
                ["category"] = category,
                ["title"] = title,
                ["content"] = content,
                ["time"] = Http.Now().Replace('T', ' '),
                ["extra1"] = "",
                ["externalUrl"] = "",
                ["internalUrl"] = internalUrl,
                ["isRead"] = false,
            });
        }

        static readonly Dictionary<string, string> MessageCategoryNames = new Dictionary<string, string>
        {
            ["m04"] = "报备进度", ["m05"] = "下架房源", ["m06"] = "其他消息",
        };

        static void MapOthers(RouteGroupBuilder api, Store s)
        {
            api.MapPost("/feedback/new", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonObject;
                if (b == null || string.IsNullOrWhiteSpace(b.Str("content"))) return Http.Text("反馈内容不能为空", 400);
                lock (s.Gate)
                {
                    var f = new JsonObject { ["id"] = s.NextId(), ["userId"] = c.Uid(), ["time"] = Http.Now() };
                    foreach (var k in new[] { "content", "deviceInfo", "appVersion", "attachedImageUrl", "attachedImageUrl2", "attachedImageUrl3", "attachedImageUrl4", "attachedImageUrl5" })
                        f[k] = b.Str(k);
                    s.Arr("feedback").Add(f);
                    return Http.Json(new { id = f.Int("id") });
                }
            });

            api.MapGet("/messages/summary", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var mine = s.All("messages").Where(m => m.Str("userId") == c.Uid()).ToList();
                    var summary = new JsonArray();
                    // the app tells the rows apart by these names, in this order (系统公告 first)
                    var latest = s.All("announcements").OrderByDescending(a => a.Str("time")).FirstOrDefault();
                    summary.Add(new JsonObject
                    {
                        ["category"] = "系统公告",
                        ["summary"] = latest?.Str("title") ?? "",
                        ["time"] = latest?.Str("time") ?? "",
                        ["isNews"] = false,
                    });
                    foreach (var cat in MessageCategoryNames.Keys)
                    {
                        var ms = mine.Where(m => m.Str("category") == cat).OrderByDescending(m => m.Int("id")).ToList();
                        summary.Add(new JsonObject
                        {
                            ["category"] = MessageCategoryNames[cat],
                            ["summary"] = ms.Count > 0 ? ms[0].Str("title") : "",
                            ["time"] = ms.Count > 0 ? ms[0].Str("time") : "",
                            ["isNews"] = ms.Any(m => m.Bool("isRead") != true),
                        });
                    }
                    return Http.Json(new JsonObject { ["summary"] = summary });
                }
            });

            api.MapGet("/messages", (HttpContext c) =>
            {
                var cat = c.Request.QueryValue("category") ?? "";
                var page = c.Request.Page();
                lock (s.Gate)
                {
                    var ms = s.All("messages").Where(m => m.Str("userId") == c.Uid() && m.Str("category") == cat)
                        .OrderByDescending(m => m.Int("id")).ToList();
                    var items = Http.Page(ms, page, m =>
                    {
                        m["isRead"] = true;
                        var o = new JsonObject { ["id"] = m.Int("id"), ["title"] = m.Str("title"), ["content"] = m.Str("content"), ["time"] = m.Str("time") };
                        if (cat != "m06")
                        {
                            o["extra1"] = m.Str("extra1") ?? "";
                            o["externalUrl"] = m.Str("externalUrl") ?? "";
                            o["internalUrl"] = m.Str("internalUrl") ?? "";
                        }
                        return o;
                    });
                    return Http.Json(new JsonObject { ["messages"] = items });
                }
            });

            api.MapGet("/announcements/all", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var all = s.All("announcements").OrderByDescending(a => a.Str("time")).ToList();
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = all.Count,
                        ["items"] = Http.Page(all, r.Page(), a => new JsonObject { ["id"] = a.Int("id"), ["title"] = a.Str("title"), ["body"] = a.Str("body"), ["time"] = a.Str("time") }),
                    });
                }
            });

            api.MapGet("/banners", () =>
            {
                lock (s.Gate)
                    return Http.Json(new JsonObject
                    {
                        ["items"] = Http.ToArr(s.All("banners").Select(b => (JsonNode)new JsonObject
                        {
                            ["id"] = b.Int("id"),
                            ["imageUrl"] = s.Url(b.Str("imageUrl")),
                            ["externalLink"] = b.Str("externalLink") ?? "",
                            ["internalLink"] = b.Str("internalLink") ?? "",
                        }))
                    });
            });

            api.MapGet("/ad/{position}", (string position) =>
            {
                lock (s.Gate)
                {
                    var a = s.All("ads").FirstOrDefault(x => string.Equals(x.Str("position"), position, StringComparison.OrdinalIgnoreCase));
                    if (a == null) return Http.Json((object)null);
                    return Http.Json(new { ImageUrl = s.Url(a.Str("ImageUrl")), ExternalUrl = a.Str("ExternalUrl") ?? "", InternalUrl = a.Str("InternalUrl") ?? "", Id = a.Str("Id") ?? "" });
                }
            });

            api.MapGet("/mortgage/params_201709", () =>
            {
                lock (s.Gate) return Http.Json(s.Clone(s.Obj("mortgage")));
            });

            // ---- data rank: seeded figures of the other agents plus what this agent really did ----
            api.MapGet("/rank/1hand", (HttpContext c) => Rank(s, c, "reports", u =>
                s.All("reports").Count(r => r.Str("userId") == u) + s.All("overseasReports").Count(r => r.Str("userId") == u)));
            api.MapGet("/health/encounter", (HttpContext c) => Rank(s, c, "encounters", u =>
                s.All("encounters").Count(e => e.Str("userId") == u)));
            api.MapGet("/rank/steps", (HttpContext c) => Rank(s, c, "steps", u => 0));
        }

        static IResult Rank(Store s, HttpContext c, string field, Func<string, int> live)
        {
            lock (s.Gate)
            {
                var rows = s.All("rankUsers").Select(r => new
                {
                    userId = r.Int("userId") ?? 0,
                    login = r.Str("login") ?? "",
                    name = r.Str("name") ?? "",
                    shop = r.Str("shop") ?? "",
                    avatarUrl = s.Url(r.Str("avatarUrl")),
                    data = (r.Int(field) ?? 0) + (string.IsNullOrEmpty(r.Str("login")) ? 0 : live(r.Str("login"))),
                }).OrderByDescending(r => r.data).ThenBy(r => r.userId).ToList();
                var ranked = rows.Select((r, i) => new { r.userId, r.name, r.shop, r.avatarUrl, rank = i + 1, r.data, r.login }).ToList();
                var me = ranked.FirstOrDefault(r => r.login == c.Uid());
                object myRank = me == null
                    ? new { userId = c.User().Int("UserId") ?? 0, name = c.User().Str("Name") ?? "", shop = c.User().Str("shop") ?? "", avatarUrl = s.Url(c.User().Str("AvatarUrl")), rank = 0, data = live(c.Uid()) }
                    : new { me.userId, me.name, me.shop, me.avatarUrl, me.rank, me.data };
                return Http.Json(new
                {
                    rankInDays = 30,
                    topList = ranked.Take(10).Select(r => new { r.userId, r.name, r.shop, r.avatarUrl, r.rank, r.data }),
                    myRank,
                });
            }
        }
    }
}
