/*
 * Builds one list row for a second-hand house listing. The constructor creates every label, tag,
 * image and the tap recognizer, and binds each one by property name to whatever object becomes the
 * cell's BindingContext. It then nests them into a header grid, a three-row body grid and a
 * divider, all inside one vertical StackLayout assigned to View. No data is set directly: text,
 * colors, visibility, the image source and the tap command all come from the bound item, so that
 * item must expose the named properties for the row to fill.
 */
using System;
using Xamarin.Forms;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Common;
using FFImageLoading.Forms;
using FenviVex.Pages;
using FreshMvvm;

namespace FenviVex.Control.HouseSourceCell {
    /// <summary>
    /// Derives from ViewCell so it can serve as a ListView row; when its BindingContext changes,
    /// the bindings created once in the constructor resolve again against the new item.
    /// </summary>
    public class SecondHouseCell : ViewCell {

        ///楼盘名
        Xamarin.Forms.Label _projectNameLabel;
        /// <summary>
        /// Same pattern for every control property here: object.Equals returns early when the same
        /// instance is assigned again; otherwise the value is stored and OnPropertyChanged raises
        /// PropertyChanged with the caller's member name, here ProjectNameLabel.
        /// </summary>
        public Xamarin.Forms.Label ProjectNameLabel {
            get { return _projectNameLabel; }
            set {
                if (object.Equals(_projectNameLabel, value)) return;
                _projectNameLabel = value; OnPropertyChanged ();
            }
        }

        /// <summary>
        /// Small bordered tag shown beside the project name; its text, tint and visibility are all
        /// bound in the constructor.
        /// </summary>
        LabelBorder _projectNameTypeLabel;
        public LabelBorder ProjectNameTypeLabel {
            get { return _projectNameTypeLabel; }
            set {
                if (object.Equals(_projectNameTypeLabel, value)) return;
                _projectNameTypeLabel = value; OnPropertyChanged ();
            }
        }


        Xamarin.Forms.Label _projectSecontNameLabel;
        ///楼盘次级别标题
        public Xamarin.Forms.Label ProjectSecontNameLabel {
            get { return _projectSecontNameLabel; }
            set {
                if (object.Equals(_projectSecontNameLabel, value)) return;
                _projectSecontNameLabel = value; OnPropertyChanged ();
            }
        }

        Xamarin.Forms.Label _publishDateLabel;
        public Xamarin.Forms.Label PublishDateLabel {
            get { return _publishDateLabel; }
            set {
                if (object.Equals(_publishDateLabel, value)) return;
                _publishDateLabel = value; OnPropertyChanged ();
            }
        }

        CachedImage _projectImage;
        public CachedImage ProjectImage {
            get { return _projectImage; }
            set {
                if (object.Equals(_projectImage, value)) return;
                _projectImage = value; OnPropertyChanged ();
            }
        }

        Xamarin.Forms.Label _projectDetail;
        public Xamarin.Forms.Label ProjectDetail {
            get { return _projectDetail; }
            set {
                if (object.Equals(_projectDetail, value)) return;
                _projectDetail = value; OnPropertyChanged ();
            }
        }


        Xamarin.Forms.Label _totalPrice;
        public Xamarin.Forms.Label TotalPrice {
            get { return _totalPrice; }
            set {
                if (object.Equals(_totalPrice, value)) return;
                _totalPrice = value; OnPropertyChanged ();
            }
        }

        Xamarin.Forms.Label _uintPriceLabel;
        public Xamarin.Forms.Label UintPriceLabel {
            get { return _uintPriceLabel; }
            set {
                if (object.Equals(_uintPriceLabel, value)) return;
                _uintPriceLabel = value; OnPropertyChanged ();
            }
        }

        LabelBorder _tag1;
        public LabelBorder Tag1 {
            get { return _tag1; }
            set {
                if (object.Equals(_tag1, value)) return;
                _tag1 = value; OnPropertyChanged ();
            }
        }

        LabelBorder _tag2;
        public LabelBorder Tag2 {
            get { return _tag2; }
            set {
                if (object.Equals(_tag2, value)) return;
                _tag2 = value; OnPropertyChanged ();
            }
        }

        /// <summary>
        /// Its command and parameter are bound in the constructor, so an instance assigned later
        /// through this setter has none of those bindings.
        /// </summary>
        TapGestureRecognizer _detailgesture;
        public TapGestureRecognizer Detailgesture {
            get { return _detailgesture; }
            set {
                if (object.Equals(_detailgesture, value))
                    return;
                _detailgesture = value;
                OnPropertyChanged ();
            }
        }



