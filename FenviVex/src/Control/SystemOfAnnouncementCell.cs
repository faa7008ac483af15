/*
 * Builds a list row that shows an announcement as a bordered white card: a title, a thin divider
 * line, a word-wrapped body and a time stamp, each bound to a SystemOfAnnouncementModel through
 * the cell's binding context. The constructor creates the labels, binds them, nests them in
 * layouts and then hands the outermost layout to View, and each step relies on members the earlier
 * one set. A tap handler keeps a running count and, except on iOS, switches the body label between
 * the model's body and DisplayBody paths; on iOS it resets the border and divider colors instead.
 * Each wrapper property raises a change notification only when the new value differs from the
 * stored one.
 */
using FenviVex.Models;
using System;
using Xamarin.Forms;

namespace FenviVex.Control {
    public class SystemOfAnnouncementCell : ViewCell {
        /// <summary>
        /// Order matters: SetBindingsForCtrls and SetUIWithLayout both dereference the labels
        /// InitCtrls creates, and RootContV is only set by SetUIWithLayout, so reordering these
        /// calls would throw a NullReferenceException or leave View null.
        /// </summary>
        public SystemOfAnnouncementCell() {
            InitCtrls();
            SetBindingsForCtrls();
            SetUIWithLayout();
            this.View = RootContV;
            // A disabled cell is not selectable in a ListView, so taps on the row raise no item
            // selection.
            this.IsEnabled = false;
        }

        /// <summary>
        /// Like the other properties here, the setter returns early when the new value equals the
        /// stored one (object.Equals for controls, == for the int and double), so reassigning the
        /// current value raises no PropertyChanged.
        /// </summary>
        AbsoluteLayout _rootAbsoLay;
        public AbsoluteLayout RootAbsoLay {
            get {
                return _rootAbsoLay;
            }
            set {
                if (object.Equals(_rootAbsoLay, value))
                    return;
                _rootAbsoLay = value;
                OnPropertyChanged("RootAbsoLay");
            }
        }

        StackLayout _mainStackL;
        public StackLayout MainStackL {
            get {
                return _mainStackL;
            }
            set {
                if (object.Equals(_mainStackL, value))
                    return;
                _mainStackL = value;
                OnPropertyChanged("MainStackL");
            }
        }

        StackLayout _rootContV;
        public StackLayout RootContV {
            get {
                return _rootContV;
            }
            set {
                if (object.Equals(_rootContV, value))
                    return;
                _rootContV = value;
                OnPropertyChanged("RootContV");
            }
        }

        StackLayout _borContV;
        public StackLayout BorContV {
            get {
                return _borContV;
            }
            set {
                if (object.Equals(_borContV, value))
                    return;
                _borContV = value;
                OnPropertyChanged("BorContV");
            }
        }

        Grid _borGridV;
        public Grid BorGridV {
            get {
                return _borGridV;
            }
            set {
                if (object.Equals(_borGridV, value))
                    return;
                _borGridV = value;
                OnPropertyChanged("BorGridV");
            }
        }
        Grid _rootGridV;
        public Grid RootGridV {
            get {
                return _rootGridV;
            }
            set {
                if (object.Equals(_rootGridV, value))
                    return;
                _rootGridV = value;
                OnPropertyChanged("RootGridV");
            }
        }
        int _myProperty;
        public int MyProperty {
            get {
                return _myProperty;
            }
            set {
                if (_myProperty == value)
                    return;
                _myProperty = value;
                OnPropertyChanged("MyProperty");
            }
        }

        Label _titeLab;
        public Label TiteLab {
            get {
                return _titeLab;
            }
            set {
                if (object.Equals(_titeLab, value))
                    return;
                _titeLab = value;
                OnPropertyChanged("TiteLab");
            }
        }

        Label _titileLineLab;
        Label TitileLineLab {
            get {
                return _titileLineLab;
            }
            set {
                if (object.Equals(_titileLineLab, value))
                    return;
                _titileLineLab = value;
                OnPropertyChanged("TitileLineLab");
            }
        }

        Label _ShowTextLab;
        public Label ShowTextLab {
            get {
                return _ShowTextLab;
            }
            set {
                if (object.Equals(_ShowTextLab, value))
                    return;
                _ShowTextLab = value;
                OnPropertyChanged("ShowTextLab");
            }
        }

        Label _timeLab;
        public Label TimeLab {
            get {
                return _timeLab;
            }
            set {
                if (object.Equals(_timeLab, value))
                    return;
                _timeLab = value;
                OnPropertyChanged("TimeLab");
            }
        }

        Grid _grid;
        Grid grid {
            get {
                return _grid;
            }
            set {
                if (object.Equals(_grid, value))
                    return;
                _grid = value;
                OnPropertyChanged("grid");
            }
        }

        Frame _frameLine;
        public Frame frameLine {
            get {
                return _frameLine;
            }
            set {
                if (object.Equals(_frameLine, value))
                    return;
                _frameLine = value;
                OnPropertyChanged("frameLine");
            }
        }

        /// <summary>
        /// Because the check uses ==, assigning NaN while NaN is stored still counts as a change
        /// and notifies again.
        /// </summary>
        private double _rotationValue;
        public double RotationValue {
            get {
                return _rotationValue;
            }
            set {
                if (_rotationValue == value)
                    return;
                _rotationValue = value;
                OnPropertyChanged("RotationValue");
            }
        }

