/*
 * Builds a ranking screen entirely in code. Its tab labels, underline colours, texts, list
 * contents and visibility all come from bindings against the page's binding context, and taps on
 * the tabs and the bottom shortcuts go to bound commands. The constructor reads the main page
 * height first, because list heights are derived from it. InitCtrls then creates and styles the
 * controls, and SetLayouts nests them into WholeLayout, which is stacked under the inherited
 * baseLayout as the page content. SetLayouts uses the controls InitCtrls stored, so the two must
 * run in that order. Each control sits in a backing field behind a property that raises a change
 * notification when a different value is assigned.
 */
using RoundedBoxView.Forms.Plugin.Abstractions;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;
using AsNum.XFControls;
using FenviVex.Common;
using Plugin.Settings;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;

namespace FenviVex.Pages.DataRank
{
    /// <summary>
    /// The page relies on four inherited members: TitleName, titleThickness, InitTitleLayout and
    /// baseLayout, all used in the constructor. Everything below the title lives in WholeLayout.
    /// Every binding path string used here must exist on whatever object becomes the binding
    /// context, or that part of the screen stays at its initial values.
    /// </summary>
    public class DataRankLookPage:BaseContentPage
    {
        /// <summary>
        /// Each control property below has the same shape. The setter compares the incoming value
        /// with the field through Object.Equals and returns early when they match. Otherwise it
        /// stores the value and raises OnPropertyChanged with the property's own name. So assigning
        /// the same instance again, or null over null, raises nothing, and only a real swap
        /// notifies.
        /// </summary>
        Label declaration;
        /// <summary>
        /// 报备
        /// </summary>
        public Label Declaration
        {
            get { return declaration; }
            set
            {
                // Object.Equals handles nulls itself. Two nulls compare equal, and null against an
                // instance compares unequal, so the first assignment over the initial null always
                // goes through and notifies.
                if (Object.Equals(declaration, value))
                {
                    return;
                }
                declaration = value;
                // nameof keeps the notified name tied to the property if it is renamed. The
                // notification reports that the control reference changed, not that anything
                // inside the control changed.
                OnPropertyChanged(nameof(Declaration));
            }

        }
        /// <summary>
        /// The 2-unit bar under the Declaration tab. Its colour is bound in InitCtrls, so which tab
        /// looks selected is decided by the binding context, not by code in this page.
        /// </summary>
        BoxView declarationLine;
        /// <summary>
        /// 报备底部分割线
        /// </summary>
        public BoxView DeclarationLine
        {
            get { return declarationLine; }
            set
            {
                if (Object.Equals(declarationLine, value))
                {
                    return;
                }
                declarationLine = value;
                OnPropertyChanged(nameof(DeclarationLine));
            }

        }
        /// <summary>
        /// Tap target for the first tab. It stacks Declaration over DeclarationLine and carries the
        /// recognizer bound to DeclarationCommand, so a tap on either the text or the bar fires the
        /// command.
        /// </summary>
        StackLayout declarationLayout;
        /// <summary>
        /// 报备层
        /// </summary>
        public StackLayout DeclarationLayout
        {
            get { return declarationLayout; }
            set
            {
                if (Object.Equals(declarationLayout, value))
                {
                    return;
                }
                declarationLayout = value;
                OnPropertyChanged(nameof(DeclarationLayout));
            }

        }
        /// <summary>
        /// Second tab label, created and bound the same way as Declaration, but with its own colour
        /// paths.
        /// </summary>
        Label takeLook;
        /// <summary>
        /// 带看
        /// </summary>
        public Label TakeLook
        {
            get { return takeLook; }
            set
            {
                if (Object.Equals(takeLook, value))
                {
                    return;
                }
                takeLook = value;
                OnPropertyChanged(nameof(TakeLook));
            }
        }

        BoxView takeLookLine;
        /// <summary>
        /// 带看底部分割线
        /// </summary>
        public BoxView TakeLookLine
        {
            get { return takeLookLine; }
            set
            {
                if (Object.Equals(takeLookLine, value))
                {
                    return;
                }
                takeLookLine = value;
                OnPropertyChanged(nameof(TakeLookLine));
            }

        }
        /// <summary>
        /// Holds TakeLook over TakeLookLine and is placed in the second column of the tab grid,
        /// with a recognizer bound to TakeLookCommand.
        /// </summary>
        StackLayout takeLookLayout;
        /// <summary>
        /// 带看层
        /// </summary>
        public StackLayout TakeLookLayout
        {
            get { return takeLookLayout; }
            set
            {
                if (Object.Equals(takeLookLayout, value))
                {
                    return;
                }
                takeLookLayout = value;
                OnPropertyChanged(nameof(TakeLookLayout));
            }
        }

