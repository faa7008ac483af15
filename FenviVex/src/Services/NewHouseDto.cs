/*
 * Models new-house list data in three forms. RootnewHouse wraps a total count and an observable
 * collection of ItemsItem entries. NewHouseDto keeps flat strings with settable tag colors.
 * NewHouseData is a display item whose computed properties derive colors and visibility from its
 * strings. Its getters recompute on every read and raise no change notifications, so a bound view
 * shows new values only when it reads them again. Its Command properties are left for callers to
 * assign.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.Services
{
    public class ItemsItem
    {
        public string name { get; set; }
        public string businessCircle { get; set; }
        public string propertyType { get; set; }
        public string imageUrl { get; set; }
        public List<int> areas { get; set; }
        public List<RoomTypesItem> roomTypes { get; set; }
        public string price { get; set; }
        public List<string> tags { get; set; }
        public string status { get; set; }
        public int id { get; set; }
    }

    public class RootnewHouse:Models.BaseDto
    {
        public int totalCount { get; set; }
        /// <summary>
        /// An ObservableCollection lets a bound list see items that are added or removed later.
        /// </summary>
        public ObservableCollection<ItemsItem> items { get; set; }
    }

    public class NewHouseDto
    {
        public string HouseStatus { get; set; }
        public string HouseName { get; set; }
        public string HouseType { get; set; }
        public string HouseDetail { get; set; }
        public string HousePrice { get; set; }
        public string Tag1 { get; set; }
        public string Tag2 { get; set; }
        /// <summary>
        /// Here the tag colors are settable, whereas NewHouseData returns fixed ones.
        /// </summary>
        public Color Tag1_Color { get; set; }
        public Color Tag2_Color { get; set; }
    }

    public class NewHouseData
    {
        /// <summary>
        /// Sets only HouseId; every other property keeps its default until it is assigned.
        /// </summary>
        public NewHouseData(int houseId)
        {
            this.HouseId = houseId;
        }

        public NewHouseData()
        {
        }

        public ImageSource HouseImage { get; set; }
        public int HouseId { get; set; }
        public string HouseStatus { get; set; }
        /// <summary>
        /// Maps HouseStatus to a hex color. "现房" and "尾盘" share #ffa509, and any other value, null
        /// included, takes the default branch, #09ffe5.
        /// </summary>
        public Color HouseStatusColor
        {
            get
            {
                Color result = Color.FromHex("#eeeeee");
                switch (HouseStatus)
                {
                    case "现房":
                        result = Color.FromHex("#ffa509");
                        break;
                    case "期房":
                        result = Color.FromHex("#ff1a09");
                        break;
                    case "预售":
                        result = Color.FromHex("#9ba6f8");
                        break;
                    case "尾盘":
                        result = Color.FromHex("#ffa509");
                        break;
                    default:
                        result = Color.FromHex("#09ffe5");
                        break;
                }

                return result;
            }
        }
        public string HouseName { get; set; }
        public string HouseType { get; set; }
        /// <summary>
        /// Same pattern for HouseType: "住宅", "别墅" and "商铺" each get their own color, and anything
        /// else, null included, falls to #58c1fc.
        /// </summary>
        public Color HouseTypeColor
        {
            get

            {
                Color result = Color.FromHex("#eeeeee");
                switch (HouseType)
                {
                    case "住宅":
                        result = Color.FromHex("#16d998");
                        break;
                    case "别墅":
                        result = Color.FromHex("#9f7be7");
                        break;
                    case "商铺":
                        result = Color.FromHex("#199ed8");
                        break;
                    default:
                        result = Color.FromHex("#58c1fc");
                        break;
                }
                return result;
            }
        }
        public string BusinessCircleName { get; set; }
        public string HouseDetail { get; set; }
        public string HousePrice { get; set; }
        public string Tag1 { get; set; }
        public string Tag2 { get; set; }
        /// <summary>
        /// True when Tag1 has at least one character. Null and "" both hide it, while
        /// whitespace-only text still counts as visible.
        /// </summary>
        public bool Tag1Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag1))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Same rule applied to Tag2.
        /// </summary>
        public bool Tag2Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag2))
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Both tag colors are constant, whatever the tag text.
        /// </summary>
        public Color Tag1_Color { get{
                return Color.FromHex("#ffa509");
             } }
        public Color Tag2_Color { get
            {
                return Color.FromHex("#7ed255");
            }
        }
        /// <summary>
        /// Null until a caller assigns a Command; nothing in this class invokes them.
        /// </summary>
        public Command ReportCommand { get; set; }
        public Command HouseDetailCommand { get; set; }

        public bool IsFromReport { get; set; }
    }
}
