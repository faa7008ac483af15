/*
 * Builds a list cell that shows one ReportHistory item as a grid of captions and values, with tap
 * targets that call commands on that same item. The constructor first creates the value labels and
 * most gestures (InitCtrs), then binds them to ReportHistory members (SetBindings), then builds a
 * Grid around them and sets it as the cell's View. That order matters because the two later steps
 * read controls that only the first step creates. Every value comes through a binding, so the cell
 * shows whatever item becomes its binding context, and each gesture passes that item as its
 * command parameter.
 */
namespace FenviVex.Control
{
    using FenviVex.Common;
    using FenviVex.Services;
    using Xamarin.Forms;

    public class ReportHistoryCell : ViewCell
    {
        #region
        /// <summary>
        /// The value controls stay null until InitCtrs assigns them, except the two phone
        /// recognizers, which the constructor creates while it builds the grid.
        /// </summary>
        private Label _PublishDateLabel;

        private TapGestureRecognizer _ReportDetailGesture;
        private Label _ClientNameLabel;

        private Label _ReportStatuLabel;

        private Label _ProjectNameLabel;

        private Label _DateOfProtectionLabel;

        private Label _CaseManagerLabel;

        /// <summary>
        /// HouseTypeLabel is a LabelBorder rather than a Label, so SetBindings binds it through
        /// LabelBorder's LabelText, IsVisible and TintColor properties instead of Label.Text.
        /// </summary>
        private LabelBorder _HouseTypeLabel;

        private Label _ReportResultLabel;

        private Label _CheckHouseSourceLabel;

        private TapGestureRecognizer _ClientPhoneGesture;

        private TapGestureRecognizer _SiteManagerPhoneGesture;

        /// <summary>
        /// This recognizer drives CheckHouseSourceLabel and is created and bound entirely in
        /// InitCtrs.
        /// </summary>
        private TapGestureRecognizer _CheckHouseSouseTapGer;
          
        /// <summary>
        /// Each property below follows the same pattern: the setter returns early when Equals
        /// treats the new value as the current one, so reassigning the same control raises no
        /// PropertyChanged. Otherwise it stores the value and raises PropertyChanged with the
        /// property's name.
        /// </summary>
        public Label PublishDateLabel
        {
            get
            {
                return _PublishDateLabel;
            }
            set
            {
                if (Equals(_PublishDateLabel, value))
                    return;
                _PublishDateLabel = value;
                this.OnPropertyChanged("PublishDateLabel");
            }
        }

        public Label ClientNameLabel
        {
            get
            {
                return _ClientNameLabel;
            }
            set
            {
                if (Equals(_ClientNameLabel, value))
                    return;
                _ClientNameLabel = value;
                this.OnPropertyChanged("ClientNameLabel");
            }
        }

        public Label ReportStatuLabel
        {
            get
            {
                return _ReportStatuLabel;
            }
            set
            {
                if (Equals(_ReportStatuLabel, value))
                    return;
                _ReportStatuLabel = value;
                this.OnPropertyChanged("ReportStatuLabel");
            }
        }

        public Label ProjectNameLabel
        {
            get
            {
                return _ProjectNameLabel;
            }
            set
            {
                if (Equals(_ProjectNameLabel, value))
                    return;
                _ProjectNameLabel = value;
                this.OnPropertyChanged("ProjectNameLabel");
            }
        }

        public Label DateOfProtectionLabel
        {
            get
            {
                return _DateOfProtectionLabel;
            }
            set
            {
                if (Equals(_DateOfProtectionLabel, value))
                    return;
                _DateOfProtectionLabel = value;
                this.OnPropertyChanged("DateOfProtectionLabel");
            }
        }

        public Label CaseManagerLabel
        {
            get
            {
                return _CaseManagerLabel;
            }
            set
            {
                if (Equals(_CaseManagerLabel, value))
                    return;
                _CaseManagerLabel = value;
                this.OnPropertyChanged("CaseManagerLabel");
            }
        }

        public LabelBorder HouseTypeLabel
        {
            get
            {
                return _HouseTypeLabel;
            }
            set
            {
                if (Equals(_HouseTypeLabel, value))
                    return;
                _HouseTypeLabel = value;
                this.OnPropertyChanged("HouseTypeLabel");
            }
        }

        public Label ReportResultLabel
        {
            get
            {
                return _ReportResultLabel;
            }
            set
            {
                if (Equals(_ReportResultLabel, value))
                    return;
                _ReportResultLabel = value;
                this.OnPropertyChanged("ReportResultLabel");
            }
        }

