/*
 * Reuses the search-history report page model for overseas listings by switching it to its abroad
 * mode each time the page appears.
 */
using System;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.PageModels;

namespace FenviVex.PageModels.AbroadHouseSource
{
	public class AbroadSearchReportPageModel : FenviVex.PageModels.NewHouse.SearchHistoryReportPageModel
    {
        public AbroadSearchReportPageModel() : base()
        {

        }
        /// <summary>
        /// When page is appearing
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // This is set before the base call so the base appearing logic already sees the abroad
            // flag.
            IsAbroad = true;
            base.ViewIsAppearing(sender, e);
        }
       
    }
}
