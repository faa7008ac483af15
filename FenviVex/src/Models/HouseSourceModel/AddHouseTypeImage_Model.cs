/*
 * Two flat data shapes for up to six images: six bare URL strings, and six pairs of a URL with a
 * nullable integer key, where ImageKeyIDn goes with ImageUrln. The slots are numbered properties
 * rather than a list, so the six-slot limit is set by the types themselves.
 */
namespace FenviVex.Models.HouseSourceModel
{
    public class AddHouseTypeImage_Model
    {
        public string imageUrl { get; set; }
        public string imageUrl2 { get; set; }
        public string imageUrl3 { get; set; }
        public string imageUrl4 { get; set; }
        public string imageUrl5 { get; set; }
        public string imageUrl6 { get; set; }
    }

    public class CreateRoomTypeImageInput
    {
        public string ImageUrl { get; set; }
        public int? ImageKeyID { get; set; }
        //第二张图片
        public string ImageUrl2 { get; set; }
        public int? ImageKeyID2 { get; set; }

        public string ImageUrl3 { get; set; }
        public int? ImageKeyID3 { get; set; }

        public string ImageUrl4 { get; set; }
        public int? ImageKeyID4 { get; set; }

        public string ImageUrl5 { get; set; }
        public int? ImageKeyID5 { get; set; }

        public string ImageUrl6 { get; set; }
        public int? ImageKeyID6 { get; set; }
    }
}
