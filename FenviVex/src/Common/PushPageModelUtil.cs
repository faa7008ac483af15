/*
 * Navigation helpers that push detail and history page models through the caller's FreshMvvm
 * CoreMethods, each passing one data object as the pushed page model's init data. They are reached
 * through a lazily created shared instance.
 */
using FreshMvvm;
using FenviVex.Models.ClientSource;
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.PageModels.ClientSource;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using FenviVex.Services.AbroadHouseSource;

namespace FenviVex.Common
{
   public class PushPageModelUtil
    {
        private PushPageModelUtil()
        {
        }


        private static PushPageModelUtil instance;

        private static readonly object locker = new object();

        public static PushPageModelUtil GetInstance()
        {
            // The same double-checked locking is used here: the outer check skips the lock after
            // creation, and the inner check stops a second instance from being built.
            if (instance == null)
            {
                lock (locker)
                {
                    if (instance == null)
                    {
                        instance = new PushPageModelUtil();
                    }
                }
            }
            return instance;
        }


        /// <summary>
        /// 跳转到海外房源详情页
        /// </summary>
        /// <param name="pagemodel"></param>
        /// <param name="data"></param>
        /// <param name="isFromReport">是否来自战报</param>
        public void AbroadHouseDetailPageModel(FreshBasePageModel pagemodel, AbroadHouseData data, bool isFromReport = false)
        {
            // The caller's object is changed in place before the push, so the flag stays set on
            // that object afterward. It is reset only when false is passed.
            data.IsFromReport = isFromReport;
            pagemodel.CoreMethods.PushPageModel<AbroadHouseDetailPageModel>(data);
        }

        /// <summary>
        /// 跳转到新房详情页
        /// </summary>
        /// <param name="pagemodel"></param>
        /// <param name="data"></param>
        public void NewHouseDetailPageModel(FreshBasePageModel pagemodel, NewHouseData data, bool isFromReport = false)
        {
            data.IsFromReport = isFromReport;
            pagemodel.CoreMethods.PushPageModel<NewHouseDetailPageModel>(data);
        }

        /// <summary>
        /// 跳转到看房记录
        /// </summary>
        /// <param name="pagemodel"></param>
        /// <param name="customID"></param>
        /// <param name="tradeType"></param>
        public void TapLookHistoryPageModel(FreshBasePageModel pagemodel,int? customID,int tradeType )
        {
            // The history page receives a new BuyDetailInfo holding only the customer ID, which
            // may be null, and the trade type. Its other members are left at their defaults.
            var data = new BuyDetailInfo
            {
                CustomerID=customID,
                TradeType=tradeType,
            };
            pagemodel.CoreMethods.PushPageModel<TapLookHistoryPageModel>(data);
        }

    }
}
