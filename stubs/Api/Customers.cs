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
            c.A("contacts")?.OfType<JsonObject>().FirstOrDefault(x => x.B("isMain") == true) ?? c.A("contacts")?.OfType<JsonObject>().FirstOrDefault() ?? new JsonObject();

        static JsonObject CustomerItem(Store s, JsonObject c, int returnState = 0)
        {
            var id = c.I("customerID");
            return new JsonObject
            {
                ["customerID"] = id, ["customerCode"] = c.S("customerCode"),
                ["districtNames"] = c.S("districtNames") ?? "", ["areaNames"] = c.S("areaNames") ?? "", ["communityNames"] = c.S("communityNames") ?? "",
                ["customerStatus"] = c.I("customerStatus"), ["strCustomerStatus"] = Http.DictValue(s, "customerStatus", c.I("customerStatus")),
                ["tradeType"] = c.I("tradeType"), ["strTradeType"] = CustTradeName(c.I("tradeType")),
                ["customerClass"] = c.I("customerClass")?.ToString(), ["strCustomerClass"] = Http.DictValue(s, "customerClass", c.I("customerClass")),
                ["sourceType"] = c.I("sourceType")?.ToString(), ["strSourceType"] = Http.DictValue(s, "sourceType", c.I("sourceType")),
                ["publicCustomerType"] = c.I("publicCustomerType"), ["strPublicCustomerType"] = Http.DictValue(s, "publicCustomerType", c.I("publicCustomerType")),
                ["reqAreaStart"] = c.D("reqAreaStart")?.ToString(), ["reqAreaEnd"] = c.D("reqAreaEnd")?.ToString(), ["reqArea"] = Range(c.D("reqAreaStart"), c.D("reqAreaEnd"), ""),
                ["rentPriceStart"] = c.D("rentPriceStart")?.ToString(), ["rentPriceEnd"] = c.D("rentPriceEnd")?.ToString(), ["rentPrice"] = Range(c.D("rentPriceStart"), c.D("rentPriceEnd"), ""),
                ["rentUnit"] = "元/月",
                ["salePriceStart"] = c.D("salePriceStart")?.ToString(), ["salePriceEnd"] = c.D("salePriceEnd")?.ToString(), ["salePrice"] = Range(c.D("salePriceStart"), c.D("salePriceEnd"), ""),
                ["customerName"] = MainContact(c).S("contactorName") ?? "",
                ["commissionDate"] = c.S("commissionDate") ?? "", ["lastFollowupDateTime"] = c.S("lastFollowupDateTime") ?? "",
                ["lastEncounterDateTime"] = c.S("lastEncounterDateTime") ?? "", ["lastUpdateDate"] = c.S("lastUpdateDate") ?? "",
                ["strRealtyType"] = BizTypeName(c.I("bizRealtyType")),
                ["encounterCount"] = s.All("encounters").Count(e => e.I("customerID") == id).ToString(),
                ["shopTradeID"] = c.S("shopTradeID") ?? "", ["shopTradeName"] = c.S("shopTradeName") ?? "",
                ["RoomNumStart"] = c.I("roomNumStart"), ["RoomNumEnd"] = c.I("roomNumEnd"),
                ["returnState"] = returnState, ["errorMsg"] = "",
            };
        }

        static JsonObject CustomerDetail(Store s, JsonObject c, string uid)
        {
            var it = CustomerItem(s, c);
            var mine = c.S("ownerUserId") == uid;
            var d = new JsonObject
            {
                ["BizRealtyType"] = c.I("bizRealtyType"), ["customerID"] = c.I("customerID"), ["customercode"] = c.S("customerCode"),
                ["districtIDs"] = c.S("districtIDs") ?? "", ["districtNames"] = c.S("districtNames") ?? "", ["areaIDs"] = c.S("areaIDs") ?? "", ["areaNames"] = c.S("areaNames") ?? "",
                ["communityIDs"] = c.S("communityIDs") ?? "", ["communityNames"] = c.S("communityNames") ?? "",
                ["strCustomerStatus"] = it.S("strCustomerStatus"), ["customerStatus"] = c.I("customerStatus"),
                ["sourceType"] = c.I("sourceType"), ["strSourceType"] = it.S("strSourceType"),
                ["tradeType"] = c.I("tradeType"), ["strTradeType"] = it.S("strTradeType"),
                ["publicCustomerType"] = c.I("publicCustomerType"), ["strPublicCustomerType"] = it.S("strPublicCustomerType"),
                ["customerClass"] = c.I("customerClass"), ["strCustomerClass"] = it.S("strCustomerClass"),
                ["payType"] = c.I("payType"), ["strPayType"] = Http.DictValue(s, "payType", c.I("payType")),
                ["reqAreaStart"] = c.D("reqAreaStart"), ["reqAreaEnd"] = c.D("reqAreaEnd"), ["reqArea"] = it.S("reqArea"),
                ["rentPriceStart"] = c.D("rentPriceStart"), ["rentPriceEnd"] = c.D("rentPriceEnd"), ["rentPrice"] = it.S("rentPrice"), ["rentUnit"] = "元/月",
                ["salePriceStart"] = c.D("salePriceStart"), ["salePriceEnd"] = c.D("salePriceEnd"), ["salePrice"] = it.S("salePrice"),
                ["floorStartAndEnd"] = "", ["floorStart"] = c.I("floorStart"), ["floorEnd"] = c.I("floorEnd"),
                ["customerName"] = it.S("customerName"), ["customerPhone"] = "", ["memo"] = c.S("memo") ?? "",
                ["useType"] = c.I("useType"), ["strUseType"] = c.I("useType") == 1 ? "别墅" : "住宅",
                ["faceOrientation"] = c.I("faceOrientation"), ["strFaceOrientation"] = Http.DictValue(s, "faceOrientation", c.I("faceOrientation")),
                ["roomNums"] = Range(c.I("roomNumStart"), c.I("roomNumEnd"), ""), ["roomNumStart"] = c.I("roomNumStart"), ["roomNumEnd"] = c.I("roomNumEnd"),
                ["livingRoomNums"] = Range(c.I("livingRoomNumStart"), c.I("livingRoomNumEnd"), ""), ["livingRoomNumStart"] = c.I("livingRoomNumStart"), ["livingRoomNumEnd"] = c.I("livingRoomNumEnd"),
                ["ToiletNums"] = Range(c.I("toiletNumStart"), c.I("toiletNumEnd"), ""), ["ToiletNumStart"] = c.I("toiletNumStart"), ["ToiletNumEnd"] = c.I("toiletNumEnd"),
                ["decorationLevel"] = c.I("decorationLevel"), ["strDecorationLevel"] = Http.DictValue(s, "decorationLevel", c.I("decorationLevel")),
                ["constructionType"] = c.I("constructionType"), ["strConstructionType"] = Http.DictValue(s, "constructionType", c.I("constructionType")),
                ["commissionDate"] = c.S("commissionDate") ?? "", ["lastFollowupDateTime"] = c.S("lastFollowupDateTime") ?? "",
                ["lastEncounterDateTime"] = c.S("lastEncounterDateTime") ?? "", ["lastUpdateDate"] = c.S("lastUpdateDate") ?? "",
                ["strRealtyType"] = it.S("strRealtyType"), ["totalItems"] = s.All("customerFollowUps").Count(f => f.I("customerID") == c.I("customerID")),
                ["encounterTotal"] = it.S("encounterCount"), ["ShopTradeName"] = c.S("shopTradeName") ?? "",
                ["LiveStatus"] = c.I("liveStatus"), ["strLiveStatus"] = Http.DictValue(s, "liveStatus", c.I("liveStatus")),
                ["customerAccessPermission"] = new JsonObject
                {
                    ["modifyCustomer"] = mine, ["readCustomerEncounter"] = true, ["addFollowUp"] = true, ["hideCustomerContactPhone"] = true,
                },
            };
            return d;
        }

        static double? Dbl(JsonNode b, string k) => b.D(k);

        static IEnumerable<JsonObject> FilterCustomers(Store s, JsonNode f, IEnumerable<JsonObject> list)
        {
            f ??= new JsonObject();
            var biz = f.I("BizRealtyType");
            var use = f.I("UseType");
            var trades = f.Ints("listTradeType");
            var statuses = f.Ints("listCustomerStatus");
            var sources = f.Ints("ListSourceType");
            var pub = f.I("PublicCustomerType");
            var phone = (f.S("Phone") ?? "").Trim();
            var like = (f.S("LikeCondition") ?? "").Trim();
            foreach (var c in list)
            {
                if (biz != null && c.I("bizRealtyType") != biz) continue;
                if (use != null && (c.I("bizRealtyType") ?? 1301) == 1301 && (c.I("useType") ?? 0) != use) continue;
                if (trades.Count > 0 && !trades.Contains(c.I("tradeType") ?? -1) && c.I("tradeType") != 2) continue;
                if (statuses.Count > 0 && !statuses.Contains(c.I("customerStatus") ?? 0)) continue;
                if (sources.Count > 0 && !sources.Contains(c.I("sourceType") ?? -1)) continue;
                if (pub != null && c.I("publicCustomerType") != pub) continue;
                if (f.D("StartSalePrice") != null && (c.D("salePriceEnd") ?? double.MaxValue) < f.D("StartSalePrice")) continue;
                if (f.D("EndSalePrice") != null && (c.D("salePriceStart") ?? 0) > f.D("EndSalePrice")) continue;
                if (f.D("StartRentPrice") != null && (c.D("rentPriceEnd") ?? double.MaxValue) < f.D("StartRentPrice")) continue;
                if (f.D("EndRentPrice") != null && (c.D("rentPriceStart") ?? 0) > f.D("EndRentPrice")) continue;
                if (f.D("MinAreaNums") != null && (c.D("reqAreaEnd") ?? double.MaxValue) < f.D("MinAreaNums")) continue;
                if (f.D("MaxAreaNums") != null && (c.D("reqAreaStart") ?? 0) > f.D("MaxAreaNums")) continue;
                if (f.I("MinRoomNums") != null && (c.I("roomNumEnd") ?? 99) < f.I("MinRoomNums")) continue;
                if (f.I("MaxRoomNums") != null && (c.I("roomNumStart") ?? 0) > f.I("MaxRoomNums")) continue;
                var contacts = c.A("contacts")?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
                if (phone.Length > 0 && !contacts.Any(x => x.S("contactorPhone").Has(phone))) continue;
                if (like.Length > 0 && !(c.S("customerCode").Has(like) || contacts.Any(x => x.S("contactorName").Has(like) || x.S("contactorPhone").Has(like))
                    || c.S("districtNames").Has(like) || c.S("areaNames").Has(like) || c.S("communityNames").Has(like) || c.S("memo").Has(like))) continue;
                yield return c;
            }
        }

        static IEnumerable<JsonObject> SortCustomers(Store s, IEnumerable<JsonObject> list, string column, bool? desc)
        {
            Func<JsonObject, object> key = (column ?? "").ToLowerInvariant() switch
            {
                "commissiondate" => c => c.S("commissionDate") ?? "",
                "lastfollowupdatetime" => c => c.S("lastFollowupDateTime") ?? "",
                "lastencounterdatetime" => c => s.All("encounters").Where(e => e.I("customerID") == c.I("customerID")).Max(e => e.S("dateTime")) ?? "",
                "customerclass" => c => c.I("customerClass") ?? 0,
                "customerid" => c => c.I("customerID") ?? 0,
                _ => c => c.S("lastUpdateDate") ?? "",
            };
            return desc == false ? list.OrderBy(key) : list.OrderByDescending(key);
        }

        static IResult CustomerList(Store s, HttpContext c, JsonNode f, bool mineOnly)
        {
            var page = c.Request.QueryInt("PageIndex") ?? c.Request.Page();
            var owed = OwedCustomer(s, c.Uid());
            if (!mineOnly && owed != null && s.Find("customers", "customerID", int.Parse(owed)) is JsonObject oc)
                return Http.Json(new JsonObject { ["totalCount"] = 1, ["items"] = new JsonArray(CustomerItem(s, oc, 6)) });
            var src = s.All("customers").Where(x => !mineOnly || x.S("ownerUserId") == c.Uid());
            var list = SortCustomers(s, FilterCustomers(s, f, src), f?.S("ColumnName"), f?.B("SortFlag")).ToList();
            return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page, x => CustomerItem(s, x)) });
        }

        /// <summary>Stores AddClientData / EditCustomerDto keys on a customer; returns an error text or null.</summary>
        static string ApplyCustomer(Store s, JsonObject c, JsonNode b, bool isNew)
        {
            var contacts = (b.A("BizContactorList")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>()).ToList();
            if (isNew && contacts.Count == 0) return "请填写客户联系人";
            if (contacts.Any(x => string.IsNullOrWhiteSpace(x.S("ContactorName")))) return "请填写客户姓名";
            if (contacts.Any(x => !System.Text.RegularExpressions.Regex.IsMatch(x.S("ContactorPhone") ?? "", @"^\d{7,12}$"))) return "客户电话格式不正确";
            if (isNew && (b.I("BizRealtyType") ?? 0) == 0) return "请选择物业类型";
            if (Dbl(b, "SalePriceStart") > Dbl(b, "SalePriceEnd") || Dbl(b, "RentPriceStart") > Dbl(b, "RentPriceEnd") || Dbl(b, "ReqAreaStart") > Dbl(b, "ReqAreaEnd"))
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
                var v = b.G(kv.Key);
                if (v != null) c[kv.Value] = v.DeepClone();
                else if (isNew) c[kv.Value] = null;
            }
            if (contacts.Count > 0)
            {
                var arr = new JsonArray();
                foreach (var x in contacts)
                    arr.Add(new JsonObject
                    {
                        ["contactorID"] = x.I("SourceID") is int sid && sid > 0 && !isNew ? sid : s.NextId(),
                        ["contactorName"] = x.S("ContactorName"), ["contactorPhone"] = x.S("ContactorPhone"),
                        ["relation"] = x.I("Relation") ?? 1, ["isMain"] = x.B("IsMain") ?? arr.Count == 0,
                    });
                c["contacts"] = arr;
            }
            c["lastUpdateDate"] = Http.Now();
            return null;
        }

        static JsonObject TapLookGroup(Store s, IGrouping<int?, JsonObject> g, int? sort, bool forList)
        {
            var h = s.Find("houses", "realtyID", g.Key);
            var cm = h == null ? null : Community(s, h.I("communityID"));
            var list = new JsonArray();
            int i = 0;
            var items = (sort == 1 ? g.OrderBy(e => e.S("dateTime")) : g.OrderByDescending(e => e.S("dateTime"))).ToList();
            foreach (var e in items)
            {
                var o = new JsonObject
                {
                    ["encounterID"] = e.I("encounterID"), ["employeeID"] = e.I("employeeID") ?? 0, ["employeeName"] = e.S("employeeName"),
                    ["departmentID"] = e.I("departmentID") ?? 0, ["departmentName"] = e.S("departmentName"),
                    ["realtyID"] = e.I("realtyID")?.ToString(), ["customerID"] = e.I("customerID")?.ToString(),
                    ["sourceNum"] = e.S("sourceNum"), ["customerSourceNum"] = e.S("customerSourceNum"), ["encounterCode"] = e.S("encounterCode"),
                    ["content"] = e.S("content"), ["dateTime"] = e.S("dateTime")?.Replace('T', ' '), ["customerInfo"] = e.S("customerInfo"), ["realtyInfo"] = e.S("realtyInfo"),
                    ["tradeType"] = e.I("tradeType") ?? 0, ["encounterType"] = e.I("encounterType") ?? 0,
                    ["encounterRecord"] = sort == 1 ? i + 1 : items.Count - i, ["encounterRecordSum"] = items.Count, ["totalItems"] = items.Count,
                };
                if (forList) { o["Index"] = i; o["IsVisible"] = true; }
                list.Add(o);
                i++;
            }
            var res = new JsonObject
            {
                ["realtyId"] = g.Key?.ToString(), ["realtyNum"] = h?.S("realtyNum") ?? items[0].S("sourceNum"),
                ["realtyName"] = cm == null ? items[0].S("realtyInfo") : $"{cm.S("CommunityName")} {h.S("roomName")}",
                ["totalItem"] = items.Count.ToString(), ["list"] = list,
            };
            if (forList) { res["IsVisible"] = true; res["detail"] = items[0].S("content"); }
            return res;
        }

        static IResult AddEncounters(Store s, HttpContext c, JsonArray b)
        {
            if (b == null || b.Count == 0) return Http.Json(Ret(1, null, "请选择带看的房源"));
            var u = c.User();
            var added = new List<JsonObject>();
            foreach (var e in b.OfType<JsonObject>())
            {
                var h = s.Find("houses", "realtyID", e.I("realtyID"));
                var cu = s.Find("customers", "customerID", e.I("customerID"));
                if (h == null) return Http.Json(Ret(1, null, "带看的房源不存在"));
                if (cu == null) return Http.Json(Ret(1, null, "带看的客户不存在"));
                if (string.IsNullOrWhiteSpace(e.S("content"))) return Http.Json(Ret(1, null, "请填写带看内容"));
                var when = e.S("DateTime");
                if (DateTime.TryParse(when, out var dt) && dt > DateTime.Now.AddDays(1)) return Http.Json(Ret(1, null, "带看时间不能晚于今天"));
                var cm = Community(s, h.I("communityID"));
                added.Add(new JsonObject
                {
                    ["encounterID"] = s.NextId(), ["userId"] = c.Uid(), ["employeeID"] = u.I("UserId"), ["employeeName"] = u.S("Name"),
                    ["departmentID"] = u.I("departmentId") ?? 1, ["departmentName"] = u.S("shop"),
                    ["realtyID"] = h.I("realtyID"), ["customerID"] = cu.I("customerID"),
                    ["sourceNum"] = h.S("realtyNum"), ["customerSourceNum"] = cu.S("customerCode"), ["encounterCode"] = e.S("encounterCode") ?? "",
                    ["content"] = e.S("content"), ["dateTime"] = string.IsNullOrEmpty(when) ? Http.Now() : when,
                    ["customerInfo"] = e.S("customerInfo") ?? MainContact(cu).S("contactorName"),
                    ["realtyInfo"] = e.S("realtyInfo") ?? $"{cm?.S("CommunityName")} {h.S("roomName")}",
                    ["tradeType"] = e.I("tradeType") ?? h.I("tradeType"), ["encounterType"] = e.I("encounterType") ?? 1, ["subBizType"] = e.I("subBizType"),
                });
            }
            foreach (var a in added)
            {
                s.Arr("encounters").Add(a);
                s.Find("houses", "realtyID", a.I("realtyID"))["lastEncounterDateTime"] = a.S("dateTime");
                s.Find("customers", "customerID", a.I("customerID"))["lastEncounterDateTime"] = a.S("dateTime");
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
                    foreach (var x in cu.A("contacts")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var phone = x.S("contactorPhone") ?? "";
                        arr.Add(new JsonObject
                        {
                            ["contactorID"] = x.I("contactorID"), ["contactorName"] = x.S("contactorName"),
                            ["contactorPhone"] = phone.Length >= 11 ? phone.Substring(0, 3) + "****" + phone.Substring(7) : phone,
                            ["phoneCode"] = "", ["relation"] = x.I("relation")?.ToString(), ["isMain"] = x.B("isMain") ?? false,
                            ["relationName"] = Http.DictValue(s, "realtion", x.I("relation")), ["isHidePhone"] = true,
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
                    var kid = c.Request.QueryInt("ContactorID");
                    var cid = c.Request.QueryInt("CustomerID");
                    var cu = kid != null
                        ? s.All("customers").FirstOrDefault(x => x.A("contacts")?.OfType<JsonObject>().Any(k => k.I("contactorID") == kid) == true)
                        : s.Find("customers", "customerID", cid);
                    if (cu == null) return Http.Json(Ret(1, null, "联系人不存在"));
                    var owed = OwedCustomer(s, c.Uid());
                    if (owed != null && owed != cu.I("customerID").ToString()) return Http.Json(Ret(5, int.Parse(owed), "查看客户电话后未写跟进，请先填写客源跟进"));
                    var k = kid != null ? cu.A("contacts").OfType<JsonObject>().First(x => x.I("contactorID") == kid) : MainContact(cu);
                    s.OwedFollowUp[c.Uid()] = "customer:" + cu.I("customerID");
                    return Http.Json(Ret(0, k.S("contactorPhone")));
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
                    cu["customerCode"] = (cu.I("tradeType") == 0 ? "QZ" : "QG") + id;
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
                    var cu = s.Find("customers", "customerID", b.I("CustomerID"));
                    if (cu == null) return Http.Json(Ret(1, null, "客户不存在"));
                    if (cu.S("ownerUserId") != c.Uid()) return Http.Json(Ret(1, null, "没有修改该客户的权限"));
                    var copy = (JsonObject)cu.DeepClone();
                    var err = ApplyCustomer(s, copy, b, false);
                    if (err != null) return Http.Json(Ret(1, null, err));
                    foreach (var kv in copy.ToList()) cu[kv.Key] = kv.Value?.DeepClone();
                    cu["lastUpdateDate"] = Http.Now();
                    return Http.Json(Ret(0, cu.I("customerID")));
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
                    var cu = s.All("customers").FirstOrDefault(x => string.Equals(x.S("customerCode"), num, StringComparison.OrdinalIgnoreCase)
                        && (r.QueryInt("BizRealtyType") == null || x.I("bizRealtyType") == r.QueryInt("BizRealtyType")));
                    if (cu == null) return Http.Json(new JsonObject { ["returnState"] = 1, ["returnData"] = null, ["errorMsg"] = "未找到该编号的客户" });
                    return Http.Json(new JsonObject
                    {
                        ["returnState"] = 0, ["errorMsg"] = "",
                        ["returnData"] = new JsonObject
                        {
                            ["CustomerID"] = cu.I("customerID"), ["TradeType"] = cu.I("tradeType"), ["strRealtyType"] = cu.I("bizRealtyType")?.ToString(), ["IsForce"] = false,
                            ["customercode"] = cu.S("customerCode"), ["UseType"] = cu.I("useType"), ["ReqAreaStart"] = cu.D("reqAreaStart"), ["ReqAreaEnd"] = cu.D("reqAreaEnd"),
                            ["SalePriceEnd"] = cu.D("salePriceEnd"), ["RoomNumStart"] = cu.I("roomNumStart"), ["RoomNumEnd"] = cu.I("roomNumEnd"),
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
                    var list = s.All("customerFollowUps").Where(f => f.I("customerID") == id).OrderByDescending(f => f.S("createDateTime")).ToList();
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = list.Count,
                        ["items"] = Http.Page(list, c.Request.Page(), f => new JsonObject
                        {
                            ["employeeName"] = f.S("employeeName"), ["departmentName"] = f.S("departmentName"), ["content"] = f.S("content"),
                            ["createDateTime"] = f.S("createDateTime")?.Replace('T', ' '), ["followRegisterType"] = f.I("followRegisterType") ?? 0,
                            ["followRegisterName"] = f.S("followRegisterName"), ["realtyValidity"] = "", ["realtyValidityName"] = "",
                        }),
                    });
                }
            });

            api.MapPost("/customer/addfollowup", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var cu = s.Find("customers", "customerID", b.I("auditSourceID"));
                    if (cu == null) return Http.Json(new { returnState = 1, returnData = (string)null, errorMsg = "客户不存在" });
                    var msg = (b.S("message") ?? "").Trim();
                    var u = c.User();
                    var f = new JsonObject
                    {
                        ["id"] = s.NextId(), ["userId"] = c.Uid(), ["customerID"] = cu.I("customerID"), ["employeeName"] = u.S("Name"), ["departmentName"] = u.S("shop"),
                        ["content"] = msg, ["createDateTime"] = Http.Now(), ["followRegisterType"] = b.I("followRegisterType"),
                        ["followRegisterName"] = s.All("customerFollowUpTypes").FirstOrDefault(x => x.I("key") == b.I("followRegisterType"))?.S("value") ?? "",
                    };
                    s.Arr("customerFollowUps").Add(f);
                    cu["lastFollowupDateTime"] = Http.Now();
                    if (OwedCustomer(s, c.Uid()) == cu.I("customerID").ToString()) s.OwedFollowUp.Remove(c.Uid());
                    return Http.Json(new { returnState = 0, returnData = f.I("id").ToString(), errorMsg = "" });
                }
            });

            api.MapGet("/customer/getCustomerEncounter", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var id = c.Request.QueryInt("SourceID");
                    var sort = c.Request.QueryInt("sort");
                    var groups = s.All("encounters").Where(e => e.I("customerID") == id).GroupBy(e => e.I("realtyID"));
                    groups = sort == 1 ? groups.OrderBy(g => g.Max(e => e.S("dateTime"))) : groups.OrderByDescending(g => g.Max(e => e.S("dateTime")));
                    return Http.Json(new JsonObject { ["returnState"] = 0, ["returnData"] = Http.ToArr(groups.Select(g => (JsonNode)TapLookGroup(s, g, sort, false))), ["errorMsg"] = "" });
                }
            });

            api.MapGet("/customer/getMyCustomerEncounter", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var sort = c.Request.QueryInt("sort");
                    var groups = s.All("encounters").Where(e => e.S("userId") == c.Uid()).GroupBy(e => e.I("realtyID"));
                    groups = sort == 1 ? groups.OrderBy(g => g.Max(e => e.S("dateTime"))) : groups.OrderByDescending(g => g.Max(e => e.S("dateTime")));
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
