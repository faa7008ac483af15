/*
 * Builds a multi-line text box with a character limit: an Editor fills an AbsoluteLayout, a grey
 * hint label overlays its top-left while the text is empty, and a counter in the bottom-right
 * shows the current and maximum length as "n/max". The constructor stores the limit, creates the
 * controls, lays them out, then shows the root view; each step reads what the previous one set.
 * The Editor's TextChanged handler keeps the count, rolls back any edit past the limit and colours
 * the counter red at the limit. Focus handlers toggle the hint and the surrounding background
 * colour.
 */
using System;
using Xamarin.Forms;
namespace FenviVex.Control
{
    [Obsolete("待完善_QX")]
    public class NumberEditor : ContentView
    {
        /// <summary>
        /// 主编辑器
        /// </summary>
        private Editor showTextEditor;
        /// <summary>
        /// The setter also notifies ContentTextStr, because that property reads and writes straight
        /// through to this editor's Text.
        /// </summary>
        public Editor ShowTextEditor
        {
            get { return showTextEditor; }
            set
            {
                if (object.Equals(showTextEditor, value))
                {
                    return;
                }
                showTextEditor = value;

                OnPropertyChanged("ContentTextStr");
                OnPropertyChanged("ShowTextEditor");
                
            }
        }



        /// <summary>
        /// 主编辑器的text
        /// </summary>
        public string ContentTextStr
        {
            // There is no separate field: the value lives in the editor, so the editor must exist
            // before this is read or set.
            get { return ShowTextEditor.Text; }
            set
            {
                if (String.Equals(ContentTextStr, value, StringComparison.Ordinal))
                {
                    return;
                }
                ShowTextEditor.Text = value;

                OnPropertyChanged("ContentTextStr");
            }
        }


        /// <summary>
        /// A two-way bindable property with default ""; its change callback copies each new value
        /// into the inner editor's Text.
        /// </summary>
        public static readonly BindableProperty TextProperty_NumEditor =
                   BindableProperty.Create<NumberEditor, string>(p => p.ShowTextEditor.Text,
                                                        "", 
                                                        BindingMode.TwoWay, 
                                                        null, 
                                                        ThisEditorTextChanged);

        /// <summary>
        /// Pushes a bound value into the editor, which raises the editor's TextChanged, so the
        /// length limit applies to bound text as well.
        /// </summary>
        private static void ThisEditorTextChanged(BindableObject bindable, string oldValue, string newValue)
        {
            var control = bindable as NumberEditor;
            control.ShowTextEditor.Text = newValue;
        }



        /// <summary>
        /// 显示当前编辑框字符数量的Lable
        /// </summary>
        private Label showNumberLab;
        public Label ShowNumberLab
        {
            get { return showNumberLab; }
            set
            {
                if (object.Equals(showNumberLab, value))
                {
                    return;
                }
                showNumberLab = value;

                OnPropertyChanged("ShowNumberLab");
            }
        }

        /// <summary>
        /// 提示用户文本的Lab(是什么，及其规则)
        /// </summary>
        private Label placStrLab;
        /// <summary>
        /// The setter also notifies PlacString, which reads through to this label's Text.
        /// </summary>
        private Label PlacStrLab
        {
            get { return placStrLab; }
            set
            {
                if (object.Equals(placStrLab, value))
                {
                    return;
                }
                placStrLab = value;

                OnPropertyChanged("PlacString");
                OnPropertyChanged("PlacStrLab");

            }
        }

        /// <summary>
        /// 主编辑器的文本
        /// </summary>
        private string itemCurrText;
        /// <summary>
        /// Mirrors the editor's text; it is updated on each TextChanged and decides whether the
        /// hint shows.
        /// </summary>
        private string ItemCurrText
        {
            get { return itemCurrText; }
            set
            {
                if (String.Equals(itemCurrText, value, StringComparison.Ordinal))
                {
                    return;
                }
                itemCurrText = value;

                OnPropertyChanged("ItemCurrText");
            }
        }

        /// <summary>
        /// 提示用户文本的string
        /// </summary>
        public string PlacString
        {
            get { return PlacStrLab.Text; }
            set
            {
                if (String.Equals(PlacString, value, StringComparison.Ordinal))
                {
                    return;
                }

                PlacStrLab.Text = value;
                OnPropertyChanged("PlacString");
            }
        }


        /// <summary>
        /// 允许内容最大字符
        /// </summary>
        private int _contNumbers;
        /// <summary>
        /// Set once by the constructor before the controls exist, so the counter's initial text
        /// already includes it.
        /// </summary>
        public int ContNumbers
        {
            get { return _contNumbers; }
            set
            {
                if (_contNumbers == value)
                {
                    return;
                }
                _contNumbers = value;

                OnPropertyChanged("ContNumbers");
            }
        }

        /// <summary>
        /// 当前字符数量
        /// </summary>
        private int currNumbers;
        /// <summary>
        /// Holds the last length seen by TextChanged; it keeps its previous value when the new text
        /// is null.
        /// </summary>
        private int CurrNumbers
        {
            get { return currNumbers; }
            set
            {
                if (currNumbers == value)
                {
                    return;
                }
                currNumbers = value;

                OnPropertyChanged("CurrNumbers");
            }
        }


        /// <summary>
        /// 根contentView
        /// </summary>
        private ContentView rootContView;
        public ContentView RootContView
        {
            get { return rootContView; }
            set
            {
                if (object.Equals(rootContView, value))
                {
                    return;
                }
                rootContView = value;

                OnPropertyChanged("RootContView");

            }
        }

        /// <summary>
        /// 主Lay
        /// </summary>
        private AbsoluteLayout mainAbsoLay;
        private AbsoluteLayout MainAbsoLay
        {
            get { return mainAbsoLay; }
            set
            {
                if (object.Equals(mainAbsoLay, value))
                {
                    return;
                }
                mainAbsoLay = value;

                OnPropertyChanged("MainAbsoLay");
            }
        }


