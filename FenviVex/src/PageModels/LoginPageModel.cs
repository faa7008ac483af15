/*
 * Runs the login screen: it collects the account and password, calls the login service, persists
 * the returned profile in Settings and swaps the app's main page for a navigation container rooted
 * at MainPageModel. DOShowLoginADViewFunc holds the actual login flow and ends in LoginFunc, which
 * performs the page switch. LoginCommand calls LoginFunc directly. The remember checkbox decides
 * whether RememberUID and RememberPWD keep the credentials, and the constructor prefills the
 * fields from them.
 */
using System;
using FreshMvvm;
using FenviVex.Common;
using Xamarin.Forms;
using FenviVex.Services;
using FenviVex.Services.ClientSource;
using FenviVex.Helpers;
using System.Threading;

namespace FenviVex.PageModels
{
	public class LoginPageModel : BasePageModel
	{
		/// <summary>
		/// Countdown timer started by TimeLowFunc and disposed by theout when seconds reaches zero.
		/// </summary>
		private System.Threading.Timer theadingTimer;
		int seconds = 3;

		#region Properties

		private string _verificationBtnText;
		public string VerificationBtnText
		{

			get
			{
				return _verificationBtnText;
			}
			set
			{
				if (string.Equals(_verificationBtnText, value, StringComparison.Ordinal))
				{
					return;
				}

				_verificationBtnText = value;
				RaisePropertyChanged(() => VerificationBtnText);
			}

		}

		private Command _CheckedChengeComm;

		public Command CheckedChengeComm
		{
			get
			{
				return _CheckedChengeComm;
			}
			set
			{
				if (Equals(this._CheckedChengeComm, value))
				{
					return;
				}

				_CheckedChengeComm = value;
				RaisePropertyChanged(() => CheckedChengeComm);
			}

		}



		private bool _IsChecked;

		public bool IsChecked

		{
			get
			{
				return _IsChecked;
			}
			set
			{
				if (_IsChecked == value)
				{
					return;
				}

				_IsChecked = value;
				RaisePropertyChanged(() => IsChecked);
			}

		}

		private string _Account;

		public string Account
		{
			get
			{
				return _Account;
			}
			set
			{
				if (string.Equals(_Account, value, StringComparison.Ordinal))
				{
					return;
				}

				_Account = value;
				RaisePropertyChanged(() => Account);
			}

		}

		private string _Password;

		public string Password
		{
			get
			{
				return _Password;
			}
			set
			{
				if (string.Equals(_Password, value, StringComparison.Ordinal))
				{
					return;
				}

				_Password = value;
				RaisePropertyChanged(() => Password);
			}

		}

		private Command _LoginCommand;

		public Command LoginCommand
		{
			get
			{
				return _LoginCommand;
			}
			set
			{
				if (Equals(this._LoginCommand, value))
				{
					return;
				}

				_LoginCommand = value;
				RaisePropertyChanged(() => LoginCommand);
			}

		}


		private Command _DOForgetPwdBtn;

		public Command DOForgetPwdBtn
		{
			get
			{
				return _DOForgetPwdBtn;
			}
			set
			{
				if (Equals(this._DOForgetPwdBtn, value))
				{
					return;
				}

				_DOForgetPwdBtn = value;
				RaisePropertyChanged(() => DOForgetPwdBtn);
			}

		}

		private Command _ISeeImgVGer;

		public Command ISeeImgVGer
		{
			get
			{
				return _ISeeImgVGer;
			}
			set
			{
				if (Equals(this._ISeeImgVGer, value))
				{
					return;
				}

				_ISeeImgVGer = value;
				RaisePropertyChanged(() => ISeeImgVGer);
			}

		}

		private ImageSource _Image;

		public ImageSource Image
		{
			get
			{
				return _Image;
			}
			set
			{
				if (Equals(this._Image, value))
				{
					return;
				}

				_Image = value;
				RaisePropertyChanged(() => Image);
			}

		}

