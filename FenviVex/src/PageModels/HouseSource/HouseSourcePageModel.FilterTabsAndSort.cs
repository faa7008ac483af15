/*
 * Manages the row of four filter tabs on the house list page and the sort options beside it.
 * FilterSelect opens or closes one dropdown panel per tab index (0 to 3). Opening a panel closes
 * the other three, highlights the tapped tab and greys the rest through ChangeOther and Change. It
 * also sets the overlay flags and FilterLayoutHeight for the open panel. KeyBordInputting and
 * KeyBoardHidden resize the price panel while the keyboard is shown or hidden. Sort, ReverseInit
 * and Close drive reloads of the list and hide the panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Services;
using Xamarin.Forms;
using Plugin.Settings.Abstractions;
using Plugin.Settings;
using Plugin.Contacts;
using Newtonsoft.Json;
using Plugin.Messaging;
using Plugin.Media;
using System.Net.Http;
using Microsoft.WindowsAzure.Storage;
using System.ComponentModel;
using Microsoft.WindowsAzure.Storage.File;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Auth;
using AsNum.XFControls;
using Plugin.Connectivity;
using Xamarin.Forms.Internals;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
#region ALIAS
#endregion
namespace FenviVex.PageModels.HouseSource
{
    public partial class HouseSourcePageModel : BasePageModel
    {
        /// <summary>
        /// Toggles the panel for the tapped tab. Each case writes HouseFilterVisible,
        /// BusinessFilterVisible, PriceFilterVisible and MoreFilterVisible, so at most one panel is
        /// left open. FilterIsVisible and TransparentBgVisible then follow the tapped panel's new
        /// state.
        /// </summary>
        public void FilterSelect(PivotItemModel item)
        {
            // Any tab tap hides the sort list first. This includes an index outside 0 to 3, which
            // changes nothing else.
            SortListVisible = false;
            switch(item.Index)
            {
                case 0:
                    // Tapping the already open tab closes it and greys only that tab. Tapping a
                    // closed tab logs an analytics event, highlights it and greys every other tab.
                    // The event label depends on ChooseHouseTypeNum: 1 picks the first label and
                    // any other value picks the second.
                    if (HouseFilterVisible)
                    {
                        HouseFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        if (ChooseHouseTypeNum == 1) UmengAnalytics.TrackEvent("房源二手房-住宅", null);
                        else UmengAnalytics.TrackEvent("房源出租房-住宅", null);
                        HouseFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    // The other three panels are forced closed so that only this one can remain
                    // open.
                    BusinessFilterVisible = false;
                    PriceFilterVisible = false;
                    MoreFilterVisible = false;
                    FilterIsVisible = HouseFilterVisible ? true : false;
                    TransparentBgVisible = FilterIsVisible;
                    // Each house type row counts for 46 units (45 plus 1), so 4 rows give 4*45+4 =
                    // 184.
                    FilterLayoutHeight = HouseFilterList.Count * 45 + HouseFilterList.Count;
                    break;
                case 1:
                    // A fixed 315 plus one unit per business area, so 10 areas give 325. This is
                    // set before the toggle, but the value does not depend on it.
                    FilterLayoutHeight = 315 + BusinessFilterList.Count;
                    if (BusinessFilterVisible)
                    {
                        BusinessFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        if (ChooseHouseTypeNum == 1) UmengAnalytics.TrackEvent("房源二手房-商圈", null);
                        else UmengAnalytics.TrackEvent("房源出租房-商圈", null);

                        BusinessFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    HouseFilterVisible = false;
                    PriceFilterVisible = false;
                    MoreFilterVisible = false;
                    FilterIsVisible = BusinessFilterVisible ? true : false;
                    TransparentBgVisible = FilterIsVisible;
                    break;
                case 2:
                    // With 5 price rows the panel height is 5*45+5+55 = 285, and PriceHeight is
                    // 230. The extra 55 goes only into the panel height.
                    FilterLayoutHeight = PriceFilterList.Count * 45 + PriceFilterList.Count + 55;
                    PriceHeight = PriceFilterList.Count * 45 + PriceFilterList.Count;
                    if (PriceFilterVisible)
                    {
                        PriceFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        PriceFilterVisible = true;
                        if (ChooseHouseTypeNum == 1) UmengAnalytics.TrackEvent("房源二手房-总价", null);
                        else UmengAnalytics.TrackEvent("房源出租房-总价", null);
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    HouseFilterVisible = false;
                    MoreFilterVisible = false;
                    BusinessFilterVisible = false;
                    FilterIsVisible = PriceFilterVisible ? true : false;
                    TransparentBgVisible = FilterIsVisible;
                    break;
                case 3:
                    HouseFilterVisible = false;
                    BusinessFilterVisible = false;
                    PriceFilterVisible = false;
                    if (MoreFilterVisible)
                    {
                        MoreFilterVisible = false;
                        Change(item, Color.FromHex("#333333"), "unselected.png");
                    }
                    else
                    {
                        if (ChooseHouseTypeNum == 1) UmengAnalytics.TrackEvent("房源二手房-更多", null);
                        else UmengAnalytics.TrackEvent("房源出租房-更多", null);
                        MoreFilterVisible = true;
                        Change(item, Color.FromHex("#ffa509"), "selected.png");
                        ChangeOther(item);
                    }
                    FilterIsVisible = MoreFilterVisible ? true : false;
                    TransparentBgVisible = FilterIsVisible;
                    // The more panel takes the full height of the current main page.
                    FilterLayoutHeight = Application.Current.MainPage.Height;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gives Count*46+55, the same value as the price case in FilterSelect (5 rows give 285).
        /// On iOS, the device size string from IDeviceTypServer replaces it with a fixed height for
        /// three known sizes. Any other string, and any other platform, keeps the computed value.
        /// </summary>
        public void KeyBordInputting()
        {
            FilterLayoutHeight = PriceFilterList.Count * 46 + 55;
            if (Device.RuntimePlatform.Equals("iOS"))
            {
                IDeviceTypServer deviceTypServer = FreshIOC.Container.Resolve<IDeviceTypServer>();
                string DeviceType = deviceTypServer.GetDeviceTypeStrFunc();
                switch (DeviceType)
                {
                    case "IPHONE_SIZE_4.0":
                        FilterLayoutHeight = 190;
                        break;
                    case "IPHONE_SIZE_4.7":
                        FilterLayoutHeight = 300;
                        break;
                    case "IPHONE_SIZE_5.5":
                        FilterLayoutHeight = 340;
                        break;
                    default:
                        break;
                }
            }
        }

        public void KeyBoardHidden()
        {
            // Restores the computed price panel height, which replaces any fixed iOS height set by
            // KeyBordInputting.
            FilterLayoutHeight = PriceFilterList.Count * 46 + 55;
        }

        /// <summary>
        /// Greys every tab whose Index differs from item's. Tabs are matched by Index, not by
        /// reference, so a tab that shares item's index keeps its look.
        /// </summary>
        private void ChangeOther(PivotItemModel item)
        {
            foreach (var t in FilterList)
            {
                if (t.Index != item.Index)
                {
                    Change(t, Color.FromHex("#333333"), "unselected.png");
                }
            }
        }
        /// <summary>
        /// Resets the tab row so index 0 looks selected and every other tab unselected. It also
        /// clears the highlight on every business and price option to dark text on white. Panel
        /// visibility flags are not touched.
        /// </summary>
        public void ChangeListStatu()
        {
            foreach (var t in FilterList)
            {
                if (t.Index == 0)
                {
                    Change(t, Color.FromHex("#ffa509"), "selected.png");
                }
                else
                {
                    Change(t, Color.FromHex("#333333"), "unselected.png");
                }
            }

            foreach (var t in BusinessFilterList)
            {
                t.SelectedColor = Color.FromHex("#333333");
                t.SelectedBackColor = Color.White;
            }
            foreach (var t in PriceFilterList)
            {
                t.SelectedColor = Color.FromHex("#333333");
                t.SelectedBackColor = Color.White;
            }
        }

        /// <summary>
        /// Writes only the two display fields. Which panel is open is handled by the callers.
        /// </summary>
        private static void Change(PivotItemModel item, Color color, string image)
        {
            item.SelectedColor = color;
            item.SelectedImage = image;
        }

        /// <summary>
        /// On return from a pushed page, reloads page 0 of whichever list RentalHouseVisible says
        /// is shown. returnedData is not read.
        /// </summary>
        public override async void ReverseInit(object returnedData)
        {
            if (RentalHouseVisible)
            {
                await GetRentalHouse(0, true, false);
            }
            else
            {
                await GetSecondHouseSource(0, true, false);
            }
        }

        /// <summary>
        /// Marks item as the chosen sort option. It writes item's Key and SortFlag into the
        /// matching filter field, then reloads from page 0.
        /// </summary>
        public async void Sort(MoreFilter item)
        {
            item.IsSelected = true;
            // Options are compared by Title, so another option with the same title as item keeps
            // its current IsSelected.
            foreach (var t in SortList.Where(x => x.Title != item.Title))
            {
                t.IsSelected = false;
            }
            // The branch is chosen by SecondHandVisible, while ReverseInit branches on
            // RentalHouseVisible.
            if (SecondHandVisible)
            {
                _secondFilter.ColumnName = item.Key;
                _secondFilter.SortFlag = item.SortFlag;
                UmengAnalytics.TrackEvent("房源二手房-排序图标", null);
                await GetSecondHouseSource(0, true, false);
            }
            else
            {
                _rentalFilter.ColumnName = item.Key;
                _rentalFilter.SortFlag = item.SortFlag;
                UmengAnalytics.TrackEvent("房源出租房-排序图标", null);
                await GetRentalHouse(0, true, false);
            }
        }

        /// <summary>
        /// Hides the sort list, the overlay and every panel. Tab colours and images are left
        /// unchanged.
        /// </summary>
        public void Close()
        {
            SortListVisible = false;
            TransparentBgVisible = false;
            FilterIsVisible = false;
            HouseFilterVisible = false;
            BusinessFilterVisible = false;
            PriceFilterVisible = false;
            MoreFilterVisible = false;
        }
    }
}
