/*
 * Three flat data shapes for images: fifteen bare URL strings, fifteen pairs of a URL with a
 * nullable integer key, and a single URL-and-key pair. The numbered properties fix the limit at
 * fifteen, so callers fill and read each slot by name, pairing ImageKeyIDn with ImageUrln. A slot
 * left null carries no image.
 */
namespace FenviVex.Models.HouseSourceModel
{
    public class AddIndoorImage_Model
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
        public string imageUrl11 { get; set; }
        public string imageUrl12 { get; set; }
        public string imageUrl13 { get; set; }
        public string imageUrl14 { get; set; }
        public string imageUrl15 { get; set; }
    }

    public class CreateInDoorImageInput
    {
        public string ImageUrl { get; set; }
        /// <summary>
        /// Nullable, so a URL can be sent without a key.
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

        public string ImageUrl11 { get; set; }
        public int? ImageKeyID11 { get; set; }

        public string ImageUrl12 { get; set; }
        public int? ImageKeyID12 { get; set; }

        public string ImageUrl13 { get; set; }
        public int? ImageKeyID13 { get; set; }

        public string ImageUrl14 { get; set; }
        public int? ImageKeyID14 { get; set; }

        public string ImageUrl15 { get; set; }
        public int? ImageKeyID15 { get; set; }
    }

    /// <summary>
    /// One URL with an optional key, the same shape as a single numbered slot of
    /// CreateInDoorImageInput; nothing in these types converts between the two.
    /// </summary>
    public class CreateInDoorImageDto
    {
        public string ImageUrl { get; set; }
        public int? ImageKeyID { get; set; }
    }
}
