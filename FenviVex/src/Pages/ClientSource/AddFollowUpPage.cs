/*
 * Builds a Xamarin.Forms page for writing a follow-up entry. It has a type picker, a multi-line
 * editor with a label laid over it as a placeholder, and a tappable submit label, all bound to
 * AddFollowUpPageModel through BindingContext. Each time the page appears, it rebuilds the
 * inherited title bar according to the view model's IsForce flag. The same flag also makes the
 * hardware back button show a tip instead of leaving the page. Focus and text events on the editor
 * decide whether the placeholder label shows.
 */
using FreshMvvm;
using Xamarin.Forms;
using FenviVex.Common;
using FenviVex.PageModels.ClientSource;

namespace FenviVex.Pages.ClientSource
{
    public class AddFollowUpPage : BaseContentPage
    {
        /// <summary>
        /// Null when BindingContext is not an AddFollowUpPageModel. OnBackButtonPressed checks for
        /// this, but OnAppearing reads it directly.
        /// </summary>
        public AddFollowUpPageModel ViewModel => BindingContext as AddFollowUpPageModel;
        private StackLayout _rootStackL;
        private Editor ContentTextEntry;
        private Picker ShowTapyPK;
        private Label PlacStrLab;

        /// <summary>
        /// The setter raises OnPropertyChanged only when Equals reports a different layout, so
        /// assigning the same instance again does nothing.
        /// </summary>
        private StackLayout RootStackL
        {
            get => _rootStackL;
            set
            {
                if (Equals(_rootStackL, value)) return;
                _rootStackL = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// TitleName is assigned before InitTitleLayout runs. The body is built last because it
        /// places the inherited baseLayout above the page content.
        /// </summary>
        public AddFollowUpPage()
        {
            TitleName = "写跟进";
            InitTitleLayout();
            InitCtrlsAndSetLayoutForThisView();
        }

        void InitCtrlsAndSetLayoutForThisView()
        {

            ShowTapyPK = new Control.CustomPicker()
            {
                FontSize = 14,
                WidthRequest = 80,
                TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.EndAndExpand
            };
            // The binding paths come from nameof, so they track the view model's property names.
            // Index and item are bound separately, so the view model receives both the position
            // and the chosen object.
            ShowTapyPK.SetBinding(Picker.ItemsSourceProperty, nameof(ViewModel.PKChanaceItemListData));
            ShowTapyPK.SetBinding(Picker.SelectedIndexProperty, nameof(ViewModel.PKChanaceIndrex)); 
            ShowTapyPK.SetBinding(Picker.SelectedItemProperty, nameof(ViewModel.SelectedItem));

            ContentTextEntry = new Editor()
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf")
            };
            // The editor's text binds to ContentInputStr. The three event handlers below only
            // toggle the placeholder label and never touch the view model.
            ContentTextEntry.SetBinding<AddFollowUpPageModel>(Editor.TextProperty, vm => vm.ContentInputStr);
            ContentTextEntry.Focused += ContentTextEntry_Focused;
            ContentTextEntry.Unfocused += ContentTextEntry_Unfocused;
            ContentTextEntry.TextChanged += ContentTextEntry_TextChanged;

            var rightResult = UIFactory.CreateNextImage();
            var stlPKChance = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                HeightRequest = 44,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 15,
                Orientation = StackOrientation.Horizontal,

                Children =
                {
                    new Label (){Text="跟进类型",TextColor = Color.FromHex ("#333333"),FontSize = 14
                           , VerticalOptions = LayoutOptions .CenterAndExpand,HorizontalOptions = LayoutOptions .Start},ShowTapyPK,rightResult
                }
            };
            var lblcontent = new Label() { Text = "跟进内容：", FontSize = 14, TextColor = Color.FromHex("#333333"), HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Center, VerticalOptions = LayoutOptions.Start, };
            PlacStrLab = new Label()
            {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                Text = "请输入跟进内容",
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.End,
            };
            var al = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // With AbsoluteLayoutFlags.All, the rectangle (0, 0, 1, 1) is proportional, so the
            // editor fills the whole layout. The placeholder uses flags None, so its bounds are
            // absolute: x 2, y 5, width 100, height 15. Because it is added after the editor, it
            // is drawn on top of it.
            AbsoluteLayout.SetLayoutBounds(ContentTextEntry, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ContentTextEntry, AbsoluteLayoutFlags.All);
            al.Children.Add(ContentTextEntry);
            AbsoluteLayout.SetLayoutBounds(PlacStrLab, new Rectangle(2, 5, 100, 15));
            AbsoluteLayout.SetLayoutFlags(PlacStrLab, AbsoluteLayoutFlags.None);
            al.Children.Add(PlacStrLab);

            var stlInputcontain = new StackLayout
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(10, 15, 10, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    lblcontent, 
                    al

                }
            };

