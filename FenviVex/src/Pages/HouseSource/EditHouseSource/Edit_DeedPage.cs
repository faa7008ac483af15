/*
 * Builds a page of seven labelled image pickers, one for each page of the property certificate,
 * stacked under the shared title bar and wrapped in a scroll view. The title fields are set before
 * InitTitleLayout runs, and the base class's baseLayout goes first in the stack. CreateControl
 * builds every picker with the same settings, and none is given a handler or binding.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    public class Edit_DeedPage : BaseContentPage
    {
        AddImgWithWarpView _control1;
        AddImgWithWarpView _control2;
        AddImgWithWarpView _control3;
        AddImgWithWarpView _control4;
        AddImgWithWarpView _control5;
        AddImgWithWarpView _control6;
        AddImgWithWarpView _control7;
        public Edit_DeedPage()
        {
            this.TitleName = "房产证";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();
            this.BackgroundColor = Color.White;
            // Each field gets its own instance from CreateControl, because a Xamarin.Forms view
            // can sit in only one parent, so one shared control could not fill several slots.
            _control1 = this.CreateControl();
            _control2 = this.CreateControl();
            _control3 = this.CreateControl();
            _control4 = this.CreateControl();
            _control5 = this.CreateControl();
            _control6 = this.CreateControl();
            _control7 = this.CreateControl();
            var layout = new StackLayout
            {
                Children =
                    {
                        this.baseLayout,
                        this.CreateLabel("房产证第一页"),
                        this._control1,
                        this.CreateLabel("房产证第二页"),
                        this._control2,
                        this.CreateLabel("房产证第三页"),
                        this._control3,
                        this.CreateLabel("房产证第四页"),
                        this._control4,
                        this.CreateLabel("房产证第五页"),
                        this._control5,
                        this.CreateLabel("房产证第六页"),
                        this._control6,
                        this.CreateLabel("房产证第七页"),
                        this._control7
                    }
            };

            // Fourteen stacked children plus the title bar can be taller than the screen, so the
            // stack goes inside a ScrollView rather than being set as content directly.
            this.Content = new ScrollView() { Content = layout };

        }

        /// <summary>
        /// Returns a new control on every call, with a 15-unit left and top margin, filling the row
        /// width.
        /// </summary>
        public AddImgWithWarpView CreateControl() {
            AddImgWithWarpView _control1 = new AddImgWithWarpView(1, false)
            {
                Margin = new Thickness(15, 15,0,0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return _control1;

        }
        
        /// <summary>
        /// Shared style for the section captions: 14-point dark grey text that wraps, indented to
        /// line up with the pickers below it.
        /// </summary>
        public Label CreateLabel(string text) {
            var label = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = text,
                LineBreakMode = LineBreakMode.WordWrap,
                Margin = new Thickness(15, 15, 0, 0)
            };
            return label;
        }
    }
}