        /// <summary>
        /// Third tab label, styled like the other two. SetLayouts wraps it with
        /// PhysicalActivityLine in PhysicalActivityLayout and attaches a recognizer for
        /// PhysicalActivityCommand.
        /// </summary>
        Label physicalActivity;
        /// <summary>
        /// 运动
        /// </summary>
        public Label PhysicalActivity
        {
            get { return physicalActivity; }
            set
            {
                if (Object.Equals(physicalActivity, value))
                {
                    return;
                }
                physicalActivity = value;
                OnPropertyChanged(nameof(PhysicalActivity));
            }
        }
        BoxView physicalActivityLine;
        /// <summary>
        /// 运动的底部分割线
        /// </summary>
        public BoxView PhysicalActivityLine
        {
            get { return physicalActivityLine; }
            set
            {
                if (Object.Equals(physicalActivityLine, value))
                {
                    return;
                }
                physicalActivityLine = value;
                OnPropertyChanged(nameof(PhysicalActivityLine));
            }
        }
        StackLayout physicalActivityLayout;
        /// <summary>
        /// 运动层
        /// </summary>
        public StackLayout PhysicalActivityLayout
        {
            get { return physicalActivityLayout; }
            set
            {
                if (Object.Equals(physicalActivityLayout, value))
                {
                    return;
                }
                physicalActivityLayout = value;
                OnPropertyChanged(nameof(PhysicalActivityLayout));
            }
        }
        /// <summary>
        /// Grid behind the Switch property. SetLayouts gives it two equal star columns, one for
        /// each of the first two tab layouts, and a height request of 47.
        /// </summary>
        Grid swicth;
        /// <summary>
        /// 切换页面
        /// </summary>
        public Grid Switch
        {
            get { return swicth; }
            set
            {
                if (Object.Equals(swicth, value))
                {
                    return;
                }
                swicth = value;
                OnPropertyChanged(nameof(Switch));
            }
        }
        /// <summary>
        /// The grey notice line under the tabs. Its initial text is replaced through the PromptText
        /// binding, and its font size depends on platform and device at the end of InitCtrls.
        /// </summary>
        Label prompt;
        /// <summary>
        /// 注意
        /// </summary>
        public Label Prompt
        {
            get { return prompt; }
            set
            {
                if (Object.Equals(prompt, value))
                {
                    return;
                }
                prompt = value;
                OnPropertyChanged(nameof(Prompt));
            }
        }
        StackLayout promptLayout;
        /// <summary>
        /// 注意层
        /// </summary>
        public StackLayout PromptLayout
        {
            get { return promptLayout; }
            set
            {
                if (Object.Equals(promptLayout, value))
                {
                    return;
                }
                promptLayout = value;
                OnPropertyChanged(nameof(PromptLayout));
            }
        }
        Image nullDataImage;
        public Image NullDataImage
        {
            get { return nullDataImage; }
            set
            {
                if (Object.Equals(nullDataImage, value))
                {
                    return;
                }
                nullDataImage = value;
                OnPropertyChanged(nameof(NullDataImage));
            }
        }
        StackLayout nullDataImageLayout;
        public StackLayout NullDataImageLayout
        {
            get { return nullDataImageLayout; }
            set
            {
                if (Object.Equals(nullDataImageLayout, value))
                {
                    return;
                }
                nullDataImageLayout = value;
                OnPropertyChanged(nameof(NullDataImageLayout));
            }
        }
        Label oneRow;
        public Label OneRow
        {
            get { return oneRow; }
            set
            {
                if (Object.Equals(oneRow, value))
                {
                    return;
                }
                oneRow = value;
                OnPropertyChanged(nameof(OneRow));
            }
        }
        Label towRow;
        public Label TowRow
        {
            get { return towRow; }
            set
            {
                if (Object.Equals(towRow, value))
                {
                    return;
                }
                towRow = value;
                OnPropertyChanged(nameof(TowRow));
            }
        }
        /// <summary>
        /// Backs the Cached property: the round avatar shown at the left of the personal row.
        /// </summary>
        CachedImage cachedImage;
        /// <summary>
        /// 头像
        /// </summary>
        public CachedImage Cached
        {
            get { return cachedImage; }
            set
            {
                if (Object.Equals(cachedImage, value))
                {
                    return;
                }
                cachedImage = value;
                OnPropertyChanged(nameof(Cached));
            }
        }
        StackLayout cachedLayout;
        /// <summary>
        /// 头像层
        /// </summary>
        public StackLayout CachedLayout
        {
            get { return cachedLayout; }
            set
            {
                if (Object.Equals(cachedLayout, value))
                {
                    return;
                }
                cachedLayout = value;
                OnPropertyChanged(nameof(CachedLayout));
            }
        }
        StackLayout personalDataLayout;
        /// <summary>
        /// 个人姓名第几名次数等数据
        /// </summary>
        public StackLayout PersonalDataLayout
        {
            get { return personalDataLayout; }
            set
            {
                if (Object.Equals(personalDataLayout, value))
                {
                    return;
                }
                personalDataLayout = value;
                OnPropertyChanged(nameof(PersonalDataLayout));
            }
        }
        /// <summary>
        /// The user's name label. Its text comes from the NameText binding, and it sits alone in
        /// NameLayout above the rank row.
        /// </summary>
        Label name;
        /// <summary>
        /// 姓名
        /// </summary>
        public Label Name
        {
            get { return name; }
            set
            {
                if (Object.Equals(name, value))
                {
                    return;
                }
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        StackLayout nameLayout;
        /// <summary>
        /// 姓名层
        /// </summary>
        public StackLayout NameLayout
        {
            get { return nameLayout; }
            set
            {
                if (Object.Equals(nameLayout, value))
                {
                    return;
                }
                nameLayout = value;
                OnPropertyChanged(nameof(NameLayout));
            }
        }

        /// <summary>
        /// Fixed text with no binding. Together with Number and Ming it makes the rank read as 第N名.
        /// </summary>
        Label di;
        /// <summary>
        /// 第
        /// </summary>
        public Label Di
        {
            get { return di; }
            set
            {
                if (Object.Equals(di, value))
                {
                    return;
                }
                di = value;
                OnPropertyChanged(nameof(Di));
            }
        }
        /// <summary>
        /// The rank figure between Di and Ming, drawn in red. Only this part of the phrase changes,
        /// through NumberText.
        /// </summary>
        Label number;
        /// <summary>
        /// 名次
        /// </summary>
        public Label Number
        {
            get { return number; }
            set
            {
                if (Object.Equals(number, value))
                {
                    return;
                }
                number = value;
                OnPropertyChanged(nameof(Number));
            }
        }

        Label ming;
        /// <summary>
        /// 名
        /// </summary>
        public Label Ming
        {
            get { return ming; }
            set
            {
                if (Object.Equals(ming, value))
                {
                    return;
                }
                ming = value;
                OnPropertyChanged(nameof(Ming));
            }
        }
        /// <summary>
        /// The count at the right end of the rank row. It expands to take the leftover width, so
        /// its end-aligned text is pushed toward Ci.
        /// </summary>
        Label dataNumber;
        /// <summary>
        /// 次数
        /// </summary>
        public Label DataNumber
        {
            get { return dataNumber; }
            set
            {
                if (Object.Equals(dataNumber, value))
                {
                    return;
                }
                dataNumber = value;
                OnPropertyChanged(nameof(DataNumber));
            }
        }

        /// <summary>
        /// Unit label after DataNumber. Unlike Di and Ming it is bound (CiText), so the unit text
        /// can change along with the count.
        /// </summary>
        Label ci;
        /// <summary>
        /// 次
        /// </summary>
        public Label Ci
        {
            get { return ci; }
            set
            {
                if (Object.Equals(ci, value))
                {
                    return;
                }
                ci = value;
                OnPropertyChanged(nameof(Ci));
            }
        }
        /// <summary>
        /// Horizontal row of Di, Number, Ming, DataNumber and Ci, in that order. Reordering the
        /// children changes how the rank phrase reads.
        /// </summary>
        StackLayout numberLayout;
        /// <summary>
        /// 次数层
        /// </summary>
        public StackLayout NumberLayout
        {
            get { return numberLayout; }
            set
            {
                if (Object.Equals(numberLayout, value))
                {
                    return;
                }
                numberLayout = value;
                OnPropertyChanged(nameof(NumberLayout));
            }
        }
        /// <summary>
        /// Vertical stack of NameLayout over NumberLayout, placed to the right of the avatar.
        /// </summary>
        StackLayout numberAllLayout;
        /// <summary>
        /// 数据层
        /// </summary>
        public StackLayout NumberAllLayout
        {
            get { return numberAllLayout; }
            set
            {
                if (Object.Equals(numberAllLayout, value))
                {
                    return;
                }
                numberAllLayout = value;
                OnPropertyChanged(nameof(NumberAllLayout));
            }
        }
        /// <summary>
        /// The whole personal row: avatar on the left, name and rank on the right. It can be hidden
        /// as a unit through IsVisibleNameNumberLayout.
        /// </summary>
        StackLayout nameNumberLayout;
        public StackLayout NameNumberLayout
        {
            get { return nameNumberLayout; }
            set
            {
                if (Object.Equals(nameNumberLayout, value))
                {
                    return;
                }
                nameNumberLayout = value;
                OnPropertyChanged(nameof(NameNumberLayout));
            }
        }
        /// <summary>
        /// Right-aligned hint text in front of the arrow image. It is a plain label with no binding
        /// and no tap handler of its own.
        /// </summary>
        Label nextLook;
        public Label NextLook
        {
            get { return nextLook; }
            set
            {
                if (Object.Equals(nextLook, value))
                {
                    return;
                }
                nextLook = value;
                OnPropertyChanged(nameof(NextLook));
            }
        }
        Image next;
        public Image Next
        {
            get { return next; }
            set
            {
                if (Object.Equals(next, value))
                {
                    return;
                }
                next = value;
                OnPropertyChanged(nameof(Next));
            }
        }
        StackLayout nextLayout;
        public StackLayout NextLayout
        {
            get { return nextLayout; }
            set
            {
                if (Object.Equals(nextLayout, value))
                {
                    return;
                }
                nextLayout = value;
                OnPropertyChanged(nameof(NextLayout));
            }
        }
        /// <summary>
        /// Wraps a thin divider from CreateLine above NextLayout. Its height request of 31 leaves
        /// room for the 0.5 line plus the 30-high NextLayout.
        /// </summary>
        StackLayout nLineLayout;
        public StackLayout NLineLayout
        {
            get { return nLineLayout; }
            set
            {
                if (Object.Equals(nLineLayout, value))
                {
                    return;
                }
                nLineLayout = value;
                OnPropertyChanged(nameof(NLineLayout));
            }
        }
        /// <summary>
        /// A 10-high grey band separating the header part from the lists below it. It is shown or
        /// hidden through CoarseCreateLineIsVisible.
        /// </summary>
        BoxView coarseCreateLine;
        public BoxView CoarseCreateLine
        {
            get { return coarseCreateLine; }
            set
            {
                if (Object.Equals(coarseCreateLine, value))
                {
                    return;
                }
                coarseCreateLine = value;
                OnPropertyChanged(nameof(CoarseCreateLine));
            }
        }
        /// <summary>
        /// Image shown when there is no data to list. It sits with OneLabel and TwoLabel inside
        /// NullDataLayout, which carries the visibility binding.
        /// </summary>
        Image nullData;
        public Image NullData
        {
            get { return nullData; }
            set
            {
                if (Object.Equals(nullData, value))
                {
                    return;
                }
                nullData = value;
                OnPropertyChanged(nameof(NullData));
            }
        }
        Label oneLabel;
        public Label OneLabel
        {
            get { return oneLabel; }
            set
            {
                if (Object.Equals(oneLabel, value))
                {
                    return;
                }
                oneLabel = value;
                OnPropertyChanged(nameof(OneLabel));
            }
        }
        Label twoLabel;
        public Label TwoLabel
        {
            get { return twoLabel; }
            set
            {
                if (Object.Equals(twoLabel, value))
                {
                    return;
                }
                twoLabel = value;
                OnPropertyChanged(nameof(TwoLabel));
            }
        }
        /// <summary>
        /// The white label inside SetUpBtnLine. Together they draw a button with a thin orange
        /// outline.
        /// </summary>
        Label setUpBtnPermissions;
        public Label SetUpBtnPermissions
        {
            get { return setUpBtnPermissions; }
            set
            {
                if (Object.Equals(setUpBtnPermissions, value))
                {
                    return;
                }
                setUpBtnPermissions = value;
                OnPropertyChanged(nameof(SetUpBtnPermissions));
            }
        }
        StackLayout setUpBtnLine;
        public StackLayout SetUpBtnLine
        {
            get { return setUpBtnLine; }
            set
            {
                if (Object.Equals(setUpBtnLine, value))
                {
                    return;
                }
                setUpBtnLine = value;
                OnPropertyChanged(nameof(SetUpBtnLine));
            }
        }
        StackLayout setUpBtnLayout;
        public StackLayout SetUpBtnLayout
        {
            get { return setUpBtnLayout; }
            set
            {
                if (Object.Equals(setUpBtnLayout, value))
                {
                    return;
                }
                setUpBtnLayout = value;
                OnPropertyChanged(nameof(SetUpBtnLayout));
            }
        }
        /// <summary>
        /// Empty-state block placed between the rank header and the lists. The binding context
        /// decides through NullDataLayoutIsVisible when it replaces the lists.
        /// </summary>
        StackLayout nullDataLayout;
        public StackLayout NullDataLayout
        {
            get { return nullDataLayout; }
            set
            {
                if (Object.Equals(nullDataLayout, value))
                {
                    return;
                }
                nullDataLayout = value;
                OnPropertyChanged(nameof(NullDataLayout));
            }
        }
        /// <summary>
        /// Grey one-line strip below the lists. It has no literal text, so it stays blank until
        /// SloganText supplies one.
        /// </summary>
        Label slogan;
        /// <summary>
        /// 宣传语
        /// </summary>
        public Label Slogan
        {
            get { return slogan; }
            set
            {
                if (Object.Equals(slogan, value))
                {
                    return;
                }
                slogan = value;
                OnPropertyChanged(nameof(Slogan));
            }
        }
        StackLayout sloganLayout;
        /// <summary>
        /// 宣传语层
        /// </summary>
        public StackLayout SloganLayout
        {
            get { return sloganLayout; }
            set
            {
                if (Object.Equals(sloganLayout, value))
                {
                    return;
                }
                sloganLayout = value;
                OnPropertyChanged(nameof(SloganLayout));
            }

        }
        /// <summary>
        /// Heading above the four shortcut buttons, shown or hidden through FastIsVisible.
        /// </summary>
        Label fast;
        /// <summary>
        /// 快速提升排名？
        /// </summary>
        public Label Fast
        {
            get { return fast; }
            set
            {
                if (Object.Equals(fast, value))
                {
                    return;
                }
                fast = value;
                OnPropertyChanged(nameof(Fast));
            }
        }
        /// <summary>
        /// First of four 53 by 53 round shortcut images. Each image is paired with a caption label
        /// and a layout that carries the tap command.
        /// </summary>
        CachedImage understand;
        /// <summary>
        /// 了解资讯
        /// </summary>
        public CachedImage Understand
        {
            get { return understand; }
            set
            {
                if (Object.Equals(understand, value))
                {
                    return;
                }
                understand = value;
                OnPropertyChanged(nameof(Understand));
            }
        }
        Label understandLabel;
        /// <summary>
        /// 了解资讯label
        /// </summary>
        public Label UnderstandLabel
        {
            get { return understandLabel; }
            set
            {
                if (Object.Equals(understandLabel, value))
                {
                    return;
                }
                understandLabel = value;
                OnPropertyChanged(nameof(UnderstandLabel));
            }

        }
        StackLayout understandLayout;
        /// <summary>
        /// 了解资讯层
        /// </summary>
        public StackLayout UnderstandLayout
        {
            get { return understandLayout; }
            set
            {
                if (Object.Equals(understandLayout, value))
                {
                    return;
                }
                understandLayout = value;
                OnPropertyChanged(nameof(UnderstandLayout));
            }

        }

        CachedImage focusOn;
        /// <summary>
        /// 关注房源
        /// </summary>
        public CachedImage FocusOn
        {
            get { return focusOn; }
            set
            {
                if (Object.Equals(focusOn, value))
                {
                    return;
                }
                focusOn = value;
                OnPropertyChanged(nameof(FocusOn));
            }
        }
        Label focusOnLabel;
        /// <summary>
        /// 关注房源label
        /// </summary>
        public Label FocusOnLabel
        {
            get { return focusOnLabel; }
            set
            {
                if (Object.Equals(focusOnLabel, value))
                {
                    return;
                }
                focusOnLabel = value;
                OnPropertyChanged(nameof(FocusOnLabel));
            }
        }
        StackLayout focusOnLayout;
        /// <summary>
        /// 关注房源层
        /// </summary>
        public StackLayout FocusOnLayout
        {
            get { return focusOnLayout; }
            set
            {
                if (Object.Equals(focusOnLayout, value))
                {
                    return;
                }
                focusOnLayout = value;
                OnPropertyChanged(nameof(FocusOnLayout));
            }
        }
        /// <summary>
        /// Shortcut image whose source is bound (FollowUpSource), unlike the other three shortcut
        /// images, which keep their fixed file names.
        /// </summary>
        CachedImage followUp;
        /// <summary>
        /// 跟进客户
        /// </summary>
        public CachedImage FollowUp
        {
            get { return followUp; }
            set
            {
                if (Object.Equals(followUp, value))
                {
                    return;
                }
                followUp = value;
                OnPropertyChanged(nameof(FollowUp));
            }
        }
        Label followUpLabel;
        /// <summary>
        /// 跟进客户label
        /// </summary>
        public Label FollowUpLabel
        {
            get { return followUpLabel; }
            set
            {
                if (Object.Equals(followUpLabel, value))
                {
                    return;
                }
                followUpLabel = value;
                OnPropertyChanged(nameof(FollowUpLabel));
            }
        }
        StackLayout followUpLayout;
        public StackLayout FollowUpLayout
        {
            get { return followUpLayout; }
            set
            {
                if (Object.Equals(followUpLayout, value))
                {
                    return;
                }
                followUpLayout = value;
                OnPropertyChanged(nameof(FollowUpLayout));
            }
        }
        /// <summary>
        /// Shortcut image whose containing layout can be hidden through ShareLayoutIsVisible. Its
        /// grid column stays reserved when it is hidden.
        /// </summary>
        CachedImage share;
        /// <summary>
        /// 分享微店
        /// </summary>
        public CachedImage Share
        {
            get { return share; }
            set
            {
                if (Object.Equals(share, value))
                {
                    return;
                }
                share = value;
                OnPropertyChanged(nameof(Share));
            }
        }

        Label shareLabel;
        /// <summary>
        /// 分享微店label
        /// </summary>
        public Label ShareLabel
        {
            get { return shareLabel; }
            set
            {
                if (Object.Equals(shareLabel, value))
                {
                    return;
                }
                shareLabel = value;
                OnPropertyChanged(nameof(ShareLabel));
            }
        }
        StackLayout shareLayout;
        public StackLayout ShareLayout
        {
            get { return shareLayout; }
            set
            {
                if (Object.Equals(shareLayout, value))
                {
                    return;
                }
                shareLayout = value;
                OnPropertyChanged(nameof(ShareLayout));
            }
        }
        /// <summary>
        /// Four-column grid for the shortcut layouts. Columns are star-sized, so each takes a
        /// quarter of the width whether or not its layout is visible.
        /// </summary>
        Grid btnGrid;

        public Grid BtnGrid
        {
            get { return btnGrid; }
            set
            {
                if (Object.Equals(btnGrid, value))
                {
                    return;
                }
                btnGrid = value;
                OnPropertyChanged(nameof(BtnGrid));
            }

        }
        /// <summary>
        /// Wraps BtnGrid with 30 units of bottom padding and is the unit that BtnGridIsVisible
        /// shows or hides.
        /// </summary>
        StackLayout btnGridLayot;
        /// <summary>
        /// 底部按钮层
        /// </summary>
        public StackLayout BtnGridLayot
        {
            get { return btnGridLayot; }
            set
            {
                if (Object.Equals(btnGridLayot, value))
                {
                    return;
                }
                btnGridLayot = value;
                OnPropertyChanged(nameof(BtnGridLayot));
            }
        }
        /// <summary>
        /// List for the first two tabs' items. Its height is fixed at construction from ScreenH, so
        /// it does not resize with later layout changes.
        /// </summary>
        ListView wholeList;
        /// <summary>
        /// 报备/带看的数据表
        /// </summary>
        public ListView WholeList
        {
            get { return wholeList; }
            set
            {
                if (Object.Equals(wholeList, value))
                {
                    return;
                }
                wholeList = value;
                OnPropertyChanged(nameof(WholeList));
            }
        }
        /// <summary>
        /// Second list, for the activity items. It shares the refresh bindings with WholeList but
        /// has its own items path, cell type and visibility path.
        /// </summary>
        ListView movementList;
        /// <summary>
        /// 运动量的数据表
        /// </summary>
        public ListView MovementList
        {
            get { return movementList; }
            set
            {
                if (Object.Equals(movementList, value))
                {
                    return;
                }
                movementList = value;
                OnPropertyChanged(nameof(MovementList));
            }
        }
        /// <summary>
        /// Root of everything below the title. Every control placed on screen is added to it in
        /// SetLayouts, and the constructor puts it after baseLayout.
        /// </summary>
        StackLayout wholeLayout;
        public StackLayout WholeLayout
        {
            get { return wholeLayout; }
            set
            {
                if (Object.Equals(wholeLayout, value))
                {
                    return;
                }
                wholeLayout = value;
                OnPropertyChanged(nameof(WholeLayout));
            }
        }
        ScrollView scorllWholeLayout;
        public ScrollView ScorllWholeLayout
        {
            get { return scorllWholeLayout; }
            set
            {
                if (Object.Equals(scorllWholeLayout, value))
                {
                    return;
                }
                scorllWholeLayout = value;
                OnPropertyChanged(nameof(ScorllWholeLayout));
            }
        }
        /// <summary>
        /// 屏幕高度
        /// </summary>
        double screenH;
        /// <summary>
        /// 获取屏幕高
        /// </summary>
        public double ScreenH
        {
            // Backing value for the height captured in the constructor.
            get { return screenH; }
            set
            {
                // A double, so it is compared with == rather than Object.Equals. Setting the same
                // height again raises nothing. Setting a new height notifies listeners but does
                // not touch the list heights, which were computed once in InitCtrls.
                if (screenH == value)
                {
                    return;
                }
                screenH = value;
                OnPropertyChanged(nameof(ScreenH));
            }
        }
        /// <summary>
        /// The order of steps matters. The title setup runs first, then ScreenH is read, then
        /// InitCtrls sizes the lists from it. SetLayouts then nests the controls InitCtrls created,
        /// and only then is the content built around the WholeLayout that SetLayouts produced.
        /// Running SetLayouts before InitCtrls would hand null controls to the layouts.
        /// </summary>
        public DataRankLookPage()
        {
            // The title text and a right inset of 40 are assigned before InitTitleLayout is
            // called, so the inherited title setup runs with both already in place.
            this.TitleName = "数据排行";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();
            // On iOS the page padding is reset to zero on all sides. Other platforms keep whatever
            // padding the page already has.
            if (Device.OS == TargetPlatform.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            // This is the height of the application's current main page at the moment this page is
            // constructed, not the height of this page. InitCtrls subtracts fixed amounts from it
            // to size the two lists.
            ScreenH = Xamarin.Forms.Application.Current.MainPage.Height;
            this.BackgroundColor = Color.White;
            this.InitCtrls();
            this.SetLayouts();
            // Zero spacing keeps the inherited baseLayout and WholeLayout flush. baseLayout is
            // added first, so it stays above the tabs.
            var main = new StackLayout() { Spacing = 0 };
            main.Children.Add(baseLayout);
            main.Children.Add(WholeLayout);
            this.Content = main;
        }
        /// <summary>
        /// 初始化所有数据
        /// </summary>
        public void InitCtrls()
        {
            // Creates every control with fixed styling, then attaches its bindings. Each
            // SetBinding path is a string resolved at run time against the binding context, so
            // renaming a property on the bound object breaks the link without any compile error.
            // The literal colours and texts set here are only starting values wherever a binding
            // follows.
            Declaration = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "报备",
                HeightRequest = 44,
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            // Once bound, the text colour follows DeclarationTxtColor instead of the #333333 set
            // above. This is how the binding context marks the active tab.
            Declaration.SetBinding(Label.TextColorProperty, "DeclarationTxtColor");
            // The 2-unit height, added to the label's 44, makes the 46 that SetLayouts requests
            // for DeclarationLayout. Changing one without the other shifts the underline.
            DeclarationLine = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 2,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            // The orange colour above applies only until DeclarationLineColor is supplied. The
            // binding context can, for example, make the bar match the background on the inactive
            // tab.
            DeclarationLine.SetBinding(BoxView.BackgroundColorProperty, "DeclarationLineColor");
            // Same sizes as Declaration (height 44, font 14), so the two tab columns line up. Its
            // colours come from the TakeLookTxtColor and TakeLookLineColor paths.
            TakeLook = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "带看",
                HeightRequest = 44,
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            TakeLook.SetBinding(Label.TextColorProperty, "TakeLookTxtColor");
            TakeLookLine = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 2,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            TakeLookLine.SetBinding(BoxView.BackgroundColorProperty, "TakeLookLineColor");
            // Built exactly like the other tab labels. Its text and underline colours come from
            // the PhysicalActivityTxtColor and PhysicalActivityLineColor paths.
            PhysicalActivity = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Text = "运动量",
                HeightRequest = 44,
                FontSize = 14,
                TextColor = Color.FromHex("#333333")
            };
            PhysicalActivity.SetBinding(Label.TextColorProperty, "PhysicalActivityTxtColor");
            PhysicalActivityLine = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 2,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End
            };
            PhysicalActivityLine.SetBinding(BoxView.BackgroundColorProperty, "PhysicalActivityLineColor");
            // Margins are left 15 and top and bottom 4.5. The surrounding PromptLayout supplies
            // the grey background, so the band's height is the text height plus 9.
            Prompt = new Label()
            {
                Margin = new Thickness(15, 4.5, 0, 4.5),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "注：页面展示近30天数据(新房),每日凌晨3：00刷新排行",
            };
            // PromptText replaces the literal notice text once bound. The font size is set
            // separately at the end of this method.
            Prompt.SetBinding(Label.TextProperty, "PromptText");
            // Decoded at 36 by 36, the same size it is drawn, so the image loader does not keep a
            // larger bitmap than needed. Logo.png shows until CachedImageSource provides a source.
            Cached = new CachedImage()
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 36,
                DownsampleWidth = 36,
                WidthRequest = 36,
                HeightRequest = 36,
                VerticalOptions = LayoutOptions.Fill,
                Source = "Logo.png"
            };
            // The transformation belongs to the image, not to one source, so any source the
            // binding later sets is also cropped to a circle.
            Cached.Transformations.Add(new CircleTransformation());
            Cached.SetBinding(CachedImage.SourceProperty, "CachedImageSource");
            Name = new Label()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = "王芳",
            };
            // After binding, the name shown is whatever NameText holds. The literal text only
            // covers the time before the binding supplies a value.
            Name.SetBinding(Label.TextProperty, "NameText");
            Di = new Label()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
                Text = "第",
            };
            Number = new Label()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#ff1a09"),
                Text = "3434",
            };
            // Rank text from NumberText. Di and Ming around it are fixed, so the bound value
            // should be the number alone.
            Number.SetBinding(Label.TextProperty, "NumberText");
            Ming = new Label()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 13,
                TextColor = Color.FromHex("#afafaf"),
                Text = "名",
            };
            // FillAndExpand with end-aligned text lets this label absorb the row's spare width and
            // sit its number right next to Ci. The 2-unit bottom margin nudges the larger 15-point
            // digits relative to the 11-point unit.
            DataNumber = new Label()
            {
                Margin = new Thickness(0, 0, 0, 2),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                HeightRequest = 20,
                FontSize = 15,
                TextColor = Color.FromHex("#ff1a09"),
                Text = "3434"
            };
            // Count text from DataNumberText. As with Number, the literal value only applies until
            // the binding supplies a value.
            DataNumber.SetBinding(Label.TextProperty, "DataNumberText");
            Ci = new Label()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 20,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 11,
                TextColor = Color.FromHex("#afafaf"),
                Text = "次"
            };
            // Binding the unit lets the binding context change the suffix, for example when the
            // active tab counts something other than times.
            Ci.SetBinding(Label.TextProperty, "CiText");
            // Tail truncation keeps the hint on one line with an ellipsis on narrow screens,
            // instead of wrapping past the 30-high NextLayout. The right margin of 5 separates it
            // from the arrow.
            NextLook = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.TailTruncation,
                Margin = new Thickness(0, 0, 5, 0),
                FontSize = 11,
                Text = "查看我近7天实时健康曲线",
                TextColor = Color.FromHex("#afafaf")
            };
            // A 16 by 16 arrow at the end of the hint row. AspectFit keeps the whole image visible
            // inside that box.
            Next = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 16,
                WidthRequest = 16,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Source = "nextPage.png"
            };
            CoarseCreateLine = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            // Visibility of the 10-high separator band is left to the binding context.
            CoarseCreateLine.SetBinding(VisualElement.IsVisibleProperty, "CoarseCreateLineIsVisible");
            // Empty-state image at 205 by 182. AspectFit scales it to fit inside that box without
            // cropping.
            NullData = new Image()
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 182,
                WidthRequest = 205,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "declarationnull.png"
            };
            // First empty-state message, with 30 units above it to clear the image.
            OneLabel = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                Text = "很抱歉，无法获取运动数据！",
                TextColor = Color.FromHex("#afafaf"),
                Margin=new Thickness(0,30,0,0)
            };
            // The escaped quotes put literal quote marks around each settings step. The text is
            // fixed, with no binding.
            TwoLabel = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 12,
                Text = "请前往\"设置\"—\"隐私\"—\"运动与健康\"中进行设置！",
                TextColor = Color.FromHex("#afafaf"),
                Margin = new Thickness(0, 20, 0, 0)
            };
            // White background and FillAndExpand let this label cover its orange parent except for
            // the parent's 1-unit padding. This leaves the orange showing as an outline.
            SetUpBtnPermissions = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Fill,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = Color.White,
                FontSize = 14,
                Text = "去设置",
                TextColor = Color.FromHex("#ffa509")
            };
            // The list height is fixed from the captured page height. For example, with ScreenH at
            // 667 the request is 667 − 325 = 342.
            WholeList = UIFactory.BuildListView();
            WholeList.HeightRequest = ScreenH - 325;
            WholeList.VerticalOptions = LayoutOptions.Fill;
            // Items come from listValueModel. The DataTemplate creates a WholeListCell for each
            // item with that item as its binding context.
            WholeList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "listValueModel");
            WholeList.ItemTemplate = new DataTemplate(typeof(WholeListCell));
            // Both lists bind the same RefreshCommand and IsRefreshing, so pull-to-refresh on
            // either one runs the same command, and one refreshing flag drives both spinners.
            WholeList.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            WholeList.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            // SetFooter returns a new footer for each call, so each list owns its own footer view.
            WholeList.Footer = SetFooter();
            // Which of the two lists is on screen is chosen through separate visibility paths,
            // WholeListIsVisible and MovementListIsVisible.
            WholeList.SetBinding(VisualElement.IsVisibleProperty, "WholeListIsVisible");
            MovementList = UIFactory.BuildListView();
            // This list is 107 units taller than WholeList. With ScreenH at 667 the request is 667
            // − 218 = 449.
            MovementList.HeightRequest = ScreenH - 218;
            MovementList.VerticalOptions = LayoutOptions.Fill;
            // Items come from movementListModel and are drawn with MovementListCell. The refresh,
            // refreshing and footer setup matches WholeList.
            MovementList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "movementListModel");
            MovementList.ItemTemplate = new DataTemplate(typeof(MovementListCell));
            MovementList.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            MovementList.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            MovementList.Footer = SetFooter();
            MovementList.SetBinding(VisualElement.IsVisibleProperty, "MovementListIsVisible");
            // Height 25 matches SloganLayout's height request, so the label fills its strip. The
            // 15-unit side margins keep the text off the screen edges.
            Slogan = new Label()
            {
                HeightRequest = 25,
                Margin = new Thickness(15, 0, 15, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                FontSize = 11,
                BackgroundColor = Color.FromHex("#eeeeee"),
                TextColor = Color.FromHex("#afafaf"),
                VerticalTextAlignment = TextAlignment.Center,
            };
            Slogan.SetBinding(Label.TextProperty, "SloganText");
            Fast = new Label()
            {
                Margin = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                VerticalTextAlignment = TextAlignment.Center,
                Text = "快速提升排名？"
            };
            // Only the heading's visibility is bound. Its text stays fixed.
            Fast.SetBinding(VisualElement.IsVisibleProperty, "FastIsVisible");
            // Decoded at 53 by 53, the same as its requested size, and centred so the caption
            // below lines up under it.
            Understand = new CachedImage()
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 53,
                DownsampleWidth = 53,
                WidthRequest = 53,
                HeightRequest = 53,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center,
                Source = "KangAddInformation.png"
            };
            // Cropped to a circle like the avatar. The transformation applies to this image's
            // fixed source.
            Understand.Transformations.Add(new CircleTransformation());
            UnderstandLabel = new Label()
            {
                Margin = new Thickness(0, 7, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                Text = "了解资讯"
            };
            FocusOn = new CachedImage()
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 53,
                DownsampleWidth = 53,
                WidthRequest = 53,
                HeightRequest = 53,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center,
                Source = "KangAddHousing.png"
            };
            FocusOn.Transformations.Add(new CircleTransformation());
            FocusOnLabel = new Label()
            {
                Margin = new Thickness(0, 7, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                Text = "关注房源"
            };
            // The caption text is bound (FocusOnLabelText). The other three shortcut captions keep
            // their literal text.
            FocusOnLabel.SetBinding(Label.TextProperty, "FocusOnLabelText");
            FollowUp = new CachedImage()
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 53,
                DownsampleWidth = 53,
                WidthRequest = 53,
                HeightRequest = 53,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center,
                Source = "KangAddCustomer.png",
            };
            // The literal file name applies only until FollowUpSource provides a source. The
            // circle transformation added next applies to whichever source is current.
            FollowUp.SetBinding(CachedImage.SourceProperty, "FollowUpSource");
            FollowUp.Transformations.Add(new CircleTransformation());
            FollowUpLabel = new Label()
            {
                Margin = new Thickness(0, 7, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                Text = "跟进客户"
            };
            Share = new CachedImage()
            {
                Margin = new Thickness(0, 0, 0, 0),
                DownsampleHeight = 53,
                DownsampleWidth = 53,
                WidthRequest = 53,
                HeightRequest = 53,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Center,
                Source = "KangAddSupermarket.png"
            };
            Share.Transformations.Add(new CircleTransformation());
            // Caption for the share shortcut. Its visibility is governed by the layout that
            // SetLayouts wraps around it.
            ShareLabel = new Label()
            {
                Margin = new Thickness(0, 7, 0, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12,
                TextColor = Color.FromHex("#333333"),
                Text = "分享微店"
            };
            // Sets the notice font size. On iOS the size is 10 only when SetEquipment returns
            // "IPHONE_SIZE_4.0", and 11 for any other non-empty value. If it returns null or an
            // empty string, no change is made and the size keeps the 11 from the initializer.
            // Every other platform sets 11.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // SetEquipment is called again for each comparison. Its result is not stored, so
                // each check makes a fresh call.
                if (UIFactory.SetEquipment() != null && UIFactory.SetEquipment() != "")
                {
                    if (UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
                    {
                        this.Prompt.FontSize = 10;
                    }
                    else
                    {
                        Prompt.FontSize = 11;
                    }
                }
            }

            else
            {
                this.Prompt.FontSize = 11;
            }
        }
        /// <summary>
        /// 设置布局层
        /// </summary>
        public void SetLayouts()
        {
            // WholeLayout is created first because every later step appends to it. The order of
            // those appends is the top-to-bottom order on screen: tabs, notice, personal row, hint
            // row, grey band, empty state, the two lists, slogan, heading and shortcut grid.
            WholeLayout = new StackLayout { Spacing = 0, Padding = new Thickness(0, 0, 0, 0), };
            // Height 46 is the 44-high label plus the 2-high underline, with zero spacing so the
            // bar touches the text row.
            DeclarationLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 46,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                   Declaration,
                   DeclarationLine
                }
            };
            // The recognizer's command is bound, not assigned, so it resolves against the binding
            // context through the layout it is attached to. Taps anywhere on the tab run
            // DeclarationCommand.
            var declarationBehavior = new TapGestureRecognizer();
            declarationBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "DeclarationCommand");
            DeclarationLayout.GestureRecognizers.Add(declarationBehavior);

            TakeLookLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 46,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                   TakeLook,
                   TakeLookLine
                }
            };
            // Same wiring for the second tab, with TakeLookCommand.
            var takeLookBehavior = new TapGestureRecognizer();
            takeLookBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "TakeLookCommand");
            TakeLookLayout.GestureRecognizers.Add(takeLookBehavior);

            PhysicalActivityLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 46,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                   PhysicalActivity,
                   PhysicalActivityLine
                }
            };
            // Same wiring for the third tab layout, with PhysicalActivityCommand.
            var physicalActivityBehavior = new TapGestureRecognizer();
            physicalActivityBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "PhysicalActivityCommand");
            PhysicalActivityLayout.GestureRecognizers.Add(physicalActivityBehavior);

            // Height 47 is one more than each 46-high tab layout. Zero row spacing keeps the tabs
            // in a single band.
            Switch = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                HeightRequest = 47,
                RowSpacing = 0
            };
            // Two columns at one star each split the width in half. For example, on a 360-wide
            // screen each tab gets 180.
            for (int i = 0; i < 2; i++)
                Switch.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, Xamarin.Forms.GridUnitType.Star) });
            Switch.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // Children.Add takes the column and then the row. DeclarationLayout goes to column 0
            // and TakeLookLayout to column 1, both in row 1.
            Switch.Children.Add(DeclarationLayout, 0, 1);
            Switch.Children.Add(TakeLookLayout, 1, 1);

            WholeLayout.Children.Add(Switch);

            // Grey background behind the notice text, stretched across the full width.
            PromptLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                   Prompt
                }
            };

            WholeLayout.Children.Add(PromptLayout);

            // Centred avatar holder. Its padding gives 15 on the left and 12 above and below the
            // 36-high image.
            CachedLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Spacing = 0,
                Padding = new Thickness(15, 12, 0, 12),
                Children ={
                    Cached
                }
            };

            // Name holder. Its top padding of 12 matches the avatar's, so the name lines up with
            // the avatar's top area.
            NameLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 12, 0, 12),
                Children ={
                   Name
                }
            };

            // Zero spacing lets Di, Number and Ming read as one phrase. DataNumber's expansion
            // then pushes the count and Ci to the right end of the row.
            NumberLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 0, 12),
                Orientation = StackOrientation.Horizontal,
                Children ={
                    Di,
                    Number,
                    Ming,
                    DataNumber,
                    Ci
                }
            };
            // Stacks the name above the rank row and takes the width left beside the avatar.
            NumberAllLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    NameLayout,
                    NumberLayout
                }
            };

            // Horizontal row with 15 units of padding on each side. The avatar comes first, then
            // the name and rank block.
            NameNumberLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                Children ={
                    CachedLayout,
                    NumberAllLayout
                }
            };
            NameNumberLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNameNumberLayout");
            // The personal row is appended below the notice.
            WholeLayout.Children.Add(NameNumberLayout);

            // Height 30, with the hint label expanding so the 16-wide arrow is pushed to the right
            // edge.
            NextLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 30,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    NextLook,
                    Next
                }
            };


            // CreateLine returns a new divider on each call, so this 0.5-high line belongs to this
            // layout alone.
            NLineLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 31,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    CreateLine(),
                    NextLayout
                }
            };
            NLineLayout.SetBinding(VisualElement.IsVisibleProperty, "NLineLayoutIsVisible");
            NLineLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleNLineLayout");
            WholeLayout.Children.Add(NLineLayout);
            // The grey band is added directly, with no wrapper, right below the hint row.
            WholeLayout.Children.Add(CoarseCreateLine);
            // A 125 by 35 orange box with 1 unit of padding around a white label. What shows is a
            // 123 by 33 white button with a 1-unit orange border.
            SetUpBtnLine = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 35,
                WidthRequest = 125,
                BackgroundColor = Color.FromHex("#ffa509"),
                Padding = new Thickness(1, 1, 1, 1),
                Spacing = 0,
                Children ={
                    SetUpBtnPermissions
                }
            };
            // Padding of 20 above and below gives the button room. Because the recognizer below is
            // attached to this outer layout, taps on that padding also count.
            SetUpBtnLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 20, 0, 20),
                Spacing = 0,
                Children ={
                    SetUpBtnLine
                }
            };

            // Tapping the set-up area runs the bound GoSetUpCommand, resolved like the other
            // recognizers' commands.
            var goSetUp = new TapGestureRecognizer();
            goSetUp.SetBinding(TapGestureRecognizer.CommandProperty, "GoSetUpCommand");
            SetUpBtnLayout.GestureRecognizers.Add(goSetUp);
            // The top padding of 88 pushes the empty-state image well below the header. Its
            // children stack in this order: image, first message, second message.
            NullDataLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(0, 88, 0, 0),
                Spacing = 0,
                Children ={
                    NullData,
                    OneLabel,
                    TwoLabel
                }
            };
            NullDataLayout.SetBinding(VisualElement.IsVisibleProperty, "NullDataLayoutIsVisible");
            // The empty state comes before both lists in the stack. The binding context decides
            // which of the three is visible.
            WholeLayout.Children.Add(NullDataLayout);
            WholeLayout.Children.Add(WholeList);
            WholeLayout.Children.Add(MovementList);
            // A 25-high grey strip anchored at the end of its space, holding the Slogan label.
            SloganLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 25,
                BackgroundColor = Color.FromHex("#eeeeee"),
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    Slogan
                }
            };
            // The strip's visibility is bound separately from the lists, through
            // IsVisibleSloganLayout.
            SloganLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleSloganLayout");
            WholeLayout.Children.Add(SloganLayout);
            // Fast is added without a wrapper. Its own margins of 15 at the sides and 10 above and
            // below space it from the slogan and the grid.
            WholeLayout.Children.Add(Fast);
            // Image over caption with zero spacing. The caption's 7-unit top margin provides the
            // gap between them.
            UnderstandLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    Understand,
                    UnderstandLabel
                }
            };
            // The command path here is UnderstCommand, which is not the same spelling as the
            // property names. The bound object must expose exactly this name.
            var understBehavior = new TapGestureRecognizer();
            understBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "UnderstCommand");
            UnderstandLayout.GestureRecognizers.Add(understBehavior);
            FocusOnLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    FocusOn,
                    FocusOnLabel
                }
            };
            // Taps on the focus shortcut run FocusOnCommand.
            var focusOnBehavior = new TapGestureRecognizer();
            focusOnBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "FocusOnCommand");
            FocusOnLayout.GestureRecognizers.Add(focusOnBehavior);
            FollowUpLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    FollowUp,
                    FollowUpLabel
                }
            };
            // Taps on the follow-up shortcut run FollowUpCommand.
            var followUpBehavior = new TapGestureRecognizer();
            followUpBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "FollowUpCommand");
            FollowUpLayout.GestureRecognizers.Add(followUpBehavior);
            ShareLayout = new StackLayout()
            {
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0),
                Children ={
                    Share,
                    ShareLabel
                }
            };
            // Taps on the share shortcut run ShareCommand.
            var shareBehavior = new TapGestureRecognizer();
            shareBehavior.SetBinding(TapGestureRecognizer.CommandProperty, "ShareCommand");
            ShareLayout.GestureRecognizers.Add(shareBehavior);
            // Hiding this layout leaves column 2 empty but still a quarter wide, so the other
            // shortcuts keep their positions.
            ShareLayout.SetBinding(VisualElement.IsVisibleProperty, "ShareLayoutIsVisible");
            BtnGrid = new Grid
            {
                Padding = new Thickness(0, 0, 0, 0),
                RowSpacing = 0
            };
            // Four one-star columns give each shortcut a quarter of the width. For example, 360
            // wide makes 90 per column.
            for (int i = 0; i < 4; i++)
                BtnGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, Xamarin.Forms.GridUnitType.Star) });
            BtnGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The column order differs from the order the layouts were built in: Understand is
            // column 0, FocusOn 1, Share 2 and FollowUp 3, all in row 1.
            BtnGrid.Children.Add(UnderstandLayout, 0, 1);
            BtnGrid.Children.Add(FocusOnLayout, 1, 1);
            BtnGrid.Children.Add(ShareLayout, 2, 1);
            BtnGrid.Children.Add(FollowUpLayout, 3, 1);

            // Wraps the grid so the 30-unit bottom padding and the visibility binding apply to the
            // whole shortcut area.
            BtnGridLayot = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 30),
                Children ={
                    BtnGrid
                }

            };

            BtnGridLayot.SetBinding(VisualElement.IsVisibleProperty, "BtnGridIsVisible");
            // The shortcut area is the last child, so it always sits at the bottom of WholeLayout.
            WholeLayout.Children.Add(BtnGridLayot);
        }
        /// <summary>
        /// 创建分割线
        /// </summary>
        /// <returns></returns>
        public static BoxView CreateLine()
        {
            // A 0.5-high light-grey line that spans the available width. A new instance is
            // returned on each call because a view can have only one parent.
            BoxView line = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return line;
        }
        /// <summary>
        /// 设置上拉加载
        /// </summary>
        /// <returns></returns>
        public static StackLayout SetFooter()
        {
            // Small grey centred text with 5 units above and below. "加载中..." applies only until
            // the FooterLabel binding supplies text.
            var footer = new Label { FontSize = 12, Margin = new Thickness(0, 5, 0, 5), TextColor = Color.FromHex("#afafaf"), HorizontalOptions = LayoutOptions.Center, Text = "加载中..." };
            var stack = new StackLayout { Children = { footer } };

            // FooterLabel and IsFooterShow are the same paths for every footer made here. Under
            // one shared binding context, both lists' footers therefore show the same text and
            // visibility.
            footer.SetBinding(Label.TextProperty, "FooterLabel");
            stack.SetBinding(VisualElement.IsVisibleProperty, "IsFooterShow");

            // The label is wrapped in a StackLayout so the visibility binding hides the whole
            // footer block. A new stack is returned on each call.
            return stack;
        }
    }
}
