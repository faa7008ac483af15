/*
 * Plain data holder for one followed entry: text fields for display, numeric and string
 * identifiers, and two Xamarin.Forms commands that stay null until other code assigns them.
 */
using System;
    namespace FenviVex.Models.HomePageMe
    {
        public class MeFollowModel
        {
            public MeFollowModel() { }
            public string time { get; set; }
            public string housename { get; set; }
            public string housestate { get; set; }
            public string housecontent { get; set; }
            public int id { get; set; }
            public string houseId { get; set; }
            public string customId { get; set; }
            public int tradeType { get; set; }
            public int RealtyType { get; set; }
            /// <summary>
            /// Unlike the other numeric fields, this one can hold no value.
            /// </summary>
            public Nullable<int> UseType { get; set; }
            public Xamarin.Forms.Command ToHouseDetail{ get; set; }
            public Xamarin.Forms.Command ToCustomDetail { get; set; }
        }
    }
