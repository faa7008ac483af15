using System;
using System.Globalization;
using System.Text.RegularExpressions;
using FreshMvvm;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.Common
{
    /// <summary>
    /// 公共控件工厂: the app's colours, lines, labels, list views and the small text rules the pages share.
    /// </summary>
    public static class UIFactory
    {
        /// <summary>
        /// 正文黑色字体
        /// </summary>
        public static Color COLOR_BLACK_FONTSIZE = Color.FromHex("#333333");
        /// <summary>
        /// 灰色提示字体
        /// </summary>
        public static Color COLOR_GRAY_FONTSIZE = Color.FromHex("#afafaf");
        /// <summary>
        /// 主题橙色
        /// </summary>
        public static Color COLOR_PRIMARY_FONTSIZE = Color.FromHex("#ffa509");

        /// <summary>
        /// 分割线颜色
        /// </summary>
        static readonly Color COLOR_LINE = Color.FromHex("#eeeeee");

        /// <summary>
        /// 设计稿宽度 (iPhone 6, 375pt); SetOppositeValue scales from it.
        /// </summary>
        const double DESIGN_WIDTH = 375;

        /// <summary>
        /// 设备尺寸标识 (e.g. "IPHONE_SIZE_4.0"), from the platform's IDeviceTypServer.
        /// </summary>
        public static string SetEquipment()
        {
            return FreshIOC.Container.Resolve<IDeviceTypServer>().GetDeviceTypeStrFunc();
        }

        /// <summary>
        /// 相对值: scales a size laid out for a 375-wide screen to the current screen width.
        /// When the screen width is not known the value is returned unchanged.
        /// </summary>
        public static double SetOppositeValue(double value)
        {
            double width;
            try
            {
                width = Device.Info?.ScaledScreenSize.Width ?? 0;
            }
            catch (InvalidOperationException)
            {
                // Device.Info is set by the platform's Forms.Init; before that the size is unknown.
                return value;
            }
            if (width <= 0)
                return value;
            return Math.Round(value * width / DESIGN_WIDTH, 1);
        }

        /// <summary>
        /// 日期部分 "yyyy-MM-dd". Text that is not a date is returned as it is.
        /// </summary>
        public static string SetDatetime(string s)
        {
            DateTime time;
            return TryParseTime(s, out time) ? time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : s;
        }

        /// <summary>
        /// 时间部分 "HH:mm". Text that is not a date is returned as it is.
        /// </summary>
        public static string SetTodayDatetime(string s)
        {
            DateTime time;
            return TryParseTime(s, out time) ? time.ToString("HH:mm", CultureInfo.InvariantCulture) : s;
        }

        /// <summary>
        /// 消息时间 "yyyy-MM-dd HH:mm". Text that is not a date is returned as it is.
        /// </summary>
        public static string SetTimeFormat(string s)
        {
            DateTime time;
            return TryParseTime(s, out time) ? time.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) : s;
        }

        /// <summary>
        /// Reads server (ISO-8601, offset kept as sent) or local date text; the wall-clock time is kept.
        /// </summary>
        static bool TryParseTime(string s, out DateTime time)
        {
            DateTimeOffset offset;
            if (!string.IsNullOrWhiteSpace(s)
                && (DateTimeOffset.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out offset)
                    || DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out offset)))
            {
                time = offset.DateTime;
                return true;
            }
            time = default(DateTime);
            return false;
        }

        /// <summary>
        /// 搜索词/姓名: only Chinese characters, letters and digits (no spaces, no special characters).
        /// </summary>
        public static bool IsMatchSearchStr(string s)
        {
            return s != null && Regex.IsMatch(s, @"^[\u4e00-\u9fa5A-Za-z0-9]+$");
        }

        /// <summary>
        /// 委托编号/钥匙编号: only English letters or digits.
        /// </summary>
        public static bool IsMatchPassword(string s)
        {
            return s != null && Regex.IsMatch(s, @"^[A-Za-z0-9]+$");
        }

        /// <summary>
        /// 表单标签
        /// </summary>
        public static Label CreateLabel(string text)
        {
            return new Label
            {
                Text = text,
                FontSize = 14,
                TextColor = COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// 水平居中的标签
        /// </summary>
        public static Label CreateHorLabel(string text)
        {
            return new Label
            {
                Text = text,
                FontSize = 14,
                TextColor = COLOR_BLACK_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// 底部操作栏的标签 (去联系/写跟进/录带看)
        /// </summary>
        public static Label CreateHorLabelUpdate(string text)
        {
            return new Label
            {
                Text = text,
                FontSize = 15,
                TextColor = COLOR_BLACK_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
        }

        /// <summary>
        /// 指定字号和颜色的标签
        /// </summary>
        public static Label BuildLable(string text, int fontSize, string color)
        {
            return new Label
            {
                Text = text,
                FontSize = fontSize,
                TextColor = Color.FromHex(color)
            };
        }

        /// <summary>
        /// 细横线
        /// </summary>
        public static BoxView CreateHorLine()
        {
            return new BoxView
            {
                HeightRequest = 0.5,
                BackgroundColor = COLOR_LINE,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
        }

        /// <summary>
        /// 细横线 (stack layouts)
        /// </summary>
        public static BoxView CreateLine()
        {
            return new BoxView
            {
                HeightRequest = 0.5,
                BackgroundColor = COLOR_LINE,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// 左右留白的细横线
        /// </summary>
        public static BoxView MarginCreateLine()
        {
            return new BoxView
            {
                HeightRequest = 0.5,
                Margin = new Thickness(15, 0, 15, 0),
                BackgroundColor = COLOR_LINE,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// 左边留白的细横线
        /// </summary>
        public static BoxView CreateHorLineLeftSpace()
        {
            return new BoxView
            {
                HeightRequest = 0.5,
                Margin = new Thickness(15, 0, 0, 0),
                BackgroundColor = COLOR_LINE,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
        }

        /// <summary>
        /// 10 高的分隔条
        /// </summary>
        public static BoxView CreateTenPXHorLine()
        {
            return new BoxView
            {
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#efefef"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// 细竖线
        /// </summary>
        public static BoxView CreateVertLine()
        {
            return new BoxView
            {
                WidthRequest = 1,
                Margin = new Thickness(0, 10, 0, 10),
                BackgroundColor = COLOR_LINE,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// 右箭头
        /// </summary>
        public static Image CreateNextImage()
        {
            return new Image
            {
                Source = "next.png",
                Aspect = Aspect.AspectFit,
                WidthRequest = 15,
                HeightRequest = 15,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// 列表: rows of uneven height, no separators (cells draw their own lines), pull to refresh.
        /// </summary>
        public static ListView BuildListView()
        {
            return new ListView
            {
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                IsPullToRefreshEnabled = true,
                BackgroundColor = Color.White
            };
        }

        /// <summary>
        /// 列表底部提示: its text binds to FooterLabel and it shows while IsFooterShow is true.
        /// </summary>
        public static View SetFotter()
        {
            var lblFooter = new Label
            {
                TextColor = COLOR_GRAY_FONTSIZE,
                FontSize = 12,
                Text = "加载中...",
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 5, 0, 5)
            };
            lblFooter.SetBinding(Label.TextProperty, "FooterLabel");
            var footerLayout = new StackLayout { Children = { lblFooter } };
            footerLayout.SetBinding(VisualElement.IsVisibleProperty, "IsFooterShow");
            return footerLayout;
        }

        /// <summary>
        /// 加载提示 (a running indicator and the text)
        /// </summary>
        public static Grid CreateLoadDialog(string text)
        {
            var grid = new Grid
            {
                Padding = new Thickness(0, 20, 0, 20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            grid.Children.Add(new ActivityIndicator { IsRunning = true, Color = COLOR_PRIMARY_FONTSIZE, HorizontalOptions = LayoutOptions.Center }, 0, 0);
            grid.Children.Add(new Label { Text = text, FontSize = 14, TextColor = COLOR_GRAY_FONTSIZE, HorizontalOptions = LayoutOptions.Center }, 0, 1);
            return grid;
        }
    }
}
