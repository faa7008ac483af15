/*
 * Builds a fixed-height list row that shows one OffHouseResModel item. The constructor calls
 * InitCtrls, SetBindings and SetLayouts in that order. InitCtrls creates the labels and the border
 * view. SetBindings binds them to model properties, and those bindings resolve against whatever
 * BindingContext the hosting list gives the cell. SetLayouts nests the controls into a vertical
 * root stack, and the root becomes the cell's View.
 */
using System;

using Xamarin.Forms;
using FenviVex.Models;

namespace FenviVex.Control
{
    internal class OffHoseResourcesCell : ViewCell
    {
        /// <summary>
        /// Backing fields for the layout containers; SetLayouts assigns them through the properties
        /// below, nesting TopStackLay inside CenterStackLay and both CenterStackLay and
        /// BottomStackLay inside RootStackLay.
        /// </summary>
        private StackLayout _RootStackLay;
        private StackLayout _TopStackLay;
        private  StackLayout _CenterStackLay;
        private StackLayout _BottomStackLay;

        /// <summary>
        /// Backing fields for the content controls; InitCtrls assigns them, and they stay null
        /// until it runs.
        /// </summary>
        Label _HouseNameLab;
        Label _HouseTypeLab;
        ContentView _HouseTypeLabBordCV;
        Label _TimeLabel;
        Label _CenterDetailLab;

        Label _BottomDetailLab;
        Label _BottomPriceLab;

        /// <summary>
        /// One-unit-high grey label used as a separator line under each row's content.
        /// </summary>
        Label _BottmLineLab;


        #region 属性
        /// <summary>
        /// Every property here follows the same pattern: if object.Equals finds the new value equal
        /// to the current one (including both being null), the setter returns without raising
        /// PropertyChanged; otherwise it stores the value and raises PropertyChanged with the
        /// property's name as a literal string, which must be kept in step if the property is
        /// renamed.
        /// </summary>
        public StackLayout RootStackLay
        {
            get
            {
                return _RootStackLay;
            }

            set
            {
                if (object.Equals(_RootStackLay, value))
                {
                    return;
                }
                _RootStackLay = value;
                OnPropertyChanged("RootStackLay");
            }
        }
        public StackLayout TopStackLay
        {
            get
            {
                return _TopStackLay;
            }

            set
            {
                if (object.Equals(_TopStackLay, value))
                {
                    return;
                }
                _TopStackLay = value;
                OnPropertyChanged("TopStackLay");
            }
        }
        public StackLayout CenterStackLay
        {
            get
            {
                return _CenterStackLay;
            }

            set
            {
                if (object.Equals(_CenterStackLay, value))
                {
                    return;
                }
                _CenterStackLay = value;
                OnPropertyChanged("CenterStackLay");
            }
        }
        public StackLayout BottomStackLay
        {
            get
            {
                return _BottomStackLay;
            }

            set
            {
                if (object.Equals(_BottomStackLay, value))
                {
                    return;
                }
                _BottomStackLay = value;
                OnPropertyChanged("BottomStackLay");
            }
        }
        public Label HouseNameLab
        {
            get
            {
                return _HouseNameLab;
            }

            set
            {
                if (object.Equals(_HouseNameLab, value))
                {
                    return;
                }
                _HouseNameLab = value;
                OnPropertyChanged("HouseNameLab");
            }
        }
        public Label HouseTypeLab
        {
            get
            {
                return _HouseTypeLab;
            }

            set
            {
                if (object.Equals(_HouseTypeLab, value))
                {
                    return;
                }
                _HouseTypeLab = value;
                OnPropertyChanged("HouseTypeLab");
            }
        }
        /// <summary>
        /// Wrapper around HouseTypeLab whose background colour shows through its 1-unit padding as
        /// a border around the white label.
        /// </summary>
        public ContentView HouseTypeLabBordCV
        {
            get
            {
                return _HouseTypeLabBordCV;
            }

            set
            {
                if (object.Equals(_HouseTypeLabBordCV, value))
                {
                    return;
                }
                _HouseTypeLabBordCV = value;
                OnPropertyChanged("HouseTypeLabBordCV");
            }
        }
        public Label TimeLabel
        {
            get
            {
                return _TimeLabel;
            }

            set
            {
                if (object.Equals(_TimeLabel, value))
                {
                    return;
                }
                _TimeLabel = value;
                OnPropertyChanged("TimeLabel");
            }
        }
        public Label CenterDetailLab
        {
            get
            {
                return _CenterDetailLab;
            }

            set
            {
                if (object.Equals(_CenterDetailLab, value))
                {
                    return;
                }
                _CenterDetailLab = value;
                OnPropertyChanged("CenterDetailLab");
            }
        }
        public Label BottomDetailLab
        {
            get
            {
                return _BottomDetailLab;
            }

            set
            {
                if (object.Equals(_BottomDetailLab, value))
                {
                    return;
                }
                _BottomDetailLab = value;
                OnPropertyChanged("BottomDetailLab");
            }
        }
        public Label BottomPriceLab
        {
            get
            {
                return _BottomPriceLab;
            }

            set
            {
                if (object.Equals(_BottomPriceLab, value))
                {
                    return;
                }
                _BottomPriceLab = value;
                OnPropertyChanged("BottomPriceLab");
            }
        }
        public Label BottmLineLab
        {
            get
            {
                return _BottmLineLab;
            }

            set
            {
                if (object.Equals(_BottmLineLab, value))
                {
                    return;
                }
                _BottmLineLab = value;
                OnPropertyChanged("BottmLineLab");
            }
        }
        #endregion

