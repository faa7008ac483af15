/*
 * Builds a page titled "我的微店" whose whole content is one list view. The constructor creates the
 * list, turns on pull-to-refresh, and turns off grouping and separators.
 */
using Xamarin.Forms;
using FenviVex.Common;
using FFImageLoading;
using FFImageLoading.Forms;
using FreshMvvm;

using AsNum.XFControls;

namespace FenviVex.Pages.MiniShop
{
    public class MyMicroShopPage : BaseContentPage
    {
        private ListView _ShowMimShopHouseListV;
        private ListView ShowMimShopHouseListV 
        { 
            get { return _ShowMimShopHouseListV; } 
            set 
            { 
                // When the same instance is assigned again, the setter returns early and raises no
                // change notification.
                if (Equals(_ShowMimShopHouseListV, value)) 
                { return; } 
                _ShowMimShopHouseListV = value; 
                OnPropertyChanged("ShowMimShopHouseListV"); 
            } 
        }

        public MyMicroShopPage()
        {
            this.Title = "我的微店";

            SetUIForThiView();
            
        }


        void SetUIForThiView()
        {
            // The list must be assigned first, because the settings below read it back through the
            // property.
            ShowMimShopHouseListV = UIFactory.BuildListView();
            
            ShowMimShopHouseListV.IsPullToRefreshEnabled = true;
            ShowMimShopHouseListV.IsGroupingEnabled = false;
            ShowMimShopHouseListV.SeparatorVisibility =SeparatorVisibility.None;

            Content = ShowMimShopHouseListV;
        }

        /// <summary>
        /// Each call returns a new StackLayout with no children.
        /// </summary>
        StackLayout SetMimShipNavBar()
        {
            StackLayout ContomLayouts = new StackLayout();

            return ContomLayouts;
        }
    }
}
