/*
 * Drives a two-step change-password screen. The user types the old and new password, and Next
 * checks both locally before sending them through ISettingServic.SaveEditPassword. On success, the
 * bound properties switch the page to its second, finished state. Two toggle commands flip the
 * show flag and eye icon of each password field. ReturnCommand clears the saved sign-in settings,
 * unregisters push and hands control to App.LogOut. All view state lives in change-notifying
 * properties, and the constructor sets the step-one values and creates the commands.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Services;
using Plugin.Settings;
using System;
using Xamarin.Forms;

namespace FenviVex.PageModels.Me
{
    public class EditPwdPageModel : Common.BasePageModel
    {
        /// <summary>
        /// These are the images and text colour of the two step markers. When Next succeeds,
        /// CircleTwoSoure changes from circleBB.png to circleB.png, while CircleOneSoure stays
        /// circleA.png.
        /// </summary>
        private ImageSource _circleOneSoure;
        private ImageSource _circleTwoSoure;
        private Color _twoTextColor;
        private Command _returnCommand;
        /// <summary>
        /// _oldSeePwd and _newSeePwd both start true and are flipped by OldPwd and NewPwd. Each
        /// toggle also sets the matching image field, so the flag and the icon change together.
        /// </summary>
        private bool _oldSeePwd;
        private string _oldPassword;
        private ImageSource _oldImage;
        private Command _oldPwdCommand;
        private ImageSource _newImage;
        private Command _newPwdCommand;
        private bool _newSeePwd;
        private string _newPassword;
        private Command _nextCommand;
        /// <summary>
        /// The three visibility flags start false and IsFirst starts true. A successful Next
        /// inverts all four at once, which moves the page to its second step.
        /// </summary>
        private bool _IsVisibleFigure;
        private bool _IsVisibleText;
        private bool _IsVisibleBtn;
        private bool _IsFirst;
        /// <summary>
        /// Holds the last SaveEditPassword result; Next reads editpassword and ErrorMessage from
        /// it.
        /// </summary>
        private PasswordState _pass;
        /// <summary>
        /// Injected through the constructor and used only by Next to submit the change.
        /// </summary>
        private ISettingServic _servic;
        private double _CornerRadius;

        public ImageSource CircleOneSoure
        {
            get { return _circleOneSoure; }
            set
            {
                // Every setter in this class returns early when the value is unchanged, so
                // PropertyChanged fires only on a real change. The string setters compare
                // ordinally, so a change of letter case alone still notifies.
                if (Equals(_circleOneSoure, value))
                {
                    return;
                }
                _circleOneSoure = value;
                RaisePropertyChanged("CircleOneSoure");
            }
        }
        public ImageSource CircleTwoSoure
        {
            get { return _circleTwoSoure; }
            set
            {
                if (Equals(_circleTwoSoure, value))
                {
                    return;
                }
                _circleTwoSoure = value;
                RaisePropertyChanged("CircleTwoSoure");
            }
        }
        public Color TwoTextColor
        {
            get { return _twoTextColor; }
            set
            {
                if (Equals(_twoTextColor, value))
                {
                    return;
                }
                _twoTextColor = value;
                RaisePropertyChanged("TwoTextColor");
            }
        }
        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (Equals(_returnCommand, value))
                {
                    return;
                }
                _returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }
        public bool OldSeePwd
        {
            get { return _oldSeePwd; }
            set
            {
                if (_oldSeePwd == value)
                {
                    return;
                }
                _oldSeePwd = value;
                RaisePropertyChanged("OldSeePwd");
            }
        }
        public string OldPassword
        {
            get { return _oldPassword; }
            set
            {
                if (string.Equals(_oldPassword, value, StringComparison.Ordinal))
                {
                    return;
                }
                _oldPassword = value;
                RaisePropertyChanged("OldPassword");
            }
        }
        public ImageSource OldImage
        {
            get { return _oldImage; }
            set
            {
                if (Equals(_oldImage, value))
                {
                    return;
                }
                _oldImage = value;
                RaisePropertyChanged("OldImage");
            }
        }
        public Command OldPwdCommand
        {
            get { return _oldPwdCommand; }
            set
            {
                if (Equals(_oldPwdCommand, value))
                {
                    return;
                }
                _oldPwdCommand = value;
                RaisePropertyChanged("OldPwdCommand");
            }
        }
        public ImageSource NewImage
        {
            get { return _newImage; }
            set
            {
                if (Equals(_newImage, value))
                {
                    return;
                }
                _newImage = value;
                RaisePropertyChanged("NewImage");
            }
        }
        public Command NewPwdCommand
        {
            get { return _newPwdCommand; }
            set
            {
                if (Equals(_newPwdCommand, value))
                {
                    return;
                }
                _newPwdCommand = value;
                RaisePropertyChanged("NewPwdCommand");
            }
        }
        public bool NewSeePwd
        {
            get { return _newSeePwd; }
            set
            {
                if (_newSeePwd == value)
                {
                    return;
                }
                _newSeePwd = value;
                RaisePropertyChanged("NewSeePwd");
            }
        }
        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                if (string.Equals(_newPassword, value, StringComparison.Ordinal))
                {
                    return;
                }
                _newPassword = value;
                RaisePropertyChanged("NewPassword");
            }
        }
        public Command NextCommand
        {
            get { return _nextCommand; }
            set
            {
                if (Equals(_nextCommand, value))
                {
                    return;
                }
                _nextCommand = value;
                RaisePropertyChanged("NextCommand");
            }
        }
        public bool IsVisibleFigure
        {
            get { return _IsVisibleFigure; }
            set
            {
                if (_IsVisibleFigure == value)
                {
                    return;
                }
                _IsVisibleFigure = value;
                RaisePropertyChanged("IsVisibleFigure");
            }
        }
        public bool IsVisibleText
        {
            get { return _IsVisibleText; }
            set
            {
                if (_IsVisibleText == value)
                {
                    return;
                }
                _IsVisibleText = value;
                RaisePropertyChanged("IsVisibleText");
            }
        }
        public bool IsVisibleBtn
        {
            get { return _IsVisibleBtn; }
            set
            {
                if (_IsVisibleBtn == value)
                {
                    return;
                }
                _IsVisibleBtn = value;
                RaisePropertyChanged("IsVisibleBtn");
            }
        }
        public bool IsFirst
        {
            get { return _IsFirst; }
            set
            {
                if (_IsFirst == value)
                {
                    return;
                }
                _IsFirst = value;
                RaisePropertyChanged("IsFirst");
            }
        }
        /// <summary>
        /// The lower-case name is the one raised in PropertyChanged, so a binding must use pass
        /// exactly.
        /// </summary>
        public PasswordState pass
        {
            get { return _pass; }
            set
            {
                if (Equals(_pass, value))
                {
                    return;
                }
                _pass = value;
                RaisePropertyChanged("pass");
            }
        }
        public double CornerRadius
        {
            get { return _CornerRadius; }
            set
            {
                if (_CornerRadius == value)
                {
                    return;
                }
                _CornerRadius = value;
                RaisePropertyChanged("CornerRadius");
            }
        }

        /// <summary>
        /// Sets the step-one state: both show flags true with the OffSeePwd.png icon, the second
        /// marker grey (#afafaf), and the result panels hidden. It then binds each Command to its
        /// handler.
        /// </summary>
        public EditPwdPageModel(ISettingServic servic)
        {
            _servic = servic;
            OldImage = "OffSeePwd.png";
            NewImage = "OffSeePwd.png";
            CircleOneSoure = "circleA.png";
            CircleTwoSoure = "circleBB.png";
            CornerRadius = 7.5;
            TwoTextColor = Color.FromHex("#afafaf");
            OldSeePwd = true;
            NewSeePwd = true;
            IsFirst = true;
            IsVisibleFigure = false;
            IsVisibleText = false;
            IsVisibleBtn = false;
            NextCommand = new Command(Next);
            ReturnCommand = new Command(Return);
            OldPwdCommand = new Command(OldPwd);
            NewPwdCommand = new Command(NewPwd);
        }

        /// <summary>
        /// Flips NewSeePwd and picks the icon from the new value: true gets OffSeePwd.png and false
        /// gets eyes.png.
        /// </summary>
        void NewPwd(object obj)
        {
            NewSeePwd = !NewSeePwd;
            NewImage = "OffSeePwd.png";
            if (NewSeePwd)
            {
                NewImage = "OffSeePwd.png";
            }
            else
            {
                NewImage = "eyes.png";
            }
        }

        /// <summary>
        /// Works like NewPwd but for the old-password field. Starting from true, one tap gives
        /// false with eyes.png, and a second tap returns to true with OffSeePwd.png.
        /// </summary>
        void OldPwd(object obj)
        {
            OldSeePwd = !OldSeePwd;
            if (OldSeePwd)
            {
                OldImage = "OffSeePwd.png";
            }
            else
            {
                OldImage = "eyes.png";
            }
        }

        /// <summary>
        /// Signs the user out by clearing the stored token and remembered password and setting
        /// IsSighIn to false. These steps run before App.LogOut, so the settings already show the
        /// signed-out state when it takes over. Push unregistration is skipped when the resolve
        /// yields null.
        /// </summary>
        void Return(object obj)
        {
            Helpers.Settings.Token = "";
            Helpers.Settings.RememberPWD = "";
           
            FenviVex.Helpers.Settings.IsSighIn = false;
            UmengAnalytics.TrackLogout();
            IPushService PushService = FreshIOC.Container.Resolve<IPushService>() as IPushService;
            if (PushService != null)
            {
                PushService.Unregister();
            }

            ((App)Xamarin.Forms.Application.Current).LogOut();
        }

        /// <summary>
        /// Runs only when CheckNetWork(true) returns true. It then checks, in order: new password
        /// present, old password present, each trimmed length in range, both passing Verify, and
        /// the trimmed values differing. The first failing check shows an alert and nothing is
        /// sent. For example, a new "abc12" (5 chars) stops at the length check, while old "abc123"
        /// with new "abc124" reaches SaveEditPassword.
        /// </summary>
        async void Next()
        {
            bool bo=await CheckNetWork(true);
            if(bo){
                if (string.IsNullOrEmpty(NewPassword))
                {
                    await CoreMethods.DisplayAlert("", "请输入新密码", "确定");
                    return;
                }
                if (string.IsNullOrEmpty(OldPassword))
                {
                    await CoreMethods.DisplayAlert("", "请输入旧密码", "确定");
                    return;
                }
                // Both bounds are exclusive, so trimmed lengths 6 through 11 pass; length 5 or 12
                // shows the alert.
                if (NewPassword.Trim().Length > 5 && NewPassword.Trim().Length < 12)
                {
                    if (OldPassword.Trim().Length > 5 && OldPassword.Trim().Length < 12)
                    {
                        // Verify gets the untrimmed text. A password with a leading or trailing
                        // space passes the trimmed length check but fails here.
                        if (Verify(NewPassword) && Verify(OldPassword))
                        {
                            if (NewPassword.Trim() != OldPassword.Trim())
                            {
                                pass = await _servic.SaveEditPassword(OldPassword,NewPassword);
                                // On success the page switches to the second step. On failure the
                                // returned ErrorMessage is shown and the page stays on step one,
                                // so the user can try again.
                                if (pass.editpassword)
                                {
                                    CircleOneSoure = "circleA.png";
                                    CircleTwoSoure = "circleB.png";
                                    CornerRadius = 7.5;
                                    IsVisibleFigure = true;
                                    IsVisibleText = true;
                                    IsVisibleBtn = true;
                                    IsFirst = false;
                                    TwoTextColor = Color.FromHex("333333");
                                    UmengAnalytics.TrackEvent("个人设置 - 修改密码成功");
                                }
                                else
                                {
                                    await CoreMethods.DisplayAlert("", pass.ErrorMessage, "确定");
                                }
                            }
                            else
                            {
                                await CoreMethods.DisplayAlert("", "不能与原密码重复！", "确定");
                            }
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "密码由6-10位数字/英文组成", "确定");
                        }
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", "密码由6-10位数字/英文组成", "确定");
                    }
                }
                else
                {
                    await CoreMethods.DisplayAlert("", "密码由6-10位数字/英文组成", "确定");
                }
            }
        }

        /// <summary>
        /// Accepts one or more ASCII letters or digits across the whole string. An empty string,
        /// "abc 123" and accented letters all return false. Next calls this only after its
        /// null-or-empty checks.
        /// </summary>
        public bool Verify(string text)
        {
            bool flag = System.Text.RegularExpressions.Regex.IsMatch(text, "^[A-Za-z0-9]+$");
            return flag;
        }
    }
}
