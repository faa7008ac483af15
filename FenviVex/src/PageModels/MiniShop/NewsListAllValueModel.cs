/*
 * Holds the display values for one listing row: strings for address, type, description, area,
 * prices and labels, an image, and two commands that the code building the row must set. Three
 * read-only flags report whether each optional label has text, and two read-only colours return
 * fixed hex values. A reader of the row can take everything from properties without further logic.
 * HotLable is the one member this class has beyond the rent and second-hand row models.
 */
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    public class NewsListAllValueModel
    {
        public string Id { get; set; }
        public ImageSource RoomImage { get; set; }
        public string AddressLable { get; set; }
        public string HouseType { get; set; }
        /// <summary>
        /// Kept as a string, unlike the two Color properties below, so no conversion to a colour
        /// happens in this class.
        /// </summary>
        public string HouseTypeColor { get; set; }
        public string EnvironmentDescription { get; set; }
        public string AreaDescription { get; set; }
        public string UnitPrice { get; set; }
        public string DecorateLable { get; set; }
        public string LocationLable { get; set; }
        public string PurpleLable { get; set; }
        public string TotalPrice { get; set; }
        /// <summary>
        /// Has no matching visibility flag, unlike DecorateLable, LocationLable and PurpleLable.
        /// </summary>
        public string HotLable { get; set; }
        /// <summary>
        /// Both commands are only stored here; nothing in this class creates or executes them.
        /// </summary>
        public Command DeleteCommand { get; set; }
        public Command EditCommand { get; set; }
        /// <summary>
        /// Builds a new Color from a fixed hex string on each read and has no setter, so every row
        /// reports the same colour.
        /// </summary>
        public Color PurpleLableColor { get { return Color.FromHex("#ffa509"); } }
        public Color LocationLableColor { get { return Color.FromHex("#7ed255"); } }

        public bool isVisibleDecorateLable
        {
            get
            {
                // Null and "" both give false; any other text, even a single space " ", gives
                // true.
                if (!string.IsNullOrEmpty(DecorateLable))
                {
                    return true;
                }
                return false;
            }
        }
        public bool isVisibleLocationLable
        {
            get
            {
                if (!string.IsNullOrEmpty(LocationLable))
                {
                    return true;
                }
                return false;
            }
        }
        public bool isVisiblePurpleLable
        {
            get
            {
                if (!string.IsNullOrEmpty(PurpleLable))
                {
                    return true;
                }
                return false;
            }
        }
    }
}
