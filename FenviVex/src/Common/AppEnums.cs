namespace FenviVex.Common
{
    /// <summary>
    /// 房源物业类型 (server realtyType): 1201 住宅, 1202 商铺, 1203 写字楼
    /// </summary>
    public enum RealtyType
    {
        Residence = 1201,
        Store = 1202,
        Office = 1203
    }

    /// <summary>
    /// 住宅用途 (server useType, only with realtyType 1201): 0 住宅, 1 别墅
    /// </summary>
    public enum UseType
    {
        Residence = 0,
        BieShu = 1,
        住宅 = 0,
        别墅 = 1
    }

    /// <summary>
    /// 租赁房源物业类型 (server realtyType, same codes as RealtyType)
    /// </summary>
    public enum RentalRealtyType
    {
        住宅 = 1201,
        店铺 = 1202,
        写字楼 = 1203
    }

    /// <summary>
    /// 房源交易类型 (server tradeType of houses): 0 租赁, 1 转让(出售)
    /// </summary>
    public enum TradeType
    {
        租赁 = 0,
        转让 = 1
    }

    /// <summary>
    /// 房源交易类型, English names (server tradeType): 0 rent, 1 sale; second-hand houses are sold (1)
    /// </summary>
    public enum TradeTypeEnum
    {
        Rent = 0,
        Sale = 1,
        SecondHand = 1
    }

    /// <summary>
    /// 新增房源的交易类型 (server tradeType of AddHouse): 0 租赁, 1 出售
    /// </summary>
    public enum BusinessType
    {
        LeaseHouse = 0,
        SecondHandHouse = 1
    }

    /// <summary>
    /// 新增房源选的物业类型 (server realtyType): 1201 住宅, 1202 商铺, 1203 写字楼
    /// </summary>
    public enum PropertyType
    {
        House = 1201,
        Shop = 1202,
        SmallOffice = 1203
    }

    /// <summary>
    /// 微店房源类型 (H5 houseType, same as the /minishop/list type): 1 新房, 2 二手房, 3 租房
    /// </summary>
    public enum HouseTypeEnum
    {
        NewHouse = 1,
        SecondHand = 2,
        RentSell = 3
    }

    /// <summary>
    /// 微店房源物业类型 (server realtyType): 1201 住宅/别墅, 1202 商铺, 1203 写字楼
    /// </summary>
    public enum RealityTypeEnum
    {
        Apartment = 1201,
        Shop = 1202,
        Office = 1203
    }

    /// <summary>
    /// 资讯栏目 (tab index 0-3, the column in FilterControl; category codes c01-c04)
    /// </summary>
    public enum NewsIndex
    {
        c01 = 0,
        c02 = 1,
        c03 = 2,
        c04 = 3
    }

    /// <summary>
    /// 房源列表项的 ReturnState (server): 0 审核通过, 1 内部待审, 3 外网待审, 6 不通过有跟进 (查看业主后未写跟进)
    /// </summary>
    public enum RealtyReturnStatus
    {
        审核通过 = 0,
        内部待审 = 1,
        外网待审 = 3,
        不通过有跟进 = 6
    }

    /// <summary>
    /// 房源列表项的 ReturnState (server): 6 需先写跟进
    /// </summary>
    public enum CheckFollowDataState
    {
        NeedWriteFollowUpState = 6
    }

    /// <summary>
    /// 房源列表项的 ReturnState (server): 0 正常
    /// </summary>
    public enum RentSaleReturnState
    {
        Normal = 0
    }

    /// <summary>
    /// 房源证件类型 (app-side only, the upload page to open): 0 身份证, 1 房产证, 2 三书
    /// </summary>
    public enum CertificateType
    {
        IDCard = 0,
        Deed = 1,
        ThreeBook = 2
    }

    /// <summary>
    /// 客源交易类型 (server customer tradeType): 0 求租, 1 求购
    /// </summary>
    public enum EnumActionType
    {
        Rental = 0,
        Buy = 1
    }

    /// <summary>
    /// 版本检查的平台 (server platform of /appversions/checkVersion): 1 iOS, 2 Android
    /// </summary>
    public enum EnumActionApplicationType
    {
        IOS = 1,
        Android = 2
    }
}
