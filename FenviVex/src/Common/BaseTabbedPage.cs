using Xamarin.Forms;

namespace FenviVex.Common
{
    /// <summary>
    /// 标签页基类 (MainPage)
    /// </summary>
    public class BaseTabbedPage : TabbedPage
    {
    }
}
