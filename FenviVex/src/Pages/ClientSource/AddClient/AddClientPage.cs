/*
 * Builds a Xamarin.Forms data-entry page for a client and up to two extra contacts, and binds
 * every input to an AddClientPageModel through property-name strings. The constructor builds the
 * title bar first. InitControl then creates three sections of the same shape, and SetBinding wires
 * them to the view model. SetBinding must run after InitControl because it dereferences the fields
 * that InitControl fills. Each section is a four-row grid: name and contacts button, relationship
 * picker and two gender boxes, phone with a red note, and a "main contact" checkbox. The page
 * holds no form state of its own; values, visibility and commands all come from the binding
 * context.
 */
using AsNum.XFControls;
using CheckBox = AsNum.XFControls.CheckBox;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.PageModels.ClientSource.AddClient;
using Xamarin.Forms;

namespace FenviVex.Pages.ClientSource.AddClient
{
    /// <summary>
    /// Page built entirely in code from three parallel sections: the owner, the first extra contact
    /// and the second extra contact. The two extra sections differ from the owner section only in
    /// their bound property names and in lacking the add-contact link.
    /// </summary>
    public class AddClientPage : BaseContentPage
    {
        #region 控件

        //客户自己控件
        private Grid _ownerGrid;
        /// <summary>
        /// The first extra contact's section. Its visibility is bound to FirstVisible, and so is
        /// that of _firstBox, the gray strip shown above it.
        /// </summary>
        private Grid _firstOtherGrid;
        /// <summary>
        /// The second extra contact's section. It and _secondBox both follow SecondVisible.
        /// </summary>
        private Grid _secondOtherGrid;

        /// <summary>
        /// The owner's name entry, bound to OwnerName in SetBinding.
        /// </summary>
        private Entry _ownerName;
        private Entry _ownPhone;
        /// <summary>
        /// Name entry for the first extra contact, bound to FirstOtherName.
        /// </summary>
        private Entry _firstOtherName;
        private Entry _firstOtherPhone;
        /// <summary>
        /// Name entry for the second extra contact, bound to SecondOtherName.
        /// </summary>
        private Entry _secondOtherName;
        private Entry _secondOtherPhone;

        /// <summary>
        /// Contacts buttons run OwnerContactsCommand, FirstOtherContactsCommand and
        /// SecondOtherContactsCommand respectively; what they fill in depends on the view model.
        /// </summary>
        private Button _contactBtn;
        private Button _firstOtherCntactBtn;
        private Button _secondOtherCntactBtn;

        /// <summary>
        /// Only the owner section has this link. Its tap runs AddCommand from the binding context.
        /// </summary>
        private Label _addLabel;
        private Label _finishLabel;

        /// <summary>
        /// Radio-styled pair whose checked states are bound to separate properties. Nothing in this
        /// page unchecks one box when the other is checked; any pairing must come from the bound
        /// commands.
        /// </summary>
        private CheckBox _man;
        private CheckBox _woman;

        private CheckBox _firstMan;
        private CheckBox _firstWoman;

        private CheckBox _secondMan;
        private CheckBox _secondWoman;

        /// <summary>
        /// All three pickers share the OwnerList items but keep separate selected indexes.
        /// </summary>
        private CustomPicker _ownerPicker;
        private CustomPicker _firstPicker;
        private CustomPicker _secondPicker;
        /// <summary>
        /// 10-unit gray strips that separate the sections. Each strip is hidden together with the
        /// section below it.
        /// </summary>
        private BoxView _firstBox;
        private BoxView _secondBox;

        #endregion

        /// <summary>
        /// The binding context cast with "as", so this is null whenever the context is not an
        /// AddClientPageModel.
        /// </summary>
        public AddClientPageModel ViewModel => BindingContext as AddClientPageModel;

