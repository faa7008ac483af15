/*
 * Builds a form page for an owner's contact details plus two extra contacts. These are laid out as
 * three stacked grids in a scroll view, between the title area and a finish bar. The constructor
 * sets title data and calls InitTitleLayout. It then calls InitControl to create every control and
 * SetBinding to attach them to view-model properties by name, and only then assembles the page,
 * because both steps fill the fields the layout uses. Code-behind reads and writes no form values:
 * entries, check boxes, pickers, section visibility and the contacts and finish commands all go
 * through bindings resolved against the page's BindingContext.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FenviVex.Common;
using FenviVex.PageModels.HouseSource.AddNewHouseSource;
using AsNum.XFControls;
using CheckBox = AsNum.XFControls.CheckBox;
using FenviVex.Control;

namespace FenviVex.Pages.HouseSource.AddNewHouseSource
{
    /// <summary>
    /// Every control is kept in a field so that SetBinding can reach what InitControl builds. There
    /// are three parallel sets (owner, first other, second other), each with a name entry, phone
    /// entry, contacts button, relation picker and a pair of check boxes.
    /// </summary>
    public class OwnerPage : BaseContentPage
    {
        #region 业主
        Grid _ownerGrid;

        /// <summary>
        /// Extra-contact sections; their visibility comes from FirstVisible and SecondVisible, not
        /// from code here.
        /// </summary>
        Grid _firstOtherGrid;
        Grid _secondOtherGrid;

        Entry _ownerName,_ownPhone, _ownMobileFirst,_ownMobileLast;
        Entry _firstOtherName,_firstOtherPhone, _firstOtherMobileFirst, _firstOtherMobileLast;
        Entry _secondOtherName,_secondOtherPhone, _secondOtherMobileFirst, _secondOtherMobileLast;

        Button _contactBtn,_firstOtherCntactBtn,_secondOtherCntactBtn;

        Label _addLabel, _finishLabel;

        CheckBox _man, _woman;
        CheckBox _firstMan, _firstWoman, _secondMan, _secondWoman;

        /// <summary>
        /// One relation picker per section; all three share a single item list.
        /// </summary>
        CustomPicker _ownerPicker, _firstPicker, _secondPicker;

        /// <summary>
        /// Typed view of BindingContext. The as cast returns null instead of throwing when the
        /// context is unset or of another type, so callers must check for null.
        /// </summary>
        public OwnerPageModel ViewModel
        {
            get { return this.BindingContext as OwnerPageModel; }
        }

        /// <summary>
        /// Gray 10-unit dividers placed above the first and second extra sections in the scroll
        /// content.
        /// </summary>
        BoxView _firstBox,_secondBox;
        #endregion
        public OwnerPage()
        {
            this.BackgroundColor = Color.White;
            TitleName = "业主信息";
            titleThickness = new Thickness(0, 0, 40, 0);

            InitTitleLayout();

            _finishLabel = new Label { Text = "完成", TextColor = Color.White, FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.CenterAndExpand };
            // The command is bound by path only and resolves through the binding context that
            // reaches the recognizer via the footer bar it is added to.
            TapGestureRecognizer _FinishLabelGesTap = new TapGestureRecognizer();
            _FinishLabelGesTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoSucessCommand");

            StackLayout _footerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.EndAndExpand,
                HeightRequest = 49,
                Spacing = 40,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                Children = { _finishLabel}

            };

            // Attached to the whole bar, not the label, so a tap anywhere in its 49-unit height
            // runs GoSucessCommand.
            _footerLayout.GestureRecognizers.Add(_FinishLabelGesTap);
            // InitControl must come first, because SetBinding dereferences every control it
            // creates. Both must run before _body is built, since _body places _ownerGrid, the
            // boxes and the other grids.
            InitControl();
            SetBinding();

            Label _footer = new Label
            {
                FontSize = 14,
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 20, 0, 0),
            };
            // The label has no literal text; what it shows comes only from FooterLabel.
            _footer.SetBinding(Label.TextProperty, "FooterLabel");

            // Vertical order is title area, scrolling form, footer text, finish bar. Only the
            // grids scroll. EndAndExpand keeps the finish bar at the bottom when the form is
            // short.
            StackLayout _body = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    baseLayout,new ScrollView { Content = new StackLayout { Children = { _ownerGrid, _firstBox, _firstOtherGrid, _secondBox, _secondOtherGrid } }
                    },_footer,_footerLayout }
            };
            Content = _body;

        }

        /// <summary>
        /// Creates the two dividers, then the owner grid and the two extra grids. If any Create
        /// method throws, the rest of the try block is skipped and the exception is discarded, so
        /// the sections after it are not built.
        /// </summary>
        void InitControl()
        {
            //分割线
            _firstBox = new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee"), HorizontalOptions = LayoutOptions.FillAndExpand };
            _secondBox = new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee"), HorizontalOptions = LayoutOptions.FillAndExpand };
            try
            {
                CreateOwner();
                CreateFirst();
                CreateSecond();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Builds the owner section: name entry with contacts button, relation picker with two
        /// check boxes, phone entry, then the add-contact link. Each row is a StackLayout placed in
        /// column 0 of its row.
        /// </summary>
        void CreateOwner()
        {
            _ownerGrid = new Grid { Margin = new Thickness(15, 15, 15, 0), RowSpacing = 0 };
            // On iOS each margin value is passed through UIFactory.SetOppositeValue instead of the
            // raw 15; the bottom margin stays 0 on every platform.
            if (Device.RuntimePlatform == Device.iOS)
            {
                _ownerGrid.Margin = new Thickness(UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), 0);
            }
            // Four auto-height rows are declared. Rows with no content take no height because
            // RowSpacing is 0.
            for (int i = 0; i < 4; i++)
            {
                _ownerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            _ownerName = new Entry { WidthRequest = 194, FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand };
            if (Device.RuntimePlatform == Device.iOS)
            {
                _ownerName.Margin = new Thickness(0, 0, UIFactory.SetOppositeValue(15), 0);
            }
            // Device.OnPlatform takes iOS, Android and Windows Phone values in that order, so only
            // iOS gets the SetOppositeValue width and the others get 75.
            _contactBtn = new Button
            {
                WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75), 75, 75),
                FontSize = 14,
                Text = "通讯录",
                HeightRequest = 32,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
            };

            _ownerGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 14),
                Orientation = StackOrientation.Horizontal,
                Children = { UIFactory.CreateLabel("姓名"), _ownerName, _contactBtn }
            }, 0, 0);



            // Each check box is an independent control. The page does not make the two in a pair
            // mutually exclusive, so that rule can only come from the bound Checked properties and
            // commands.
            _man = new CheckBox { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.Center , Margin = new Thickness(20, 0, 10, 0) };
            _woman = new CheckBox { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(20, 0, 10, 0) };

            if (Device.RuntimePlatform == Device.iOS)
            {
                _man.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0, 10, 0);
                _woman.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0, 10, 0);
            }

            // SelectedIndex 0 is set here before any items exist. SetBinding later binds both
            // ItemsSource and SelectedIndex, and the bound OwnerIndex then replaces this starting
            // value.
            _ownerPicker = new CustomPicker
            {
                Title = "请选择",
                FontSize = 14,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,

                SelectedIndex = 0
            };

            _ownerGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 14),
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = { UIFactory.CreateLabel("关系"), _ownerPicker, _man, UIFactory.CreateLabel("先生"), _woman, UIFactory.CreateLabel("女士") }
            }, 0, 1);
            // The telephone keyboard only changes the on-screen keyboard; it does not limit what
            // text reaches OwnerPhone.
            _ownPhone = new Entry { WidthRequest = 194, FontSize = 14, Keyboard = Keyboard.Telephone };

            _ownerGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 22),
                Children=
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { UIFactory.CreateLabel("手机"), _ownPhone } }

                }
            }, 0, 2);

            //新增联系人
            _addLabel = UIFactory.CreateLabel("+添加其他联系人");
            // The recognizer is on the label itself, so only the label's own area responds to
            // taps, unlike the finish bar.
            TapGestureRecognizer _addLabelGesTap = new TapGestureRecognizer();
            _addLabelGesTap.SetBinding(TapGestureRecognizer.CommandProperty, "AddCommand");
            _addLabel.GestureRecognizers.Add(_addLabelGesTap);

            _addLabel.TextColor = UIFactory.COLOR_PRIMARY_FONTSIZE;

            // The link goes into row 4 although only rows 0 to 3 were declared. The grid adds a
            // fifth row for it, and row 3 holds nothing, so it takes no height.
            _ownerGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 22),

                Orientation = StackOrientation.Horizontal,
                Children = { _addLabel}
            }, 0, 4);
        }

        /// <summary>
        /// Builds the first extra contact section. It has the same three rows as the owner grid but
        /// no add link, so only rows 0 to 2 of its four declared rows hold content.
        /// </summary>
        void CreateFirst()
        {
            _firstOtherGrid = new Grid { Margin = new Thickness(15, 15, 15, 0), RowSpacing = 0 };
            if (Device.RuntimePlatform == Device.iOS)
            {
                _firstOtherGrid.Margin = new Thickness(UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), 0);
            }
            for (int i = 0; i < 4; i++)
            {
                _firstOtherGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            _firstOtherName = new Entry { WidthRequest = 194, FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand };
            if (Device.RuntimePlatform == Device.iOS)
            {
                _firstOtherName.Margin = new Thickness(0, 0, UIFactory.SetOppositeValue(15), 0);
            }
            // Same contacts button as the owner's, but 36 units high instead of 32; its command is
            // bound to FirstOtherContactsCommand.
            _firstOtherCntactBtn = new Button
            {
                WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75), 75, 75),
                FontSize = 14,
                Text = "通讯录",
                HeightRequest = 36,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
            };

            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 14),
                Orientation = StackOrientation.Horizontal,
                Children = { UIFactory.CreateLabel("姓名"), _firstOtherName, _firstOtherCntactBtn }
            }, 0, 0);



            _firstMan = new CheckBox { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(20, 0, 10, 0) };
            _firstWoman = new CheckBox { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(20, 0, 10, 0) };

            if (Device.RuntimePlatform == Device.iOS)
            {
                _firstMan.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0, UIFactory.SetOppositeValue(10), 0);
                _firstWoman.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0, UIFactory.SetOppositeValue(10), 0);
            }

            // Starts at index 0 like the owner picker. FirstIndex takes over once bindings apply.
            _firstPicker = new CustomPicker
            {
                Title = "请选择",
                FontSize = 14,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                
                SelectedIndex = 0
            };

            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 14),
                
                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = { UIFactory.CreateLabel("关系"), _firstPicker, _firstMan, UIFactory.CreateLabel("先生"), _firstWoman, UIFactory.CreateLabel("女士") }
            }, 0, 1);
            _firstOtherPhone = new Entry { WidthRequest = 194, FontSize = 14, Keyboard = Keyboard.Telephone };

            _firstOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0,0,0,22),
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { UIFactory.CreateLabel("手机"), _firstOtherPhone } }

                }
            }, 0, 2);
        }

        /// <summary>
        /// Builds the second extra contact section in the same way as CreateFirst. SetBinding
        /// treats the two symmetrically with Second* property names, so a layout change should be
        /// made in both.
        /// </summary>
        void CreateSecond()
        {
            _secondOtherGrid = new Grid { Margin = new Thickness(15, 15, 15, 0), RowSpacing = 0 };
            if (Device.RuntimePlatform == Device.iOS)
            {
                _secondOtherGrid.Margin = new Thickness(UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), UIFactory.SetOppositeValue(15), 0);
            }
            for (int i = 0; i < 4; i++)
            {
                _secondOtherGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            _secondOtherName = new Entry { WidthRequest = 194, FontSize = 14, VerticalOptions = LayoutOptions.CenterAndExpand };
            if (Device.RuntimePlatform == Device.iOS)
            {
                _secondOtherName.Margin = new Thickness(0, 0, UIFactory.SetOppositeValue(15), 0);
            }
            _secondOtherCntactBtn = new Button
            {
                WidthRequest = Device.OnPlatform(UIFactory.SetOppositeValue(75), 75, 75),
                FontSize = 14,
                Text = "通讯录",
                HeightRequest = 36,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
            };

            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 14),
                Orientation = StackOrientation.Horizontal,
                Children = { UIFactory.CreateLabel("姓名"), _secondOtherName, _secondOtherCntactBtn }
            }, 0, 0);



            _secondMan = new CheckBox { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(20, 0, 10, 0) };
            _secondWoman = new CheckBox { OffImg = "radioBtn.png", OnImg = "radioBtnClick.png", VerticalOptions = LayoutOptions.Center, Margin = new Thickness(20, 0, 10, 0) };

            if (Device.RuntimePlatform == Device.iOS)
            {
                _secondMan.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0, UIFactory.SetOppositeValue(10), 0);
                _secondWoman.Margin = new Thickness(UIFactory.SetOppositeValue(20), 0, UIFactory.SetOppositeValue(10), 0);
            }

            // Shares OwnerList with the other pickers. Its selection is kept in SecondIndex.
            _secondPicker = new CustomPicker
            {
                Title = "请选择",
                FontSize = 14,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                SelectedIndex = 0
            };

            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 14),

                HeightRequest = 45,
                Orientation = StackOrientation.Horizontal,
                Children = { UIFactory.CreateLabel("关系"), _secondPicker, _secondMan, UIFactory.CreateLabel("先生"), _secondWoman, UIFactory.CreateLabel("女士") }
            }, 0, 1);
            _secondOtherPhone = new Entry { WidthRequest = 194, FontSize = 14, Keyboard = Keyboard.Telephone };

            _secondOtherGrid.Children.Add(new StackLayout
            {
                Margin = new Thickness(0, 0, 0, 22),
                Children =
                {
                    new StackLayout { Orientation = StackOrientation.Horizontal, Children = { UIFactory.CreateLabel("手机"), _secondOtherPhone } }

                }
            }, 0, 2);
        }
        /// <summary>
        /// Binds by property-name strings that the compiler cannot check. A misspelt name matches
        /// no view-model property and leaves that control unbound. Must run after InitControl,
        /// since every field used here is created there.
        /// </summary>
        void SetBinding()
        {
            // Entry.Text binds two-way by default, so typed text is written back to the view model
            // as the user edits.
            _ownerName.SetBinding(Entry.TextProperty, "OwnerName");
            _ownPhone.SetBinding(Entry.TextProperty, "OwnerPhone");

            // Each check box gets a Checked state and a change command, with a separate pair of
            // properties per sex and per section.
            _man.SetBinding(CheckBox.CheckedProperty, "OwnerManChecked");
            _man.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerManCommand");

            _woman.SetBinding(CheckBox.CheckedProperty, "OwnerWomanChecked");
            _woman.SetBinding(CheckBox.CheckChangedCmdProperty, "OwnerWomanCommand");

            // The contacts buttons have no Clicked handler; each acts only through its bound
            // command.
            _contactBtn.SetBinding(Button.CommandProperty, "OwnerContactsCommand");

            _firstOtherName.SetBinding(Entry.TextProperty, "FirstOtherName");
            _firstOtherPhone.SetBinding(Entry.TextProperty, "FirstOtherPhone");

            _firstMan.SetBinding(CheckBox.CheckedProperty, "FirstOtherManChecked");
            _firstMan.SetBinding(CheckBox.CheckChangedCmdProperty, "FirstOtherManCommand");

            _firstWoman.SetBinding(CheckBox.CheckedProperty, "FirstOtherWomanChecked");
            _firstWoman.SetBinding(CheckBox.CheckChangedCmdProperty, "FirstOtherWomanCommand");

            _firstOtherCntactBtn.SetBinding(Button.CommandProperty, "FirstOtherContactsCommand");

            _secondOtherName.SetBinding(Entry.TextProperty, "SecondOtherName");
            _secondOtherPhone.SetBinding(Entry.TextProperty, "SecondOtherPhone");

            _secondMan.SetBinding(CheckBox.CheckedProperty, "SecondOtherManChecked");
            _secondMan.SetBinding(CheckBox.CheckChangedCmdProperty, "SecondOtherManCommand");

            _secondWoman.SetBinding(CheckBox.CheckedProperty, "SecondOtherWomanChecked");
            _secondWoman.SetBinding(CheckBox.CheckChangedCmdProperty, "SecondOtherWomanCommand");

            _secondOtherCntactBtn.SetBinding(Button.CommandProperty, "SecondOtherContactsCommand");

            // Each extra section and the divider above it share one visibility flag. Hiding a
            // contact therefore also removes its separator, and no gray bar is left hanging.
            _firstOtherGrid.SetBinding(Grid.IsVisibleProperty, "FirstVisible");
            _secondOtherGrid.SetBinding(Grid.IsVisibleProperty, "SecondVisible");

            _firstBox.SetBinding(BoxView.IsVisibleProperty, "FirstVisible");
            _secondBox.SetBinding(BoxView.IsVisibleProperty, "SecondVisible");
            // All three pickers show the same OwnerList entries. Each picker's selection is kept
            // apart through its own index property.
            _ownerPicker.SetBinding(Picker.ItemsSourceProperty, "OwnerList");
            _secondPicker.SetBinding(Picker.ItemsSourceProperty, "OwnerList");
            _firstPicker.SetBinding(Picker.ItemsSourceProperty, "OwnerList");

            // Picker.SelectedIndex binds two-way by default in Xamarin.Forms, so a user's choice
            // flows back to OwnerIndex, SecondIndex or FirstIndex.
            _ownerPicker.SetBinding(Picker.SelectedIndexProperty, "OwnerIndex");
            _secondPicker.SetBinding(Picker.SelectedIndexProperty, "SecondIndex");
            _firstPicker.SetBinding(Picker.SelectedIndexProperty, "FirstIndex");
        }
    }
}
