/*
 * Extends BaseDto with integer ids for a realty, its building and its room, a realty type code,
 * and the building and room names.
 */
namespace FenviVex.Models.HouseSourceModel
{
   public class CheckRealtyIsExistsedModel:BaseDto
    {
        public int realtyID { get; set; }

        public int realtyType { get; set; }

        public int buildingID { get; set; }

        public int roomID { get; set; }

        public string buildingName { get; set; }

        public string roomName { get; set; }
    }
}
