/*
 * Declares a toast display whose message parameter may be omitted and then defaults to null.
 */
namespace FenviVex.Services.Comman
{
    public interface IHUDProvider    {        void ShowToast(string message = null);
    }
}
