/*
 * Two feedback pages built in code with Xamarin.Forms. FeedBackPage combines a 500-character
 * editor with an image picker, and its "发送" title button passes the editor text to the bound
 * FeedBackPageModel's Save. Whenever the picker raises its Listener, the selected image list is
 * copied into the model. FeedBackSucessPage is a static confirmation screen whose "关闭" box runs
 * the CloseCommand of its BindingContext.
 */
using System;

using Xamarin.Forms;
using FFImageLoading.Forms;

namespace FenviVex.Pages.Me
{
	/// <summary>
	/// 意见反馈页面
	/// </summary>
	public class FeedBackPage : FenviVex.Common.BaseContentPage
	{
		/// <summary>
		/// Constructed with 5 and false; its MaxImgNumsProperty is then bound to the model's
		/// MaxCount.
		/// </summary>
		private FenviVex.Control.AddImgWithWarpView addImgCtrl;
        FenviVex.Control.NumberEditor _editor;

        CachedImage _image;

		private ScrollView _scrollView;
		public ScrollView scrollView
		{
			get { return _scrollView; }
			set
			{
				// Skips the change notification when the same view is assigned again.
				if (Equals(_scrollView, value))
				{
					return;
				}
				_scrollView = value;
				OnPropertyChanged("scrollView");
			}
		}

        public FenviVex.PageModels.Me.FeedBackPageModel ViewModel
        {
            // This is null when the BindingContext is not a FeedBackPageModel, so the handlers
            // below would then throw on their first model access.
            get { return BindingContext as FenviVex.PageModels.Me.FeedBackPageModel; }
        }
		public FeedBackPage()
		{
			/* 内容 */
			TitleName = "意见反馈";
			// The title-bar properties and titleThickness are set before InitTitleLayout, which
			// comes after them and builds the bar from these values.
			RightText_Visible = true;
			LeftIcon_Visible = true;
			RightText = "发送";
			var rightLabel = GetRightLabel();
			titleThickness = new Thickness(40, 0, 0, 0);
			InitTitleLayout();
			// The editor takes 500 both as a constructor argument and as ContNumbers, with a fixed
			// height of 300.
			_editor = new FenviVex.Control.NumberEditor(500)
			{
				HeightRequest = 300,
				ContNumbers = 500
			};
			if (Device.RuntimePlatform == Device.iOS)
			{
				// On iOS the placeholder is assigned only when SetEquipment returns a non-empty
				// value; otherwise the editor keeps its default placeholder.
				if (FenviVex.Common.UIFactory.SetEquipment() != null && FenviVex.Common.UIFactory.SetEquipment() != "")
				{

					if (FenviVex.Common.UIFactory.SetEquipment() == "IPHONE_SIZE_4.0")
					{
						_editor.PlacString = "请提出您宝贵的意见,示例社区会尽快解决,谢谢您的支持~";
					}
					else
					{
						_editor.PlacString = "请提出您宝贵的意见,示例社区会尽快解决,谢谢您的支持~";
					}
				}
			}
			else
			{
				_editor.PlacString = "请提出您宝贵的意见,示例社区会尽快解决,谢谢您的支持~";
			}
			Label Other_tilte = new Label()
			{
				Text = "上传截图 （选填）",
				TextColor = Color.FromHex("#333333"),
				FontSize = 14,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Start,
				Margin = new Thickness(15, 15, 15, 0),
			};

			addImgCtrl = new FenviVex.Control.AddImgWithWarpView(5, false) { 
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(15,10,15,0)
			};
			// The binding path resolves against the page's BindingContext, so the limit comes from
			// the model.
			addImgCtrl.SetBinding(FenviVex.Control.AddImgWithWarpView.MaxImgNumsProperty,"MaxCount");

			// The picker calls noteMe after its selection changes, which keeps the model's list
			// current.
			addImgCtrl.Listener += noteMe;
			StackLayout contLayout = new StackLayout
			{
				Children = {
					 new StackLayout{ Padding =new Thickness(10,10,10,10),Children ={ _editor }},
					 Other_tilte,addImgCtrl
				},
			};

			/* 创建标题和内容的容器 */
			StackLayout box = new StackLayout
			{
				Children = {
					baseLayout,contLayout
				}
			};
			// baseLayout, the title bar inherited from the base page, sits above the content in
			// one vertical stack.
			this.Content = box;
		}

		/**右侧按钮被点击*/
		public override void OnRightTextClick(object obj, EventArgs args)
		{
			// Sends the current editor text; the model decides what happens next.
			ViewModel.Save(_editor.ContentTextStr);
		}

		private void noteMe()
		{
			// Passes the picker's own SelectImageList to the model rather than a copy made here.
			ViewModel.ImgListIOS = addImgCtrl.SelectImageList;
		}
		void Item_Clicked(object sender, EventArgs e)
		{
			ViewModel.Save(_editor.ContentTextStr);
			// The text is cleared only after Save returns.
			_editor.ContentTextStr = "";
		}
		void _editor_Focused(object sender, FocusEventArgs e)
		{
			scrollView.ScrollToAsync(0, -20, true);
		}
	}
	/// <summary>
	/// 意见反馈-视图上传成功
	/// </summary>
	public class FeedBackSucessPage : FenviVex.Common.BaseContentPage
	{
		public FeedBackSucessPage()
		{
			TitleName = "意见反馈";
			// Right padding of 40 here, where FeedBackPage uses a left inset of 40.
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
			Title = "意见反馈";

			Image image = new Image
			{
				Source = "complete.png",
				WidthRequest = 50,
				HeightRequest = 34,
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(0,78,0,25),
			};

			Label ClearCaches = new Label() { 
				Text = "反馈成功", 
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(0,0,0,25),
				TextColor = FenviVex.Common.UIFactory.COLOR_PRIMARY_FONTSIZE,
				FontSize = 18,
			};
			ClearCaches.HorizontalOptions = LayoutOptions.Center;
			Label gray = new Label()
			{
				Text = "感谢您对示例社区的关注与支持，我们会认真处理您的反馈，尽快修复和完善相关功能。",
				HorizontalOptions = LayoutOptions.Center,
				TextColor= FenviVex.Common.UIFactory.COLOR_GRAY_FONTSIZE,
				FontSize = 12,
				Margin = new Thickness(49,0,49,15),
			};
			var close = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HeightRequest = 37,
				BackgroundColor = FenviVex.Common.UIFactory.COLOR_PRIMARY_FONTSIZE,
				Margin = new Thickness(49,0,49,0),
				Children = {
					new Label { Text = "关闭", FontSize = 14,TextColor = Color.White,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					VerticalOptions = LayoutOptions.CenterAndExpand},
				},
			};
			var closeCommand = new TapGestureRecognizer();
			// The command is resolved from the page's BindingContext, so tapping does nothing
			// until a model exposing CloseCommand is bound.
			closeCommand.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
			close.GestureRecognizers.Add(closeCommand);



			StackLayout box = new StackLayout
			{
				Children = {
					baseLayout,image,ClearCaches,gray,close,
				}
			};
			this.Content = box;
		}
	}
}