        public AddClientPage()
        {
            BackgroundColor = Color.White;
            TitleName = "客户信息";

            // Right inset of 40 for the title area, assigned before the title layout is built.
            titleThickness=new Thickness(0,0,40,0);
            InitTitleLayout();

            _finishLabel = new Label
            {
                Text = "录入购房需求",
                TextColor = Color.White,
                FontSize = 18,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // The footer tap command is resolved by name ("GoSucessCommand") against the page's
            // binding context. A misspelt path binds nothing and the tap then does nothing.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, "GoSucessCommand");
            // Footer bar of height 49. EndAndExpand pushes it below the scroll area, so it stays
            // at the bottom of the page.
            var stack = new StackLayout()
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 49,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                Children = { _finishLabel },
                GestureRecognizers = { tapGestureRecognizer }
            };


            // InitControl must come before SetBinding and before the content tree below, because
            // both read the grid, entry and picker fields it creates.
            InitControl();
            SetBinding();
            // Vertical order: the base title layout, then a scrolling column (owner grid, strip,
            // first grid, strip, second grid), then the footer bar.
            var content = new StackLayout
            {
                Children = { baseLayout, new ScrollView { Content = new StackLayout { Children = { _ownerGrid ,_firstBox, _firstOtherGrid,_secondBox, _secondOtherGrid } } }, stack }
            };

            Content = content;
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            // Both separators are identical. Creating them here, before the three Create calls,
            // means they exist even if a Create call throws.
            _firstBox = new BoxView
            {
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand

            };
            _secondBox = new BoxView
            {
                HeightRequest = 10,
                BackgroundColor = Color.FromHex("#eeeeee"),
                HorizontalOptions = LayoutOptions.FillAndExpand

            };
            // Any exception from these calls is discarded. The calls after a failing one do not
            // run, so their section's fields stay null when SetBinding reads them next.
            try
            {
                CreateOwner();
                CreateFirst();
                CreateSecond();
            }
            catch
            {
                // ignored
            }

        }
        /// <summary>
        /// Builds the owner section and stores its controls in fields for SetBinding. The checkbox,
        /// tag label and add link are local and get their bindings here.
        /// </summary>
        private void CreateOwner()
        {
            // Zero row spacing means the gaps between rows come from each row stack's bottom
            // margin: 14, 14, 22 and 22.
            _ownerGrid = new Grid
            {
                Margin = new Thickness(15, 15, 15, 0d),
                RowSpacing = 0d
            };



            //iOS转向右对齐
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS, each 15-unit margin is passed through UIFactory.SetOppositeValue, and
                // the bottom margin stays 0.
                _ownerGrid.Margin = new Thickness(
                    UIFactory.SetOppositeValue(15), 
                    UIFactory.SetOppositeValue(15), 
                    UIFactory.SetOppositeValue(15), 0d);
            }


