using Xamarin.Forms;

namespace FenviVex.Common
{
    /// <summary>
    /// 价格/面积输入框的 TextChanged 处理: the typed text is cleaned in place, and the page model
    /// shows a toast when something had to be removed.
    /// </summary>
    public static class EventArgsUtils
    {
        /// <summary>
        /// 价格最多输入的位数 (the server reads prices as int)
        /// </summary>
        const int PRICE_MAX_LENGTH = 9;

        /// <summary>
        /// 价格: whole numbers only, at most 9 digits, no leading zeros.
        /// </summary>
        public static void PriceTextChange(BasePageModel vm, Entry entry, TextChangedEventArgs e)
        {
            var text = e.NewTextValue;
            if (string.IsNullOrEmpty(text))
                return;
            var clean = StringUtils.CheckIntlRule(text, false);
            if (clean.Length > PRICE_MAX_LENGTH)
                clean = clean.Substring(0, PRICE_MAX_LENGTH);
            if (clean != text)
            {
                entry.Text = clean;
                vm?.ShowToastIndicator("价格请输入整数");
            }
        }

        /// <summary>
        /// 面积: a number with at most two decimals; spaces around it pass (the house edit page
        /// loads the area from the detail's " 70m²" as " 70").
        /// </summary>
        public static void AreaTextChange(BasePageModel vm, Entry entry, TextChangedEventArgs e)
        {
            var text = e.NewTextValue;
            if (string.IsNullOrEmpty(text))
                return;
            var clean = StringUtils.CheckDecimalsRule(text, 2);
            if (clean != text.Trim())
            {
                entry.Text = clean;
                vm?.ShowToastIndicator("请输入正确的数字,最多两位小数");
            }
        }
    }
}
