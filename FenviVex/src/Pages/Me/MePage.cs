/*
 * Builds the profile tab page in code: a fixed top part with the title bar and the user's avatar,
 * name, phone and info, and under it a scrolling white panel with six tappable menu rows and an
 * advertisement image. Nearly every changing value and every tap is wired by binding to properties
 * and commands of the binding context, which the typed bindings in CreateGesture expect to be a
 * MePageModel, so the page holds no data of its own. The static Create helpers build the repeated
 * row pieces, CreateGesture picks each row's command by index, and SetGridLine fills the separator
 * row after each item. Showing the page broadcasts a PageStart message.
 */
using System.Linq.Expressions;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using FenviVex.Common;
using FenviVex.PageModels.Me;
using Xamarin.Forms;

namespace FenviVex.Pages.Me
{
    public class MePage : BaseContentPage
    {
        /// <summary>
        /// Null when the binding context is missing or is not a MePageModel, because of the as
        /// cast.
        /// </summary>
        public MePageModel ViewModel => BindingContext as MePageModel;
        public MePage()
        {
            TitleName = "我的";
            LeftIcon_Visible = false;
            InitTitleLayout();

            var top = CreateNavigation();

            top.BackgroundColor = Color.FromHex("#ffa509");


            // The title label goes in column 1, row 1 of the navigation layout returned by
            // CreateNavigation.
            top.Children.Add(new Label
            {
                TextColor = Color.White,
                Text = "我的",
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold
            }, 1, 1);


            var userInfoSl = new StackLayout { Orientation = StackOrientation.Horizontal, HeightRequest = 85 };

            // The 60x60 AspectFill image plus the CircleTransformation below crops the bound
            // avatar to a circle; tapping it runs ChooseCommand.
            var headImage = new CachedImage { Margin = new Thickness(15, 0, 0, 0), WidthRequest = 60, HeightRequest = 60, Aspect = Aspect.AspectFill, VerticalOptions = LayoutOptions.Center };
            headImage.Transformations.Add(new CircleTransformation());
            headImage.SetBinding(CachedImage.SourceProperty, "UserHead");
            var headImageTap = new TapGestureRecognizer();
            headImageTap.SetBinding(TapGestureRecognizer.CommandProperty, "ChooseCommand");
            headImage.GestureRecognizers.Add(headImageTap);
            userInfoSl.Children.Add(headImage);

            var realNameStatus = new Label { Text = "更改头像", FontSize = 12, TextColor = Color.FromHex("#afafaf"), HorizontalOptions = LayoutOptions.EndAndExpand, 
                HorizontalTextAlignment = TextAlignment.End, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(0, 10, 15, 0) };
            // Text and color both come from the binding context, and tapping the label runs
            // GoRealNameCommand.
            realNameStatus.SetBinding(Label.TextProperty, "RealNameStatuStr");
            realNameStatus.SetBinding(Label.TextColorProperty, "RealNameStatuColor");
            var realNametap = new TapGestureRecognizer();
            realNametap.SetBinding(TapGestureRecognizer.CommandProperty, "GoRealNameCommand");
            realNameStatus.GestureRecognizers.Add(realNametap);

            // Holds name and status on one line, then phone and info; FillAndExpand lets it take
            // the width left after the avatar.
            var user = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            var name = new Label { Margin = new Thickness(10, 10, 0, 0), FontSize = 14, TextColor = Color.FromHex("#333333") };
            name.SetBinding(Label.TextProperty, "Name");
            user.Children.Add(new StackLayout { HorizontalOptions = LayoutOptions.Fill, Orientation = StackOrientation.Horizontal, Children = { name, realNameStatus } });
            Label mobilePhone = new Label { Margin = new Thickness(10, 0, 0, 0), FontSize = 14, TextColor = Color.FromHex("#333333") };
            mobilePhone.SetBinding(Label.TextProperty, "MobilePhone");
            user.Children.Add(mobilePhone);
            var info = new Label { Margin = new Thickness(10, 0, 0, 0), FontSize = 12, TextColor = Color.FromHex("#afafaf") };
            info.SetBinding(Label.TextProperty, "Info");
            user.Children.Add(info);


            userInfoSl.Children.Add(user);

            // Columns are icon (Auto), title (Auto), trailing content (Star) and a fixed 20-unit
            // right margin; the left 15-unit padding is the only inset on the other side.
            var mainGrid = new Grid { RowSpacing = 0, ColumnSpacing = 0, Padding = new Thickness(15, 0, 0, 0), BackgroundColor = Color.White };
            mainGrid.ColumnDefinitions = new ColumnDefinitionCollection()
            {
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=GridLength.Auto},
                new ColumnDefinition{Width=new GridLength(1,GridUnitType.Star)},
                new ColumnDefinition{Width=20}
            };
            // Six menu items, each using a 45-high content row followed by an Auto row for its
            // separator line, giving 12 rows; item n sits in row 2n and its line in row 2n+1.
            for (int i = 0; i < 6; i++)
            {
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = 45 });
                mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var row = 0;
            // A transparent box added last over the whole row, spanning all four columns, so it is
            // on top of the row's icon, label and arrow and catches a tap anywhere in the row.
            var messageTap = CreateBox();
            messageTap.GestureRecognizers.Add(CreateGesture(0));
            mainGrid.Children.Add(CreateImage("myMessage.png"), 0, row);
            mainGrid.Children.Add(CreateLabel("我的消息"), 1, row);