        public Label CheckHouseSourceLabel
        {
            get
            {
                return _CheckHouseSourceLabel;
            }
            set
            {
                if (Equals(_CheckHouseSourceLabel, value))
                    return;
                _CheckHouseSourceLabel = value;
                this.OnPropertyChanged("CheckHouseSourceLabel");
            }
        }

        /// <summary>
        /// Assigning a new recognizer here after construction only replaces the field: the one
        /// already added to the header StackLayout stays attached to it.
        /// </summary>
        public TapGestureRecognizer ReportDetailGesture
        {
            get
            {
                return _ReportDetailGesture;
            }
            set
            {
                if (Equals(_ReportDetailGesture, value))
                    return;
                _ReportDetailGesture = value;
                this.OnPropertyChanged("ReportDetailGesture");
            }
        }

        public TapGestureRecognizer ClientPhoneGesture
        {
            get
            {
                return _ClientPhoneGesture;
            }
            set
            {
                if (Equals(_ClientPhoneGesture, value))
                    return;
                _ClientPhoneGesture = value;
                this.OnPropertyChanged("ClientPhoneGesture");
            }
        }

        public TapGestureRecognizer SiteManagerPhoneGesture
        {
            get
            {
                return _SiteManagerPhoneGesture;
            }
            set
            {
                if (Equals(_SiteManagerPhoneGesture, value))
                    return;
                _SiteManagerPhoneGesture = value;
                this.OnPropertyChanged("SiteManagerPhoneGesture");
            }
        }

        public TapGestureRecognizer CheckHouseSouseTapGer
        {
            get
            {
                return _CheckHouseSouseTapGer;
            }
            set
            {
                if (Equals(_CheckHouseSouseTapGer, value))
                    return;
                _CheckHouseSouseTapGer = value;
                this.OnPropertyChanged("CheckHouseSouseTapGer");
            }
        }
        #endregion

