/*
 * Holds the data for a follow-up request: integer identifiers, two optional integer types and two
 * boolean flags.
 */
namespace FenviVex.Models
{
    public class FollowUpDto
    {
        public FollowUpDto()
        {
        }
        public int auditSourceID { get; set; }
        /// <summary>
        /// Nullable, so an unset value stays null instead of zero.
        /// </summary>
        public int? tradeType { get; set; }
        public int? businessType { get; set; }
        public int RealtyID { get; set; }
        public int i { get; set; }
        public bool readCustomerEncounter { get; set; }
        public bool IsForce { get; set; }
    }
}
