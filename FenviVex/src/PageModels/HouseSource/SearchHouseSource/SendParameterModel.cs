namespace FenviVex.PageModels.HouseSource.SearchHouseSource
{
    /// <summary>
    /// Carries search parameters as public settable properties; the class itself never validates or
    /// relates their values.
    /// </summary>
    public class SendParameterModel
    {
        public int isMyHource { get; set; }
        public string filterStr { get; set; }
        public int TradeTypeNumber { get; set; }
        public int ReleatyType { get; set; }
        /// <summary>
        /// Nullable like CommunityID, so both can stay unset, while the plain int properties
        /// default to zero.
        /// </summary>
        public int? UseType { get; set; }
        public string typeStr { get; set; }
        public int typeNum { get; set; }
        public int? CommunityID { get; set; }
    }
}
