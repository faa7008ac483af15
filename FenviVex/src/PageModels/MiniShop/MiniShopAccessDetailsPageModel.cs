/*
 * Loads mini-shop detail rows from IMiniShopMeService into a list bound to a page, with a popup
 * for choosing the sort order. GetInfoTime and GetInfoVisit follow one pattern: check the network,
 * clear DetalisValue, fetch sorted items, map each to a DetalisListValue and append it, then close
 * the popup and the busy indicator. The constructor starts a time-sorted load, and pull-to-refresh
 * repeats that load. Sorting opens the popup; Transparent, Whole and each completed load close it
 * through the shared TimeSort_VisitSort_IsVisible flag.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Services.MiniShop;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
	public class MiniShopAccessDetailsPageModel : BasePageModel
	{
		#region 返回按钮响应事件
		private Command returnCommand;
		public Command ReturnCommand
		{
			get { return returnCommand; }
			set
			{
				// Assigning the same instance returns early, so bindings are not notified
				// needlessly; every property setter in this class follows this pattern.
				if (Equals(returnCommand, value))
				{
					return;
				}
				returnCommand = value;
				RaisePropertyChanged("ReturnCommand");
			}
		}
		#endregion

		#region 排序按钮响应事件
		private Command sortingCommand;
		public Command SortingCommand
		{
			get { return sortingCommand; }
			set
			{
				if (Equals(sortingCommand, value))
				{
					return;
				}
				sortingCommand = value;
				RaisePropertyChanged("SortingCommand");
			}
		}
		#endregion

		#region 弹出排序界面
		/// <summary>
		/// True while the sort-choice popup is shown; Sorting sets it, and Transparent, Whole and
		/// each finished load clear it.
		/// </summary>
		private bool timeSort_VisitSort_IsVisible;
		public bool TimeSort_VisitSort_IsVisible
		{
			get { return timeSort_VisitSort_IsVisible; }
			set
			{
				if (timeSort_VisitSort_IsVisible == value)
				{
					return;
				}
				timeSort_VisitSort_IsVisible = value;
				RaisePropertyChanged("TimeSort_VisitSort_IsVisible");
			}
		}
		#endregion

		#region 按时间分享排序
		private Command timeSortCommand;
		public Command TimeSortCommand
		{
			get { return timeSortCommand; }
			set
			{
				if (Equals(timeSortCommand, value))
				{
					return;
				}
				timeSortCommand = value;
				RaisePropertyChanged("TimeSortCommand");
			}
		}
		#endregion

		#region 按被访问次数排序
		private Command visitSortCommand;
		public Command VisitSortCommand
		{
			get { return visitSortCommand; }
			set
			{
				if (Equals(visitSortCommand, value))
				{
					return;
				}
				visitSortCommand = value;
				RaisePropertyChanged("VisitSortCommand");
			}
		}
		#endregion

		#region 透明兼排序界面响应事件
		private Command transparentBoxViewCommand;
		public Command TransparentBoxViewCommand
		{
			get { return transparentBoxViewCommand; }
			set
			{
				if (Equals(transparentBoxViewCommand, value))
				{
					return;
				}
				transparentBoxViewCommand = value;
				RaisePropertyChanged("TransparentBoxViewCommand");
			}
		}
		#endregion

		#region 绑定整体响应事件
		private Command wholeCommand;
		public Command WholeCommand
		{
			get { return wholeCommand; }
			set
			{
				if (Equals(wholeCommand, value))
				{
					return;
				}
				wholeCommand = value;
				RaisePropertyChanged("WholeCommand");
			}
		}
		#endregion

		#region 绑定详情列表值
		/// <summary>
		/// The loaders clear and refill this one collection rather than replacing it, so bound
		/// views update item by item.
		/// </summary>
		private ObservableCollection<DetalisListValue> _DetalisValue;

		public ObservableCollection<DetalisListValue> DetalisValue
		{
			get { return _DetalisValue; }
			set
			{
				if (Equals(_DetalisValue, value))
				{
					return;
				}
				_DetalisValue = value;
				RaisePropertyChanged("DetalisValue");
			}
		}
		#endregion

		#region 接口
		IMiniShopMeService _MiniShopMeService;
		#endregion

		public MiniShopAccessDetailsPageModel(IMiniShopMeService MiniShopMeService)
		{
			_MiniShopMeService = MiniShopMeService;
			
			// Starts a time-sorted load with parameter 0 before DetalisValue is assigned below;
			// the call is async void and is not awaited here, and its null check on DetalisValue
			// guards the clear on this first call.
			GetInfoTime(0);

			#region 时间排序接口
			// The view's command parameter arrives as obj and goes through Convert.ToInt32, so "1"
			// becomes 1 and a null parameter becomes 0.
			TimeSortCommand = new Command(GetInfoTime);
			#endregion

			#region 访问排序接口
			VisitSortCommand = new Command(GetInfoVisit);
			#endregion

			DetalisValue = new ObservableCollection<DetalisListValue>();

			#region 透明界面响应事件
			TransparentBoxViewCommand = new Command(Transparent);
			#endregion

			#region 整体界面响应事件
			WholeCommand = new Command(Whole);
			#endregion

			#region 绑定方法
			ReturnCommand = new Command(Return);
			SortingCommand = new Command(Sorting);
			RefreshCommand = new Command(Refresh);
			#endregion
		}

		#region 返回事件
		void Return()
		{
			CoreMethods.PopPageModel(false, true);
		}
		#endregion

		#region 点击响应事件
		#region 触发排序界面
		public void Sorting()
		{
			TimeSort_VisitSort_IsVisible = true;
		}
		#endregion

		#region 触发界面
		public void Transparent()
		{
			TimeSort_VisitSort_IsVisible = false;
		}
		#endregion


		#region 触发整体界面
		public void Whole()
		{
			TimeSort_VisitSort_IsVisible = false;
		}
		#endregion
		#endregion

		#region 自定义方法
		#region 时间分享排序
		/// <summary>
		/// Reassigned for every item a loader maps, so after a load it refers to the last row
		/// added.
		/// </summary>
		private DetalisListValue _list;
		public DetalisListValue list
		{
			get { return _list; }
			set
			{
				if (Equals(_list, value))
				{
					return;
				}
				_list = value;
				RaisePropertyChanged("list");
			}
		}
		public async void GetInfoTime(object obj)
		{
			// Marks time sort as the active ordering (1) before any network work, so judge changes
			// even if the load then fails.
			judge = 1;
			ShowBusyIndicator("加载中");
			try
			{
				var networkAccess = await CheckNetWork(true);
				if (networkAccess)
				{
				if (DetalisValue != null)
				{
					// Old rows are removed before the request, so the list shows only the new
					// result once it arrives.
					DetalisValue.Clear();
				}
					var result = await _MiniShopMeService.GetDetailsTimeSort(Convert.ToInt32(obj));
					if (result != null)
					{
						if (result.items != null)
						{
							foreach (var item in result.items)
							{
							list = new DetalisListValue();
							list.Content = item.name;
							// With no last-visit time, TimeYMD and TimeHM stay null; otherwise
							// UIFactory formats the same string into both fields.
							if (item.lastVisitedTime != null && item.lastVisitedTime != "")
							{
								list.TimeYMD = UIFactory.SetDatetime(item.lastVisitedTime);
								list.TimeHM = UIFactory.SetTodayDatetime(item.lastVisitedTime);
							}
							list.VisitorVolumeNumber = item.totalVisited.ToString();
							DetalisValue.Add(list);
							}
						}
					}
					else
						CoreMethods.DisplayAlert("", result.ErrorMessage, "确定");
					// Closes the sort popup after the load, so picking a sort both reorders the
					// list and dismisses the choice.
					TimeSort_VisitSort_IsVisible = false;
					HideBusyIndicator();
				}
			}
			catch
			{
				// Any exception is swallowed here; only the busy indicator is hidden, and the list
				// keeps whatever rows were added before the failure.
				HideBusyIndicator();
			}
		}
		#endregion

		#region 访问排序
		/// <summary>
		/// Same flow as GetInfoTime, but the rows come from GetDetailsVisitSort and judge is set to
		/// 2.
		/// </summary>
		public async void GetInfoVisit(object obj)
		{
			ShowBusyIndicator("加载中");
			judge = 2;
			try
			{
				var networkAccess = await CheckNetWork(true);
				if (networkAccess)
				{
				if (DetalisValue != null)
				{
					DetalisValue.Clear();
				}
					var result = await _MiniShopMeService.GetDetailsVisitSort(Convert.ToInt32(obj));
					if (result != null)
					{
						if (result.items != null)
						{
							foreach (var item in result.items)
							{
							list = new DetalisListValue();
							list.Content = item.name;
							if (item.lastVisitedTime != null && item.lastVisitedTime != "")
							{
								list.TimeYMD = UIFactory.SetDatetime(item.lastVisitedTime);
								list.TimeHM = UIFactory.SetTodayDatetime(item.lastVisitedTime);
							}
							list.VisitorVolumeNumber = item.totalVisited.ToString();
							DetalisValue.Add(list);
							}
						}
					}
					else
						CoreMethods.DisplayAlert("", result.ErrorMessage, "确定");
					TimeSort_VisitSort_IsVisible = false;
					HideBusyIndicator();
				}
			}
			catch
			{
				HideBusyIndicator();
			}
		}
		#endregion
		#endregion 

		#region 刷新
		private Command _refreshCommand;
		public Command RefreshCommand
		{
			get { return _refreshCommand; }
			set
			{
				if (Equals(_refreshCommand, value))
				{
					return;
				}
				_refreshCommand = value;
				RaisePropertyChanged("RefreshCommand");
			}
		}
		private bool _isRefreshing;
		public bool IsRefreshing
		{
			get { return _isRefreshing; }
			set
			{
				if (_isRefreshing == value)
				{
					return;
				}
				_isRefreshing = value;
				RaisePropertyChanged("IsRefreshing");
			}
		}


		/// <summary>
		/// GetInfoTime is async void and is not awaited, so IsRefreshing returns to false once that
		/// call reaches its first await, not when the rows have arrived.
		/// </summary>
		public void Refresh()
		{
			IsRefreshing = true;
			GetInfoTime(0);
			// FooterLabel comes from BasePageModel and is set at once, whether or not the reload
			// succeeds.
			FooterLabel = "没有更多";
			IsRefreshing = false;
		}
		#endregion

		#region 判断排序
		/// <summary>
		/// Records the last sort started: 1 for time, 2 for visit count.
		/// </summary>
		private int _judge;
		public int judge
		{
			get { return _judge; }
			set
			{
				if (_judge == value)
				{
					return;
				}
				_judge = value;
				RaisePropertyChanged("judge");
			}
		}
		#endregion
	}
}
