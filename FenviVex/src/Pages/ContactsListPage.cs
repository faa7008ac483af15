/*
 * Lets the user pick a contact from a list and hands the tapped contact back to the bound
 * ContactsListPageModel. The list, the empty-address-book tip and the search box are bound to that
 * model's list, TagVisible and PhoneNumberSearch properties, so the page keeps no contact data
 * itself. Each text change in the search box calls RefreshList on the model with the current text.
 * Tapping a row calls Close on the model with that row's item. Rows are drawn by the nested
 * ContactCell, which shows each item's name and phone number side by side.
 */
using System;
using FenviVex.Common;
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.PageModels;
using Xamarin.Forms;

namespace FenviVex.Pages
{
    public class ContactsListPage : BaseContentPage
    {
        public ListView ShowContactsLV
        {
            get { return showContactsLV; }
            // Returns early when the same instance is assigned again, so a property change is
            // raised only for a different ListView.
            set
            {
                if (object.Equals(showContactsLV, value))
                    return;
                showContactsLV = value;
                OnPropertyChanged(nameof(ShowContactsLV));
            }
        }
        ListView showContactsLV;
        /// <summary>
        /// 获取ViewModel
        /// </summary>
        public ContactsListPageModel ViewModel
        {
            // Yields null when BindingContext is unset or is some other type, which is why the
            // text handler checks it before calling RefreshList.
            get
            {
                return BindingContext as ContactsListPageModel;
            }
        }
        public ContactsListPage()
        {
            // The title fields are set before InitTitleLayout runs, and baseLayout is put into
            // mainLayout only after that call.
            TitleName = "选择联系人";
            titleThickness = new Thickness(0, 0, 40, 0);
            InitTitleLayout();
            ShowContactsLV = new ListView()
            {
                SeparatorColor = Color.FromHex("#afafaf"),
                SeparatorVisibility = SeparatorVisibility.Default,
                HasUnevenRows = true,
                ItemTemplate = new DataTemplate(typeof(ContactCell)),
            };
            // Rows come from the model's list property, and each item becomes the BindingContext
            // of one ContactCell.
            ShowContactsLV.SetBinding(ListView.ItemsSourceProperty, new Binding("list"));
            Label TipLb = new Label
            {
                FontSize = 12,
                Text = "通讯录里没有联系人",
                TextColor = UIFactory.COLOR_GRAY_FONTSIZE,
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0,5,0,5)
            };
            // The tip's visibility follows the model's TagVisible value and is not worked out from
            // the list on this page.
            TipLb.SetBinding(Label.IsVisibleProperty, new Binding("TagVisible"));
            // Top to bottom: title bar, empty tip, search box, then the contact list, with no
            // spacing between them.
            StackLayout mainLayout = new StackLayout()
            {
                Spacing = 0,
                Children =
                {
                   baseLayout,
                   TipLb,
                   SearchLayout(),
                   ShowContactsLV,
                }
            };
            Content = mainLayout;
            ShowContactsLV.ItemTapped += ShowContactsLV_ItemTapped;
        }
        /// <summary>
        /// 联系人布局
        /// </summary>
        /// <returns></returns>
        View SearchLayout()
        {
            NoBottomLineEntry e = new NoBottomLineEntry
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Placeholder = "请输入要搜索的联系人或手机号",
                PlaceholderColor = Color.FromHex("#afafaf"),
                TextColor = Color.Black,
                FontSize = 12,
            };
            // Entry Text binds two-way by default, so typing updates PhoneNumberSearch on the
            // model and also fires the TextChanged handler below.
            e.SetBinding(Entry.TextProperty, new Binding("PhoneNumberSearch"));
            e.TextChanged += PhoneNumber_TextChanged;
            Image imag = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 22,
                WidthRequest = 22,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Source = "phoneNumber.png",
            };
            StackLayout BottomLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 40,
                Padding = new Thickness(5, 0, 5, 0),
                Children =
                {
                    imag,
                    e,
                }
            };
            // The orange background shows through the 1-unit padding as a thin border around the
            // white 40-high search row, which is inset 20 on the left and right.
            StackLayout mainlayout = new StackLayout
            {
                Padding = new Thickness(1, 1, 1, 1),
                BackgroundColor = Color.FromHex("#ffa509"),
                Margin = new Thickness(20, 10, 20, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Children = { BottomLayout }
            };
            return mainlayout;
        }
        /// <summary>
        /// 手机号变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null and empty text are both sent as an empty string. Clearing the box calls
            // RefreshList(""), while typing 138 calls RefreshList("138").
            if(ViewModel!=null)
            {
                if(e.NewTextValue!="" && e.NewTextValue !=null)
                {
                    ViewModel.RefreshList(e.NewTextValue);
                }
                else
                {
                    ViewModel.RefreshList("");
                }               
            }
        }
        /// <summary>
        /// 联系人点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowContactsLV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The as-cast gives null for an item that is not a ContactsModel, and that null is
            // what Close receives.
            ContactsModel _contactsModel = e.Item as ContactsModel;
            ContactsListPageModel model = BindingContext as ContactsListPageModel;
            model.Close(_contactsModel);
        }
        /// <summary>
        /// 联系人显示设置
        /// </summary>
        public class ContactCell : ViewCell
        {
            public ContactCell()
            {
                // Name on the left in orange and phone number right-aligned in black, both
                // expanding to share one 44-high horizontal row.
                var nameLb = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment=TextAlignment.Start,
                    VerticalTextAlignment=TextAlignment.Center,
                    TextColor = Color.FromHex("#ffa509"),
                    FontSize = 14,
                };
                var EusernameLb = new Label
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.Black,
                    FontSize = 14,
                };
                var viewLayout = new StackLayout
                    {
                        Padding = new Thickness(15, 5),
                        Orientation = StackOrientation.Horizontal,
                        Spacing = 10,
                        HorizontalOptions = LayoutOptions.Fill,
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HeightRequest = 44,
                        Children = {
                                     nameLb,
                                     EusernameLb
                                    }
                    };
                View = viewLayout;
                // These bindings resolve against the list item the cell shows, reading its NameStr
                // and TelPhoneNumberStr properties.
                nameLb.SetBinding(Label.TextProperty, "NameStr");
                EusernameLb.SetBinding(Label.TextProperty, "TelPhoneNumberStr");
            }
        }
    }
}
