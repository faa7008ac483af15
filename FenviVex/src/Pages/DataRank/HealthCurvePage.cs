/*
 * Builds a white page titled for data ranking. InitCtrls creates a 10-unit orange bar and stores
 * it in Chart. SetLayouts creates an empty, fully expanding outer StackLayout and stores it in
 * WholeLayout, which becomes the page Content. Two static helpers return new gray separator bars
 * for other code to place.
 */
using FFImageLoading.Forms;
using FenviVex.Common;
using Plugin.Settings.Abstractions;
using Xamarin.Forms;
using AsNum.XFControls;

namespace FenviVex.Pages.DataRank
{
    public class HealthCurvePage : BaseContentPage
    {
        private StackLayout _WholeLayout;

        /// <summary>
        /// The setter raises the change notification only when a different instance is assigned;
        /// assigning the same instance again does nothing.
        /// </summary>
        public StackLayout WholeLayout
        {
            get { return _WholeLayout; }
            set
            {
                if (Equals(_WholeLayout, value))
                    return;
                _WholeLayout = value;
                OnPropertyChanged("WholeLayout");
            }
        }

        private BoxView _Chart;

        public BoxView Chart
        {
            get { return _Chart; }
            set
            {
                if (Equals(_Chart, value))
                    return;
                _Chart = value;
                OnPropertyChanged("Chart");
            }
        }

        private CachedImage _HeadPortrait;

        public CachedImage HeadPortrait
        {
            get { return _HeadPortrait; }
            set
            {
                if (Equals(_HeadPortrait, value))
                    return;
                _HeadPortrait = value;
                OnPropertyChanged("HeadPortrait");
            }
        }

        public HealthCurvePage()
        {
            // On iOS the page padding is forced to zero on every side.
            if (Device.RuntimePlatform == "iOS")
            {
                Padding = new Thickness(0, 0, 0, 0);
            }
            BackgroundColor = Color.White;
            Title = "数据排行";
            InitCtrls();
            // Content reads WholeLayout on the next line, so SetLayouts must run first or Content
            // would be null.
            SetLayouts();
            Content = WholeLayout;
        }

        public void InitCtrls()
        {
            BoxView chart = new BoxView() //色条
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#ffa509"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            Chart = chart;
        }

        public void SetLayouts()
        {
            //添加最外层布局
            var outerL = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Padding = new Thickness(0, 0, 0, 0)
            };
            
            
            WholeLayout = outerL;
        }

        /// <summary>
        /// Each call returns a new 10-unit-tall gray bar, because one view instance can only sit in
        /// one parent layout.
        /// </summary>
        public static BoxView CoarseCreateLine()   //色条
        {
            BoxView chart = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return chart;
        }

        /// <summary>
        /// Same as CoarseCreateLine but 0.5 units tall, giving a hairline divider.
        /// </summary>
        public static BoxView CreateLine()  //细横条
        {
            BoxView chart = new BoxView()
            {
                Margin = new Thickness(0, 0, 0, 0),
                HeightRequest = 0.5,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            return chart;
        }
    }
}
