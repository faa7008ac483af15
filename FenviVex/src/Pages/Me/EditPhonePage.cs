/*
 * Builds in code a three-step form for changing the phone number. The form has a progress row of
 * circles, lines and captions, a phone field, two overlapping rows for an SMS code or the login
 * password, a next button, and a success image, text and return button. The constructor creates
 * the controls in InitCtrls and then arranges them in SetLayouts, which adds those controls as
 * children, so the calls must run in that order. Most changing state comes from the binding
 * context: image sources, caption and line colours, each section's visibility and the three tap
 * commands are all bound by name. Which step shows is therefore decided by those bound values, not
 * by code here. Two TextChanged handlers limit the phone entry to 11 characters and the code entry
 * to 6.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Common;

namespace FenviVex.Pages.Me
{
	/// <summary>
	/// Every control and layout it builds is exposed as a public property. All of them are assigned
	/// during construction, so code holding the page can reach them afterwards.
	/// </summary>
	public class EditPhonePage : BaseContentPage
	{

		Image circleOne;
		/// <summary>
		/// Every property in this class follows the same pattern. The setter returns early, without
		/// raising PropertyChanged, when object.Equals says the new value matches the stored one.
		/// For these control types that means the same instance, unless the type overrides Equals.
		/// </summary>
		public Image CircleOne
		{
			set
			{
				if (object.Equals(circleOne, value))
				{
					return;
				}
				circleOne = value;
				OnPropertyChanged("CircleOne");
			}

			get
			{
				return circleOne;
			}
		}

		Image circleTwo;

		public Image CircleTwo
		{
			set
			{
				if (object.Equals(circleTwo, value))
				{
					return;
				}
				circleTwo = value;
				OnPropertyChanged("CircleTwo");
			}

			get
			{
				return circleTwo;
			}
		}

		Image circleThree;

		public Image CircleThree
		{
			set
			{
				if (object.Equals(circleThree, value))
				{
					return;
				}
				circleThree = value;
				OnPropertyChanged("CircleThree");
			}

			get
			{
				return circleThree;
			}
		}

		BoxView line;

		public BoxView Line
		{
			set
			{
				if (object.Equals(line, value))
				{
					return;
				}
				line = value;
				OnPropertyChanged("Line");
			}

			get
			{
				return line;
			}
		}

		BoxView lineTwo;

		public BoxView LineTwo
		{
			set
			{
				if (object.Equals(lineTwo, value))
				{
					return;
				}
				lineTwo = value;
				OnPropertyChanged("LineTwo");
			}

			get
			{
				return lineTwo;
			}
		}

		Label progressIndicatorOne;

		public Label ProgressIndicatorOne
		{
			set
			{
				if (object.Equals(progressIndicatorOne, value))
				{
					return;
				}
				progressIndicatorOne = value;
				OnPropertyChanged("ProgressIndicatorOne");
			}

			get
			{
				return progressIndicatorOne;
			}
		}

		Label progressIndicatorTwo;

		public Label ProgressIndicatorTwo
		{
			set
			{
				if (object.Equals(progressIndicatorTwo, value))
				{
					return;
				}
				progressIndicatorTwo = value;
				OnPropertyChanged("ProgressIndicatorTwo");
			}

			get
			{
				return progressIndicatorTwo;
			}
		}

		Label progressIndicatorThree;

		public Label ProgressIndicatorThree
		{
			set
			{
				if (object.Equals(progressIndicatorThree, value))
				{
					return;
				}
				progressIndicatorThree = value;
				OnPropertyChanged("ProgressIndicatorThree");
			}

			get
			{
				return progressIndicatorThree;
			}
		}

		Label doNextBtn;

		public Label DoNextBtn
		{
			set
			{
				if (object.Equals(doNextBtn, value))
				{
					return;
				}
				doNextBtn = value;
				OnPropertyChanged("DoNextBtn");
			}

			get
			{
				return doNextBtn;
			}
		}

		Label verificationBtn;

		public Label VerificationBtn
		{
			set
			{
				if (object.Equals(verificationBtn, value))
				{
					return;
				}
				verificationBtn = value;
				OnPropertyChanged("VerificationBtn");
			}

			get
			{
				return verificationBtn;
			}
		}

		Label completeText;

		public Label CompleteText
		{
			set
			{
				if (object.Equals(completeText, value))
				{
					return;
				}
				completeText = value;
				OnPropertyChanged("CompleteText");
			}

			get
			{
				return completeText;
			}
		}

		Label returnBtn;

		public Label ReturnBtn
		{
			set
			{
				if (object.Equals(returnBtn, value))
				{
					return;
				}
				returnBtn = value;
				OnPropertyChanged("ReturnBtn");
			}

			get
			{
				return returnBtn;
			}
		}

		Image phoneUser;

		public Image PhoneUser
		{
			set
			{
				if (object.Equals(phoneUser, value))
				{
					return;
				}
				phoneUser = value;
				OnPropertyChanged("PhoneUser");
			}

			get
			{
				return phoneUser;
			}
		}

		Image complete;

		public Image Complete
		{
			set
			{
				if (object.Equals(complete, value))
				{
					return;
				}
				complete = value;
				OnPropertyChanged("Complete");
			}

			get
			{
				return complete;
			}
		}

		AsNum.XFControls.Border verificationBtnBorder;

		public AsNum.XFControls.Border VerificationBtnBorder
		{
			set
			{
				if (object.Equals(verificationBtnBorder, value))
				{
					return;
				}
				verificationBtnBorder = value;
				OnPropertyChanged("VerificationBtnBorder");
			}

			get
			{
				return verificationBtnBorder;
			}
		}

		AsNum.XFControls.Border doNextBtnBorder;

		public AsNum.XFControls.Border DoNextBtnBorder
		{
			set
			{
				if (object.Equals(doNextBtnBorder, value))
				{
					return;
				}
				doNextBtnBorder = value;
				OnPropertyChanged("DoNextBtnBorder");
			}

			get
			{
				return doNextBtnBorder;
			}
		}

		Control.NoBottomLineEntry verificationEntry;

		public Control.NoBottomLineEntry VerificationEntry
		{
			set
			{
				if (object.Equals(verificationEntry, value))
				{
					return;
				}
				verificationEntry = value;
				OnPropertyChanged("VerificationEntry");
			}

			get
			{
				return verificationEntry;
			}
		}
		/// <summary>
		/// Numeric entry for the new phone number. Its Text is bound to PhoneText and also watched
		/// by PhoneEntry_TextChanged, which enforces the 11-character limit.
		/// </summary>
		Control.NoBottomLineEntry phoneEntry;

		public Control.NoBottomLineEntry PhoneEntry
		{
			set
			{
				if (object.Equals(phoneEntry, value))
				{
					return;
				}
				phoneEntry = value;
				OnPropertyChanged("PhoneEntry");
			}

			get
			{
				return phoneEntry;
			}
		}

		/// <summary>
		/// Holds the last phone text that was exactly 11 characters long, which
		/// PhoneEntry_TextChanged restores when input grows past 11. It starts empty, so overlong
		/// text that arrives before any 11-character value clears the field.
		/// </summary>
		string textPhone;

		Grid wholeGrid;

		public Grid WholeGrid
		{
			set
			{
				if (object.Equals(wholeGrid, value))
				{
					return;
				}
				wholeGrid = value;
				OnPropertyChanged("WholeGrid");
			}

			get
			{
				return wholeGrid;
			}
		}

		/// <summary>
		/// A transparent box half the main page's size. It is placed in the same grid cell as the
		/// content and added after it, so it lies over the top-right area whenever
		/// MongoliaIsVisible is true.
		/// </summary>
		BoxView mongolia;

		public BoxView Mongolia
		{
			set
			{
				if (object.Equals(mongolia, value))
				{
					return;
				}
				mongolia = value;
				OnPropertyChanged("Mongolia");
			}

			get
			{
				return mongolia;
			}
		}

		AbsoluteLayout mainBgAbsoluteLayout;

		public AbsoluteLayout MainBgAbsoluteLayout
		{
			set
			{
				if (object.Equals(mainBgAbsoluteLayout, value))
				{
					return;
				}
				mainBgAbsoluteLayout = value;
				OnPropertyChanged("MainBgAbsoluteLayout");
			}

			get
			{
				return mainBgAbsoluteLayout;
			}
		}

		StackLayout textProgressLayout;

		public StackLayout TextProgressLayout
		{
			set
			{
				if (object.Equals(textProgressLayout, value))
				{
					return;
				}
				textProgressLayout = value;
				OnPropertyChanged("TextProgressLayout");
			}

			get
			{
				return textProgressLayout;
			}
		}

		StackLayout circleProgressLayout;

		public StackLayout CircleProgressLayout
		{
			set
			{
				if (object.Equals(circleProgressLayout, value))
				{
					return;
				}
				circleProgressLayout = value;
				OnPropertyChanged("CircleProgressLayout");
			}

			get
			{
				return circleProgressLayout;
			}
		}

		StackLayout textProgressIndicatorLayout;

		public StackLayout TextProgressIndicatorLayout
		{
			set
			{
				if (object.Equals(textProgressIndicatorLayout, value))
				{
					return;
				}
				textProgressIndicatorLayout = value;
				OnPropertyChanged("TextProgressIndicatorLayout");
			}

			get
			{
				return textProgressIndicatorLayout;
			}
		}

		StackLayout phoneDisplayLayout;

		public StackLayout PhoneDisplayLayout
		{
			set
			{
				if (object.Equals(phoneDisplayLayout, value))
				{
					return;
				}
				phoneDisplayLayout = value;
				OnPropertyChanged("PhoneDisplayLayout");
			}

			get
			{
				return phoneDisplayLayout;
			}
		}

		StackLayout verificationTextAndBtnLayout;

		public StackLayout VerificationTextAndBtnLayout
		{
			set
			{
				if (object.Equals(verificationTextAndBtnLayout, value))
				{
					return;
				}
				verificationTextAndBtnLayout = value;
				OnPropertyChanged("VerificationTextAndBtnLayout");
			}

			get
			{
				return verificationTextAndBtnLayout;
			}
		}

		StackLayout phoneNumberLayout;

		public StackLayout PhoneNumberLayout
		{
			set
			{
				if (object.Equals(phoneNumberLayout, value))
				{
					return;
				}
				phoneNumberLayout = value;
				OnPropertyChanged("PhoneNumberLayout");
			}

			get
			{
				return phoneNumberLayout;
			}
		}

		StackLayout completeLayout;

		public StackLayout CompleteLayout
		{
			set
			{
				if (object.Equals(completeLayout, value))
				{
					return;
				}
				completeLayout = value;
				OnPropertyChanged("CompleteLayout");
			}

			get
			{
				return completeLayout;
			}
		}

		StackLayout completeTextLayout;

		public StackLayout CompleteTextLayout
		{
			set
			{
				if (object.Equals(completeTextLayout, value))
				{
					return;
				}
				completeTextLayout = value;
				OnPropertyChanged("CompleteTextLayout");
			}

			get
			{
				return completeTextLayout;
			}
		}

		StackLayout returnBtnLayout;

		public StackLayout ReturnBtnLayout
		{
			set
			{
				if (object.Equals(returnBtnLayout, value))
				{
					return;
				}
				returnBtnLayout = value;
				OnPropertyChanged("ReturnBtnLayout");
			}

			get
			{
				return returnBtnLayout;
			}
		}

		/// <summary>
		/// InitCtrls must run before SetLayouts, because SetLayouts puts the control properties
		/// straight into layout children; in the other order they would still be null.
		/// </summary>
		public EditPhonePage()
		{
			textPhone = "";
			TitleName = "修改手机号";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();

			// Only iOS gets its padding reset to zero here; other platforms keep whatever padding
			// the base page set.
			if (Device.RuntimePlatform == Device.iOS)
			{
				Padding = new Thickness(0, 0, 0, 0);
			}
			BackgroundColor = Color.White;
			InitCtrls();


			SetLayouts();

			// Stacks the inherited baseLayout above WholeGrid with no gap. This baseLayout is the
			// inherited member, not the local of the same name inside SetLayouts.
			var rootLayout = new StackLayout { Spacing = 0 };
			rootLayout.Children.Add(baseLayout);
			rootLayout.Children.Add(WholeGrid);
			this.Content = rootLayout;
		}


		/// <summary>
		/// Creates the individual controls and wires their bindings and handlers, but does not
		/// place them. The binding paths are resolved against whatever BindingContext the page
		/// later receives.
		/// </summary>
		public void InitCtrls()
		{
			CircleOne = new Image()
			{
				HeightRequest = 15,
				WidthRequest = 15,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
			};
			// The three circle images get their pictures only through the CircleOneSoure,
			// CircleTwoSoure and CircleThreeSoure bindings, so they stay blank until a context
			// supplies them.
			CircleOne.SetBinding(Image.SourceProperty, "CircleOneSoure");

			CircleTwo = new Image()
			{
				HeightRequest = 15,
				WidthRequest = 15,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
			};
			CircleTwo.SetBinding(Image.SourceProperty, "CircleTwoSoure");

			CircleThree = new Image()
			{
				HeightRequest = 15,
				WidthRequest = 15,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
			};
			CircleThree.SetBinding(Image.SourceProperty, "CircleThreeSoure");

			// The first connector is fixed orange, while LineTwo takes its colour from LineColor.
			// Likewise the first caption has a fixed colour while the second and third are bound,
			// so only steps two and three can change appearance.
			Line = new BoxView()
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 1,
				BackgroundColor = Color.FromHex("#ffa509"),
			};

			LineTwo = new BoxView()
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 1,
			};
			LineTwo.SetBinding(BoxView.BackgroundColorProperty, "LineColor");

			ProgressIndicatorOne = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = Color.FromHex("#333333"),
				Text = "验证密码",
				FontSize = 13,
				BackgroundColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Start,
			};

			ProgressIndicatorTwo = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Text = "验证新手机号",
				FontSize = 13,
				BackgroundColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
			};
			ProgressIndicatorTwo.SetBinding(Label.TextColorProperty, "TwoTextColor");

			ProgressIndicatorThree = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Text = "修改成功",
				FontSize = 13,
				BackgroundColor = Color.White,
				HorizontalTextAlignment = TextAlignment.End,
			};
			ProgressIndicatorThree.SetBinding(Label.TextColorProperty, "ThreeTextColor");


			PhoneEntry = new Control.NoBottomLineEntry()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Placeholder = "请输入手机号",
				PlaceholderColor = Color.FromHex("#afafaf"),
				Keyboard = Keyboard.Numeric,
				TextColor = Color.Black,
				FontSize = 12,
			};
			// The handler is attached before the PhoneText binding. Either way it also sees text
			// pushed in from the binding context, since that raises TextChanged too.
			PhoneEntry.TextChanged += this.PhoneEntry_TextChanged;
			PhoneEntry.SetBinding(Control.NoBottomLineEntry.TextProperty, "PhoneText");

			PhoneUser = new Image()
			{
				HeightRequest = 20,
				WidthRequest = 20,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
			};
			// Icon shown to the left of the phone entry inside PhoneNumberLayout.
			PhoneUser.Source = "phoneNumber.png";

			Complete = new Image()
			{
				HeightRequest = 50,
				WidthRequest = 50,
				Aspect = Aspect.AspectFit,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
			};
			Complete.Source = "complete.png";

			CompleteText = new Label()
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.FillAndExpand,
				TextColor = Color.FromHex("#ffa509"),
				Text = "修改成功",
				FontSize = 18,
				BackgroundColor = Color.FromRgba(0, 0, 0, 0),
			};

			ReturnBtn = new Label()
			{
				HeightRequest = 45,
				BackgroundColor = Color.FromHex("#ffa509"),
				TextColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Text = "返回个人资料",
				FontSize = 18,
			};
			// The label itself takes the tap. Touching it runs the bound ReturnCommand; nothing
			// happens if the context provides none.
			var returnTap = new TapGestureRecognizer();
			returnTap.SetBinding(TapGestureRecognizer.CommandProperty, "ReturnCommand");
			ReturnBtn.GestureRecognizers.Add(returnTap);


			VerificationEntry = new Control.NoBottomLineEntry()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Placeholder = "请输入短信验证码",
				PlaceholderColor = Color.FromHex("#afafaf"),
				TextColor = Color.Black,
				FontSize = 12,
				IsEnabled = true,
			};
			// The 6-character cap in VerificationEntry_TextChanged works on top of this binding,
			// so a truncated value is written back through VerificationText as well.
			VerificationEntry.SetBinding(Control.NoBottomLineEntry.TextProperty, "VerificationText");
			VerificationEntry.TextChanged += this.VerificationEntry_TextChanged;

			VerificationBtn = new Label()
			{
				HeightRequest = 40,
				WidthRequest = 120,
				BackgroundColor = Color.FromHex("#ffa509"),
				TextColor = Color.White,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Text = "获取验证码",
				FontSize = 13,
			};
			// The literal Text set above is replaced by VerificationBtnText once the binding
			// resolves. Its tap runs VerifivationBtnCommand, spelled as the context must name it.
			VerificationBtn.SetBinding(Label.TextProperty,"VerificationBtnText");
			var verificationTap = new TapGestureRecognizer();
			verificationTap.SetBinding(TapGestureRecognizer.CommandProperty,"VerifivationBtnCommand");
			VerificationBtn.GestureRecognizers.Add(verificationTap);

			// This reads the size of Application.Current.MainPage at construction time, so a main
			// page must already exist. For an 800 by 400 page the overlay becomes 400 high and 200
			// wide.
			var mainHeight = Application.Current.MainPage.Height;
			var mainWidth = Application.Current.MainPage.Width;
			Mongolia = new BoxView()
			{
				HeightRequest = mainHeight / 2,
				WidthRequest = mainWidth / 2,
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.End,
				VerticalOptions = LayoutOptions.Start,
			};
			Mongolia.SetBinding(BoxView.IsVisibleProperty, "MongoliaIsVisible");

			// This label has no tap recognizer of its own. SetLayouts attaches the NextCommand
			// recognizer to the Border that wraps it.
			DoNextBtn = new Label()
			{
				HeightRequest = 40,
				BackgroundColor = Color.FromHex("#ffa509"),
				TextColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				Text = "下一步",
				FontSize = 13,
			};
		}

		/// <summary>
		/// Keeps only the first six characters; null or empty text is left alone. For example,
		/// "1234567" becomes "123456". Assigning Text raises this handler again with six
		/// characters, which passes through unchanged, so there is no loop.
		/// </summary>
		void VerificationEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (e.NewTextValue != "" && e.NewTextValue != null)
			{
				if (e.NewTextValue.Length > 6)
				{
					var text = e.NewTextValue;
					text = text.Substring(0, 6);
					this.VerificationEntry.Text = text;
				}
			}
		}

		/// <summary>
		/// Remembers every 11-character value and rolls back to it when the text grows longer. For
		/// example, after "13800138000" a twelfth digit restores those 11. Text shorter than 11 is
		/// allowed but not saved. The reassignment re-enters with exactly 11 characters and simply
		/// saves the same value again.
		/// </summary>
		void PhoneEntry_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (e.NewTextValue != null)
			{
				var str = e.NewTextValue;
				if (str.Length == 11)
				{
					textPhone = str;
				}
				else if (str.Length > 11)
				{
					this.PhoneEntry.Text = textPhone;
				}
			}
		}

		/// <summary>
		/// Nests the controls from InitCtrls into sections whose visibility is bound, then places
		/// everything in WholeGrid. It reads the control properties, so it depends on InitCtrls
		/// having run.
		/// </summary>
		public void SetLayouts()
		{
			//根布局
			var bg = new Grid
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Padding = new Thickness(0, 0, 0, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};
			WholeGrid = bg;
			WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			// The single star column spans the width. This row and the one added later are both
			// auto-sized; content goes into row 1 only.
			WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			var mainBgAbsoluteLayout = new AbsoluteLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
			};
			MainBgAbsoluteLayout = mainBgAbsoluteLayout;
			//进度条布局
			var circleProgressLayout = new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(40, 45, 40, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children = {
					CircleOne,
					Line,
					CircleTwo,
					LineTwo,
					CircleThree
				},
				Spacing = 0,
			};
			// Circle, line, circle, line, circle with zero spacing, so the lines run edge to edge
			// between the circles.
			CircleProgressLayout = circleProgressLayout;

			var textProgressLayout = new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(19, 15, 19, 0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children = {
					ProgressIndicatorOne,
					ProgressIndicatorTwo,
					ProgressIndicatorThree,
				}
			};
			// The three captions each fill and expand, so they share the row, with text aligned
			// start, center and end under the circles.
			TextProgressLayout = textProgressLayout;

			//手机号布局
			var PhoneUserLayout = new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 40,
				Padding = new Thickness(5, 0, 5, 0),
				Children =
				{
					PhoneUser,
					PhoneEntry,
				},
			};
			PhoneNumberLayout = PhoneUserLayout;


			// A 1-unit padding on an orange stack around the white phone row draws a thin orange
			// frame. getVerStore and VerificationStorkStack repeat this pattern.
			var getSotre = new StackLayout
			{
				Padding = new Thickness(1, 1, 1, 1),
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					this.PhoneNumberLayout,
				}
			};

			var getStore = getSotre;
			// getStore and getSotre are the same instance, so this binding hides or shows the
			// framed phone row through IsVisiblePhone.
			getStore.SetBinding(StackLayout.IsVisibleProperty, "IsVisiblePhone");
			//图片布局
			var completeLayout = new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0, 5, 0, 0),
				HorizontalOptions = LayoutOptions.Center,
				Children =
				{
					Complete,
				},
			};
			CompleteLayout = completeLayout;
			// The success image, success text and return button are each shown by a separate flag:
			// IsVisibleFigure, IsVisibleSuccessfulText and IsVisibleBtn.
			CompleteLayout.SetBinding(StackLayout.IsVisibleProperty, "IsVisibleFigure");

			//文字提示
			var completeText = new StackLayout
			{
				BackgroundColor = Color.White,
				Orientation = StackOrientation.Horizontal,
				Padding = new Thickness(0, 10, 0, 0),
				HorizontalOptions = LayoutOptions.Center,
				Children =
				{
					CompleteText,
				},
			};
			CompleteTextLayout = completeText;
			CompleteTextLayout.SetBinding(StackLayout.IsVisibleProperty, "IsVisibleSuccessfulText");

			//返回布局
			var returnBtn = new AsNum.XFControls.Border
			{
				CornerRadius = 10,
				IsClippedToBorder = true,
				IsClippedToBounds = true,
				Padding = new Thickness(1, 1, 1, 1),
				BackgroundColor = Color.FromHex("#ffa509"),
				Content = this.ReturnBtn,
			};


			var returnBtnStackLayout = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(45, 35, 45, 0),
				Children =
				{
					returnBtn,
				},
			};

			ReturnBtnLayout = returnBtnStackLayout;
			ReturnBtnLayout.SetBinding(StackLayout.IsVisibleProperty, "IsVisibleBtn");

			//更换手机号布局
			var phone = new StackLayout
			{
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(45, 45, 45, 0),
				Children =
				{
					getStore,
				},
			};
			PhoneDisplayLayout = phone;

			var verificationBtn = new AsNum.XFControls.Border
			{
				HorizontalOptions = LayoutOptions.End,
				CornerRadius = 10,
				IsClippedToBorder = true,
				IsClippedToBounds = true,
				BackgroundColor = Color.FromHex("#ffa509"),
				Content = this.VerificationBtn,
			};
			// The rounded, clipped Border gives the code button its corner radius of 10. The
			// framed code entry sits beside it, 20 units apart.
			VerificationBtnBorder = verificationBtn;

			var getVerificationStack = new StackLayout
			{
				BackgroundColor = Color.White,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 40,
				Padding = new Thickness(5, 0, 5, 0),
				Children =
				{
					this.VerificationEntry,
				},

			};

			var getVerStore = new StackLayout
			{
				Padding = new Thickness(1, 1, 1, 1),
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					getVerificationStack,
				}
			};

			var getVer = getVerStore;

			//验证文字布局
			StackLayout verificationTextAndBtnLayout = new StackLayout()
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(45, 15, 45, 0),
				Spacing = 20,
				Children =
				{
					getVer,
					this.VerificationBtnBorder,
				}
			};

			VerificationTextAndBtnLayout = verificationTextAndBtnLayout;
			// This code-entry row and the password row below share one grid cell.
			// IsVisibleTextAndBtn and isVerficationLayout decide which one is seen.
			VerificationTextAndBtnLayout.SetBinding(StackLayout.IsVisibleProperty, "IsVisibleTextAndBtn");
			//图片
			var phoneImage = new Image
			{
				HeightRequest = 20,
				WidthRequest = 20,
				Source = "pwd.png",
				Aspect = Aspect.AspectFit,
				Margin = new Thickness(5, 0, 0, 0),
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
			};

			// Masked entry for the login password, bound to passWordText. Unlike the phone and
			// code fields it has no length handler.
			var pwd = new FenviVex.Control.NoBottomLineEntry()
			{
				IsPassword = true,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(5, 0, 0, 0),
				Placeholder = "请输入登录密码",
				PlaceholderColor = Color.FromHex("#afafaf"),
				TextColor = Color.Black,
				FontSize = 12,
			};
			pwd.SetBinding(FenviVex.Control.NoBottomLineEntry.TextProperty, "passWordText");

			var phoneNumberStack = new StackLayout
			{
				BackgroundColor = Color.White,
				HeightRequest = 40,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Orientation = StackOrientation.Horizontal,
				Children =
				{
					phoneImage,
					pwd,
				},
			};

			var VerificationStorkStack = new StackLayout
			{
				Padding = new Thickness(1, 1, 1, 1),
				BackgroundColor = Color.FromHex("#ffa509"),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions=LayoutOptions.Fill,
				Children =
				{
					phoneNumberStack,
				}
			};

			//输入框布局
			var verificationMessageLayout = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Padding = new Thickness(45, 15, 45, 0),
				Spacing = 20,
				Children =
				{
					VerificationStorkStack
				}
			};
			// Shows or hides the framed password row through isVerficationLayout.
			verificationMessageLayout.SetBinding(StackLayout.IsVisibleProperty, "isVerficationLayout");

			var twoLayout = new Grid()
			{
				RowSpacing = 0,
				ColumnSpacing = 0,
				Padding = new Thickness(0, 0, 0, 0),
			};
			// These definitions go to WholeGrid, not twoLayout. WholeGrid ends with two columns
			// (star, auto) and two auto rows. twoLayout has no definitions, so both children added
			// next fall into its single default cell.
			WholeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
			WholeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
			// Both rows sit in cell 0,0 and overlap. The one added later is drawn on top when both
			// are visible.
			twoLayout.Children.Add(VerificationTextAndBtnLayout, 0, 0);
			twoLayout.Children.Add(verificationMessageLayout, 0, 0);
			var layoutMessage = new StackLayout
			{
				Padding = new Thickness(0, 0, 0, 0),
				Spacing = 0,
				Children =
				{
					twoLayout,
				}
			};

			var nextBtn = new AsNum.XFControls.Border
			{
				CornerRadius = 10,
				IsClippedToBorder = true,
				IsClippedToBounds = true,
				HeightRequest = 40,
				Padding = new Thickness(1, 1, 1, 1),
				Content = this.DoNextBtn,
			};
			// The recognizer is placed on the Border rather than on the label, unlike ReturnBtn
			// and VerificationBtn. It runs the bound NextCommand.
			var nextBtnTap = new TapGestureRecognizer();
			nextBtnTap.SetBinding(TapGestureRecognizer.CommandProperty,"NextCommand");

			DoNextBtnBorder = nextBtn;
			DoNextBtnBorder.GestureRecognizers.Add(nextBtnTap);
			// Hiding the Border through IsVisibleNextBtn removes the whole next button along with
			// its tap target.
			DoNextBtnBorder.SetBinding(AsNum.XFControls.Border.IsVisibleProperty, "IsVisibleNextBtn");

			var doNextBtnStack = new StackLayout
			{
				Padding = new Thickness(45, 68, 45, 0),
				Children =
				{
					DoNextBtnBorder,
				},
			};

			//搞个笼子
			var baseLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Children =
				{
					circleProgressLayout,
					TextProgressLayout,
					PhoneDisplayLayout,

					layoutMessage,
					doNextBtnStack,
				
					CompleteLayout,
					CompleteTextLayout,
					ReturnBtnLayout,
				}
			};
			// This local stack holds all sections in order: progress circles, captions, phone,
			// code or password, next, success image, success text, return. It is stored as
			// TextProgressIndicatorLayout.
			TextProgressIndicatorLayout = baseLayout;
			WholeGrid.Children.Add(TextProgressIndicatorLayout, 0, 1);
			// Mongolia is added to the same cell after the content, so it is drawn above it,
			// anchored top-right by its End and Start options.
			WholeGrid.Children.Add(Mongolia, 0, 1);
		}
	}
}
