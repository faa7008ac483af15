/*
 * Builds a Xamarin.Forms detail page from code: a title area from the base page, a status block, a
 * grid of label/value rows, and a list of progress entries. The constructor fixes the order:
 * controls are created, their Text bindings are attached, then they are arranged into nested
 * layouts whose root becomes the page content. Every displayed value, both tap commands and the
 * list items come from bindings typed against ReportDetailPageModel, so they resolve against
 * whatever BindingContext the page receives. The page itself holds no data; it only keeps
 * references to the controls it builds.
 */
using FenviVex.Common;
using FenviVex.PageModels.NewHouse;
using Xamarin.Forms;

namespace FenviVex.Pages.NewHouse
{
    public class ReportDetailPage : BaseContentPage
    {
        #region -- preperty ctrl--

        /// <summary>
        /// Backing field for the status text label. Every property in this region follows the same
        /// pattern: the setter compares with Equals, which for these control types means the same
        /// instance, and raises OnPropertyChanged only when a different control is assigned, so
        /// reassigning the same control is silently ignored.
        /// </summary>
        private Label reportStateLab;
        public Label ReportStateLab
        {
            set
            {
                if (Equals(reportStateLab, value)) return;
                reportStateLab = value;
                OnPropertyChanged(nameof(ReportStateLab));
            }
            get
            {
                return reportStateLab;
            }
        }

        private Label timeLab;
        public Label TimeLab
        {
            set
            {
                if (Equals(timeLab, value)) return;
                timeLab = value;
                OnPropertyChanged(nameof(TimeLab));
            }
            get
            {
                return timeLab;
            }
        }

        private Label offReasonLab;
        public Label OffReasonLab
        {
            set
            {
                if (Equals(offReasonLab, value)) return;
                offReasonLab = value;
                OnPropertyChanged(nameof(OffReasonLab));
            }
            get
            {
                return offReasonLab;
            }
        }

        private Label reportNumberLab;
        public Label ReportNumberLab
        {
            set
            {
                if (Equals(reportNumberLab, value)) return;
                reportNumberLab = value;
                OnPropertyChanged(nameof(ReportNumberLab));
            }
            get
            {
                return reportNumberLab;
            }
        }

        private Label houseNameLab;
        public Label HouseNameLab
        {
            set
            {
                if (Equals(houseNameLab, value)) return;
                houseNameLab = value;
                OnPropertyChanged(nameof(HouseNameLab));
            }
            get
            {
                return houseNameLab;
            }
        }

        private Label houseTypeLab;
        public Label HouseTypeLab
        {
            set
            {
                if (Equals(houseTypeLab, value)) return;
                houseTypeLab = value;
                OnPropertyChanged(nameof(HouseTypeLab));
            }
            get
            {
                return houseTypeLab;
            }
        }

        private Label doSeeHouseSourceLab;
        public Label DoSeeHouseSourceLab
        {
            set
            {
                if (Equals(doSeeHouseSourceLab, value)) return;
                doSeeHouseSourceLab = value;
                OnPropertyChanged(nameof(DoSeeHouseSourceLab));
            }
            get
            {
                return doSeeHouseSourceLab;
            }
        }

        private Label coustomNameLab;
        public Label CoustomNameLab
        {
            set
            {
                if (Equals(coustomNameLab, value)) return;
                coustomNameLab = value;
                OnPropertyChanged(nameof(CoustomNameLab));
            }
            get
            {
                return coustomNameLab;
            }
        }

        private Label protectTimeLab;
        public Label ProtectTimeLab
        {
            set
            {
                if (Equals(protectTimeLab, value)) return;
                protectTimeLab = value;
                OnPropertyChanged(nameof(ProtectTimeLab));
            }
            get
            {
                return protectTimeLab;
            }
        }

        private Label mangerNameLab;
        public Label MangerNameLab
        {
            set
            {
                if (Equals(mangerNameLab, value)) return;
                mangerNameLab = value;
                OnPropertyChanged(nameof(MangerNameLab));
            }
            get
            {
                return mangerNameLab;
            }
        }

        /// <summary>
        /// Two separate phone icons are needed because a view can have only one parent. Each sits
        /// in its own grid row and carries its own tap command.
        /// </summary>
        private Image phoneIngV1;
        public Image PhoneIngV1
        {
            set
            {
                if (Equals(phoneIngV1, value)) return;
                phoneIngV1 = value;
                OnPropertyChanged(nameof(PhoneIngV1));
            }
            get
            {
                return phoneIngV1;
            }
        }

        private Image phoneIngV2;
        public Image PhoneIngV2
        {
            set
            {
                if (Equals(phoneIngV2, value)) return;
                phoneIngV2 = value;
                OnPropertyChanged(nameof(PhoneIngV2));
            }
            get
            {
                return phoneIngV2;
            }
        }

