/*
 * Backs a page that shows a web view: the constructor loads the source from Settings.KuSchoolUrl
 * and wires three commands. Refresh and StopLoding are delegates assigned from outside, and the
 * commands call them to act on the web view; the page model itself only forwards to them. Close
 * stops loading before it pops the page.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Pages.KuSchool;
using FenviVex.Helpers;

namespace FenviVex.PageModels.KuSchool
{
    public class KuSchoolPageModel : BasePageModel
    {

        WebViewSource _KuWebSource;

        public WebViewSource KuWebSource
        {
            get { return _KuWebSource; }
            set
            {
                // An equal value returns early, so no PropertyChanged fires; every setter in this
                // class uses the same guard.
                if (Object.Equals(_KuWebSource, value))
                    return;
                _KuWebSource = value;
                RaisePropertyChanged(nameof(KuWebSource));
            }
        }

        Command _RefreshCommand;

        public Command RefreshCommand
        {
            get { return _RefreshCommand; }
            set
            {
                if (Object.Equals(_RefreshCommand, value))
                    return;
                _RefreshCommand = value;
                this.RaisePropertyChanged(nameof(RefreshCommand));
            }
        }

        Command _CloseCommand;

        public Command CloseCommand
        {
            get { return _CloseCommand; }
            set
            {
                if (Object.Equals(_CloseCommand, value))
                    return;
                _CloseCommand = value;
                this.RaisePropertyChanged(nameof(CloseCommand));
            }
        }

        private Command _StopCommand;

        public Command StopCommand
        {
            get
            {
                return _StopCommand;
            }

            set
            {
                if (Object.Equals(_StopCommand, value))
                    return;
                _StopCommand = value;
                RaisePropertyChanged(nameof(StopCommand));
            }
        }
        
        private Action _refresh;

        /// <summary>
        /// Assigned from outside. RefreshWeb invokes it with no null check, so it must be set
        /// before RefreshCommand runs or the call throws NullReferenceException.
        /// </summary>
        public Action Refresh
        {
            get
            {
                return _refresh;
            }

            set
            {
                if (Object.Equals(_refresh, value))
                    return;
                _refresh = value;
                RaisePropertyChanged(nameof(Refresh));
            }
        }

        private Action _stoploding;

        /// <summary>
        /// Same contract as Refresh: Stop and Close both call it without a null check.
        /// </summary>
        public Action StopLoding
        {
            get
            {
                return _stoploding;
            }

            set
            {
                if (Object.Equals(_stoploding, value))
                    return;
                _stoploding = value;
                RaisePropertyChanged(nameof(StopLoding));
            }
        }

        public KuSchoolPageModel()
        {
            LodingInfo();
            RefreshCommand = new Command(RefreshWeb);
            CloseCommand = new Command(Close);
            StopCommand = new Command(Stop);
        }
        public override void Init(object initData)
        {
            base.Init(initData);
        }

        private void RefreshWeb()
        {
            Refresh();
            KuSchoolPage _KuSchoolPage=new KuSchoolPage();
        }

        public void Stop()
        {
            StopLoding();
        }



        private void Close()
        {
            // Loading is stopped first, while the page is still on the stack, and only then does
            // CoreMethods.PopPageModel remove it.
            StopLoding();
            CoreMethods.PopPageModel();
        }


        private void LodingInfo()
        {
            // KuWebSource is set only here in this class, and this runs once per instance from the
            // constructor.
            KuWebSource = Settings.KuSchoolUrl;
        }
    }
}