        //底层
        public SecondHouseCell ()
        {
            ProjectNameLabel = new Xamarin.Forms.Label {
                FontSize = 13,
                TextColor = Color.FromHex("#333333"),
                LineBreakMode = LineBreakMode.TailTruncation

            };
            // nameof only supplies the string ProjectName, so the path resolves on the runtime
            // BindingContext whether or not that object is a BaseHouse.
            ProjectNameLabel.SetBinding (Xamarin.Forms.Label.TextProperty, new Binding (
                path: nameof(BaseHouse.ProjectName) ));

            // The 3-unit left margin separates the type tag from the project name in the same
            // horizontal stack.
            ProjectNameTypeLabel = new LabelBorder {
                Margin = new Thickness(3, 0, 0, 0)
            };
            ProjectNameTypeLabel.SetBinding (LabelBorder.LabelTextProperty, new Binding (path: nameof (SecondHandHouse.ProjectType)));
            ProjectNameTypeLabel.SetBinding (LabelBorder.TintColorProperty, new Binding (path: nameof (SecondHandHouse.ProjectTypeColor)));
            // The one-argument Binding constructor takes the path, so this is the same as the
            // path: form used on the lines above.
            ProjectNameTypeLabel.SetBinding (LabelBorder.IsVisibleProperty, new Binding (nameof (SecondHandHouse.ProjectTypeVisible)));

            ProjectSecontNameLabel = new Xamarin.Forms.Label {
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize = 12,
                TextColor = Color.FromHex ("#333333"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            ProjectSecontNameLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(path: nameof (SecondHandHouse.ProjectSecondName)));

            PublishDateLabel = new Xamarin.Forms.Label {
                FontSize = 9,
                TextColor = Color.FromHex ("#afafaf"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            PublishDateLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(path: nameof(SecondHandHouse.PublishDate)));

            ProjectDetail = new Xamarin.Forms.Label {
                FontSize = 12,
                TextColor = Color.FromHex("#afafaf"),
                LineBreakMode = LineBreakMode.TailTruncation
            };
            ProjectDetail.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(path: nameof (SecondHandHouse.Detail)));

            // Sits directly after ProjectDetail in the same zero-spacing horizontal stack.
            UintPriceLabel = new Xamarin.Forms.Label {
                FontSize = 12,
                TextColor = Color.FromHex("#ff1a09"),
                HorizontalOptions = LayoutOptions.End,
            };
            UintPriceLabel.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(path: nameof(SecondHandHouse.UintPrice)));

            // FillAndExpand with end text alignment pushes the total price to the right edge of
            // whatever width Tag1 and Tag2 leave in their row.
            TotalPrice = new Xamarin.Forms.Label {
                VerticalOptions = LayoutOptions.EndAndExpand,                
                TextColor = Color.FromHex ("#ff1a09"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalTextAlignment = TextAlignment.End,
            };
            TotalPrice.SetBinding(Xamarin.Forms.Label.TextProperty, new Binding(path: nameof(SecondHandHouse.TotalPrice)));

            // The 3-unit right margin keeps Tag1 apart from Tag2.
            Tag1 = new LabelBorder {
                Margin = new Thickness (0, 0, 3, 0)
            };
            Tag1.SetBinding (LabelBorder.LabelTextProperty, new Binding (path: nameof (SecondHandHouse.Tag1)));
            Tag1.SetBinding (LabelBorder.TintColorProperty, new Binding (path: nameof (SecondHandHouse.Tag1Color)));
            Tag1.SetBinding (LabelBorder.IsVisibleProperty, new Binding (nameof (SecondHandHouse.Tag1Visible)));

            Tag2 = new LabelBorder();
            Tag2.SetBinding (LabelBorder.LabelTextProperty, new Binding (path: nameof (SecondHandHouse.Tag2)));
            Tag2.SetBinding (LabelBorder.TintColorProperty, new Binding (path: nameof (SecondHandHouse.Tag2Color)));
            Tag2.SetBinding (LabelBorder.IsVisibleProperty, new Binding (nameof (SecondHandHouse.Tag2Visible)));

            #region 住宅


            // Header row: the Auto column sizes to the publish date and the star column gives the
            // name and type tag the remaining width.
            var top = new Grid {

                Margin = new Thickness(0,0,15,0),
                ColumnSpacing = 0,
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto}
                },
                Children = {
                    {new StackLayout {
                            Orientation = StackOrientation.Horizontal,
                            Spacing = 0,
                            Children ={ ProjectNameLabel,ProjectNameTypeLabel}
                        },0,0 },
                    { PublishDateLabel, 1, 0}
                }

            };

            // Fixed 100 by 75 cell that holds the picture and, layered over it, the hot badge.
            var photo = new Grid {
                VerticalOptions = LayoutOptions.StartAndExpand,
                RowDefinitions={new RowDefinition{Height = 75,}},
                ColumnDefinitions={new ColumnDefinition{Width = 100}},
                RowSpacing = 0,
            };

