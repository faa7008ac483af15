/*
 * Holds the three strings a message detail view binds to. Each setter raises a change notification
 * only when the new value differs under ordinal comparison, so setting the same text again causes
 * no UI update. Init hands the navigation data to the FreshMvvm base first, then stops when that
 * data is null.
 */
using System;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;

namespace FenviVex.PageModels.Me
{
    internal class MyMaesageDetailsPageModel : FreshBasePageModel
    {
        string _massTypeStr;

        /// <summary>
        /// Ordinal equality treats null and null as equal, so assigning null twice notifies once,
        /// while strings that differ only by case still count as a change.
        /// </summary>
        public string MassTypeStr
        {
            get { return _massTypeStr; }
            set
            {
                //如果没有变化，就跳出这个set
                if (String.Equals(_massTypeStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                else
                {
                    _massTypeStr = value;
                    //这里是关键，如果不做一个连接到BindingContext的过程，那么在UI中无法显示
                    RaisePropertyChanged(nameof(MassTypeStr));
                }
            }
        }

        string _massTimeStr;

        public string MassTimeStr
        {
            get { return _massTimeStr; }
            set
            {
                //如果没有变化，就跳出这个set
                if (String.Equals(_massTimeStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                else
                {
                    _massTimeStr = value;
                    //这里是关键，如果不做一个连接到BindingContext的过程，那么在UI中无法显示
                    RaisePropertyChanged(nameof(MassTimeStr));
                }
            }
        }

        string _massContentTexts;

        public string MassContentTexts
        {
            get { return _massContentTexts; }
            set
            {
                //如果没有变化，就跳出这个set
                if (String.Equals(_massContentTexts, value, StringComparison.Ordinal))
                {
                    return;
                }
                else
                {
                    _massContentTexts = value;
                    //这里是关键，如果不做一个连接到BindingContext的过程，那么在UI中无法显示
                    RaisePropertyChanged(nameof(MassContentTexts));
                }
            }
        }

        public MyMaesageDetailsPageModel()
        {
        }

        /// <summary>
        /// base.Init runs before the null check, so the base class sees every call, including calls
        /// with no data.
        /// </summary>
        public override void Init(object initData)
        {

            base.Init(initData);

            if (initData == null)
            {
                return;
            }
            // The as cast gives null instead of throwing when initData is some other type.
            MessagesItem messageItem = initData as MessagesItem;
        }
    }
}