        /// <summary>
        /// List of progress entries. It is created in InitCtrls and placed at the bottom of the
        /// page by SetLayouts.
        /// </summary>
        private ListView showPPLisV;
        public ListView ShowPPLisV
        {
            set
            {
                if (Equals(showPPLisV, value)) return;
                showPPLisV = value;
                OnPropertyChanged(nameof(ShowPPLisV));
            }
            get
            {
                return showPPLisV;
            }
        }

        /// <summary>
        /// The layout properties below are private, yet they still raise OnPropertyChanged like the
        /// public control properties. RootStackLay is the one that the constructor places into the
        /// page content.
        /// </summary>
        private StackLayout rootStackLay;
        private StackLayout RootStackLay
        {
            set
            {
                if (Equals(rootStackLay, value)) return;
                rootStackLay = value;
                OnPropertyChanged(nameof(RootStackLay));
            }
            get
            {
                return rootStackLay;
            }
        }

        private StackLayout topStackLay;
        private StackLayout TopStackLay
        {
            set
            {
                if (Equals(topStackLay, value)) return;
                topStackLay = value;
                OnPropertyChanged(nameof(TopStackLay));
            }
            get
            {
                return topStackLay;
            }
        }

        private StackLayout centerMessageSLay;
        private StackLayout CenterMessageSLay
        {
            set
            {
                if (Equals(centerMessageSLay, value)) return;
                centerMessageSLay = value;
                OnPropertyChanged(nameof(CenterMessageSLay));
            }
            get
            {
                return centerMessageSLay;
            }
        }

        private StackLayout bottomProssStackL;
        private StackLayout BottomProssStackL
        {
            set
            {
                if (Equals(bottomProssStackL, value)) return;
                bottomProssStackL = value;
                OnPropertyChanged(nameof(BottomProssStackL));
            }
            get
            {
                return bottomProssStackL;
            }
        }

        #endregion

