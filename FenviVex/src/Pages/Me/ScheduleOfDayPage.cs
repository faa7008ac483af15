/*
 * Shows a pull-to-refresh list of announcement items bound to a ScheduleOfDayPageModel and asks
 * for more as the user scrolls. The constructor builds the list and places it under the shared
 * title layout. It binds the list's items, refresh command and refreshing flag to page model
 * properties by name. When the last item scrolls into view, ItemAppearing uses the item count to
 * decide between requesting another page of ten and setting the footer state. Each row is an
 * OtherMessageCell, a bordered card whose labels bind to the title, body and time of the
 * SystemOfAnnouncementModel it is given.
 */
using System;
using System.Linq;
using FenviVex.Common;
using FenviVex.PageModels.Me;
using Xamarin.Forms;
using FenviVex.Models;

namespace FenviVex.Pages.Me
{
    public class ScheduleOfDayPage:BaseContentPage
    {
        private ListView otherMessageList;
        /// <summary>
        /// The setter returns early when the same instance is assigned again, so change
        /// notification fires only on a real change; the cell's properties below follow the same
        /// pattern.
        /// </summary>
        public ListView OtherMessageList { get { return otherMessageList; } set { if (Equals(otherMessageList, value)) return; otherMessageList = value; OnPropertyChanged(); } }
        /// <summary>
        /// Null whenever BindingContext is not a ScheduleOfDayPageModel; the scroll handler reads
        /// it without a check, so the page expects that binding context to be set before any item
        /// appears.
        /// </summary>
        public ScheduleOfDayPageModel ViewModel { get { return BindingContext as ScheduleOfDayPageModel; } }
        public ScheduleOfDayPage()
        {
            // Assigned before InitTitleLayout runs; keep this order when changing the title setup.
            TitleName = "其他消息";
            InitTitleLayout();
            // Must run before the list is added to the stack, because OtherMessageList stays null
            // until InitCtrls assigns it.
            InitCtrls();
            StackLayout stackLayout = new StackLayout
            {
                Spacing = 0
            };
            // The title layout goes in first and the list second, with zero spacing, so the list
            // sits directly under the title bar.
            stackLayout.Children.Add(baseLayout);
            stackLayout.Children.Add(OtherMessageList);
            this.Content = stackLayout;
            OtherMessageList.ItemTemplate = new DataTemplate(typeof(OtherMessageCell));
            // These paths resolve against the page's BindingContext, so the page model must expose
            // ScheduleOfDayListVDatas, ScheduleOfDayListFreshCommand and IsRefreshing under
            // exactly these names.
            OtherMessageList.SetBinding(ListView.ItemsSourceProperty, "ScheduleOfDayListVDatas");
            OtherMessageList.SetBinding(ListView.RefreshCommandProperty, "ScheduleOfDayListFreshCommand");
            OtherMessageList.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            OtherMessageList.ItemAppearing += OtherMessageList_ItemAppearing;
        }

        /// <summary>
        /// Runs for every row that comes into view, but acts only when that row's id matches the id
        /// of the item currently last in the list.
        /// </summary>
        private async void OtherMessageList_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            SystemOfAnnouncementModel viewModel = e.Item as SystemOfAnnouncementModel;
            if (viewModel.id == ViewModel.ScheduleOfDayListVDatas.LastOrDefault().id)
            {
                // A nonzero multiple of ten means every page so far came back full, so the next
                // page is requested with count / 10 as its number; for example, 20 loaded items
                // give LoadScheduleData(2, false).
                if (ViewModel.ScheduleOfDayListVDatas.Count > 0 && ViewModel.ScheduleOfDayListVDatas.Count % 10 == 0)
                {
                    await ViewModel.LoadScheduleData(ViewModel.ScheduleOfDayListVDatas.Count / 10, false);
                }
                else if (ViewModel.ScheduleOfDayListVDatas.Count < 10)
                {
                    // Fewer than ten items fit within one page, so no footer is shown at all.
                    ViewModel.IsFooterShow = false;
                }
                else
                {
                    // Any other count, such as 23, means the last page came back short, so the
                    // footer is shown with the fixed FooterLabel text.
                    ViewModel.IsFooterShow = true;
                    ViewModel.FooterLabel = "没有更多了";
                }
            }
        }

        /// <summary>
        /// Uneven rows let each card grow to fit its wrapped body text, and separators are off
        /// because each card draws its own border.
        /// </summary>
        public void InitCtrls()
        {
            OtherMessageList= UIFactory.BuildListView();
            OtherMessageList.IsPullToRefreshEnabled = true;
            OtherMessageList.HasUnevenRows = true;
            OtherMessageList.SeparatorVisibility = SeparatorVisibility.None;
        }

        /// <summary>
        /// One row: a white card with a title, a 1-unit divider, a wrapped body and a time line,
        /// framed by a gray 1-unit border inside outer padding.
        /// </summary>
        public class OtherMessageCell:ViewCell
        {
            private AbsoluteLayout rootAbsoLay;
            private StackLayout mainStackL;
            private StackLayout rootconV;
            private StackLayout borContV;
            private Grid borGirdV;
            private Grid rootGridV;
            private int m_MyProperty;
            private Label titleLab;
            private Label titileLineLab;
            private Label showTextLab;
            private Label timeLab;
            private Grid m_grid;
            private Frame m_frame;
            private double m_rotationValue;

