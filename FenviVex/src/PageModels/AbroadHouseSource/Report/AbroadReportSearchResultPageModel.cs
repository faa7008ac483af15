/*
 * Reuses the base search-history result page model for abroad listings, setting IsAbroad to true
 * before initialisation and before each history load.
 */
using FenviVex.Models.NewHouse;
using FenviVex.Services;
using Xamarin.Forms;
using FenviVex.PageModels.NewHouse;
namespace FenviVex.PageModels.AbroadHouseSource.Report
{
	class AbroadReportSearchResultPageModel:SearchHistoryReportResultPageModel
	{

		public AbroadReportSearchResultPageModel(INewHouseService newHouseReport):base(newHouseReport)
		{

		}
		public override void Init (object initData)
		{
			// Set before base.Init runs, so any loading the base does during Init already sees the
			// abroad flag.
			IsAbroad = true;
			base.Init (initData);
		}
		public override System.Threading.Tasks.Task LoadAllHistory(int pageIndex)
		{
			IsAbroad = true;
			return base.LoadAllHistory(pageIndex);
		}
	}
}
