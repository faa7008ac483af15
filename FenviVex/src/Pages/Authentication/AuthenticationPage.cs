/*
 * Builds a two-step photo upload page for real-name verification: a hand-held ID card photo, then
 * the ID card's portrait side. The constructor sets the title, calls InitCtrls to create every
 * control and bind it to view-model paths and commands, then calls SetLayouts to nest those
 * controls into grids, stack layouts and a scroll view. The finished WholeGrid becomes the page
 * Content. InitCtrls must run before SetLayouts, because SetLayouts reads every control back
 * through the properties that InitCtrls fills. The page holds no logic of its own: visibility,
 * image sources and tap actions all come from bindings.
 */
using System;

using Xamarin.Forms;
using FenviVex.Common;
using FFImageLoading.Forms;

namespace FenviVex.Pages.Authentication
{
	/// <summary>
	/// Page built entirely in code on top of BaseContentPage, whose inherited TitleName,
	/// titleThickness, InitTitleLayout and baseLayout are used here. All data and actions come
	/// through binding paths, so the BindingContext assigned to this page must expose the named
	/// properties and commands.
	/// </summary>
	public class AuthenticationPage : BaseContentPage
	{
		/// <summary>
		/// Backing fields for the public properties below. They are null until InitCtrls (controls)
		/// or SetLayouts (containers) assigns them.
		/// </summary>
		private Image cancel;
		private StackLayout cancelLayout;
		private Image cancelTwo;
		private StackLayout cancelTwoLayout;
		private Label failurePrompted;
		private Label identificationCardLabel;
		private StackLayout identificationCardLayout;
		private Label identificationCardPrompt;
		private Image portraitImage;
		private Image cameraImage;
		private Grid imageGrid;
		private StackLayout topLayout;
		private Label promptText;
		private Image checkAskImage;
		private Label checkAskText;
		private StackLayout askPromptLayout;
		private Label submitBtn;
		private Image photoStandard;
		private Image photoBlur;
		private Image photoNotAll;
		private Image photoTooMuch;
		private Label photoStandardText;
		private Label photoBlurText;
		private Label photoNotAllText;
		private Label photoTooMuchText;
		private Image photoStandardYeah;
		private Image photoBlurNo;
		private Image photoNotAllNo;
		private Image photoTooMuchNo;
		private StackLayout photoStandardLayout;
		private StackLayout photoBlurLayout;
		private StackLayout photoNotAllLayout;
		private StackLayout photoTooMuchLayout;
		private Grid fourImageGrid;
		private Label portraitLabel;
		private StackLayout portraitLayout;
		private Label identificationCardPromptTwo;
		private Image portraitImageTwo;
		private Image cameraImageTwo;
		private Grid imageGridTwo;
		private StackLayout contentLayout;
		private ScrollView contentScroll;
		private StackLayout wholeLayout;
		private Grid wholeGrid;

		/// <summary>
		/// Every control property follows the same pattern: return early when the value is
		/// unchanged, otherwise store it and raise a change notification with the property's name.
		/// </summary>
		public Image Cancel
		{
			get { return this.cancel; }
			set
			{
				// object.Equals accepts null on either side, so the first assignment from null
				// goes through and raises a notification, while reassigning the same instance is
				// ignored.
				if (object.Equals(this.cancel, value))
					return;
				
				this.cancel = value;
				// The notified name is a string literal, so renaming the property means updating
				// this text by hand; the compiler does not catch a mismatch.
				OnPropertyChanged ("Cancel");
			}
		}

		/// <summary>
		/// Holds only the first cancel icon; SetLayouts sizes it to sit over the first photo.
		/// </summary>
		public StackLayout CancelLayout
		{
			get { return this.cancelLayout; }
			set
			{
				if (object.Equals(this.cancelLayout, value))
					return;
				
				this.cancelLayout = value;
				OnPropertyChanged ("CancelLayout");
			}
		}

		public Image CancelTwo
		{
			get { return this.cancelTwo; }
			set
			{
				if (object.Equals(this.cancelTwo, value))
					return;
				
				this.cancelTwo = value;
				OnPropertyChanged ("CancelTwo");
			}
		}

