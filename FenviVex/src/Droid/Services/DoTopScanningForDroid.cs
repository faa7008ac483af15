/*
 * Opens the ZXing camera scanner with the default overlay and caption texts, and returns the
 * decoded text.
 */
using System;
using System.Threading.Tasks;
using FenviVex.Services;
using ZXing.Mobile;
using Xamarin.Forms;

namespace FenviVex.Droid.Services
{
    class DoTopScanningForDroid:ITopScaning
    {
        async Task<string> ITopScaning.DOTopScaningFunc()
        {
            MobileBarcodeScanner scanner = new MobileBarcodeScanner();

            scanner.FlashButtonText = "手电筒";
            scanner.CancelButtonText = "取消";
            scanner.TopText = "请将二维码形码对准高亮方框内";
            scanner.BottomText = "正在识别中...";
            scanner.UseCustomOverlay = false; //不使用自定义界面
            //扫描结果zxingResult
            var zxingResult = await scanner.Scan();
            //返回结果字符串
            if (zxingResult != null)
            {
                return zxingResult.Text;
            }
            // A null scan result, such as after cancelling, yields a single space rather than null
            // or an empty string.
            return " ";


        }
    }

}
