// Stand-in for the app's backend web API: second-hand and rental houses (/2hand/...), communities,
// buildings and rooms, house follow-ups and viewings, survey images, status applications.
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Stubs.Api
{
    static partial class Routes
    {
        static JsonObject Community(Store s, int? id) => s.Find("communities", "CommunityID", id);

        static IEnumerable<JsonObject> Buildings(JsonObject c) => c?.A("buildings")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
        static IEnumerable<JsonObject> Rooms(JsonObject b) => b?.A("rooms")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        static string RealtyTypeName(int? t) => t switch { 1201 => "住宅", 1202 => "商铺", 1203 => "写字楼", _ => "" };
        static string TradeTypeName(int? t) => t switch { 0 => "出租", 1 => "出售", 2 => "租售", _ => "" };
        static string RealtyStatusName(Store s, int? st) => Http.DictValue(s, "realtyStatus", st);

        static string OwedRealty(Store s, string uid) =>
            s.OwedFollowUp.TryGetValue(uid, out var v) && v.StartsWith("realty:") ? v.Substring(7) : null;
        static string OwedCustomer(Store s, string uid) =>
            s.OwedFollowUp.TryGetValue(uid, out var v) && v.StartsWith("customer:") ? v.Substring(9) : null;

        static bool TradeMatches(JsonObject h, int? t) => t == null || h.I("tradeType") == t || h.I("tradeType") == 2;

        /// <summary>One house as a list row: the union of HouseSourceModel.ItemsItem, ClientSource.ReturnDataItem and SearchItem.</summary>
        static JsonObject HouseItem(Store s, JsonObject h, int returnState = 0)
        {
            var c = Community(s, h.I("communityID")) ?? new JsonObject();
            var b = Buildings(c).FirstOrDefault(x => x.I("buildingID") == h.I("buildingID"));
            var area = h.D("constructionArea");
            var sale = h.D("salePrice");
            var rent = h.D("rentPrice");
            var firstImg = h.A("images")?.OfType<JsonObject>().FirstOrDefault();
            var tags = new JsonArray();
            foreach (var t in c.A("tags")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                tags.Add(new JsonObject { ["communityID"] = c.I("CommunityID"), ["tagKey"] = t.I("tagKey"), ["tagText"] = t.S("tagText") });
            return new JsonObject
            {
                ["realtyID"] = h.I("realtyID"),
                ["districtName"] = c.S("DistrictName") ?? "",
                ["areaName"] = c.S("AreaName") ?? "",
                ["communityName"] = c.S("CommunityName") ?? h.S("communityName") ?? "",
                ["buildingName"] = b?.S("buildingName") ?? h.S("buildingName") ?? "",
                ["roomName"] = h.S("roomName") ?? "",
                ["address"] = c.S("Address") ?? "",
                ["addressMapUrl"] = c.S("addressMapUrl") ?? "",
                ["floorNum"] = h.S("floorNum") ?? "",
                ["floorsTotal"] = h.I("floorsTotal"),
                ["realtyNum"] = h.S("realtyNum") ?? "",
                ["strSourceType"] = Http.DictValue(s, "sourceType", h.I("sourceType")),
                ["realtyImg"] = firstImg == null ? "" : s.Url(firstImg.S("url")),
                ["url"] = firstImg == null ? "" : s.Url(firstImg.S("url")),
                ["propertyStartDate"] = h.S("propertyStartDate") ?? "",
                ["propertyEndDate"] = h.S("propertyEndDate") ?? "",
                ["strTradeType"] = TradeTypeName(h.I("tradeType")),
                ["strRealtyStatus"] = RealtyStatusName(s, h.I("realtyStatus")),
                ["commissionDate"] = h.S("commissionDate") ?? "",
                ["salePrice"] = sale,
                ["saleUnitPrice"] = sale != null && area > 0 ? Math.Round(sale.Value * 10000 / area.Value) : null,
                ["rentPrice"] = rent,
                ["rentUnitPrice"] = rent != null && area > 0 ? Math.Round(rent.Value / area.Value, 1) : null,
                ["unitofRentUnitPrice"] = "元/㎡·月",
                ["constructionArea"] = area,
                ["lastFollowupDate"] = h.S("lastFollowupDate") ?? "",
                ["lastEncounterDateTime"] = h.S("lastEncounterDateTime") ?? "",
                ["lastUpdateDate"] = h.S("lastUpdateDate") ?? "",
                ["strRealtyType"] = RealtyTypeName(h.I("realtyType")),
                ["roomNums"] = h.I("roomNums"),
                ["livingRoomNums"] = h.I("livingRoomNums"),
                ["toiletNums"] = h.I("toiletNums"),
                ["balconyNums"] = h.I("balconyNums"),
                ["strFaceOrientation"] = Http.DictValue(s, "faceOrientation", h.I("faceOrientation")),
                ["strDecorationLevel"] = Http.DictValue(s, "decorationLevel", h.I("decorationLevel")),
                ["certificationYears"] = h.S("certificationYears") ?? "",
                ["familyUnique"] = h.S("familyUnique") ?? "",
                ["communityTag"] = tags,
                ["tags"] = tags.DeepClone(),
                ["ReturnState"] = returnState,
                ["ErrorMsg"] = "",
            };
        }

        static IEnumerable<JsonObject> SortHouses(IEnumerable<JsonObject> list, string column, bool? desc)
        {
            Func<JsonObject, object> key = (column ?? "").ToLowerInvariant() switch
            {
                "saleprice" or "salesumprice" => h => h.D("salePrice") ?? 0,
                "rentprice" or "rentsumprice" => h => h.D("rentPrice") ?? 0,
                "constructionarea" => h => h.D("constructionArea") ?? 0,
                "realtyid" => h => h.I("realtyID") ?? 0,
                _ => h => h.S("lastUpdateDate") ?? "",
            };
            return desc == false ? list.OrderBy(key) : list.OrderByDescending(key);
        }

        static bool InRange(double? v, double? lo, double? hi) =>
            (lo == null && hi == null) || (v != null && (lo == null || v >= lo) && (hi == null || v <= hi));

        /// <summary>HouseListFilter / MyRealtyInputDtord applied to the stored houses.</summary>
        static IEnumerable<JsonObject> FilterHouses(Store s, JsonNode f, IEnumerable<JsonObject> houses)
        {
            f ??= new JsonObject();
            var trade = f.I("TradeType");
            var rtype = f.I("RealtyType");
            var use = f.I("UseType");
            var statuses = f.Ints("RealtyStatus");
            var districts = f.Ints("DistrictIDs");
            var areas = f.Ints("CommunityIndexIDs");
            var comms = f.Ints("CommunityIDs");
            var orient = f.Ints("Orientations");
            var houseTypes = f.Ints("HouseTypes");
            var ctags = f.Ints("CommunityTags");
            var like = (f.S("LikeCondition") ?? "").Trim();
            var cname = (f.S("CommunityName") ?? "").Trim();
            var hot = f.B("HotRealty");
            var deco = f.I("DecorationLevel");
            foreach (var h in houses)
            {
                var c = Community(s, h.I("communityID")) ?? new JsonObject();
                if (!TradeMatches(h, trade)) continue;
                if (rtype != null && h.I("realtyType") != rtype) continue;
                if (use != null && (h.I("realtyType") ?? 1201) == 1201 && (h.I("useType") ?? 0) != use) continue;
                if (statuses.Count > 0 && !statuses.Contains(h.I("realtyStatus") ?? 0)) continue;
                if (districts.Count > 0 && !districts.Contains(c.I("DistrictID") ?? -1)) continue;
                if (areas.Count > 0 && !areas.Contains(c.I("AreaID") ?? -1)) continue;
                if (comms.Count > 0 && !comms.Contains(h.I("communityID") ?? -1)) continue;
                if (orient.Count > 0 && !orient.Contains(h.I("faceOrientation") ?? -1)) continue;
                if (houseTypes.Count > 0 && !houseTypes.Any(n => n >= 5 ? (h.I("roomNums") ?? 0) >= n : h.I("roomNums") == n)) continue;
                if (ctags.Count > 0 && !(c.A("tags")?.OfType<JsonObject>().Any(t => ctags.Contains(t.I("tagKey") ?? -1)) ?? false)) continue;
                if (hot == true && h.B("hot") != true) continue;
                if (deco != null && h.I("decorationLevel") != deco) continue;
                if (!InRange(h.D("salePrice"), f.D("StartSaleSumPrice"), f.D("EndSaleSumPrice"))) continue;
                if (!InRange(h.D("rentPrice"), f.D("StartRentSumPrice"), f.D("EndRentSumPrice"))) continue;
                if (!InRange(h.D("constructionArea"), f.D("ConstructionAreaStart"), f.D("ConstructionAreaEnd"))) continue;
                if (cname.Length > 0 && !(c.S("CommunityName").Has(cname))) continue;
                if (like.Length > 0 && !(c.S("CommunityName").Has(like) || h.S("realtyNum").Has(like) || c.S("Address").Has(like) || c.S("NamePinyin").Has(like) || c.S("AreaName").Has(like) || c.S("DistrictName").Has(like))) continue;
                yield return h;
            }
        }

        static JsonObject Ret(int state, JsonNode data, string msg = "") =>
            new JsonObject { ["returnState"] = state, ["returnData"] = data, ["errorMsg"] = msg ?? "" };

        static JsonObject CommunityOut(JsonObject c) => new JsonObject
        {
            ["CommunityID"] = c.I("CommunityID"), ["DistrictID"] = c.I("DistrictID"), ["AreaID"] = c.I("AreaID"),
            ["DistrictName"] = c.S("DistrictName"), ["AreaName"] = c.S("AreaName"), ["CommunityName"] = c.S("CommunityName"),
            ["Address"] = c.S("Address"), ["IsLockDictionary"] = c.B("isLockDictionary") ?? false, ["NamePinyin"] = c.S("NamePinyin"),
            ["PropertyYears"] = c.I("PropertyYears"), ["strPropertyYears"] = c.I("PropertyYears") is int py ? py + "年" : "",
        };

        static bool CommunityMatches(JsonObject c, string filter, int? realtyType) =>
            (realtyType == null || (c.Ints("realtyTypes").Count == 0 || c.Ints("realtyTypes").Contains(realtyType.Value)))
            && (string.IsNullOrEmpty(filter) || c.S("CommunityName").Has(filter) || c.S("NamePinyin").Has(filter) || c.S("Address").Has(filter));

        static JsonObject RoomOut(JsonObject r, int? buildingId) => new JsonObject
        {
            ["roomID"] = r.I("roomID"), ["buildingID"] = buildingId, ["roomName"] = r.S("roomName"),
            ["floorName"] = (r.I("floorNum") ?? 0) + "层", ["floorNum"] = r.I("floorNum"), ["totalFloor"] = r.I("totalFloor"),
            ["pinyin"] = r.S("roomName"), ["roomNum"] = r.I("roomNum"), ["livingRoomNum"] = r.I("livingRoomNum"),
            ["toiletNum"] = r.I("toiletNum"), ["balconyNum"] = r.I("balconyNum"), ["houseType"] = $"{r.I("roomNum")}室{r.I("livingRoomNum")}厅",
            ["constructionArea"] = r.D("constructionArea"), ["isTypeLocked"] = false, ["isAreaLocked"] = false, ["isFloorLocked"] = false,
        };

        /// <summary>The /2hand/detail answer: SecondHandHouseDetailDto.</summary>
        static JsonObject HouseDetail(Store s, JsonObject h, string uid, int? tradeType = null)
        {
            var it = HouseItem(s, h);
            var c = Community(s, h.I("communityID")) ?? new JsonObject();
            var owner = s.All("users").FirstOrDefault(u => u.S("userId") == h.S("ownerUserId")) ?? new JsonObject();
            var field = new JsonObject();
            foreach (var kv in it)
                if (kv.Key is not ("communityTag" or "tags" or "ReturnState" or "ErrorMsg" or "roomNums")) field[kv.Key] = kv.Value?.DeepClone();
            field["saleUnitPrice"] = it["saleUnitPrice"]?.ToString() ?? "";
            field["constructionArea"] = h.D("constructionArea")?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
            field["balconyNums"] = h.I("balconyNums")?.ToString() ?? "";
            field["roomNums"] = h.I("roomNums");
            field["RoomTypeNum"] = h.I("roomNums");
            field["roomID"] = h.I("roomID");
            field["districtID"] = c.I("DistrictID");
            field["areaID"] = c.I("AreaID");
            field["communityID"] = h.I("communityID");
            field["buildingID"] = h.I("buildingID");
            field["sourceType"] = h.I("sourceType")?.ToString() ?? "";
            field["tradeType"] = h.I("tradeType") ?? 1;
            field["tradeStatus"] = h.I("tradeStatus");
            field["strTradeStatus"] = Http.DictValue(s, "tradeStatus", h.I("tradeStatus"));
            field["realtyStatus"] = h.I("realtyStatus");
            field["realtyType"] = h.I("realtyType");
            field["useType"] = h.I("useType");
            field["strUseType"] = h.I("useType") == 1 ? "别墅" : "住宅";
            field["ShopTradeName"] = Http.DictValue(s, "shopTradeType", h.I("shopTradeType"));
            field["faceOrientation"] = h.I("faceOrientation")?.ToString() ?? "";
            field["decorationLevel"] = h.I("decorationLevel")?.ToString() ?? "";
            field["constructionType"] = h.I("constructionType")?.ToString() ?? "";
            field["constructionName"] = Http.DictValue(s, "buildingType", h.I("constructionType"));
            field["commissionType"] = h.I("commissionType")?.ToString() ?? "";
            field["strCommissionType"] = Http.DictValue(s, "commissionType", h.I("commissionType"));
            field["payType"] = h.I("payType")?.ToString() ?? "";
            field["commissionNum"] = h.S("commissionNum") ?? "";
            field["keyNum"] = h.S("keyNum") ?? "";
            field["filingNum"] = h.S("filingNum") ?? "";
            field["isSpecial"] = false;
            field["isLock"] = "false";
            field["unitofRentPrice"] = h.S("unitofRentPrice") ?? "元/月";
            field["CommissionDate"] = h.S("commissionDate") ?? "";
            field["strPropertyYears"] = c.I("PropertyYears") is int py ? py + "年" : "";
            field["memo"] = h.S("memo") ?? "";
            field["Longitude"] = c.S("Longitude") ?? "";
            field["Latitude"] = c.S("Latitude") ?? "";
            foreach (var side in new[] { "sale", "rent" })
            {
                field[side + "EmployeeID"] = owner.I("UserId")?.ToString() ?? "";
                field[side + "EmployeeName"] = owner.S("Name") ?? "";
                field[side + "DepartmentName"] = owner.S("shop") ?? "";
                field[side + "EmployeePhone"] = owner.S("Mobile") ?? "";
                field[side + "EmployeePhoto"] = s.Url(owner.S("AvatarUrl")) ?? "";
                field[side + "PhotoUrl"] = s.Url(owner.S("AvatarUrl")) ?? "";
                field[side + "ShopName"] = owner.S("shop") ?? "";
                field[side + "ShopPhone"] = owner.S("shopPhone") ?? "";
            }
            var mine = h.S("ownerUserId") == uid;
            var perm = new JsonObject
            {
                ["realtyModify"] = mine, ["readContact"] = true, ["addImage"] = true, ["readCustomerEncounter"] = true,
                ["addFollowUp"] = true, ["commissionTypeEdit"] = mine, ["hideRealtyContactPhone"] = true, ["DeleteImage"] = mine,
                ["readSpecialRealtyContact"] = true,
            };
            var realtyId = h.I("realtyID");
            var fus = s.All("houseFollowUps").Where(x => x.I("realtyID") == realtyId).ToList();
            var encs = s.All("encounters").Where(x => x.I("realtyID") == realtyId).ToList();
            var record = new JsonObject
            {
                ["followUpDateCount"] = fus.Count, ["followUpNineDateCount"] = fus.Count,
                ["encounterDateCount"] = encs.Count, ["encounterNineDateCount"] = encs.Count,
            };
            var tag = new JsonArray();
            foreach (var t in c.A("tags")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                tag.Add(new JsonObject { ["communityID"] = c.I("CommunityID"), ["tagKey"] = t.I("tagKey"), ["tagText"] = t.S("tagText") });
            var shop = s.All("miniShop").FirstOrDefault(m => m.S("sourceId") == realtyId?.ToString() && m.S("userId") == uid
                && (m.I("type") == ((tradeType ?? h.I("tradeType")) == 0 ? 3 : 2)));
            return new JsonObject
            {
                ["returnData"] = new JsonArray(new JsonObject { ["field"] = field, ["permission"] = perm, ["record"] = record, ["tag"] = tag }),
                ["miniShopHouseId"] = shop?.I("id") ?? 0,
            };
        }

        static JsonObject FollowUpOut(Store s, JsonObject f)
        {
            var h = s.Find("houses", "realtyID", f.I("realtyID"));
            var c = h == null ? null : Community(s, h.I("communityID"));
            return new JsonObject
            {
                ["Id"] = f.I("id"), ["employeeName"] = f.S("employeeName"), ["departmentName"] = f.S("departmentName"),
                ["content"] = f.S("content"), ["createDateTime"] = f.S("createDateTime")?.Replace('T', ' '),
                ["followRegisterType"] = f.I("followRegisterType"), ["followRegisterName"] = f.S("followRegisterName"),
                ["realtyValidity"] = f.I("realtyValidity"), ["realtyValidityName"] = f.S("realtyValidityName"),
                ["realtyID"] = f.I("realtyID") ?? 0, ["tradeType"] = f.I("tradeType") ?? h?.I("tradeType") ?? 1,
                ["realtyNum"] = h?.S("realtyNum") ?? "", ["communityName"] = c?.S("CommunityName") ?? "",
            };
        }

        static void MapHouses(RouteGroupBuilder api, Store s)
        {
            api.MapGet("/2hand/secondFilters", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("secondFilters"))); });
            api.MapGet("/2hand/rentalFilters", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("rentalFilters"))); });
            api.MapGet("/2hand/mySecondFilters", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("mySecondFilters"))); });
            api.MapGet("/2hand/myRentalFilters", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("myRentalFilters"))); });
            api.MapGet("/2hand/realtyDisct", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("realtyDisct"))); });
            api.MapGet("/2hand/RealtyImageTypeDisct", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("imageTypeDisct"))); });
            api.MapGet("/2hand/followUpDisct", () => { lock (s.Gate) return Http.Json(s.Clone(s.Obj("followUpDisct"))); });
            api.MapGet("/2hand/getEncounterType", () => { lock (s.Gate) return Http.Json(s.Clone(s.Arr("encounterTypes"))); });

            // The list (GetHouse, with PageIndex), and the room-picker searches (SearchHouseApply /
            // CustomSearchHouse: no PageIndex, keys communityIDs/buildingID/roomID).
            api.MapPost("/2hand/all", async (HttpContext c) =>
            {
                var f = await c.Request.Body() ?? new JsonObject();
                var page = c.Request.QueryInt("PageIndex");
                lock (s.Gate)
                {
                    var owed = OwedRealty(s, c.Uid());
                    if (page != null)
                    {
                        if (owed != null && s.Find("houses", "realtyID", int.Parse(owed)) is JsonObject oh)
                            return Http.Json(new JsonObject { ["totalCount"] = 1, ["items"] = new JsonArray(HouseItem(s, oh, 6)) });
                        var list = SortHouses(FilterHouses(s, f, s.All("houses")), f.S("ColumnName"), f.B("SortFlag")).ToList();
                        return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page.Value, h => HouseItem(s, h)) });
                    }
                    var comms = f.Ints("communityIDs");
                    var rtype = f.I("realtyType");
                    var bid = f.I("buildingID");
                    var rid = f.I("roomID");
                    var bname = (f.S("buildingName") ?? "").Trim();
                    var rname = (f.S("roomName") ?? "").Trim();
                    var statuses = f.Ints("RealtyStatus");
                    var trade = f.I("tradeType");
                    var hot = f.B("hotRealty");
                    var found = s.All("houses").Where(h =>
                        (comms.Count == 0 || comms.Contains(h.I("communityID") ?? -1))
                        && (rtype == null || rtype == 0 || h.I("realtyType") == rtype)
                        && (bid == null || h.I("buildingID") == bid)
                        && (rid == null || h.I("roomID") == rid)
                        && (bname.Length == 0 || (Buildings(Community(s, h.I("communityID"))).FirstOrDefault(b => b.I("buildingID") == h.I("buildingID"))?.S("buildingName")).Has(bname))
                        && (rname.Length == 0 || h.S("roomName").Has(rname))
                        && (statuses.Count == 0 || statuses.Contains(h.I("realtyStatus") ?? 0))
                        && TradeMatches(h, trade)
                        && (hot != true || h.B("hot") == true)).ToList();
                    var village = comms.Count > 0 ? Community(s, comms[0])?.S("CommunityName") : null;
                    return Http.Json(new JsonObject
                    {
                        ["totalCount"] = found.Count,
                        ["items"] = Http.ToArr(found.Take(100).Select(h => { var o = HouseItem(s, h); o.Remove("ErrorMsg"); return (JsonNode)o; })),
                        ["villageName"] = village ?? "",
                    });
                }
            });

            api.MapPost("/2hand/myAll", async (HttpContext c) =>
            {
                var f = await c.Request.Body() ?? new JsonObject();
                var page = c.Request.QueryInt("PageIndex") ?? 0;
                lock (s.Gate)
                {
                    var list = SortHouses(FilterHouses(s, f, s.All("houses").Where(h => h.S("ownerUserId") == c.Uid())), f.S("ColumnName"), f.B("SortFlag")).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page, h => HouseItem(s, h)) });
                }
            });

            api.MapPost("/2hand/Search", async (HttpContext c) =>
            {
                var f = await c.Request.Body() ?? new JsonObject();
                var page = c.Request.Page();
                lock (s.Gate)
                {
                    var text = (f.S("filter") ?? "").Trim();
                    var cid = f.I("CommunityID");
                    var list = s.All("houses").Where(h =>
                    {
                        var cm = Community(s, h.I("communityID")) ?? new JsonObject();
                        return TradeMatches(h, f.I("tradeType"))
                            && (f.I("realtyType") == null || h.I("realtyType") == f.I("realtyType"))
                            && (f.I("useType") == null || (h.I("realtyType") ?? 1201) != 1201 || (h.I("useType") ?? 0) == f.I("useType"))
                            && (cid == null || h.I("communityID") == cid)
                            && (text.Length == 0 || cm.S("CommunityName").Has(text) || h.S("realtyNum").Has(text) || cm.S("NamePinyin").Has(text) || cm.S("Address").Has(text));
                    }).OrderByDescending(h => h.S("lastUpdateDate")).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page, h => HouseItem(s, h)) });
                }
            });

            api.MapGet("/2hand/detail", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var h = s.Find("houses", "realtyID", c.Request.QueryInt("RealtyID"));
                    if (h == null) return Http.Text("房源不存在", 400);
                    return Http.Json(HouseDetail(s, h, c.Uid(), c.Request.QueryInt("TradeType")));
                }
            });
            api.MapGet("/2hand/detailNew", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var h = s.Find("houses", "realtyID", c.Request.QueryInt("RealtyID"));
                    if (h == null) return Http.Text("房源不存在", 400);
                    return Http.Json(HouseDetail(s, h, c.Uid()));
                }
            });

            api.MapGet("/2hand/imageList", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var id = c.Request.QueryInt("RealtyID");
                    var h = s.Find("houses", "realtyID", id);
                    var arr = new JsonArray();
                    foreach (var i in h?.A("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                        arr.Add(new JsonObject
                        {
                            ["realtyID"] = id, ["fileURIId"] = i.I("FileID")?.ToString(), ["imageName"] = i.S("imageName") ?? "",
                            ["fileType"] = "jpg", ["imageClass"] = i.S("imageClass") ?? "", ["url"] = s.Url(i.S("url")), ["FileID"] = i.I("FileID")?.ToString(),
                        });
                    return Http.Json(arr);
                }
            });

            api.MapGet("/2hand/SearchCommunitys", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var list = s.All("communities").Where(cm => CommunityMatches(cm, r.QueryValue("filter"), r.QueryInt("RealtyType")))
                        .Where(cm => r.QueryBool("IsApproved") != true || cm.B("isApproved") != false)
                        .Select(cm => (JsonNode)new JsonObject
                        {
                            ["communityID"] = cm.I("CommunityID"), ["areaID"] = cm.I("AreaID"), ["districtID"] = cm.I("DistrictID"),
                            ["districtName"] = cm.S("DistrictName"), ["areaName"] = cm.S("AreaName"), ["communityName"] = cm.S("CommunityName"),
                            ["address"] = cm.S("Address"), ["isLockDictionary"] = (cm.B("isLockDictionary") ?? false).ToString(), ["namePinyin"] = cm.S("NamePinyin"),
                        });
                    return Http.Json(new JsonObject { ["returnData"] = Http.ToArr(list) });
                }
            });

            api.MapGet("/2hand/SearchCommunitys0921", (HttpRequest r) =>
            {
                lock (s.Gate)
                    return Http.Json(new JsonObject
                    {
                        ["ReturnData"] = Http.ToArr(s.All("communities").Where(cm => CommunityMatches(cm, r.QueryValue("filter"), r.QueryInt("RealtyType"))).Select(cm => (JsonNode)CommunityOut(cm)))
                    });
            });

            api.MapGet("/2hand/buildings", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var cm = Community(s, r.QueryInt("CommunityID"));
                    var arr = new JsonArray();
                    foreach (var b in Buildings(cm))
                    {
                        var rooms = new JsonArray();
                        foreach (var rm in Rooms(b))
                        {
                            var ro = RoomOut(rm, b.I("buildingID"));
                            ro["totalFloor"] ??= b.I("totalFloors");
                            ro["balconyNum"] = rm.I("balconyNum")?.ToString();
                            rooms.Add(ro);
                        }
                        arr.Add(new JsonObject
                        {
                            ["communityID"] = cm.I("CommunityID"), ["buildingID"] = b.I("buildingID"), ["buildingName"] = b.S("buildingName"),
                            ["totalFloors"] = b.I("totalFloors") ?? 0, ["lockSubListFlag"] = false, ["pinyin"] = b.S("buildingName"), ["roomList"] = rooms,
                        });
                    }
                    return Http.Json(new JsonObject { ["returnData"] = arr });
                }
            });

            api.MapGet("/2hand/rooms", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var b = Buildings(Community(s, r.QueryInt("CommunityID"))).FirstOrDefault(x => x.I("buildingID") == r.QueryInt("BuildingID"));
                    return Http.Json(new JsonObject { ["returnData"] = Http.ToArr(Rooms(b).Select(rm => (JsonNode)RoomOut(rm, b.I("buildingID")))) });
                }
            });

            api.MapGet("/2hand/GetRealtyFieldMeta", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var meta = s.Obj("fieldMeta");
                    var rt = (r.QueryInt("RealtyType") ?? 1201).ToString();
                    var data = s.Clone(meta[rt] ?? meta["1201"]);
                    return Http.Json(Ret(0, data));
                }
            });

            api.MapPost("/2hand/CheckAddRealty", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var type = b.I("subBizType") ?? 1201;
                    var allowed = c.User().Ints("canAddRealtyTypes");
                    // the property-type page asks before any community is chosen (communityID 0)
                    var cm = (b.I("communityID") ?? 0) == 0 ? null : Community(s, b.I("communityID"));
                    if (cm == null && (b.I("communityID") ?? 0) != 0) return Http.Json(Ret(1, false, "小区不存在"));
                    bool ok = (allowed.Count == 0 || allowed.Contains(type)) && cm?.B("isLockDictionary") != true;
                    return Http.Json(Ret(0, ok, ok ? "" : "没有新增该类房源的权限"));
                }
            });

            api.MapPost("/2hand/RealtyIsExists", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var rid = b.I("roomID");
                    var bid = b.I("buildingID");
                    var rname = (b.S("roomName") ?? "").Trim();
                    var h = s.All("houses").FirstOrDefault(x =>
                        (b.I("realtyType") == null || x.I("realtyType") == b.I("realtyType"))
                        && ((rid != null && x.I("roomID") == rid) || (rid == null && bid != null && x.I("buildingID") == bid && rname.Length > 0 && x.S("roomName") == rname)));
                    if (h == null) return Http.Json(Ret(0, 0));
                    if ((h.I("realtyStatus") ?? 0) != 0) return Http.Json(Ret(0, -1, "该房源已存在且为非流通状态"));
                    return Http.Json(Ret(0, h.I("realtyID")));
                }
            });

            api.MapPost("/2hand/AddRealty", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonObject ?? new JsonObject();
                lock (s.Gate)
                {
                    string err = null;
                    var cm = Community(s, b.I("communityID"));
                    var trade = b.I("tradeType");
                    var contacts = b.A("bizContactorList")?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
                    if (cm == null) err = "请选择小区";
                    else if ((trade == 1 || trade == 2) && !(b.D("salePrice") > 0)) err = "请填写售价";
                    else if ((trade == 0 || trade == 2) && !(b.D("rentPrice") > 0)) err = "请填写租价";
                    else if (!(b.D("constructionArea") > 0)) err = "请填写建筑面积";
                    else if (contacts.Count == 0 || contacts.Any(x => string.IsNullOrWhiteSpace(x.S("contactorName")) || string.IsNullOrWhiteSpace(x.S("contactorPhone"))))
                        err = "请填写业主姓名和电话";
                    else if (b.I("roomID") != null && s.All("houses").Any(x => x.I("roomID") == b.I("roomID") && x.I("realtyType") == (b.I("realtyType") ?? 1201)))
                        err = "该房间已有房源";
                    if (err != null) return Http.Json(new { ReturnState = 1, ReturnData = (string)null, ErrorMsg = err });

                    var id = s.NextId();
                    var room = Rooms(Buildings(cm).FirstOrDefault(x => x.I("buildingID") == b.I("buildingID"))).FirstOrDefault(x => x.I("roomID") == b.I("roomID"));
                    var h = new JsonObject
                    {
                        ["realtyID"] = id,
                        ["realtyNum"] = (trade == 0 ? "CZ" : "ES") + id,
                        ["communityID"] = cm.I("CommunityID"),
                        ["buildingID"] = b.I("buildingID"),
                        ["buildingName"] = b.S("buildingName"),
                        ["roomID"] = b.I("roomID"),
                        ["roomName"] = b.S("roomName") ?? room?.S("roomName") ?? "",
                        ["tradeType"] = trade,
                        ["realtyType"] = b.I("realtyType") ?? 1201,
                        ["useType"] = b.I("useType") ?? 0,
                        ["realtyStatus"] = b.I("realtyStatus") ?? 0,
                        ["ownerUserId"] = c.Uid(),
                        ["lastUpdateDate"] = Http.Now(),
                        ["commissionDate"] = Http.Day(Http.Now()),
                        ["images"] = new JsonArray(),
                        ["hot"] = false,
                    };
                    foreach (var k in new[] { "salePrice", "rentPrice", "constructionArea", "roomNums", "livingRoomNums", "toiletNums", "balconyNums", "floorNum", "floorsTotal",
                        "faceOrientation", "decorationLevel", "constructionType", "sourceType", "tradeStatus", "propertyType", "commissionType", "commissionNum", "payType",
                        "propertyStartDate", "propertyEndDate", "certificationYears", "familyUnique", "memo", "keyNum", "filingNum", "unitofRentPrice", "shopType", "shopTradeType", "officeType" })
                        if (b.G(k) != null) h[k] = b.G(k).DeepClone();
                    if (h["floorNum"] == null && room != null) h["floorNum"] = room.I("floorNum")?.ToString();
                    var cl = new JsonArray();
                    foreach (var x in contacts)
                        cl.Add(new JsonObject
                        {
                            ["contactorID"] = s.NextId(), ["contactorName"] = x.S("contactorName"), ["contactorPhone"] = x.S("contactorPhone"),
                            ["relation"] = x.I("relation") ?? 1, ["isMain"] = cl.Count == 0,
                        });
                    h["contacts"] = cl;
                    s.Arr("houses").Add(h);
                    // the app reads ReturnData as "id,number" (SucessPageModel.Init)
                    return Http.Json(new { ReturnState = 0, ReturnData = id + "," + h.S("realtyNum"), ErrorMsg = "" });
                }
            });

            api.MapPost("/2hand/ModifyRealty", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonObject ?? new JsonObject();
                lock (s.Gate)
                {
                    var h = s.Find("houses", "realtyID", b.I("realtyID"));
                    if (h == null) return Http.Json(Ret(1, null, "房源不存在"));
                    if (h.S("ownerUserId") != c.Uid()) return Http.Json(Ret(1, null, "没有修改该房源的权限"));
                    var trade = b.I("tradeType") ?? h.I("tradeType");
                    var sale = b.G("salePrice") != null ? b.D("salePrice") : h.D("salePrice");
                    var rent = b.G("rentPrice") != null ? b.D("rentPrice") : h.D("rentPrice");
                    if ((trade == 1 || trade == 2) && !(sale > 0)) return Http.Json(Ret(1, null, "请填写售价"));
                    if ((trade == 0 || trade == 2) && !(rent > 0)) return Http.Json(Ret(1, null, "请填写租价"));
                    foreach (var k in new[] { "tradeType", "realtyStatus", "salePrice", "rentPrice", "constructionArea", "roomNums", "livingRoomNums", "toiletNums", "balconyNums",
                        "floorNum", "floorsTotal", "faceOrientation", "decorationLevel", "constructionType", "sourceType", "tradeStatus", "propertyType", "commissionType",
                        "commissionNum", "payType", "propertyStartDate", "propertyEndDate", "certificationYears", "familyUnique", "memo", "keyNum", "filingNum", "unitofRentPrice", "useType", "shopTradeType" })
                        if (b.G(k) != null) h[k] = b.G(k).DeepClone();
                    h["lastUpdateDate"] = Http.Now();
                    return Http.Json(Ret(0, h.I("realtyID")?.ToString(), ""));
                }
            });

            api.MapPost("/2hand/AddeHouseImage_20171121", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonArray;
                if (b == null || b.Count == 0) return Http.Text("没有图片", 400);
                lock (s.Gate)
                {
                    if (c.User().B("canUploadSurvey") == false) return Http.Json(Ret(5, null, "没有上传实勘的权限"));
                    int n = 0;
                    foreach (var i in b.OfType<JsonObject>())
                    {
                        var h = s.Find("houses", "realtyID", i.I("RealtyID"));
                        if (h == null) return Http.Json(Ret(1, null, "房源不存在"));
                        var imgs = h.A("images") ?? new JsonArray();
                        h["images"] = imgs;
                        imgs.Add(new JsonObject
                        {
                            ["FileID"] = s.NextId(), ["imageClass"] = i.S("ImageClass"), ["imageName"] = i.S("ImageName"),
                            ["url"] = i.S("FileURIId"), ["thumb"] = i.S("ThumbnailUrl"),
                        });
                        h["lastUpdateDate"] = Http.Now();
                        n++;
                    }
                    return Http.Json(Ret(0, n));
                }
            });

            api.MapPost("/2hand/DeleteHouseImage", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonArray;
                if (b == null) return Http.Text("没有图片", 400);
                lock (s.Gate)
                {
                    var ids = b.OfType<JsonObject>().Select(x => x.I("fileURIId")).Where(x => x != null).ToList();
                    int removed = 0;
                    foreach (var h in s.All("houses"))
                    {
                        var imgs = h.A("images");
                        if (imgs == null) continue;
                        foreach (var i in imgs.OfType<JsonObject>().Where(i => ids.Contains(i.I("FileID"))).ToList()) { imgs.Remove(i); removed++; }
                    }
                    return Http.Json(removed == ids.Count && removed > 0 ? Ret(0, removed) : Ret(1, removed, "图片不存在"));
                }
            });

            api.MapGet("/2hand/CheckIsNeedFollowup", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var owed = OwedRealty(s, c.Uid());
                    return Http.Json(owed == null ? Ret(0, null) : Ret(5, int.Parse(owed), "查看业主电话后未写跟进，请先填写房源跟进"));
                }
            });

            api.MapGet("/2hand/contacts", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var owed = OwedRealty(s, c.Uid());
                    var id = c.Request.QueryInt("SourceID");
                    if (owed != null && owed != id?.ToString()) return Http.Json(Ret(5, int.Parse(owed), "查看业主电话后未写跟进，请先填写房源跟进"));
                    var h = s.Find("houses", "realtyID", id);
                    if (h == null) return Http.Json(Ret(1, null, "房源不存在"));
                    var arr = new JsonArray();
                    foreach (var x in h.A("contacts")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var phone = x.S("contactorPhone") ?? "";
                        arr.Add(new JsonObject
                        {
                            ["contactorID"] = x.I("contactorID"), ["contactorName"] = x.S("contactorName"),
                            ["contactorPhone"] = phone.Length >= 11 ? phone.Substring(0, 3) + "****" + phone.Substring(7) : phone,
                            ["phoneCode"] = "", ["isHidePhone"] = true, ["hidePrefixPhone"] = phone.Length >= 3 ? phone.Substring(0, 3) : phone,
                            ["relation"] = x.I("relation"), ["isMain"] = x.B("isMain") ?? false,
                            ["realtionName"] = Http.DictValue(s, "relation", x.I("relation")),
                        });
                    }
                    return Http.Json(Ret(0, new JsonObject { ["contactor"] = arr }));
                }
            });

            api.MapGet("/2hand/contactsPhoneNum1018", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var cid = c.Request.QueryInt("ContactorID");
                    var h = s.All("houses").FirstOrDefault(x => x.A("contacts")?.OfType<JsonObject>().Any(k => k.I("contactorID") == cid) == true);
                    if (h == null) return Http.Json(Ret(1, null, "联系人不存在"));
                    var owed = OwedRealty(s, c.Uid());
                    if (owed != null && owed != h.I("realtyID").ToString()) return Http.Json(Ret(5, int.Parse(owed), "查看业主电话后未写跟进，请先填写房源跟进"));
                    var k = h.A("contacts").OfType<JsonObject>().First(x => x.I("contactorID") == cid);
                    // reading an owner's phone number obliges the agent to write a follow-up on that house
                    s.OwedFollowUp[c.Uid()] = "realty:" + h.I("realtyID");
                    return Http.Json(Ret(0, k.S("contactorPhone")));
                }
            });

            api.MapPost("/2hand/GetRealtyParam", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var num = r.QueryValue("realtyNum");
                    var h = s.All("houses").FirstOrDefault(x => string.Equals(x.S("realtyNum"), num, StringComparison.OrdinalIgnoreCase)
                        && (r.QueryInt("RealtyType") == null || x.I("realtyType") == r.QueryInt("RealtyType")));
                    return Http.Json(h == null ? Ret(1, null, "未找到该编号的房源") : Ret(0, HouseItem(s, h)));
                }
            });

            // ---- house follow-ups and viewings ----
            api.MapGet("/2hand/followUp", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var id = r.QueryInt("SourceID");
                    var arr = Http.ToArr(s.All("houseFollowUps").Where(f => f.I("realtyID") == id).OrderByDescending(f => f.S("createDateTime")).Select(f => (JsonNode)FollowUpOut(s, f)));
                    return Http.Json(Ret(0, arr));
                }
            });

            api.MapGet("/2hand/encounter", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var id = r.QueryInt("RealtyID");
                    var arr = new JsonArray();
                    foreach (var g in s.All("encounters").Where(e => e.I("realtyID") == id).GroupBy(e => e.I("customerID")))
                    {
                        var list = g.OrderByDescending(e => e.S("dateTime")).ToList();
                        var o = EncounterLook(list[0]);
                        var sub = new JsonArray();
                        foreach (var e in list) sub.Add(EncounterLook(e));
                        o["listRecordLook"] = sub;
                        arr.Add(o);
                    }
                    return Http.Json(Ret(0, arr));
                }
            });

            api.MapPost("/2hand/AddRealtyFollowUp", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var h = s.Find("houses", "realtyID", b.I("auditSourceID"));
                    if (h == null) return Http.Json(new { returnState = 1, returnData = (string)null, errorMsg = "房源不存在" });
                    var msg = (b.S("message") ?? "").Trim();
                    var u = c.User();
                    var typeName = s.Obj("followUpDisct").A("followRegisterType")?.OfType<JsonObject>().FirstOrDefault(x => x.I("key") == b.I("followRegisterType"))?.S("value") ?? "";
                    var vName = b.S("realtyValidityName") ?? s.Obj("followUpDisct").A("realtyValidity")?.OfType<JsonObject>().FirstOrDefault(x => x.I("key") == b.I("realtyValidity"))?.S("value") ?? "";
                    var f = new JsonObject
                    {
                        ["id"] = s.NextId(), ["userId"] = c.Uid(), ["realtyID"] = h.I("realtyID"), ["employeeName"] = u.S("Name"), ["departmentName"] = u.S("shop"),
                        ["content"] = msg, ["createDateTime"] = Http.Now(), ["followRegisterType"] = b.I("followRegisterType"), ["followRegisterName"] = typeName,
                        ["realtyValidity"] = b.I("realtyValidity"), ["realtyValidityName"] = vName, ["tradeType"] = b.I("tradeType") ?? h.I("tradeType"),
                    };
                    s.Arr("houseFollowUps").Add(f);
                    h["lastFollowupDate"] = Http.Now();
                    // the realty validity chosen in the follow-up becomes the house's status (0 有效)
                    if (b.I("realtyValidity") is int rv && s.Obj("realtyDisct").A("realtyStatus")?.OfType<JsonObject>().Any(x => x.I("key") == rv) == true) h["realtyStatus"] = rv;
                    if (OwedRealty(s, c.Uid()) == h.I("realtyID").ToString()) s.OwedFollowUp.Remove(c.Uid());
                    return Http.Json(new { returnState = 0, returnData = f.I("id").ToString(), errorMsg = "" });
                }
            });

            api.MapGet("/2hand/myFollowUp", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var sort = c.Request.QueryInt("sort");
                    var all = s.All("houseFollowUps").Where(f => f.S("userId") == c.Uid());
                    all = sort == 1 ? all.OrderBy(f => f.S("createDateTime")) : all.OrderByDescending(f => f.S("createDateTime"));
                    var list = all.ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, c.Request.Page(), f => FollowUpOut(s, f)) });
                }
            });

            // ---- status-change applications ----
            api.MapPost("/2hand/UpdateRealtyStatusApply", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var h = s.Find("houses", "realtyID", b.I("SourceID"));
                    if (h == null) return Http.Json(new { ReturnState = 1, ReturnData = (object)null, ErrorMsg = "房源不存在" });
                    var u = c.User();
                    var a = new JsonObject
                    {
                        ["ID"] = s.NextId(), ["userId"] = c.Uid(), ["SourceID"] = h.I("realtyID"), ["SourceNum"] = h.S("realtyNum"), ["Type"] = 1,
                        ["EmployeeID"] = u.I("UserId"), ["EmployeeName"] = u.S("Name"), ["EmployeeDepartmentID"] = u.I("departmentId") ?? 1, ["EmployeeDepartmentName"] = u.S("shop"),
                        ["ApproveEmployeeID"] = null, ["ApproveEmployeeName"] = u.S("managerName") ?? "", ["ApproveDepartmentID"] = null, ["ApproveDepartmentName"] = u.S("shop"),
                        ["CreateDateTime"] = Http.Now(), ["ExpectedApprovedDateTime"] = b.S("ExpectedApprovedDateTime"), ["MissionDescription"] = b.S("MissionDescription"),
                        ["CompletedDateTime"] = null, ["Completed"] = 0, ["CompletedMemo"] = "",
                    };
                    s.Arr("applications").Add(a);
                    return Http.Json(new { ReturnState = 0, ReturnData = a.I("ID"), ErrorMsg = "" });
                }
            });

            api.MapGet("/2hand/GetRealtyStatusApplys", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var arr = Http.ToArr(s.All("applications").Where(a => a.S("userId") == c.Uid()).OrderByDescending(a => a.S("CreateDateTime"))
                        .Select(a => { var o = (JsonObject)a.DeepClone(); o.Remove("userId"); return (JsonNode)o; }));
                    return Http.Json(new JsonObject { ["ReturnState"] = 0, ["ReturnData"] = arr, ["ErrorMsg"] = "" });
                }
            });

            api.MapGet("/2hand/GetCommunityInfoById", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var cm = Community(s, r.QueryInt("communityID"));
                    if (cm == null) return Http.Json(new { returnState = 1, returnData = (object)null, errorMsg = "小区不存在" });
                    var d = new JsonObject();
                    foreach (var k in new[] { "housingTypeName", "architecturalTypeName", "realtyDeveloper", "propertyMgmtCompany", "constructionArea", "totalDoors", "totalParkingNum", "plotRatio", "managerialFee", "afforestationRatio", "parkingRatio" })
                        d[k] = cm.G(k)?.DeepClone();
                    d["communityID"] = cm.I("CommunityID");
                    d["communityName"] = cm.S("CommunityName");
                    d["address"] = cm.S("Address");
                    return Http.Json(new JsonObject { ["returnState"] = 0, ["returnData"] = d, ["errorMsg"] = "" });
                }
            });
        }

        static JsonObject EncounterLook(JsonObject e) => new JsonObject
        {
            ["encounterID"] = e.I("encounterID"), ["employeeName"] = e.S("employeeName"), ["departmentName"] = e.S("departmentName"),
            ["sourceNum"] = e.S("sourceNum"), ["customerSourceNum"] = e.S("customerSourceNum"), ["encounterCode"] = e.S("encounterCode"),
            ["content"] = e.S("content"), ["dateTime"] = e.S("dateTime")?.Replace('T', ' '), ["customerInfo"] = e.S("customerInfo"), ["realtyInfo"] = e.S("realtyInfo"),
            ["tradeType"] = e.I("tradeType")?.ToString(), ["encounterType"] = e.I("encounterType")?.ToString(),
        };
    }
}
