using Xamarin.Forms;

namespace FenviVex.Control
{
    /// <summary>
    /// 进度条 (the Android CustomProgressBarRenderer tints it #ffa509).
    /// </summary>
    public class CustomProgressBar : ProgressBar
    {
    }
}