		private Command _DOShowLoginADViewComm;
		public Command DOShowLoginADViewComm
		{
			get
			{
				return _DOShowLoginADViewComm;
			}
			set
			{
				if (Equals(this._DOShowLoginADViewComm, value))
				{
					return;
				}

				_DOShowLoginADViewComm = value;
				RaisePropertyChanged(() => DOShowLoginADViewComm);
			}
		}

		private bool _IsShowLoginADView;

		public bool IsShowLoginADView
		{
			get
			{
				return _IsShowLoginADView;
			}
			set
			{
				if (_IsShowLoginADView == value)
				{
					return;
				}

				_IsShowLoginADView = value;
				RaisePropertyChanged(() => IsShowLoginADView);
			}
		}

		private bool _ISSeePwd;

		public bool ISSeePwd
		{
			get
			{
				return _ISSeePwd;
			}
			set
			{
				if (_ISSeePwd == value)
				{
					return;
				}

				_ISSeePwd = value;
				RaisePropertyChanged(() => ISSeePwd);
			}

		}


		#endregion


		ILoginService _loginService;
		IClientSourceServices _ClientSrevice;
		IAnalyticsService _anylaticsService;
		IPushService _pushService;
		IMeService _meService;

		public LoginPageModel(IMeService meServer, ILoginService loginService, IClientSourceServices ClientService, IAnalyticsService anylaticsService, IPushService pushService)
		{
			// Prefills the fields only from non-empty stored values; otherwise Account and
			// Password stay null.
			if (!string.IsNullOrEmpty(Settings.RememberPWD))
			{
				Password = Settings.RememberPWD;

			}
			if (!string.IsNullOrEmpty(Settings.RememberUID))
			{
				Account = Settings.RememberUID;
			}
			Settings.RememberUID = Account;
			_meService = meServer;

			_loginService = loginService;
			_ClientSrevice = ClientService;
			_anylaticsService = anylaticsService;
			_pushService = pushService;
			// ISSeePwd and Image start as a matching pair, and ISeeImgVGerFunc keeps them in step
			// after each toggle.
			ISSeePwd = true;
			Image = "OffSeePwd.png";
			IsChecked = true;
			LoginCommand = new Command(LoginFunc);
			DOForgetPwdBtn = new Command(ForGetPWDFunc);
			ISeeImgVGer = new Command(ISeeImgVGerFunc);
			DOShowLoginADViewComm = new Command(DOShowLoginADViewFunc);

			CheckedChengeComm = new Command(CheckChange);

			// This same User instance is filled on a successful login and passed to MainPageModel
			// by LoginFunc.
			user = new FenviVex.Services.User();

		}

		//记住密码和账户
		private void CheckChange(object obj) {

			// Unchecking clears both stored values at once; checking again stores nothing until
			// the next login attempt writes them.
			if (IsChecked == false)
			{
				Settings.RememberPWD = "";
				Settings.RememberUID = "";
			}
		}


		#region Methods


		public void ISeeImgVGerFunc()
		{
			// true pairs with OffSeePwd.png and false pairs with eyes.png.
			ISSeePwd = !ISSeePwd;
			if (ISSeePwd)
			{
				Image = "OffSeePwd.png";
			}
			else
			{
				Image = "eyes.png";
			}
		}

		/// <summary>
		/// 忘记密码
		/// </summary>
		public void ForGetPWDFunc()
		{
			CoreMethods.PushPageModel<Me.ForgetPwdPageModel>(true);

		}

		private void TimeLowFunc()
		{
			seconds = 3;
			// The event starts signaled, so WaitOne returns at once and the method does not wait
			// for the countdown. The timer fires immediately and then every 1000 ms on a
			// thread-pool thread.
			AutoResetEvent are = new AutoResetEvent(true);
			theadingTimer = new Timer(p =>
			{
				theout();
			}, are, 0, 1000);
			are.WaitOne();
		}
		public void theout()
		{
			// Trace from seconds = 3: the ticks show "2 s" and then "1 s"; at 0, LoginFunc runs
			// and the timer is disposed, so the switch happens on the third tick.
			seconds -= 1;
			VerificationBtnText = seconds.ToString() + " s";
			if (seconds <= 0)
			{
				LoginFunc();
				theadingTimer.Dispose();
				return;
			}
		}
		FenviVex.Services.User user;

