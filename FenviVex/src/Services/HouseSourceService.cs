/*
 * Wraps the app's second-hand and rental property web API endpoints as async calls that return
 * typed result objects. Most methods follow one shape: build a URL from AppConstant.WebApi plus a
 * route and query values, take a client from WebApiHelper.NewClient, and send either a GET or a
 * POST with a JSON body. On a 200 they replace a freshly constructed result with the
 * Newtonsoft-deserialized response body. Other outcomes return that fresh result, with
 * ErrorMessage and Error filled only where a status branch or catch block sets them, so callers
 * read those fields instead of catching exceptions. CheckAdd returns a plain bool, and the two
 * mini-shop creators have no try block, so their exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net;
using System.Threading.Tasks;
using FenviVex.Models;
using FenviVex.Helpers;
using Newtonsoft.Json;
using System.Text;
using FenviVex.Services;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Models.HouseSourceModel.SearchHouse;
using FenviVex.PageModels.ClientSource.CustomSearchHouse;
using FenviVex.Models.ClientSource;
using System.Net.Http.Headers;

[assembly: Xamarin.Forms.Dependency(typeof(FenviVex.Services.HouseSourceService))]
namespace FenviVex.Services
{
    /// <summary>
    /// The Xamarin.Forms Dependency attribute above registers this class, so DependencyService can
    /// supply it wherever IHouseSourceService is requested. It declares no fields, so its calls
    /// share no state and can be made in any order; each request gets its client from
    /// WebApiHelper.NewClient.
    /// </summary>
    public class HouseSourceService : IHouseSourceService
    {
        /// 验证新房源是否存在
        public async Task<bool> CheckAdd(CheckAdd add)
        {
            // Only checkResult leaves this method, so false covers both a server answer of false
            // and every failure: a non-200 status, a 500, or an exception. The text set on
            // checkDto never reaches the caller.
            var checkDto = new ReturnResult();
            var results = "";
            var checkResult = false;
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/CheckAddRealty";
                var httpClient = WebApiHelper.NewClient;
                // Newtonsoft's default settings are used, so properties left null are still
                // written into the body as JSON null.
                var json = JsonConvert.SerializeObject(add);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    checkDto = JsonConvert.DeserializeObject<ReturnResult>(results);
                    // returnData is turned into text and then parsed. A value that prints as
                    // "True" or "false" parses normally. A null returnData throws
                    // NullReferenceException, and any other text throws FormatException; both are
                    // caught and leave checkResult false.
                    checkResult = bool.Parse(checkDto.returnData.ToString());
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    checkDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                checkDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                checkDto.Error = ex;
            }
            return checkResult;
        }

        /// 获取必填选项
        public async Task<CheckFiledDto> CheckAddFiled(int? realtyType)
        {
            // A 200 replaces this object with the parsed body, and a 500 sets the internal-error
            // text. An exception stores both that text and the exception itself. Any other status,
            // such as 404, returns the object untouched.
            var checkDto = new CheckFiledDto();
            var results = "";
            try
            {
                // A null realtyType interpolates as an empty string, giving RealtyType= with no
                // value; a value of 3 gives RealtyType=3.
                var url = $"{AppConstant.WebApi}/2hand/GetRealtyFieldMeta?RealtyType={realtyType}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    checkDto = JsonConvert.DeserializeObject<CheckFiledDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    checkDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                checkDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                checkDto.Error = ex;
            }
            return checkDto;
        }

        /// 获取搜索房产
        public async Task<SearchHouseResultDto> GetSearchHouseResult(bool isApproved, bool isAddRealty, int? realtyType, string searchText)
        {
            // Unlike CheckAddFiled, the catch block here records nothing. An exception or an
            // unlisted status such as 404 therefore returns an empty result with no ErrorMessage.
            var searchHouseDto = new SearchHouseResultDto();
            var results = "";
            try
            {
                // Booleans interpolate as True or False and a null realtyType as nothing, so
                // (true, false, null, "abc") produces
                // IsApproved=True&IsAddRealty=False&RealtyType=&filter=abc. searchText is inserted
                // exactly as passed.
                var url = $"{AppConstant.WebApi}/2hand/SearchCommunitys?IsApproved={isApproved}&IsAddRealty={isAddRealty}&RealtyType={realtyType}&filter={searchText}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    searchHouseDto = JsonConvert.DeserializeObject<SearchHouseResultDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    searchHouseDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
            }
            return searchHouseDto;
        }

        /// 获取楼列表
        public async Task<BuildingDto> GetBuilding(int? communityID)
        {
            // A 200 replaces this object with the parsed body, and a 500 sets the internal-error
            // text. Exceptions are swallowed, leaving the empty instance with no message.
            var buildingDto = new BuildingDto();
            var results = "";
            try
            {
                // communityID is nullable; null produces CommunityID= with an empty value.
                var url = $"{AppConstant.WebApi}/2hand/buildings?CommunityID={communityID}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    buildingDto = JsonConvert.DeserializeObject<BuildingDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    buildingDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
            }
            return buildingDto;
        }

        /// 获取房号
        public async Task<RoomDto> GetRoom(int? communityID, int buildingId)
        {
            // Rooms are looked up by both building and community. buildingId is always sent as a
            // number, while a null communityID is sent as an empty value. Error handling matches
            // GetBuilding.
            var roomDto = new RoomDto();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/rooms?BuildingID={buildingId}&CommunityID={communityID}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    roomDto = JsonConvert.DeserializeObject<RoomDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    roomDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
            }
            return roomDto;
        }

        /// 添加房源
        public async Task<AddResultDto> AddHouse(AddHouse parm)
        {
            // Only a 200 fills this. A 500 or any exception sets a message; any other status
            // returns it as constructed with no message set.
            var resultDto = new AddResultDto();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/AddRealty";
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(parm);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    // A 200 whose body cannot be parsed throws here, inside the try. The catch
                    // then applies the connection-failed text even though the server did reply.
                    resultDto = JsonConvert.DeserializeObject<AddResultDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    resultDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                resultDto.Error = ex;
                // Exceptions get the connection-failed text, while a 500 gets the internal-error
                // text. The two messages therefore separate a 500 reply from a thrown exception,
                // which covers both a failed connection and an unparsable body.
                resultDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return resultDto;
        }

        /// 房源字典
        public async Task<HousePropertyDto> GetHouseProperty()
        {
            // Calls the same realtyDisct route as GetEditHousMasgDict_ChangeItemDatas but parses
            // the reply into HousePropertyDto. Unlike that method, its catch block records
            // nothing.
            var houseProperty = new HousePropertyDto();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/realtyDisct";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    houseProperty = JsonConvert.DeserializeObject<HousePropertyDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    houseProperty.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
            }
            return houseProperty;
        }

        /// 判断该栋楼是否已在系统中(楼栋加载出来以后，需要验证)
        public async Task<ReturnResult> CheckHouseSource(CheckHouse house)
        {
            // There is no 500 branch and the catch is empty. Every non-200 outcome and every
            // exception therefore returns a new ReturnResult with no ErrorMessage.
            var output = new ReturnResult();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/RealtyIsExists";
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(house);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<ReturnResult>(results);
                }
            }
            catch (Exception ex)
            {
            }
            return output;
        }

        /// 二手房筛选
        public async Task<SecondFilter> GetSecondFilter()
        {
            // Fetches the second-hand filter options. GetRentalFilter runs the same code against
            // rentalFilters and also returns SecondFilter, so both option sets are read into one
            // shape.
            var filterDto = new SecondFilter();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/secondFilters";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    filterDto = JsonConvert.DeserializeObject<SecondFilter>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    filterDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                filterDto.Error = ex;
                filterDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return filterDto;
        }

        /// 租房筛选
        public async Task<SecondFilter> GetRentalFilter()
        {
            var filterDto = new SecondFilter();
            var results = "";
            try
            {
                // Differs from GetSecondFilter only in the route.
                var url = $"{AppConstant.WebApi}/2hand/rentalFilters";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    filterDto = JsonConvert.DeserializeObject<SecondFilter>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    filterDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                filterDto.Error = ex;
                filterDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return filterDto;
        }

        /// 获取二手房(无筛选条件, 直接查询)
        public async Task<SeondHandHouseDto> GetHouse(int pageIndex, HouseListFilter filter)
        {

            var seondHandHouseDto = new SeondHandHouseDto();
            var results = "";
            try
            {
                // The page number goes in the query string, while the HouseListFilter is
                // serialized as the POST body, so one request carries both.
                var url = $"{AppConstant.WebApi}/2hand/all?PageIndex={pageIndex}";
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(filter);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    seondHandHouseDto = JsonConvert.DeserializeObject<SeondHandHouseDto>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    seondHandHouseDto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                // The connection-failed text is used for any exception, including a
                // deserialization failure after a 200.
                seondHandHouseDto.Error = ex;
                seondHandHouseDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }


            return seondHandHouseDto;
        }

        /// 获取热门房源(filter 带 HotRealty=true): the same list path as GetHouse
        public Task<SeondHandHouseDto> GetHotHouse(int pageIndex, HouseListFilter filter) => GetHouse(pageIndex, filter);

        /// 二手房房源详情
        public async Task<SecondHandHouseDetailDto> GetHouseDetail(HouseParm parm)
        {
            // Only a 200 and exceptions are handled; a 500 or any other status returns an empty
            // detail with no ErrorMessage.
            var detailDto = new SecondHandHouseDetailDto();
            var results = "";
            try
            {
                // parm.RealtyID is read inside the try, so a null parm throws here and ends up as
                // the connection-failed text rather than escaping.
                var url = $"{AppConstant.WebApi}/2hand/detail?RealtyID={parm.RealtyID}&TradeType={parm.TradeType}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    detailDto = JsonConvert.DeserializeObject<SecondHandHouseDetailDto>(results);
                }
            }
            catch (Exception ex)
            {
                detailDto.Error = ex;
                detailDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return detailDto;
        }
        /// 二手房房源详情(20170901更新新api)
        public async Task<SecondHandHouseDetailDto> GetHouseDetailById(string realtyid)
        {
            var detailDto = new SecondHandHouseDetailDto();
            var results = "";
            try
            {
                // Takes the id as a string and sends only RealtyID, without the TradeType that
                // GetHouseDetail adds. The result type and error handling match GetHouseDetail.
                var url = $"{AppConstant.WebApi}/2hand/detailNew?RealtyID={realtyid}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    detailDto = JsonConvert.DeserializeObject<SecondHandHouseDetailDto>(results);
                }
            }
            catch (Exception ex)
            {
                detailDto.Error = ex;
                detailDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return detailDto;
        }

        /// 房源的图片集合
        public async Task<List<ImageList>> GetHouseDetailImage(HouseParm parm)
        {
            // Starts as an empty list rather than null, so callers can iterate the result after a
            // failure; only a 200 replaces it. If the body is the JSON literal null, Newtonsoft
            // returns null, and that null is what comes back.
            List<ImageList> imageList = new List<ImageList>();
            var results = "";
            try
            {
                // A null parm throws when RealtyID is read, and the empty catch turns that into
                // the empty list.
                var url = $"{AppConstant.WebApi}/2hand/imageList?RealtyID={parm.RealtyID}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    imageList = JsonConvert.DeserializeObject<List<ImageList>>(results);
                }
            }
            catch (Exception ex)
            {
            }
          
            return imageList;
            
        }

        /// 判断当前时间是否需要填写客源
        public async Task<ReturnResult> CheckIsNeedFollowup()
        {
            var output = new ReturnResult();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/CheckIsNeedFollowup";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<ReturnResult>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    // This method and GwtHouseContanctNum use the connection-failed text even for
                    // a 500, whereas most other methods use the internal-error text there.
                    output.ErrorMessage = "服务器连接失败，请稍后重试。";
                }
            }
            catch (Exception ex)
            {
                output.Error = ex;
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return output;
        }

        /// 判断二手房门店电话查看次数
        public async Task<ReturnResult> GwtHouseContanctNum(int contactorID, int realtyType, string sourceNum, string sourceInfo)
        {
            var output = new ReturnResult();
            var results = "";
            try
            {
                // Four values go in the query string, and a null sourceNum or sourceInfo becomes
                // an empty value. For example, (5, 1, null, null) produces
                // ContactorID=5&RealtyType=1&SourceNum=&SourceInfo=.
                var url = $"{AppConstant.WebApi}/2hand/contactsPhoneNum1018?ContactorID={contactorID}&RealtyType={realtyType}&SourceNum={sourceNum}&SourceInfo={sourceInfo}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<ReturnResult>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器连接失败，请稍后重试。";
                }
            }
            catch (Exception ex)
            {
                output.Error = ex;
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return output;
        }

        /// 二手房筛选-查询
        public async Task<SearchResult> GetSearchSecondHouseResultFunc(SearchParameterModel postModel, int pageIndex)
        {
            var seondHandHouseDto = new SearchResult();
            var results = "";
            // The URL is built before the try block and uses a lowercase pageIndex key, unlike the
            // PageIndex in GetHouse. A non-200 status sets nothing, so the caller gets an empty
            // SearchResult with no ErrorMessage.
            var url = $"{AppConstant.WebApi}/2hand/Search?pageIndex={pageIndex}";
                
          
            try
            {
                var httpClient = WebApiHelper.NewClient;
            
                var json = JsonConvert.SerializeObject(postModel);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    seondHandHouseDto = JsonConvert.DeserializeObject<SearchResult>(results);
                }
            }
            catch (Exception ex)
            {
                seondHandHouseDto.Error = ex;
                seondHandHouseDto.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return seondHandHouseDto;
        }

        /// 得到业主门店列表
        public async Task<ReturnResult> GetHouseSourceContactLisDataFunc(int SourceID)
        {
            var output = new ReturnResult();
            var results = "";
            try
            {
                // Apart from 200 there are no status branches, and the catch is empty, so every
                // failure returns a new ReturnResult with no message.
                var url = $"{AppConstant.WebApi}/2hand/contacts?SourceID={SourceID}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<ReturnResult>(results);
                }
            }
            catch (Exception ex)
            {
            }

            return output;

        }

        /// 得到编辑界面需要用到的字典数据
        public async Task<RootHouseDict> GetEditHousMasgDict_ChangeItemDatas()
        {
            var HouseChangItemData_Dict = new RootHouseDict();
            var results = "";
            try
            {
                // Hits the same realtyDisct route as GetHouseProperty but parses into
                // RootHouseDict. Only exceptions set a message here; a non-200 status returns the
                // empty dictionary with none.
                var url = $"{AppConstant.WebApi}/2hand/realtyDisct";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    HouseChangItemData_Dict = JsonConvert.DeserializeObject<RootHouseDict>(results);

                }

            }
            catch (Exception ex)
            {
                HouseChangItemData_Dict.Error = ex;
                HouseChangItemData_Dict.ErrorMessage = "服务器连接失败，请稍后重试。";


            }
            return HouseChangItemData_Dict;
        }

        /// 保存编辑后租房房源的post
        public async Task<PostReturnMasgModel> PostWithSaveEditLeaseHouseFunc(RootPostEditHouseMasgModel postModel)
        {
            var editLeaseHousModel = new PostReturnMasgModel();
            var results = "";
            // Lease and second-hand edits both post to ModifyRealty with the same model type, so
            // the two save methods send identical requests for identical postModel values.
            var url = $"{AppConstant.WebApi}/2hand/ModifyRealty";

            try
            {
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(postModel);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    editLeaseHousModel = JsonConvert.DeserializeObject<PostReturnMasgModel>(results);
                }

            }
            catch (Exception ex)
            {
                editLeaseHousModel.Error = ex;
                editLeaseHousModel.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return editLeaseHousModel;
        }

        /// 保存编辑后二手房的房源的post
        public async Task<PostReturnMasgModel> PostWithSaveEditSecondHouseFunc(RootPostEditHouseMasgModel postModel)
        {
            // Same code as PostWithSaveEditLeaseHouseFunc. A non-200 returns a new
            // PostReturnMasgModel with no ErrorMessage, and an exception sets the
            // connection-failed text.
            var editLeaseHousModel = new PostReturnMasgModel();
            var results = "";
            var url = $"{AppConstant.WebApi}/2hand/ModifyRealty";

            try
            {
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(postModel);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    editLeaseHousModel = JsonConvert.DeserializeObject<PostReturnMasgModel>(results);
                }

            }
            catch (Exception ex)
            {
                editLeaseHousModel.Error = ex;
                editLeaseHousModel.ErrorMessage = "服务器连接失败，请稍后重试。";
            }

            return editLeaseHousModel;
        }

        /// 二手小店创建的接口
        public async Task<SecondMiniShopAdd> AddSecondMiniShop(MiniShopDataModel miniShopData)
        {
            // ReturnRecord and isAdd are preset so that every return path leaves them defined:
            // empty and false unless a 200 arrives.
            var second_mini_shop_data = new SecondMiniShopAdd();
            second_mini_shop_data.ReturnRecord = "";
            second_mini_shop_data.isAdd = false;

            // There is no try block here. A failed connection or a timed-out request therefore
            // throws out of this method to the caller instead of becoming an ErrorMessage.
            var p_httpClient = WebApiHelper.NewClient;
            // Unlike the realty calls, the mini-shop creators pass the client through
            // WebApiHelper.AddJsonAccept before posting.
            WebApiHelper.AddJsonAccept(p_httpClient);

            var url = $"{AppConstant.WebApi}/minishop/2hand/create";
            var json = JsonConvert.SerializeObject(miniShopData);
            HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await p_httpClient.PostAsync(url, contents);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                // Inside the 200 branch IsSuccessStatusCode is true, so isAdd becomes true.
                // ReturnRecord keeps the raw response text without parsing it.
                second_mini_shop_data.isAdd = response.IsSuccessStatusCode;
                second_mini_shop_data.ReturnRecord = await response.Content.ReadAsStringAsync();
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                       || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                // For 400 and 401 the server's own body text becomes ErrorMessage. Statuses other
                // than 200, 400, 401 and 500 fall through with isAdd false, ReturnRecord empty and
                // no message.
                second_mini_shop_data.ErrorMessage = await response.Content.ReadAsStringAsync();
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                second_mini_shop_data.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
            }
            return second_mini_shop_data;
        }

        /// 创建租赁小店
        public async Task<LeaseMiniShopAdd> AddLeaseMiniShop(MiniShopDataModel miniShopData)
        {
            // Mirrors AddSecondMiniShop step for step, differing only in route and result type,
            // and likewise lets exceptions reach the caller.
            var lease_mini_shop_data = new LeaseMiniShopAdd();
            lease_mini_shop_data.ReturnRecord = "";
            lease_mini_shop_data.isAdd = false;

            var p_httpClient = WebApiHelper.NewClient;
            WebApiHelper.AddJsonAccept(p_httpClient);

            var url = $"{AppConstant.WebApi}/minishop/rental/create";
            var json = JsonConvert.SerializeObject(miniShopData);
            HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

            var response = await p_httpClient.PostAsync(url, contents);

            if (response.StatusCode == System.Net.HttpStatusCode.OK)
            {
                lease_mini_shop_data.isAdd = response.IsSuccessStatusCode;
                lease_mini_shop_data.ReturnRecord = await response.Content.ReadAsStringAsync();
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                       || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                lease_mini_shop_data.ErrorMessage = await response.Content.ReadAsStringAsync();
            }
            else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
            {
                lease_mini_shop_data.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
            }
            return lease_mini_shop_data;
        }


        /// 获取图片类型字典
        public async Task<UploadImageModel> GetImageDictionary()
        {
            // A 200 replaces this object with the parsed dictionary, and a 500 sets the
            // internal-error text. Exceptions leave it empty with no message.
            var output = new UploadImageModel();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/RealtyImageTypeDisct";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<UploadImageModel>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {

            }
            return output;
        }

        /// 添加房源图片
        public async Task<ReturnResult> AddHouseImage(List<CreateImageInput> postModel)
        {
            var output = new ReturnResult();
            var results = "";
            var url = $"{AppConstant.WebApi}/2hand/AddeHouseImage_20171121";

            try
            {
                var httpClient = WebApiHelper.NewClient;
                // The whole list is serialized as one JSON array, so every image in the call
                // travels in a single request; an empty list is sent as [].
                var json = JsonConvert.SerializeObject(postModel);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<ReturnResult>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                       || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // As in the mini-shop creators, 400 and 401 return the raw server body as
                    // ErrorMessage instead of a fixed text.
                    output.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.Error = ex;
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
                // Besides setting Error and ErrorMessage, the exception message is written to the
                // console; DeleteHouseImage is the only other method that logs this way.
                Console.WriteLine($"上传户型图常出现问题----{(ex.Message)}");
            }
            return output;
        }
        /// 删除图片
        public async Task<ReturnResult> DeleteHouseImage(List<DeleteImgInput> postModel)
        {
            var output = new ReturnResult();
            var results = "";
            // Status handling matches AddHouseImage: 200 parses the body, 400 or 401 copies it,
            // 500 sets the internal-error text, and an exception is stored and written to the
            // console.
            var url = $"{AppConstant.WebApi}/2hand/DeleteHouseImage";

            try
            {
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(postModel);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<ReturnResult>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.BadRequest
                       || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    output.ErrorMessage = await response.Content.ReadAsStringAsync();
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    output.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                output.Error = ex;
                output.ErrorMessage = "服务器连接失败，请稍后重试。";
                Console.WriteLine($"删除图片失败:----{(ex.Message)}");
            }
            return output;
        }
        /// 搜索房源
        public async Task<CommunityListCellDataModel> GetCommunityOutputListDataFunc(int realtyType, string filter)
        {
            var CommunityListDataModel = new CommunityListCellDataModel();
            var results = "";
            try
            {
                // Compared with GetSearchHouseResult, this sends no IsApproved or IsAddRealty
                // flags, and realtyType cannot be null. A non-200 returns an empty model with no
                // message.
                var url = $"{AppConstant.WebApi}/2hand/SearchCommunitys0921?RealtyType={realtyType}&filter={filter}";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    CommunityListDataModel = JsonConvert.DeserializeObject<CommunityListCellDataModel>(results);
                }
            }
            catch (Exception ex)
            {
                CommunityListDataModel.Error = ex;
                CommunityListDataModel.ErrorMessage = "服务器连接失败，请稍后重试。";
            }
            return CommunityListDataModel;
        }

		/// 客源推荐房源
		public async Task<SearchHouseApplyDto> SearchHouseApply(CustomSearchHouseRequest request)
		{
			var dto = new SearchHouseApplyDto();
			var results = "";
			try
			{
				// Posts to the same all route as GetHouse but puts no PageIndex in the query, and
				// parses the reply into SearchHouseApplyDto. CustomSearchHouse sends the same
				// request type to the same route and differs only in its result type.
				var url = $"{AppConstant.WebApi}/2hand/all";
				var httpClient = WebApiHelper.NewClient;
				var json = JsonConvert.SerializeObject(request);
				HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

				var response = await httpClient.PostAsync(url, contents);
				if (response.StatusCode == System.Net.HttpStatusCode.OK)
				{
					var result = await response.Content.ReadAsStringAsync();
					results = result;
					dto = JsonConvert.DeserializeObject<SearchHouseApplyDto>(results);
				}
				else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
				{
					dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
				}
			}
			catch (Exception ex)
			{
				// Exceptions here use the internal-error text, the same as a 500. The message
				// alone therefore does not tell the two cases apart; only Error being set does.
				dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
				dto.Error = ex;
			}
			return dto;
		}

        /// 自定义筛选二手房
        public async Task<CustomSearchHouseResult> CustomSearchHouse(CustomSearchHouseRequest request)
        {
            var dto = new CustomSearchHouseResult();
            var results = "";
            try
            {
                // Identical request to SearchHouseApply; only the deserialization target,
                // CustomSearchHouseResult, differs.
                var url = $"{AppConstant.WebApi}/2hand/all";
                var httpClient = WebApiHelper.NewClient;
                var json = JsonConvert.SerializeObject(request);
                HttpContent contents = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await httpClient.PostAsync(url, contents);
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    dto = JsonConvert.DeserializeObject<CustomSearchHouseResult>(results);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                }
            }
            catch (Exception ex)
            {
                dto.ErrorMessage = "服务器内部错误，请稍后重试或联系我们报告这个错误。";
                dto.Error = ex;
            }
            return dto;
        }

        //获取遭遇方式
        public async Task<List<EncounterType>> GetEncounterType() {
            var output = new List<EncounterType>();
            var results = "";
            try
            {
                var url = $"{AppConstant.WebApi}/2hand/getEncounterType";
                var httpClient = WebApiHelper.NewClient;
                var response = await httpClient.GetAsync(url);
                // EnsureSuccessStatusCode throws HttpRequestException for any non-2xx status, and
                // the empty catch absorbs it, so such errors return an empty list. The OK check
                // below then only excludes other 2xx codes, such as 204, which also return the
                // empty list.
                response.EnsureSuccessStatusCode();
                if (response.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var result = await response.Content.ReadAsStringAsync();
                    results = result;
                    output = JsonConvert.DeserializeObject<List<EncounterType>>(results);
                }

            }
            catch (Exception ex)
            {

            }
            // On failure callers receive the empty list rather than an exception; the list is
            // replaced only when a 200 body parses.
            return output;
        }
        
	}
}
