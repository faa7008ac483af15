/*
 * Plain data holders for image requests: one describes an image to create for a realty, the other
 * names an image to delete.
 */
namespace FenviVex.Models.HouseSourceModel
{
    public class CreateImageInput
    {
        public int RealtyID { get; set; }
        public string ImageClass { get; set; }
        public string ImageName { get; set; }
        public string FileURIId { get; set; }

        public string ThumbnailUrl{ get; set; }
    }
    public class DeleteImgInput
    {
        public int fileURIId { get; set; }
    }
}
