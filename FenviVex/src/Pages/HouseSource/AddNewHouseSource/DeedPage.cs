/*
 * Builds a scrolling page of seven image controls, each under its own caption, placed below the
 * shared title bar. CreateControl gives all seven the same constructor arguments and margins.
 * CreateLabel gives every caption the same style. Each control is kept in its own field, _control1
 * to _control7, and the stack adds them in order, with each caption placed just before its
 * control.
 */
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Control;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using Plugin.Media.Abstractions;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
	public class DeedPage:BaseContentPage
	{
		AddImgWithWarpView _control1;
		AddImgWithWarpView _control2;
		AddImgWithWarpView _control3;
		AddImgWithWarpView _control4;
		AddImgWithWarpView _control5;
		AddImgWithWarpView _control6;
		AddImgWithWarpView _control7;


		public DeedPage()
		{
			this.TitleName = "房产证";
			this.titleThickness = new Thickness (0, 0, 40, 0);
			this.InitTitleLayout ();
			this.BackgroundColor = Color.White;

			_control1 = CreateControl ();
			_control2 = CreateControl ();
			_control3 = CreateControl ();
			_control4 = CreateControl ();
			_control5 = CreateControl ();
			_control6 = CreateControl ();
			_control7 = CreateControl ();


			var stack = new StackLayout () {  };
			stack.Children.Add (this.baseLayout);
			stack.Children.Add (CreateLabel("房产证第一页"));
			stack.Children.Add (this._control1);
			stack.Children.Add (CreateLabel("房产证第二页"));
			stack.Children.Add (this._control2);
			stack.Children.Add (CreateLabel("房产证第三页"));
			stack.Children.Add (this._control3);
			stack.Children.Add (CreateLabel("房产证第四页"));
			stack.Children.Add (this._control4);
			stack.Children.Add (CreateLabel("房产证第五页"));
			stack.Children.Add (this._control5);
			stack.Children.Add (CreateLabel("房产证第六页"));
			stack.Children.Add (this._control6);
			stack.Children.Add (CreateLabel("房产证第七页"));
			stack.Children.Add (this._control7);

			// The ScrollView wraps the whole stack, including the title layout, so the title
			// scrolls together with the seven sections.
			this.Content = new ScrollView{ Content = stack };
		}


		public AddImgWithWarpView CreateControl()
		{
			// Every call builds a new instance with the same (1,false) arguments, and its 15-point
			// margin on the left and top matches the captions.
			var control = new AddImgWithWarpView (1,false) {
				Margin = new Thickness(15,15,0,0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			return control;
		}


		public Label CreateLabel(string text)
		{
			// NoWrap keeps each caption on a single line. The #333333 colour and the 15-point left
			// and top margins line the text up with the control below it.
			var control = new Label () {
				FontSize=14,
				TextColor=Color.FromHex("#333333"),
				LineBreakMode=LineBreakMode.NoWrap,
				Margin = new Thickness(15,15,0,0),
				Text =text,
			};
			return control;
		}
	}
}
