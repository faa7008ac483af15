/*
 * Groups four "more" filter models, one per property kind, behind properties that raise
 * PropertyChanged when a different value is assigned, using the same compare, store and notify
 * setter as the rental container. object.Equals makes the decision, so assigning null over null
 * raises nothing, and whether two instances with equal contents count as the same depends on the
 * filter types' own Equals. The container does not subscribe to its filters, so changes inside a
 * filter never raise an event here.
 */
using System;
using System.ComponentModel;

namespace FenviVex.Models.HouseSourceModel
{
    public class SecondFilterList : INotifyPropertyChanged
    {
        private MoreZZFilter _ZZfilter;
        public MoreZZFilter ZZFilter{
            get { return _ZZfilter; }
            set
            {
                // A matching value returns before the store and the event, so re-assigning the
                // current filter causes no refresh of bindings.
                if (object.Equals(_ZZfilter, value))
                    return;

                _ZZfilter = value;
                OnPropertyChanged("ZZFilter");

            }
        }

        private MoreBSFilter _BSfilter;
        public MoreBSFilter BSFilter{
            get { return _BSfilter; }
            set
            {
                if (object.Equals(_BSfilter, value))
                    return;

                _BSfilter = value;
                OnPropertyChanged("BSFilter");

            }
        }

        private MoreSPFilter _SPfilter;
        public MoreSPFilter SPFilter{
            get { return _SPfilter; }
            set
            {
                if (object.Equals(_SPfilter, value))
                    return;

                _SPfilter = value;
                OnPropertyChanged("SPFilter");

            }
        }

        private MoreWritingFilter _Writingfilter;
        public MoreWritingFilter WritingFilter{
            get { return _Writingfilter; }
            set
            {
                if (object.Equals(_Writingfilter, value))
                    return;

                _Writingfilter = value;
                OnPropertyChanged("WritingFilter");

            }
        }

       


        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copies the delegate before invoking it, so a concurrent unsubscribe cannot cause a null
        /// reference. It is virtual so subclasses can change how notifications are raised.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }

    }
}
