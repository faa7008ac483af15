// Stand-in for FreshMvvm (not served by any registry): written from the app's calls. The page model base.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace FreshMvvm
{
    public abstract class FreshBasePageModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Navigation and dialogs for this page model (set by the resolver; tab pages copy it).</summary>
        public IPageModelCoreMethods CoreMethods { get; set; }

        /// <summary>The page bound to this page model by the resolver.</summary>
        public Page CurrentPage { get; set; }

        /// <summary>The page model that pushed this one.</summary>
        public FreshBasePageModel PreviousPageModel { get; set; }

        /// <summary>Called once the page is bound, with the data given to Push/ResolvePageModel.</summary>
        public virtual void Init(object initData)
        {
        }

        /// <summary>Called with the data a page pushed from this one hands back when popped.</summary>
        public virtual void ReverseInit(object returnedData)
        {
        }

        protected virtual void ViewIsAppearing(object sender, EventArgs e)
        {
        }

        protected virtual void ViewIsDisappearing(object sender, EventArgs e)
        {
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        internal void WireEvents(Page page)
        {
            page.Appearing += (sender, e) => ViewIsAppearing(sender, e);
            page.Disappearing += (sender, e) => ViewIsDisappearing(sender, e);
        }
    }
}
