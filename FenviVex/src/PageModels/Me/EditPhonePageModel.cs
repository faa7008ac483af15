/*
 * Drives a three-step phone-number change screen. Step one checks the login password, step two
 * sends an SMS code to the new number and submits it, and step three shows the success state.
 * NextPhone uses the counter i to pick the step: 0 means the password check and anything else
 * means code submission. VerifivationBtn requests a code through the settings service and starts a
 * one-second ValidationTimer whose TheOut handler counts the button caption down. A press counter,
 * timing, opens a LimitTimer lockout on the sixth press. Every other property is a bound image,
 * colour or visibility flag that the step methods rewrite together so the page shows the active
 * step.
 */
using System;
using System.Timers;

using Xamarin.Forms;

using FenviVex.Helpers;
using FenviVex.Services;
using Acr.UserDialogs;

namespace FenviVex.PageModels.Me
{
    /// <summary>
    /// Page model whose state is read by the bound page; the public methods are wired to the three
    /// Command properties in the constructor.
    /// </summary>
    public class EditPhonePageModel : Common.BasePageModel
    {
        #region Property
        /// <summary>
        /// Each property setter returns early when the value is unchanged and otherwise stores it
        /// and raises RaisePropertyChanged, so bindings only refresh on real changes. The three
        /// circle images mark step progress and are swapped as a set by the constructor and
        /// NextPhone.
        /// </summary>
        ImageSource _circleOneSoure;
        public ImageSource CircleOneSoure
        {
            get { return _circleOneSoure; }
            set
            {
                if (object.Equals(_circleOneSoure, value)) return;
                _circleOneSoure = value;
                RaisePropertyChanged(nameof(CircleOneSoure));
            }
        }

        ImageSource _circleTwoSoure;
        public ImageSource CircleTwoSoure
        {
            get { return _circleTwoSoure; }
            set
            {
                if (object.Equals(_circleTwoSoure, value)) return;
                _circleTwoSoure = value;
                RaisePropertyChanged(nameof(CircleTwoSoure));
            }
        }

        ImageSource _circleThreeSoure;
        public ImageSource CircleThreeSoure
        {
            get { return _circleThreeSoure; }
            set
            {
                if (object.Equals(_circleThreeSoure, value)) return;
                _circleThreeSoure = value;
                RaisePropertyChanged(nameof(CircleThreeSoure));
            }
        }

        /// <summary>
        /// Connector colour: gray from the constructor, orange once the number change succeeds.
        /// </summary>
        private Color _lineColor;
        public Color LineColor
        {
            get { return _lineColor; }
            set
            {
                if (System.Collections.Generic.EqualityComparer<Color>.Default.Equals(_lineColor, value)) return;
                _lineColor = value;
                RaisePropertyChanged(nameof(LineColor));
            }
        }

        /// <summary>
        /// Besides styling, this colour acts as a step gate: VerifivationBtn only sends a code when
        /// it is no longer the gray #afafaf, which happens only after the password step sets it to
        /// black.
        /// </summary>
        private Color _twoTextColor;
        public Color TwoTextColor
        {
            get { return _twoTextColor; }
            set
            {

                if (System.Collections.Generic.EqualityComparer<Color>.Default.Equals(_twoTextColor, value)) return;
                _twoTextColor = value;
                RaisePropertyChanged(nameof(TwoTextColor));
            }
        }

        private Color _threeTextColor;
        public Color ThreeTextColor
        {
            get { return _threeTextColor; }
            set
            {
                if (System.Collections.Generic.EqualityComparer<Color>.Default.Equals(_threeTextColor, value)) return;
                _threeTextColor = value;
                RaisePropertyChanged(nameof(ThreeTextColor));
            }
        }

        private string _phoneText;
        public string PhoneText
        {
            get { return _phoneText; }
            set
            {
                if (string.Equals(_phoneText, value, StringComparison.Ordinal)) return;
                _phoneText = value;
                RaisePropertyChanged(nameof(PhoneText));
            }
        }

