/*
 * A flat reception record that links a customer and a realty by ID and carries text summaries,
 * content and type codes.
 */
using System;
using FreshMvvm;
using FenviVex.Common;

namespace FenviVex.Models.ClientSource
{
    public class CustomerEncounter
    {
        public DateTime? DateTime { get; set; }
        public string sourceNum { get; set; }
        public string customerSourceNum { get; set; }
        /// <summary>
        /// Non-nullable ints, so an absent ID or code reads as 0 rather than null.
        /// </summary>
        public int customerID { get; set; }
        public string encounterCode { get; set; }
        public int realtyID { get; set; }
        public string customerInfo { get; set; }
        public string realtyInfo { get; set; }
        public string content { get; set; }
        public int encounterType { get; set; }
        public int tradeType { get; set; }
        public int subBizType { get; set; }
    }
}
