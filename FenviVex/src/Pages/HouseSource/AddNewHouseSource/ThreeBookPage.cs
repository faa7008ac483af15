/*
 * Builds the 三书 page, where three document images are attached: a commission letter, a brokerage
 * service notice and a house condition statement. Each is an AddImgWithWarpView made by
 * CreateControl and kept in a field. Each is placed below its caption from CreateLabel in one
 * vertical stack under the title bar.
 */
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Xamarin.Forms;
using FenviVex.Control.HouseSourceCell;
using FenviVex.Control;
namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    public class ThreeBookPage : BaseContentPage
    {

        AddImgWithWarpView _commission;
        AddImgWithWarpView _serviceNotice;
        AddImgWithWarpView _manual;

        public ThreeBookPage()
        {
            TitleName = "三书";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
            BackgroundColor = Color.White;
            //委托书
            _commission = CreateControl();
            // All three controls share the settings in CreateControl, so a change there affects
            // every section.
            _serviceNotice = CreateControl();
            _manual = CreateControl();


            var layout = new StackLayout()
            {
                Children = { 
                    baseLayout,
                    CreateLabel("委托书"),
                    _commission,
                    CreateLabel("经纪公司服务告知书"),
                    _serviceNotice,
                    CreateLabel("房屋状况说明书"),
                    _manual,
                }
            };

            Content = layout;

        }


        public AddImgWithWarpView CreateControl()
        {
            var view = new AddImgWithWarpView(1, false) { Margin = new Thickness(15, 15, 0, 0), HorizontalOptions = LayoutOptions.FillAndExpand };
            return view;
        }

        public Label CreateLabel(string text)
        {
            // NoWrap keeps each caption on one line, and longer text is cut at the edge.
            var label = new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), Margin = new Thickness(15, 15, 0, 0), LineBreakMode = LineBreakMode.NoWrap };
            label.Text = text;
            return label;
        }


    }
}
