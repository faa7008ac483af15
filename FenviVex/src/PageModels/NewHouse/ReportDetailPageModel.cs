/*
 * Shows the details of one report. On Init it takes the tapped report history item and fetches the
 * full record from INewHouseService, using the abroad or domestic call according to the item's
 * IsAbroadHouse flag. It then copies the record's fields into bindable string properties and a
 * reversed list of progress rows. HouseID carries the id between steps: it starts as the item's ID
 * for the request, and after a successful load it holds the project id from the response, which
 * the house command uses for navigation. Two call commands dial the customer or the site manager
 * through an IDialer resolved from the FreshIOC container, and the house command pushes the
 * matching house detail page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using System.Collections.Generic;
using FreshMvvm;

namespace FenviVex.PageModels.NewHouse
{
    public class ReportDetailPageModel : BasePageModel
    {
		/// <summary>
		/// Every property setter in this class returns early when the value is unchanged, using
		/// ordinal comparison for strings and Object.Equals for references, so RaisePropertyChanged
		/// fires only on a real change.
		/// </summary>
		private bool _StopVisible;

		/// <summary>
		/// Mirrors the record's isAborted flag after a successful load and stays false until then.
		/// </summary>
		public bool StopVisible
		{
			get { return _StopVisible; }
			set
			{
                if (_StopVisible == value)
					return;
				_StopVisible = value;
				RaisePropertyChanged("StopVisible");
			}
		}

		private string _ReportStateStr;

		public string ReportStateStr
		{
			get { return _ReportStateStr; }
			set
			{
				if (String.Equals(_ReportStateStr, value, StringComparison.Ordinal))
					return;
				_ReportStateStr = value;
				RaisePropertyChanged("ReportStateStr");
			}
		}

		private string _TimeStr;

		public string TimeStr
		{
			get { return _TimeStr; }
			set
			{
				if (String.Equals(_TimeStr, value, StringComparison.Ordinal))
					return;
				_TimeStr = value;
				RaisePropertyChanged("TimeStr");
			}
		}

		private string _OffReasonStr;

		public string OffReasonStr
		{
			get { return _OffReasonStr; }
			set
			{
				if (String.Equals(_OffReasonStr, value, StringComparison.Ordinal))
					return;
				_OffReasonStr = value;
				RaisePropertyChanged("OffReasonStr");
			}
		}

		private string _ReportNumberStr;

		public string ReportNumberStr
		{
			get { return _ReportNumberStr; }
			set
			{
				if (String.Equals(_ReportNumberStr, value, StringComparison.Ordinal))
					return;
				_ReportNumberStr = value;
				RaisePropertyChanged("ReportNumberStr");
			}
		}

		private string _HouseNameStr;

		public string HouseNameStr
		{
			get { return _HouseNameStr; }
			set
			{
				if (String.Equals(_HouseNameStr, value, StringComparison.Ordinal))
					return;
				_HouseNameStr = value;
				RaisePropertyChanged("HouseNameStr");
			}
		}

		private string _HouseTypeStr;

		public string HouseTypeStr
		{
			get { return _HouseTypeStr; }
			set
			{
				if (String.Equals(_HouseTypeStr, value, StringComparison.Ordinal))
					return;
				_HouseTypeStr = value;
				RaisePropertyChanged("HouseTypeStr");
			}
		}

		private string _CoustomNameStr;

		public string CoustomNameStr
		{
			get { return _CoustomNameStr; }
			set
			{
				if (String.Equals(_CoustomNameStr, value, StringComparison.Ordinal))
					return;
				_CoustomNameStr = value;
				RaisePropertyChanged("CoustomNameStr");
			}
		}

		private string _CoustomTelStr;

		public string CoustomTelStr
		{
			get { return _CoustomTelStr; }
			set
			{
				if (String.Equals(_CoustomTelStr, value, StringComparison.Ordinal))
					return;
				_CoustomTelStr = value;
				RaisePropertyChanged("CoustomTelStr");
			}
		}

		private string _ProtectTimeStr;

		public string ProtectTimeStr
		{
			get { return _ProtectTimeStr; }
			set
			{
				if (String.Equals(_ProtectTimeStr, value, StringComparison.Ordinal))
					return;
				_ProtectTimeStr = value;
				RaisePropertyChanged("ProtectTimeStr");
			}
		}

		private string _MangerNameStr;

		public string MangerNameStr
		{
			get { return _MangerNameStr; }
			set
			{
				if (String.Equals(_MangerNameStr, value, StringComparison.Ordinal))
					return;
				_MangerNameStr = value;
				RaisePropertyChanged("MangerNameStr");
			}
		}

		private string _MangerTelStr;

		public string MangerTelStr
		{
			get { return _MangerTelStr; }
			set
			{
				if (String.Equals(_MangerTelStr, value, StringComparison.Ordinal))
					return;
				_MangerTelStr = value;
				RaisePropertyChanged("MangerTelStr");
			}
		}

		private int _HouseID;

		/// <summary>
		/// Before a load finishes this is the report item's ID. After a successful load it is the
		/// record's projectId, so what it means depends on timing.
		/// </summary>
		public int HouseID
		{
			get { return _HouseID; }
			set
			{
                if (_HouseID == value)
					return;
				_HouseID = value;
				RaisePropertyChanged("HouseID");
			}
		}

		#region Bindable Commands

		/// <summary>
		/// Progress rows for the report, in the reverse of the server's history order. The load
		/// replaces this with a new instance, so bindings must follow the property rather than the
		/// first collection.
		/// </summary>
		private ObservableCollection<ReportRroessCellModel> _ShowPPLisVData;

		public ObservableCollection<ReportRroessCellModel> ShowPPLisVData
		{
			get { return _ShowPPLisVData; }
			set
			{
				if (Object.Equals(_ShowPPLisVData, value))
					return;
				_ShowPPLisVData = value;
				RaisePropertyChanged("ShowPPLisVData");
			}
		}

		private Command _DOCallingCommWithCoutom;

		public Command DOCallingCommWithCoutom
		{
			get { return _DOCallingCommWithCoutom; }
			set
			{
				if (Object.Equals(_DOCallingCommWithCoutom, value))
					return;
				_DOCallingCommWithCoutom = value;
				RaisePropertyChanged("DOCallingCommWithCoutom");
			}
		}

		private Command _DOCallingCommWithManger;

		public Command DOCallingCommWithManger
		{
			get { return _DOCallingCommWithManger; }
			set
			{
				if (Object.Equals(_DOCallingCommWithManger, value))
					return;
				_DOCallingCommWithManger = value;
				RaisePropertyChanged("DOCallingCommWithManger");
			}
		}

        private Command _DoSeeHouseSourceGerComm;

        public Command DoSeeHouseSourceGerComm
        {
            get { return _DoSeeHouseSourceGerComm; }
            set
            {
                if (Object.Equals(_DoSeeHouseSourceGerComm, value))
                    return;
                _DoSeeHouseSourceGerComm = value;
                RaisePropertyChanged("DoSeeHouseSourceGerComm");
            }
        }

		#endregion


		private readonly INewHouseService _NewHouseService;

        /// <summary>
        /// The report item passed in as init data. It is private, so only Init sets it, and its
        /// IsAbroadHouse flag picks both the service call and the detail page to open.
        /// </summary>
        private ReportHistory _HouseItem;

		private ReportHistory HouseItem
		{
			get { return _HouseItem; }
			set
			{
                if (Object.Equals(_HouseItem, value))
					return;
				_HouseItem = value;
				RaisePropertyChanged("HouseItem");
			}
		}

        /// <summary>
        /// The commands and an empty progress collection are created here so the bindings have
        /// targets before Init runs.
        /// </summary>
        public ReportDetailPageModel(INewHouseService NewHouseService)
        {
            _NewHouseService = NewHouseService;
			ShowPPLisVData = new ObservableCollection<ReportRroessCellModel>();
			DOCallingCommWithCoutom = new Command(DOCallingForCoustomCommandFunc);
			DOCallingCommWithManger = new Command(DOCallingForMangerCommandFunc);
            DoSeeHouseSourceGerComm = new Command(DoSeeHouseSourceGerCommFunc);
        }

        /// <summary>
        /// Init starts the fetch but does not wait for it, so the bound properties fill in later
        /// through change notifications.
        /// </summary>
        public async override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
                HouseItem = initData as ReportHistory;
            // The item's ID is the key sent to the report service.
            HouseID = HouseItem.ID;
            //查找报备状态
			GetShowPPLisVDataAndTopHouseMesgFunc();
        }

		/// <summary>
		/// The abroad and domestic calls return the same RootHistoryReportDetai shape, so
		/// everything after the branch is shared.
		/// </summary>
		public async void GetShowPPLisVDataAndTopHouseMesgFunc()
		{
            RootHistoryReportDetai TestDataArr = new RootHistoryReportDetai();

            if (HouseItem.IsAbroadHouse)
            {
                TestDataArr = await _NewHouseService.GetAbroadHouseReportMsagFunc(HouseID);
            }
            else
            {
                TestDataArr = await _NewHouseService.GetHouseReportMsagFunc(HouseID);
            }
			// When nothing is returned, every property keeps its earlier value and no progress
			// rows are added.
			if (TestDataArr == null)
			{
				return;
			}
			// From here on HouseID holds the project id, which DoSeeHouseSourceGerCommFunc passes
			// to the house detail page.
			HouseID = TestDataArr.projectId;
			ReportNumberStr = TestDataArr.ID.ToString();
			TimeStr = TestDataArr.PublishDate;
			ReportStateStr = TestDataArr.status;
			OffReasonStr = TestDataArr.closeNote;
			HouseNameStr = TestDataArr.projectName;
			HouseTypeStr = TestDataArr.projectPropertyType;
			CoustomNameStr = TestDataArr.clientName;
			CoustomTelStr = TestDataArr.clientPhone;
			MangerNameStr = TestDataArr.siteManager;
			MangerTelStr = TestDataArr.siteManagerPhone;
			ProtectTimeStr = TestDataArr.protectPeriod;
			if (TestDataArr.isAborted)
			{
				StopVisible = true;
			}
			else
			{
				StopVisible = false;
			}

            // Each history entry becomes one row, with its status, time and operator mapped into
            // the cell's label strings.
            List<HistoryReportDetaiItem> history = TestDataArr.history;
            foreach (var item in history)
			{
				ShowPPLisVData.Add(new ReportRroessCellModel()
				{
					ProssTypeLabStr = item.status,
					ProssTimeLabStr = item.time,
					DoNameLabStr = item.@operator
				});
			}
			// Reverses the order: history A, B, C from the server is shown as C, B, A. Assigning a
			// new collection raises a single ShowPPLisVData change, so the list rebinds to the
			// reversed copy.
			ShowPPLisVData = new ObservableCollection<ReportRroessCellModel>(ShowPPLisVData.Reverse());
		}

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
			base.ViewIsAppearing(sender, e);
        }

        /// <summary>
        /// On iOS the number is dialed at once. On other platforms the user confirms in an alert
        /// and then the call permission is checked. A refusal at either step ends the command with
        /// no message.
        /// </summary>
        private async void DOCallingForCoustomCommandFunc()
        {
            if (Device.OS == TargetPlatform.iOS)//由于是ios不会弹出确定控制器所以在第一次弹出拨打控制器
            {
                 // The dialer is platform code looked up at call time. If none is registered,
                 // nothing happens.
                 var dialer= FreshIOC.Container.Resolve<IDialer>();
                    if (dialer != null)
                    {
                        dialer.Dial(CoustomTelStr);
                    }   
            }
            else
            {
            // The alert title joins a label with the customer's name and uses the number as the
            // message. The answer is true only for the dial button.
            bool answer = await CoreMethods.DisplayAlert("联系客户：" + CoustomNameStr, CoustomTelStr, "拨打", "取消");
            if (answer)
            {
                //权限请求(没有权限拨号)
                bool IsOK = await CheckTelPermisson();
                // CheckTelPermisson comes from the base page model, and dialing happens only when
                // it returns true.
                if (IsOK)
                {
                    var D = FreshIOC.Container.Resolve<IDialer>();
                    if (D != null)
                    {
                        D.Dial(CoustomTelStr);
                    }   
                }
                
            }
            }
        }

        /// <summary>
        /// Follows the same flow as the customer call but uses the manager's name and phone. iOS
        /// dials at once, while other platforms confirm in an alert and check call permission
        /// first. A refusal at either step ends the command silently.
        /// </summary>
        private async void DOCallingForMangerCommandFunc()
        {
            if (Device.OS == TargetPlatform.iOS)//由于是ios不会弹出确定控制器所以在第一次弹出拨打控制器
            {
                var dialer = FreshIOC.Container.Resolve<IDialer>();
                if (dialer != null)
                {
                    dialer.Dial(MangerTelStr);
                }
            }
            else
            {
                bool answer = await CoreMethods.DisplayAlert("联系案场经理：" + MangerNameStr, MangerTelStr, "拨打", "取消");
            if (answer)
            {
                //权限请求(没有权限拨号)
                bool IsOK = await CheckTelPermisson();
                if (IsOK)
                {
                    IDialer dialer = FreshIOC.Container.Resolve<IDialer>();
                    if (dialer != null)
                    {
                        dialer.Dial(MangerTelStr);
                    }   
                }

            }
            }
        }

        /// <summary>
        /// Opens the house behind this report. The item's IsAbroadHouse flag chooses the abroad or
        /// domestic detail page, and the id passed is the current HouseID, which is the project id
        /// once the load has finished.
        /// </summary>
        private void DoSeeHouseSourceGerCommFunc()
        {
            if (HouseItem.IsAbroadHouse)
            {
                FenviVex.Services.AbroadHouseSource.AbroadHouseData houseData = new FenviVex.Services.AbroadHouseSource.AbroadHouseData();
                houseData.HouseId = HouseID;
                PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, houseData, true);
            }
            else
            {
                NewHouseData houseData = new NewHouseData(HouseID);
                PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, houseData, true);
            }

        }
    }
}
