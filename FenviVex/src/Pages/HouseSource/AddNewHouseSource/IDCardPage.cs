/*
 * Builds a white page for attaching the front and back images of an ID card, with each of two
 * image controls stacked under its own caption label. Each control's Listener event is wired to
 * its own handler method in this class.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenviVex.Common;
using FenviVex.Pages.HouseSource.AddNewHouseSource;
using FenviVex.Control;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class IDCardPage:BaseContentPage
	{

		AddImgWithWarpView _IDCardForeControl;
		AddImgWithWarpView _IDCardBackControl;		

		public IDCardPage()
		{
            TitleName = "身份证";
                 titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();

			BackgroundColor = Color.White;
            _IDCardForeControl = new AddImgWithWarpView(1,false) { Margin = new Thickness(15,15,0,0), HorizontalOptions=LayoutOptions.FillAndExpand };
			_IDCardForeControl.Listener += _IDCardFore;

            // The back control gets the same constructor arguments and margin as the front one;
            // only the handler attached to Listener differs.
            _IDCardBackControl = new AddImgWithWarpView(1,false) { Margin = new Thickness(15,15,0,0), HorizontalOptions=LayoutOptions.FillAndExpand };
			_IDCardBackControl.Listener += _IDCardBack;

            // The inherited baseLayout is placed first, so it sits above the front pair and then
            // the back pair.
            StackLayout layout = new StackLayout
			{
				Children =
				{
					baseLayout,
					new Label{Text="身份证正面",FontSize=14,TextColor=Color.FromHex("#333333"),Margin=new Thickness(15,15,0,0),LineBreakMode=LineBreakMode.NoWrap},
					_IDCardForeControl,
					new Label{Text="身份证反面",FontSize=14,TextColor=Color.FromHex("#333333"),Margin=new Thickness(15,15,0,0),LineBreakMode=LineBreakMode.NoWrap},
					_IDCardBackControl,
				}
			
			};

            Content = layout;


		}

		void _IDCardBack()
		{
		}

		void _IDCardFore()
		{
		}
	}
}