            //楼盘图片部分
            ProjectImage = new CachedImage {
                HeightRequest=75,
                WidthRequest=100,
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Aspect=Aspect.AspectFill,
                ErrorPlaceholder = "defaultHouse.png",
                LoadingPlaceholder = "defaultHouse.png",
            };
            // CachedImage shows defaultHouse.png while the bound source loads and again if loading
            // fails.
            ProjectImage.SetBinding(CachedImage.SourceProperty, new Binding(path: nameof(SecondHandHouse.ProjectImage)));
            photo.Children.Add(ProjectImage, 0, 0);

            //顶部红色属性展示部分
            var hotTag = new StackLayout {
                Padding = new Thickness(2, 0, 2, 0), 
                BackgroundColor = Color.Red, 
                VerticalOptions = LayoutOptions.StartAndExpand, 
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Children = {new Xamarin.Forms.Label{Text="热",FontSize=11,TextColor=Color.White}}, 
            };
            // The badge is shown only when the item's IsHot is true.
            hotTag.SetBinding (VisualElement.IsVisibleProperty, new Binding (nameof(SecondHandHouse.IsHot)));
            // Added after the image in the same cell, so it is drawn on top; StartAndExpand on
            // both axes keeps it small in the top-left corner instead of stretched over the
            // picture.
            photo.Children.Add(hotTag, 0, 0);

            // Body grid: column 0 holds the photo and the star column 1 takes the text. The text
            // rows also span the Auto column 2. HeightRequest 75 matches the photo, so the three
            // equal star rows get about 25 units each.
            var bottomGrid = new Grid {
                HeightRequest = 75,
                RowSpacing = 0,
                Margin = new Thickness (0, 10, 15, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = {
                    new ColumnDefinition { Width = GridLength.Auto},
                    new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Auto},
                },
            };

            // One row each for the subtitle, the detail with unit price, and the tags with total
            // price.
            for (int i = 0; i < 3; i++)
                bottomGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            Grid.SetColumn(photo, 0);
            Grid.SetRow(photo, 0);
            // Spanning rows 0 to 2 places the photo beside the whole text block.
            Grid.SetRowSpan(photo, 3);
            bottomGrid.Children.Add(photo);

            Grid.SetColumn(ProjectSecontNameLabel, 1);
            Grid.SetRow(ProjectSecontNameLabel, 0);
            // A span of 2 covers columns 1 and 2, so the subtitle takes all the width to the right
            // of the photo.
            Grid.SetColumnSpan(ProjectSecontNameLabel, 2);
            bottomGrid.Children.Add(ProjectSecontNameLabel);

            // Centered vertically in row 1; with Spacing 0 the unit price follows the detail text
            // directly.
            var detailStack = new StackLayout {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                Children = { ProjectDetail, UintPriceLabel },
            };
            Grid.SetColumn(detailStack, 1);
            Grid.SetRow(detailStack, 1);
            Grid.SetColumnSpan(detailStack, 2);
            bottomGrid.Children.Add(detailStack);

            // Children.Add(view, left, top) places this stack at column 1, row 2.
            bottomGrid.Children.Add(
                new StackLayout
                {                    
                    VerticalOptions=LayoutOptions.EndAndExpand,
                    Spacing = 0,
                    Orientation = StackOrientation.Horizontal,
                    Children = { 
                        Tag1,
                        Tag2,
                        TotalPrice, }
                }, 1, 2
            );
            // Index 3 is this tag and total-price stack only because it is the fourth child added,
            // after photo, subtitle and detailStack. Adding or reordering children above shifts
            // the index and gives the span to another view. The span of 2 widens the stack over
            // column 2 like the rows above it.
            bottomGrid.Children [3].SetValue (Grid.ColumnSpanProperty, 2);

            Detailgesture = new TapGestureRecognizer();
            // The command comes from the item's DetailCommand, and the path "." binds
            // CommandParameter to the BindingContext itself, so the command receives the row's
            // item.
            Detailgesture.SetBinding (TapGestureRecognizer.CommandProperty, new Binding (nameof (SecondHandHouse.DetailCommand )));
            Detailgesture.SetBinding (TapGestureRecognizer.CommandParameterProperty, new Binding ("."));
            // Divider from UIFactory; the 10-unit top margin separates it from the body grid.
            var line = UIFactory.CreateHorLine ();
            line.Margin = new Thickness (0, 10, 0, 0);
            // The 15-unit left padding here, together with the 15-unit right margins on top and
            // bottomGrid, insets the content on both sides. The divider has no right margin, so it
            // runs to the right edge. View is assigned last, once every child has been built.
            View = new StackLayout {
                HorizontalOptions=LayoutOptions.Fill,
                Spacing = 0,
                Padding = new Thickness (15,10, 0, 0),
                Children = {
                    top,
                    bottomGrid,
                    line
                },
            };

            #endregion

        }

    }
}
