/*
 * Shows three labelled image pickers, for the commission agreement, the brokerage service notice
 * and the property condition statement, stacked under the title bar. Its CreateControl and
 * CreateLabel match those of Edit_DeedPage, so the pickers and captions look the same across these
 * pages. No handlers or bindings are attached.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.Control;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
    public class Edit_ThreeBookPage : BaseContentPage
    {
       
        AddImgWithWarpView _commission;
        AddImgWithWarpView _serviceNotice;
        AddImgWithWarpView _manual;
        public Edit_ThreeBookPage()
        {
            this.TitleName = "三书";
            this.titleThickness = new Thickness(0, 0, 40, 0);

            this.InitTitleLayout();
            this.BackgroundColor = Color.White;

            // Separate calls give each field its own view, because a single view cannot be added
            // to the stack three times.
            _commission = this.CreateControl();
            _serviceNotice = this.CreateControl();
            _manual = this.CreateControl();

            var layout = new StackLayout
            {
                Children =
                    {
                        this.baseLayout,
                        this.CreateLabel("委托书"),
                        this._commission,
                        this.CreateLabel("经纪公司服务告知书"),
                        this._serviceNotice,
                        this.CreateLabel("房屋状况说明书"),
                        this._manual
                    }
            };

            // The stack is set directly, without a ScrollView, so the layout cannot scroll if it
            // grows taller than the screen.
            this.Content = layout;

        }

        public AddImgWithWarpView CreateControl()
        {
            AddImgWithWarpView _control1 = new AddImgWithWarpView(1,false)
            {
                Margin = new Thickness(15, 15,0,0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return _control1;

        }

        public Label CreateLabel(string text)
        {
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