        Command _returnCommand;
        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (object.Equals(_returnCommand, value)) return;
                _returnCommand = value;
                RaisePropertyChanged(nameof(ReturnCommand));
            }
        }

        private string _verificationText;
        public string VerificationText
        {
            get { return _verificationText; }
            set
            {
                if (string.Equals(_verificationText, value, StringComparison.Ordinal)) return;
                _verificationText = value;
                RaisePropertyChanged(nameof(VerificationText));
            }
        }

        private string _verificationBtnText;
        public string VerificationBtnText
        {
            get { return _verificationBtnText; }
            set
            {
                if (string.Equals(_verificationBtnText, value, StringComparison.Ordinal)) return;
                _verificationBtnText = value;
                RaisePropertyChanged(nameof(VerificationBtnText));
            }
        }

        Command _verifivationBtnCommand;
        public Command VerifivationBtnCommand
        {
            get { return _verifivationBtnCommand; }
            set
            {
                if (object.Equals(_verifivationBtnCommand, value)) return;
                _verifivationBtnCommand = value;
                RaisePropertyChanged(nameof(VerifivationBtnCommand));
            }
        }

        /// <summary>
        /// Turned on while a code request or countdown is running, and turned off by a failed
        /// request or when TheOut reaches zero.
        /// </summary>
        private bool _mongoliaIsVisible;
        public bool MongoliaIsVisible
        {
            get { return _mongoliaIsVisible; }
            set
            {
                if (_mongoliaIsVisible == value) return;
                _mongoliaIsVisible = value;
                RaisePropertyChanged(nameof(MongoliaIsVisible));
            }
        }


        private bool _isVisiblePhone;
        public bool IsVisiblePhone
        {
            get { return _isVisiblePhone; }
            set
            {
                if (_isVisiblePhone == value) return;
                _isVisiblePhone = value;
                RaisePropertyChanged(nameof(IsVisiblePhone));
            }
        }

        /// <summary>
        /// Result of the final SaveEditPhone call; its editphone flag chooses between the success
        /// layout and showing its ErrorMessage.
        /// </summary>
        private PhoneState _phone;
        public PhoneState phone
        {
            get { return _phone; }
            set
            {
                if (object.Equals(_phone, value)) return;
                _phone = value;
                RaisePropertyChanged(nameof(phone));
            }
        }


        private bool _isVisibleText;
        public bool IsVisibleText
        {
            get { return _isVisibleText; }
            set
            {
                if (_isVisibleText == value) return;
                _isVisibleText = value;
                RaisePropertyChanged(nameof(IsVisibleText));
            }
        }

        private bool _isVisibleFigure;
        public bool IsVisibleFigure
        {
            get { return _isVisibleFigure; }
            set
            {
                if (_isVisibleFigure == value) return;
                _isVisibleFigure = value;
                RaisePropertyChanged(nameof(IsVisibleFigure));
            }
        }

        private bool _isVisibleSuccessfulText;
        public bool IsVisibleSuccessfulText
        {
            get { return _isVisibleSuccessfulText; }
            set
            {
                if (_isVisibleSuccessfulText == value) return;
                _isVisibleSuccessfulText = value;
                RaisePropertyChanged(nameof(IsVisibleSuccessfulText));
            }
        }

        private bool _isVisibleBtn;
        public bool IsVisibleBtn
        {
            get { return _isVisibleBtn; }
            set
            {
                if (_isVisibleBtn == value) return;
                _isVisibleBtn = value;
                RaisePropertyChanged(nameof(IsVisibleBtn));
            }
        }

        private bool _isVisibleTextAndBtn;
        public bool IsVisibleTextAndBtn
        {
            get { return _isVisibleTextAndBtn; }
            set
            {
                if (_isVisibleTextAndBtn == value) return;
                _isVisibleTextAndBtn = value;
                RaisePropertyChanged(nameof(IsVisibleTextAndBtn));
            }
        }

        private bool _isVisibleNextBtn;
        public bool IsVisibleNextBtn
        {
            get { return _isVisibleNextBtn; }
            set
            {
                if (_isVisibleNextBtn == value) return;
                _isVisibleNextBtn = value;
                RaisePropertyChanged(nameof(IsVisibleNextBtn));
            }
        }
        Command _nextCommand;
        public Command NextCommand
        {
            get { return _nextCommand; }
            set
            {
                if (object.Equals(_nextCommand, value)) return;
                _nextCommand = value;
                RaisePropertyChanged(nameof(NextCommand));
            }
        }

        /// <summary>
        /// Step counter for NextPhone: 0 while the password is being checked, raised to 1 once it
        /// is accepted.
        /// </summary>
        private Int32 _i;
        public Int32 i
        {
            get { return _i; }
            set
            {
                if (_i == value) return;
                _i = value;
                RaisePropertyChanged(nameof(i));
            }
        }
        /// <summary>
        /// One-second timer that drives TheOut's countdown after a code is sent successfully.
        /// </summary>
        Timer _validationTimer;
        public Timer ValidationTimer
        {
            get { return _validationTimer; }
            set
            {
                if (object.Equals(_validationTimer, value)) return;
                _validationTimer = value;
                RaisePropertyChanged(nameof(ValidationTimer));
            }
        }

        /// <summary>
        /// One-second timer that drives Limit during the lockout after too many code requests.
        /// </summary>
        Timer _limitTimer;
        public Timer LimitTimer
        {
            get { return _limitTimer; }
            set
            {
                if (object.Equals(_limitTimer, value)) return;
                _limitTimer = value;
                RaisePropertyChanged(nameof(LimitTimer));
            }
        }

        private string _phoneNumber;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                if (string.Equals(_phoneNumber, value, StringComparison.Ordinal)) return;
                _phoneNumber = value;
                RaisePropertyChanged(nameof(PhoneNumber));
            }
        }

        /// <summary>
        /// Result of the last code request. NextPhone only requires it to be non-null, so any
        /// earlier request, successful or not, lets the submission go through to the service.
        /// </summary>
        private VerifyPhone _newVerificationCode;
        public VerifyPhone NewVerificationCode
        {
            get { return _newVerificationCode; }
            set
            {
                if (object.Equals(_newVerificationCode, value)) return;
                _newVerificationCode = value;
                RaisePropertyChanged(nameof(NewVerificationCode));
            }
        }
        private bool _isVerficationLayout;
        public bool isVerficationLayout
        {
            get { return _isVerficationLayout; }
            set
            {
                if (_isVerficationLayout == value) return;
                _isVerficationLayout = value;
                RaisePropertyChanged(nameof(isVerficationLayout));
            }
        }
        /// <summary>
        /// The password is checked in step one and sent again with the new number in SaveEditPhone.
        /// </summary>
        private string _passWordText;
        public string passWordText
        {
            get { return _passWordText; }
            set
            {
                if (string.Equals(_passWordText, value, StringComparison.Ordinal)) return;
                _passWordText = value;
                RaisePropertyChanged(nameof(passWordText));
            }
        }
        #endregion
        #region Method
        /// <summary>
        /// Countdown value shown on the code button. TheOut restores it to 60 on expiry, and
        /// NextPhone restores it on entering step two.
        /// </summary>
        private Int32 seconds = 60;
        private ISettingServic _servic;
        /// <summary>
        /// Counts code-button presses that pass the network check. A failed or empty-number request
        /// resets it, and Limit pins it at 5 during a lockout.
        /// </summary>
        private Int32 timing = 0;
        /// <summary>
        /// Starts the page on step one: password layout visible, code button captioned for a first
        /// request, step two and three labels gray, and the commands bound to their handlers.
        /// </summary>
        public EditPhonePageModel(ISettingServic servic)
        {
            i = 0;
            _servic = servic;
            CircleOneSoure = "circleA.png";
            CircleTwoSoure = "circleBB.png";
            CircleThreeSoure = "circleCC.png";
            VerificationBtnText = "获取验证码";
            TwoTextColor = Color.FromHex("#afafaf");
            ThreeTextColor = Color.FromHex("#afafaf");
            try
            {
                // Masks the stored number as its first three characters, four asterisks, then
                // everything from index 7. For example, 13812345678 becomes 138****5678. A number
                // shorter than seven characters makes Substring throw, and the catch shows the
                // same empty-number text as the null or empty case.
                if (Settings.Mobile != "" && Settings.Mobile != null)
                {
                    PhoneNumber = "当前手机号:" + Settings.Mobile.Substring(0, 3) + "****" + Settings.Mobile.Substring(7);
                }
                else
                {
                    PhoneNumber = "当前手机号为空";
                }
            }
            catch (Exception)
            {
                PhoneNumber = "当前手机号为空";
            }

            LineColor = Color.FromHex("#808080");
            IsVisiblePhone = false;
            IsVisibleText = true;
            IsVisibleFigure = false;
            IsVisibleSuccessfulText = false;
            IsVisibleBtn = false;
            IsVisibleNextBtn = true;
            IsVisibleTextAndBtn = false;
            MongoliaIsVisible = false;
            isVerficationLayout = true;
            VerifivationBtnCommand = new Command(VerifivationBtn);
            NextCommand = new Command(NextPhone);
            ReturnCommand = new Command(Return);

        }
        /// <summary>
        /// Async void, because it is run by a Command. Nothing happens without network. Every pass
        /// increments timing before any other check, so presses during a countdown also count.
        /// </summary>
        public async void VerifivationBtn()
        {
            var b = await CheckNetWork();
            if (b)
            {
                timing++;
                // On the sixth counted press it shows a toast and restarts LimitTimer, stopping
                // any earlier one first so two timers do not both feed Limit. Trace: presses one
                // to five go on to the request path, and the sixth opens the lockout.
                if (timing == 6)
                {

                    await ShowToactIndicator("获取验证频繁，请60秒后重试");
                    LimitTimer?.Stop();
                    LimitTimer = new System.Timers.Timer(1000);
                    LimitTimer.Elapsed += Limit;
                    LimitTimer.AutoReset = true;
                    LimitTimer.Enabled = true;
                }
                else
                {
                    // Code requests are only allowed in step two, and only while the caption is
                    // one of the two idle captions. While TheOut shows a value like "42s", presses
                    // fall through with no request.
                    if (TwoTextColor != Color.FromHex("#afafaf"))
                    {
                        if (VerificationBtnText == "重新获取" || VerificationBtnText == "获取验证码")
                        {
                            ShowBusyIndicator("加载中");
                            MongoliaIsVisible = true;
                            if (!string.IsNullOrEmpty(PhoneText))
                            {

                                // The service is asked to send a code to the typed number. A
                                // result with IsSuccess false carries the ErrorMessage shown in
                                // the else branch.
                                NewVerificationCode = await _servic.NewVerifyPhone(PhoneText);
                                if (NewVerificationCode.IsSuccess == true)
                                {
                                    HideBusyIndicator();
                                    await CoreMethods.DisplayAlert("", "发送成功", "确定");
                                    // The countdown timer is created and started only after the
                                    // success alert is closed. The overlay flag stays on until
                                    // TheOut finishes.
                                    ValidationTimer = new System.Timers.Timer(1000);
                                    ValidationTimer.Elapsed += TheOut;
                                    ValidationTimer.AutoReset = true;
                                    ValidationTimer.Enabled = true;
                                    // The stored code has double quotes removed and surrounding
                                    // whitespace trimmed.
                                    NewVerificationCode.VerifyCode = NewVerificationCode.VerifyCode.Replace("\"", "").Trim();
                                }
                                else
                                {
                                    // A failed send clears the press count and the overlay, so a
                                    // rejected request does not move the user toward the lockout.
                                    timing = 0;
                                    HideBusyIndicator();
                                    MongoliaIsVisible = false;
                                    await CoreMethods.DisplayAlert("", NewVerificationCode.ErrorMessage, "确定");
                                }
                            }
                            else
                            {
                                // An empty number is treated like a failed send: press count
                                // reset, busy indicator hidden, overlay hidden.
                                await CoreMethods.DisplayAlert("", "请输入手机号", "确定");
                                timing = 0;
                                HideBusyIndicator();
                                MongoliaIsVisible = false;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Elapsed handler for LimitTimer, run once per second on a thread-pool thread by
        /// System.Timers.Timer. Holding timing at 5 means any press during the lockout brings it to
        /// 6 again and restarts the lockout. After 60 ticks the timer is disabled and both counters
        /// return to zero, so requests are allowed again.
        /// </summary>
        public void Limit(Object source, ElapsedEventArgs e)
        {
            iCount++;
            timing = 5;
            if (iCount == 60)
            {
                LimitTimer.Enabled = false;
                iCount = 0;
                timing = 0;
            }
        }

        /// <summary>
        /// Builds and starts a fresh one-second ValidationTimer feeding TheOut, the same setup
        /// VerifivationBtn uses after a successful send.
        /// </summary>
        public void Countdown()
        {
            ValidationTimer = new System.Timers.Timer(1000);
            ValidationTimer.Elapsed += TheOut;
            ValidationTimer.AutoReset = true;
            ValidationTimer.Enabled = true;
        }
        /// <summary>
        /// Tick count for the current lockout, read and reset only by Limit.
        /// </summary>
        Int32 iCount = 0;
        /// <summary>
        /// Elapsed handler for ValidationTimer, also run off the UI thread. Each tick lowers
        /// seconds and writes it into the caption: 60 becomes 59 and shows "59s". When it reaches 0
        /// the timer is disabled, seconds goes back to 60, the caption switches to the retry text,
        /// and the overlay is hidden, which lets VerifivationBtn accept a new request.
        /// </summary>
        public void TheOut(Object source, ElapsedEventArgs e)
        {
            seconds--;
            VerificationBtnText = seconds.ToString() + "s";
            if (seconds == 0)
            {
                ValidationTimer.Enabled = false;
                seconds = 60;
                VerificationBtnText = "重新获取";
                MongoliaIsVisible = false;
            }
        }
        /// <summary>
        /// Runs the "next" button as a two-branch state machine on i, again only with network.
        /// </summary>
        public async void NextPhone()
        {
            var b = await CheckNetWork();
            if (b)
            {
                if (i == 0)
                {
                    // Step one: the password must be non-empty and pass Verify before the server
                    // is asked. Each failure shows its own alert and leaves i at 0.
                    if (string.IsNullOrEmpty(passWordText))
                    {
                        await CoreMethods.DisplayAlert("", "登录密码不能为空!", "确定");
                    }
                    else
                    {
                        if (Verify(passWordText))
                        {
                            var a = await _servic.PassWordVerify(passWordText);
                            if (a.isVerify == false)
                            {
                                await CoreMethods.DisplayAlert("", "登录密码不正确!", "确定");
                            }
                            else
                            {
                                // On an accepted password the code layout is shown and
                                // VerificationText is cleared. i moves to 1, the second circle
                                // lights, the second label turns black (which opens
                                // VerifivationBtn's gate), and the caption and seconds are reset
                                // for a first request.
                                this.isVerficationLayout = false;
                                IsVisibleTextAndBtn = true;
                                VerificationText = "";
                                IsVisiblePhone = true;
                                IsVisibleText = false;
                                MongoliaIsVisible = false;
                                i++;
                                CircleOneSoure = "circleA.png";
                                CircleTwoSoure = "circleB.png";
                                CircleThreeSoure = "circleCC.png";
                                TwoTextColor = Color.Black;
                                VerificationBtnText = "获取验证码";
                                seconds = 60;
                            }
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "输入格式不合法,应为数字或字母格式", "确定");
                        }
                    }
                }
                else
                {
                    // Step two: both the number and the code must be typed, and a code must have
                    // been requested at least once, before the save is attempted.
                    if (string.IsNullOrEmpty(PhoneText) || string.IsNullOrEmpty(VerificationText))
                    {
                        await CoreMethods.DisplayAlert("", "请输入手机号或者验证码", "确定");
                    }
                    else
                    {

                        if (NewVerificationCode != null)
                        {
                            // The code is lower-cased before sending and goes out with the
                            // password from step one. The service result decides the outcome
                            // through editphone.
                            phone = await _servic.SaveEditPhone(PhoneText, VerificationText.ToLower(), passWordText);
                            if (phone.editphone)
                            {
                                // Success switches to the final layout: step widgets hidden,
                                // success figure, text and button shown, all three circles lit,
                                // the connector orange and both labels black. An analytics event
                                // is recorded.
                                IsVisibleNextBtn = false;
                                IsVisiblePhone = false;
                                IsVisibleText = false;
                                IsVisibleFigure = true;
                                IsVisibleSuccessfulText = true;
                                IsVisibleBtn = true;
                                IsVisibleTextAndBtn = false;
                                CircleOneSoure = "circleA.png";
                                CircleTwoSoure = "circleB.png";
                                CircleThreeSoure = "circleC.png";
                                LineColor = Color.FromHex("#ffa509");
                                TwoTextColor = Color.Black;
                                ThreeTextColor = Color.Black;
                                UmengAnalytics.TrackEvent("个人设置 - 修改手机号成功");
                            }
                            else
                            {
                                await CoreMethods.DisplayAlert("", phone.ErrorMessage, "确定");
                            }
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", "请获取验证码", "确定");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Bound to ReturnCommand. It writes whatever is in PhoneText to Settings.Mobile, so the
        /// masked number on the next visit reflects the new entry. It then removes SettingPageModel
        /// from the navigation stack before popping this page.
        /// </summary>
        void Return(object obj)
        {
            Settings.Mobile = PhoneText;
            CoreMethods.RemoveFromNavigation<SettingPageModel>();
            CoreMethods.PopPageModel(false, true);
        }
        /// <summary>
        /// True only for one or more ASCII letters or digits. An empty string fails, and
        /// Regex.IsMatch throws on null, so NextPhone checks for empty input first.
        /// </summary>
        public bool Verify(string text)
        {
            bool IsVisibleWord = System.Text.RegularExpressions.Regex.IsMatch(text, @"^[A-Za-z0-9]+$");
            return IsVisibleWord;
        }
        #endregion
    }
}