		/// <summary>
		/// Holds only the second cancel icon, over the second photo; its size and margin differ by
		/// platform.
		/// </summary>
		public StackLayout CancelTwoLayout
		{
			get { return this.cancelTwoLayout; }
			set
			{
				if (object.Equals(this.cancelTwoLayout, value))
					return;
				
				this.cancelTwoLayout = value;
				OnPropertyChanged ("CancelTwoLayout");
			}
		}
		
		public Label FailurePrompted
		{
			get { return this.failurePrompted; }
			set
			{
				if (object.Equals(this.failurePrompted, value))
					return;
				
				this.failurePrompted = value;
				OnPropertyChanged ("FailurePrompted");
			}
		}

		public Label IdentificationCardLabel
		{
			get { return this.identificationCardLabel; }
			set
			{
				if (object.Equals(this.identificationCardLabel, value))
					return;
				
				this.identificationCardLabel = value;
				OnPropertyChanged ("IdentificationCardLabel");
			}
		}

		public StackLayout IdentificationCardLayout
		{
			get { return this.identificationCardLayout; }
			set
			{
				if (object.Equals(this.identificationCardLayout, value))
					return;
				
				this.identificationCardLayout = value;
				OnPropertyChanged ("IdentificationCardLayout");
			}
		}
		
		public Label IdentificationCardPrompt
		{
			get { return this.identificationCardPrompt; }
			set
			{
				if (object.Equals(this.identificationCardPrompt, value))
					return;
				
				this.identificationCardPrompt = value;
				OnPropertyChanged ("IdentificationCardPrompt");
			}
		}

		public Image PortraitImage
		{
			get { return this.portraitImage; }
			set
			{
				if (object.Equals(this.portraitImage, value))
					return;
				
				this.portraitImage = value;
				OnPropertyChanged ("PortraitImage");
			}
		}

		public Image CameraImage
		{
			get { return this.cameraImage; }
			set
			{
				if (object.Equals(this.cameraImage, value))
					return;
				
				this.cameraImage = value;
				OnPropertyChanged ("CameraImage");
			}
		}

		public Grid ImageGrid
		{
			get { return this.imageGrid; }
			set
			{
				if (object.Equals(this.imageGrid, value))
					return;
				
				this.imageGrid = value;
				OnPropertyChanged ("ImageGrid");
			}
		}
		
		public StackLayout TopLayout
		{
			get { return this.topLayout; }
			set
			{
				if (object.Equals(this.topLayout, value))
					return;
				
				this.topLayout = value;
				OnPropertyChanged ("TopLayout");
			}
		}

		public Label PromptText
		{
			get { return this.promptText; }
			set
			{
				if (object.Equals(this.promptText, value))
					return;
				
				this.promptText = value;
				OnPropertyChanged ("PromptText");
			}
		}

		public Image CheckAskImage
		{
			get { return this.checkAskImage; }
			set
			{
				if (object.Equals(this.checkAskImage, value))
					return;
				
				this.checkAskImage = value;
				OnPropertyChanged ("CheckAskImage");
			}
		}

		public Label CheckAskText
		{
			get { return this.checkAskText; }
			set
			{
				if (object.Equals(this.checkAskText, value))
					return;
				
				this.checkAskText = value;
				OnPropertyChanged ("CheckAskText");
			}
		}

		public StackLayout AskPromptLayout
		{
			get { return this.askPromptLayout; }
			set
			{
				if (object.Equals(this.askPromptLayout, value))
					return;
				
				this.askPromptLayout = value;
				OnPropertyChanged ("AskPromptLayout");
			}
		}

		public Label SubmitBtn
		{
			get { return this.submitBtn; }
			set
			{
				if (object.Equals(this.submitBtn, value))
					return;
				
				this.submitBtn = value;
				OnPropertyChanged ("SubmitBtn");
			}
		}

		public Image PhotoStandard
		{
			get { return this.photoStandard; }
			set
			{
				if (object.Equals(this.photoStandard, value))
					return;
				
				this.photoStandard = value;
				OnPropertyChanged ("PhotoStandard");
			}
		}

		public Image PhotoBlur
		{
			get { return this.photoBlur; }
			set
			{
				if (object.Equals(this.photoBlur, value))
					return;
				
				this.photoBlur = value;
				OnPropertyChanged ("PhotoBlur");
			}
		}