            var cvInputcontainer = new ContentView
            {
                Margin = new Thickness(15, 15, 15, 0),
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#eeeeee"),
                HeightRequest = 240,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = stlInputcontain
            };
            var submitLab = new Label()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.EndAndExpand,
                Text = "提交",
                HeightRequest = 48,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 18,
                TextColor = Color.White,
                BackgroundColor = Color.FromHex("#ffa509")

            };
            // A Label has no Command property, so the tap gesture carries the binding to
            // CommitLabGerComm instead.
            var tapGesture_submit = new TapGestureRecognizer();
            tapGesture_submit.SetBinding<AddFollowUpPageModel>(TapGestureRecognizer.CommandProperty, vm => vm.CommitLabGerComm);
            submitLab.GestureRecognizers.Add(tapGesture_submit);
            RootStackL = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                Children =
                {
                    stlPKChance,
                    UIFactory.CreateHorLine(),
                    cvInputcontainer,
                    submitLab,
                }
            };

            // baseLayout, the title bar from the base page, is stacked above RootStackL.
            // OnAppearing clears and refills baseLayout in place, so this layout tree stays the
            // same object.
            var stlRoot = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                    baseLayout,
                    RootStackL,
                }
            };
            Content = stlRoot;
        }
        /// <summary>
        /// When IsForce is true, the left icon is hidden and the title gets no right inset.
        /// Otherwise the icon is shown and the title gets a right inset of 40. These values take
        /// effect only because the title bar is rebuilt below.
        /// </summary>
        protected override void OnAppearing()
        {
            if (ViewModel.IsForce)
            {
                titleThickness = new Thickness(0, 0, 0, 0);
                LeftIcon_Visible = false;
            }
            else
            {
                titleThickness = new Thickness(0, 0, 40, 0);
                LeftIcon_Visible = true;
            }

            // Children are removed from the last index down to 0, so each RemoveAt never shifts an
            // item that has not been visited yet.
            if (baseLayout.Children.Count != 0)
            {
                for (var i = baseLayout.Children.Count - 1; i >= 0; i--)
                {
                    baseLayout.Children.RemoveAt(i);
                }
            }
            InitTitleLayout();
        }

        /// <summary>
        /// Returning true consumes the back press, so in forced mode the page stays open and
        /// ShowTip runs instead. With no view model, or with IsForce false, the default back
        /// handling runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (ViewModel != null)
            {
                if (ViewModel.IsForce)
                {
                    ViewModel.ShowTip();
                    return true;
                }
            }
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// The placeholder comes back on losing focus only if the text is null or empty. Whitespace
        /// alone counts as content and keeps it hidden.
        /// </summary>
        void ContentTextEntry_Unfocused(object sender, FocusEventArgs e)
        {
            PlacStrLab.IsVisible = string.IsNullOrEmpty(ContentTextEntry.Text);
        }

        /// <summary>
        /// The placeholder is hidden while editing, even before any text is typed.
        /// </summary>
        private void ContentTextEntry_Focused(object sender, FocusEventArgs e)
        {
            PlacStrLab.IsVisible = false;
        }

        /// <summary>
        /// TextChanged also fires when the binding sets the text from the view model. So a
        /// pre-filled ContentInputStr hides the placeholder without the user typing.
        /// </summary>
        private void ContentTextEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            var result = ((Editor)sender).Text;
            PlacStrLab.IsVisible = string.IsNullOrEmpty(result);
        }
    }
}
