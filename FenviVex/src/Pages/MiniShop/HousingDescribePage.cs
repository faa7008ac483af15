/*
 * Shows one multi-line NumberEditor under the base page's title bar, with a save text on the
 * right. The constructor builds the editor, wraps it in WholeLayout and stacks that beneath
 * baseLayout. On the first layout change the editor is filled from the view model's strValue, and
 * saving hands the edited text to the view model's UpdateTitle. The view model comes only from
 * BindingContext, so BindingContext must be set before the first layout and before saving.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.PageModels.MiniShop;
using FenviVex.Control;
using AsNum.XFControls;

namespace FenviVex.Pages.MiniShop
{
    /// <summary>
    /// 房源描述
    /// </summary>
    public class HousingDescribePage : BaseContentPage
    {
        NumberEditor _editor;
        public NumberEditor editor
        {
            get { return _editor; }
            set
            {
                // Equals returns early when the same instance, or null over null, is assigned
                // again, so no change notification is raised.
                if (Equals(_editor, value)) { return; }
                _editor = value;
                OnPropertyChanged("editor");
            }
        }

        StackLayout _WholeLayout;
        public StackLayout WholeLayout
        {
            get { return _WholeLayout; }
            set
            {
                if (Equals(_WholeLayout, value)) { return; }
                _WholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }

        /// <summary>
        /// Cast with as, so this is null whenever BindingContext is unset or of another type, and
        /// each use below then throws a NullReferenceException.
        /// </summary>
        public HousingDescribePageModel ViewModel => BindingContext as HousingDescribePageModel;

        public HousingDescribePage()
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            this.TitleName = "房源描述";
            base.RightText = "保存";
            RightText_Visible = true;
            this.titleThickness = new Thickness(40, 0, 0, 0);
            this.InitTitleLayout();
            this.BackgroundColor = Color.White;
            this.InitCtrls();
            // SetLayouts adds this.editor to WholeLayout, so InitCtrls has to run before it, and
            // WholeLayout must exist before it is added to layout_all below.
            this.SetLayouts();
            StackLayout layout_all = new StackLayout()
            {
                Spacing = 0
            };
            layout_all.Children.Add(this.baseLayout);
            layout_all.Children.Add(this.WholeLayout);
            this.Content = layout_all;
            this.LayoutChanged += HousingDescribePage_LayoutChanged;
        }
        private void HousingDescribePage_LayoutChanged(object sender, EventArgs e)
        {
            // ViewModel is null until BindingContext holds a HousingDescribePageModel. This runs
            // on the first layout change and copies strValue into the editor once.
            editor.ContentTextStr = ViewModel.strValue;
            // Unhooking the handler keeps later layout passes from writing strValue over what the
            // user has typed.
            this.LayoutChanged -= HousingDescribePage_LayoutChanged;
        }
        void Item_Clicked(object sender, EventArgs e)
        {
            ViewModel.UpdateTitle(editor.ContentTextStr);
        }

        public void InitCtrls()
        {
            // The same 500 goes to the constructor and to ContNumbers, so change both together.
            this.editor = new NumberEditor(500)
            {
                HeightRequest = 300,
                PlacString = "请描述房源特征,买点,小区环境,室内装修等情况。",
                ContNumbers = 500,
            };
        }

        public void SetLayouts()
        {
            WholeLayout = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0, 0, 0, 0),
                Spacing = 0,
            };
            WholeLayout.Children.Add(this.editor);
        }

        public override void OnRightTextClick(object obj, EventArgs args)
        {
            ViewModel.UpdateTitle(editor.ContentTextStr);
        }
    }
}
