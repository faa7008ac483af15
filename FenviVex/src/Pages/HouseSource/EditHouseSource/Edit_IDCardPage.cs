/*
 * Shows two labelled image pickers, for the front and the back of an identity card, below the
 * title bar. Each picker's Listener event is subscribed to its own handler in the constructor. The
 * captions are built inline with the same style that other pages here build through CreateLabel,
 * and the title fields are set before InitTitleLayout runs.
 */
using Xamarin.Forms;
using FenviVex.Control;
using FenviVex.Common;

namespace FenviVex.Pages.HouseSource.EditHouseSource
{
   public class Edit_IDCardPage : BaseContentPage
    {
        AddImgWithWarpView _IDCardForeControl;
        AddImgWithWarpView _IDCardBackControl;
        public Edit_IDCardPage()
        {
            this.TitleName = "身份证";
            this.titleThickness = new Thickness(0, 0, 40, 0);
            this.InitTitleLayout();
            this.BackgroundColor = Color.White;
            // Configured like the other single-slot pickers on these pages: a 15-unit left and top
            // margin, at full width.
            _IDCardForeControl = new AddImgWithWarpView(1,false)
            {
                Margin = new Thickness(15, 15,0,0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            _IDCardForeControl.Listener += _IDCardFore;
            _IDCardBackControl = new AddImgWithWarpView(1,false)
            {
                Margin = new Thickness(15, 15, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            _IDCardBackControl.Listener += _IDCardBack;
            
            var layout = new StackLayout
            {
                Children =
                    {
                        this.baseLayout,
                        new Label() { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = "身份证正面", LineBreakMode = LineBreakMode.WordWrap, Margin = new Thickness(15, 15, 0, 0) },
                        this._IDCardForeControl,
                        new Label() { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = "身份证反面", LineBreakMode = LineBreakMode.WordWrap, Margin = new Thickness(15, 15, 0, 0) },
                        this._IDCardBackControl
                    }
            };

            // The stack is set directly, without a ScrollView, so the page cannot scroll if its
            // content grows taller than the screen.
            this.Content = layout;

        }
        private void _IDCardBack()
        {
             
        }

        private void _IDCardFore()
        {
            
        }
              
    }
}
