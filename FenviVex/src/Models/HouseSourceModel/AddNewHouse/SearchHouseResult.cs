/*
 * View-side copy of a ReturnDataItem location result with the same fields, plus a Xamarin.Forms
 * Command for selecting the entry.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel.AddNewHouse
{
    public class SearchHouseResult
    {
        public int communityID { get; set; }
        public int areaID { get; set; }
        public int districtID { get; set; }
        public string districtName { get; set; }
        public string areaName { get; set; }
        public string communityName { get; set; }
        public string address { get; set; }
        public string isLockDictionary { get; set; }
        public string namePinyin { get; set; }

        /// <summary>
        /// Null until assigned, since no command is created here.
        /// </summary>
        public Command SelectedCommand { get; set; }
    }
}
