/*
 * Exposes a button command gated by a can-execute flag, plus a share-permission check. Share
 * verifies connectivity and asks the mini-shop service whether sharing is allowed. It then either
 * sets isAshesShadow or shows a toast.
 */
using System;
using System.Net.Http;
using FreshMvvm;
using FenviVex.Services;
using FenviVex.Common;
using Plugin.Contacts;
using Plugin.Contacts.Abstractions;
using Plugin.Connectivity;
using FenviVex.Helpers;
using Plugin.Media;
using FenviVex.Models;
using Plugin.Messaging;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using FenviVex.Services.MiniShop;
using Settings = FenviVex.Helpers.Settings;
using Acr.UserDialogs;
using Xamarin.Forms.Xaml;

namespace FenviVex.PageModels
{
    public class TestPageModel : BasePageModel
    {
        #region Private
        /// <summary>
        /// Starts true so the button is enabled at first. The command's predicate reads this field
        /// directly rather than the CanExecute property.
        /// </summary>
        private bool canExecute = true;
        private IMiniShopMeService _miniShopMeService;

        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                if (canExecute == value)
                    return;
                canExecute = value;
                RaisePropertyChanged("CanExecute");
            }
        }
        private bool _isAshesShadow;
        public bool isAshesShadow
        {
            get { return _isAshesShadow; }
            set
            {
                if (_isAshesShadow == value)
                {
                    return;
                }
                _isAshesShadow = value;
                RaisePropertyChanged(nameof(isAshesShadow));
            }
        }
        private Command _btnCommand;
        public Command BtnCommand
        {
            get { return _btnCommand; }
            set
            {
                if (Equals(_btnCommand, value))
                {
                    return;
                }
                _btnCommand = value;
                RaisePropertyChanged(nameof(BtnCommand));
            }
        }
        #endregion
        public TestPageModel(IMiniShopMeService mainService)
        {
            _miniShopMeService = mainService;


           // The command ignores BtnClick's bool result. Its can-execute predicate returns the
           // current canExecute value.
           BtnCommand = new Command(() =>{ BtnClick(); }, () => { return canExecute; });
           
            
        }
        bool BtnClick()
        {
            // Clearing the flag first means the check below always sees false. So each click
            // writes the console line and leaves the flag false.
            CanExecute = false;
            if(canExecute==false)
            {
                System.Console.WriteLine("---------------------------点击-----------------------");
            }
            else
            {
                CanExecute = true;
            }
           
            return true;
        }
        /// <summary>
        /// async void, so callers cannot await it or catch its exceptions. No network, or a null
        /// response from the service, leaves the state unchanged.
        /// </summary>
        public async void Share()
        {
            bool result = await CheckNetWork(true);
              
                if (result)
                {
                    var m = await _miniShopMeService.GetIsSharBool();
                    if (m != null)
                    {
                        if (m.IsShareBool)
                        {
                            isAshesShadow = true;
                        }
                        else
                        {
                            // The toast is not awaited, so Share returns while it is still
                            // showing.
                            ShowToactIndicator("您没有分享权限!");
                        }
                    }
                }
        }
     
    }
}
