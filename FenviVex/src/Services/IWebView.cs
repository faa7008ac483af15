/*
 * Declares synchronous refresh and stop actions for a web view.
 */
namespace FenviVex.Services
{
    public interface IWebView    {        void RefreshWeb();
        void StophWeb();
    }
}
