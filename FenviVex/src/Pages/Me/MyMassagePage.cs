/*
 * Shows the user's message list in a pull-to-refresh ListView below the base title layout, with
 * each row drawn by MassageCell. Items, refresh command and refreshing flag are bound to the
 * MyMassagePageModel in BindingContext, so the list stays empty until that model is assigned. Taps
 * and the back button are forwarded to the model rather than handled on the page.
 */
using System;
using Xamarin.Forms;
using FenviVex.PageModels.Me;
using FenviVex.Common;
using FenviVex.Control;
using FFImageLoading.Forms;
using FenviVex.Models;

namespace FenviVex.Pages.Me
{
    public class MyMassagePage : BaseContentPage
    {
        public ListView MassageListV
        {
            get { return _MassageListV; }
            set
            {
                if (object.Equals(_MassageListV, value)) return;
                _MassageListV = value;
                OnPropertyChanged("MassageListV");
            }

        }
        ListView _MassageListV;

        /// <summary>
        /// Null whenever BindingContext is missing or of another type; the tap and back handlers
        /// use it without a null check.
        /// </summary>
        public MyMassagePageModel ViewModel => BindingContext as MyMassagePageModel;
        public MyMassagePage()
        {
            BackgroundColor = Color.White;
            titleThickness = new Thickness(0, 0, 40, 0);
            this.TitleName = "我的消息";
            InitTitleLayout();
            InitCtrs();

            var stackl = new StackLayout
            {
                Spacing = 0,
                Children ={
                    baseLayout,
                    MassageListV
                }

            };



            Content = stackl;
        }

        public void InitCtrs()
        {
            MassageListV = UIFactory.BuildListView();        
            MassageListV.IsPullToRefreshEnabled = true;
            MassageListV.HasUnevenRows = true;
            MassageListV.SeparatorVisibility = SeparatorVisibility.None;
            MassageListV.SetBinding<MyMassagePageModel>(ItemsView<Cell>.ItemsSourceProperty, m => m.MassageList);
            MassageListV.ItemTemplate = new DataTemplate(typeof(MassageCell));
            MassageListV.SetBinding<MyMassagePageModel>(ListView.RefreshCommandProperty, m => m.MassageListFreshCommand);
            MassageListV.SetBinding<MyMassagePageModel>(ListView.IsRefreshingProperty, m => m.IsRefresh);
            MassageListV.ItemTapped += MassageListV_ItemTapped;

        }



        /// <summary>
        /// Passes the tapped row to the model as a MessagesItem; an item of any other type arrives
        /// as null.
        /// </summary>
        void MassageListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var m = e.Item as MessagesItem;
            ViewModel.DOListVItemTapedFunc(m);
        }

        public override void OnBackClick(object obj, EventArgs args)
        {
            ViewModel.PopPageModel();
        }
    }
}