        public ReportHistoryCell()
        {
            // InitCtrs must run before SetBindings and before the grid is built, because both
            // dereference the labels and ReportDetailGesture, which stay null until InitCtrs
            // assigns them.
            InitCtrs();
            SetBindings();
            // There are five columns: 15-wide gutters at 0 and 4, an Auto caption column 1, a star
            // column 2 that takes the remaining width, and an Auto column 3 for right-hand items.
            // There are seven rows: header 0 (45 high), divider 1, client block 2, project block
            // 3, divider 4, site row 5 (45 high), and a 10-high grey BoxView in row 6 that spaces
            // one cell from the next. In {view, column, row} entries the column comes first, so
            // {PublishDateLabel,2,0} is column 2, row 0.
            var grid = new Grid
            {
                RowSpacing=0,
                ColumnDefinitions = new ColumnDefinitionCollection{
                    new ColumnDefinition{ Width= new GridLength(15)},
                    new ColumnDefinition{ Width=GridLength.Auto},
                    new ColumnDefinition{ Width=new GridLength(1,GridUnitType.Star)},
                    new ColumnDefinition{ Width=GridLength.Auto},
                    new ColumnDefinition{ Width= new GridLength(15)},
                },
                RowDefinitions = new RowDefinitionCollection{
                     new RowDefinition{Height=new GridLength(45)},
                     new RowDefinition{Height=GridLength.Auto},
                     new RowDefinition{Height=GridLength.Auto},
                     new RowDefinition{Height=GridLength.Auto},
                     new RowDefinition{Height=GridLength.Auto},
                     new RowDefinition{Height=new GridLength(45)},
                     new RowDefinition{Height=GridLength.Auto},
                },
                Children =
                {
                    //提交时间
                    {CreateDefaultLabel("提交时间"),1,0 },
                   {PublishDateLabel,2,0 },

                   { new StackLayout
                        {
                            // This is the right side of the header, in column 3 of row 0. The
                            // recognizer is added to the StackLayout, so a tap on either
                            // ReportResultLabel or the arrow image fires ReportDetailCommand.
                            Children={ReportResultLabel,new  Image { Source = "nextPage.png",VerticalOptions = LayoutOptions.Center } },
                                       Orientation = StackOrientation.Horizontal
                               }.Set(c=>c.GestureRecognizers.Add(ReportDetailGesture)),3,0 },
                    UIFactory.CreateHorLine().Set(Grid.SetColumn,0).Set(Grid.SetRow,1).Set(Grid.SetColumnSpan,5),
                    //客户姓名
                    new StackLayout()
                    {
                        Spacing=0,
                        Children =
                        {
                            new StackLayout{
                                // Each caption comes from CreateDefaultLabel and its value from a
                                // bound label. This two-line block spans columns 1–2 of row 2,
                                // which leaves column 3 free for the phone icon at the row's top.
                                Children={CreateDefaultLabel("客户名称:"),ClientNameLabel},
                                Orientation = StackOrientation.Horizontal,
                                Margin=new Thickness(0,15,0,0)
                            },
                            new StackLayout{
                                Children={CreateDefaultLabel("报单状态:"),ReportStatuLabel},
                                Orientation = StackOrientation.Horizontal,
                                Margin=new Thickness(0,15,0,0)
                            },
                        }
                    }.Set(Grid.SetColumn,1).Set(Grid.SetRow,2).Set(Grid.SetColumnSpan,2),
                    //客户手机
                    new Image { VerticalOptions = LayoutOptions.Start,Margin=new Thickness(0,6,0,0),Source = "phone.png",HorizontalOptions=LayoutOptions.EndAndExpand,
                    }.Set(Grid.SetColumn,3).Set(Grid.SetRow,2)
                     .Set(c=>
                     {
                         // The client phone recognizer is created here rather than in InitCtrs, so
                         // ClientPhoneGesture is null until the grid initializer reaches this
                         // point. Its bindings are set before it is attached to the icon.
                         ClientPhoneGesture = new TapGestureRecognizer();
                         ClientPhoneGesture.SetBinding<ReportHistory>(TapGestureRecognizer.CommandProperty, m => m.ClientPhoneCommand);
                         // Binding(".") binds to the binding context itself, so the command
                         // receives the whole ReportHistory item rather than one of its members.
                         ClientPhoneGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                         c.GestureRecognizers.Add(ClientPhoneGesture);
                     }),
                    //项目名称
                    new StackLayout{
                        Children =
                        {
                            new StackLayout{
                                // The house-type badge and the CheckHouseSourceLabel link share
                                // the project-name line, and the badge is hidden whenever the
                                // item's HouseTypeVisible is false. This block spans columns 1–3
                                // because no icon sits beside it, and the 15 bottom margin on the
                                // date line pads it from the divider in row 4.
                                Children={CreateDefaultLabel("项目名称:"),ProjectNameLabel,HouseTypeLabel,CheckHouseSourceLabel},
                                Orientation = StackOrientation.Horizontal,
                                Margin=new Thickness(0,15,0,0)
                            },
                            new StackLayout{
                                Children={CreateDefaultLabel("保护日期:"),DateOfProtectionLabel},
                                Orientation = StackOrientation.Horizontal,
                                Margin=new Thickness(0,15,0,15)
                            }
                        },
                        Spacing=0
                    }.Set(Grid.SetColumn,1).Set(Grid.SetRow,3).Set(Grid.SetColumnSpan,3),
                    UIFactory.CreateHorLine().Set(Grid.SetColumn,0).Set(Grid.SetRow,4).Set(Grid.SetColumnSpan,5),
                    //案场经理
                    {CreateDefaultLabel("案场经理:"),1,5 },
                    {CaseManagerLabel,2,5 },
                    new Image { VerticalOptions=LayoutOptions.Center,Source = "phone.png",HorizontalOptions=LayoutOptions.EndAndExpand,
                    }.Set(Grid.SetColumn,3).Set(Grid.SetRow,5).Set(c=>
                    {
                        // The site phone icon follows the same pattern as the client phone icon,
                        // bound to SiteManagerPhoneCommand with the item as parameter. It is
                        // centred in the fixed 45-high row 5 beside CaseManagerLabel.
                        SiteManagerPhoneGesture = new TapGestureRecognizer();
                        SiteManagerPhoneGesture.SetBinding<ReportHistory>(TapGestureRecognizer.CommandProperty, m => m.SiteManagerPhoneCommand);
                        SiteManagerPhoneGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                        c.GestureRecognizers.Add(SiteManagerPhoneGesture);
                    }),
                    new BoxView{HeightRequest=10,BackgroundColor=Color.FromHex("#eeeeee")}.Set(Grid.SetColumn,0).Set(Grid.SetRow,6).Set(Grid.SetColumnSpan,5),
                }
            };
            for (int x = 0; x < 5; x++)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            // The grid is handed to the cell last, once every child and recognizer exists. The
            // bound values appear when the cell's binding context is set to a ReportHistory item.
            View = grid;
        }

