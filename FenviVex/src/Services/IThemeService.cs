/*
 * Declares one synchronous call that applies the theme to the status bar.
 */
namespace FenviVex.Services
{
    public interface IThemeService    {        void ApplyThemeStatusBar();
    }
}
