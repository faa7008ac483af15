/*
 * Backs the page shown after a successful verification upload; its single button command leaves
 * both this page and the capture page behind.
 */
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Services;
using FreshMvvm;
namespace FenviVex.PageModels.Authentication
{
    public class UploadedSuccessfullyPageModel : BasePageModel
    {
        #region 绑定
        private Command _BlackBtnCommand;
        public Command BlackBtnCommand
        {
            set
            {
                if (Equals(_BlackBtnCommand, value))
                {
                    return;
                }
                _BlackBtnCommand = value;
                RaisePropertyChanged("BlackBtnCommand");
            }
            get
            {
                return _BlackBtnCommand;
            }
        }
        #endregion

        public UploadedSuccessfullyPageModel()
        {
            BlackBtnCommand = new Command(BlackBtn);
        }
        private void BlackBtn(object obj)
        {
            // The capture page is removed from the navigation stack before this page is popped, so
            // going back does not return to the capture page.
            CoreMethods.RemoveFromNavigation<AuthenticationPageModel>(false);
            CoreMethods.PopPageModel(false,true);
        }


    }
}