            // Four auto-height rows, one for each stack added below at rows 0 to 3. A row grows or
            // shrinks with its content, for example when the tag label is shown or hidden.
            for (var i = 0; i < 4; i++)
            {
                _ownerGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                });

            }


            // Fixed width of 194. The contacts button in the same row takes the remaining space at
            // its end.
            _ownerName = new Entry
            {
                WidthRequest = 194,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand

            };

            //iOS转向右对齐
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS, the name entry also gets a right margin from SetOppositeValue(15).
                _ownerName.Margin = new Thickness(0d, 0d,UIFactory.SetOppositeValue(15), 0d);
            }


            // Device.OnPlatform takes the iOS value first, so the width is SetOppositeValue(75) on
            // iOS and 75 on the other platforms. This button's height is 32; the first extra
            // section uses 35, and the second sets none.
            _contactBtn = new Button
            {
                WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75), 75, 75),
                HeightRequest = 32,
                FontSize = 14,
                Text = "通讯录",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE
            };


            // Row 0, column 0: caption, name entry and contacts button laid out side by side.
            _ownerGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d,0d,0d,14d),
                Children =
                {
                    UIFactory.CreateLabel("姓名"),
                    _ownerName,
                    _contactBtn

                }
            }, 0,0);



            // Both boxes use the radio-button images, and each starts with a 20-unit left and
            // 10-unit right margin around its caption label.
            _man = new CheckBox
            {
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20d, 0d, 10d, 0d),

            };
            _woman = new CheckBox
            {
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20d, 0d, 10d, 0d),


            };


            //iOS转向右对齐
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS, both gender boxes pass their left and right margins through
                // SetOppositeValue.
                _man.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0d, UIFactory.SetOppositeValue(10), 0d);
                _woman.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0d, UIFactory.SetOppositeValue(10), 0d);
            }

            // SelectedIndex starts at 0, but SetBinding later ties it to OwnerIndex, so the view
            // model's value replaces it once a context is set.
            _ownerPicker = new CustomPicker
            {
                Title = "请选择",
                FontSize = 14,
                HeightRequest = 45,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0

            };
            // Row 1. Its height of 45 matches the picker's HeightRequest. The row holds the picker
            // followed by the two gender boxes, each with its caption.
            _ownerGrid.Children.Add(new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0d, 0d, 0d, 14d),
                HeightRequest = 45,
                Children =
                {
                    UIFactory.CreateLabel("关系"),
                    _ownerPicker,
                    _man,
                    UIFactory.CreateLabel("先生"),
                    _woman,
                    UIFactory.CreateLabel("女士")

                }
            }, 0, 1);
            // Red 11-point note under the phone line. Its text comes from OwnerTag and its
            // visibility from OwnerTagVisible, with a 30-unit left indent.
            var lbTag = new Label
            {
                TextColor = Color.Red,
                FontSize = 11,
                Margin = new Thickness(30d, 0d, 0d, 0d)
            };
            if (Device.RuntimePlatform == "iOS")
            {
                lbTag.Margin = new Thickness(UIFactory.SetOppositeValue(30), 0d, 0d, 0d);
            }
            // Because row 2 is auto-height, switching OwnerTagVisible changes the section's height
            // and moves row 3.
            lbTag.SetBinding(Label.TextProperty, "OwnerTag");
            lbTag.SetBinding(VisualElement.IsVisibleProperty, "OwnerTagVisible");
            // The Telephone keyboard only changes the on-screen keys; nothing on this page checks
            // what is typed.
            _ownPhone = new Entry
            {
                WidthRequest = 194,
                FontSize = 14,
                Keyboard = Keyboard.Telephone,

            };



            // Row 2 stacks the phone line above the note, so the note appears under the entry and
            // not beside it.
            _ownerGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 22d),
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            UIFactory.CreateLabel("手机"),
                            _ownPhone
                        }
                    },
                    lbTag
                }
            }, 0, 2);


            // Link-styled label: primary color text with a tap gesture, not a Button.
            _addLabel = UIFactory.CreateLabel("+添加其他联系人");

            // Not stored in a field. Its checked state and change command exist only through
            // OwnerSetMain and OwnerSetMainChange.
            var checkbox = new CheckBox
            {
                OffImg = "checkboxNotSelected.png",
                OnImg = "checkbox.png",
                WidthRequest = 22,
                HeightRequest = 22
            };

            checkbox.SetBinding(CheckBox.CheckedProperty, "OwnerSetMain");
            checkbox.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerSetMainChange");

            var tapGestrue = new TapGestureRecognizer();
            tapGestrue.SetBinding(TapGestureRecognizer.CommandProperty, "AddCommand");
            _addLabel.GestureRecognizers.Add(tapGestrue);
            _addLabel.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;


            // Row 3: the add link at the left, with the main-contact checkbox and its caption
            // pushed to the right edge by EndAndExpand.
            _ownerGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 22d),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    _addLabel,
                    new StackLayout{Orientation=StackOrientation.Horizontal, VerticalOptions=LayoutOptions.Center,HorizontalOptions=LayoutOptions.EndAndExpand,Children={
                        checkbox,
                        new Label{Text="设为主要联系人", VerticalOptions=LayoutOptions.Center, FontSize=14}
                    }}
                }
            }, 0, 3);

        }
        /// <summary>
        /// Same four-row layout as CreateOwner, bound to First-prefixed properties and without the
        /// add link. Row 3 holds only the right-aligned main-contact checkbox.
        /// </summary>
        private void CreateFirst()
        {
            _firstOtherGrid = new Grid
            {
                Margin = new Thickness(15, 15, 15, 0d),
                RowSpacing = 0d
            };
            //iOS修改左右间距
            if (Device.RuntimePlatform == "iOS")
            {
                // On iOS, the grid margins are passed through SetOppositeValue in the same way as
                // the owner section; the bottom stays 0.
                _firstOtherGrid.Margin = new Thickness(
                    UIFactory.SetOppositeValue(15), 
                    UIFactory.SetOppositeValue(15),
                    UIFactory.SetOppositeValue(15), 0d);
            }

            for (var i = 0; i < 4; i++)
            {
                _firstOtherGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                });

            }

            _firstOtherName = new Entry
            {
                WidthRequest = 194,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand

            };
            //iOS，补偿右对齐
            if (Device.RuntimePlatform == "iOS")
            {
                _firstOtherName.Margin = new Thickness(0d, 0d, UIFactory.SetOppositeValue(15), 0d);
            }
            // Width follows the owner button's rule (SetOppositeValue(75) on iOS, 75 elsewhere),
            // but the height here is 35 instead of 32.
            _firstOtherCntactBtn = new Button
            {
                WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75), 75, 75),
                HeightRequest = 35,
                FontSize = 14,
                Text = "通讯录",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE
            };



            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 14d),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    UIFactory.CreateLabel("姓名"),
                    _firstOtherName,
                    _firstOtherCntactBtn
                }
            }, 0, 0);

            _firstMan = new CheckBox
            {
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20d, 0d, 10d, 0d),


            };
            _firstWoman = new CheckBox
            {
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20d, 0d, 10d, 0d),
            };
            //iOS转向右对齐
            if (Device.RuntimePlatform == "iOS")
            {
                _firstMan.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0d, UIFactory.SetOppositeValue(10), 0d);
                _firstWoman.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0d, UIFactory.SetOppositeValue(10), 0d);
            }

            // Index 0 is only the starting value; SetBinding replaces it with FirstIndex.
            _firstPicker = new CustomPicker
            {
                Title = "请选择",
                FontSize = 14,
                HeightRequest = 45,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0
            };

            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 14d),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    UIFactory.CreateLabel("关系"),
                    _firstPicker,
                    _firstMan,
                    UIFactory.CreateLabel("先生"),
                    _firstWoman,
                    UIFactory.CreateLabel("女士")

                }
            }, 0, 1);
            var lbTag = new Label
            {

                TextColor = Color.Red,
                FontSize = 11,
                Margin = new Thickness(30d, 0d, 0d, 0d)
            };

            //iOS右对齐补偿
            if (Device.RuntimePlatform == "iOS")
            {
                lbTag.Margin = new Thickness(UIFactory.SetOppositeValue(30), 0d, 0d, 0d);
            }
            // Note text and visibility come from FirstTag and FirstTagVisible; the red note grows
            // row 2 when shown.
            lbTag.SetBinding(Label.TextProperty, "FirstTag");
            lbTag.SetBinding(VisualElement.IsVisibleProperty, "FirstTagVisible");

            _firstOtherPhone = new Entry
            {
                WidthRequest = 194,
                FontSize = 14,
                Keyboard = Keyboard.Telephone,

            };



            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 22d),
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            UIFactory.CreateLabel("手机"),
                            _firstOtherPhone
                        }
                    },
                    lbTag
                }
            }, 0, 2);

            var checkbox = new CheckBox
            {
                OffImg = "checkboxNotSelected.png",
                OnImg = "checkbox.png",
                WidthRequest = 22,
                HeightRequest = 22
            };

            // Checked state and change command come from FirstSetMain and FirstSetMainChange.
            checkbox.SetBinding(CheckBox.CheckedProperty, "FirstSetMain");
            checkbox.SetBinding(CheckBox.CheckChangedCmdProperty, "FirstSetMainChange");
            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 22d),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new StackLayout{Orientation=StackOrientation.Horizontal, VerticalOptions=LayoutOptions.Center,HorizontalOptions=LayoutOptions.EndAndExpand,Children={
                        checkbox,
                        new Label{Text="设为主要联系人", VerticalOptions=LayoutOptions.Center, FontSize=14}
                    }}
                }
            }, 0, 3);
        }
        /// <summary>
        /// Third copy of the section layout, bound to Second-prefixed properties. Its contacts
        /// button sets no HeightRequest, so the button uses its natural height.
        /// </summary>
        private void CreateSecond()
        {
            _secondOtherGrid = new Grid
            {
                Margin = new Thickness(15, 15, 15, 0d),
                RowSpacing = 0d
            };
            //iOS修改左右间距
            if (Device.RuntimePlatform == "iOS")
            {
                _secondOtherGrid.Margin = new Thickness(
                    UIFactory.SetOppositeValue(15),
                    UIFactory.SetOppositeValue(15),
                    UIFactory.SetOppositeValue(15), 0d);
            }
            for (var i = 0; i < 4; i++)
            {
                _secondOtherGrid.RowDefinitions.Add(new RowDefinition
                {
                    Height = new GridLength(1, GridUnitType.Auto)
                });
            }

            _secondOtherName = new Entry
            {
                WidthRequest = 194,
                FontSize = 14,
                VerticalOptions = LayoutOptions.CenterAndExpand

            };
            //iOS右对齐补偿
            if (Device.RuntimePlatform == "iOS")
            {
                _secondOtherName.Margin = new Thickness(0d, 0d, UIFactory.SetOppositeValue(15), 0d);
            }
            // Same platform width rule as the other contacts buttons, with no height set.
            _secondOtherCntactBtn = new Button
            {
                WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75), 75, 75),
                FontSize = 14,
                Text = "通讯录",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE
            };

            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 14d),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    UIFactory.CreateLabel("姓名"),
                    _secondOtherName,
                    _secondOtherCntactBtn

                }
            }, 0, 0);

            _secondMan = new CheckBox
            {
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20d, 0d, 10d, 0d),
            };
            _secondWoman = new CheckBox
            {
                OffImg = "radioBtn.png",
                OnImg = "radioBtnClick.png",
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20d, 0d, 10d, 0d),
            };
            //iOS右对齐补偿
            if (Device.RuntimePlatform == "iOS")
            {
                _secondMan.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0d, UIFactory.SetOppositeValue(10), 0d);
                _secondWoman.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0d, UIFactory.SetOppositeValue(10), 0d);
            }

            // Index 0 is only the starting value; SetBinding replaces it with SecondIndex.
            _secondPicker = new CustomPicker
            {
                Title = "请选择",
                FontSize = 14,
                HeightRequest = 45,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0
            };

            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 14d),
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 45,
                Children =
                {
                    UIFactory.CreateLabel("关系"),
                    _secondPicker,
                    _secondMan,
                    UIFactory.CreateLabel("先生"),
                    _secondWoman,
                    UIFactory.CreateLabel("女士")

                }
            }, 0, 1);
            var lbTag = new Label
            {
                TextColor = Color.Red,
                FontSize = 11,
                Margin = new Thickness(30d, 0d, 0d, 0d)
            };
            if (Device.RuntimePlatform == "iOS")
            {
                lbTag.Margin = new Thickness(UIFactory.SetOppositeValue(30), 0d, 0d, 0d);
            }
            // Note text and visibility come from SecondTag and SecondTagVisible.
            lbTag.SetBinding(Label.TextProperty, "SecondTag");
            lbTag.SetBinding(VisualElement.IsVisibleProperty, "SecondTagVisible");
            _secondOtherPhone = new Entry
            {
                WidthRequest = 194,
                FontSize = 14,
                Keyboard = Keyboard.Telephone
            };

            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 22d),
                Children =
                {
                    new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children =
                        {
                            UIFactory.CreateLabel("手机"),
                            _secondOtherPhone
                        }
                    },
                    lbTag

                }
            }, 0, 2);

            var checkbox = new CheckBox
            {

                OffImg = "checkboxNotSelected.png",
                OnImg = "checkbox.png",
                WidthRequest = 22,
                HeightRequest = 22
            };

            // Checked state and change command come from SecondSetMain and SecondSetMainChange.
            checkbox.SetBinding(CheckBox.CheckedProperty, "SecondSetMain");
            checkbox.SetBinding(CheckBox.CheckChangedCmdProperty, "SecondSetMainChange");


            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0d, 0d, 0d, 22d),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new StackLayout{Orientation=StackOrientation.Horizontal, VerticalOptions=LayoutOptions.Center,HorizontalOptions=LayoutOptions.EndAndExpand,Children={
                        checkbox,
                        new Label{Text="设为主要联系人", VerticalOptions=LayoutOptions.Center, FontSize=14}
                    }}
                }
            }, 0, 3);
        }
        /// <summary>
        /// 绑定控件
        /// </summary>
        private void SetBinding()
        {
            // Entry.Text binds two-way by default, so typing updates OwnerName and OwnerPhone.
            // These paths match the view-model properties only by exact spelling.
            _ownerName.SetBinding(Entry.TextProperty, "OwnerName");
            _ownPhone.SetBinding(Entry.TextProperty, "OwnerPhone");
            // Each gender box binds both its checked state and the command run when that state
            // changes. Any rule linking the two boxes lives in those commands.
            _man.SetBinding(CheckBox.CheckedProperty, "OwnerManChecked");
            _man.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerManCommand");
            _woman.SetBinding(CheckBox.CheckedProperty, "OwnerWomanChecked");
            _woman.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerWomanCommand");
            _contactBtn.SetBinding(Button.CommandProperty, "OwnerContactsCommand");

            // Same wiring as the owner block, with FirstOther-prefixed paths.
            _firstOtherName.SetBinding(Entry.TextProperty, "FirstOtherName");
            _firstOtherPhone.SetBinding(Entry.TextProperty, "FirstOtherPhone");
            _firstMan.SetBinding(CheckBox.CheckedProperty, "FirstOtherManChecked");
            _firstMan.SetBinding(CheckBox.CheckChangedCmdProperty, "FirstOtherManCommand");
            _firstWoman.SetBinding(CheckBox.CheckedProperty, "FirstOtherWomanChecked");
            _firstWoman.SetBinding(CheckBox.CheckChangedCmdProperty, "FirstOtherWomanCommand");
            _firstOtherCntactBtn.SetBinding(Button.CommandProperty, "FirstOtherContactsCommand");


            // Same wiring again, with SecondOther-prefixed paths.
            _secondOtherName.SetBinding(Entry.TextProperty, "SecondOtherName");
            _secondOtherPhone.SetBinding(Entry.TextProperty, "SecondOtherPhone");
            _secondMan.SetBinding(CheckBox.CheckedProperty, "SecondOtherManChecked");
            _secondMan.SetBinding(CheckBox.CheckChangedCmdProperty, "SecondOtherManCommand");
            _secondWoman.SetBinding(CheckBox.CheckedProperty, "SecondOtherWomanChecked");
            _secondWoman.SetBinding(CheckBox.CheckChangedCmdProperty, "SecondOtherWomanCommand");
            _secondOtherCntactBtn.SetBinding(Button.CommandProperty, "SecondOtherContactsCommand");





            // Section visibility is driven entirely by FirstVisible and SecondVisible. With both
            // false, only the owner grid shows.
            _firstOtherGrid.SetBinding(VisualElement.IsVisibleProperty, "FirstVisible");
            _secondOtherGrid.SetBinding(VisualElement.IsVisibleProperty, "SecondVisible");

            // The separators follow the same flags, so no gray strip is left behind when its
            // section is hidden.
            _firstBox.SetBinding(VisualElement.IsVisibleProperty, "FirstVisible");
            _secondBox.SetBinding(VisualElement.IsVisibleProperty, "SecondVisible");


            // All three pickers read the same OwnerList, so they always offer the same choices.
            _ownerPicker.SetBinding(Picker.ItemsSourceProperty, "OwnerList");
            _secondPicker.SetBinding(Picker.ItemsSourceProperty, "OwnerList");
            _firstPicker.SetBinding(Picker.ItemsSourceProperty, "OwnerList");

            // Each picker writes its own index property, so choosing a relationship in one section
            // does not change the others.
            _ownerPicker.SetBinding(Picker.SelectedIndexProperty, "OwnerIndex");
            _secondPicker.SetBinding(Picker.SelectedIndexProperty, "SecondIndex");
            _firstPicker.SetBinding(Picker.SelectedIndexProperty, "FirstIndex");


            // Only the owner picker also binds SelectedItem. A change to either its index or its
            // item updates both OwnerIndex and OwnerSelected, while the other two pickers report
            // only an index.
            _ownerPicker.SetBinding(Picker.SelectedItemProperty, "OwnerSelected");
    }
    }
}
