/*
 * Backs a web view that loads the mini-shop H5 page and turns text messages from that page into
 * native actions such as page navigation, sharing and phone calls. The constructor sets WebSource
 * once. H5Data reads the command name before the first colon and sends the rest of the message to
 * one handler. Handlers that take JSON rebuild it from the first brace onward and deserialize it
 * into input models. When the user returns to this page, ReverseInit calls the Refresh delegate,
 * so Refresh must be assigned by then.
 */
using System;
using FenviVex.Common;
using Acr.UserDialogs;
using FenviVex.Services;
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.MimShopModel;
using Newtonsoft.Json;
using FenviVex.PageModels.HouseSource;
using FenviVex.PageModels.MortgageCalculation;
using FenviVex.PageModels.Me;


namespace FenviVex.PageModels.MiniShop
{
    public class MiniShopWebViewPageModel : BasePageModel
    {
        #region Fields
        /// <summary>
        /// Delegate that ReverseInit calls after a pushed page returns; it stays null until
        /// something assigns it.
        /// </summary>
        private Action _refresh;
        #endregion
        #region Properties
        public Action Refresh
        {
            get { return _refresh; }
            set
            {
                // Skips the change notification when the same delegate is assigned again.
                if (Equals(_refresh, value))
                    return;
                _refresh = value;
                RaisePropertyChanged();
            }
        }
        private string _webSource;
        public string WebSource
        {
            get { return _webSource; }
            set
            {
                if (string.Equals(_webSource, value))
                    return;
                _webSource = value;
                RaisePropertyChanged();
            }
        }
        #endregion
        #region Constructors
        public MiniShopWebViewPageModel()
        {
            // Setting the property rather than the field raises the change notification, so the
            // bound web view sees the URL.
            WebSource = GetMiniShopH5Url();
        }
        #endregion

        #region Methods
        public void H5Data(string data)
        {
            // For "call:12345" this gives ["call", "12345"]. The command part is lowercased before
            // matching, and unknown commands fall through and do nothing.
            string[] jsFunData = data.Split(':');
            switch (jsFunData[0].ToLower())
            {
                case "edithousedetail":
                    // For "edithousedetail:{"HouseID":5}", Split('{')[1] is "\"HouseID\":5}", and
                    // the brace is put back in front. Only text up to the next '{' is kept, so the
                    // payload must be a flat JSON object.
                    string editHouse = "{" + data.Split('{')[1];
                    EditHouseDetail(editHouse);
                    break;
                case "share":
                    string shareFun = "{" + data.Split('{')[1];
                    Share(shareFun);
                    break;
                case "goback":
                    GoBack();
                    break;
                case "gomessage":
                    GoMessage();
                    break;
                case "call":
                    // Passes only the text between the first and second colons as the number.
                    Call(jsFunData[1]);
                    break;
                case "gomortgage":
                    GoMortgage();
                    break;
                case "housedetail":
                    string houseDetail = "{" + data.Split('{')[1];
                    HouseDetil(houseDetail);
                    break;
            }

        }
        /// <summary>
        /// The share is sent only after the network check passes; deserialization and share
        /// failures are caught and ignored.
        /// </summary>
        public async void Share(string data)
        {
            try
            {
                if (!string.IsNullOrEmpty(data))
                {
                    ShareInput shareModel = JsonConvert.DeserializeObject<ShareInput>(data);
                    if (await CheckNetWork(true))
                    {
                        // Uses a fixed title string for the share, with null as the last argument.
                        ShareUrl(shareModel.Url, shareModel.Title, shareModel.Description, "我的微店", null);
                    }
                }
            }
            catch (Exception)
            {

            }

        }
        //编辑房源详情
        public void EditHouseDetail(string data)
        {
            try
            {
                // Only the three listed house types push a page; any other value, or a null
                // result, leaves navigation unchanged.
                EditHouseInput editHouse = JsonConvert.DeserializeObject<EditHouseInput>(data);
                if (editHouse != null)
                {
                    if (editHouse.HouseType == (int)HouseTypeEnum.RentSell)
                        CoreMethods.PushPageModel<MiniShopEditLeaseHousePageModel>(editHouse.HouseID, false, Animate);
                    if (editHouse.HouseType == (int)HouseTypeEnum.SecondHand)
                        CoreMethods.PushPageModel<MiniShopEditSecondHousePageModel>(editHouse.HouseID, false, Animate);
                    if (editHouse.HouseType == (int)HouseTypeEnum.NewHouse)
                        CoreMethods.PushPageModel<MiniShopEditNewHousePageModel>(editHouse.HouseID, false, Animate);
                }
            }
            catch
            {
            }
        }
        public void GoBack()
        {
            CoreMethods.PopPageModel(false, true);
        }
        public void GoMessage()
        {
            CoreMethods.PushPageModel<OffHoseResourcesPageModel>(Animate);
        }
        public void Call(string data)
        {
            // An empty number shows an alert and returns without dialing.
            if (string.IsNullOrEmpty(data))
            {
                CoreMethods.DisplayAlert("", "参数不正确", "确认");
                return;
            }
            CallingFunc("", data);
        }
        public void GoMortgage()
        {
            CoreMethods.PushPageModel<TheSwitchPageModel>(Animate);
        }
        public void HouseDetil(string data)
        {
            // This handler has no exception handler, so malformed JSON throws to the caller of
            // H5Data.
            MiniShopDetailInput model = JsonConvert.DeserializeObject<MiniShopDetailInput>(data);
            // These are the defaults: Apartment for the realty type, and trade type 0 when
            // HouseType is neither rent nor second-hand.
            int realtyType = (int)RealityTypeEnum.Apartment;
            int tradeType = 0;
            switch (model.HouseType)
            {
                case (int)HouseTypeEnum.RentSell:
                    tradeType = (int)TradeTypeEnum.Rent;
                    break;
                case (int)HouseTypeEnum.SecondHand:
                    tradeType = (int)TradeTypeEnum.Sale;
                    break;
            }
            // Two of the labels map to Apartment, and any unmatched label keeps that default.
            switch (model.RealtyType)
            {
                case "住宅": realtyType = (int)RealityTypeEnum.Apartment; break;
                case "别墅": realtyType = (int)RealityTypeEnum.Apartment; break;
                case "商铺": realtyType = (int)RealityTypeEnum.Shop; break;
                case "写字楼": realtyType = (int)RealityTypeEnum.Office; break;
            }
            var simpleDetail = new SecondHandHouse
            {
                RealtyID = model.HouseID,
                RealtyType = realtyType,
                tradeType = tradeType
            };
            // HasDetail is false, so the detail page receives only the ID, realty type and trade
            // type built above.
            var input = new HouseDetailInput
            {
                HasDetail = false,
                SimpleDetail = simpleDetail
            };
            if (model != null)
            {
                if (model.HouseType == (int)HouseTypeEnum.RentSell)
                    CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(input, false, Animate);
                if (model.HouseType == (int)HouseTypeEnum.SecondHand)
                    CoreMethods.PushPageModel<SecondHandDetailPageModel>(input, false, Animate);
                if (model.HouseType == (int)HouseTypeEnum.NewHouse)
                    PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, new NewHouseData(model.HouseID), true);
            }
        }
        #region 被返回到该页面时执行
        /// <summary>
        /// Runs when a pushed page pops back here, and calls Refresh whatever the returned data is.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            Refresh();
        }
        #endregion
        #endregion
    }
}