		public Image PhotoNotAll
		{
			get { return this.photoNotAll; }
			set
			{
				if (object.Equals(this.photoNotAll, value))
					return;
				
				this.photoNotAll = value;
				OnPropertyChanged ("PhotoNotAll");
			}
		}

		public Image PhotoTooMuch
		{
			get { return this.photoTooMuch; }
			set
			{
				if (object.Equals(this.photoTooMuch, value))
					return;
				
				this.photoTooMuch = value;
				OnPropertyChanged ("PhotoTooMuch");
			}
		}

		public Label PhotoStandardText
		{
			get { return this.photoStandardText; }
			set
			{
				if (object.Equals(this.photoStandardText, value))
					return;
				
				this.photoStandardText = value;
				OnPropertyChanged ("PhotoStandardText");
			}
		}

		public Label PhotoBlurText
		{
			get { return this.photoBlurText; }
			set
			{
				if (object.Equals(this.photoBlurText, value))
					return;
				
				this.photoBlurText = value;
				OnPropertyChanged ("PhotoBlurText");
			}
		}

		public Label PhotoNotAllText
		{
			get { return this.photoNotAllText; }
			set
			{
				if (object.Equals(this.photoNotAllText, value))
					return;
				
				this.photoNotAllText = value;
				OnPropertyChanged ("PhotoNotAllText");
			}
		}

		public Label PhotoTooMuchText
		{
			get { return this.photoTooMuchText; }
			set
			{
				if (object.Equals(this.photoTooMuchText, value))
					return;
				
				this.photoTooMuchText = value;
				OnPropertyChanged ("PhotoTooMuchText");
			}
		}

		public Image PhotoStandardYeah
		{
			get { return this.photoStandardYeah; }
			set
			{
				if (object.Equals(this.photoStandardYeah, value))
					return;
				
				this.photoStandardYeah = value;
				OnPropertyChanged ("PhotoStandardYeah");
			}
		}

		public Image PhotoBlurNo
		{
			get { return this.photoBlurNo; }
			set
			{
				if (object.Equals(this.photoBlurNo, value))
					return;
				
				this.photoBlurNo = value;
				OnPropertyChanged ("PhotoBlurNo");
			}
		}

		public Image PhotoNotAllNo
		{
			get { return this.photoNotAllNo; }
			set
			{
				if (object.Equals(this.photoNotAllNo, value))
					return;
				
				this.photoNotAllNo = value;
				OnPropertyChanged ("PhotoNotAllNo");
			}
		}

		public Image PhotoTooMuchNo
		{
			get { return this.photoTooMuchNo; }
			set
			{
				if (object.Equals(this.photoTooMuchNo, value))
					return;
				
				this.photoTooMuchNo = value;
				OnPropertyChanged ("PhotoTooMuchNo");
			}
		}

		public StackLayout PhotoStandardLayout
		{
			get { return this.photoStandardLayout; }
			set
			{
				if (object.Equals(this.photoStandardLayout, value))
					return;
				
				this.photoStandardLayout = value;
				OnPropertyChanged ("PhotoStandardLayout");
			}
		}

		public StackLayout PhotoBlurLayout
		{
			get { return this.photoBlurLayout; }
			set
			{
				if (object.Equals(this.photoBlurLayout, value))
					return;
				
				this.photoBlurLayout = value;
				OnPropertyChanged ("PhotoBlurLayout");
			}
		}

		public StackLayout PhotoNotAllLayout
		{
			get { return this.photoNotAllLayout; }
			set
			{
				if (object.Equals(this.photoNotAllLayout, value))
					return;
				
				this.photoNotAllLayout = value;
				OnPropertyChanged ("PhotoNotAllLayout");
			}
		}

		public StackLayout PhotoTooMuchLayout
		{
			get { return this.photoTooMuchLayout; }
			set
			{
				if (object.Equals(this.photoTooMuchLayout, value))
					return;
				
				this.photoTooMuchLayout = value;
				OnPropertyChanged ("PhotoTooMuchLayout");
			}
		}

		public Grid FourImageGrid
		{
			get { return this.fourImageGrid; }
			set
			{
				if (object.Equals(this.fourImageGrid, value))
					return;
				
				this.fourImageGrid = value;
				OnPropertyChanged ("FourImageGrid");
			}
		}
		
