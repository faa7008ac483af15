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

        static IEnumerable<JsonObject> Buildings(JsonObject c) => c?.Arr("buildings")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();
        static IEnumerable<JsonObject> Rooms(JsonObject b) => b?.Arr("rooms")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        static string RealtyTypeName(int? t) => t switch { 1201 => "住宅", 1202 => "商铺", 1203 => "写字楼", _ => "" };
        static string TradeTypeName(int? t) => t switch { 0 => "出租", 1 => "出售", 2 => "租售", _ => "" };
        static string RealtyStatusName(Store s, int? st) => Http.DictValue(s, "realtyStatus", st);

        static string OwedRealty(Store s, string uid) =>
            s.OwedFollowUp.TryGetValue(uid, out var v) && v.StartsWith("realty:") ? v.Substring(7) : null;
        static string OwedCustomer(Store s, string uid) =>
            s.OwedFollowUp.TryGetValue(uid, out var v) && v.StartsWith("customer:") ? v.Substring(9) : null;

        static bool TradeMatches(JsonObject h, int? t) => t == null || h.Int("tradeType") == t || h.Int("tradeType") == 2;

        /// <summary>One house as a list row: the union of HouseSourceModel.ItemsItem, ClientSource.ReturnDataItem and SearchItem.</summary>
        static JsonObject HouseItem(Store s, JsonObject h, int returnState = 0)
        {
            var c = Community(s, h.Int("communityID")) ?? new JsonObject();
            var b = Buildings(c).FirstOrDefault(x => x.Int("buildingID") == h.Int("buildingID"));
            var area = h.Num("constructionArea");
            var sale = h.Num("salePrice");
            var rent = h.Num("rentPrice");
            var firstImg = h.Arr("images")?.OfType<JsonObject>().FirstOrDefault();
            var tags = new JsonArray();
            foreach (var t in c.Arr("tags")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                tags.Add(new JsonObject { ["communityID"] = c.Int("CommunityID"), ["tagKey"] = t.Int("tagKey"), ["tagText"] = t.Str("tagText") });
            return new JsonObject
            {
                ["realtyID"] = h.Int("realtyID"),
                ["districtName"] = c.Str("DistrictName") ?? "",
                ["areaName"] = c.Str("AreaName") ?? "",
                ["communityName"] = c.Str("CommunityName") ?? h.Str("communityName") ?? "",
                ["buildingName"] = b?.Str("buildingName") ?? h.Str("buildingName") ?? "",
                ["roomName"] = h.Str("roomName") ?? "",
                ["address"] = c.Str("Address") ?? "",
                ["addressMapUrl"] = c.Str("addressMapUrl") ?? "",
                ["floorNum"] = h.Str("floorNum") ?? "",
                ["floorsTotal"] = h.Int("floorsTotal"),
                ["realtyNum"] = h.Str("realtyNum") ?? "",
                ["strSourceType"] = Http.DictValue(s, "sourceType", h.Int("sourceType")),
                ["realtyImg"] = firstImg == null ? "" : s.Url(firstImg.Str("url")),
                ["url"] = firstImg == null ? "" : s.Url(firstImg.Str("url")),
                ["propertyStartDate"] = h.Str("propertyStartDate") ?? "",
                ["propertyEndDate"] = h.Str("propertyEndDate") ?? "",
                ["strTradeType"] = TradeTypeName(h.Int("tradeType")),
                ["strRealtyStatus"] = RealtyStatusName(s, h.Int("realtyStatus")),
                ["commissionDate"] = h.Str("commissionDate") ?? "",
                ["salePrice"] = sale,
                ["saleUnitPrice"] = sale != null && area > 0 ? Math.Round(sale.Value * 10000 / area.Value) : null,
                ["rentPrice"] = rent,
                ["rentUnitPrice"] = rent != null && area > 0 ? Math.Round(rent.Value / area.Value, 1) : null,
                ["unitofRentUnitPrice"] = "元/㎡·月",
                ["constructionArea"] = area,
                ["lastFollowupDate"] = h.Str("lastFollowupDate") ?? "",
                ["lastEncounterDateTime"] = h.Str("lastEncounterDateTime") ?? "",
                ["lastUpdateDate"] = h.Str("lastUpdateDate") ?? "",
                ["strRealtyType"] = RealtyTypeName(h.Int("realtyType")),
                ["roomNums"] = h.Int("roomNums"),
                ["livingRoomNums"] = h.Int("livingRoomNums"),
                ["toiletNums"] = h.Int("toiletNums"),
                ["balconyNums"] = h.Int("balconyNums"),
                ["strFaceOrientation"] = Http.DictValue(s, "faceOrientation", h.Int("faceOrientation")),
                ["strDecorationLevel"] = Http.DictValue(s, "decorationLevel", h.Int("decorationLevel")),
                ["certificationYears"] = h.Str("certificationYears") ?? "",
                ["familyUnique"] = h.Str("familyUnique") ?? "",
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
                "saleprice" or "salesumprice" => h => h.Num("salePrice") ?? 0,
                "rentprice" or "rentsumprice" => h => h.Num("rentPrice") ?? 0,
                "constructionarea" => h => h.Num("constructionArea") ?? 0,
                "realtyid" => h => h.Int("realtyID") ?? 0,
                _ => h => h.Str("lastUpdateDate") ?? "",
            };
            return desc == false ? list.OrderBy(key) : list.OrderByDescending(key);
        }

        static bool InRange(double? v, double? lo, double? hi) =>
            (lo == null && hi == null) || (v != null && (lo == null || v >= lo) && (hi == null || v <= hi));

        /// <summary>HouseListFilter / MyRealtyInputDtord applied to the stored houses.</summary>
        static IEnumerable<JsonObject> FilterHouses(Store s, JsonNode f, IEnumerable<JsonObject> houses)
        {
            f ??= new JsonObject();
            var trade = f.Int("TradeType");
            var rtype = f.Int("RealtyType");
            var use = f.Int("UseType");
            var statuses = f.Ints("RealtyStatus");
            var districts = f.Ints("DistrictIDs");
            var areas = f.Ints("CommunityIndexIDs");
            var comms = f.Ints("CommunityIDs");
            var orient = f.Ints("Orientations");
            var houseTypes = f.Ints("HouseTypes");
            var ctags = f.Ints("CommunityTags");
            var like = (f.Str("LikeCondition") ?? "").Trim();
            var cname = (f.Str("CommunityName") ?? "").Trim();
            var hot = f.Bool("HotRealty");
            var deco = f.Int("DecorationLevel");
            foreach (var h in houses)
            {
                var c = Community(s, h.Int("communityID")) ?? new JsonObject();
                if (!TradeMatches(h, trade)) continue;
                if (rtype != null && h.Int("realtyType") != rtype) continue;
                if (use != null && (h.Int("realtyType") ?? 1201) == 1201 && (h.Int("useType") ?? 0) != use) continue;
                if (statuses.Count > 0 && !statuses.Contains(h.Int("realtyStatus") ?? 0)) continue;
                if (districts.Count > 0 && !districts.Contains(c.Int("DistrictID") ?? -1)) continue;
                if (areas.Count > 0 && !areas.Contains(c.Int("AreaID") ?? -1)) continue;
                if (comms.Count > 0 && !comms.Contains(h.Int("communityID") ?? -1)) continue;
                if (orient.Count > 0 && !orient.Contains(h.Int("faceOrientation") ?? -1)) continue;
                if (houseTypes.Count > 0 && !houseTypes.Any(n => n >= 5 ? (h.Int("roomNums") ?? 0) >= n : h.Int("roomNums") == n)) continue;
                if (ctags.Count > 0 && !(c.Arr("tags")?.OfType<JsonObject>().Any(t => ctags.Contains(t.Int("tagKey") ?? -1)) ?? false)) continue;
                if (hot == true && h.Bool("hot") != true) continue;
                if (deco != null && h.Int("decorationLevel") != deco) continue;
                if (!InRange(h.Num("salePrice"), f.Num("StartSaleSumPrice"), f.Num("EndSaleSumPrice"))) continue;
                if (!InRange(h.Num("rentPrice"), f.Num("StartRentSumPrice"), f.Num("EndRentSumPrice"))) continue;
                if (!InRange(h.Num("constructionArea"), f.Num("ConstructionAreaStart"), f.Num("ConstructionAreaEnd"))) continue;
                if (cname.Length > 0 && !(c.Str("CommunityName").Has(cname))) continue;
                if (like.Length > 0 && !(c.Str("CommunityName").Has(like) || h.Str("realtyNum").Has(like) || c.Str("Address").Has(like) || c.Str("NamePinyin").Has(like) || c.Str("AreaName").Has(like) || c.Str("DistrictName").Has(like))) continue;
                yield return h;
            }
        }

        static JsonObject Ret(int state, JsonNode data, string msg = "") =>
            new JsonObject { ["returnState"] = state, ["returnData"] = data, ["errorMsg"] = msg ?? "" };

        static JsonObject CommunityOut(JsonObject c) => new JsonObject
        {
            ["CommunityID"] = c.Int("CommunityID"), ["DistrictID"] = c.Int("DistrictID"), ["AreaID"] = c.Int("AreaID"),
            ["DistrictName"] = c.Str("DistrictName"), ["AreaName"] = c.Str("AreaName"), ["CommunityName"] = c.Str("CommunityName"),
            ["Address"] = c.Str("Address"), ["IsLockDictionary"] = c.Bool("isLockDictionary") ?? false, ["NamePinyin"] = c.Str("NamePinyin"),
            ["PropertyYears"] = c.Int("PropertyYears"), ["strPropertyYears"] = c.Int("PropertyYears") is int py ? py + "年" : "",
        };

        static bool CommunityMatches(JsonObject c, string filter, int? realtyType) =>
            (realtyType == null || (c.Ints("realtyTypes").Count == 0 || c.Ints("realtyTypes").Contains(realtyType.Value)))
            && (string.IsNullOrEmpty(filter) || c.Str("CommunityName").Has(filter) || c.Str("NamePinyin").Has(filter) || c.Str("Address").Has(filter));

        static JsonObject RoomOut(JsonObject r, int? buildingId) => new JsonObject
        {
            ["roomID"] = r.Int("roomID"), ["buildingID"] = buildingId, ["roomName"] = r.Str("roomName"),
            ["floorName"] = (r.Int("floorNum") ?? 0) + "层", ["floorNum"] = r.Int("floorNum"), ["totalFloor"] = r.Int("totalFloor"),
            ["pinyin"] = r.Str("roomName"), ["roomNum"] = r.Int("roomNum"), ["livingRoomNum"] = r.Int("livingRoomNum"),
            ["toiletNum"] = r.Int("toiletNum"), ["balconyNum"] = r.Int("balconyNum"), ["houseType"] = $"{r.Int("roomNum")}室{r.Int("livingRoomNum")}厅",
            ["constructionArea"] = r.Num("constructionArea"), ["isTypeLocked"] = false, ["isAreaLocked"] = false, ["isFloorLocked"] = false,
        };

        /// <summary>The /2hand/detail answer: SecondHandHouseDetailDto.</summary>
        static JsonObject HouseDetail(Store s, JsonObject h, string uid, int? tradeType = null)
        {
            var it = HouseItem(s, h);
            var c = Community(s, h.Int("communityID")) ?? new JsonObject();
            var owner = s.All("users").FirstOrDefault(u => u.Str("userId") == h.Str("ownerUserId")) ?? new JsonObject();
            var field = new JsonObject();
            foreach (var kv in it)
                if (kv.Key is not ("communityTag" or "tags" or "ReturnState" or "ErrorMsg" or "roomNums")) field[kv.Key] = kv.Value?.DeepClone();
            field["saleUnitPrice"] = it["saleUnitPrice"]?.ToString() ?? "";
            field["constructionArea"] = h.Num("constructionArea")?.ToString(System.Globalization.CultureInfo.InvariantCulture) ?? "";
            field["balconyNums"] = h.Int("balconyNums")?.ToString() ?? "";
            field["roomNums"] = h.Int("roomNums");
            field["RoomTypeNum"] = h.Int("roomNums");
            field["roomID"] = h.Int("roomID");
            field["districtID"] = c.Int("DistrictID");
            field["areaID"] = c.Int("AreaID");
            field["communityID"] = h.Int("communityID");
            field["buildingID"] = h.Int("buildingID");
            field["sourceType"] = h.Int("sourceType")?.ToString() ?? "";
            field["tradeType"] = h.Int("tradeType") ?? 1;
            field["tradeStatus"] = h.Int("tradeStatus");
            field["strTradeStatus"] = Http.DictValue(s, "tradeStatus", h.Int("tradeStatus"));
            field["realtyStatus"] = h.Int("realtyStatus");
            field["realtyType"] = h.Int("realtyType");
            field["useType"] = h.Int("useType");
            field["strUseType"] = h.Int("useType") == 1 ? "别墅" : "住宅";
            field["ShopTradeName"] = Http.DictValue(s, "shopTradeType", h.Int("shopTradeType"));
            field["faceOrientation"] = h.Int("faceOrientation")?.ToString() ?? "";
            field["decorationLevel"] = h.Int("decorationLevel")?.ToString() ?? "";
            field["constructionType"] = h.Int("constructionType")?.ToString() ?? "";
            field["constructionName"] = Http.DictValue(s, "buildingType", h.Int("constructionType"));
            field["commissionType"] = h.Int("commissionType")?.ToString() ?? "";
            field["strCommissionType"] = Http.DictValue(s, "commissionType", h.Int("commissionType"));
            field["payType"] = h.Int("payType")?.ToString() ?? "";
            field["commissionNum"] = h.Str("commissionNum") ?? "";
            field["keyNum"] = h.Str("keyNum") ?? "";
            field["filingNum"] = h.Str("filingNum") ?? "";
            field["isSpecial"] = false;
            field["isLock"] = "false";
            field["unitofRentPrice"] = h.Str("unitofRentPrice") ?? "元/月";
            field["CommissionDate"] = h.Str("commissionDate") ?? "";
            field["strPropertyYears"] = c.Int("PropertyYears") is int py ? py + "年" : "";
            field["memo"] = h.Str("memo") ?? "";
            field["Longitude"] = c.Str("Longitude") ?? "";
            field["Latitude"] = c.Str("Latitude") ?? "";
            foreach (var side in new[] { "sale", "rent" })
            {
                field[side + "EmployeeID"] = owner.Int("UserId")?.ToString() ?? "";
                field[side + "EmployeeName"] = owner.Str("Name") ?? "";
                field[side + "DepartmentName"] = owner.Str("shop") ?? "";
                field[side + "EmployeePhone"] = owner.Str("Mobile") ?? "";
                field[side + "EmployeePhoto"] = s.Url(owner.Str("AvatarUrl")) ?? "";
                field[side + "PhotoUrl"] = s.Url(owner.Str("AvatarUrl")) ?? "";
                field[side + "ShopName"] = owner.Str("shop") ?? "";
                field[side + "ShopPhone"] = owner.Str("shopPhone") ?? "";
            }
            var mine = h.Str("ownerUserId") == uid;
            var perm = new JsonObject
            {
                ["realtyModify"] = mine, ["readContact"] = true, ["addImage"] = true, ["readCustomerEncounter"] = true,
                ["addFollowUp"] = true, ["commissionTypeEdit"] = mine, ["hideRealtyContactPhone"] = true, ["DeleteImage"] = mine,
                ["readSpecialRealtyContact"] = true,
            };
            var realtyId = h.Int("realtyID");
            var fus = s.All("houseFollowUps").Where(x => x.Int("realtyID") == realtyId).ToList();
            var encs = s.All("encounters").Where(x => x.Int("realtyID") == realtyId).ToList();
            var record = new JsonObject
            {
                ["followUpDateCount"] = fus.Count, ["followUpNineDateCount"] = fus.Count,
                ["encounterDateCount"] = encs.Count, ["encounterNineDateCount"] = encs.Count,
            };
            var tag = new JsonArray();
            foreach (var t in c.Arr("tags")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                tag.Add(new JsonObject { ["communityID"] = c.Int("CommunityID"), ["tagKey"] = t.Int("tagKey"), ["tagText"] = t.Str("tagText") });
            var shop = s.All("miniShop").FirstOrDefault(m => m.Str("sourceId") == realtyId?.ToString() && m.Str("userId") == uid
                && (m.Int("type") == ((tradeType ?? h.Int("tradeType")) == 0 ? 3 : 2)));
            return new JsonObject
            {
                ["returnData"] = new JsonArray(new JsonObject { ["field"] = field, ["permission"] = perm, ["record"] = record, ["tag"] = tag }),
                ["miniShopHouseId"] = shop?.Int("id") ?? 0,
            };
        }

        static JsonObject FollowUpOut(Store s, JsonObject f)
        {
            var h = s.Find("houses", "realtyID", f.Int("realtyID"));
            var c = h == null ? null : Community(s, h.Int("communityID"));
            return new JsonObject
            {
                ["Id"] = f.Int("id"), ["employeeName"] = f.Str("employeeName"), ["departmentName"] = f.Str("departmentName"),
                ["content"] = f.Str("content"), ["createDateTime"] = f.Str("createDateTime")?.Replace('T', ' '),
                ["followRegisterType"] = f.Int("followRegisterType"), ["followRegisterName"] = f.Str("followRegisterName"),
                ["realtyValidity"] = f.Int("realtyValidity"), ["realtyValidityName"] = f.Str("realtyValidityName"),
                ["realtyID"] = f.Int("realtyID") ?? 0, ["tradeType"] = f.Int("tradeType") ?? h?.Int("tradeType") ?? 1,
                ["realtyNum"] = h?.Str("realtyNum") ?? "", ["communityName"] = c?.Str("CommunityName") ?? "",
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
                        var list = SortHouses(FilterHouses(s, f, s.All("houses")), f.Str("ColumnName"), f.Bool("SortFlag")).ToList();
                        return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page.Value, h => HouseItem(s, h)) });
                    }
                    var comms = f.Ints("communityIDs");
                    var rtype = f.Int("realtyType");
                    var bid = f.Int("buildingID");
                    var rid = f.Int("roomID");
                    var bname = (f.Str("buildingName") ?? "").Trim();
                    var rname = (f.Str("roomName") ?? "").Trim();
                    var statuses = f.Ints("RealtyStatus");
                    var trade = f.Int("tradeType");
                    var hot = f.Bool("hotRealty");
                    var found = s.All("houses").Where(h =>
                        (comms.Count == 0 || comms.Contains(h.Int("communityID") ?? -1))
                        && (rtype == null || rtype == 0 || h.Int("realtyType") == rtype)
                        && (bid == null || h.Int("buildingID") == bid)
                        && (rid == null || h.Int("roomID") == rid)
                        && (bname.Length == 0 || (Buildings(Community(s, h.Int("communityID"))).FirstOrDefault(b => b.Int("buildingID") == h.Int("buildingID"))?.Str("buildingName")).Has(bname))
                        && (rname.Length == 0 || h.Str("roomName").Has(rname))
                        && (statuses.Count == 0 || statuses.Contains(h.Int("realtyStatus") ?? 0))
                        && TradeMatches(h, trade)
                        && (hot != true || h.Bool("hot") == true)).ToList();
                    var village = comms.Count > 0 ? Community(s, comms[0])?.Str("CommunityName") : null;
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
                    var list = SortHouses(FilterHouses(s, f, s.All("houses").Where(h => h.Str("ownerUserId") == c.Uid())), f.Str("ColumnName"), f.Bool("SortFlag")).ToList();
                    return Http.Json(new JsonObject { ["totalCount"] = list.Count, ["items"] = Http.Page(list, page, h => HouseItem(s, h)) });
                }
            });

            api.MapPost("/2hand/Search", async (HttpContext c) =>
            {
                var f = await c.Request.Body() ?? new JsonObject();
                var page = c.Request.Page();
                lock (s.Gate)
                {
                    var text = (f.Str("filter") ?? "").Trim();
                    var cid = f.Int("CommunityID");
                    var list = s.All("houses").Where(h =>
                    {
                        var cm = Community(s, h.Int("communityID")) ?? new JsonObject();
                        return TradeMatches(h, f.Int("tradeType"))
                            && (f.Int("realtyType") == null || h.Int("realtyType") == f.Int("realtyType"))
                            && (f.Int("useType") == null || (h.Int("realtyType") ?? 1201) != 1201 || (h.Int("useType") ?? 0) == f.Int("useType"))
                            && (cid == null || h.Int("communityID") == cid)
                            && (text.Length == 0 || cm.Str("CommunityName").Has(text) || h.Str("realtyNum").Has(text) || cm.Str("NamePinyin").Has(text) || cm.Str("Address").Has(text));
                    }).OrderByDescending(h => h.Str("lastUpdateDate")).ToList();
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
                    foreach (var i in h?.Arr("images")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                        arr.Add(new JsonObject
                        {
                            ["realtyID"] = id, ["fileURIId"] = i.Int("FileID")?.ToString(), ["imageName"] = i.Str("imageName") ?? "",
                            ["fileType"] = "jpg", ["imageClass"] = i.Str("imageClass") ?? "", ["url"] = s.Url(i.Str("url")), ["FileID"] = i.Int("FileID")?.ToString(),
                        });
                    return Http.Json(arr);
                }
            });

            api.MapGet("/2hand/SearchCommunitys", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var list = s.All("communities").Where(cm => CommunityMatches(cm, r.QueryValue("filter"), r.QueryInt("RealtyType")))
                        .Where(cm => r.QueryBool("IsApproved") != true || cm.Bool("isApproved") != false)
                        .Select(cm => (JsonNode)new JsonObject
                        {
                            ["communityID"] = cm.Int("CommunityID"), ["areaID"] = cm.Int("AreaID"), ["districtID"] = cm.Int("DistrictID"),
                            ["districtName"] = cm.Str("DistrictName"), ["areaName"] = cm.Str("AreaName"), ["communityName"] = cm.Str("CommunityName"),
                            ["address"] = cm.Str("Address"), ["isLockDictionary"] = (cm.Bool("isLockDictionary") ?? false).ToString(), ["namePinyin"] = cm.Str("NamePinyin"),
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
                            var ro = RoomOut(rm, b.Int("buildingID"));
                            ro["totalFloor"] ??= b.Int("totalFloors");
                            ro["balconyNum"] = rm.Int("balconyNum")?.ToString();
                            rooms.Add(ro);
                        }
                        arr.Add(new JsonObject
                        {
                            ["communityID"] = cm.Int("CommunityID"), ["buildingID"] = b.Int("buildingID"), ["buildingName"] = b.Str("buildingName"),
                            ["totalFloors"] = b.Int("totalFloors") ?? 0, ["lockSubListFlag"] = false, ["pinyin"] = b.Str("buildingName"), ["roomList"] = rooms,
                        });
                    }
                    return Http.Json(new JsonObject { ["returnData"] = arr });
                }
            });

            api.MapGet("/2hand/rooms", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var b = Buildings(Community(s, r.QueryInt("CommunityID"))).FirstOrDefault(x => x.Int("buildingID") == r.QueryInt("BuildingID"));
                    return Http.Json(new JsonObject { ["returnData"] = Http.ToArr(Rooms(b).Select(rm => (JsonNode)RoomOut(rm, b.Int("buildingID")))) });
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
                    var type = b.Int("subBizType") ?? 1201;
                    var allowed = c.User().Ints("canAddRealtyTypes");
                    // the property-type page asks before any community is chosen (communityID 0)
                    var cm = (b.Int("communityID") ?? 0) == 0 ? null : Community(s, b.Int("communityID"));
                    if (cm == null && (b.Int("communityID") ?? 0) != 0) return Http.Json(Ret(1, false, "小区不存在"));
                    bool ok = (allowed.Count == 0 || allowed.Contains(type)) && cm?.Bool("isLockDictionary") != true;
                    return Http.Json(Ret(0, ok, ok ? "" : "没有新增该类房源的权限"));
                }
            });

            api.MapPost("/2hand/RealtyIsExists", async (HttpContext c) =>
            {
                var b = await c.Request.Body() ?? new JsonObject();
                lock (s.Gate)
                {
                    var rid = b.Int("roomID");
                    var bid = b.Int("buildingID");
                    var rname = (b.Str("roomName") ?? "").Trim();
                    var h = s.All("houses").FirstOrDefault(x =>
                        (b.Int("realtyType") == null || x.Int("realtyType") == b.Int("realtyType"))
                        && ((rid != null && x.Int("roomID") == rid) || (rid == null && bid != null && x.Int("buildingID") == bid && rname.Length > 0 && x.Str("roomName") == rname)));
                    if (h == null) return Http.Json(Ret(0, 0));
                    if ((h.Int("realtyStatus") ?? 0) != 0) return Http.Json(Ret(0, -1, "该房源已存在且为非流通状态"));
                    return Http.Json(Ret(0, h.Int("realtyID")));
                }
            });

            api.MapPost("/2hand/AddRealty", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonObject ?? new JsonObject();
                lock (s.Gate)
                {
                    string err = null;
                    var cm = Community(s, b.Int("communityID"));
                    var trade = b.Int("tradeType");
                    var contacts = b.Arr("bizContactorList")?.OfType<JsonObject>().ToList() ?? new List<JsonObject>();
                    if (cm == null) err = "请选择小区";
                    else if ((trade == 1 || trade == 2) && !(b.Num("salePrice") > 0)) err = "请填写售价";
                    else if ((trade == 0 || trade == 2) && !(b.Num("rentPrice") > 0)) err = "请填写租价";
                    else if (!(b.Num("constructionArea") > 0)) err = "请填写建筑面积";
                    else if (contacts.Count == 0 || contacts.Any(x => string.IsNullOrWhiteSpace(x.Str("contactorName")) || string.IsNullOrWhiteSpace(x.Str("contactorPhone"))))
                        err = "请填写业主姓名和电话";
                    else if (b.Int("roomID") != null && s.All("houses").Any(x => x.Int("roomID") == b.Int("roomID") && x.Int("realtyType") == (b.Int("realtyType") ?? 1201)))
                        err = "该房间已有房源";
                    if (err != null) return Http.Json(new { ReturnState = 1, ReturnData = (string)null, ErrorMsg = err });

                    var id = s.NextId();
                    var room = Rooms(Buildings(cm).FirstOrDefault(x => x.Int("buildingID") == b.Int("buildingID"))).FirstOrDefault(x => x.Int("roomID") == b.Int("roomID"));
                    var h = new JsonObject
                    {
                        ["realtyID"] = id,
                        ["realtyNum"] = (trade == 0 ? "CZ" : "ES") + id,
                        ["communityID"] = cm.Int("CommunityID"),
                        ["buildingID"] = b.Int("buildingID"),
                        ["buildingName"] = b.Str("buildingName"),
                        ["roomID"] = b.Int("roomID"),
                        ["roomName"] = b.Str("roomName") ?? room?.Str("roomName") ?? "",
                        ["tradeType"] = trade,
                        ["realtyType"] = b.Int("realtyType") ?? 1201,
                        ["useType"] = b.Int("useType") ?? 0,
                        ["realtyStatus"] = b.Int("realtyStatus") ?? 0,
                        ["ownerUserId"] = c.Uid(),
                        ["lastUpdateDate"] = Http.Now(),
                        ["commissionDate"] = Http.Day(Http.Now()),
                        ["images"] = new JsonArray(),
                        ["hot"] = false,
                    };
                    foreach (var k in new[] { "salePrice", "rentPrice", "constructionArea", "roomNums", "livingRoomNums", "toiletNums", "balconyNums", "floorNum", "floorsTotal",
                        "faceOrientation", "decorationLevel", "constructionType", "sourceType", "tradeStatus", "propertyType", "commissionType", "commissionNum", "payType",
                        "propertyStartDate", "propertyEndDate", "certificationYears", "familyUnique", "memo", "keyNum", "filingNum", "unitofRentPrice", "shopType", "shopTradeType", "officeType" })
                        if (b.Get(k) != null) h[k] = b.Get(k).DeepClone();
                    if (h["floorNum"] == null && room != null) h["floorNum"] = room.Int("floorNum")?.ToString();
                    var cl = new JsonArray();
                    foreach (var x in contacts)
                        cl.Add(new JsonObject
                        {
                            ["contactorID"] = s.NextId(), ["contactorName"] = x.Str("contactorName"), ["contactorPhone"] = x.Str("contactorPhone"),
                            ["relation"] = x.Int("relation") ?? 1, ["isMain"] = cl.Count == 0,
                        });
                    h["contacts"] = cl;
                    s.Arr("houses").Add(h);
                    // the app reads ReturnData as "id,number" (SucessPageModel.Init)
                    return Http.Json(new { ReturnState = 0, ReturnData = id + "," + h.Str("realtyNum"), ErrorMsg = "" });
                }
            });

            api.MapPost("/2hand/ModifyRealty", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonObject ?? new JsonObject();
                lock (s.Gate)
                {
                    var h = s.Find("houses", "realtyID", b.Int("realtyID"));
                    if (h == null) return Http.Json(Ret(1, null, "房源不存在"));
                    if (h.Str("ownerUserId") != c.Uid()) return Http.Json(Ret(1, null, "没有修改该房源的权限"));
                    var trade = b.Int("tradeType") ?? h.Int("tradeType");
                    var sale = b.Get("salePrice") != null ? b.Num("salePrice") : h.Num("salePrice");
                    var rent = b.Get("rentPrice") != null ? b.Num("rentPrice") : h.Num("rentPrice");
                    if ((trade == 1 || trade == 2) && !(sale > 0)) return Http.Json(Ret(1, null, "请填写售价"));
                    if ((trade == 0 || trade == 2) && !(rent > 0)) return Http.Json(Ret(1, null, "请填写租价"));
                    foreach (var k in new[] { "tradeType", "realtyStatus", "salePrice", "rentPrice", "constructionArea", "roomNums", "livingRoomNums", "toiletNums", "balconyNums",
                        "floorNum", "floorsTotal", "faceOrientation", "decorationLevel", "constructionType", "sourceType", "tradeStatus", "propertyType", "commissionType",
                        "commissionNum", "payType", "propertyStartDate", "propertyEndDate", "certificationYears", "familyUnique", "memo", "keyNum", "filingNum", "unitofRentPrice", "useType", "shopTradeType" })
                        if (b.Get(k) != null) h[k] = b.Get(k).DeepClone();
                    h["lastUpdateDate"] = Http.Now();
                    return Http.Json(Ret(0, h.Int("realtyID")?.ToString(), ""));
                }
            });

            api.MapPost("/2hand/AddeHouseImage_20171121", async (HttpContext c) =>
            {
                var b = await c.Request.Body() as JsonArray;
                if (b == null || b.Count == 0) return Http.Text("没有图片", 400);
                lock (s.Gate)
                {
                    if (c.User().Bool("canUploadSurvey") == false) return Http.Json(Ret(5, null, "没有上传实勘的权限"));
                    int n = 0;
                    foreach (var i in b.OfType<JsonObject>())
                    {
                        var h = s.Find("houses", "realtyID", i.Int("RealtyID"));
                        if (h == null) return Http.Json(Ret(1, null, "房源不存在"));
                        var imgs = h.Arr("images") ?? new JsonArray();
                        h["images"] = imgs;
                        imgs.Add(new JsonObject
                        {
                            ["FileID"] = s.NextId(), ["imageClass"] = i.Str("ImageClass"), ["imageName"] = i.Str("ImageName"),
                            ["url"] = i.Str("FileURIId"), ["thumb"] = i.Str("ThumbnailUrl"),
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
                    var ids = b.OfType<JsonObject>().Select(x => x.Int("fileURIId")).Where(x => x != null).ToList();
                    int removed = 0;
                    foreach (var h in s.All("houses"))
                    {
                        var imgs = h.Arr("images");
                        if (imgs == null) continue;
                        foreach (var i in imgs.OfType<JsonObject>().Where(i => ids.Contains(i.Int("FileID"))).ToList()) { imgs.Remove(i); removed++; }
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
                    foreach (var x in h.Arr("contacts")?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>())
                    {
                        var phone = x.Str("contactorPhone") ?? "";
                        arr.Add(new JsonObject
                        {
                            ["contactorID"] = x.Int("contactorID"), ["contactorName"] = x.Str("contactorName"),
                            ["contactorPhone"] = phone.Length >= 11 ? phone.Substring(0, 3) + "****" + phone.Substring(7) : phone,
                            ["phoneCode"] = "", ["isHidePhone"] = true, ["hidePrefixPhone"] = phone.Length >= 3 ? phone.Substring(0, 3) : phone,
                            ["relation"] = x.Int("relation"), ["isMain"] = x.Bool("isMain") ?? false,
                            ["realtionName"] = Http.DictValue(s, "relation", x.Int("relation")),
                        });
                    }
                    return Http.Json(Ret(0, new JsonObject { ["contactor"] = arr }));
                }
            });

            api.MapGet("/2hand/contactsPhoneNum1018", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var contactorId = c.Request.QueryInt("ContactorID");
                    var h = s.All("houses").FirstOrDefault(x => x.Arr("contacts")?.OfType<JsonObject>().Any(k => k.Int("contactorID") == contactorId) == true);
                    if (h == null) return Http.Json(Ret(1, null, "联系人不存在"));
                    var owed = OwedRealty(s, c.Uid());
                    if (owed != null && owed != h.Int("realtyID").ToString()) return Http.Json(Ret(5, int.Parse(owed), "查看业主电话后未写跟进，请先填写房源跟进"));
                    var k = h.Arr("contacts").OfType<JsonObject>().First(x => x.Int("contactorID") == contactorId);
                    // reading an owner's phone number obliges the agent to write a follow-up on that house
                    s.OwedFollowUp[c.Uid()] = "realty:" + h.Int("realtyID");
                    return Http.Json(Ret(0, k.Str("contactorPhone")));
                }
            });

            api.MapPost("/2hand/GetRealtyParam", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var num = r.QueryValue("realtyNum");
                    var h = s.All("houses").FirstOrDefault(x => string.Equals(x.Str("realtyNum"), num, StringComparison.OrdinalIgnoreCase)
                        && (r.QueryInt("RealtyType") == null || x.Int("realtyType") == r.QueryInt("RealtyType")));
                    return Http.Json(h == null ? Ret(1, null, "未找到该编号的房源") : Ret(0, HouseItem(s, h)));
                }
            });

            // ---- house follow-ups and viewings ----
            api.MapGet("/2hand/followUp", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var id = r.QueryInt("SourceID");
                    var arr = Http.ToArr(s.All("houseFollowUps").Where(f => f.Int("realtyID") == id).OrderByDescending(f => f.Str("createDateTime")).Select(f => (JsonNode)FollowUpOut(s, f)));
                    return Http.Json(Ret(0, arr));
                }
            });

            api.MapGet("/2hand/encounter", (HttpRequest r) =>
            {
                lock (s.Gate)
                {
                    var id = r.QueryInt("RealtyID");
                    var arr = new JsonArray();
                    foreach (var g in s.All("encounters").Where(e => e.Int("realtyID") == id).GroupBy(e => e.Int("customerID")))
                    {
                        var list = g.OrderByDescending(e => e.Str("dateTime")).ToList();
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
                    var h = s.Find("houses", "realtyID", b.Int("auditSourceID"));
                    if (h == null) return Http.Json(new { returnState = 1, returnData = (string)null, errorMsg = "房源不存在" });
                    var msg = (b.Str("message") ?? "").Trim();
                    var u = c.User();
                    var typeName = s.Obj("followUpDisct").Arr("followRegisterType")?.OfType<JsonObject>().FirstOrDefault(x => x.Int("key") == b.Int("followRegisterType"))?.Str("value") ?? "";
                    var vName = b.Str("realtyValidityName") ?? s.Obj("followUpDisct").Arr("realtyValidity")?.OfType<JsonObject>().FirstOrDefault(x => x.Int("key") == b.Int("realtyValidity"))?.Str("value") ?? "";
                    var f = new JsonObject
                    {
                        ["id"] = s.NextId(), ["userId"] = c.Uid(), ["realtyID"] = h.Int("realtyID"), ["employeeName"] = u.Str("Name"), ["departmentName"] = u.Str("shop"),
                        ["content"] = msg, ["createDateTime"] = Http.Now(), ["followRegisterType"] = b.Int("followRegisterType"), ["followRegisterName"] = typeName,
                        ["realtyValidity"] = b.Int("realtyValidity"), ["realtyValidityName"] = vName, ["tradeType"] = b.Int("tradeType") ?? h.Int("tradeType"),
                    };
                    s.Arr("houseFollowUps").Add(f);
                    h["lastFollowupDate"] = Http.Now();
                    // the realty validity chosen in the follow-up becomes the house's status (0 有效)
                    if (b.Int("realtyValidity") is int rv && s.Obj("realtyDisct").Arr("realtyStatus")?.OfType<JsonObject>().Any(x => x.Int("key") == rv) == true) h["realtyStatus"] = rv;
                    if (OwedRealty(s, c.Uid()) == h.Int("realtyID").ToString()) s.OwedFollowUp.Remove(c.Uid());
                    return Http.Json(new { returnState = 0, returnData = f.Int("id").ToString(), errorMsg = "" });
                }
            });

            api.MapGet("/2hand/myFollowUp", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var sort = c.Request.QueryInt("sort");
                    var all = s.All("houseFollowUps").Where(f => f.Str("userId") == c.Uid());
                    all = sort == 1 ? all.OrderBy(f => f.Str("createDateTime")) : all.OrderByDescending(f => f.Str("createDateTime"));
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
                    var h = s.Find("houses", "realtyID", b.Int("SourceID"));
                    if (h == null) return Http.Json(new { ReturnState = 1, ReturnData = (object)null, ErrorMsg = "房源不存在" });
                    var u = c.User();
                    var a = new JsonObject
                    {
                        ["ID"] = s.NextId(), ["userId"] = c.Uid(), ["SourceID"] = h.Int("realtyID"), ["SourceNum"] = h.Str("realtyNum"), ["Type"] = 1,
                        ["EmployeeID"] = u.Int("UserId"), ["EmployeeName"] = u.Str("Name"), ["EmployeeDepartmentID"] = u.Int("departmentId") ?? 1, ["EmployeeDepartmentName"] = u.Str("shop"),
                        ["ApproveEmployeeID"] = null, ["ApproveEmployeeName"] = u.Str("managerName") ?? "", ["ApproveDepartmentID"] = null, ["ApproveDepartmentName"] = u.Str("shop"),
                        ["CreateDateTime"] = Http.Now(), ["ExpectedApprovedDateTime"] = b.Str("ExpectedApprovedDateTime"), ["MissionDescription"] = b.Str("MissionDescription"),
                        ["CompletedDateTime"] = null, ["Completed"] = 0, ["CompletedMemo"] = "",
                    };
                    s.Arr("applications").Add(a);
                    return Http.Json(new { ReturnState = 0, ReturnData = a.Int("ID"), ErrorMsg = "" });
                }
            });

            api.MapGet("/2hand/GetRealtyStatusApplys", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var arr = Http.ToArr(s.All("applications").Where(a => a.Str("userId") == c.Uid()).OrderByDescending(a => a.Str("CreateDateTime"))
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
                        d[k] = cm.Get(k)?.DeepClone();
                    d["communityID"] = cm.Int("CommunityID");
                    d["communityName"] = cm.Str("CommunityName");
                    d["address"] = cm.Str("Address");
                    return Http.Json(new JsonObject { ["returnState"] = 0, ["returnData"] = d, ["errorMsg"] = "" });
                }
            });
        }

        static JsonObject EncounterLook(JsonObject e) => new JsonObject
        {
            ["encounterID"] = e.Int("encounterID"), ["employeeName"] = e.Str("employeeName"), ["departmentName"] = e.Str("departmentName"),
            ["sourceNum"] = e.Str("sourceNum"), ["customerSourceNum"] = e.Str("customerSourceNum"), ["encounterCode"] = e.Str("encounterCode"),
            ["content"] = e.Str("content"), ["dateTime"] = e.Str("dateTime")?.Replace('T', ' '), ["customerInfo"] = e.Str("customerInfo"), ["realtyInfo"] = e.Str("realtyInfo"),
            ["tradeType"] = e.Int("tradeType")?.ToString(), ["encounterType"] = e.Int("encounterType")?.ToString(),
        };
    }
}
