/*
 * Report page variant that supplies its own search prompt through GetSearchText and exposes its
 * binding context as AbroadSearchReportPageModel.
 */
using FenviVex.PageModels.AbroadHouseSource;
using FenviVex.Pages.NewHouse;

namespace FenviVex.Pages.AbroadHouseSource
{
    public class AbroadSearchReportPage : SearchHistoryReportPage
	{
		public AbroadSearchReportPageModel ViewModel => BindingContext as AbroadSearchReportPageModel;

		protected override string GetSearchText()
		{
			return "请输入项目名称或客户电话进行搜索";
		}
	}
}
