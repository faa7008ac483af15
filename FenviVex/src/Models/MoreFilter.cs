/*
 * Represents one selectable option in a filter or sort panel, carrying its label, id, key, room
 * count, index, a numeric range, a date range and a sort direction. Every setter stores a new
 * value only when it differs and then raises PropertyChanged, so bindings refresh once per real
 * change. The four color properties have no storage: they are computed from IsSelected, and the
 * IsSelected setter raises their names so bound views re-read them. TagSelectedCommand carries the
 * tap action that a view binds to.
 */
using FenviVex.Common;
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace FenviVex.Models
{
    //更多 筛选
    public class MoreFilter : INotifyPropertyChanged
    {
        /// <summary>
        /// 标题
        /// </summary>
        private string _title;
        public string Title
        {
            get { return this._title; }
            set
            {
                if (string.Equals(this._title, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._title = value;
                this.OnPropertyChanged("Title");
            }
        }

        /// <summary>
        /// Id
        /// </summary>
        private int _id;
        public int Id
        {
            get { return this._id; }
            set
            {
                if (this._id == value)
                {
                    return;
                }
                this._id = value;
                this.OnPropertyChanged("Id");
            }
        }

        /// <summary>
        /// 键
        /// </summary>
        private string _key;
        public string Key
        {
            get { return this._key; }
            set
            {
                if (String.Equals(this._key, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._key = value;
                this.OnPropertyChanged("Key");
            }
        }

        /// <summary>
        /// Like the other int fields it starts at 0, so a zero count cannot be told apart from an
        /// unset one.
        /// </summary>
        private int _rooms;
        public int Rooms
        {
            get { return this._rooms; }
            set
            {
                if (_rooms == value)
                {
                    return;
                }
                _rooms = value;
                this.OnPropertyChanged("Rooms");
            }
        }

        /// <summary>
        /// 是否被选中中
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Going from false to true raises five events, the four color names first and IsSelected
        /// last, after which SelectedBackColor returns its selected value; without those extra
        /// names the colors would stay stale because their getters never notify on their own.
        /// </summary>
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                if (this._isSelected == value)
                {
                    return;
                }
                this._isSelected = value;

                OnPropertyChanged("SelectedBackColor");
                OnPropertyChanged("SelectedTextColor");
                OnPropertyChanged("SelectedSortBackColor");
                OnPropertyChanged("SelectedSortTextColor");
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 标签点击
        /// </summary>
        private Command _tagSelectedCommand;
        public Command TagSelectedCommand
        {
            get
            {
                return this._tagSelectedCommand;
            }
            set
            {
                if (Equals(this._tagSelectedCommand, value))
                {
                    return;
                }
                this._tagSelectedCommand = value;
                this.OnPropertyChanged("TagSelectedCommand");
            }
        }

        /// <summary>
        /// 选中背景色
        /// </summary>
        public Color SelectedBackColor
        {
            get
            {
                if (this.IsSelected)
                {
                    return Color.FromHex("#ffa509");
                }
                else
                {
                    return Color.FromHex("#eeeeee");
                }

            }
        }

        /// <summary>
        /// 选中文本色
        /// </summary>
        public Color SelectedTextColor
        {
            get
            {
                if (this.IsSelected)
                {
                    return Color.White;
                }
                else
                {
                    return Color.FromHex("#afafaf");
                }

            }
        }

        /// <summary>
        /// 排序选中背景色
        /// </summary>
        public Color SelectedSortBackColor
        {
            get
            {
                // The sort pair swaps roles with the tag pair: when selected,
                // SelectedSortBackColor returns the tag's unselected background value and
                // SelectedSortTextColor returns the tag's selected background value.
                if (this.IsSelected)
                {
                    return Color.FromHex("#eeeeee");
                }
                else
                {
                    return Color.White;
                }
            }
        }

        /// <summary>
        /// 排序选中文本色
        /// </summary>
        public Color SelectedSortTextColor
        {
            get
            {
                if (this.IsSelected)
                {
                    return Color.FromHex("#ffa509");
                }
                else
                {
                    // The unselected sort text color comes from UIFactory, so changing that shared
                    // value also changes this entry.
                    return UIFactory.COLOR_BLACK_FONTSIZE;
                }

            }
        }
        private int _index;
        /// <summary>
        /// 索引
        /// </summary>
        public int Index
        {
            get { return this._index; }
            set
            {
                if (_index == value)
                {
                    return;
                }
                _index = value;
                this.OnPropertyChanged("Index");
            }
        }



        /// <summary>
        /// 开始范围
        /// </summary>
        private double? _low;
        public double? Low
        {
            get { return this._low; }
            set
            {
                // double.Equals here resolves to the static object.Equals on boxed nullables, so
                // two nulls count as equal while null versus 0 counts as a change; for example
                // setting Low from null to 0 raises Low.
                if (double.Equals(this._low, value))
                {
                    return;
                }
                this._low = value;
                this.OnPropertyChanged("Low");
            }
        }

        /// <summary>
        /// 结束范围
        /// </summary>
        private double? _high;
        public double? High
        {
            get { return this._high; }
            set
            {
                if (double.Equals(this._high, value))
                {
                    return;
                }
                this._high = value;
                this.OnPropertyChanged("High");
            }
        }

        /// <summary>
        /// 开始排序日期
        /// </summary>
        private int _lowDate;
        /// <summary>
        /// LowDate and HighDate are plain ints defaulting to 0, so an unset bound cannot be told
        /// from a bound of 0, unlike the nullable Low and High.
        /// </summary>
        public int LowDate
        {
            get { return this._lowDate; }
            set
            {
                if (_lowDate == value)
                {
                    return;
                }
                _lowDate = value;
                this.OnPropertyChanged("LowDate");
            }
        }

        /// <summary>
        /// 结束排序日期
        /// </summary>
        private int _highDate;
        public int HighDate
        {
            get { return this._highDate; }
            set
            {
                if (_highDate == value)
                {
                    return;
                }
                _highDate = value;
                this.OnPropertyChanged("HighDate");
            }
        }

        /// <summary>
        /// 排序规则
        /// </summary>
        private bool? _sortFlag;
        /// <summary>
        /// The nullable bool gives three states, true, false and null; bool.Equals compares them
        /// the same way as Low, so moving from null to false raises SortFlag.
        /// </summary>
        public bool? SortFlag
        {
            get { return this._sortFlag; }
            set
            {
                if (bool.Equals(this._sortFlag, value))
                {
                    return;
                }
                this._sortFlag = value;
                this.OnPropertyChanged("SortFlag");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the handler to a local keeps the null check and the call on one delegate even if
        /// a subscriber is removed in between.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var eventHandler = this.PropertyChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
