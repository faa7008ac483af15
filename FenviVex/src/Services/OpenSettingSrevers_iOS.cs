/*
 * Declares one synchronous call that opens a settings view and returns nothing.
 */
namespace FenviVex.Services
{
    public interface OpenSettingSrevers_iOS    {        void OpenSettingViewFunc();
    }
}