        public NumberEditor(int maxTextNum)
        {
            this.ContNumbers = maxTextNum;

            // On iOS the 1-unit padding lets this grey background show around the white root view
            // as a border, which the focus handlers recolour.
            if (Device.OS == TargetPlatform.iOS)
            {
                Padding = new Thickness(1, 1, 1, 1);
                BackgroundColor = Color.FromHex("#afafaf");
            }

            // Controls must exist before SetLayouts positions them, and RootContView is created
            // only inside SetLayouts, so these three steps keep this order.
            InitCtrlsForThisView();
            SetLayouts();
            base.Content = this.RootContView;

        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        public void InitCtrlsForThisView()
        {


            this.PlacStrLab = new Label()
            {
                TextColor = Color.FromHex("#afafaf"),
                FontSize = 12,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };
            this.PlacStrLab.Focused += PlacStrLab_Focused;


            this.ShowTextEditor = new Editor()
            {
                FontSize = 14,
                TextColor = Color.Black
            };
            this.ShowTextEditor.TextChanged += ShowTextEditor_TextChanged;
            this.ShowTextEditor.Focused += ShowTextEditor_Focused;
            this.ShowTextEditor.Unfocused += ShowTextEditor_Unfocused;


            // Starts as "0/max", for example "0/140" for a limit of 140, because CurrNumbers is
            // still zero here.
            var lab = new Label()
            {
                TextColor = Color.FromHex("#afafaf"),
                Text = CurrNumbers.ToString() + "/" + ContNumbers.ToString(),
                HorizontalTextAlignment = TextAlignment.End,
                FontSize = 12,
            };
            this.ShowNumberLab = lab;


        }


        void PlacStrLab_Focused(object sender, FocusEventArgs e)
        {
            PlacStrLab.IsVisible = false;
        }

        void ShowTextEditor_Unfocused(object sender, FocusEventArgs e)
        {
            this.BackgroundColor = Color.FromHex("#afafaf");
            // The hint comes back only when focus leaves an empty editor.
            PlacStrLab.IsVisible = string.IsNullOrEmpty(ShowTextEditor.Text) ? true : false;
            ShowNumberLab.Text = CurrNumbers.ToString() + "/" + ContNumbers.ToString();
        }

        void ShowTextEditor_Focused(object sender, FocusEventArgs e)
        {
            // Stays orange while focused; on iOS this colours the 1-unit border.
            this.BackgroundColor = Color.FromHex("#ffa509");

            PlacStrLab.IsVisible = false;

            ShowNumberLab.Text = CurrNumbers.ToString() + "/" + ContNumbers.ToString();
        }
        void ShowTextEditor_TextChanged(object sender, TextChangedEventArgs e)
        {
            ItemCurrText = ((Editor)sender).Text;

            if (e.NewTextValue != null)
            {
                // A null NewTextValue leaves the previous count in place.
                CurrNumbers = e.NewTextValue.Length;
            }

            PlacStrLab.IsVisible = string.IsNullOrEmpty(ItemCurrText) ? true : false;


            // Example with a limit of 10: typing an 11th character gives CurrNumbers 11, so the
            // text is reset to the 10-character old value. That reset raises TextChanged again,
            // which sets CurrNumbers to 10, takes the equal branch and turns the counter red, so
            // the final line below also shows "10/10".
            if (CurrNumbers > ContNumbers)
            {
                ShowTextEditor.Text = e.OldTextValue;
            }

            else if (CurrNumbers == ContNumbers)
            {
                // At exactly the limit the text is kept and only the counter turns red.
                ShowNumberLab.TextColor = Color.Red;
            }
            else
            {
                // Below the limit the counter returns to grey, so it recovers once text is deleted
                // from a full editor.
                ShowTextEditor.Text = e.NewTextValue;

                ShowNumberLab.TextColor = Color.FromHex("#afafaf");
            }
            ShowNumberLab.Text = CurrNumbers.ToString() + "/" + ContNumbers.ToString();
        }

        /// <summary>
        /// 布局
        /// </summary>
        private void SetLayouts()
        {
            //主Lay
            this.MainAbsoLay = new AbsoluteLayout()
            {
                Padding = new Thickness(0, 0, 10, 0)
            };
            //根View
            this.RootContView = new ContentView()
            {

                BackgroundColor = Color.White,
                Content = MainAbsoLay
            };


            // SizeProportional with width and height 1 makes the editor fill the whole layout from
            // its top-left corner.
            AbsoluteLayout.SetLayoutBounds(ShowTextEditor, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(ShowTextEditor, AbsoluteLayoutFlags.SizeProportional);
            MainAbsoLay.Children.Add(ShowTextEditor);

            // Only the width is proportional: the hint sits 10 units in and 14 down, spans the
            // full width and is 40 units high, over the editor's first lines.
            AbsoluteLayout.SetLayoutBounds(PlacStrLab, new Rectangle(10, 14, 1, 40));
            AbsoluteLayout.SetLayoutFlags(PlacStrLab, AbsoluteLayoutFlags.WidthProportional);
            MainAbsoLay.Children.Add(PlacStrLab);

            // Position is proportional and size absolute: an 80 by 15 box placed 95% of the free
            // space across and down, near the bottom-right corner.
            AbsoluteLayout.SetLayoutBounds(ShowNumberLab, new Rectangle(0.95, 0.95, 80, 15));
            AbsoluteLayout.SetLayoutFlags(ShowNumberLab, AbsoluteLayoutFlags.PositionProportional);
            MainAbsoLay.Children.Add(ShowNumberLab);


        }
    }
}
