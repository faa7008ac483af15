/*
 * Holds filter criteria as plain settable properties: single integer ids, custom low and high
 * bounds, and integer lists for multi-value choices. Nothing here checks that a low value stays at
 * or below its high value.
 */
using System.Collections.Generic;

namespace FenviVex.Services
{
    public class Filter
    {
        public int propertyTypeId { get; set; }
        public int businessCircleId { get; set; }
        public int priceRangeId { get; set; }
        public int customPriceLow { get; set; }
        public int customPriceHigh { get; set; }
        public int daysToOpenLow { get; set; }
        public int daysToOpenHight { get; set; }
        /// <summary>
        /// Each list starts null unless a caller assigns it.
        /// </summary>
        public List<int> tags { get; set; }
        public List<int> roomTypes { get; set; }
        public List<int> saleStatus { get; set; }
        public List<int> areaRanges { get; set; }
        public List<int> yearLimits { get; set; }
        public List<int> floorTypes { get; set; }
        public List<int> decorationTypes { get; set; }
    }
}
