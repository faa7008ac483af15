/*
 * Builds the shop-introduction edit page: a NumberEditor given 30 in both its constructor and
 * ContNumbers, laid out in WholeLayout beneath baseLayout with a save text on the right. The
 * editor text comes in once from the view model's strValue on the first layout change and goes out
 * through UpdateDescription when saving. Both directions go through ViewModel, which is read from
 * BindingContext each time rather than stored.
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
    /// 店铺描述
    /// </summary>
    public class IntroducePage : BaseContentPage
    {
        NumberEditor _editor;
        public NumberEditor editor
        {
            get { return _editor; }
            set
            {
                // Same-instance assignments return before OnPropertyChanged, so bindings are
                // notified only on a real change.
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

        public IntroducePageModel ViewModel => BindingContext as IntroducePageModel;

        public IntroducePage()
        {
            if (Device.OS == TargetPlatform.iOS)
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            this.TitleName = "店铺描述";
            base.RightText = "保存";
            // titleThickness and RightText_Visible are both set before InitTitleLayout is called.
            this.titleThickness = new Thickness(40, 0, 0, 0);
            RightText_Visible = true;
            this.InitTitleLayout();
            this.BackgroundColor = Color.White;
            this.InitCtrls();
            this.SetLayouts();
            StackLayout layout_all = new StackLayout()
            {
                Spacing = 0
            };
            layout_all.Children.Add(this.baseLayout);
            layout_all.Children.Add(this.WholeLayout);
            this.Content = layout_all;
            this.LayoutChanged += IntroducePage_LayoutChanged;
        }
        private void IntroducePage_LayoutChanged(object sender, EventArgs e)
        {
            // ViewModel is null until BindingContext holds an IntroducePageModel. The first layout
            // change copies strValue into the editor once.
            editor.ContentTextStr = ViewModel.strValue;
            // Because the handler removes itself, the strValue copy happens only on the first
            // layout pass, so later relayouts do not reset typed text.
            this.LayoutChanged -= IntroducePage_LayoutChanged;
        }
        void Item_Clicked(object sender, EventArgs e)
        {
            // Makes the same UpdateDescription call as OnRightTextClick.
            ViewModel.UpdateDescription(editor.ContentTextStr);
        }

        public void InitCtrls()
        {
            // The 30 here, the one in ContNumbers and the one in the placeholder text should be
            // changed together.
            this.editor = new NumberEditor(30)
            {
                HeightRequest = 200,
                PlacString = "请用一句话打动客户,限30个字。",
                ContNumbers = 30,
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
            // ViewModel is null unless BindingContext is an IntroducePageModel, and this call then
            // throws.
            ViewModel.UpdateDescription(editor.ContentTextStr);
        }
    }
}
