/*
 * Backs a search page that shows an empty result, and is filled once by Init from a
 * SendParameterModel that carries the search type label, the trade type number and the filter
 * text. Its properties raise change notifications for binding only when a value differs, and its
 * two commands either clear the filter or unwind navigation. Clearing and GoSearchHomePageFunc
 * both pop back to the previous page and hand it the same model instance, so any edit to the
 * model's fields here travels back with it.
 */
using System;
using Xamarin.Forms;
using FenviVex.Common;
namespace FenviVex.PageModels.HouseSource.SearchHouseSource
{
    public class FirstStepSearchHouse_NullDataPageModel : BasePageModel
    {
        #region 声明

        /// <summary>
        /// 清除内容图标出发的命令
        /// </summary>
        Command cleanImgVGerCommand;
        public Command CleanImgVGerCommand
        {
            get
            {
                return this.cleanImgVGerCommand;
            }
            set
            {
                // Equality check prevents redundant change notifications when the same command
                // instance is reassigned.
                if (Object.Equals(this.cleanImgVGerCommand, value))
                    return;
                this.cleanImgVGerCommand = value;
                RaisePropertyChanged("CleanImgVGerCommand");
            }
        }

        /// <summary>
        /// 顶部搜索返回图标出发的命令
        /// </summary>
        Command goBackImgVGerCommand;
        public Command GoBackImgVGerCommand
        {
            get
            {
                return this.goBackImgVGerCommand;
            }
            set
            {
                if (Object.Equals(this.goBackImgVGerCommand, value))
                    return;
                this.goBackImgVGerCommand = value;
                RaisePropertyChanged("GoBackImgVGerCommand");
            }
        }

        /// <summary>
        /// 顶部搜索框显示的文字
        /// </summary>
        string topSearchBarText;
        public string TopSearchBarText
        {
            get
            {
                return this.topSearchBarText;
            }
            set
            {
                // Ordinal comparison means a case-only difference still counts as a change and
                // notifies bindings.
                if (String.Equals(topSearchBarText, value, StringComparison.Ordinal))
                    return;
                this.topSearchBarText = value;
                RaisePropertyChanged("TopSearchBarText");
            }
        }

        /// <summary>
        /// 是否显示清楚小图标
        /// </summary>
        bool isShowCleanItem = true;
        public bool IsShowCleanItem
        {
            get
            {
                return this.isShowCleanItem;
            }
            set
            {
                if (isShowCleanItem == value)
                    return;
                isShowCleanItem = value;
                RaisePropertyChanged("IsShowCleanItem");
            }
        }

        /// <summary>
        /// 旋转图标是需要的值
        /// </summary>
        double imgVRotation = 0;
        public double ImgVRotation
        {
            get
            {
                return this.imgVRotation;
            }
            set
            {
                if (imgVRotation == value)
                    return;
                imgVRotation = value;
                RaisePropertyChanged("ImgVRotation");
            }
        }

        /// <summary>
        /// 新房/二手房/租/商铺/写字楼
        /// </summary>
        string topSearchTypeStr;
        public string TopSearchTypeStr
        {
            get
            {
                return this.topSearchTypeStr;
            }
            set
            {
                if (String.Equals(topSearchTypeStr, value, StringComparison.Ordinal))
                    return;
                this.topSearchTypeStr = value;
                RaisePropertyChanged("TopSearchTypeStr");
            }
        }

        /// <summary>
        /// 计数属的是二手房还是新房
        /// </summary>
        bool secondHouse;
        public bool isSecondHouse
        {
            get
            {
                return this.secondHouse;
            }
            set
            {
                if (secondHouse == value)
                    return;
                secondHouse = value;
                RaisePropertyChanged("isSecondHouse");
            }
        }

        /// <summary>
        /// 搜索的类型变量
        /// </summary>
        int tradeTypeNumber;
        /// <summary>
        /// Private, yet it still raises PropertyChanged, so only code in this class can set it.
        /// </summary>
        int TradeTypeNumber
        {
            get
            {
                return this.tradeTypeNumber;
            }
            set
            {
                if (tradeTypeNumber == value)
                    return;
                tradeTypeNumber = value;
                RaisePropertyChanged("TradeTypeNumber");
            }
        }

        /// <summary>
        /// 上面列表model
        /// </summary>
        SendParameterModel _model;


        #endregion

        public FirstStepSearchHouse_NullDataPageModel()
        {
            // Assigning through the setters raises change notifications, so bindings made before
            // this point still receive the commands.
            CleanImgVGerCommand = new Command(CleanImgVGerCommandFunc);
            GoBackImgVGerCommand = new Command(GoBackImgVGerCommandFunc);
        }

        #region 内部工具类
        public override void Init(object initData)
        {
            base.Init(initData);
            // initData must be a SendParameterModel; any other object leaves _model null and the
            // next line throws NullReferenceException.
            _model = initData as SendParameterModel;
            this.TopSearchTypeStr = _model.typeStr;
            this.TradeTypeNumber = _model.typeNum;
            // The filter text from the previous page becomes the search bar text, so the user sees
            // what produced the empty result.
            this.TopSearchBarText = _model.filterStr;
        }

        /// <summary>
        /// 向前一个界面退
        /// </summary>
        void GoBackImgVGerCommandFunc()
        {
            // Unwinds in two steps, first the SearchHouseSourcePageModel entry and then this page
            // itself, so going back skips the search page.
            CoreMethods.RemoveFromNavigation<SearchHouseSourcePageModel>(false);
            CoreMethods.RemoveFromNavigation();
        }

        /// <summary>
        /// 到搜索的主页
        /// </summary>
        public void GoSearchHomePageFunc()
        {
            // Pops without modal and with animation, passing the unchanged model back to the
            // previous page model.
            this.CoreMethods.PopPageModel(_model,false,true);
        }

        #endregion


        #region 外部调用类
        /// <summary>
        /// 清楚传来的数据
        /// </summary>
        void CleanImgVGerCommandFunc()
        {
            // Resets both the visible text and the shared model, so the page receiving the model
            // sees an empty filter rather than the old one.
            this.TopSearchBarText = "";
            // Hides the clear icon, since there is nothing left to clear.
            this.IsShowCleanItem = false;
            _model.filterStr = "";
            // Same pop as GoSearchHomePageFunc, but the model now carries the emptied filterStr.
            this.CoreMethods.PopPageModel(_model, false, true);
        }
        #endregion

    }
}
