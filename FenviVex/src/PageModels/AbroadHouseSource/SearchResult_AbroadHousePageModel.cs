/*
 * Shows overseas housing search results. Init takes a SearchInput, copies its Filter into
 * SearchText and loads page 0. InitDataFunc fetches one page from IAbroadHouseService and turns
 * each item into an AbroadHouseData with display text and two commands. It appends each one to
 * SearchLisvData. The report command opens AbroadHouseReportPageModel with the tapped item, and
 * the detail command hands the item to PushPageModelUtil.
 */
using FenviVex.Common;
using FenviVex.Models.NewHouse;
using FenviVex.Services.AbroadHouseSource;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FenviVex.PageModels.AbroadHouseSource
{
	public class SearchResult_AbroadHousePageModel:BasePageModel
	{
		/// <summary>
		/// Shows the empty-result tip; set after each completed load when the list has no items.
		/// </summary>
		public bool TipVisible
		{
			get { return _tipVisible; }
			set 
			{ 
				if(_tipVisible == value)
					return;
				_tipVisible = value;
				RaisePropertyChanged ("TipVisible");     
			}
		}
		private bool _tipVisible;
		SearchInput _model;
		public ObservableCollection<AbroadHouseData> SearchLisvData
		{
			get { return _SearchLisvData; }
			set
			{
				if (Equals(_SearchLisvData, value)) return;
				_SearchLisvData = value;
				RaisePropertyChanged("SearchLisvData");
			}
		}
		private ObservableCollection<AbroadHouseData> _SearchLisvData;
		public string SearchText
		{
			get { return _searchText; }
			set
			{
				if (string.Equals(_searchText, value, StringComparison.InvariantCultureIgnoreCase))
					return;
				_searchText = value;
				RaisePropertyChanged("SearchText");
			}
		}
		private string _searchText;
		

		IAbroadHouseService _IAbroadHouseService;
		public SearchResult_AbroadHousePageModel (IAbroadHouseService abroadHouseService)
		{
			this.TipVisible = false;
			SearchLisvData = new ObservableCollection<AbroadHouseData> ();
			_IAbroadHouseService = abroadHouseService;

		}
		public override async void Init (object initData)
		{
			base.Init (initData);
			if (initData != null)
			{
				_model = initData as SearchInput;
				SearchText = _model.Filter;
				await InitDataFunc(0,SearchText);
			}
		}
		/// <summary>
		/// Appends rather than replaces, so loading later pages adds to the existing list. Any
		/// exception during the fetch or the mapping is swallowed, and items added before it stay
		/// in the list.
		/// </summary>
		public async Task InitDataFunc(int pageIndex, string searchText)
		{
			bool check = await CheckNetWork(true);
			if (check == false)
				return;
			ShowBusyIndicator("搜索中...");

			try
			{
			var model = await _IAbroadHouseService.GetSearchAboradHouseFunc(pageIndex, searchText);
				if (model != null && model.items != null)
				{
					foreach (var item in model.items)
					{
						//添加面积range
						string areaRange ="";
						// Area text: a single area gives 90㎡, and several give the minimum and
						// maximum, so 60, 90 and 120 give 60㎡ - 120㎡. With no areas it stays
						// empty, and the detail then starts with a comma.
						if(item.areas.Count!=0)
						{
							if (item.areas.Count == 1)
							{
								areaRange = string.Format("{0}㎡", item.areas[0]);
							}
							else
							{
								areaRange = string.Format("{0} - {1}㎡", item.areas.Min() + "㎡", item.areas.Max());
							}
						}

						var detail = string.Format("{0}, {1}", areaRange, item.nationName);
						// The name is stored as name-type, which the report page splits apart
						// again. The HousePrice set here is replaced by the check below.
						var abrModel = new AbroadHouseData()
						{
							HouseImage = string.IsNullOrEmpty(item.imageUrl) ? new Uri("http://i1.piimg.com/1949/e8d20ca875653681.jpg") : new Uri(item.imageUrl),
							HouseName = string.IsNullOrEmpty(item.name) ? "未知" : item.name + string.Format("-{0}", item.propertyType),
							HousePrice = string.IsNullOrEmpty(string.Format("{0}", item.minPrice)) ? "暂无价格" : string.Format("{0}", item.minPrice),
							HouseType = string.IsNullOrEmpty(item.propertyType) ? "未知" : item.propertyType,
							HouseDetail = string.IsNullOrEmpty(detail) ? "" : detail,
							HouseId=item.id
						};
						// A zero minimum price shows as 暂无价格 (no price yet); otherwise the number
						// is formatted as text.
						if (!string.IsNullOrEmpty(string.Format("{0}", item.minPrice)))
						{
							abrModel.HousePrice = item.minPrice == 0 ? "暂无价格" : string.Format("{0}", item.minPrice);
						}
						else
						{
							abrModel.HousePrice = "暂无价格";
						}
						abrModel.ReportCommand = new Command(GoReport);
						abrModel.HouseDetailCommand=new Command(GoHouseDetail);
						this.SearchLisvData.Add(abrModel);
					}
				}
			}
			catch (Exception)
			{
			
			}
			// Reached whether or not the fetch threw, but not when the network check returned
			// early.
			HideBusyIndicator();
			this.TipVisible = this.SearchLisvData.Count == 0 ? true : false;
		}

		private void GoReport(object obj)
		{
			var item = obj as AbroadHouseData;
			CoreMethods.PushPageModel<AbroadHouseReportPageModel>(item,false,Animate);
		}
		private void GoHouseDetail(object obj)
		{
			var item = obj as AbroadHouseData;
			PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this,item,false);
		}
	}
}
