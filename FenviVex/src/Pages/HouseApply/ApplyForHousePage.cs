/*
 * Builds a form page for applying to change a house listing's circulation status. The page shows a
 * title bar, then a grid of label and value rows with a date picker and a submit button. Most
 * values come from bindings to the page's binding context, which is expected to be an
 * ApplyForHousePageModel. Picking a date index writes a yyyy-MM-dd string back to the model's
 * timeStr, and tapping the button runs the model's HouseApplyPost command.
 */
using System;

using Xamarin.Forms;
using FenviVex.Common;
using FFImageLoading.Forms;
using FenviVex.Control;
using FenviVex.PageModels.HouseApply;

namespace FenviVex.Pages.HouseApply
{
	public class ApplyForHousePage : BaseContentPage
	{


        /// <summary>
        /// Backing field for MainView; it stays null until InitViews assigns the grid.
        /// </summary>
        Grid mainView;
        public Grid MainView
        {
            get
            {
                return mainView;
            }
            set
            {
                // Assigning the same grid again returns early, so no redundant property-changed
                // notification is raised.
                if (Object.Equals(this.mainView, value))
                {
                    return;
                }

                this.mainView = value;
                this.OnPropertyChanged("MainView");
            }
        }

        /// <summary>
        /// Null whenever BindingContext is unset or is another type, so callers must check before
        /// use.
        /// </summary>
        public ApplyForHousePageModel CurrentViewModel
        {
            get
            {
                return BindingContext as ApplyForHousePageModel;
            }
        }