        /// <summary>
        /// The call order matters. InitCtrls must run before SetBindingForCtrls and SetLayouts,
        /// because both use the label properties, which stay null until then. SetLayouts must run
        /// before Content is assigned, because RootStackLay is built there.
        /// </summary>
        public ReportDetailPage() : base()
        {
            this.TitleName = "报备详情";
            // Set before InitTitleLayout is called, so it is in place when the title layout is
            // initialised.
            this.titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            this.BackgroundColor = Color.White;
            InitCtrls();
            SetBindingForCtrls();
            SetLayouts();
            // Spacing 0 keeps the base title layout and the page body directly adjacent, with no
            // gap between them.
            StackLayout stackLayout = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                  baseLayout,
                  RootStackLay
                }
            };
            this.Content = stackLayout;
        }

        /// <summary>
        /// Creates every control and attaches the two tap commands and the list source. The Text
        /// bindings of the labels are attached separately in SetBindingForCtrls.
        /// </summary>
        public void InitCtrls()
        {
            // The status text is right-aligned so it sits against the date label that follows it
            // in the same horizontal row.
            this.ReportStateLab = new Label
            {
                TextColor = Color.Red,
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.TimeLab = new Label
            {
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 12
            };
            this.OffReasonLab = new Label
            {
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            // Each CreateBlackLabel call returns a new instance. Per-label tweaks such as Margin
            // or VerticalTextAlignment are applied afterwards and affect only that label.
            this.ReportNumberLab = CreateBlackLabel();
            this.HouseNameLab = CreateBlackLabel();
            // The grid uses RowSpacing 0, so this top margin of 12 is the only gap between rows 0,
            // 1 and 2. The key labels in those rows use LayoutOptions.End so they line up with the
            // bottom of the value rather than with its margin.
            this.HouseNameLab.Margin = new Thickness(0, 12, 0, 0);
            this.HouseTypeLab = CreateBlackLabel();
            this.HouseTypeLab.Margin = new Thickness(0, 12, 0, 0);
            // Starts hidden. Nothing in this class sets IsVisible again, so it appears only if
            // something else changes it.
            this.DoSeeHouseSourceLab = new Label
            {
                IsVisible = false,
                Text = "查看房源",
                TextColor = Color.FromHex("#ffa509"),
                FontSize = 14,
                HorizontalTextAlignment = TextAlignment.End,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.End
            };
            // The tap command binds to DoSeeHouseSourceGerComm on the page model. It resolves only
            // once a BindingContext of that type is present.
            var lecomm = new TapGestureRecognizer();
            lecomm.SetBinding<ReportDetailPageModel>(TapGestureRecognizer.CommandProperty, m => m.DoSeeHouseSourceGerComm);
            this.DoSeeHouseSourceLab.GestureRecognizers.Add(lecomm);
            this.CoustomNameLab = CreateBlackLabel();
            // Start alignment here, together with VerticalOptions.Start on the phone icons, keeps
            // the name text and the icon aligned at the top of their shared row.
            this.CoustomNameLab.VerticalTextAlignment = TextAlignment.Start;
            this.ProtectTimeLab = CreateBlackLabel();
            this.ProtectTimeLab.VerticalTextAlignment = TextAlignment.Start;
            this.MangerNameLab = CreateBlackLabel();
            this.MangerNameLab.VerticalTextAlignment = TextAlignment.Start;
            this.PhoneIngV1 = new Image
            {
                Source = "phone.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start,
            };
            this.PhoneIngV2 = new Image
            {
                Source = "phone.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            // PhoneIngV1 runs DOCallingCommWithCoutom and PhoneIngV2 runs DOCallingCommWithManger.
            // Swapping the recognizers would swap which call each icon starts.
            var comm = new TapGestureRecognizer();
            comm.SetBinding<ReportDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.DOCallingCommWithCoutom);
            this.PhoneIngV1.GestureRecognizers.Add(comm);
            var commV2 = new TapGestureRecognizer();
            commV2.SetBinding<ReportDetailPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.DOCallingCommWithManger);
            this.PhoneIngV2.GestureRecognizers.Add(commV2);
            // Pull-to-refresh is turned off and uneven rows are allowed, so each ReportRroessCell
            // takes its own measured height. ItemsView<Cell>.ItemsSourceProperty is the bindable
            // property that ListView inherits for its items.
            this.ShowPPLisV = UIFactory.BuildListView();
            this.ShowPPLisV.IsPullToRefreshEnabled = false;
            this.ShowPPLisV.HasUnevenRows = true;
            this.ShowPPLisV.ItemTemplate = new DataTemplate(typeof(Control.ReportRroessCell));
            this.ShowPPLisV.SetBinding<ReportDetailPageModel>(ItemsView<Cell>.ItemsSourceProperty, vm => vm.ShowPPLisVData);
        }

        /// <summary>
        /// Assembles the controls into four stacked sections: status, details grid, progress
        /// heading and progress list. Thin BoxViews act as separators between them. The result is
        /// stored in RootStackLay, which the constructor then uses.
        /// </summary>
        public void SetLayouts()
        {
            // The stop-reason row is a separate StackLayout so its whole row, key label included,
            // can be hidden through the StopVisible binding.
            var offReasonStackLay = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateDefaultLabel("终止原因：", LayoutOptions.Center),
                    OffReasonLab
                }
            };
            offReasonStackLay.SetBinding<ReportDetailPageModel>(VisualElement.IsVisibleProperty, vm => vm.StopVisible);
            this.TopStackLay = new StackLayout
            {
                Padding = new Thickness(12, 12, 12, 12),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            new StackLayout
                            {
                                // Spacing 0 places the key label, the status text and the date
                                // label directly next to each other in one horizontal line.
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand,
                                Spacing = 0,
                                Orientation = StackOrientation.Horizontal,
                                Children =
                                {
                                    CreateDefaultLabel("报备状态： ", LayoutOptions.Center),
                                    ReportStateLab,
                                    TimeLab
                                }
                            },
                            offReasonStackLay
                        }
                    }
                }
            };
            // The grid has three columns and six rows. The key labels and their values each use an
            // Auto column, and the Star column takes the remaining width. Because it is Star, the
            // EndAndExpand options on the link label and the phone icons push them to the right
            // edge.
            var gridLay = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnDefinitions = new ColumnDefinitionCollection
                { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = new GridLength(1,GridUnitType.Star) } },
                RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto },
                new RowDefinition { Height = GridLength.Auto }
            }
            };
            // Children.Add(view, left, top) takes the column first and then the row. For example,
            // (PhoneIngV1, 2, 3) puts the first phone icon in the third column of the
            // customer-name row.
            gridLay.Children.Add(CreateDefaultLabel("报备编号：", LayoutOptions.End), 0, 0);
            gridLay.Children.Add(ReportNumberLab, 1, 0);

            gridLay.Children.Add(CreateDefaultLabel("项目名称：", LayoutOptions.End), 0, 1);
            gridLay.Children.Add(HouseNameLab, 1, 1);
            gridLay.Children.Add(CreateDefaultLabel("项目类型：", LayoutOptions.End), 0, 2);
            gridLay.Children.Add(HouseTypeLab, 1, 2);
            // The link label shares row 1 with the project name, in the third column.
            gridLay.Children.Add(DoSeeHouseSourceLab, 2, 1);
            // The rows from here on use Center for their key labels instead of End, because their
            // value labels have no top margin.
            gridLay.Children.Add(CreateDefaultLabel("客户姓名：", LayoutOptions.Center), 0, 3);
            gridLay.Children.Add(CoustomNameLab, 1, 3);
            gridLay.Children.Add(PhoneIngV1, 2, 3);

            gridLay.Children.Add(CreateDefaultLabel("保护日期：", LayoutOptions.Center), 0, 4);
            gridLay.Children.Add(ProtectTimeLab, 1, 4);

            gridLay.Children.Add(CreateDefaultLabel("案场经理：", LayoutOptions.Center), 0, 5);
            gridLay.Children.Add(MangerNameLab, 1, 5);
            gridLay.Children.Add(PhoneIngV2, 2, 5);
            // The bottom margin of 10 separates the grid from the separator that follows. Padding
            // gives the grid 12 units of left and right inset.
            CenterMessageSLay = new StackLayout
            {
                Padding = new Thickness(12, 13, 12, 0),
                Margin = new Thickness(0, 0, 0, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { gridLay }
            };
            // Only left padding is applied, so the progress cells can extend to the right edge of
            // the page.
            BottomProssStackL = new StackLayout
            {
                Padding = new Thickness(12, 0, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { ShowPPLisV }
            };
            // The order of the children here is the top-to-bottom order on screen: status, a
            // 0.5-high separator, the grid, a 1-high separator, the heading, another separator,
            // then the list.
            this.RootStackLay = new StackLayout
            {
                Spacing = 0,
                Children =
                {
                    TopStackLay,
                    new BoxView
                    {
                        HeightRequest=0.5,
                        BackgroundColor = Color.FromHex("#eeeeee"),
                        HorizontalOptions=LayoutOptions.FillAndExpand
                    },
                    CenterMessageSLay,
                    new BoxView
                    {
                        HeightRequest=1,
                        BackgroundColor = Color.FromHex("#eeeeee"),
                        HorizontalOptions=LayoutOptions.FillAndExpand
                    },
                    new StackLayout
                    {
                        VerticalOptions=LayoutOptions.FillAndExpand,
                        HeightRequest=60,
                        Padding = new Thickness(12,0,12,0),
                        Children =
                        {
                            new Label
                            {
                                // With a HeightRequest of 60 on the parent, the margins of 11
                                // above and below leave about 38 units for the centred heading
                                // text.
                                Margin = new Thickness(0,11,0,11),
                                Text = "报备进度",
                                FontSize = 14,
                                VerticalTextAlignment = TextAlignment.Center,
                                TextColor = Color.FromHex("#333333"),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                VerticalOptions = LayoutOptions.FillAndExpand
                            }
                        }
                    }, 
                    new BoxView
                    {
                        Margin= new Thickness(0,0,0,10),
                        HeightRequest=1,
                        BackgroundColor = Color.FromHex("#eeeeee"),
                        HorizontalOptions=LayoutOptions.FillAndExpand
                    },
                    BottomProssStackL
                }
            };
        }

        /// <summary>
        /// Binds each value label's Text to a string property on the page model. It assumes
        /// InitCtrls has already run; otherwise every call here dereferences null.
        /// </summary>
        public void SetBindingForCtrls()
        {
            ReportStateLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.ReportStateStr);
            TimeLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.TimeStr);
            OffReasonLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.OffReasonStr);
            ReportNumberLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.ReportNumberStr);
            HouseNameLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.HouseNameStr);
            HouseTypeLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.HouseTypeStr);
            CoustomNameLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.CoustomNameStr);
            ProtectTimeLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.ProtectTimeStr);
            MangerNameLab.SetBinding<ReportDetailPageModel>(Label.TextProperty, m => m.MangerNameStr);
        }

        /// <summary>
        /// Creates a grey, size-14 key label. The caller picks its vertical placement: End or
        /// Center, depending on whether the value beside it has a top margin.
        /// </summary>
        public Label CreateDefaultLabel(string text, LayoutOptions VertLayout)
        {
            var lab = new Label
            {
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 14,
                Text = text,
                VerticalOptions = VertLayout
            };

            return lab;
        }

        /// <summary>
        /// Creates a dark, size-14 value label, vertically centred and left-aligned. Callers adjust
        /// margin and text alignment on the returned instance.
        /// </summary>
        public Label CreateBlackLabel()
        {
            var returnLab = new Label
            {
                TextColor = Color.FromHex("#333333"),
                FontSize = 14,
                VerticalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Start,
            };
            return returnLab;
        }
    }
}
