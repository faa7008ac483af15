/*
 * Drives a three-step password-reset screen: the user requests an SMS code for a phone number and
 * enters it, then chooses a new password, then sees a success state. VerifivationBtn calls
 * ISettingServic.PhoneSms and keeps the returned VerifyPhone in verificationCode. NextPhone checks
 * typed input against that stored code, and Commit sends the phone number, the stored code and the
 * new password to ForgetPwd. Each step is shown by flipping bound visibility flags, step-circle
 * images and text colours. Three System.Timers.Timer instances and a few counters handle the
 * resend countdown and the repeated-request lockout.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Timers;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

namespace FenviVex.PageModels.Me
{
    /// <summary>
    /// View model for the reset wizard; the page binds to its properties and commands, and the step
    /// shown is decided only by which layout and visibility flags are true.
    /// </summary>
    public  class ForgetPwdPageModel:BasePageModel
    {
        /// <summary>
        /// Service used for both the SMS request (PhoneSms) and the final reset call (ForgetPwd);
        /// injected once in the constructor.
        /// </summary>
        private ISettingServic _servic;
        /// <summary>
        /// Counts presses of the code button, including presses that are rejected; the sixth press
        /// triggers the lockout branch, and Limit pins or resets it.
        /// </summary>
        private int timing;
        /// <summary>
        /// Number of one-second LimitTimer ticks seen so far; Limit ends the lockout when it
        /// reaches 60.
        /// </summary>
        private int iCount;

        /// <summary>
        /// Every bindable property below follows the same pattern: the setter returns early when
        /// the value is equal, so no change notification is raised for redundant assignments.
        /// Strings compare ordinally, reference types through object.Equals.
        /// </summary>
        PhoneState _phone;
        public PhoneState phone
        {
            get { return _phone; }
            set
            {
                if (object.Equals(_phone, value))
                {
                    return;
                }
                _phone = value;
                RaisePropertyChanged("phone");
            }
        }

        UserDto _user;
        public UserDto user
        {
            get { return _user; }
            set
            {
                if (object.Equals(_user, value))
                {
                    return;
                }
                _user = value;
                RaisePropertyChanged("user");
            }
        }
        /// <summary>
        /// Holds the code the user types in step one; NextPhone reads it and clears it after a
        /// successful match.
        /// </summary>
        string _verificationText;
        public string VerificationText
        {
            get { return _verificationText; }
            set
            {
                if (String.Equals(_verificationText, value, StringComparison.Ordinal)) return;
                _verificationText = value;
                RaisePropertyChanged("VerificationText");
            }
        }
        string _phoneText;
        public string PhoneText
        {
            get { return _phoneText; }
            set
            {
                if (String.Equals(_phoneText, value, StringComparison.Ordinal)) return;
                _phoneText = value;
                RaisePropertyChanged("PhoneText");
            }
        }
        /// <summary>
        /// Colour of the connector line between step circles; grey at start, orange once the reset
        /// succeeds.
        /// </summary>
        Color _lineColor;
        public Color LineColor
        {
            get { return _lineColor; }
            set
            {
                if (_lineColor.Equals(value)) return;
                _lineColor = value;
                RaisePropertyChanged("LineColor");
            }
        }

        /// <summary>
        /// Label colours for the second and third step titles; grey until that step is reached,
        /// then black.
        /// </summary>
        Color _twoTextColor;
        public Color TwoTextColor
        {
            get { return _twoTextColor; }
            set
            {
                if (_twoTextColor.Equals(value)) return;
                _twoTextColor = value;
                RaisePropertyChanged("TwoTextColor");
            }
        }
        Color _threeTextColor;
        public Color ThreeTextColor
        {
            get { return _threeTextColor; }
            set
            {
                if (_threeTextColor.Equals(value)) return;
                _threeTextColor = value;
                RaisePropertyChanged("ThreeTextColor");
            }
        }
        /// <summary>
        /// Visibility flags set together in the constructor, NextPhone and Commit; a maintainer
        /// adding a step must update every group or stale sections stay visible.
        /// </summary>
        bool _isVisiblePhone;
        public bool IsVisiblePhone
        {
            get { return _isVisiblePhone; }
            set
            {
                if (_isVisiblePhone == value) return;
                _isVisiblePhone = value;
                RaisePropertyChanged("IsVisiblePhone");
            }
        }

        bool _isVisibleFirstLayout;
        public bool IsVisibleFirstLayout
        {
            get { return _isVisibleFirstLayout; }
            set
            {
                if (_isVisibleFirstLayout == value) return;
                _isVisibleFirstLayout = value;
                RaisePropertyChanged("IsVisibleFirstLayout");
            }
        }
        /// <summary>
        /// Seconds left in the resend countdown; theout decrements it once per tick and puts it
        /// back to 60 when it reaches zero.
        /// </summary>
        private int seconds = 60;
        bool _isVisibleText;
        public bool IsVisibleText
        {
            get { return _isVisibleText; }
            set
            {
                if (_isVisibleText == value) return;
                _isVisibleText = value;
               
                RaisePropertyChanged("IsVisibleText");
            }
        }

        bool _isVisibleFigure;
        public bool IsVisibleFigure
        {
            get { return _isVisibleFigure; }
            set
            {
                if (_isVisibleFigure == value) return;
                _isVisibleFigure = value;
                RaisePropertyChanged("IsVisibleFigure");
            }
        }
        bool _isVisibleSuccessfulText;
        public bool IsVisibleSuccessfulText
        {
            get { return _isVisibleSuccessfulText; }
            set
            {
                if (_isVisibleSuccessfulText == value) return;
                _isVisibleSuccessfulText = value;
                RaisePropertyChanged("IsVisibleSuccessfulText");
            }
        }
        bool _isVisibleBtn;
        public bool IsVisibleBtn
        {
            get { return _isVisibleBtn; }
            set
            {
                if (_isVisibleBtn == value) return;
                _isVisibleBtn = value;
                RaisePropertyChanged("IsVisibleBtn");
            }
        }
        bool _isVisibleTextAndBtn;
        public bool IsVisibleTextAndBtn
        {
            get { return _isVisibleTextAndBtn; }
            set
            {
                if (_isVisibleTextAndBtn == value) return;
                _isVisibleTextAndBtn = value;
                RaisePropertyChanged("IsVisibleTextAndBtn");
            }
        }
        bool _isVisibleNextBtn;
        public bool IsVisibleNextBtn
        {
            get { return _isVisibleNextBtn; }
            set
            {
                if (_isVisibleNextBtn == value) return;
                _isVisibleNextBtn = value;
                RaisePropertyChanged("IsVisibleNextBtn");
            }
        }
        /// <summary>
        /// Commands are created once in the constructor; the setters only matter if a command is
        /// swapped later.
        /// </summary>
        Command _nextCommand;
        public Command NextCommand
        {
            get { return _nextCommand; }
            set
            {
                if (object.Equals(_nextCommand, value))
                {
                    return;
                }
                _nextCommand = value;
                RaisePropertyChanged("NextCommand");
            }
        }
        Command _returnCommand;
        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                if (object.Equals(_returnCommand, value))
                {
                    return;
                }
                _returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }
        Command _verifivationBtnCommand;
        public Command VerifivationBtnCommand {
            get { return _verifivationBtnCommand; }
            set
            {
                if (object.Equals(_verifivationBtnCommand, value))
                {
                    return;
                }
                _verifivationBtnCommand = value;
                RaisePropertyChanged("VerifivationBtnCommand");
            }
        }
        /// <summary>
        /// Step counter bumped by NextPhone when step one is passed; nothing else in this class
        /// reads it.
        /// </summary>
        int _i;
        public int i
        {
            get { return _i; }
            set
            {
                if (_i == value) return;
                _i = value;
                RaisePropertyChanged("i");
            }
        }
        /// <summary>
        /// Step-indicator images; a string is assigned through ImageSource's implicit conversion
        /// from a file name.
        /// </summary>
        ImageSource _circleOneSoure;
        public ImageSource CircleOneSoure
        {
            get { return _circleOneSoure; }
            set
            {
                if (object.Equals(_circleOneSoure, value))
                {
                    return;
                }
                _circleOneSoure = value;
                RaisePropertyChanged("CircleOneSoure");
            }
        }
        ImageSource _circleTwoSoure;
        public ImageSource CircleTwoSoure
        {
            get { return _circleTwoSoure; }
            set
            {
                if (object.Equals(_circleTwoSoure, value))
                {
                    return;
                }
                _circleTwoSoure = value;
                RaisePropertyChanged("CircleTwoSoure");
            }
        }
        ImageSource _circleThreeSoure;
        public ImageSource CircleThreeSoure
        {
            get { return _circleThreeSoure; }
            set
            {
                if (object.Equals(_circleThreeSoure, value))
                {
                    return;
                }
                _circleThreeSoure = value;
                RaisePropertyChanged("CircleThreeSoure");
            }
        }

        /// <summary>
        /// Ticks every second while the resend countdown runs; its Elapsed handler is theout, which
        /// also reads Enabled to know when to stop.
        /// </summary>
        System.Timers.Timer _validationTimer;
        public System.Timers.Timer ValidationTimer
        {
            get { return _validationTimer; }
            set
            {
                if (object.Equals(_validationTimer, value))
                {
                    return;
                }
                _validationTimer = value;
                RaisePropertyChanged("ValidationTimer");
            }
        }
        /// <summary>
        /// Holds a timer reference that no method in this class assigns or reads.
        /// </summary>
        System.Timers.Timer _effectiveTimer;
        public System.Timers.Timer EffectiveTimer
        {
            get { return _effectiveTimer; }
            set
            {
                if (object.Equals(_effectiveTimer, value))
                {
                    return;
                }
                _effectiveTimer = value;
                RaisePropertyChanged("EffectiveTimer");
            }
        }
        /// <summary>
        /// Drives the request lockout; VerifivationBtn creates it and Limit disables it after 60
        /// ticks.
        /// </summary>
        System.Timers.Timer _limitTimer;
        public System.Timers.Timer LimitTimer
        {
            get { return _limitTimer; }
            set
            {
                if (object.Equals(_limitTimer, value))
                {
                    return;
                }
                _limitTimer = value;
                RaisePropertyChanged("LimitTimer");
            }
        }

        /// <summary>
        /// Doubles as state: VerifivationBtn only sends when this text equals one of the two idle
        /// labels, so while it shows a countdown such as "42s" presses do not reach the service.
        /// </summary>
        string _verificationBtnText;
        public string VerificationBtnText
        {
            get { return _verificationBtnText; }
            set
            {
                if (String.Equals(_verificationBtnText, value, StringComparison.Ordinal)) return;
                _verificationBtnText = value;
                RaisePropertyChanged("VerificationBtnText");
            }
        }

        /// <summary>
        /// The phone number the code is requested for; Commit sends the same value to ForgetPwd.
        /// </summary>
        string _phoneNumber;
        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                if (String.Equals(_phoneNumber, value, StringComparison.Ordinal)) return;
                _phoneNumber = value;
                RaisePropertyChanged("PhoneNumber");
            }
        }
        /// <summary>
        /// Result of the last PhoneSms call, holding the code used for comparison in NextPhone and
        /// sent again in Commit; stays null until a request has returned.
        /// </summary>
        VerifyPhone _verificationCode;
        public VerifyPhone verificationCode
        {
            get { return _verificationCode; }
            set
            {
                if (object.Equals(_verificationCode, value))
                {
                    return;
                }
                _verificationCode = value;
                RaisePropertyChanged("verificationCode");
            }
        }

        /// <summary>
        /// Set true while a code request is in flight or counting down, and cleared on failure, on
        /// a missing phone number, at the end of the countdown and when step two opens.
        /// </summary>
        bool _mongoliaIsVisible;
        public bool MongoliaIsVisible
        {
            get { return _mongoliaIsVisible; }
            set
            {
                if (_mongoliaIsVisible == value) return;
                _mongoliaIsVisible = value;
                RaisePropertyChanged("MongoliaIsVisible");
            }
        }
        ImageSource _image;
        public ImageSource Image
        {
            get { return _image; }
            set
            {
                if (object.Equals(_image, value))
                {
                    return;
                }
                _image = value;
                RaisePropertyChanged("Image");
            }
        }
        /// <summary>
        /// Starts true; SeePwd flips it and picks the matching eye icon in Image.
        /// </summary>
        bool _isSeePwd;
        public bool ISSeePwd
        {
            get { return _isSeePwd; }
            set
            {
                if (_isSeePwd == value) return;
                _isSeePwd = value;
                RaisePropertyChanged("ISSeePwd");
            }
        }
        string _password;
        public string Password
        {
            get { return _password; }
            set
            {
                if (String.Equals(_password, value, StringComparison.Ordinal)) return;
                _password = value;
                RaisePropertyChanged("Password");
            }
        }
        Command _iSeeImgVGer;
        public Command ISeeImgVGer
        {
            get { return _iSeeImgVGer; }
            set
            {
                if (object.Equals(_iSeeImgVGer, value))
                {
                    return;
                }
                _iSeeImgVGer = value;
                RaisePropertyChanged("ISeeImgVGer");
            }
        }
        /// <summary>
        /// Private setters: only NextPhone and Commit move the wizard between its second and third
        /// layouts.
        /// </summary>
        bool _isVisibleSecondLayout;
        public bool IsVisibleSecondLayout
        {
            get { return _isVisibleSecondLayout; }
            private set
            {
                if (_isVisibleSecondLayout == value) return;
                _isVisibleSecondLayout = value;
                RaisePropertyChanged("IsVisibleSecondLayout");
            }
        }
        bool _isVisibleThreeLayout;
        public bool IsVisibleThreeLayout
        {
            get { return _isVisibleThreeLayout; }
            private set
            {
                if (_isVisibleThreeLayout == value) return;
                _isVisibleThreeLayout = value;
                RaisePropertyChanged("IsVisibleThreeLayout");
            }
        }
        Command _commitBtnCommand;
        public Command CommitBtnCommand
        {
            get { return _commitBtnCommand; }
            private set
            {
                if (object.Equals(_commitBtnCommand, value))
                {
                    return;
                }
                _commitBtnCommand = value;
                RaisePropertyChanged("CommitBtnCommand");
            }
        }
        /// <summary>
        /// Puts the screen into step one: first circle active, others dimmed, grey step labels,
        /// code input and button shown, and the idle button label set so the first press can send a
        /// request.
        /// </summary>
        public ForgetPwdPageModel(ISettingServic servic)
        {
            i = 0;
            _servic = servic;

            CircleOneSoure = "circleA.png";
            CircleTwoSoure = "circleBB.png";
            CircleThreeSoure = "circleCC.png";
            VerificationBtnText = "获取验证码";
            TwoTextColor = Color.FromHex("#afafaf");
            ThreeTextColor = Color.FromHex("#afafaf");
            LineColor = Color.FromHex("#808080");

            IsVisiblePhone = false;
            IsVisibleText = true;
            IsVisibleFigure = false;
            IsVisibleSuccessfulText = false;
            IsVisibleBtn = false;
            IsVisibleNextBtn = true;
            IsVisibleFirstLayout = true;
            IsVisibleTextAndBtn = true;
            MongoliaIsVisible = false;
            VerifivationBtnCommand = new Command(VerifivationBtn);
            NextCommand = new Command( NextPhone);
            ReturnCommand = new Command(Return);
            CommitBtnCommand = new Command(Commit);
            ISeeImgVGer = new Command(SeePwd);
            // The eye icon and ISSeePwd start in the state that SeePwd produces when ISSeePwd is
            // true, so the first toggle switches to the other icon.
            Image = Image = "OffSeePwd.png";
            ISSeePwd = true;
        }
        /// <summary>
        /// Each call inverts ISSeePwd and then picks the icon: true gives OffSeePwd.png, false
        /// gives eyes.png.
        /// </summary>
        public void SeePwd()
        {
            ISSeePwd = !ISSeePwd;
            if (ISSeePwd == true)
            {
                Image = "OffSeePwd.png";
            }
            else
            {
                Image = "eyes.png";
            }
        }
        /// <summary>
        /// Final step: after a network check and a non-empty password, sends the reset request and,
        /// on success, shows the third layout with all circles active, an orange line and black
        /// labels. On failure it shows the service's ErrorMessage and stays on step two.
        /// </summary>
        private async void Commit()
        {
            
                bool isStauts = await CheckNetWork();
                if (isStauts == true)
                {
                    if (string.IsNullOrEmpty(Password))
                    {
                        // This alert is not awaited, so the method returns at once while the alert
                        // is displayed.
                        CoreMethods.DisplayAlert("", "请输入新密码", "确定");
                    }
                    else
                    {
                        ShowBusyIndicator("加载中");
                        // Precondition: verificationCode is read without a null check, so a
                        // PhoneSms result must already be stored; NextPhone only opens step two
                        // after checking that it is non-null.
                        var temp = await _servic.ForgetPwd(PhoneNumber, verificationCode.VerifyCode, Password);
                        HideBusyIndicator();
                        // The busy indicator is hidden before this branch, so either outcome is
                        // displayed without it.
                        if (temp.IsSuccess == true)
                        {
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
                            // Hiding the first two layouts and showing the third is what moves the
                            // user to the success view; the circle and colour changes only update
                            // the step header.
                            IsVisibleFirstLayout = false;
                            IsVisibleSecondLayout = false;
                            IsVisibleThreeLayout = true;
                        }
                        else
                        {
                            await CoreMethods.DisplayAlert("", temp.ErrorMessage, "确定");
                        }
                    }
                }

            


        }

        /// <summary>
        /// Requests an SMS code. After a network check, every press increments timing before any
        /// other test, so a press with an empty number still counts toward the limit. On success it
        /// starts the one-second countdown that theout drives.
        /// </summary>
        public async void VerifivationBtn()
        {
            bool isStauts = await CheckNetWork();
            if (isStauts == true)
            {
                timing = timing + 1;
                if (string.IsNullOrEmpty(PhoneNumber))
                {
                    // An empty number is rejected here with a toast, before the limit or
                    // idle-label checks run.
                    await ShowToactIndicator("请输入正确的手机号");
                }

                else if (timing == 6)
                {
                    // Reached on the sixth press: for example, five presses (sends or rejections)
                    // set timing to 5, and the next one makes it 6. A toast is shown and the
                    // lockout timer starts instead of a request.
                    await ShowToactIndicator("获取验证频繁，请60秒后重试");

                    // Any earlier lockout timer is disposed before a new one is made, so only one
                    // Limit handler keeps running.
                    LimitTimer?.Dispose();
                    LimitTimer = new System.Timers.Timer(1000);
                    LimitTimer.Elapsed += Limit;
                    LimitTimer.AutoReset = true;
                    LimitTimer.Enabled = true;
                }
                else if (VerificationBtnText == "重新获取" || VerificationBtnText == "获取验证码")
                {
                    ShowBusyIndicator("加载中");

                    MongoliaIsVisible = true;


                    // The outer branch has already rejected an empty number, so this test is true
                    // whenever it is reached; its else branch resets timing and clears the
                    // overlay.
                    if (!string.IsNullOrEmpty(PhoneNumber))
                    {
                        // The whole VerifyPhone result is stored, so NextPhone and Commit both
                        // read the code returned here.
                        verificationCode = await _servic.PhoneSms(PhoneNumber);
                        if (verificationCode.IsSuccess == true)
                        {
                            // The countdown timer starts only after the user dismisses the "sent"
                            // alert, because that alert is awaited first.
                            HideBusyIndicator();
                            await CoreMethods.DisplayAlert("", "发送成功", "确定");
                            // A new timer is created for each successful send; theout handles its
                            // ticks on the main thread.
                            ValidationTimer = new System.Timers.Timer(1000);
                            ValidationTimer.Elapsed += theout;
                            ValidationTimer.AutoReset = true;
                            ValidationTimer.Enabled = true;
                            // Strips quote characters and then trims whitespace from the returned
                            // code, for example "\"1234\" " becomes "1234", so the comparison in
                            // NextPhone matches plain input.
                            verificationCode.VerifyCode = verificationCode.VerifyCode.Replace("\"", "").Trim();

                        }


                        else
                        {
                            // On a failed send the busy indicator and overlay are cleared and the
                            // button label is left unchanged, so the user can press again at once.
                            HideBusyIndicator();
                            MongoliaIsVisible = false;
                            await CoreMethods.DisplayAlert ("",verificationCode.ErrorMessage,"确定" );
                        }
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", "请输入手机号", "确定");
                        // Sets the press counter back to zero for this path.
                        timing = 0;
                        HideBusyIndicator();
                        MongoliaIsVisible = false;
                    }

                }
            }
        }
       
        /// <summary>
        /// Lockout tick, raised on a timer thread once per second. Each tick pins timing to 5, so a
        /// press during the lockout raises it to 6 and lands in the lockout branch again, which
        /// replaces this timer.
        /// </summary>
        public void Limit(object source, System.Timers.ElapsedEventArgs e)
        {
            iCount++;
            timing = 5;
            // After 60 ticks, about 60 seconds, the timer is disabled and both counters go back to
            // zero, so the next press starts a fresh count of six.
            if (iCount == 60)
            {
                LimitTimer.Enabled = false;
                iCount = 0;
                timing = 0;
            }
        }

        /// <summary>
        /// Starts a one-second repeating timer that drives theout, set up the same way as the timer
        /// started after a successful send.
        /// </summary>
        public void Countdown()
        {
            ValidationTimer = new System.Timers.Timer(1000);
            ValidationTimer.Elapsed += theout;
            ValidationTimer.AutoReset = true;
            ValidationTimer.Enabled = true;

        }

        /// <summary>
        /// Countdown tick. Elapsed is raised on a thread-pool thread, so the body is marshalled to
        /// the main thread before bound properties change.
        /// </summary>
        public void theout(object source, System.Timers.ElapsedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
            // A tick can still be queued after the timer was disabled; this check drops it so the
            // counter does not go below zero or restart.
            if (!ValidationTimer.Enabled) return;
            seconds--;
            VerificationBtnText = seconds.ToString() + "s";
            // From 60 the label goes 59s, 58s and so on; the tick that reaches 0 briefly shows
            // "0s", then disables the timer, resets seconds to 60 and restores the idle label so a
            // new request is allowed.
            if (seconds == 0)
            {


                ValidationTimer.Enabled = false;
                seconds = 60;
                VerificationBtnText = "重新获取";
                MongoliaIsVisible = false;

            }
            });
        }

        /// <summary>
        /// Step-one check. It needs network access, a non-empty code made only of ASCII letters and
        /// digits, and a stored PhoneSms result whose code matches without regard to case. Only
        /// then does it open the second layout.
        /// </summary>
        public async void NextPhone()
        {
            bool isStauts = await CheckNetWork();
            if (isStauts == true)
            {
                // Empty input is caught here, before Verify, which would return false for an empty
                // string anyway.
                if (string.IsNullOrEmpty(VerificationText))
                {
                    await CoreMethods.DisplayAlert("", "请输入验证码", "确定");
                }
                else if (Verify(VerificationText))
                {
                    // Input that fails Verify, such as "12 3", matches no branch, so the method
                    // ends without any message.
                    if (verificationCode != null)
                    {
                        if ((verificationCode.VerifyCode == "" || verificationCode.VerifyCode == null))
                        {
                            await CoreMethods.DisplayAlert("", "验证码不正确", "确定");
                        }
                        else 
                        {
                            // Both sides are lower-cased before comparing, so "aB3" typed by the
                            // user matches a stored "Ab3".
                            if (verificationCode.VerifyCode.ToLower() != VerificationText.ToLower())
                            {
                                await CoreMethods.DisplayAlert("", "验证码不正确", "确定");
                            }
                            else
                            {
                                // The typed code is cleared after a match, but verificationCode is
                                // kept because Commit still sends its VerifyCode.
                                VerificationText = "";
                                IsVisiblePhone = true;
                                IsVisibleText = false;
                                IsVisibleTextAndBtn = false;
                                MongoliaIsVisible = false;
                                // Advances the step counter and updates the header to show step
                                // two as current: second circle active, third still dimmed.
                                i++;
                                CircleOneSoure = "circleA.png";
                                CircleTwoSoure = "circleB.png";
                                CircleThreeSoure = "circleCC.png";
                                TwoTextColor = Color.Black;
                                IsVisibleFirstLayout = false;
                                IsVisibleSecondLayout = true;
                                IsVisibleThreeLayout = false;
                            }
                    
                        }
                    }
                    else
                    {
                        await CoreMethods.DisplayAlert("", "请获取验证码", "确定");
                    }
                }
            }
                
            

        }
        /// <summary>
        /// Removes this page model from the navigation stack and then pops it, so the user leaves
        /// the reset flow.
        /// </summary>
        private void Return(object obj)
        {
            CoreMethods.RemoveFromNavigation<ForgetPwdPageModel>();
            CoreMethods.PopPageModel();
        }
        /// <summary>
        /// Returns true only when the text is one or more ASCII letters or digits; "a1B2" passes,
        /// while "12 3" and "" fail.
        /// </summary>
        public  bool Verify(string text)
        {
            // Regex.IsMatch throws ArgumentNullException for null text, so callers must pass a
            // non-null string; NextPhone rules out null and empty before calling.
            bool isTrue = Regex.IsMatch(text, "^[A-Za-z0-9]+$");
            return isTrue;

        }
    }
}
