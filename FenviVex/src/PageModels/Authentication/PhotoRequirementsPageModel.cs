/*
 * Backs a page whose only action is a close command, which pops the page off the FreshMvvm
 * navigation stack through CoreMethods.
 */
using FenviVex.Common;
using Xamarin.Forms;
namespace FenviVex.PageModels.Authentication
{
    public class PhotoRequirementsPageModel :BasePageModel
    {
        #region 绑定
        private Command _CloseCommand;
        public Command CloseCommand
        {
            set
            {
                if (Equals(_CloseCommand, value))
                {
                    return;
                }
                _CloseCommand = value;
                RaisePropertyChanged("CloseCommand");
            }
            get
            {
                return _CloseCommand;
            }
        }
        #endregion
        public PhotoRequirementsPageModel()
        {
            CloseCommand = new Command(Close);
        }
        private void Close(object obj)
        {
            // The arguments are passed to FreshMvvm's PopPageModel as given: false, then true.
            CoreMethods.PopPageModel(false, true);
        }


    }
}