        /// <summary>
        /// Each binding names a ReportHistory member through an expression. Values are read from
        /// the cell's binding context when that context is set, not when these calls run.
        /// </summary>
        private void SetBindings()
        {
            PublishDateLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.PublishDate);
            ClientNameLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.ClientName);
            ReportStatuLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.ReportStatu);
            ProjectNameLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.ProjectName);
            DateOfProtectionLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.DateOfProtection);
            CaseManagerLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.CaseManager);
            ReportResultLabel.SetBinding<ReportHistory>(Label.TextProperty, m => m.ReportResult);
            // HouseTypeLabel takes three values from the item: its text, whether it is shown at
            // all, and its tint. The badge's appearance therefore depends entirely on the bound
            // item.
            HouseTypeLabel.SetBinding<ReportHistory>(LabelBorder.LabelTextProperty, m => m.HouseType);
            HouseTypeLabel.SetBinding<ReportHistory>(LabelBorder.IsVisibleProperty, m => m.HouseTypeVisible);
            HouseTypeLabel.SetBinding<ReportHistory>(LabelBorder.TintColorProperty, m => m.HouseTypeColor);
            // ReportDetailGesture is bound here but created at the end of InitCtrs, which is why
            // the constructor calls InitCtrs first.
            ReportDetailGesture.SetBinding<ReportHistory>(TapGestureRecognizer.CommandProperty, m => m.ReportDetailCommand);
            ReportDetailGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
        }

        /// <summary>
        /// Creates every value control except the two phone recognizers. Most labels share
        /// CreateLabel's style, while HouseTypeLabel, ReportResultLabel and CheckHouseSourceLabel
        /// get their own settings. Assigning through the properties raises PropertyChanged once per
        /// control.
        /// </summary>
        private void InitCtrs()
        {
            PublishDateLabel = CreateLabel();
            ClientNameLabel = CreateLabel();
            ReportStatuLabel = CreateLabel();
            ProjectNameLabel = CreateLabel();
            DateOfProtectionLabel = CreateLabel();
            CaseManagerLabel = CreateLabel();
            // CaseManagerLabel sits directly in row 5's fixed 45-high cell rather than in a
            // StackLayout, so it gets its own vertical option there.
            CaseManagerLabel.VerticalOptions = LayoutOptions.CenterAndExpand;
            HouseTypeLabel = new LabelBorder { Margin = new Thickness(25, 0, 0, 0), VerticalOptions = LayoutOptions.Center };
            ReportResultLabel = new Label { TextColor = Color.FromHex("#ff1a09"), FontSize = 14, HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center };

            // CheckHouseSourceLabel has fixed text and no text binding. Its recognizer is wired
            // here rather than in SetBindings, passing the item as parameter like the other
            // gestures.
            CheckHouseSourceLabel = new Label { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Center, TextColor = Color.FromHex("#ffa509"), FontSize = 12, Text = "查看房源" };
            CheckHouseSouseTapGer = new TapGestureRecognizer();
            CheckHouseSourceLabel.GestureRecognizers.Add(CheckHouseSouseTapGer);
            CheckHouseSouseTapGer.SetBinding<ReportHistory>(TapGestureRecognizer.CommandProperty, m => m.CheckHouseSouseTapGerCommand);
            CheckHouseSouseTapGer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            // This recognizer is created last in InitCtrs, but still before SetBindings binds it
            // and before the grid attaches it.
            ReportDetailGesture = new TapGestureRecognizer();
        }
        /// <summary>
        /// Returns the caption style: grey 14-point text, vertically centred, used for every fixed
        /// caption in the grid.
        /// </summary>
        public Label CreateDefaultLabel(string text)
        {
            return new Label { TextColor = Color.FromHex("#afafaf"), FontSize = 14, Text = text, VerticalOptions = LayoutOptions.Center };
        }

        /// <summary>
        /// Returns the value style: dark 14-point text cut at the end with an ellipsis when it is
        /// too long. This keeps a long name on one line instead of wrapping and growing the row.
        /// </summary>
        public Label CreateLabel()
        {
            return new Label { TextColor = Color.FromHex("#333333"), FontSize = 14, VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.TailTruncation };
        }
    }
}
