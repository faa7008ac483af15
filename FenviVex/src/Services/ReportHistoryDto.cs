/*
 * Represents report history in two forms. RootHistory wraps a total count and an observable
 * collection of ReportHistoryDto entries with mixed-case names. ReportHistory is a display item
 * with its own property names, a computed visibility and color, and assignable commands.
 * RootHistoryStatu lists name/id pairs. No code here maps one form to the other.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;


namespace FenviVex.Services
{
    public class ReportHistoryDto
    {
        public string ClientName { get; set; }
        public string clientPhone { get; set; }
        /// <summary>
        /// Integer status held separately from the StatusName string.
        /// </summary>
        public int statusValue { get; set; }
        public string StatusName { get; set; }
        public int projectId { get; set; }
        public string ProjectName { get; set; }
        public string ProjectType { get; set; }
        public string SiteManager { get; set; }
        public string siteManagerPhone { get; set; }
        public string SubmissionTime { get; set; }
        public string protectPeriod { get; set; }
        public int id { get; set; }
    }

    public class RootHistory:Models.BaseDto
    {
        public int totalCount { get; set; }
        public ObservableCollection<ReportHistoryDto> items { get; set; }
    }

    public class ReportHistory
    {
        public int StatusValue { get; set; }
        public string PublishDate { get; set; }
        public string ClientName { get; set; }
        public string ClientPhone { get; set; }
        public string SiteManagerPhone { get; set; }
        public string ReportStatu { get; set; }
        public string ProjectName { get; set; }
        public string DateOfProtection { get; set; }
        public string CaseManager { get; set; }
        public string ReportResult { get; set; }
        public string HouseType { get; set; }
        public bool IsAbroadHouse { get; set; }

        /// <summary>
        /// The negation of IsAbroadHouse: true unless IsAbroadHouse is set.
        /// </summary>
        public bool HouseTypeVisible
        {
            get
            {
                if (IsAbroadHouse)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Maps HouseType to a hex color: "住宅" gives #ffa74f, "别墅" #ff369b, "商铺" #199ed8, and any
        /// other value, null included, gives #65cc65. Except for "商铺", these differ from
        /// NewHouseData's colors for the same keys.
        /// </summary>
        public Color HouseTypeColor
        {
            get
            {
                Color result = Color.FromHex("#eeeeee");
                switch (HouseType)
                {
                    case "住宅":
                        result = Color.FromHex("#ffa74f");
                        break;
                    case "别墅":
                        result = Color.FromHex("#ff369b");
                        break;
                    case "商铺":
                        result = Color.FromHex("#199ed8");
                        break;
                    default:
                        result = Color.FromHex("#65cc65");
                        break;
                }
                return result;
            }
        }
        /// <summary>
        /// These commands are null until a caller assigns them; the class never invokes them.
        /// </summary>
        public Command ReportDetailCommand { get; set; }
        public Command ClientPhoneCommand { get; set; }
        public Command SiteManagerPhoneCommand { get; set; }
        public Command CheckHouseSouseTapGerCommand { get; set; }
        public int ProjectId { get; set; }
        public int ID { get; set; }
    }

    public class RootHistoryStatu : Models.BaseDto
    {
        /// <summary>
        /// items stays null unless set, so callers should check before iterating.
        /// </summary>
        public List<RootHistoryStatuItem> items { get; set; }
    }

    public class RootHistoryStatuItem
    {
        public string name { get; set; }
        public int id { get; set; }
    }
}