            var messageLabel = new Label { TextColor = Color.White, FontSize = 12, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center, 
                HorizontalTextAlignment = TextAlignment.Center, VerticalTextAlignment = TextAlignment.Center };
            messageLabel.SetBinding(Label.TextProperty, "NewMessageNumber");
            // A 15x15 box with corner radius 7.5, half its size, so it draws as a red circle
            // behind the unread count.
            var redPoint = new RoundedBoxView.Forms.Plugin.Abstractions.RoundedBoxView { HeightRequest = 15, WidthRequest = 15, BackgroundColor = Color.Red, 
                CornerRadius = 7.5, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center };

            // Badge and count share cell 0,0 of this small grid so the number is overlaid on the
            // circle; the whole badge is hidden or shown through MessageNumberVisible.
            var messageNumber = new Grid();
            messageNumber.Children.Add(redPoint, 0, 0);
            messageNumber.Children.Add(messageLabel, 0, 0);
            messageNumber.SetBinding(VisualElement.IsVisibleProperty, "MessageNumberVisible");


            mainGrid.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.EndAndExpand, Children = { messageNumber, CreateEndImage() } }, 2, row);
            // Column 0 with right edge 4 and rows row to row+1 cover exactly one content row
            // across all columns.
            mainGrid.Children.Add(messageTap, 0, 4, row, row + 1);
            // Steps to the separator row, then past it to the next item's content row; the same
            // two steps follow every item.
            row++;
            SetGridLine(mainGrid, row);
            row++;

            var settingTap = CreateBox();
            settingTap.GestureRecognizers.Add(CreateGesture(1));
            mainGrid.Children.Add(CreateImage("setting.png"), 0, row);
            mainGrid.Children.Add(CreateLabel("个人设置"), 1, row);
            mainGrid.Children.Add(CreateEndImage(), 2, row);
            mainGrid.Children.Add(settingTap, 0, 4, row, row + 1);
            row++;
            SetGridLine(mainGrid, row);
            row++;

            var feedBackTap = CreateBox();
            feedBackTap.GestureRecognizers.Add(CreateGesture(2));
            mainGrid.Children.Add(CreateImage("feedBack.png"), 0, row);
            mainGrid.Children.Add(CreateLabel("意见反馈"), 1, row);
            mainGrid.Children.Add(CreateEndImage(), 2, row);
            mainGrid.Children.Add(feedBackTap, 0, 4, row, row + 1);
            row++;
            SetGridLine(mainGrid, row);
            row++;

            var aboutTap = CreateBox();
            aboutTap.GestureRecognizers.Add(CreateGesture(3));
            mainGrid.Children.Add(CreateImage("about.png"), 0, row);
            mainGrid.Children.Add(CreateLabel("关于我们"), 1, row);
            mainGrid.Children.Add(CreateEndImage(), 2, row);
            mainGrid.Children.Add(aboutTap, 0, 4, row, row + 1);
            row++;
            SetGridLine(mainGrid, row);
            row++;




            var serviceTap = CreateBox();
            serviceTap.GestureRecognizers.Add(CreateGesture(4));
            mainGrid.Children.Add(CreateImage("service.png"), 0, row);
            mainGrid.Children.Add(CreateLabel("服务保障"), 1, row);
            mainGrid.Children.Add(CreateEndImage(), 2, row);
            mainGrid.Children.Add(serviceTap, 0, 4, row, row + 1);
            row++;
            SetGridLine(mainGrid, row);
            row++;

            var contactTap = CreateBox();
            contactTap.GestureRecognizers.Add(CreateGesture(5));
            mainGrid.Children.Add(CreateImage("contact.png"), 0, row);
            mainGrid.Children.Add(CreateLabel("联系我们"), 1, row);
            mainGrid.Children.Add(CreateEndImage(), 2, row);
            mainGrid.Children.Add(contactTap, 0, 4, row, row + 1);
            row++;
            // The last item's separator lands in row 11, the final row; row is not advanced
            // because no item follows.
            SetGridLine(mainGrid, row);


            var all = new StackLayout { Spacing = 0, BackgroundColor = Color.White };
            // EndAndExpand pushes the ad below the menu grid; its tap is bound to the ADLink
            // property as a command.
            var adImage = new Image { Aspect = Aspect.AspectFill, VerticalOptions = LayoutOptions.EndAndExpand, HeightRequest = 125, Margin = new Thickness(15, 20, 15, 0) };
            adImage.SetBinding(Image.SourceProperty, "AdImage");
            var adTap = new TapGestureRecognizer();
            adTap.SetBinding(TapGestureRecognizer.CommandProperty, "ADLink");
            adImage.GestureRecognizers.Add(adTap);
            all.Children.Add(mainGrid);
            all.Children.Add(adImage);



            // Separator strips and the user block sit here, outside the ScrollView, so they stay
            // in place while only the menu and ad scroll; baseLayout is inherited from the base
            // page.
            var x = new StackLayout { Spacing = 0 };
            x.Children.Add(baseLayout);
            x.Children.Add(new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee"), HorizontalOptions = LayoutOptions.Fill });
            x.Children.Add(userInfoSl);//用户信息
            x.Children.Add(new BoxView { HeightRequest = 10, BackgroundColor = Color.FromHex("#eeeeee"), HorizontalOptions = LayoutOptions.Fill });


            // Two Auto rows: row 0 holds the fixed top part, row 1 the ScrollView.
            var content = new Grid { BackgroundColor = Color.White, RowSpacing = 0 };
            content.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition{Height=GridLength.Auto},
                new RowDefinition{Height=GridLength.Auto},
            };

            content.Children.Add(x, 0, 0);


            var scroll = new ScrollView();
            scroll.BackgroundColor = Color.White;
            scroll.Content = all;

            content.Children.Add(scroll, 0, 1);


            this.Content = content;

        }

        /// <summary>
        /// Shared style for each row title: 14-point dark text, vertically centered, 15 units from
        /// the icon.
        /// </summary>
        public static Label CreateLabel(string text)
        {
            return new Label { Text = text, VerticalOptions = LayoutOptions.Center, FontSize = 14, TextColor = Color.FromHex("#333333"), Margin = new Thickness(15, 0, 0, 0) };
        }
        public static Image CreateImage(string source)
        {
            return new Image { VerticalOptions = LayoutOptions.Center, Source = source };
        }
        /// <summary>
        /// Right-aligned arrow shown at the end of each row.
        /// </summary>
        public static Image CreateEndImage()
        {
            return new Image { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.EndAndExpand, Source = "nextPage.png" };
        }
        /// <summary>
        /// Invisible full-size box used as a tap target; it has no command of its own until
        /// CreateGesture adds a recognizer.
        /// </summary>
        public static BoxView CreateBox()
        {
            return new BoxView { VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill, BackgroundColor = Color.Transparent };
        }
        /// <summary>
        /// Maps a row index to its command: 0 message, 1 settings, 2 feedback, 3 about, 4 service,
        /// 5 contact, matching the order of the rows built in the constructor. Any other index
        /// returns a recognizer with no binding, so a tap on it does nothing.
        /// </summary>
        public static TapGestureRecognizer CreateGesture(int index)
        {
            var tgr = new TapGestureRecognizer();
            switch (index)
            {
                case 0:
                    // Typed binding with a lambda expression, resolved against a MePageModel
                    // binding context; this is why System.Linq.Expressions is imported.
                    tgr.SetBinding<MePageModel>(TapGestureRecognizer.CommandProperty, m => m.MessageCommand);
                    break;
                case 1:
                    tgr.SetBinding<MePageModel>(TapGestureRecognizer.CommandProperty, m => m.SettingCommand);
                    break;
                case 2:
                    tgr.SetBinding<MePageModel>(TapGestureRecognizer.CommandProperty, m => m.FeedBackCommand);
                    break;
                case 3:
                    tgr.SetBinding<MePageModel>(TapGestureRecognizer.CommandProperty, m => m.GoAboutCommand);
                    break;
                case 4:
                    tgr.SetBinding<MePageModel>(TapGestureRecognizer.CommandProperty, m => m.ServiceCommand);
                    break;
                case 5:
                    tgr.SetBinding<MePageModel>(TapGestureRecognizer.CommandProperty, m => m.ContactCommand);
                    break;
            }
            return tgr;

        }

        /// <summary>
        /// Puts a horizontal line in the given row, spanning all four columns, so the Auto
        /// separator row takes the line's height.
        /// </summary>
        public void SetGridLine(Grid grid, int rowIndex)
        {
            var line = UIFactory.CreateHorLine();

            Grid.SetColumn(line, 0);
            Grid.SetRow(line, rowIndex);
            Grid.SetColumnSpan(line, 4);
            grid.Children.Add(line);
        }

        protected override void OnAppearing()
        {
            // Sends a message with an empty string as sender and "PageStart" as text to any
            // subscriber registered for string senders, each time the page appears.
            MessagingCenter.Send("", "PageStart");
        }

        protected override void OnDisappearing()
        {
            // Removes this page as a subscriber for string-sender "PageStart" messages when it
            // disappears.
            MessagingCenter.Unsubscribe<string>(this, "PageStart");
        }
    }
}