		/// <summary>
		/// 登录中转程序
		/// </summary>
		public void LoginFunc()
		{
			// Hides the indicator shown by DOShowLoginADViewFunc, which calls this method on
			// success.
			HideBusyIndicator();

			// user is passed as MainPageModel's init data, so it carries the profile fields copied
			// from the login response.
			var  first = new FreshNavigationContainer(FreshPageModelResolver.ResolvePageModel<MainPageModel>(user));
			first.BarBackgroundColor = Xamarin.Forms.Color.FromHex("#ffa509");
			first.BarTextColor = Color.White;
			// The fields are cleared after the switch is built, so the next visit starts empty
			// unless the constructor refills them from the remembered values.
			Account = "";
			Password = "";
			// Replacing MainPage puts the new container in place of the current page hierarchy.
			App.Current.MainPage = first;
			CoreMethods.RemoveFromNavigation<LoginPageModel>(true);
			IsShowLoginADView = false;
		}
		private async void DOShowLoginADViewFunc()
		{
			// Checks run in order: network, then account, then password; each failure returns
			// before anything is stored.
			if (await CheckNetWork(true) == false)
				return;
			if (string.IsNullOrEmpty(Account))
			{
				await CoreMethods.DisplayAlert("", "请输入用户名", "确定");
				return;
			}
			else if (string.IsNullOrEmpty(Password))
			{
				await CoreMethods.DisplayAlert("", "请输入密码", "确定");
				return;
			}


			try
			{
				ShowBusyIndicator("登录...");

				if (IsChecked)
				{
					Settings.RememberPWD = Password;
					Settings.RememberUID = Account;
				}
				else
				{
					Settings.RememberPWD = "";
					Settings.RememberUID = "";
				}

				// Stored on every attempt that reaches this point, whatever IsChecked says.
				Settings.InsertPWD = Password;
				Settings.InsertUID = Account;

				UserDto logInfo = await _loginService.GetToken(Account, Password);
				// Success needs both IsOK and a non-blank token; a true IsOK with an empty token
				// takes the failure branch and shows logInfo.ErrorMessage.
				if (logInfo.IsOK && !string.IsNullOrWhiteSpace(logInfo.Token))
				{
					Settings.IsSighIn = true;
					// KKAppVersion and AppNumber are compared by JudgeNullForReLogin, together
					// with the profile fields stored below.
					Settings.KKAppVersion = this._platformService.GetVersion();
					Settings.AppNumber = "1";
					_anylaticsService.TrackLogin(Account);
					user.Name = logInfo.Name;
					user.AvatarUrl = logInfo.AvatarUrl;
					user.CityName = logInfo.CityName;
					user.Title = logInfo.Title;
					user.Mobile = logInfo.Mobile;
					user.Token = logInfo.Token;
					Settings.TenantName = logInfo.tenantName;
					Settings.CccnCode = logInfo.CccnCode;
					Settings.UserId = logInfo.UserId;
					Settings.UserCityId = logInfo.CityId.ToString();
					Settings.Name = user.Name;
					Settings.Mobile = user.Mobile;
					Settings.Token = user.Token;
					Settings.KuSchoolUrl = logInfo.openUrl;
					Settings.City = user.CityName;
					Settings.UserTitle = user.Title;
					Settings.Head = user.AvatarUrl;

					// Push registration runs after the token has been stored in Settings.
					_pushService.Register();

					LoginFunc();

				}
				else
				{
					HideBusyIndicator();
					await CoreMethods.DisplayAlert("", logInfo.ErrorMessage, "确定");
				}
			}

			catch (Exception)
			{
				// Any exception only hides the busy indicator; no message is shown, and settings
				// written before the failure stay stored.
				HideBusyIndicator();
			}

		}

		#endregion


	}

}
