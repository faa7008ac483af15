// Stand-in for the app's backend web API: customers (/customer/...), their contacts, follow-ups and viewings.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Stubs.Api
{
    static partial class Routes
    {
        static string BizTypeName(int? t) => t switch { 1301 => "住宅", 1302 => "商铺", 1303 => "写字楼", _ => "" };
        static string CustTradeName(int? t) => t switch { 0 => "求租", 1 => "求购", 2 => "租购", _ => "" };

        static string Range(double? lo, double? hi, string unit) =>
            lo == null && hi == null ? "" : lo != null && hi != null ? $"{lo}-{hi}{unit}" : lo != null ? $"{lo}{unit}以上" : $"{hi}{unit}以下";

        static JsonObject MainContact(JsonObject c) =>
            c.Arr("contacts")?.OfType<JsonObject>().FirstOrDefault(x => x.Bool("isMain") == true) ?? c.Arr("contacts")?.OfType<JsonObject>().FirstOrDefault() ?? new JsonObject();

        static JsonObject CustomerItem(Store s, JsonObject c, int returnState = 0)
        {
            var id = c.Int("customerID");
            return new JsonObject
            {
                ["customerID"] = id, ["customerCode"] = c.Str("customerCode"),
                ["districtNames"] = c.Str("districtNames") ?? "", ["areaNames"] = c.Str("areaNames") ?? "", ["communityNames"] = c.Str("communityNames") ?? "",
                ["customerStatus"] = c.Int("customerStatus"), ["strCustomerStatus"] = Http.DictValue(s, "customerStatus", c.Int("customerStatus")),
                ["tradeType"] = c.Int("tradeType"), ["strTradeType"] = CustTradeName(c.Int("tradeType")),
                ["customerClass"] = c.Int("customerClass")?.ToString(), ["strCustomerClass"] = Http.DictValue(s, "customerClass", c.Int("customerClass")),
                ["sourceType"] = c.Int("sourceType")?.ToString(), ["strSourceType"] = Http.DictValue(s, "sourceType", c.Int("sourceType")),
                ["publicCustomerType"] = c.Int("publicCustomerType"), ["strPublicCustomerType"] = Http.DictValue(s, "publicCustomerType", c.Int("publicCustomerType")),
                ["reqAreaStart"] = c.Num("reqAreaStart")?.ToString(), ["reqAreaEnd"] = c.Num("reqAreaEnd")?.ToString(), ["reqArea"] = Range(c.Num("reqAreaStart"), c.Num("reqAreaEnd"), ""),
                ["rentPriceStart"] = c.Num("rentPriceStart")?.ToString(), ["rentPriceEnd"] = c.Num("rentPriceEnd")?.ToString(), ["rentPrice"] = Range(c.Num("rentPriceStart"), c.Num("rentPriceEnd"), ""),
                ["rentUnit"] = "元/月",
                ["salePriceStart"] = c.Num("salePriceStart")?.ToString(), ["salePriceEnd"] = c.Num("salePriceEnd")?.ToString(), ["salePrice"] = Range(c.Num("salePriceStart"), c.Num("salePriceEnd"), ""),
                ["customerName"] = MainContact(c).Str("contactorName") ?? "",
                ["commissionDate"] = c.Str("commissionDate") ?? "", ["lastFollowupDateTime"] = c.Str("lastFollowupDateTime") ?? "",
                ["lastEncounterDateTime"] = c.Str("lastEncounterDateTime") ?? "", ["lastUpdateDate"] = c.Str("lastUpdateDate") ?? "",
                ["strRealtyType"] = BizTypeName(c.Int("bizRealtyType")),
                ["encounterCount"] = s.All("encounters").Count(e => e.Int("customerID") == id).ToString(),
                ["shopTradeID"] = c.Str("shopTradeID") ?? "", ["shopTradeName"] = c.Str("shopTradeName") ?? "",
                ["RoomNumStart"] = c.Int("roomNumStart"), ["RoomNumEnd"] = c.Int("roomNumEnd"),
                ["returnState"] = returnState, ["errorMsg"] = "",
            };
        }

        static JsonObject CustomerDetail(Store s, JsonObject c, string uid)
        {
            var it = CustomerItem(s, c);
            var mine = c.Str("ownerUserId") == uid;
            var d = new JsonObject
            {
                ["BizRealtyType"] = c.Int("bizRealtyType"), ["customerID"] = c.Int("customerID"), ["customercode"] = c.Str("customerCode"),
                ["districtIDs"] = c.Str("districtIDs") ?? "", ["districtNames"] = c.Str("districtNames") ?? "", ["areaIDs"] = c.Str("areaIDs") ?? "", ["areaNames"] = c.Str("areaNames") ?? "",
                ["communityIDs"] = c.Str("communityIDs") ?? "", ["communityNames"] = c.Str("communityNames") ?? "",
                ["strCustomerStatus"] = it.Str("strCustomerStatus"), ["customerStatus"] = c.Int("customerStatus"),
                ["sourceType"] = c.Int("sourceType"), ["strSourceType"] = it.Str("strSourceType"),
                ["tradeType"] = c.Int("tradeType"), ["strTradeType"] = it.Str("strTradeType"),
                ["publicCustomerType"] = c.Int("publicCustomerType"), ["strPublicCustomerType"] = it.Str("strPublicCustomerType"),
                ["customerClass"] = c.Int("customerClass"), ["strCustomerClass"] = it.Str("strCustomerClass"),
                ["payType"] = c.Int("payType"), ["strPayType"] = Http.DictValue(s, "payType", c.Int("payType")),
                ["reqAreaStart"] = c.Num("reqAreaStart"), ["reqAreaEnd"] = c.Num("reqAreaEnd"), ["reqArea"] = it.Str("reqArea"),
                ["rentPriceStart"] = c.Num("rentPriceStart"), ["rentPriceEnd"] = c.Num("rentPriceEnd"), ["rentPrice"] = it.Str("rentPrice"), ["rentUnit"] = "元/月",
                ["salePriceStart"] = c.Num("salePriceStart"), ["salePriceEnd"] = c.Num("salePriceEnd"), ["salePrice"] = it.Str("salePrice"),
                ["floorStartAndEnd"] = "", ["floorStart"] = c.Int("floorStart"), ["floorEnd"] = c.Int("floorEnd"),
                ["customerName"] = it.Str("customerName"), ["customerPhone"] = "", ["memo"] = c.Str("memo") ?? "",
                ["useType"] = c.Int("useType"), ["strUseType"] = c.Int("useType") == 1 ? "别墅" : "住宅",
                ["faceOrientation"] = c.Int("faceOrientation"), ["strFaceOrientation"] = Http.DictValue(s, "faceOrientation", c.Int("faceOrientation")),
                ["roomNums"] = Range(c.Int("roomNumStart"), c.Int("roomNumEnd"), ""), ["roomNumStart"] = c.Int("roomNumStart"), ["roomNumEnd"] = c.Int("roomNumEnd"),
                ["livingRoomNums"] = Range(c.Int("livingRoomNumStart"), c.Int("livingRoomNumEnd"), ""), ["livingRoomNumStart"] = c.Int("livingRoomNumStart"), ["livingRoomNumEnd"] = c.Int("livingRoomNumEnd"),
                ["ToiletNums"] = Range(c.Int("toiletNumStart"), c.Int("toiletNumEnd"), ""), ["ToiletNumStart"] = c.Int("toiletNumStart"), ["ToiletNumEnd"] = c.Int("toiletNumEnd"),
                ["decorationLevel"] = c.Int("decorationLevel"), ["strDecorationLevel"] = Http.DictValue(s, "decorationLevel", c.Int("decorationLevel")),
                ["constructionType"] = c.Int("constructionType"), ["strConstructionType"] = Http.DictValue(s, "constructionType", c.Int("constructionType")),
                ["commissionDate"] = c.Str("commissionDate") ?? "", ["lastFollowupDateTime"] = c.Str("lastFollowupDateTime") ?? "",
                ["lastEncounterDateTime"] = c.Str("lastEncounterDateTime") ?? "", ["lastUpdateDate"] = c.Str("lastUpdateDate") ?? "",
                ["strRealtyType"] = it.Str("strRealtyType"), ["totalItems"] = s.All("customerFollowUps").Count(f => f.Int("customerID") == c.Int("customerID")),
                ["encounterTotal"] = it.Str("encounterCount"), ["ShopTradeName"] = c.Str("shopTradeName") ?? "",
                ["LiveStatus"] = c.Int("liveStatus"), ["strLiveStatus"] = Http.DictValue(s, "liveStatus", c.Int("liveStatus")),
                ["customerAccessPermission"] = new JsonObject
                {
                    ["modifyCustomer"] = mine, ["readCustomerEncounter"] = true, ["addFollowUp"] = true, ["hideCustomerContactPhone"] = true,
                },
            };
            return d;
        }

        static IEnumerable<JsonObject> FilterCustomers(Store s, JsonNode f, IEnumerable<JsonObject> list)
        {
            f ??= new JsonObject();
            var biz = f.Int("BizRealtyType");
            var use = f.Int("UseType");
            var trades = f.Ints("listTradeType");
            var statuses = f.Ints("listCustomerStatus");
            var sources = f.Ints("ListSourceType");
            var pub = f.Int("PublicCustomerType");
            var phone = (f.Str("Phone") ?? "").Trim();
            var like = (f.Str("LikeCondition") ?? "").Trim();
            foreach (var c in list)
            {
                if (biz != null && c.Int("bizRealtyType") != biz) continue;
                if (use != null && (c.Int("bizRealtyType") ?? 1301) == 1301 && (c.Int("useType") ?? 0) != use) continue;
                if (trades.Count > 0 && !trades.Contains(c.Int("tradeType") ?? -1) && c.Int("tradeType") != 2) continue;
                if (statuses.Count > 0 && !statuses.Contains(c.Int("customerStatus") ?? 0)) continue;
                if (sources.Count > 0 && !sources.Contains(c.Int("sourceType") ?? -1)) continue;
                if (pub != null && c.Int("publicCustomerType") != pub) continue;
                if (f.Num("StartSalePrice") != null && (c.Num("salePriceEnd") ?? double.MaxValue) < f.Num("StartSalePrice")) continue;
                if (f.Num("EndSalePrice") != null && (c.Num("salePriceStart") ?? 0) > f.Num("EndSalePrice")) continue;
                if (f.Num("StartRentPrice") != null && (c.Num("rentPriceEnd") ?? double.MaxValue) < f.Num("StartRentPrice")) continue;
                if (f.Num("EndRentPrice") != null && (c.Num("rentPriceStart") ?? 0) > f.Num("EndRentPrice")) continue;
                if (f.Num("MinAreaNums") != null && (c.Num("reqAreaEnd") ?? double.MaxValue) < f.Num("MinAreaNums")) continue;
                if (f.Num("MaxAreaNums") != null && (c.Num("reqAreaStart") ?? 0) > f.Num("MaxAreaNums")) continue;
                if (f.Int("MinRoomNums") != null && (c.Int("roomNumEnd") ?? 99) < f.Int("MinRoomNums")) continue;
                if (f.Int("MaxRoomNums") != null && (c.Int("roomNumStart") ?? 0) > f.Int("MaxRoomNums")) continue;
                var contacts = c.Arr("contacts")?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
                if (phone.Length > 0 && !contacts.Any(x => x.Str("contactorPhone").Has(phone))) continue;
                if (like.Length > 0 && !(c.Str("customerCode").Has(like) || contacts.Any(x => x.Str("contactorName").Has(like) || x.Str("contactorPhone").Has(like))
                    || c.Str("districtNames").Has(like) || c.Str("areaNames").Has(like) || c.Str("communityNames").Has(like) || c.Str("memo").Has(like))) continue;
                yield return c;
            }
        }

        static IEnumerable<JsonObject> SortCustomers(Store s, IEnumerable<JsonObject> list, string column, bool? desc)
        {
            Func<JsonObject, object> key = (column ?? "").ToLowerInvariant() switch
            {
                "commissiondate" => c => c.Str("commissionDate") ?? "",
                "lastfollowupdatetime" => c => c.Str("lastFollowupDateTime") ?? "",
                "lastencounterdatetime" => c => s.All("encounters").Where(e => e.Int("customerID") == c.Int("customerID")).Max(e => e.Str("dateTime")) ?? "",
                "customerclass" => c => c.Int("customerClass") ?? 0,
                "customerid" => c => c.Int("customerID") ?? 0,
                _ => c => c.Str("lastUpdateDate") ?? "",
            };
            return desc == false ? list.OrderBy(key) : list.OrderByDescending(key);
        }

        static IResult CustomerList(Store s, HttpContext c, JsonNode f, bool mineOnly)
        {
            var page = c.Request.QueryInt("PageIndex") ?? c.Request.Page();
            var owed = OwedCustomer(s, c.Uid());
            if (!mineOnly && owed != null && s.Find("customers", "customerID", int.Parse(owed)) is JsonObject oc)
                return Http.Json(new JsonObject { ["totalCount"] = 1, ["items"] = new JsonArray(CustomerItem(s, oc, 6)) });
            var src = s.All("customers").Where(x => !mineOnly || x.Str("ownerUserId") == c.Uid());
            var list = SortCustomers(s, FilterCustomers(s, f, src), f?.Str("ColumnName"), f?.Bool("SortFlag")).ToList();
            return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page, x => CustomerItem(s, x)) });
        }

        /// <summary>Stores AddClientData / EditCustomerDto keys on a customer; returns an error text or null.</summary>
        static string ApplyCustomer(Store s, JsonObject c, JsonNode b, bool isNew)
        {
            var contacts = (b.Arr("BizContactorList")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()).ToList();
            if (isNew && contacts.Count == 0) return "请填写客户联系人";
            if (contacts.Any(x => string.IsNullOrWhiteSpace(x.Str("ContactorName")))) return "请填写客户姓名";
            if (contacts.Any(x => !System.Text.RegularExpressions.Regex.IsMatch(x.Str("ContactorPhone") ?? "", @"^\d{7,12}$"))) return "客户电话格式不正确";
            if (isNew && (b.Int("BizRealtyType") ?? 0) == 0) return "请选择物业类型";
            if (b.Num("SalePriceStart") > b.Num("SalePriceEnd") || b.Num("RentPriceStart") > b.Num("RentPriceEnd") || b.Num("ReqAreaStart") > b.Num("ReqAreaEnd"))
                return "最低值不能大于最高值";
            var map = new Dictionary<string, string>
            {
                ["DistrictIDs"] = "districtIDs", ["DistrictNames"] = "districtNames", ["AreaIDs"] = "areaIDs", ["AreaNames"] = "areaNames",
                ["TradeType"] = "tradeType", ["BizRealtyType"] = "bizRealtyType", ["CustomerStatus"] = "customerStatus", ["UseType"] = "useType",
                ["CustomerClass"] = "customerClass", ["ToiletNumStart"] = "toiletNumStart", ["ToiletNumEnd"] = "toiletNumEnd", ["RoomNumStart"] = "roomNumStart",
                ["RoomNumEnd"] = "roomNumEnd", ["LivingRoomNumStart"] = "livingRoomNumStart", ["LivingRoomNumEnd"] = "livingRoomNumEnd",
                ["ReqAreaStart"] = "reqAreaStart", ["ReqAreaEnd"] = "reqAreaEnd", ["RentPriceStart"] = "rentPriceStart", ["RentPriceEnd"] = "rentPriceEnd",
                ["SalePriceStart"] = "salePriceStart", ["SalePriceEnd"] = "salePriceEnd", ["SourceType"] = "sourceType", ["Memo"] = "memo",
                ["DecorationLevel"] = "decorationLevel", ["FaceOrientation"] = "faceOrientation", ["PublicCustomerType"] = "publicCustomerType",
                ["PayType"] = "payType", ["LiveStatus"] = "liveStatus", ["ShopTradeID"] = "shopTradeID", ["ShopTradeName"] = "shopTradeName", ["CommissionDate"] = "commissionDate",
            };
            foreach (var kv in map)
            {
                var v = b.Get(kv.Key);
                if (v != null) c[kv.Value] = v.DeepClone();
                else if (isNew) c[kv.Value] = null;
            }
            if (contacts.Count > 0)
            {
                var arr = new JsonArray();
                foreach (var x in contacts)
                    arr.Add(new JsonObject
                    {
                        ["contactorID"] = x.Int("SourceID") is int sid && sid > 0 && !isNew ? sid : s.NextId(),
                        ["contactorName"] = x.Str("ContactorName"), ["contactorPhone"] = x.Str("ContactorPhone"),
                        ["relation"] = x.Int("Relation") ?? 1, ["isMain"] = x.Bool("IsMain") ?? arr.Count == 0,
                    });
                c["contacts"] = arr;
            }
            c["lastUpdateDate"] = Http.Now();
            return null;
        }

        static JsonObject TapLookGroup(Store s, IGrouping<int?, JsonObject> g, int? sort, bool forList)
        {
            var h = s.Find("houses", "realtyID", g.Key);
            var cm = h == null ? null : Community(s, h.Int("communityID"));
            var list = new JsonArray();
            int i = 0;
            var items = (sort == 1 ? g.OrderBy(e => e.Str("dateTime")) : g.OrderByDescending(e => e.Str("dateTime"))).ToList();
            foreach (var e in items)
            {
                var o = new JsonObject
                {
                    ["encounterID"] = e.Int("encounterID"), ["employeeID"] = e.Int("employeeID") ?? 0, ["employeeName"] = e.Str("employeeName"),
                    ["departmentID"] = e.Int("departmentID") ?? 0, ["departmentName"] = e.Str("departmentName"),
                    ["realtyID"] = e.Int("realtyID")?.ToString(), ["customerID"] = e.Int("customerID")?.ToString(),
                    ["sourceNum"] = e.Str("sourceNum"), ["customerSourceNum"] = e.Str("customerSourceNum"), ["encounterCode"] = e.Str("encounterCode"),
                    ["content"] = e.Str("content"), ["dateTime"] = e.Str("dateTime")?.Replace('T', ' '), ["customerInfo"] = e.Str("customerInfo"), ["realtyInfo"] = e.Str("realtyInfo"),
                    ["tradeType"] = e.Int("tradeType") ?? 0, ["encounterType"] = e.Int("encounterType") ?? 0,
                    ["encounterRecord"] = sort == 1 ? i + 1 : items.Count - i, ["encounterRecordSum"] = items.Count, ["totalItems"] = items.Count,
                };
                if (forList) { o["Index"] = i; o["IsVisible"] = true; }
                list.Add(o);
                i++;
            }
            var res = new JsonObject
            {
                ["realtyId"] = g.Key?.ToString(), ["realtyNum"] = h?.Str("realtyNum") ?? items[0].Str("sourceNum"),
                ["realtyName"] = cm == null ? items[0].Str("realtyInfo") : $"{cm.Str("CommunityName")} {h.Str("roomName")}",
                ["totalItem"] = items.Count.ToString(), ["list"] = list,
            };
            if (forList) { res["IsVisible"] = true; res["detail"] = items[0].Str("content"); }
            return res;
        }

        static IResult AddEncounters(Store s, HttpContext c, JsonArray b)
        {
            if (b == null || b.Count == 0) return Http.Json(Ret(1, null, "请选择带看的房源"));
            var u = c.User();
            var added = new List<JsonObject>();
            foreach (var e in b.OfType<JsonObject>())
            {
                var h = s.Find("houses", "realtyID", e.Int("realtyID"));
                var cu = s.Find("customers", "customerID", e.Int("customerID"));
                if (h == null) return Http.Json(Ret(1, null, "带看的房源不存在"));
                if (cu == null) return Http.Json(Ret(1, null, "带看的客户不存在"));
                if (string.IsNullOrWhiteSpace(e.Str("content"))) return Http.Json(Ret(1, null, "请填写带看内容"));
                var when = e.Str("DateTime");
                if (DateTime.TryParse(when, out var dt) && dt > DateTime.Now.AddDays(1)) return Http.Json(Ret(1, null, "带看时间不能晚于今天"));
                var cm = Community(s, h.Int("communityID"));
                added.Add(new JsonObject
                {
                    ["encounterID"] = s.NextId(), ["userId"] = c.Uid(), ["employeeID"] = u.Int("UserId"), ["employeeName"] = u.Str("Name"),
                    ["departmentID"] = u.Int("departmentId") ?? 1, ["departmentName"] = u.Str("shop"),
                    ["realtyID"] = h.Int("realtyID"), ["customerID"] = cu.Int("customerID"),
                    ["sourceNum"] = h.Str("realtyNum"), ["customerSourceNum"] = cu.Str("customerCode"), ["encounterCode"] = e.Str("encounterCode") ?? "",
                    ["content"] = e.Str("content"), ["dateTime"] = string.IsNullOrEmpty(when) ? Http.Now() : when,
                    ["customerInfo"] = e.Str("customerInfo") ?? MainContact(cu).Str("contactorName"),
                    ["realtyInfo"] = e.Str("realtyInfo") ?? $"{cm?.Str("CommunityName")} {h.Str("roomName")}",
                    ["tradeType"] = e.Int("tradeType") ?? h.Int("tradeType"), ["encounterType"] = e.Int("encounterType") ?? 1, ["subBizType"] = e.Int("subBizType"),
                });
            }
            foreach (var a in added)
            {
                s.Arr("encounters").Add(a);
                s.Find("houses", "realtyID", a.Int("realtyID"))["lastEncounterDateTime"] = a.Str("dateTime");
                s.Find("customers", "customerID", a.Int("customerID"))["lastEncounterDateTime"] = a.Str("dateTime");
            }
            return Http.Json(Ret(0, added.Count));
        }

        static void MapCustomers(RouteGroupBuilder api, Store s)
        {
            api.MapGet("/customer/getDisctList", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("clientDisct"))); });
            api.MapGet("/customer/getBuyFilter", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("customerBuyFilter"))); });
            api.MapGet("/customer/getRentalFilter", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("customerRentalFilter"))); });
            api.MapGet("/customer/getMyBuyFilter", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("myCustomerBuyFilter"))); });
            api.MapGet("/customer/getMyRentalFilter", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("myCustomerRentalFilter"))); });
            api.MapGet("/customer/getFollowUpType", () => { lock (s.Gate) return Http.Json(s.Clone(s.Arr("customerFollowUpTypes"))); });
            api.MapGet("/customer/getEncounterFilter", () => { lock (s.Gate) return Http.Json(s.Clone(s.Arr("encounterFilter"))); });

            api.MapPost("/customer/all", async (HttpContext c) => { var f = await c.Request.Body(); lock (s.Gate) return CustomerList(s, c, f, false); });
            api.MapPost("/customer/search", async (HttpContext c) => { var f = await c.Request.Body(); lock (s.Gate) return CustomerList(s, c, f, false); });
            api.MapPost("/customer/myAll", async (HttpContext c) => { var f = await c.Request.Body(); lock (s.Gate) return CustomerList(s, c, f, true); });
            api.MapPost("/customer/mySearch", async (HttpContext c) => { var f = await c.Request.Body(); lock (s.Gate) return CustomerList(s, c, f, true); });

            api.MapGet("/customer/contacts", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var id = c.Request.QueryInt("CustomerID");
                    var owed = OwedCustomer(s, c.Uid());
                    if (owed != null && owed != id?.ToString()) return Http.Json(Ret(5, int.Parse(owed), "查看客户电话后未写跟进，请先填写客源跟进"));
                    var cu = s.Find("customers", "customerID", id);
                    if (cu == null) return Http.Json(Ret(1, null, "客户不存在"));
                    var arr = new JsonArray();
                    foreach (var x in cu.Arr("contacts")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var phone = x.Str("contactorPhone") ?? "";
                        arr.Add(new JsonObject
                        {
                            ["contactorID"] = x.Int("contactorID"), ["contactorName"] = x.Str("contactorName"),
                            ["contactorPhone"] = phone.Length >= 11 ? phone.Substring(0, 3) + "****" + phone.Substring(7) : phone,
                            ["phoneCode"] = "", ["relation"] = x.Int("relation")?.ToString(), ["isMain"] = x.Bool("isMain") ?? false,
                            ["relationName"] = Http.DictValue(s, "realtion", x.Int("relation")), ["isHidePhone"] = true,
                            ["hidePrefixPhone"] = phone.Length >= 3 ? phone.Substring(0, 3) : phone,
                        });
                    }
                    return Http.Json(Ret(0, new JsonObject { ["contactor"] = arr }));
                }
            });

            api.MapGet("/customer/contactsPhoneNum1018", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var contactorId = c.Request.QueryInt("ContactorID");
                    var cid = c.Request.QueryInt("CustomerID");
                    var cu = contactorId != null
                        ? s.All("customers").FirstOrDefault(x => x.Arr("contacts")?.OfType<JsonObject>().Any(k => k.Int("contactorID") == contactorId) == true)
                        : s.Find("customers", "customerID", cid);
                    if (cu == null) return Http.Json(Ret(1, null, "联系人不存在"));
                    var owed = OwedCustomer(s, c.Uid());
                    if (owed != null && owed != cu.Int("customerID").ToString()) return Http.Json(Ret(5, int.Parse(owed), "查看客户电话后未写跟进，请先填写客源跟进"));
                    var k = contactorId != null ? cu.Arr("contacts").OfType<JsonObject>().First(x => x.Int("contactorID") == contactorId) : MainContact(cu);
                    s.OwedFollowUp[c.Uid()] = "customer:" + cu.Int("customerID");
                    return Http.Json(Ret(0, k.Str("contactorPhone")));
                }
            });

            api.MapPost("/customer/addCustomer", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var id = s.NextId();
                    var cu = new JsonObject
                    {
                        ["customerID"] = id, ["ownerUserId"] = c.Uid(), ["customerStatus"] = 0,
                        ["commissionDate"] = Http.Day(Http.Now()),
                    };
                    var err = ApplyCustomer(s, cu, b, true);
                    if (err != null) return Http.Json(Ret(1, null, err));
                    cu["customerCode"] = (cu.Int("tradeType") == 0 ? "QZ" : "QG") + id;
                    cu["customerStatus"] ??= 0;
                    cu["commissionDate"] ??= Http.Day(Http.Now());
                    cu["lastUpdateDate"] = Http.Now();
                    s.Arr("customers").Add(cu);
                    return Http.Json(Ret(0, id));
                }
            });

            api.MapPost("/customer/ModifyCustomer", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var cu = s.Find("customers", "customerID", b.Int("CustomerID"));
                    if (cu == null) return Http.Json(Ret(1, null, "客户不存在"));
                    if (cu.Str("ownerUserId") != c.Uid()) return Http.Json(Ret(1, null, "没有修改该客户的权限"));
                    var copy = (JsonObject)cu.DeepClone();
                    var err = ApplyCustomer(s, copy, b, false);
                    if (err != null) return Http.Json(Ret(1, null, err));
                    foreach (var kv in copy.ToList()) cu[kv.Key] = kv.Value?.DeepClone();
                    cu["lastUpdateDate"] = Http.Now();
                    return Http.Json(Ret(0, cu.Int("customerID")));
                }
            });

            api.MapGet("/customer/detail", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var cu = s.Find("customers", "customerID", c.Request.QueryInt("CustomerID"));
                    if (cu == null) return Http.Json(new JsonObject { ["returnState"] = 1, ["returnData"] = null, ["errorMsg"] = "客户不存在" });
                    return Http.Json(new JsonObject { ["returnState"] = 0, ["returnData"] = CustomerDetail(s, cu, c.Uid()), ["errorMsg"] = "" });
                }
            });
            api.MapGet("/customer/detailNew", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var cu = s.Find("customers", "customerID", c.Request.QueryInt("CustomerID"));
                    if (cu == null) return Http.Json(new JsonObject { ["returnState"] = 1, ["returnData"] = null, ["errorMsg"] = "客户不存在" });
                    return Http.Json(new JsonObject { ["returnState"] = 0, ["returnData"] = CustomerDetail(s, cu, c.Uid()), ["errorMsg"] = "" });
                }
            });

            api.MapPost("/customer/GetCustomerParam", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var num = r.QueryValue("CustomerNum");
                    var cu = s.All("customers").FirstOrDefault(x => string.Equals(x.Str("customerCode"), num, StringComparison.OrdinalIgnoreCase)
                        && (r.QueryInt("BizRealtyType") == null || x.Int("bizRealtyType") == r.QueryInt("BizRealtyType")));
                    if (cu == null) return Http.Json(new JsonObject { ["returnState"] = 1, ["returnData"] = null, ["errorMsg"] = "未找到该编号的客户" });
                    return Http.Json(new JsonObject
                    {
                        ["returnState"] = 0, ["errorMsg"] = "",
                        ["returnData"] = new JsonObject
                        {
                            ["CustomerID"] = cu.Int("customerID"), ["TradeType"] = cu.Int("tradeType"), ["strRealtyType"] = cu.Int("bizRealtyType")?.ToString(), ["IsForce"] = false,
                            ["customercode"] = cu.Str("customerCode"), ["UseType"] = cu.Int("useType"), ["ReqAreaStart"] = cu.Num("reqAreaStart"), ["ReqAreaEnd"] = cu.Num("reqAreaEnd"),
                            ["SalePriceEnd"] = cu.Num("salePriceEnd"), ["RoomNumStart"] = cu.Int("roomNumStart"), ["RoomNumEnd"] = cu.Int("roomNumEnd"),
                        },
                    });
                }
            });

            api.MapGet("/customer/CheckIsNeedCustomerEncounter", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var owed = OwedCustomer(s, c.Uid());
                    return Http.Json(owed == null ? Ret(0, 0) : Ret(5, int.Parse(owed), "查看客户电话后未写跟进，请先填写客源跟进"));
                }
            });

            api.MapGet("/customer/followup", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var id = c.Request.QueryInt("SourceID");
                    var list = s.All("customerFollowUps").Where(f => f.Int("customerID") == id).OrderByDescending(f => f.Str("createDateTime")).ToList();
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = list.Count,
                        ["items"] = Http.Page(list, c.Request.Page(), f => new JsonObject
                        {
                            ["employeeName"] = f.Str("employeeName"), ["departmentName"] = f.Str("departmentName"), ["content"] = f.Str("content"),
                            ["createDateTime"] = f.Str("createDateTime")?.Replace('T', ' '), ["followRegisterType"] = f.Int("followRegisterType") ?? 0,
                            ["followRegisterName"] = f.Str("followRegisterName"), ["realtyValidity"] = "", ["realtyValidityName"] = "",
                        }),
                    });
                }
            });

            api.MapPost("/customer/addfollowup", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var cu = s.Find("customers", "customerID", b.Int("auditSourceID"));
                    if (cu == null) return Http.Json(new { returnState = 1, returnData = (string)null, errorMsg = "客户不存在" });
                    var msg = (b.Str("message") ?? "").Trim();
                    var u = c.User();
                    var f = new JsonObject
                    {
                        ["id"] = s.NextId(), ["userId"] = c.Uid(), ["customerID"] = cu.Int("customerID"), ["employeeName"] = u.Str("Name"), ["departmentName"] = u.Str("shop"),
                        ["content"] = msg, ["createDateTime"] = Http.Now(), ["followRegisterType"] = b.Int("followRegisterType"),
                        ["followRegisterName"] = s.All("customerFollowUpTypes").FirstOrDefault(x => x.Int("key") == b.Int("followRegisterType"))?.Str("value") ?? "",
                    };
                    s.Arr("customerFollowUps").Add(f);
                    cu["lastFollowupDateTime"] = Http.Now();
                    if (OwedCustomer(s, c.Uid()) == cu.Int("customerID").ToString()) s.OwedFollowUp.Remove(c.Uid());
                    return Http.Json(new { returnState = 0, returnData = f.Int("id").ToString(), errorMsg = "" });
                }
            });

            api.MapGet("/customer/getCustomerEncounter", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var id = c.Request.QueryInt("SourceID");
                    var sort = c.Request.QueryInt("sort");
                    var groups = s.All("encounters").Where(e => e.Int("customerID") == id).GroupBy(e => e.Int("realtyID"));
                    groups = sort == 1 ? groups.OrderBy(g => g.Max(e => e.Str("dateTime"))) : groups.OrderByDescending(g => g.Max(e => e.Str("dateTime")));
                    return Http.Json(new JsonObject { ["returnState"] = 0, ["returnData"] = Http.ToArr(groups.Select(g => (JsonNode)TapLookGroup(s, g, sort, false))), ["errorMsg"] = "" });
                }
            });

            api.MapGet("/customer/getMyCustomerEncounter", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var sort = c.Request.QueryInt("sort");
                    var groups = s.All("encounters").Where(e => e.Str("userId") == c.Uid()).GroupBy(e => e.Int("realtyID"));
                    groups = sort == 1 ? groups.OrderBy(g => g.Max(e => e.Str("dateTime"))) : groups.OrderByDescending(g => g.Max(e => e.Str("dateTime")));
                    var list = groups.ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, c.Request.Page(), g => TapLookGroup(s, g, sort, true)) });
                }
            });

            api.MapPost("/customer/addCustomerEncounter", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonArray;
                lock (s.Gate) return AddEncounters(s, c, b);
            });
            api.MapPost("/customer/addRealtyEncounter", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonArray;
                lock (s.Gate) return AddEncounters(s, c, b);
            });
        }

        static string Range(int? lo, int? hi, string unit) => Range((double?)lo, (double?)hi, unit);
    }
}