		public Label PortraitLabel
		{
			get { return this.portraitLabel; }
			set
			{
				if (object.Equals(this.portraitLabel, value))
					return;
				
				this.portraitLabel = value;
				OnPropertyChanged ("PortraitLabel");
			}
		}

		public StackLayout PortraitLayout
		{
			get { return this.portraitLayout; }
			set
			{
				if (object.Equals(this.portraitLayout, value))
					return;
				
				this.portraitLayout = value;
				OnPropertyChanged ("PortraitLayout");
			}
		}

		public Label IdentificationCardPromptTwo
		{
			get { return this.identificationCardPromptTwo; }
			set
			{
				if (object.Equals(this.identificationCardPromptTwo, value))
					return;
				
				this.identificationCardPromptTwo = value;
				OnPropertyChanged ("IdentificationCardPromptTwo");
			}
		}
		
		public Image PortraitImageTwo
		{
			get { return this.portraitImageTwo; }
			set
			{
				if (object.Equals(this.portraitImageTwo, value))
					return;
				
				this.portraitImageTwo = value;
				OnPropertyChanged ("PortraitImageTwo");
			}
		}

		public Image CameraImageTwo
		{
			get { return this.cameraImageTwo; }
			set
			{
				if (object.Equals(this.cameraImageTwo, value))
					return;
				
				this.cameraImageTwo = value;
				OnPropertyChanged ("CameraImageTwo");
			}
		}

		public Grid ImageGridTwo
		{
			get { return this.imageGridTwo; }
			set
			{
				if (object.Equals(this.imageGridTwo, value))
					return;
				
				this.imageGridTwo = value;
				OnPropertyChanged ("ImageGridTwo");
			}
		}

		public StackLayout ContentLayout
		{
			get { return this.contentLayout; }
			set
			{
				if (object.Equals(this.contentLayout, value))
					return;
				
				this.contentLayout = value;
				OnPropertyChanged ("ContentLayout");
			}
		}

		public ScrollView ContentScroll
		{
			get { return this.contentScroll; }
			set
			{
				if (object.Equals(this.contentScroll, value))
					return;
				
				this.contentScroll = value;
				OnPropertyChanged ("ContentScroll");
			}
		}

		public StackLayout WholeLayout
		{
			get { return this.wholeLayout; }
			set
			{
				if (object.Equals(this.wholeLayout, value))
					return;
				
				this.wholeLayout = value;
				OnPropertyChanged ("WholeLayout");
			}
		}

		public Grid WholeGrid
		{
			get { return this.wholeGrid; }
			set
			{
				if (object.Equals(this.wholeGrid, value))
					return;
				
				this.wholeGrid = value;
				OnPropertyChanged ("WholeGrid");
			}
		}

		/// <summary>
		/// Order matters here: title values and InitTitleLayout come first, then the controls, then
		/// the layouts, and Content is assigned last.
		/// </summary>
		public AuthenticationPage()
			{
				// The title text is the page caption and reads "real-name verification".
				TitleName = "实名认证";
				this.titleThickness = new Thickness(0, 0, 40, 0);
				// This runs before SetLayouts, which later puts the inherited baseLayout at the
				// top of WholeLayout.
				InitTitleLayout();

			// Padding is cleared only on iOS; other platforms keep whatever padding the page
			// already has.
			if (Device.RuntimePlatform == "iOS")
				this.Padding = new Thickness (0, 0, 0, 0);

			BackgroundColor = Color.White;
			InitCtrls ();
			SetLayouts ();

			// WholeGrid is null until SetLayouts has run, so this assignment has to stay after it.
			Content = WholeGrid;
			}

