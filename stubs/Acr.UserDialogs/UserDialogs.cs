// Stand-in for Acr.UserDialogs (not served by any registry): written from the app's calls. Loading and success lines go to Stubs.StandIn.Log.
using System;
using Stubs;

namespace Acr.UserDialogs
{
    /// <summary>
    /// Draws nothing, unlike Acr.UserDialogs: loading and success only log through StandIn.Log,
    /// with timeoutMillis ignored. One current dialog is kept under a lock, so hiding an older one
    /// leaves a newer one showing.
    /// </summary>
    public interface IUserDialogs
    {
        void ShowLoading(string title = null);
        void HideLoading();
        IProgressDialog Loading(string title = null);
        void ShowSuccess(string message, int timeoutMillis = 2000);
    }

    /// <summary>A shown loading indicator; disposing it hides it.</summary>
    public interface IProgressDialog : IDisposable
    {
        string Title { get; }
        bool IsShowing { get; }
        void Hide();
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; set; } = new UserDialogs();

        readonly object _lock = new object();
        ProgressDialog _loading;

        public void ShowLoading(string title = null)
        {
            Loading(title);
        }

        public void HideLoading()
        {
            ProgressDialog loading;
            lock (_lock)
                loading = _loading;
            loading?.Hide();
        }

        public IProgressDialog Loading(string title = null)
        {
            var loading = new ProgressDialog(this, title);
            lock (_lock)
                _loading = loading;
            StandIn.Log?.Invoke("[loading] " + title);
            return loading;
        }

        public void ShowSuccess(string message, int timeoutMillis = 2000)
        {
            StandIn.Log?.Invoke("[success] " + message);
        }

        void Hidden(ProgressDialog loading)
        {
            lock (_lock)
            {
                if (_loading != loading)
                    return;
                _loading = null;
            }
            StandIn.Log?.Invoke("[loading done]");
        }

        class ProgressDialog : IProgressDialog
        {
            readonly UserDialogs _owner;

            public ProgressDialog(UserDialogs owner, string title)
            {
                _owner = owner;
                Title = title;
                IsShowing = true;
            }

            public string Title { get; }
            public bool IsShowing { get; private set; }

            public void Hide()
            {
                if (!IsShowing)
                    return;
                IsShowing = false;
                _owner.Hidden(this);
            }

            public void Dispose()
            {
                Hide();
            }
        }
    }
}
