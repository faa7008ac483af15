/*
 * Backs the page shown after feedback is sent; its one command pops that page off the navigation
 * stack.
 */
using FenviVex.Common;
using FenviVex.Models;
using Xamarin.Forms;

namespace FenviVex.PageModels.Me
{
    public class FeedBackSucessPageModel : BasePageModel
    {

        #region Command
        private Command _closeCommand;
        public Command CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value)) return;
                _closeCommand = value;
                this.RaisePropertyChanged("CloseCommand");
            }
        }
        #endregion

        public FeedBackSucessPageModel()
          
        {
          

           

           

            CloseCommand = new Command(Close);


        }


        /// <summary>
        /// Returns to the page below. The feedback form was removed after this page was pushed, so
        /// that form is not shown again.
        /// </summary>
        void Close(object obj)
        {
            CoreMethods.PopPageModel();
        }
    }
}
