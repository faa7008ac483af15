/*
 * Loads a paged list of OffHouseResModel items from IMeService under the key "m05" and reloads the
 * first page whenever the view appears or the refresh command fires. Both entry points call
 * LoadOffHouseData with page 0 and refresh true. That method clears the bound collection, checks
 * the network, and then replaces the whole collection with the service's result. IsRefreshing is a
 * bindable flag that the refresh handler resets.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Common;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using Acr.UserDialogs;
using FenviVex.Models;
using Plugin.Contacts.Abstractions;
using FenviVex.Helpers;
using System.Collections.ObjectModel;

namespace FenviVex.PageModels.Me
{
    //资源超市串
    public class OffHoseResourcesPageModel : BasePageModel
    {
        /// <summary>
        /// Backing field for OffHouseListDatas. Each load swaps in a new instance, so views only
        /// see new data through the change notification raised by the setter.
        /// </summary>
        ObservableCollection<OffHouseResModel> _OffHouseResModelSource;

        IMeService _meService;
        private Command _OffHouseListFreshCommand;
        public Command OffHouseListFreshCommand
        {
            set
            {
                if (object.Equals(_OffHouseListFreshCommand, value))
                    return;
                _OffHouseListFreshCommand = value;
                RaisePropertyChanged(nameof(OffHouseListFreshCommand));
            }
            get
            {
                return _OffHouseListFreshCommand;
            }
        }

        public ObservableCollection<OffHouseResModel> OffHouseListDatas
        {
            set
            {
                if (object.Equals(_OffHouseResModelSource, value))
                    return;
                _OffHouseResModelSource = value;
                RaisePropertyChanged(nameof(OffHouseListDatas));
            }
            get
            {
                return _OffHouseResModelSource;
            }

        }

        private bool _IsRefreshing;
        public bool IsRefreshing
        {
            set
            {
                if (_IsRefreshing == value)
                    return;
                _IsRefreshing = value;
                RaisePropertyChanged(nameof(IsRefreshing));
            }
            get
            {
                return _IsRefreshing;
            }
        }

        public OffHoseResourcesPageModel(IMeService meService)
        {
            _meService = meService;
            // Starting with an empty collection gives LoadOffHouseData an instance to Clear before
            // the first fetch has replaced it.
            OffHouseListDatas = new ObservableCollection<OffHouseResModel>();
           OffHouseListFreshCommand = new Command(OffHouseListVFreshingFunc);

        }

        /// <summary>
        /// pageIndex goes straight to the service. With refresh true, the current items are cleared
        /// before the network check. If the check fails, the list is left empty.
        /// </summary>
        public async Task LoadOffHouseData(int pageIndex,bool refresh)
        {

            if (refresh)
            {
                OffHouseListDatas.Clear();
            }

            bool isOpen = await CheckNetWork(true);
            if (isOpen)
            {
                // Assigning rather than adding means a later page replaces the earlier items
                // instead of extending them.
                OffHouseListDatas = await _meService.GetOffHouseListDatas("m05",pageIndex);

            }

        }
        
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            // The returned Task is not awaited, so loading continues after ViewIsAppearing has
            // returned.
            this.LoadOffHouseData(0,true);
        }


        public void OffHouseListVFreshingFunc()
        {
            LoadOffHouseData(0,true);
            // This runs as soon as the unawaited load has started, not after it finishes.
            IsRefreshing = false;
        }

    }
}
