/*
 * Builds an about page in code: a title area from the base page stacked above a centred column
 * holding a logo image, an app name label, a version label and two update-status labels. Label
 * text, label visibility and a tap command come from bindings by property name, resolved against
 * whatever BindingContext the page later receives. The constructor must call InitCtrls before
 * SetLayouts, because SetLayouts places the controls that InitCtrls creates.
 */
using System;

using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.Me;

namespace FenviVex.Pages.Me
{
	public class AboutMePage : BaseContentPage
	{
		/// <summary>
		/// 根布局
		/// </summary>
		StackLayout _RootCtrlsStackLayout;
		public StackLayout RootCtrlsStackLayout
		{
			set
			{
				// Reassigning the same instance returns early, so change notification is raised
				// only on a real change; the other control properties follow the same rule.
				if (object.Equals(_RootCtrlsStackLayout, value))
					return;
				_RootCtrlsStackLayout = value;
				OnPropertyChanged("RootCtrlsStackLayout");
			}
			get
			{
				return _RootCtrlsStackLayout;
			}
		}

		Image _LogImgV;
		/// <summary>
		/// APP的图片
		/// </summary>
		public Image LogImgV
		{
			set
			{
				if (object.Equals(_LogImgV, value))
					return;
				_LogImgV = value;
				OnPropertyChanged("LogImgV");
			}
			get
			{
				return _LogImgV;
			}
		}
		Label _APPNameLab;
		/// <summary>
		/// APP的名称标签
		/// </summary>
		public Label APPNameLab
		{
			set
			{
				if (object.Equals(_APPNameLab, value))
					return;
				_APPNameLab = value;
				OnPropertyChanged("APPNameLab");
			}
			get
			{
				return _APPNameLab;
			}
		}
		Label _VersionNumberLab;
		/// <summary>
		/// 版本号的标签
		/// </summary>
		public Label VersionNumberLab
		{
			set
			{
				if (object.Equals(_VersionNumberLab, value))
					return;
				_VersionNumberLab = value;
				OnPropertyChanged("VersionNumberLab");
			}
			get
			{
				return _VersionNumberLab;
			}
		}

		/// <summary>
		/// The title fields are set before InitTitleLayout runs, and InitCtrls must precede
		/// SetLayouts, or RootCtrlsStackLayout would be filled with unassigned controls.
		/// </summary>
		public AboutMePage()
		{
			TitleName = "关于我们";
			titleThickness = new Thickness(0, 0, 40, 0);
			InitTitleLayout();
			InitCtrls();
			SetLayouts();
			// Spacing 0 puts the content column directly under baseLayout with no gap.
			StackLayout contentStackLout = new StackLayout
			{
				Spacing = 0,
				Children = { this.baseLayout, this.RootCtrlsStackLayout }
			};

			this.Content = contentStackLout;
		}

		public AboutMePageModel ViewModel
		{
			get
			{
				// The as-cast yields null when no BindingContext is set or it is another type, so
				// callers must check for null.
				return this.BindingContext as AboutMePageModel;
			}
		}

		/// <summary>
		/// 初始化页面种的所有控件
		/// </summary>
		public void InitCtrls()
		{
			#region 控件部分
			LogImgV = new Image
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Margin = new Thickness(0, 122, 0, 16),
				Source = "Logo.png"
			};
			APPNameLab = new Label
			{
				Margin = new Thickness(0, 0, 0, 16),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Text = "云帆之家",
				TextColor = Color.Gray,
				FontSize = 18,
				FontAttributes = FontAttributes.Bold,
				HorizontalTextAlignment = TextAlignment.Center,
			};
			VersionNumberLab = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.Gray,
				FontSize = 16,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Start,
			};
			// The text stays empty until the BindingContext provides Version.
			VersionNumberLab.SetBinding(Label.TextProperty, "Version");		//将控件和属性进行绑定

			#endregion
		}

		/// <summary>
		/// 布局部分
		/// </summary>
		public void SetLayouts()
		{
			//当前版本号
			Label nowVersionLab = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				TextColor = Color.Gray,
				FontSize = 16,
				Text = "当前版本为最新版本",
			};
			// This label is shown only while IsNoUpdate is true.
			nowVersionLab.SetBinding(Label.IsVisibleProperty, "IsNoUpdate");

			//发现新版本的标签
			Label newVersionLab = new Label
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = Color.White,
				BackgroundColor = Color.FromHex("#ffa509"),
				FontSize = 16,
				HeightRequest=31,
				WidthRequest=160,
				Text = "更新版本",
				Margin=new Thickness(0,10,0,0)
			};
			// On iOS the width comes from UIFactory.SetOppositeValue(160) instead of the fixed
			// 160.
			if (Device.RuntimePlatform == Device.iOS)
			{
				newVersionLab.WidthRequest = UIFactory.SetOppositeValue(160);
			}
			#region 添加手势识别
			TapGestureRecognizer updateTapGes = new TapGestureRecognizer();
			// The command is looked up by name on the current BindingContext, so tapping the label
			// runs GoUpdateCommand.
			updateTapGes.SetBinding(TapGestureRecognizer.CommandProperty, "GoUpdateCommand");
			newVersionLab.GestureRecognizers.Add(updateTapGes);
			#endregion
			// Visibility follows IsShouldUpdate, independently of the IsNoUpdate binding above.
			newVersionLab.SetBinding(Label.IsVisibleProperty, "IsShouldUpdate");

			// Children are listed in top-to-bottom display order.
			RootCtrlsStackLayout = new StackLayout
			{
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				Children = { this.LogImgV, this.APPNameLab, VersionNumberLab, nowVersionLab, newVersionLab }
			};
		}
	}
}