        /// <summary>
        /// The call order matters: SetBindings and SetLayouts both dereference the controls
        /// InitCtrls creates, so moving either before InitCtrls would throw a
        /// NullReferenceException, and View must be assigned after SetLayouts has built
        /// RootStackLay or the cell would show nothing.
        /// </summary>
        public OffHoseResourcesCell()
        {
            this.InitCtrls();
            this.SetBindings();
            this.SetLayouts();
            
            // Sets the Cell.IsEnabled flag to false for every instance of this row.
            this.IsEnabled = false;
            this.View = this.RootStackLay;
        }

        /// <summary>
        /// Creates every control with fixed styling but no text; all displayed text and the tag
        /// colour come later from the bindings set in SetBindings.
        /// </summary>
        public void InitCtrls()
        {
            this.HouseNameLab = new Label()
            {
               TextColor = Color.Black,
                FontSize  = 16,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center
            };

            // White background with a height request of 14 for 12-point text; the text colour is
            // not set here because SetBindings binds it to the model's tint colour.
            this.HouseTypeLab = new Label()
            {
                BackgroundColor  = Color.White,
                FontSize = 12,
                HeightRequest=14
                

            };
            // Margin of 5 above and below keeps the tag from filling the 30-unit-high centre row.
            this.HouseTypeLabBordCV = new ContentView()
            {
                Content = this.HouseTypeLab,
                Padding = new Thickness(1,1,1,1),
                Margin = new Thickness(0, 5, 0, 5)
            };
            // EndAndExpand pushes the time to the right edge of CenterStackLay, opposite
            // TopStackLay.
            this.TimeLabel = new Label()
            {
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize=14
               
            };
            this.CenterDetailLab = new Label()
            {
                TextColor = Color.FromHex("#afafaf"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14
            };
            this.BottomDetailLab = new Label()
            {
                TextColor=Color.FromHex("#afafaf"),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
               VerticalTextAlignment= TextAlignment.Start,
                FontSize=14
                
            };
            // Red, right-aligned and top-aligned so the price lines up with the top of
            // BottomDetailLab on the same row.
            this.BottomPriceLab = new Label()
            {
                TextColor = Color.FromHex("#ff1a09"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = 16

            };

            this.BottmLineLab = new Label()
            {
                BackgroundColor = Color.FromHex("#dedfe0"),
                HeightRequest=1,
              
                HorizontalOptions = LayoutOptions.FillAndExpand
               
            };

        }
        /// <summary>
        /// Builds the view tree bottom-up, because each container's Children initializer needs its
        /// child controls and inner stacks to exist already. The resulting layout is: Root
        /// (vertical) -&gt; Center (horizontal: Top [detail text, tag] then time) -&gt; Bottom
        /// (horizontal: detail, price) -&gt; separator line.
        /// </summary>
        public void SetLayouts()
        {
            // Puts the detail text first and the coloured tag after it, 15 units apart, on one
            // horizontal line.
            this.TopStackLay = new StackLayout() {
                 Children = { this.CenterDetailLab , this.HouseTypeLabBordCV  },
                Spacing=15,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions=LayoutOptions.StartAndExpand
            };
            // The 10/5 padding insets the top row inside the root stack's own 10/5 padding, so the
            // content starts 20 units from each side edge.
            this.CenterStackLay = new StackLayout()
            {
                Children = { this.TopStackLay,
                this.TimeLabel },
                Padding = new Thickness(10, 5, 10, 5),
                HeightRequest=30,
                Orientation =StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
               
            };
            if(Device.OS == TargetPlatform.Android)
            {
                this.CenterStackLay.HeightRequest = 30;
            }
         
            // Only a left padding of 10 is set, so the price label can extend to the root's right
            // padding while the detail text lines up with the centre row.
            this.BottomStackLay = new StackLayout()
            {
                Children = { this.BottomDetailLab,this.BottomPriceLab },
                HeightRequest=30,
                Padding = new Thickness(10, 0, 0, 0),
                Orientation = StackOrientation.Horizontal,
                Spacing=30,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            // Orientation is left at the StackLayout default (vertical), which stacks the centre
            // row, bottom row and separator with 5 units between them.
            this.RootStackLay = new StackLayout()
            {
                Children={this.CenterStackLay, this.BottomStackLay, this.BottmLineLab },
                Spacing=5,
                Padding = new Thickness(10, 5, 10, 5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            // The root's height request ends up as 70 on every platform.
            if (Device.OS == TargetPlatform.Android)
            {
                this.RootStackLay.HeightRequest = 70;
            }
            else
            {
                this.RootStackLay.HeightRequest = 70;
            }
          
        }
        /// <summary>
        /// Uses the expression-based SetBinding&lt;T&gt;, so each path is taken from the
        /// OffHouseResModel property named in the lambda. The bindings stay unresolved until the
        /// cell's BindingContext is set to a model item, and they are inherited by the controls
        /// once RootStackLay is the cell's View.
        /// </summary>
        public void SetBindings()
        {
            this.HouseTypeLab.SetBinding<OffHouseResModel>(Label.TextProperty, m=>m.HouseTypeBtnTittleStr);
            // HouseTypeBtnTintColocr drives both the border's background and the label's text
            // colour. This gives a tag drawn as coloured text on white inside a 1-unit frame of
            // the same colour; changing one binding without the other breaks that look.
            this.HouseTypeLabBordCV.SetBinding<OffHouseResModel>(ContentView.BackgroundColorProperty, m => m.HouseTypeBtnTintColocr);
            this.HouseTypeLab.SetBinding<OffHouseResModel>(Label.TextColorProperty, m => m.HouseTypeBtnTintColocr);

            this.TimeLabel.SetBinding<OffHouseResModel>(Label.TextProperty, m=>m.TimeLabelStr);
            this.CenterDetailLab.SetBinding<OffHouseResModel>(Label.TextProperty, m=>m.CenterDetailLabStr);

            // The bottom row pairs BottomDetailLabStr on the left with BottomPriceLabStr on the
            // right; the price label's formatting comes only from the model string.
            this.BottomDetailLab.SetBinding<OffHouseResModel>(Label.TextProperty, m=>m.BottomDetailLabStr);
            this.BottomPriceLab.SetBinding<OffHouseResModel>(Label.TextProperty, m => m.BottomPriceLabStr);

        }

    }
}
