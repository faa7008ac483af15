/*
 * Builds, entirely in code, a form for recording one follow-up on a property listing. The form has
 * two pickers (listing validity and follow-up type), a multi-line text box with an overlaid hint,
 * five tappable tag boxes and a submit bar. The constructor creates the controls in InitCtrls and
 * then nests them in SetLayouts, so the controls must exist before the layout step reads them.
 * Picker items and selections, the text, the hint's visibility and every tap are wired by binding
 * path to the page's binding context, which ViewModel exposes as a WriteFollowUpPageModel. When
 * the page appears, and when the hardware back button is pressed, the page reads that model's
 * IsForce flag to decide whether the title shows its left icon and whether leaving is allowed.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using FFImageLoading.Forms;
using FFImageLoading.Work;
using FFImageLoading.Transformations;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource;
using FFImageLoading;

namespace FenviVex.Pages.HouseSource
{
    /// <summary>
    /// Each control and container is kept in a private field behind a public property. The setters
    /// shown only store the value and raise PropertyChanged; none of them moves a new view into the
    /// visual tree, which is assembled once, during construction, in SetLayouts.
    /// </summary>
    public class WriteFollowUpPage : BaseContentPage
    {

        #region 定义控件
        /// <summary>
        /// Caption of the validity row; SetLayouts puts it first in FollowUpTextLayout, to the left
        /// of the validity picker's wrapper.
        /// </summary>
        Label isEffectiveHousing;
        /// <summary>
        /// 房源有效性
        /// </summary>
        public Label IsEffectiveHousing
        {
            set
            {
                // Every property setter in this class follows this pattern: a value equal to the
                // current one (by object.Equals, which also treats null over null as equal)
                // returns early, so PropertyChanged is raised only when a different value is
                // assigned.
                if (object.Equals(isEffectiveHousing, value))
                    return;
                isEffectiveHousing = value;
                // The name is passed as a string literal matching the property's own name, so
                // renaming the property needs this literal changed by hand or listeners keyed to
                // the old name stop being notified.
                OnPropertyChanged("IsEffectiveHousing");
            }
            get
            {
                return isEffectiveHousing;
            }
        }

        /// <summary>
        /// Caption of the follow-up type row, placed before FollowUpTypePicker in
        /// FollowUpTypeLayout.
        /// </summary>
        Label followUpType;
        /// <summary>
        /// 跟进类型
        /// </summary>
        public Label FollowUpType
        {
            set
            {
                if (object.Equals(followUpType, value))
                    return;
                followUpType = value;
                OnPropertyChanged("FollowUpType");
            }
            get
            {
                return followUpType;
            }
        }

        /// <summary>
        /// Built as a CustomPicker in InitCtrls. Its items and its selection come from bindings to
        /// the model, and SetLayouts wraps it in LableAndImage so it is pushed to the right end of
        /// the validity row.
        /// </summary>
        Picker effectiveCirculationHousingPicker;
        /// <summary>
        /// 房源有效性各项
        /// </summary>
        public Picker EffectiveCirculationHousingPicker
        {
            set
            {
                if (object.Equals(effectiveCirculationHousingPicker, value))
                    return;
                effectiveCirculationHousingPicker = value;
                OnPropertyChanged("EffectiveCirculationHousingPicker");
            }
            get
            {
                return effectiveCirculationHousingPicker;
            }
        }

        /// <summary>
        /// Also built as a CustomPicker and bound to the model's follow-up type list and selection;
        /// placed directly in FollowUpTypeLayout, between its caption and the arrow image.
        /// </summary>
        Picker followUpTypePicker;
        /// <summary>
        /// 跟进类型各项
        /// </summary>
        public Picker FollowUpTypePicker
        {
            set
            {
                if (object.Equals(followUpTypePicker, value))
                    return;
                followUpTypePicker = value;
                OnPropertyChanged("FollowUpTypePicker");
            }
            get
            {
                return followUpTypePicker;
            }
        }

        Image addContextImage;
        /// <summary>
        /// 添加标签小图片
        /// </summary>
        public Image effective
        {
            set
            {
                if (object.Equals(addContextImage, value))
                    return;
                addContextImage = value;
                OnPropertyChanged("effective");
            }
            get
            {
                return addContextImage;
            }
        }

        Image explainImage;
        /// <summary>
        /// 说明的图片
        /// </summary>
        public Image follow
        {
            set
            {
                if (object.Equals(explainImage, value))
                    return;
                explainImage = value;
                OnPropertyChanged("follow");
            }
            get
            {
                return explainImage;
            }
        }

        /// <summary>
        /// Multi-line input for the follow-up text. Editor.Text binds two-way by default, so what
        /// the user types is written back to the model's EditorText path.
        /// </summary>
        Editor editorContext;
        /// <summary>
        /// 请输入跟进内容
        /// </summary>
        public Editor EditorContext
        {
            set
            {
                if (object.Equals(editorContext, value))
                    return;
                editorContext = value;
                OnPropertyChanged("EditorContext");
            }
            get
            {
                return editorContext;
            }
        }

        /// <summary>
        /// Hint label drawn over EditorContext in the same grid cell. Its visibility is bound to
        /// the model and is also set directly by the editor's event handlers.
        /// </summary>
        Label editorPlaceholder;
        /// <summary>
        /// EditorContext输入框提示文字
        /// </summary>
        public Label EditorPlaceholder
        {
            set
            {
                if (object.Equals(editorPlaceholder, value))
                    return;
                editorPlaceholder = value;
                OnPropertyChanged("EditorPlaceholder");
            }
            get
            {
                return editorPlaceholder;
            }
        }

        /// <summary>
        /// One-column grid whose job is to stack EditorPlaceholder over EditorContext in a single
        /// cell.
        /// </summary>
        Grid editorAndLable;
        /// <summary>
        ///  EditorContext输入框和提示文字的Grid
        /// </summary>
        public Grid EditorAndLable
        {
            set
            {
                if (object.Equals(editorAndLable, value))
                    return;
                editorAndLable = value;
                OnPropertyChanged("EditorAndLable");
            }
            get
            {
                return editorAndLable;
            }
        }

        /// <summary>
        /// White inner box holding the content caption block and the editor block; ContentLines
        /// wraps it to draw a border around it.
        /// </summary>
        StackLayout contentLine;
        /// <summary>
        /// 跟进内容抬头线条
        /// </summary>
        public StackLayout ContentLine
        {
            set
            {
                if (object.Equals(contentLine, value))
                    return;
                contentLine = value;
                OnPropertyChanged("ContentLine");
            }
            get
            {
                return contentLine;
            }
        }


        /// <summary>
        /// Gray outer box. Its 1-unit padding on all sides lets its own gray background show around
        /// the white ContentLine as a thin frame.
        /// </summary>
        StackLayout contentLines;
        /// <summary>
        ///    contentLine，editorlayout包装
        /// </summary>
        public StackLayout ContentLines
        {
            set
            {
                if (object.Equals(contentLines, value))
                    return;
                contentLines = value;
                OnPropertyChanged("ContentLines");
            }
            get
            {
                return contentLines;
            }
        }

        /// <summary>
        /// Caption shown above the editor, inside ContentLableLayout.
        /// </summary>
        Label followUpText;
        /// <summary>
        /// 跟进内容
        /// </summary>
        public Label FollowUpText
        {
            set
            {
                if (object.Equals(followUpText, value))
                    return;
                followUpText = value;
                OnPropertyChanged("FollowUpText");
            }
            get
            {
                return followUpText;
            }
        }

        /// <summary>
        /// Caption above the tag grid, wrapped by OptionalTextLayout.
        /// </summary>
        Label optionalText;
        /// <summary>
        /// 可选标签
        /// </summary>
        public Label OptionalText
        {
            set
            {
                if (object.Equals(optionalText, value))
                    return;
                optionalText = value;
                OnPropertyChanged("OptionalText");
            }
            get
            {
                return optionalText;
            }
        }

        /// <summary>
        /// Padded column (10 left and right, 15 on top) that holds FollowUpText above the editor
        /// area inside ContentLine.
        /// </summary>
        StackLayout contentLableLayout;
        /// <summary>
        /// 内容和标签文字
        /// </summary>
        public StackLayout ContentLableLayout
        {
            set
            {
                if (object.Equals(contentLableLayout, value))
                    return;
                contentLableLayout = value;
                OnPropertyChanged("ContentLableLayout");
            }
            get
            {
                return contentLableLayout;
            }
        }

        /// <summary>
        /// Holds EditorAndLable with 5 units of left padding and 10 of right, inside ContentLine
        /// below the caption.
        /// </summary>
        StackLayout editorLayout;
        /// <summary>
        /// EditorContext输入框
        /// </summary>
        public StackLayout EditorLayout
        {
            set
            {
                if (object.Equals(editorLayout, value))
                    return;
                editorLayout = value;
                OnPropertyChanged("EditorLayout");
            }
            get
            {
                return editorLayout;
            }
        }

        /// <summary>
        /// Horizontal wrapper for EffectiveCirculationHousingPicker. EndAndExpand makes it take the
        /// free width left in the row and sit at its end, so the picker lines up on the right
        /// beside the arrow.
        /// </summary>
        StackLayout lableAndImage;
        /// <summary>
        ///房源有效性
        /// </summary>
        public StackLayout LableAndImage
        {
            set
            {
                if (object.Equals(lableAndImage, value))
                    return;
                lableAndImage = value;
                OnPropertyChanged("LableAndImage");
            }
            get
            {
                return lableAndImage;
            }
        }

        /// <summary>
        /// 45-high white row holding the validity caption, LableAndImage and then an arrow image
        /// from UIFactory.CreateNextImage; it is the first child of WholeLayout.
        /// </summary>
        StackLayout followUpTextLayout;
        /// <summary>
        ///VIEW(>)和VIEW(房源有效性 )
        /// </summary>
        public StackLayout FollowUpTextLayout
        {
            set
            {
                if (object.Equals(followUpTextLayout, value))
                    return;
                followUpTextLayout = value;
                OnPropertyChanged("FollowUpTextLayout");
            }
            get
            {
                return followUpTextLayout;
            }
        }

        /// <summary>
        /// 45-high row laid out like FollowUpTextLayout but for the follow-up type; here the picker
        /// is placed without a wrapper.
        /// </summary>
        StackLayout followUpTypeLayout;
        /// <summary>
        ///跟进类型(>)和跟进类型下拉选
        /// </summary>
        public StackLayout FollowUpTypeLayout
        {
            set
            {
                if (object.Equals(followUpTypeLayout, value))
                    return;
                followUpTypeLayout = value;
                OnPropertyChanged("FollowUpTypeLayout");
            }
            get
            {
                return followUpTypeLayout;
            }
        }

        /// <summary>
        /// Root of the scrollable part of the form. The constructor puts it inside a ScrollView, so
        /// only these rows scroll while the title area and the submit bar stay in place.
        /// </summary>
        StackLayout wholeLayout;
        /// <summary>
        /// 整个页面
        /// </summary>
        public StackLayout WholeLayout
        {
            set
            {
                if (object.Equals(wholeLayout, value))
                    return;
                wholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
            get
            {
                return wholeLayout;
            }
        }

        /// <summary>
        /// Horizontal row padded 15 on the left, top and right and 13 below, holding the framed
        /// editor block.
        /// </summary>
        StackLayout topLayout;
        /// <summary>
        /// 房源有效性到跟进内容部分
        /// </summary>
        public StackLayout TopLayout
        {
            set
            {
                if (object.Equals(topLayout, value))
                    return;
                topLayout = value;
                OnPropertyChanged("TopLayout");
            }
            get
            {
                return topLayout;
            }
        }

        /// <summary>
        /// Wraps OptionalText so that it fills the width above the tag grid.
        /// </summary>
        StackLayout optionalTextLayout;
        /// <summary>
        /// 可选标签:文字
        /// </summary>
        public StackLayout OptionalTextLayout
        {
            set
            {
                if (object.Equals(optionalTextLayout, value))
                    return;
                optionalTextLayout = value;
                OnPropertyChanged("OptionalTextLayout");
            }
            get
            {
                return optionalTextLayout;
            }
        }

        /// <summary>
        /// Last child of WholeLayout: the tag caption followed by FirstLableRow, padded 15 on the
        /// left and right.
        /// </summary>
        StackLayout bottomLayout;
        /// <summary>
        /// 标签所有部分
        /// </summary>
        public StackLayout BottomLayout
        {
            set
            {
                if (object.Equals(bottomLayout, value))
                    return;
                bottomLayout = value;
                OnPropertyChanged("BottomLayout");
            }
            get
            {
                return bottomLayout;
            }
        }
        #endregion
        /// <summary>
        /// Casts the binding context with as, so this returns null instead of throwing when no
        /// context is set or the context is of another type.
        /// </summary>
        public WriteFollowUpPageModel ViewModel
        {
            get
            {
                return BindingContext as WriteFollowUpPageModel;
            }
        }

        #region 回访


        /// <summary>
        /// Each of the five tags below is built from three parts: a gray Label, a white inner
        /// StackLayout (the ...Line property) that carries the tap gesture, and a gray outer
        /// StackLayout (the ...Lines property) whose 1-unit padding draws the border. Only the
        /// outer layout is placed in LableGrid.
        /// </summary>
        Label returnVisitLable;
        /// <summary>
        /// 回访
        /// </summary>
        /// <value>The return visit lable.</value>
        public Label ReturnVisitLable
        {
            set
            {
                if (object.Equals(returnVisitLable, value))
                    return;
                returnVisitLable = value;
                OnPropertyChanged("ReturnVisitLable");
            }
            get
            {
                return returnVisitLable;
            }
        }

        /// <summary>
        /// White inner box of the return-visit tag; tapping it runs ReturnVisitLableCommand on the
        /// model.
        /// </summary>
        StackLayout returnVisitLableLine;
        /// <summary>
        /// 回访,带框框
        /// </summary>
        /// <value>The return visit lable line.</value>
        public StackLayout ReturnVisitLableLine
        {
            set
            {
                if (object.Equals(returnVisitLableLine, value))
                    return;
                returnVisitLableLine = value;
                OnPropertyChanged("ReturnVisitLableLine");
            }
            get
            {
                return returnVisitLableLine;
            }
        }

        /// <summary>
        /// Gray 28-high frame around ReturnVisitLableLine, placed in LableGrid at row 1, column 0.
        /// </summary>
        StackLayout returnVisitLableLines;
        /// <summary>
        /// 回访,带框框,Layout
        /// </summary>
        /// <value>The return visit lable lines.</value>
        public StackLayout ReturnVisitLableLines
        {
            set
            {
                if (object.Equals(returnVisitLableLines, value))
                    return;
                returnVisitLableLines = value;
                OnPropertyChanged("ReturnVisitLableLines");
            }
            get
            {
                return returnVisitLableLines;
            }
        }


        /// <summary>
        /// Second tag; tapping its inner box runs StopLableCommand, and its frame sits at row 1,
        /// column 1.
        /// </summary>
        Label stopLable;
        /// <summary>
        /// 暂停
        /// </summary>
        /// <value>The stop lable.</value>
        public Label StopLable
        {
            set
            {
                if (object.Equals(stopLable, value))
                    return;
                stopLable = value;
                OnPropertyChanged("StopLable");
            }
            get
            {
                return stopLable;
            }
        }


        StackLayout stopLableLine;
        /// <summary>
        /// 暂停,带框框
        /// </summary>
        /// <value>The Stop lable line.</value>
        public StackLayout StopLableLine
        {
            set
            {
                if (object.Equals(stopLableLine, value))
                    return;
                stopLableLine = value;
                OnPropertyChanged("StopLableLine");
            }
            get
            {
                return stopLableLine;
            }
        }

        StackLayout stopLableLines;
        /// <summary>
        /// 暂停,带框框,Layout
        /// </summary>
        /// <value>The Stop lable lines.</value>
        public StackLayout StopLableLines
        {
            set
            {
                if (object.Equals(stopLableLines, value))
                    return;
                stopLableLines = value;
                OnPropertyChanged("StopLableLines");
            }
            get
            {
                return stopLableLines;
            }
        }


        /// <summary>
        /// Third tag; it is bound to OKLableCommand and framed at row 1, column 2.
        /// </summary>
        Label okLable;
        /// <summary>
        /// 成交
        /// </summary>
        /// <value>The ok lable.</value>
        public Label OKLable
        {
            set
            {
                if (object.Equals(okLable, value))
                    return;
                okLable = value;
                OnPropertyChanged("OKLable");
            }
            get
            {
                return okLable;
            }
        }


        StackLayout okLableLine;
        /// <summary>
        /// 成交,带框框
        /// </summary>
        /// <value>The ok lable line.</value>
        public StackLayout OKLableLine
        {
            set
            {
                if (object.Equals(okLableLine, value))
                    return;
                okLableLine = value;
                OnPropertyChanged("OKLableLine");
            }
            get
            {
                return okLableLine;
            }
        }

        StackLayout okLableLines;
        /// <summary>
        /// 成交,带框框,Layout
        /// </summary>
        /// <value>The ok lable lines.</value>
        public StackLayout OKLableLines
        {
            set
            {
                if (object.Equals(okLableLines, value))
                    return;
                okLableLines = value;
                OnPropertyChanged("OKLableLines");
            }
            get
            {
                return okLableLines;
            }
        }


        /// <summary>
        /// Fourth tag; it is bound to OtherOKLableCommand and framed in the last of the four
        /// columns of row 1.
        /// </summary>
        Label otherOKLable;
        /// <summary>
        /// 他司成交
        /// </summary>
        /// <value>The other ok lable.</value>
        public Label OtherOKLable
        {
            set
            {
                if (object.Equals(otherOKLable, value))
                    return;
                otherOKLable = value;
                OnPropertyChanged("OtherOKLable");
            }
            get
            {
                return otherOKLable;
            }
        }


        StackLayout otherOKLableLine;
        /// <summary>
        /// 他司成交,带框框
        /// </summary>
        /// <value>The other ok lable line.</value>
        public StackLayout OtherOKLableLine
        {
            set
            {
                if (object.Equals(otherOKLableLine, value))
                    return;
                otherOKLableLine = value;
                OnPropertyChanged("OtherOKLableLine");
            }
            get
            {
                return otherOKLableLine;
            }
        }

        StackLayout otherOKLableLines;
        /// <summary>
        /// 他司成交,带框框,Layout
        /// </summary>
        /// <value>The other ok lable lines.</value>
        public StackLayout OtherOKLableLines
        {
            set
            {
                if (object.Equals(otherOKLableLines, value))
                    return;
                otherOKLableLines = value;
                OnPropertyChanged("OtherOKLableLines");
            }
            get
            {
                return otherOKLableLines;
            }
        }


        /// <summary>
        /// Fifth tag; it is bound to ContractNegotiationLableCommand and is the only tag in the
        /// grid's second row.
        /// </summary>
        Label contractNegotiationLable;
        /// <summary>
        /// 合同洽谈
        /// </summary>
        /// <value>The contract negotiation lable.</value>
        public Label ContractNegotiationLable
        {
            set
            {
                if (object.Equals(contractNegotiationLable, value))
                    return;
                contractNegotiationLable = value;
                OnPropertyChanged("ContractNegotiationLable");
            }
            get
            {
                return contractNegotiationLable;
            }
        }


        StackLayout contractNegotiationLableLine;
        /// <summary>
        /// 合同洽谈,带框框
        /// </summary>
        /// <value>The contract negotiation lable line.</value>
        public StackLayout ContractNegotiationLableLine
        {
            set
            {
                if (object.Equals(contractNegotiationLableLine, value))
                    return;
                contractNegotiationLableLine = value;
                OnPropertyChanged("ContractNegotiationLableLine");
            }
            get
            {
                return contractNegotiationLableLine;
            }
        }

        StackLayout contractNegotiationLableLines;
        /// <summary>
        /// 合同洽谈,带框框,Layout
        /// </summary>
        /// <value>The contract negotiation lable lines.</value>
        public StackLayout ContractNegotiationLableLines
        {
            set
            {
                if (object.Equals(contractNegotiationLableLines, value))
                    return;
                contractNegotiationLableLines = value;
                OnPropertyChanged("ContractNegotiationLableLines");
            }
            get
            {
                return contractNegotiationLableLines;
            }
        }


        /// <summary>
        /// Grid of four equal star columns. The tags fill row 1 from left to right, and the fifth
        /// goes to row 2 under the first.
        /// </summary>
        Grid lableGrid;
        /// <summary>
        /// 标签Grid
        /// </summary>
        /// <value>The lable grid.</value>
        public Grid LableGrid
        {
            set
            {
                if (object.Equals(lableGrid, value))
                    return;
                lableGrid = value;
                OnPropertyChanged("LableGrid");
            }
            get
            {
                return lableGrid;
            }
        }



        /// <summary>
        /// Horizontal, zero-spacing wrapper that holds LableGrid and is itself placed in
        /// BottomLayout after the tag caption.
        /// </summary>
        StackLayout firstLableRow;
        public StackLayout FirstLableRow
        {
            set
            {
                if (object.Equals(firstLableRow, value))
                    return;
                firstLableRow = value;
                OnPropertyChanged("FirstLableRow");
            }
            get
            {
                return firstLableRow;
            }
        }

        /// <summary>
        /// A Label styled as a button. It has no click event of its own; taps are taken by the
        /// gesture recognizer on SubmitBtnLayout.
        /// </summary>
        Label submitBtn;
        /// <summary>
        /// 提交按钮
        /// </summary>
        public Label SubmitBtn
        {
            set
            {
                if (object.Equals(submitBtn, value))
                    return;
                submitBtn = value;
                OnPropertyChanged("SubmitBtn");
            }
            get
            {
                return submitBtn;
            }
        }

        /// <summary>
        /// The constructor places this after the ScrollView and outside it, so the submit bar stays
        /// at the bottom of the page while the form scrolls.
        /// </summary>
        StackLayout submitBtnLayout;
        /// <summary>
        /// 提交按钮布局
        /// </summary>
        public StackLayout SubmitBtnLayout
        {
            set
            {
                if (object.Equals(submitBtnLayout, value))
                    return;
                submitBtnLayout = value;
                OnPropertyChanged("SubmitBtnLayout");
            }
            get
            {
                return submitBtnLayout;
            }
        }

        /// <summary>
        /// Holds the page's whole content. The constructor assigns it first and then sets Content
        /// from it.
        /// </summary>
        StackLayout mainContentLayout;
        public StackLayout contentLayout
        {
            set
            {
                if (object.Equals(mainContentLayout, value))
                    return;
                mainContentLayout = value;
                OnPropertyChanged("contentLayout");
            }
            get
            {
                return mainContentLayout;
            }
        }


        #endregion
        /// <summary>
        /// Order matters here. The title flags are set before InitTitleLayout so they are in place
        /// when the title is built, and InitCtrls must run before SetLayouts, which reads every
        /// control InitCtrls creates. OnAppearing later clears the title area and builds it again.
        /// </summary>
        public WriteFollowUpPage()
        {
            TitleName = "写跟进";
            LeftIcon_Visible = false;
            InitTitleLayout();
            BackgroundColor = Color.White;
            InitCtrls();
            SetLayouts();
            // Vertical stack with no spacing: the title area baseLayout on top, then the
            // scrollable form, then the submit bar. FillAndExpand lets it take the page's full
            // height, which gives the EndAndExpand on the bar room to push it down.
            var mainLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    new ScrollView
                    {
                        Content = WholeLayout
                    },
                    SubmitBtnLayout
                }
            };
            contentLayout = mainLayout;
            // The page shows only this one tree; nothing in the class replaces Content after
            // construction.
            Content = contentLayout;
        }




        #region 初始化控件
        /// <summary>
        /// Creates each control and wires its bindings and events. Nothing here is added to a
        /// parent, so nothing is shown until SetLayouts and the constructor place the controls.
        /// Binding paths are plain strings resolved against the binding context, so a misspelled
        /// path is not caught by the compiler.
        /// </summary>
        public void InitCtrls()
        {
            #region 房源有效性
            this.IsEffectiveHousing = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "房源有效性",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            #endregion
            #region 跟进类型
            this.FollowUpType = new Label
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "跟进类型",
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
            };
            #endregion
            #region 房源有效性各项Picker

            // The property is typed as Picker but holds a CustomPicker; only FontSize and vertical
            // options are set before the bindings.
            this.EffectiveCirculationHousingPicker = new CustomPicker
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            //绑定数据
            this.EffectiveCirculationHousingPicker.SetBinding(Picker.ItemsSourceProperty, "HouseSourceValidityTypes");
            // Picker.SelectedItem binds two-way by default, so choosing an entry writes it back to
            // the model's SelectedHouseSourceValidityType.
            this.EffectiveCirculationHousingPicker.SetBinding(Picker.SelectedItemProperty, "SelectedHouseSourceValidityType");
            #endregion
            #region 跟进类型Picker

            this.FollowUpTypePicker = new CustomPicker
            {
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };

            //绑定数据
            this.FollowUpTypePicker.SetBinding(Picker.ItemsSourceProperty, "FollowUpTypes");
            // The selection path SelectedFollowUpTypes and the list path FollowUpTypes must both
            // match model property names exactly, including the plural in the selection path.
            this.FollowUpTypePicker.SetBinding(Picker.SelectedItemProperty, "SelectedFollowUpTypes");
            #endregion
            #region
            this.follow = UIFactory.CreateNextImage();
            #endregion

            #region 标签和文字
            this.FollowUpText = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                Text = "跟进内容：",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };




            #endregion

            #region 内容控件
            this.EditorContext = new Editor()
            {
                FontSize = 12,
            };
            // A fixed height request of 250 sets the size of the editor block; the hint shares its
            // grid cell and is drawn inside this area.
            this.EditorContext.HeightRequest = 250;
            this.EditorContext.TextColor = Color.FromHex("#333333");
            this.EditorContext.HorizontalOptions = LayoutOptions.FillAndExpand;
            this.EditorContext.VerticalOptions = LayoutOptions.FillAndExpand;
            // The three handlers keep the hint in step with focus and content: Focused and
            // TextChanged hide it, and Unfocused shows it again only when the text is null or
            // empty.
            EditorContext.Unfocused += EditorContext_Unfocused;
            EditorContext.Focused += EditorContext_Focused;
            EditorContext.TextChanged += EditorContext_TextChanged;
            //绑定数据
            this.EditorContext.SetBinding(Editor.TextProperty, "EditorText");

            // TranslationX 6 and TranslationY 8 shift the hint after layout, moving it right and
            // down within the editor's area. Since it is added to the grid after the editor, it is
            // drawn on top of it.
            this.EditorPlaceholder = new Label
            {
                FontSize = 12,
                TranslationX = 6,
                TranslationY = 8,
                Text = "请输入跟进内容",
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
            };
            // The model's EditorPlaceholderIsVisible supplies the state through the binding, while
            // the event handlers below also set IsVisible directly on the same label.
            this.EditorPlaceholder.SetBinding(Label.IsVisibleProperty, "EditorPlaceholderIsVisible");

            #endregion

            #region 标签grid


            // EndAndExpand places this caption at the bottom of whatever vertical space
            // OptionalTextLayout gives it.
            this.OptionalText = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Text = "可选标签：",
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };

            // The five tag labels share one gray color and size 12 and are centered in their
            // boxes. No code in this class changes their color when a tag is tapped.
            this.ReturnVisitLable = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "回访",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };

            this.StopLable = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "暂停",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };

            this.OKLable = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "成交",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };

            this.OtherOKLable = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "他司成交",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };

            this.ContractNegotiationLable = new Label
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "合同洽谈",
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };

            #endregion

            #region 提交按钮
            // A fixed 48-high filled bar with centered white 18-size text. FillAndExpand stretches
            // it across the width of SubmitBtnLayout.
            this.SubmitBtn = new Label
            {
                Text = "提交",
                HeightRequest = 48,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 18,
                TextColor = Color.White,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
            };



            #endregion
        }

        /// <summary>
        /// Runs on every change, including a deletion that leaves the box empty; in that case the
        /// hint stays hidden until focus leaves and EditorContext_Unfocused checks the text.
        /// </summary>
        void EditorContext_TextChanged(object sender, TextChangedEventArgs e)
        {
            EditorPlaceholder.IsVisible = false;
        }

        /// <summary>
        /// Example: the user taps the box (the hint is hidden), types nothing and leaves; Text is
        /// null or empty, so the hint comes back. With any text left, even a single space, the hint
        /// stays hidden.
        /// </summary>
        void EditorContext_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(EditorContext.Text))
            {
                EditorPlaceholder.IsVisible = true;
            }
        }

        void FollowUpTypePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        void EffectiveCirculationHousingPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides the hint as soon as the editor gets focus, before anything is typed, so the hint
        /// does not sit under the caret.
        /// </summary>
        void EditorContext_Focused(object sender, FocusEventArgs e)
        {
            EditorPlaceholder.IsVisible = false;
        }
        #endregion
        #region 布局
        /// <summary>
        /// Nests the controls created by InitCtrls into the tree and appends them to WholeLayout in
        /// display order: validity row, divider, type row, divider, framed editor block, tag
        /// section. It must run after InitCtrls, and the constructor reads WholeLayout and
        /// SubmitBtnLayout right after it returns.
        /// </summary>
        public void SetLayouts()
        {
            #region 整个页面布局
            // Zero spacing and padding keep the rows flush, so only the 0.5-high divider lines
            // separate them.
            WholeLayout = new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 0, 0) };
            #endregion

            #region 各个标签布局
            this.LableAndImage = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                    {
                        EffectiveCirculationHousingPicker
                }
            };

            #endregion

            #region view(>)和房源有效性
            // Padding 15 on the left and right lines the caption and arrow up with the other
            // sections; a fresh arrow image is created here rather than reusing the follow
            // property.
            this.FollowUpTextLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =    {
                             IsEffectiveHousing,
                             LableAndImage,
                             UIFactory.CreateNextImage()
                             }

            };

            #endregion
            #region 跟进内容布局
            WholeLayout.Children.Add(FollowUpTextLayout);
            #endregion
            #region 房源有效性和跟进类型之间的Boxview
            // CreateLine returns a new BoxView on each call, so this divider and the one after the
            // type row are separate views.
            WholeLayout.Children.Add(CreateLine());
            #endregion 
            #region 跟进类型
            this.FollowUpTypeLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =    {
                             FollowUpType,
                             FollowUpTypePicker,
                             UIFactory.CreateNextImage()
                             }
            };

            #endregion
            WholeLayout.Children.Add(FollowUpTypeLayout);
            #region 跟进类型和内容输入框之间的Boxview
            WholeLayout.Children.Add(CreateLine());
            #endregion
            #region 内容布局
            // Caption block at the top of the framed editor area; zero spacing keeps the caption
            // directly above the editor block.
            ContentLableLayout = new StackLayout
            {
                Padding = new Thickness(10, 15, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children = {
                               this.FollowUpText
                            }
            };



            // Zero padding and spacing so the hint's translation is measured from the editor's own
            // edge.
            this.EditorAndLable = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0,
                ColumnSpacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            // One star column takes the full width; the single Auto row is defined before the
            // children are added.
            this.EditorAndLable.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this.EditorAndLable.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });


            // The editor and the hint are both placed at column 0, row 1 of the same grid. Sharing
            // that cell is what overlays the hint on the editor, and the hint, added second, is
            // drawn above it.
            EditorAndLable.Children.Add(EditorContext,
                                    0, 1);
            this.EditorAndLable.Children.Add(EditorPlaceholder, 0, 1);

            #endregion

            #region 输入框布局
            // Sits below ContentLableLayout inside ContentLine; FillAndExpand lets the editor grow
            // into the space it is given.
            EditorLayout = new StackLayout
            {
                Padding = new Thickness(5, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,//控件之间的间距
                Children =
                    {
                        EditorAndLable
                    }
            };




            // White background inside the gray ContentLines; together they give the editor block
            // its 1-unit border.
            ContentLine = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = 
                {
                   ContentLableLayout,
                   EditorLayout
                }
            };
            // Example: with padding 1 on every side, a 300-wide ContentLines shows 1 unit of gray
            // on each edge around a 298-wide white ContentLine.
            ContentLines = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#afafaf"),
                Children =
                {
                    ContentLine
                }
            };
            // Adds 15 on the left, top and right and 13 below around the framed block, separating
            // it from the tag section below.
            TopLayout = new StackLayout
            {
                Padding = new Thickness(15, 15, 15, 13),
                VerticalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    ContentLines
                }
            };
            // The framed editor block becomes the fifth child of WholeLayout, after the two rows
            // and their two dividers.
            WholeLayout.Children.Add(TopLayout);
            #endregion

            #region 标签

            // Fills the width and holds only the tag caption, above FirstLableRow in BottomLayout.
            this.OptionalTextLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children =
                {
                    this.OptionalText
                }
            };


            #region 回访
            //标准线条类布局
            this.ReturnVisitLableLine = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    this. ReturnVisitLable
                }
            };
            // The gesture is attached to the white inner box, not the gray frame, so the 1-unit
            // border lies outside the tap area. Its command path is resolved through the binding
            // context the recognizer takes from its view.
            var returnVisitGesture = new TapGestureRecognizer();
            returnVisitGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnVisitLableCommand");
            this.ReturnVisitLableLine.GestureRecognizers.Add(returnVisitGesture);
            //外层带框框的Layout 
            this.ReturnVisitLableLines = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 28,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#afafaf"),
                Children =
                {
                    ReturnVisitLableLine
                }
            };

            #endregion

            #region 暂停
            //标准线条类布局
            this.StopLableLine = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    this.StopLable
                }
            };
            // Same wiring as the return-visit tag, with the command path StopLableCommand.
            var stopGesture = new TapGestureRecognizer();
            stopGesture.SetBinding(TapGestureRecognizer.CommandProperty, "StopLableCommand");
            this.StopLableLine.GestureRecognizers.Add(stopGesture);

            //外层带框框的Layout 
            this.StopLableLines = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 28,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#afafaf"),
                Children =
                {
                    StopLableLine
                }
            };

            #endregion

            #region 成交
            //标准线条类布局
            this.OKLableLine = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    this.OKLable
                }
            };
            // Same wiring again, running OKLableCommand on the model.
            var okGesture = new TapGestureRecognizer();
            okGesture.SetBinding(TapGestureRecognizer.CommandProperty, "OKLableCommand");
            this.OKLableLine.GestureRecognizers.Add(okGesture);


            //外层带框框的Layout
            this.OKLableLines = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 28,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#afafaf"),
                Children =
                {
                   OKLableLine
                }
            };


            #endregion

            #region 他司成交
            //标准线条类布局
            this.OtherOKLableLine = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    this. OtherOKLable
                }
            };
            // Same wiring, running OtherOKLableCommand on the model.
            var otherOKGesture = new TapGestureRecognizer();
            otherOKGesture.SetBinding(TapGestureRecognizer.CommandProperty, "OtherOKLableCommand");
            this.OtherOKLableLine.GestureRecognizers.Add(otherOKGesture);

            //外层带框框的Layout
            this.OtherOKLableLines = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 28,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#afafaf"),
                Children =
                {
                    OtherOKLableLine
                }
            };


            #endregion

            #region 合同洽谈
            //标准线条类布局
            this.ContractNegotiationLableLine = new StackLayout
            {
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                BackgroundColor = Color.White,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    this.ContractNegotiationLable
                }
            };
            // Same wiring, running ContractNegotiationLableCommand on the model.
            var contractNegotiationGesture = new TapGestureRecognizer();
            contractNegotiationGesture.SetBinding(TapGestureRecognizer.CommandProperty, "ContractNegotiationLableCommand");
            this.ContractNegotiationLableLine.GestureRecognizers.Add(contractNegotiationGesture);

            //外层带框框的Layout
            this.ContractNegotiationLableLines = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 28,
                Spacing = 0,
                BackgroundColor = Color.FromHex("#afafaf"),
                Children =
                {
                    ContractNegotiationLableLine
                }
            };


            #endregion

            // RowSpacing 13 and ColumnSpacing 7 set the gaps between tag boxes. Example: in a
            // 300-wide grid, the four star columns share 300 - 3 * 7 = 279, so each box is 69.75
            // wide.
            this.LableGrid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 13,
                ColumnSpacing = 7,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,

            };
            // Adds four equal star columns, one per tag in the first row.
            for (int i = 0; i < 4; i++)
            {
                this.LableGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }
            this.LableGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Row 1 holds the first four tags in columns 0 to 3. The fifth tag goes to row 2,
            // column 0, under the first.
            this.LableGrid.Children.Add(ReturnVisitLableLines,
                           0,1);
            LableGrid.Children.Add(StopLableLines,
                                   1, 1);
            LableGrid.Children.Add(OKLableLines,
                                  2, 1);
            LableGrid.Children.Add(OtherOKLableLines,
                       3, 1);
            LableGrid.Children.Add(ContractNegotiationLableLines,
                                   0, 2);

            // Horizontal wrapper with zero spacing and padding; LableGrid is its only child.
            FirstLableRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
                Children = {
                  this.LableGrid
                }
            };

            // Puts the tag caption above the tag grid and is the last child added to WholeLayout,
            // so it closes the scrollable form.
            BottomLayout = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    OptionalTextLayout,
                    FirstLableRow
                   
                }
            };
            WholeLayout.Children.Add(BottomLayout);
            #endregion

            #region 提交按钮布局
            // Built here but not added to WholeLayout; the constructor places it after the
            // ScrollView, at the bottom of the page.
            SubmitBtnLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Children =
                {
                    this.SubmitBtn
                }
            };
            // The tap gesture sits on the layout that holds SubmitBtn and runs the model's
            // BtnCommand.
            var btnGesture = new TapGestureRecognizer();
            btnGesture.SetBinding(TapGestureRecognizer.CommandProperty, "BtnCommand");
            SubmitBtnLayout.GestureRecognizers.Add(btnGesture);
            #endregion

        }

        /// <summary>
        /// Returns a new 0.5-high light-gray BoxView on every call. Being static, it needs no page
        /// instance, and SetLayouts calls it once for each of the two dividers.
        /// </summary>
        public static BoxView CreateLine()
        {
            return new BoxView
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
        }
        #endregion
        #region  页面动态

        /// <summary>
        /// Runs each time the page is shown, not only the first time, so the title is rebuilt each
        /// visit from the model's current IsForce. ViewModel is read here without a null check, so
        /// the binding context must already be a WriteFollowUpPageModel by then.
        /// </summary>
        protected override async void OnAppearing()
        {

            // When IsForce is set, the left icon is hidden and the title thickness is zero.
            // Otherwise the icon is shown and the title gets a thickness of 40 on the right only.
            if (this.ViewModel.IsForce)
            {
                titleThickness = 0;
                LeftIcon_Visible = false;
            }
            else
            {
                titleThickness = new Thickness(0, 0, 40, 0);
                LeftIcon_Visible = true;
            }

            // Removes every child of baseLayout, starting from the last index, so each RemoveAt
            // uses a valid index. Example: with 3 children it removes index 2, then 1, then 0;
            // removing upward would shift the remaining children and skip some.
            if (this.baseLayout.Children.Count != 0)
            {
                for (var i = this.baseLayout.Children.Count - 1; i >= 0; i--)
                {
                    this.baseLayout.Children.RemoveAt(i);
                }
            }
            // Builds the title again on the now empty baseLayout, after the flags above have been
            // set.
            InitTitleLayout();
        }


        //重写Android实体返回键，监听是否点击返回键
        protected override bool OnBackButtonPressed()
        {
            // Returning true tells Xamarin.Forms the press is handled, so the page stays. In
            // forced mode the model's ShowTip runs instead of leaving; with no model, or when not
            // forced, the default back handling applies.
            if (this.ViewModel != null)
            {
                if (this.ViewModel.IsForce)
                {
                    this.ViewModel.ShowTip();
                    return true;
                }
                else
                {
                    return base.OnBackButtonPressed();
                }
            }
            else
            {
                return base.OnBackButtonPressed();
            }
        }

        #endregion
    }
}
