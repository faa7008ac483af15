using System;
using System.Globalization;
using System.Text;

namespace FenviVex.Common
{
    /// <summary>
    /// 字符串转换与数字输入规则
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// 转为整数; text that is not an integer gives 0.
        /// </summary>
        public static int String2Int(string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 转为小数: the number in the text is read (units such as "万" or "元/㎡" are dropped);
        /// text without a number gives 0.
        /// </summary>
        public static double String2Double(string text)
        {
            double value;
            return double.TryParse(CheckDecimalsRule(text, int.MaxValue), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>
        /// 整数规则: keeps the digits (and, when allowDecimal is true, the first decimal point); without
        /// decimals everything from the first point on is dropped. Leading zeros before another digit are removed ("012" gives "12", "0" stays).
        /// </summary>
        public static string CheckIntlRule(string text, bool allowDecimal)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            var point = text.IndexOf('.');
            if (!allowDecimal && point >= 0)
                text = text.Substring(0, point);
            return allowDecimal ? CheckDecimalsRule(text, int.MaxValue) : TrimLeadingZeros(OnlyDigits(text, false));
        }

        /// <summary>
        /// 小数规则: keeps the digits and the first decimal point, at most `digits` decimals, and no
        /// leading zeros before another digit ("012.345" with 2 gives "12.34", "0.5" stays).
        /// </summary>
        public static string CheckDecimalsRule(string text, int digits)
        {
            if (string.IsNullOrEmpty(text))
                return "";
            var clean = TrimLeadingZeros(OnlyDigits(text, true));
            var point = clean.IndexOf('.');
            if (point >= 0 && clean.Length - point - 1 > digits)
                clean = clean.Substring(0, point + 1 + Math.Max(digits, 0));
            if (clean.StartsWith(".", StringComparison.Ordinal))
                clean = "0" + clean;
            return clean;
        }

        /// <summary>
        /// 页面返回码: the PageCode of the data a page hands back (PopPageModelUtil's BaseReturnModel);
        /// anything without one gives PageModelCode.PageCodeError.
        /// </summary>
        public static string GetPageCode(object returnedData)
        {
            if (returnedData == null)
                return PageModelCode.PageCodeError;
            var property = returnedData.GetType().GetProperty(PageModelCode.PageCodeProperty);
            var code = property == null ? null : property.GetValue(returnedData) as string;
            return string.IsNullOrEmpty(code) ? PageModelCode.PageCodeError : code;
        }

        static string OnlyDigits(string text, bool keepPoint)
        {
            var sb = new StringBuilder();
            var hasPoint = false;
            foreach (var c in text)
            {
                if (c >= '0' && c <= '9')
                    sb.Append(c);
                else if (keepPoint && c == '.' && !hasPoint)
                {
                    hasPoint = true;
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        static string TrimLeadingZeros(string text)
        {
            var i = 0;
            while (i + 1 < text.Length && text[i] == '0' && text[i + 1] >= '0' && text[i + 1] <= '9')
                i++;
            return text.Substring(i);
        }
    }
}
