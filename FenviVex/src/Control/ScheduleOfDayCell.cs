/*
 * Builds a list row for one schedule entry: a no-wrap content line with its time on the right, a
 * tappable detail link with a hand-drawn underline, and a grey footer divider, all stacked
 * vertically with padding. The constructor creates the controls, binds content and time to a
 * ScheduleOfDayModel, nests three stack layouts and sets the outer one as the view. When the cell
 * is attached to a parent, the link's tap command is rebound to the command on that parent's
 * binding context, so every row under the same parent uses one shared command.
 */
using FenviVex.Models;
using FenviVex.PageModels.Me;
using System;
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class ScheduleOfDayCell : ViewCell
    {
        StackLayout _rootStackL;
        StackLayout _topStackL;
        StackLayout _bottomStackL;

        Label _showContTextLab;
        Label _timeLab;
        Label _doDetailLab;
        Label _bottomLineLab;
        Label _footLineLab;
        #region Property
        public StackLayout RootStackL
        {
            get { return _rootStackL; }
            set
            {
                // Assigning the same instance again returns early, so PropertyChanged is raised
                // only on a real change; every property in this region uses the same guard.
                if (object.Equals(_rootStackL, value))
                    return;
                _rootStackL = value;
                OnPropertyChanged(nameof(RootStackL));
            }
        }
        public StackLayout TopStackL
        {
            get { return _topStackL; }
            set
            {
                if (object.Equals(_topStackL, value))
                    return;
                _topStackL = value;
                OnPropertyChanged(nameof(TopStackL));
            }
        }
        public StackLayout BottomStackL
        {
            get { return _bottomStackL; }
            set
            {
                if (object.Equals(_bottomStackL, value))
                    return;
                _bottomStackL = value;
                OnPropertyChanged(nameof(BottomStackL));
            }
        }
        public Label ShowContTextLab
        {
            get { return _showContTextLab; }
            set
            {
                if (object.Equals(_showContTextLab, value))
                    return;
                _showContTextLab = value;
                OnPropertyChanged(nameof(ShowContTextLab));
            }
        }
        public Label TimeLab
        {
            get { return _timeLab; }
            set
            {
                if (object.Equals(_timeLab, value))
                    return;
                _timeLab = value;
                OnPropertyChanged(nameof(TimeLab));
            }
        }
        public Label DoDetailLab
        {
            get { return _doDetailLab; }
            set
            {
                if (object.Equals(_doDetailLab, value))
                    return;
                _doDetailLab = value;
                OnPropertyChanged(nameof(DoDetailLab));
            }
        }
        Label BottomLineLab
        {
            get { return _bottomLineLab; }
            set
            {
                if (object.Equals(_bottomLineLab, value))
                    return;
                _bottomLineLab = value;
                OnPropertyChanged(nameof(BottomLineLab));
            }
        }
        Label FootLineLab
        {
            get { return _footLineLab; }
            set
            {
                if (object.Equals(_footLineLab, value))
                    return;
                _footLineLab = value;
                OnPropertyChanged(nameof(FootLineLab));
            }
        }
        #endregion

        public ScheduleOfDayCell()
        {
            // The order matters: the bindings and the layout both use controls that InitCtrls
            // creates, and View can only be set once SetLayouts has built RootStackL.
            InitCtrls();
            SetCtrlsBinding();
            SetLayouts();
            View = RootStackL;
        }
        /// <summary>
        /// Runs whenever the cell gains or loses a parent; only a non-null parent gets the new
        /// binding, so on removal the last binding stays in place.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            // Index 0 is the TapGestureRecognizer added in InitCtrls, the only recognizer this
            // class adds; the new binding replaces the earlier one on CommandProperty and uses the
            // parent itself as source, so the path starts at the parent's BindingContext instead
            // of the row's.
            if (Parent != null)
                ((TapGestureRecognizer)DoDetailLab.GestureRecognizers[0]).SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.DoDetailLabCommand", source: Parent));
        }
        public void InitCtrls()
        {
            ShowContTextLab =
                new Label()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 16,
                    TextColor = Color.FromHex("#333333"),
                    LineBreakMode = LineBreakMode.NoWrap
                };
            TimeLab =
                new Label()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#ffa509"),
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = 14
                };
            DoDetailLab =
                new Label()
                {
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    TextColor = Color.FromHex("#ffa509"),
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = "点击查看详情",
                    FontSize = 14
                };
            // Tapping the link runs DoDetailLabCommand from the binding context of the list that
            // holds the row; no CommandParameter is set, so the command receives null.
            TapGestureRecognizer _tempTapG = new TapGestureRecognizer();
            // This first binding reads the command from the cell's own BindingContext, typed here
            // as ScheduleOfDayPageModel; OnParentSet overrides it as soon as a parent exists.
            _tempTapG.SetBinding<ScheduleOfDayPageModel>(TapGestureRecognizer.CommandProperty, m => m.DoDetailLabCommand);
            DoDetailLab.GestureRecognizers.Add(_tempTapG);

            // A hand-drawn underline that repeats the link's text and font size in fully
            // transparent colour, so with StartAndExpand it measures to the link's width.
            // HeightRequest 1 and the orange background then show it as a 1-unit line under the
            // link.
            Label _tempLabPlaceH =
                new Label()
                {
                    Text = "点击查看详情",
                    FontSize = 14,
                    TextColor = Color.FromRgba(0, 0, 0, 0),
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#ffa509"),
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
            BottomLineLab = _tempLabPlaceH;

            // A full-width, 1-unit grey line that separates this row from the next.
            FootLineLab =
                new Label()
                {
                    HeightRequest = 1,
                    BackgroundColor = Color.FromHex("#dedfe0"),
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
        }
        public void SetLayouts()
        {
            #region 顶部水平StackLayout
            // Content and time share one line with 20 units between them; both fill and expand, so
            // they split any spare width.
            StackLayout _tempStackL =
                new StackLayout()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        ShowContTextLab,
                        TimeLab
                    },
                    Spacing = 20
                };
            TopStackL = _tempStackL;
            #endregion
            #region 底部StackLayout
            // Spacing 1 leaves one unit between the link text and its underline.
            _tempStackL =
                new StackLayout()
                {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Children =
                    {
                        DoDetailLab,
                        BottomLineLab,
                    },
                    Spacing = 1
                };
            BottomStackL = _tempStackL;
            #endregion

            #region 内容StackLayout
            // The outer stack has 15 units of horizontal and 5 of vertical padding, with 10 units
            // between the top line, the link block and the footer divider.
            _tempStackL =
                new StackLayout()
                {
                    Children =
                    {
                        TopStackL,
                        BottomStackL,
                        FootLineLab
                    },
                    Padding = new Thickness(15, 5, 15, 5),
                    Spacing = 10
                };
            RootStackL = _tempStackL;
            #endregion
        }

        public void SetCtrlsBinding()
        {
            // Only content and time are bound here; the link text is fixed and its command is
            // wired separately.
            ShowContTextLab.SetBinding<ScheduleOfDayModel>(Label.TextProperty, m => m.content);
            TimeLab.SetBinding<ScheduleOfDayModel>(Label.TextProperty, m => m.time);
        }
    }

}