        /// <summary>
        /// Creates the labels without placing them; the text labels get a white background so the
        /// gray of BorContV shows only through its 1-unit padding, never behind text.
        /// </summary>
        void InitCtrls() {
            TiteLab = new Label {
                TextColor = Color.FromHex("#333333"),
                FontSize = 16,
                Margin=new Thickness(6,5,5,5),
                VerticalTextAlignment=TextAlignment.Center,
                HorizontalTextAlignment=TextAlignment.Start,
                LineBreakMode=LineBreakMode.TailTruncation,
                BackgroundColor=Color.White
                
            };

            // Has no text; its one-unit height and gray background draw the divider between the
            // title and the body.
            TitileLineLab = new Label {
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#dedfe0"),
                HeightRequest=1
            };

            // WordWrap lets the body span several lines, while the title above is cut to one line
            // with an ellipsis by TailTruncation.
            ShowTextLab = new Label() {
                Margin = new Thickness(5, 5, 5, 5),
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                LineBreakMode = LineBreakMode.WordWrap,
                BackgroundColor = Color.White
            };



            // EndAndExpand and StartAndExpand push the time to the bottom-left of its horizontal
            // wrapper, with a 6-unit left inset matching the title's.
            TimeLab = new Label() {
                Margin = new Thickness(6, 0, 0, 5),
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 16,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                BackgroundColor = Color.White
            };

            var moreTapGesture = new TapGestureRecognizer();
            moreTapGesture.Tapped += DoMoreLImgVGer_Tapped;

        }

        /// <summary>
        /// Builds the card from the inside out; each layer is referenced by the next, so MainStackL
        /// must exist before BorContV, and BorContV before RootContV.
        /// </summary>
        void SetUIWithLayout() {
            // Zero spacing keeps the divider label flush against the title and body, and the
            // 10-unit top and bottom padding gives the white card its inner space.
            MainStackL = new StackLayout() {
                Padding = new Thickness(0, 10, 0, 10),
                BackgroundColor=Color.White,
                Spacing = 0,
                Children = {
                    TiteLab,
                    TitileLineLab,
                    ShowTextLab,
                    new StackLayout(){
                        HorizontalOptions=LayoutOptions.FillAndExpand,
                        Orientation=StackOrientation.Horizontal,
                        Children={
                            TimeLab
                        }
                    }
                }
            };
            // The gray background plus 1-unit padding on every side shows as a one-unit border
            // around the white MainStackL.
            BorContV = new StackLayout() {
                Children = {
                    MainStackL
                },
                BackgroundColor = Color.FromHex("#afafaf"),
                Padding = new Thickness(1, 1, 1, 1),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // Insets the bordered card 15 units from the cell's left and right edges and 10 units
            // from top and bottom, so neighbouring rows are visibly separated.
            RootContV = new StackLayout() {
                Children = {
                    BorContV
                },
                Padding = new Thickness(15, 10, 15, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(1, 1, 1, 1)
            };
        }

        /// <summary>
        /// Each typed SetBinding turns its lambda into a property path (title, body, time) looked
        /// up on the cell's BindingContext, which a ListView sets to the row's item; the labels
        /// only show text once that context is set.
        /// </summary>
        void SetBindingsForCtrls() {
            TiteLab.SetBinding<SystemOfAnnouncementModel>(Label.TextProperty, m => m.title);
            if (Device.OS == TargetPlatform.iOS) {
                ShowTextLab.SetBinding<SystemOfAnnouncementModel>(Label.TextProperty, m => m.body);
            }
            else {
                ShowTextLab.SetBinding<SystemOfAnnouncementModel>(Label.TextProperty, m => m.body);
            }
            TimeLab.SetBinding<SystemOfAnnouncementModel>(Label.TextProperty, m => m.time);
        }

        /// <summary>
        /// Counts taps on this cell instance; it is never reset in this class, so the parity below
        /// keeps alternating for the cell's lifetime.
        /// </summary>
        int ClickNumber;
        /// <summary>
        /// Rebinds rather than setting Text directly, so the label keeps following later changes to
        /// whichever model property is currently bound.
        /// </summary>
        void DoMoreLImgVGer_Tapped(object sender, EventArgs e) {
            ClickNumber++;
            // On iOS the count still increases but the text binding is left alone; only the border
            // and divider colors are set back to their initial values.
            if (Device.OS == TargetPlatform.iOS) {
                this.BorContV.BackgroundColor = Color.FromHex("#afafaf");
                this.TitileLineLab.BackgroundColor = Color.FromHex("#dedfe0");
            }
            else {
                // Example: the first tap makes ClickNumber 1 (odd) and binds body, the second
                // makes it 2 (even) and binds DisplayBody, and the third returns to body.
                if (ClickNumber % 2 == 0) {
                    ShowTextLab.SetBinding<SystemOfAnnouncementModel>(Label.TextProperty, m => m.DisplayBody);
                }
                else {
                    ShowTextLab.SetBinding<SystemOfAnnouncementModel>(Label.TextProperty, m => m.body);
                }
            }
        }
    }
}