            public AbsoluteLayout RootAbsoLay { get { return rootAbsoLay; } set { if (Equals(rootAbsoLay, value)) return; rootAbsoLay = value; OnPropertyChanged(); } }
            public StackLayout MainStackL { get { return mainStackL; } set { if (Equals(mainStackL, value)) return; mainStackL = value; OnPropertyChanged(); } }
            public StackLayout RootContV { get { return rootconV; } set { if (Equals(rootconV, value)) return; rootconV = value; OnPropertyChanged(); } }
            public StackLayout BorContV { get { return borContV; } set { if (Equals(borContV, value)) return; borContV = value; OnPropertyChanged(); } }
            public Grid BorGridV { get { return borGirdV; } set { if (Equals(borGirdV, value)) return; borGirdV = value; OnPropertyChanged(); } }
            public Grid RootGridV { get { return rootGridV; } set { if (Equals(rootGridV, value)) return; rootGridV = value; OnPropertyChanged(); } }
            public int MyProperty { get { return m_MyProperty; } set { if (m_MyProperty == value) return; m_MyProperty = value; OnPropertyChanged(); } }
            public Label TiteLab { get { return titleLab; } set { if (Equals(titleLab, value)) return; titleLab = value; OnPropertyChanged(); } }
            Label TitileLineLab { get { return titileLineLab; } set { if (Equals(titileLineLab, value)) return; titileLineLab = value; OnPropertyChanged(); } }
            public Label ShowTextLab { get { return showTextLab; } set { if (Equals(showTextLab, value)) return; showTextLab = value; OnPropertyChanged(); } }
            public Label TimeLab { get { return timeLab; } set { if (Equals(timeLab, value)) return; timeLab = value; OnPropertyChanged(); } }
            Grid grid { get { return m_grid; } set { if (Equals(m_grid, value)) return; m_grid = value; OnPropertyChanged(); } }


            public Frame frameLine { get { return m_frame; } set { if (Equals(m_frame, value)) return; m_frame = value; OnPropertyChanged(); } }
            public double RotationValue { get { return m_rotationValue; } set { if (m_rotationValue == value) return; m_rotationValue = value; OnPropertyChanged(); } }
            int ClickNumber;
            public OtherMessageCell()
            {
                // Order matters: the labels must exist before bindings are set on them and before
                // the layout places them, and View can only be set once RootContV has been built.
                InitCtrls();
                SetBindingsForCtrls();
                SetUIWithLayout();
                View = RootContV;
                // With the cell disabled, rows do not respond to taps or selection.
                IsEnabled = false;
            }
            void InitCtrls()
            {
                TiteLab = new Label
                {
                    TextColor = Color.FromHex("#333333"),
                    FontSize = 16,
                    Margin = new Thickness(6, 5, 5, 5),
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation,
                    BackgroundColor = Color.White
                };
                // Has no text; its height of 1 and gray background make it a horizontal divider
                // between title and body.
                TitileLineLab = new Label
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    BackgroundColor = Color.FromHex("#dedfe0"),
                    HeightRequest=1
                };
                // WordWrap lets a long body run over several lines, while the title above is cut
                // off at its tail.
                ShowTextLab = new Label
                {
                    Margin = new Thickness(5, 5, 5, 5),
                    TextColor = Color.FromHex("#afafaf"),
                    FontSize = 16,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalTextAlignment = TextAlignment.Center,
                    LineBreakMode = LineBreakMode.WordWrap,
                    BackgroundColor = Color.White,
                };
                // EndAndExpand and StartAndExpand keep the time at the bottom-left of its
                // horizontal row.
                TimeLab = new Label
                {
                    Margin = new Thickness(6, 0, 0, 5),
                    TextColor = Color.FromHex("#ffa509"),
                    FontSize = 16,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    BackgroundColor = Color.White

                };

            }

            /// <summary>
            /// Nests the labels three deep: MainStackL inside BorContV inside RootContV. BorContV's
            /// 1-unit padding over a gray background shows around the white MainStackL as a border.
            /// RootContV's 15/10 padding sets cards apart from each other and from the screen
            /// edges.
            /// </summary>
            void SetUIWithLayout()
            {
                //1
                MainStackL = new StackLayout
                {
                    Padding = new Thickness(0, 10, 0, 10),
                    BackgroundColor = Color.White,
                    Spacing = 0,
                    Children =
                {
                    TiteLab,TitileLineLab,ShowTextLab,
                    new StackLayout
                    {
                        HorizontalOptions =LayoutOptions.FillAndExpand,
                        Orientation =StackOrientation.Horizontal,
                        Children={TimeLab}
                    }
                }
                };
                //2
                BorContV = new StackLayout
                {
                    Children = { MainStackL },
                    BackgroundColor= Color.FromHex("#afafaf"),
                    Padding=new Thickness(1,1,1,1),
                    HorizontalOptions=LayoutOptions.FillAndExpand,
                    VerticalOptions=LayoutOptions.FillAndExpand
                };
                //3根容器
                RootContV = new StackLayout
                {
                    Children = { BorContV },
                    Padding = new Thickness(15, 10, 15, 10),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions =LayoutOptions.FillAndExpand,
                    Margin=new Thickness(1,1,1,1)
                };
            }

            void SetBindingsForCtrls()
            {
                // Each lambda path resolves against the cell's BindingContext, which the ListView
                // sets to the item of that row.
                TiteLab.SetBinding(Label.TextProperty, (SystemOfAnnouncementModel m) => m.title);
                if (Device.RuntimePlatform == Device.iOS)
                {
                    ShowTextLab.SetBinding(Label.TextProperty, (SystemOfAnnouncementModel m) => m.body);
                }
                else
                {
                    ShowTextLab.SetBinding(Label.TextProperty, (SystemOfAnnouncementModel m) => m.body);

                }
                // The time value is shown as it comes from the model, with no formatting here.
                TimeLab.SetBinding(Label.TextProperty, (SystemOfAnnouncementModel m) => m.time);

            }



        }
    }
}
