/*
 * Builds a message detail screen from three aqua labels with white text: a type label and a time
 * label side by side in a 50-unit-high row, and a word-wrapping body label below them. The
 * constructor must run InitCtrls before SetLayouts, because the layouts pick up the labels through
 * the public properties that InitCtrls fills. No label text is set here, so callers reach the
 * labels through the three public properties, each of which notifies only when a different
 * instance is assigned.
 */
using System;
using Xamarin.Forms;

namespace FenviVex.Pages.Me
{
    public class MyMaesageDetailsPage : Common.BaseContentPage
    {
        /// <summary>
        /// Backed by the Type field; assigning the same label instance again returns early without
        /// raising a change notification.
        /// </summary>
        public Label MassTypeLab
        {
            get { return Type; }
            set
            {
                if (object.Equals(Type, value)) return;
                Type = value;
                OnPropertyChanged("MassTypeLab");
            }
        }
        public Label MassTimeLab
        {
            get { return Time; }
            set
            {
                if (object.Equals(Time, value)) return;
                Time = value;
                OnPropertyChanged("MassTimeLab");
            }
        }
        public Label ShowMasageLab
        {
            get { return showMasage; }
            set
            {
                if (object.Equals(showMasage, value)) return;
                showMasage = value;
                OnPropertyChanged("ShowMasageLab");
            }

        }

        /// <summary>
        /// Backing fields for the three label properties; they stay null until InitCtrls runs.
        /// </summary>
        Label Type, Time, showMasage;



        /// <summary>
        /// Outer vertical stack that becomes the page content; though private, it still notifies
        /// under its own name when replaced.
        /// </summary>
        StackLayout RootStackL
        {
            get { return _RootStackL; }
            set
            {
                if (object.Equals(_RootStackL, value)) return;
                _RootStackL = value;
                OnPropertyChanged("RootStackL");
            }

        }
        StackLayout TitleStackL
        {
            get { return _TitleStackL; }
            set
            {
                if (object.Equals(_TitleStackL, value)) return;
                _TitleStackL = value;
                OnPropertyChanged("TitleStackL");
            }

        }

        StackLayout _RootStackL,_TitleStackL;

        public MyMaesageDetailsPage()
        {
            Title = "消息详情";
            InitCtrls();
            SetBindings();
            SetLayouts();

            // RootStackL is only assigned inside SetLayouts, so this line must stay after that
            // call or Content would be set to null.
            this.Content = RootStackL;

        }
        protected void InitCtrls()
        {
            MassTypeLab = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor=Color.White,
                BackgroundColor=Color.Aqua,

            };
            MassTimeLab = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                BackgroundColor = Color.Aqua,

            }; ;
            // The body label wraps at word boundaries and, unlike the two title labels, keeps the
            // default text alignment instead of centring.
            ShowMasageLab = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                FontSize = 14d,
                TextColor = Color.White,
                LineBreakMode = LineBreakMode.WordWrap,
                BackgroundColor = Color.Aqua,


            };



        }
        protected void SetBindings()
        {
        }

        protected void SetLayouts()
        {
            // Both title labels use FillAndExpand, so they share the row's spare width between
            // them.
            TitleStackL = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 50,
                Children = { MassTypeLab, MassTimeLab }
            };

            // Padding is left 15, top 20, right 15, bottom 15; the title row sits above the body
            // label, which expands to take the remaining height.
            RootStackL = new StackLayout()
            {   

                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 20, 15, 15),
                Children = { TitleStackL, ShowMasageLab }
            };
        }


    }
}