			/// <summary>
			/// Creates each control and attaches its bindings and tap commands. Paths are plain
			/// strings checked only at run time, so a misspelled name does not stop the build; it
			/// just leaves the control unbound.
			/// </summary>
			public void InitCtrls(){
			// Red failure-reason line. The literal text is only a placeholder: the bindings below
			// supply both its text and whether it is shown.
			this.FailurePrompted = new Label{
				HeightRequest = 30,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				FontSize = 11,
				Text = "认证失败原因",
				TextColor = Color.FromHex ("#ff1a09"),
				BackgroundColor = Color.FromHex("#ffffff"),
				Margin = new Thickness(15, 0, 0, 0)
			};

			// The label stays hidden unless the view model sets IsFailurePrompted to true.
			this.FailurePrompted.SetBinding (Label.IsVisibleProperty, "IsFailurePrompted");
			this.FailurePrompted.SetBinding (Label.TextProperty, "FailurePromptedText");

			// Gray header for step one, with a 15-unit left margin so it lines up with the other
			// section headers.
			this.IdentificationCardLabel = new Label {
				HeightRequest = 30,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "①上传手持身份证照片",
				TextColor = Color.FromHex ("#666666"),
				BackgroundColor = Color.FromHex("#f8f8f8"),
				Margin = new Thickness(15, 0, 0, 0)
			};

			// Instruction text for step one, with 13 units of space above and below before the
			// photo area.
			this.IdentificationCardPrompt = new Label {
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 13, 0, 13),
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				FontSize = 12,
				Text = "请上传手持身份证的横向照片，请确保证件信息清晰可见",
			};

            // 200x150 photo box for step one. Portrait.png is shown only until the
            // PortraitImageSource binding supplies a value.
            this.PortraitImage = new Image{
                Source = "Portrait.png",
                WidthRequest = 200,
                HeightRequest = 150,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };

            this.PortraitImage.SetBinding (Image.SourceProperty, "PortraitImageSource");

			// Cancel icon aligned to End/Start, so inside its 200-wide CancelLayout it sits at the
			// top-right corner of the photo box.
			this.Cancel = new Image{
				Source = "cancel.png",
				HeightRequest = 15,
				WidthRequest = 15,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start,
			};

			// The icon appears only while IsCancel is true, which lets the view model hide it when
			// no photo has been chosen.
			this.Cancel.SetBinding (Image.IsVisibleProperty, "IsCancel");

			// Taps are sent to a bound command rather than a handler on the page. The recognizer
			// resolves CancelCommand against the image's binding context once it is added to
			// GestureRecognizers.
			var cancelImage = new TapGestureRecognizer ();

			cancelImage.SetBinding(TapGestureRecognizer.CommandProperty, "CancelCommand");
			this.Cancel.GestureRecognizers.Add (cancelImage);

			// 50x50 camera icon centered over the photo box. It is shown while IsCameraImageSource
			// is true, and a tap runs CameraImageCommand.
			this.CameraImage = new Image{
				Source = "camera.png",
				WidthRequest = 50,
				HeightRequest = 50,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};

			this.CameraImage.SetBinding (Image.IsVisibleProperty, "IsCameraImageSource");

			var cameraImageTap = new TapGestureRecognizer ();

			cameraImageTap.SetBinding(TapGestureRecognizer.CommandProperty, "CameraImageCommand");
			this.CameraImage.GestureRecognizers.Add (cameraImageTap);

			// Left part of the requirements row. FillAndExpand lets it take the spare width, which
			// pushes the icon and link to the right edge.
			this.PromptText = new Label {
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "请上传手持身份证照片",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				Margin = new Thickness(0, 0, 0, 0),
			};

			//ask layout
			this.CheckAskImage = new Image {
				Source = "checkAsk.png",
				WidthRequest = 15,
				HeightRequest = 15,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(0, 0, 6, 0),
			};

			var checkAsk = new TapGestureRecognizer ();

			checkAsk.SetBinding(TapGestureRecognizer.CommandProperty, "AskCommand");
			this.CheckAskImage.GestureRecognizers.Add (checkAsk);

			this.CheckAskText = new Label {
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "查看拍照要求",
				TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
			};

			// This local checkAskText hides the field of the same name for the rest of InitCtrls;
			// the label itself is reached through the CheckAskText property.
			var checkAskText = new TapGestureRecognizer ();

			checkAskText.SetBinding(TapGestureRecognizer.CommandProperty, "AskCommand");
			this.CheckAskText.GestureRecognizers.Add (checkAskText);

			//four demo image

