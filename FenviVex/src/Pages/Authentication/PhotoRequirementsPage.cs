/*
 * Builds a page of fixed photo requirements, a sample image and a close button for a hand-held ID
 * photo step. The constructor runs in a set order: title bar, then InitCtrls to create every
 * control, then SetLayouts to nest them, then the finished tree becomes Content. Each control is
 * also exposed as a property that raises PropertyChanged when replaced. Tapping the close image
 * runs the page model's CloseCommand through a binding, and the back action also removes the
 * authentication page from the navigation stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RoundedBoxView.Forms.Plugin.Abstractions;
using FenviVex.PageModels.Authentication;
using FFImageLoading.Forms;
using FenviVex.Common;

namespace FenviVex.Pages.Authentication
{
    public class PhotoRequirementsPage : BaseContentPage
	{
		public Label AskText
		{
			get { return _AskText; }
			set
			{
				// The setter returns early when Object.Equals reports the stored and new values
				// equal, including both null, so no PropertyChanged is raised. Otherwise it stores
				// the value and raises the event with the property name. The properties below
				// repeat this pattern.
				if (Object.Equals (_AskText, value))
					return;
				_AskText = value;
				OnPropertyChanged ("AskText");
			}
		}
		public Label AskTextOne
		{
			get { return _AskTextOne; }
			set
			{
				if (Object.Equals (_AskTextOne, value))
					return;
				_AskTextOne = value;
				OnPropertyChanged ("AskTextOne");
			}
		}
		public Label AskTextTwo
		{
			get { return _AskTextTwo; }
			set
			{
				if (Object.Equals (_AskTextTwo, value))
					return;
				_AskTextTwo = value;
				OnPropertyChanged ("AskTextTwo");
			}
		}
		public Label AskTextThree
		{
			get { return _AskTextThree; }
			set
			{
				if (Object.Equals (_AskTextThree, value))
					return;
				_AskTextThree = value;
				OnPropertyChanged ("AskTextThree");
			}
		}
		public Label AskTextFour
		{
			get { return _AskTextFour; }
			set
			{
				if (Object.Equals (_AskTextFour, value))
					return;
				_AskTextFour = value;
				OnPropertyChanged ("AskTextFour");
			}
		}
		public Label AskTextFive
		{
			get { return _AskTextFive; }
			set
			{
				if (Object.Equals (_AskTextFive, value))
					return;
				_AskTextFive = value;
				OnPropertyChanged ("AskTextFive");
			}
		}
		public Label AskTextFive2
		{
			get { return _AskTextFive2; }
			set
			{
				if (Object.Equals (_AskTextFive2, value))
					return;
				_AskTextFive2 = value;
				OnPropertyChanged ("AskTextFive2");
			}
		}
		public Label AskTextFive3
		{
			get { return _AskTextFive3; }
			set
			{
				if (Object.Equals (_AskTextFive3, value))
					return;
				_AskTextFive3 = value;
				OnPropertyChanged ("AskTextFive3");
			}
		}
		public StackLayout AskLayout
		{
			get { return _AskLayout; }
			set
			{
				if (Object.Equals (_AskLayout, value))
					return;
				_AskLayout = value;
				OnPropertyChanged ("AskLayout");
			}
		}
		/// <summary>
		/// 拍照示例
		/// </summary>
		/// <value>The instance text.</value>
		public Label InstanceText
		{
			get { return _InstanceText; }
			set
			{
				if (Object.Equals (_InstanceText, value))
					return;
				_InstanceText = value;
				OnPropertyChanged ("InstanceText");
			}
		}
		//拍照示例
		public CachedImage InstanceImage
		{
			get { return _InstanceImage; }
			set
			{
				if (Object.Equals (_InstanceImage, value))
					return;
				_InstanceImage = value;
				OnPropertyChanged ("InstanceImage");
			}
		}//关闭按钮
		public Image CloseImage
		{
			get { return _CloseImage; }
			set
			{
				if (Object.Equals (_CloseImage, value))
					return;
				_CloseImage = value;
				OnPropertyChanged ("CloseImage");
			}
		}
		public StackLayout AskWholeLayout
		{
			get { return _AskWholeLayout; }
			set
			{
				if (Object.Equals (_AskWholeLayout, value))
					return;
				_AskWholeLayout = value;
				OnPropertyChanged ("AskWholeLayout");
			}
		}
		public ScrollView AskScrollView
		{
			get { return _AskScrollView; }
			set
			{
				if (Object.Equals (_AskScrollView, value))
					return;
				_AskScrollView = value;
				OnPropertyChanged ("AskScrollView");
			}
		}
		public StackLayout WholeLayout
		{
			get { return _WholeLayout; }
			set
			{
				if (Object.Equals (_WholeLayout, value))
					return;
				_WholeLayout = value;
				OnPropertyChanged ("WholeLayout");
			}
		}

		Label _AskText;
		Label _AskTextOne;
		Label _AskTextTwo;
		Label _AskTextThree;
		Label _AskTextFour;
		Label _AskTextFive;
		Label _AskTextFive2;
		Label _AskTextFive3;
		StackLayout _AskLayout;



		Label _InstanceText;
		CachedImage _InstanceImage;
		Image _CloseImage;
		StackLayout _AskWholeLayout;
		ScrollView _AskScrollView;
		StackLayout _WholeLayout;

        /// <summary>
        /// Returns null when BindingContext is not a PhotoRequirementsPageModel, so OnBackClick
        /// needs that model to be bound.
        /// </summary>
        public PhotoRequirementsPageModel pageModel { get { return BindingContext as PhotoRequirementsPageModel; }}
		public PhotoRequirementsPage()
		{

			// TitleName and titleThickness are set before InitTitleLayout is called, so the title
			// bar is built with these values.
			TitleName = "实名认证";
			titleThickness = new Thickness (0, 0, 40, 0);
			InitTitleLayout ();
			// On iOS the page padding is forced to zero; other platforms keep the padding they
			// already have.
			if (Device.RuntimePlatform == Device.iOS) {
				Padding = new Thickness (0, 0, 0, 0);
			}
            BackgroundColor = Color.White;

            // InitCtrls must run before SetLayouts, because SetLayouts adds the controls it
            // creates to the layouts. Content is assigned only after WholeLayout exists.
            InitCtrls();
            SetLayouts();
            Content = WholeLayout;
		}

		public void InitCtrls()
		{

			AskText = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 16,
				Text = "拍照要求",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness (15, 13, 0, 0)
			};
			AskTextOne = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "1.请上传清晰彩色、完整的手持身份证照片。",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness (15, 12, 0, 0)
			};
			AskTextTwo = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "2.手持照免冠、五官可见，完整露出手臂耳朵。",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness (15, 12, 0, 0)
			};
			AskTextThree = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "3.身份证信息及人像信息需完整、且清晰可见。",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness (15, 12, 0, 0)
			};
			AskTextFour = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "4.证件必须真实拍摄，不能使用复印件，不能修改图片。",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness (15, 12, 0, 0)
			};
			// These three labels have no Margin. They sit side by side in AskLayout, whose padding
			// of 15 left matches the other lines' 15 margin. With Spacing 0 they read as one
			// sentence, and only the middle part is red (#FF1A09).
			AskTextFive = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "5.建议",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE
			};
			AskTextFive2 = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "横屏拍摄",
				TextColor = Color.FromHex ("#FF1A09"),
			};
			AskTextFive3 = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 12,
				Text = "，以满足照片上传效果。",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
			};
			InstanceText = new Label {
				HorizontalOptions = LayoutOptions.Start,
				FontSize = 16,
				Text = "拍照示例",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness (15, 0, 0, 25)
			};
			// The sample image has a fixed height of 282 and fills the width. FFImageLoading keeps
			// it in the memory cache only, for 16 minutes.
			InstanceImage = new CachedImage () {
				HeightRequest=282,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				CacheType = FFImageLoading.Cache.CacheType.Memory,
				CacheDuration = TimeSpan.FromMinutes (16),
			};
			InstanceImage.Source = "instance.png";
			CloseImage = new Image () {
				Source="certificationClose.png",
				WidthRequest =58,
				HeightRequest=56,
				Margin=new Thickness(0,34,0,34),
				VerticalOptions=LayoutOptions.Center,
				HorizontalOptions=LayoutOptions.Center,
			};
			// The tap is bound to "CloseCommand" by name. The name is resolved against the binding
			// context the image inherits from the page, so the command must exist on the bound
			// model for the tap to do anything.
			var closeImageGesture = new TapGestureRecognizer ();
			closeImageGesture.SetBinding (TapGestureRecognizer.CommandProperty, "CloseCommand");
			CloseImage.GestureRecognizers.Add (closeImageGesture);
		}

		public void SetLayouts()
		{
			// WholeLayout puts baseLayout first, with no padding or spacing, and then the scroll
			// view. Only AskScrollView scrolls, so the title bar stays fixed above the content.
			WholeLayout = new StackLayout {
				Padding=new Thickness(0,0,0,0),
				Spacing = 0
			};
			// A horizontal row holds the three labels of the fifth requirement. Its bottom padding
			// of 25 separates the requirement list from the sample heading.
			AskLayout= new StackLayout {
				Padding=new Thickness(15,12,0,25),
				HorizontalOptions=LayoutOptions.Start,
				Orientation= StackOrientation.Horizontal,
				Spacing=0
			};
			AskLayout.Children.Add (AskTextFive);
			AskLayout.Children.Add (AskTextFive2);
			AskLayout.Children.Add (AskTextFive3);
			AskWholeLayout = new StackLayout {
				Padding=new Thickness(0,0,0,0),
				Spacing=0
			};
			// The order in which children are added is the order on screen: heading, four
			// requirement lines, the composed fifth line, the sample heading, the sample image,
			// then the close button.
			AskWholeLayout.Children.Add (AskText);
			AskWholeLayout.Children.Add (AskTextOne);
			AskWholeLayout.Children.Add (AskTextTwo);
			AskWholeLayout.Children.Add (AskTextThree);
			AskWholeLayout.Children.Add (AskTextFour);
			AskWholeLayout.Children.Add (AskLayout);
			AskWholeLayout.Children.Add (InstanceText);
			AskWholeLayout.Children.Add (InstanceImage);
			AskWholeLayout.Children.Add (CloseImage);
			AskScrollView = new ScrollView {
				Padding = (Thickness)0,
				Content = AskWholeLayout
			};
			WholeLayout.Children.Add(baseLayout);
			WholeLayout.Children.Add (AskScrollView);
		}

            /// <summary>
            /// Back first removes AuthenticationPageModel from navigation, so the pop that follows
            /// does not land on it. It then pops this page.
            /// </summary>
            public override void OnBackClick(object obj, EventArgs args)
            {
            pageModel.CoreMethods.RemoveFromNavigation<AuthenticationPageModel>(false);
            pageModel.CoreMethods.PopPageModel(false,true);
            }

	}
}