        public ApplyForHousePage()
		{
          

              TitleName = "房源转流通申请";

            // InitTitleLayout is called before baseLayout is placed into the page content below.
            InitTitleLayout();


            // InitViews must run before Content is built, otherwise MainView would still be null
            // when added as a child.
            InitViews();



            Content =     new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    baseLayout,
                    MainView

                }
            };



        }



        public void InitViews(){




            var progetLabel1 = UIFactory.CreateLabel("房源");

            var proptyLabel1 = UIFactory.CreateLabel("住宅");
            // The literal text only shows until the binding supplies typeStr from the binding
            // context.
            proptyLabel1.SetBinding(Label.TextProperty, "typeStr");

            var proCodeLabel1 = UIFactory.CreateLabel("房源编号 :");
            proCodeLabel1.SetBinding(Label.TextProperty, "houseCodeAllSttr");

            var statusLabel = UIFactory.CreateLabel("非流通");

            var updateStatusLabel = UIFactory.CreateLabel("将  暂停  变更为  流通");
            updateStatusLabel.SetBinding(Label.TextProperty, "updateStatusStr");

            var datepicker = new CustomPicker()
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FontSize = 14,
                TextColor = Color.Black

            };
            // Both the item list and the selected index come from the view model, so the picker
            // shows no choices until a binding context with DateList is set.
            datepicker.SetBinding(Picker.ItemsSourceProperty, "DateList");
            datepicker.SetBinding(Picker.SelectedIndexProperty, "DateIndex");

            // Subscribed after the bindings so the handler can react to any change of the selected
            // index.
            datepicker.SelectedIndexChanged += new EventHandler(DatePicker_SelectedIndexChanged);


            var v4Label1 = UIFactory.CreateLabel("住宅");
            v4Label1.SetBinding(Label.TextProperty, "timeStr");



            var postLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = {

                    datepicker,

                    UIFactory.CreateNextImage()
                }
            };





            // Four columns: 10-unit margins on both sides, an auto-width caption column and a star
            // value column that takes the remaining width. Rows alternate 35-high content rows
            // with auto-height rows for separators, and the final 40-high row holds the button.
            MainView = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions = {
                 
                    new ColumnDefinition { Width = 10 },
                    new ColumnDefinition { Width = GridLength.Auto},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = 10 }
                },
                RowDefinitions = {
                    new RowDefinition { Height = 35 },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = 35 },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = 35 },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = 35 },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = 35 },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = 35 },
                    new RowDefinition { Height = GridLength.Auto},
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = GridLength.Auto}


                }
            };


            MainView.Children.Add(UIFactory.CreateLabel("申请类型 :"), 1, 0);
            MainView.Children.Add(UIFactory.CreateLabel("房源"), 2, 0);
            // Children.Add with left, right, top, bottom treats the right and bottom edges as
            // exclusive, so this separator spans columns 1 to 3 in row 1.
            MainView.Children.Add(UIFactory.CreateHorLine(), 1, 4, 1, 2);


            MainView.Children.Add(UIFactory.CreateLabel("物业类型 :"), 1, 2);
            MainView.Children.Add(proptyLabel1, 2, 2);
            MainView.Children.Add(UIFactory.CreateHorLine(), 1, 4, 3, 4);


            MainView.Children.Add(UIFactory.CreateLabel("房源编号 :"), 1, 4);
            MainView.Children.Add(proCodeLabel1, 2, 4);
            MainView.Children.Add(UIFactory.CreateHorLine(), 1, 4, 5, 6);


            MainView.Children.Add(UIFactory.CreateLabel("流通状态 :"), 1, 6);
            MainView.Children.Add(statusLabel, 2, 6);
            MainView.Children.Add(UIFactory.CreateHorLine(), 1, 4, 7, 8);


            MainView.Children.Add(UIFactory.CreateLabel("申请内容 :"), 1, 8);
            MainView.Children.Add(updateStatusLabel, 2, 8);
            MainView.Children.Add(UIFactory.CreateHorLine(), 1, 4, 9, 10);

            MainView.Children.Add(UIFactory.CreateLabel("执行日期 :"), 1, 10);
            // The picker and its arrow image share the value cell of row 10 through the horizontal
            // postLayout.
            MainView.Children.Add(postLayout, 2, 10);
            MainView.Children.Add(UIFactory.CreateHorLine(), 1, 4, 11, 12);



            var btnLayout = new StackLayout
            {
                Padding = new Thickness(20, 0, 20, 0),
                HeightRequest = 40,
                BackgroundColor = UIFactory.COLOR_PRIMARY_FONTSIZE,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    new Label(){
                        Text = "发起申请",
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.White,
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand

                    }}
            };

            var postTap = new TapGestureRecognizer();
            // The command is resolved by binding, so a tap does nothing if the context has no
            // HouseApplyPost command.
            postTap.SetBinding(TapGestureRecognizer.CommandProperty, "HouseApplyPost");
            btnLayout.GestureRecognizers.Add(postTap);


            // The white outer layout adds 30 units of side padding around the coloured button, so
            // the button appears inset from the page edges.
            var btnLayoutBg = new StackLayout
            {
                Padding = new Thickness(30, 0, 30, 0),
                HeightRequest = 40,
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = {
                    btnLayout}
            };
            // Spans all four columns, margins included, so the button row is not limited to the
            // value column.
            MainView.Children.Add(btnLayoutBg, 0, 4, 13, 14);

        }








        /// <summary>
        /// Reads DateIndex from the view model, the property the picker's SelectedIndex is bound
        /// to, rather than from the sender.
        /// </summary>
        private void DatePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.CurrentViewModel != null)
            {
                switch (CurrentViewModel.DateIndex)
                {
                    // Index 0 means today; 1 and 2 add one or two days, and AddDays rolls over
                    // month and year ends, so index 1 on December 31 gives January 1 of the next
                    // year.
                    case 0:
                        CurrentViewModel.timeStr = DateTime.Now.ToString("yyyy-MM-dd");
                        break;
                    case 1:
                        CurrentViewModel.timeStr = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
                        break;
                    case 2:
                        CurrentViewModel.timeStr = DateTime.Now.AddDays(2).ToString("yyyy-MM-dd");
                        break;
                    // Any other index, including -1 when nothing is selected, leaves timeStr
                    // unchanged.
                    default:

                        break;


                }

            }
        }



    }

}
