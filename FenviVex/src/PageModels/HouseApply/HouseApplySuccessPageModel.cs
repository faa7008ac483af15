/*
 * View model for the page shown after a house application is submitted, offering two ways out:
 * return to the navigation root, or remove the application page and this page from the stack to go
 * back past both.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseApply
{
    public class HouseApplySuccessPageModel : BasePageModel
    {
        private Command _backToIndex;

        public Command backToIndex
        {
            get { return _backToIndex; }
            set
            {
                if (object.Equals(_backToIndex, value))
                {
                    return;
                }

                _backToIndex = value;
                RaisePropertyChanged(nameof(backToIndex));
            }
        }

        private Command _continueToApply;

        public Command continueToApply
        {
            get { return _continueToApply; }
            set
            {
                if (object.Equals(_continueToApply, value))
                {
                    return;
                }

                _continueToApply = value;
                RaisePropertyChanged(nameof(continueToApply));
            }
        }

        public HouseApplySuccessPageModel()
        {
            backToIndex = new Command(backToIndexFunc);
            continueToApply = new Command(continueToApplyFunc);
        }


        public void backToIndexFunc()
        {
            CoreMethods.PopToRoot(Animate);
        }

        /// <summary>
        /// Removes every ApplyForHousePageModel page, then this page, from the navigation stack,
        /// revealing whichever page lies beneath them.
        /// </summary>
        public void continueToApplyFunc()
        {
            CoreMethods.RemoveFromNavigation<ApplyForHousePageModel>(true);
            CoreMethods.RemoveFromNavigation<HouseApplySuccessPageModel>(true);
        }
    }
}