			this.PhotoStandard = new Image {
				Source = "standard.png",
				WidthRequest = 73,
				HeightRequest = 55,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			this.PhotoBlur = new Image {
				Source = "blur.png",
				WidthRequest = 73,
				HeightRequest = 55,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			this.PhotoNotAll = new Image {
				Source = "notAll.png",
				WidthRequest = 73,
				HeightRequest = 55,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			this.PhotoTooMuch = new Image {
				Source = "tooMuch.png",
				WidthRequest = 73,
				HeightRequest = 55,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			// Captions for the sample photos, in the same order as the images: standard, blurred,
			// incomplete information, too much clutter.
			this.PhotoStandardText = new Label {
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "标准",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
			};

			this.PhotoBlurText = new Label {
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "照片模糊",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
			};

			this.PhotoNotAllText = new Label {
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "信息不全",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
			};

			this.PhotoTooMuchText = new Label {
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "杂物太多",
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
			};

			// Only the standard sample gets yeah.png. The other three reuse no.png, and SetLayouts
			// pairs each marker with its caption.
			this.PhotoStandardYeah = new Image {
				Source = "yeah.png",
				WidthRequest = 15,
				HeightRequest = 15,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			this.PhotoBlurNo = new Image {
				Source = "no.png",
				WidthRequest = 15,
				HeightRequest = 15,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			this.PhotoNotAllNo = new Image {
				Source = "no.png",
				WidthRequest = 15,
				HeightRequest = 15,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			this.PhotoTooMuchNo = new Image {
				Source = "no.png",
				WidthRequest = 15,
				HeightRequest = 15,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
			};

			// Gray header for step two, styled the same as the step-one header.
			this.PortraitLabel = new Label {
				HeightRequest = 30,
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = 12,
				Text = "②上传身份证人像面照片",
				TextColor = Color.FromHex ("#666666"),
				BackgroundColor = Color.FromHex("#f8f8f8"),
				Margin = new Thickness(15, 0, 0, 0)
			};

			// Step-two instruction. Unlike the step-one prompt it has a top margin only, because
			// the photo below brings its own 13-unit top margin.
			this.IdentificationCardPromptTwo = new Label {
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(0, 13, 0, 0),
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
				FontSize = 12,
				Text = "建议上传横向照片，确保证件号及文字清晰",
			};

			// Second cancel icon, set up like the first but bound to IsCancelTwo and
			// CancelTwoCommand.
			this.CancelTwo = new Image{
				Source = "cancel.png",
				HeightRequest = 15,
				WidthRequest = 15,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start,
			};

			this.CancelTwo.SetBinding (Image.IsVisibleProperty, "IsCancelTwo");

			var cancelTwoImage = new TapGestureRecognizer ();

			cancelTwoImage.SetBinding(TapGestureRecognizer.CommandProperty, "CancelTwoCommand");
			this.CancelTwo.GestureRecognizers.Add (cancelTwoImage);

			// Step-two photo box. Identification.png shows until PortraitImageTwoSource is bound;
			// the 13-unit top margin is matched by CameraImageTwo and by the Android
			// CancelTwoLayout.
			this.PortraitImageTwo = new Image{
				Source = "Identification.png",
				WidthRequest = 200,
				HeightRequest = 150,
				Margin = new Thickness(0, 13, 0, 0),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};



            this.PortraitImageTwo.SetBinding (Image.SourceProperty, "PortraitImageTwoSource");

			// The path names put "Two" in different places (IsCameraImageSourceTwo here,
			// PortraitImageTwoSource above), so they must match the view model spelling exactly.
			this.CameraImageTwo = new Image{
				Source = "camera.png",
				WidthRequest = 50,
				HeightRequest = 50,
				Margin = new Thickness(0, 13, 0, 0),
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};

			this.CameraImageTwo.SetBinding (Image.IsVisibleProperty, "IsCameraImageSourceTwo");

			var cameraImageTwoTap = new TapGestureRecognizer ();

			cameraImageTwoTap.SetBinding(TapGestureRecognizer.CommandProperty, "CameraImageTwoCommand");
			this.CameraImageTwo.GestureRecognizers.Add (cameraImageTwoTap);

			//submit
			this.SubmitBtn = new Label {
				HeightRequest = 49,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.EndAndExpand,
				FontSize = 18,
				Text = "提交认证申请",
				TextColor = Color.FromHex ("#ffffff"),
				BackgroundColor = Color.FromHex("#ffa509")
			};

			// This local submitBtn hides the field of the same name; the label is reached through
			// the SubmitBtn property.
			var submitBtn = new TapGestureRecognizer ();

			submitBtn.SetBinding(TapGestureRecognizer.CommandProperty, "SubmitBtnCommand");
			this.SubmitBtn.GestureRecognizers.Add (submitBtn);
		}

		/// <summary>
		/// Builds the page tree from the controls. It has to run after InitCtrls, because every
		/// control it places is read from the properties InitCtrls filled. Structure: WholeGrid →
		/// WholeLayout → (baseLayout, ContentScroll → ContentLayout, SubmitBtn).
		/// </summary>
		public void SetLayouts(){
			this.WholeGrid = new Grid{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Padding = new Thickness(0,0,0,0)
			};

			this.WholeLayout = new StackLayout{
				Spacing = 0,
				Padding = new Thickness(0,0,0,0)
			};

			this.ContentLayout = new StackLayout{
				Spacing = 0,
				Padding = new Thickness(0,0,0,0)
			};

			// The layout is 200 wide, the same as the photo box, so its top-right corner matches
			// the photo's. Its height is 150 on iOS (the photo's height) and 113 on other
			// platforms.
			if (Device.RuntimePlatform == "iOS") {
				this.CancelLayout = new StackLayout {
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 150,
					WidthRequest = 200,
					Spacing = 0, 
					Children = {
						this.Cancel
					}
				};
			} else {
				this.CancelLayout = new StackLayout {
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 113,
					WidthRequest = 200,
					Spacing = 0, 
					Children = {
						this.Cancel
					}
				};
			}
				
			// Same overlay for the second photo. It is 136 high on iOS; elsewhere it is 114 high
			// plus a 13-unit top margin, which matches the photo's own 13-unit top margin.
			if (Device.RuntimePlatform == "iOS") {
				this.CancelTwoLayout = new StackLayout {
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 136,
					WidthRequest = 200,
					Spacing = 0, 
					Children = {
						this.CancelTwo
					}
				};
			} else {
				this.CancelTwoLayout = new StackLayout {
					Margin = new Thickness(0, 13, 0, 0),
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Center,
					HeightRequest = 114,
					WidthRequest = 200,
					Spacing = 0, 
					Children = {
						this.CancelTwo
					}
				};
			}

			// Gray band that holds the step-one header, so the band color reaches beyond the
			// label's left margin.
			this.IdentificationCardLayout = new StackLayout {
				BackgroundColor = Color.FromHex ("#f8f8f8"),
				Spacing = 0,

				Children = {
					this.IdentificationCardLabel,
				}
			};

			this.TopLayout = new StackLayout{
				Spacing = 0,
				Padding = new Thickness(0,0,0,0)
			};

			// Single-cell grid: one star column and one auto-sized row. It is used to layer
			// several views in the same cell.
			this.ImageGrid = new Grid{
				RowSpacing = 0,
				ColumnSpacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0,0,0,0)
			};

			this.ImageGrid.ColumnDefinitions.Add(new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)});
			this.ImageGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// All three views go into cell (0,0), and later children are drawn on top. The order
			// is photo, then cancel overlay, then camera icon, so the camera icon draws over both.
			this.ImageGrid.Children.Add (this.PortraitImage, 0, 0);
			this.ImageGrid.Children.Add (this.CancelLayout, 0, 0);
			this.ImageGrid.Children.Add (this.CameraImage, 0, 0);

			// Step-one block from top to bottom: failure reason, header band, divider line,
			// instruction, photo area.
			this.TopLayout.Children.Add (this.FailurePrompted);
			this.TopLayout.Children.Add (this.IdentificationCardLayout);
			this.TopLayout.Children.Add (UIFactory.CreateLine());
			this.TopLayout.Children.Add (this.IdentificationCardPrompt);
			this.TopLayout.Children.Add (this.ImageGrid);

			// Horizontal row: the prompt text expands to fill the space, and the question icon and
			// the link keep their natural width on the right. The padding is 15 on the sides, 15
			// on top and 12 on the bottom.
			this.AskPromptLayout = new StackLayout {
				Padding = new Thickness(15, 15, 15, 12),
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				Children = {
					this.PromptText,
					this.CheckAskImage,
					this.CheckAskText,
				}
			};
				
			// The middle content is added in display order: step-one block, requirements row,
			// divider, sample grid, step-two header, step-two prompt, step-two photo area.
			this.ContentLayout.Children.Add (this.TopLayout);
			this.ContentLayout.Children.Add (this.AskPromptLayout);
			//line
			this.ContentLayout.Children.Add(UIFactory.MarginCreateLine());

			// Each sample's marker icon and caption sit side by side. CenterAndExpand keeps the
			// pair centered under its sample image.
			this.PhotoStandardLayout = new StackLayout{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					this.PhotoStandardYeah,
					this.PhotoStandardText
				}
			};

			this.PhotoBlurLayout = new StackLayout{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					this.PhotoBlurNo,
					this.PhotoBlurText
				}
			};

			this.PhotoNotAllLayout = new StackLayout{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					this.PhotoNotAllNo,
					this.PhotoNotAllText
				}
			};

			this.PhotoTooMuchLayout = new StackLayout{
				Spacing = 0,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = {
					this.PhotoTooMuchNo,
					this.PhotoTooMuchText
				}
			};

			// Sample grid with 12 units of padding above and below. The loop below creates four
			// equal star columns; on a 360-wide screen each column is 90 wide, enough for a
			// 73-wide image.
			this.FourImageGrid = new Grid{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Padding = new Thickness(0,12,0,12),
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			for (var i = 0; i < 4; i++) {
				this.FourImageGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
			}

			this.FourImageGrid.RowDefinitions.Add (new RowDefinition{ Height = GridLength.Auto });

			// Column i holds sample image i in row 0 and its marker-and-caption pair in row 1, so
			// the images and captions stay aligned by index.
			this.FourImageGrid.Children.Add (this.PhotoStandard, 0, 0);
			this.FourImageGrid.Children.Add (this.PhotoBlur, 1, 0);
			this.FourImageGrid.Children.Add (this.PhotoNotAll, 2, 0);
			this.FourImageGrid.Children.Add (this.PhotoTooMuch, 3, 0);
			this.FourImageGrid.Children.Add (this.PhotoStandardLayout, 0, 1);
			this.FourImageGrid.Children.Add (this.PhotoBlurLayout, 1, 1);
			this.FourImageGrid.Children.Add (this.PhotoNotAllLayout, 2, 1);
			this.FourImageGrid.Children.Add (this.PhotoTooMuchLayout, 3, 1);

			this.ContentLayout.Children.Add (this.FourImageGrid);

			// Gray band for the step-two header, matching IdentificationCardLayout.
			this.PortraitLayout = new StackLayout{
				Spacing = 0,
				BackgroundColor = Color.FromHex ("#f8f8f8"),
				Children = {
					this.PortraitLabel
				}
			};

			this.ContentLayout.Children.Add (this.PortraitLayout);

			// Same layering grid as ImageGrid, but without a vertical FillAndExpand.
			this.ImageGridTwo = new Grid{
				RowSpacing = 0,
				ColumnSpacing = 0,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(0,0,0,0)
			};

			this.ImageGridTwo.ColumnDefinitions.Add(new ColumnDefinition{Width = new GridLength(1, GridUnitType.Star)});
			this.ImageGridTwo.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

			// Same order as the first grid: photo first, then cancel overlay, then camera icon on
			// top.
			this.ImageGridTwo.Children.Add (this.PortraitImageTwo, 0, 0);
			this.ImageGridTwo.Children.Add (this.CancelTwoLayout, 0, 0);
			this.ImageGridTwo.Children.Add (this.CameraImageTwo, 0, 0);

			this.ContentLayout.Children.Add (this.IdentificationCardPromptTwo);
			this.ContentLayout.Children.Add (this.ImageGridTwo);

			// Only ContentLayout scrolls, with 13 units of bottom padding.
			this.ContentScroll = new ScrollView {
				Padding = new Thickness(0, 0, 0, 13), 
				Content = this.ContentLayout
			};

			// The inherited baseLayout comes first and the submit label last, both outside the
			// scroll view, so they stay on screen while the middle content scrolls.
			this.WholeLayout.Children.Add (this.baseLayout);
			this.WholeLayout.Children.Add (this.ContentScroll);
			this.WholeLayout.Children.Add (this.SubmitBtn);

			// WholeLayout is the grid's only child, at cell (0,0). The constructor then assigns
			// WholeGrid as the page Content.
			this.WholeGrid.Children.Add (this.WholeLayout, 0, 0);

			}
    }
}
