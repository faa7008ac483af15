/*
 * A ScrollView with begin-scroll and end-scroll events, which fire only when something calls
 * OnBeginScroll or OnEndScroll.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class ScrollViewExpand : ScrollView
    {
        /// <summary>
        /// 滚动开始
        /// </summary>
        public event EventHandler BeginScroll;
        /// <summary>
        /// 滚动结束
        /// </summary>
        public event EventHandler EndScroll;

        /// <summary>
        ///   滚动开始
        /// </summary>
        public void OnBeginScroll()
        {
            // With no subscribers the null-conditional call does nothing; the event args are
            // passed as null.
            BeginScroll?.Invoke(this, null);
        }
        /// <summary>
        /// 滚动结束
        /// </summary>
        public void OnEndScroll()
        {
            EndScroll?.Invoke(this, null);
        }
    }
}
