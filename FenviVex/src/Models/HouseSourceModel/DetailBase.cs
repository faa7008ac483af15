/*
 * Groups one detail payload: banners in a ConcurrentBag, which does not enumerate in insertion
 * order, plus permission, field, second-hand and lease details.
 */
using System.Collections.Concurrent;

namespace FenviVex.Models.HouseSourceModel
{
    public class DetailBase
    {
        public ConcurrentBag<Banner> ImageList { get; set; }
        public Permission permission { get; set; }
        public Field @field { get; set; }
        public SecondHandHouseDetail HouseDetail_Second { get; set; }
        public LeaseHouseDatailModel HouseDetail_Lease { get; set; }
    }
}
