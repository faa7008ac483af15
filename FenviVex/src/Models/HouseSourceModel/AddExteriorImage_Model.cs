/*
 * Two flat data shapes for up to ten images. AddExteriorImage_Model holds only ten URL strings,
 * while CreateExtensionImageInput pairs each of ten URLs with a nullable integer key. The slots
 * are numbered properties, not a collection, so the limit of ten is fixed by the types and any
 * code filling them must set each slot by name.
 */
namespace FenviVex.Models.HouseSourceModel
{
    public class AddExteriorImage_Model
    {
        public string imageUrl { get; set; }
        public string imageUrl2 { get; set; }
        public string imageUrl3 { get; set; }
        public string imageUrl4 { get; set; }
        public string imageUrl5 { get; set; }
        public string imageUrl6 { get; set; }
        public string imageUrl7 { get; set; }
        public string imageUrl8 { get; set; }
        public string imageUrl9 { get; set; }
        public string imageUrl10 { get; set; }
    }

    public class CreateExtensionImageInput
    {
        public string ImageUrl { get; set; }
        /// <summary>
        /// Nullable, so a slot can carry a URL with no key; each ImageKeyIDn goes with the
        /// ImageUrln of the same number.
        /// </summary>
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

        public string ImageUrl7 { get; set; }
        public int? ImageKeyID7 { get; set; }

        public string ImageUrl8 { get; set; }
        public int? ImageKeyID8 { get; set; }

        public string ImageUrl9 { get; set; }
        public int? ImageKeyID9 { get; set; }

        public string ImageUrl10 { get; set; }
        public int? ImageKeyID10 { get; set; }
    }
}
