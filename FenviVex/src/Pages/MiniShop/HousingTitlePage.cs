/*
 * Provides a single-field edit page for a listing title: a NumberEditor given 30 both in its
 * constructor and in ContNumbers, placed under the base title bar. Construction runs
 * InitTitleLayout, InitCtrls and then SetLayouts, and stacks baseLayout over WholeLayout. The
 * first LayoutChanged copies the view model's strValue into the editor, and the save text passes
 * the editor's text to UpdateTitle on the view model taken from BindingContext.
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
    /// 房源标题
    /// </summary>
    public class HousingTitlePage : BaseContentPage
    {

        NumberEditor _editor;
        public NumberEditor editor
        {
            get { return _editor; }
            set
            {
                // Returns early when the value is the same instance, so reassigning it raises no
                // PropertyChanged.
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

        public HousingTitlePageModel ViewModel => BindingContext as HousingTitlePageModel;

        public HousingTitlePage()
        {
            // Padding is zeroed only on iOS, and other platforms keep whatever the base page sets.
            if (Device.RuntimePlatform == "iOS")
            {
                this.Padding = new Thickness(0, 0, 0, 0);
            }
            this.TitleName = "房源标题";
            base.RightText = "保存";
            RightText_Visible = true;
            this.titleThickness = new Thickness(40, 0, 0, 0);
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
            this.LayoutChanged += HousingDescribePage_LayoutChanged;
        }
        private void HousingDescribePage_LayoutChanged(object sender, EventArgs e)
        {
            // ViewModel stays null until BindingContext holds a HousingTitlePageModel. The first
            // layout change fills the editor from strValue once.
            editor.ContentTextStr = ViewModel.strValue;
            // Because the handler removes itself, only the first layout pass loads strValue, and
            // later passes leave the user's edits alone.
            this.LayoutChanged -= HousingDescribePage_LayoutChanged;
        }
        public void InitCtrls()
        {
            // HeightRequest 200 gives a shorter box than the 300 used on HousingDescribePage.
            this.editor = new NumberEditor(30)
            {
                HeightRequest = 200,
                PlacString = "请输入房源标题突出卖点。例：精装大三居，南北通透，紧邻地铁。",
                ContNumbers = 30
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
            // Throws if BindingContext is not a HousingTitlePageModel, because ViewModel is then
            // null.
            ViewModel.UpdateTitle(editor.ContentTextStr);
        }
    }
}
