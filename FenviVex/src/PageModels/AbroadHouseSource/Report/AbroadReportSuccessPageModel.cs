/*
 * Drives the page shown after an abroad house report is committed, reusing the base commit page
 * model but pointing its navigation at abroad pages. Both overridden navigation methods first push
 * or remove the target pages, then remove this success page from the stack without animation.
 */
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using Xamarin.Forms;
namespace FenviVex.PageModels.AbroadHouseSource.Report
{
	public class AbroadReportSuccessPageModel:CommitHoseReportPageModel
	{
		public AbroadReportSuccessPageModel(MainService service)
			:base(service)
		{

		}
		protected override void GoBackToHistoryRreportCommFunc ()
		{
			CoreMethods.PushPageModel<AbroadHistoryReportPageModel> (Animate);
			// Removed after the push so going back from history does not land on this success page
			// again.
			CoreMethods.RemoveFromNavigation<AbroadReportSuccessPageModel> (false);
		}
		protected override void GoBackToNewHouseListCommFunc ()
		{
			// FromType records where the report began; an unmatched value skips every case, and
			// only this page is removed.
			switch (model.FromType) {
			case AbroadHouseReportPageModel.HomeList:
				CoreMethods.PushPageModel<AbroadHouseSourcePageModel> (true);
				break;
			case AbroadHouseReportPageModel.HomeDetailList:
				CoreMethods.PushPageModel<AbroadHouseSourcePageModel> (true);
				CoreMethods.RemoveFromNavigation<AbroadHouseDetailPageModel> (false);
				break;
			// Coming from the abroad detail page, only that detail page is dropped and no list
			// page is pushed.
			case AbroadHouseReportPageModel.AbroadDetailList:
				CoreMethods.RemoveFromNavigation<AbroadHouseDetailPageModel> (false);
				break;
			}
			CoreMethods.RemoveFromNavigation<AbroadReportSuccessPageModel> (false);
		}
		public override System.Threading.Tasks.Task GetAdvertisementImageFunc()
		{
			return null;
		}
	}
}
