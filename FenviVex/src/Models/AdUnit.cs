/*
 * Two plain models that describe an ad unit by image, external and internal URLs and an id; AdUnit
 * adds an ErrorMessage slot that AdUnitDto lacks.
 */
namespace FenviVex.Models
{
    /// <summary>
    /// AdUnitDto
    /// </summary>
   public class AdUnitDto
    {
        public string ImageUrl { get; set; }
        public string ExternalUrl { get; set; }
        public string InternalUrl { get; set; }
        public string Id { get; set; }
    }

    public class AdUnit
    {
        public string ErrorMessage { get; set; }

        public string ImageUrl { get; set; }

        public string ExternalUrl { get; set; }

        public string InternalUrl { get; set; }

        public string Id { get; set; }
    }
}
