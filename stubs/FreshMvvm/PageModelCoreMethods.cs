// Stand-in for FreshMvvm (not served by any registry): written from the app's calls. Navigation and dialogs of a page model.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FreshMvvm
{
    public interface IPageModelCoreMethods
    {
        Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel;
        Task PushPageModel<T>(bool animate = true) where T : FreshBasePageModel;
        Task PopPageModel(bool modal = false, bool animate = true);
        Task PopPageModel(object data, bool modal = false, bool animate = true);
        Task PopToRoot(bool animate);
        void RemoveFromNavigation();
        void RemoveFromNavigation<T>(bool removeAll = false) where T : FreshBasePageModel;
        Task DisplayAlert(string title, string message, string cancel);
        Task<bool> DisplayAlert(string title, string message, string accept, string cancel);
        Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons);
    }

    /// <summary>
    /// Bound to one page and its page model. Navigation goes through that page's Navigation
    /// (the NavigationPage it sits in); dialogs are shown by that page.
    /// </summary>
    public class PageModelCoreMethods : IPageModelCoreMethods
    {
        readonly Page _page;
        readonly FreshBasePageModel _pageModel;

        public PageModelCoreMethods(Page page, FreshBasePageModel pageModel)
        {
            _page = page;
            _pageModel = pageModel;
        }

        public Task PushPageModel<T>(bool animate = true) where T : FreshBasePageModel
        {
            return PushPageModel<T>(null, false, animate);
        }

        public async Task PushPageModel<T>(object data, bool modal = false, bool animate = true) where T : FreshBasePageModel
        {
            var pageModel = FreshIOC.Container.Resolve<T>();
            pageModel.PreviousPageModel = _pageModel;
            var page = FreshPageModelResolver.ResolvePageModel(data, pageModel);
            if (modal)
                await _page.Navigation.PushModalAsync(new FreshNavigationContainer(page), animate);
            else
                await _page.Navigation.PushAsync(page, animate);
        }

        public async Task PopPageModel(bool modal = false, bool animate = true)
        {
            if (modal && _page.Navigation.ModalStack.Count > 0)
                await _page.Navigation.PopModalAsync(animate);
            else
                await _page.Navigation.PopAsync(animate);
        }

        /// <summary>Hands data to the page model shown after the pop (its ReverseInit), then pops.</summary>
        public async Task PopPageModel(object data, bool modal = false, bool animate = true)
        {
            var previous = modal ? _pageModel.PreviousPageModel : PageModelBelowTop() ?? _pageModel.PreviousPageModel;
            if (data != null && previous != null)
                previous.ReverseInit(data);
            await PopPageModel(modal, animate);
        }

        public async Task PopToRoot(bool animate)
        {
            await _page.Navigation.PopToRootAsync(animate);
        }

        /// <summary>Removes this page model's page from the navigation stack.</summary>
        public void RemoveFromNavigation()
        {
            if (_page.Navigation.NavigationStack.Contains(_page))
                RemovePage(_page);
        }

        /// <summary>Removes the topmost page bound to a T (every one with removeAll).</summary>
        public void RemoveFromNavigation<T>(bool removeAll = false) where T : FreshBasePageModel
        {
            foreach (var page in _page.Navigation.NavigationStack.Reverse().ToList())
            {
                if (page.BindingContext?.GetType() != typeof(T))
                    continue;
                RemovePage(page);
                if (!removeAll)
                    break;
            }
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return _page.DisplayAlert(title, message, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            return _page.DisplayAlert(title, message, accept, cancel);
        }

        public Task<string> DisplayActionSheet(string title, string cancel, string destruction, params string[] buttons)
        {
            return _page.DisplayActionSheet(title, cancel, destruction, buttons);
        }

        FreshBasePageModel PageModelBelowTop()
        {
            var stack = _page.Navigation.NavigationStack;
            return stack.Count < 2 ? null : stack[stack.Count - 2].BindingContext as FreshBasePageModel;
        }

        // The only page of a stack stays (its container is being replaced); the top page is popped.
        void RemovePage(Page page)
        {
            var stack = _page.Navigation.NavigationStack;
            if (stack.Count < 2)
                return;
            if (stack[stack.Count - 1] == page)
                _page.Navigation.PopAsync(false);
            else
                _page.Navigation.RemovePage(page);
        }
    }
}
