/*
 * Builds the extra filter panels for four second-hand listing categories as vertical stacks of
 * captions and tag grids, and handles taps on those tags. Each public builder binds every grid's
 * items to a list under the page model's SecondMore filter for its category, so a stack shows data
 * only once its BindingContext is a HouseSourcePageModel. Taps go to static handlers shared across
 * the panels, and all selection state lives on the MoreFilter items through IsSelected. Layout,
 * area and decoration grids act as single-choice groups, while the other displayed grids let any
 * number of tags be on at once.
 */
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.MoreControl
{
    public class SecondFilterView
    {
        /// <summary>
        /// Panel for second-hand residential listings, read from SecondMore.ZZFilter; each caption
        /// is added just before its grid, so the order of the Children.Add calls is the on-screen
        /// order.
        /// </summary>
        public static StackLayout SecondZZView()//二手住宅
        {
            // White background and FillAndExpand let the panel take the spare vertical space of
            // its parent; every builder repeats these settings.
            var second = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var TagList = new GridLabelControl();
            TagList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.TagList);
            TagList.ItemTapped += TagList_ItemTapped;
            var HxList = new GridLabelControl();
            // The lambda path is resolved against the BindingContext the grid inherits, since no
            // source is set here, so the grid stays empty until a HouseSourcePageModel is the
            // context above it.
            HxList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.HXList);
            // Uses the single-choice handler, so tapping one layout clears any other selected
            // layout in this grid.
            HxList.ItemTapped += HxList_ItemTapped;
            second.Children.Add(CreateLabel("户型"));
            second.Children.Add(HxList);

            var AreaList = new GridLabelControl();
            AreaList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.AreaList);
            // This area handler is shared by all four panels; it only changes items of the grid
            // that raised the event, so panels don't clear each other's selections.
            AreaList.ItemTapped += AreaList_ItemTapped;
            second.Children.Add(CreateLabel("面积"));
            second.Children.Add(AreaList);

            var CQList = new GridLabelControl();
            CQList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.CQList);
            // Tenure tags only toggle, so several can be selected together.
            CQList.ItemTapped += CqList_ItemTapped;
            second.Children.Add(CreateLabel("产权年限"));
            second.Children.Add(CQList);

            var XzList = new GridLabelControl();
            XzList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.BuildTypeList);
            XzList.ItemTapped += XzList_ItemTapped;

            var DecorationsList = new GridLabelControl();
            DecorationsList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.DecorationsList);
            // Decoration is single-choice, like layout and area.
            DecorationsList.ItemTapped += DecorationList_ItemTapped;
            second.Children.Add(CreateLabel("装修"));
            second.Children.Add(DecorationsList);
            var ZxList = new GridLabelControl();
            ZxList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.ZZFilter.TowardList);
            // Orientation tags only toggle and allow multiple selections.
            ZxList.ItemTapped += ZxList_ItemTapped;
            second.Children.Add(CreateLabel("朝向"));
            second.Children.Add(ZxList);

            // Each call builds new controls, so two calls give two panels bound to the same filter
            // lists and sharing their IsSelected state.
            return second;
        }

        /// <summary>
        /// Single-choice handler that toggles the tapped tag, then deselects every other tag in the
        /// same grid. For example, with "50-70" selected, tapping "70-90" turns it on and the loop
        /// turns "50-70" off; tapping "70-90" again turns it off and leaves the group empty.
        /// </summary>
        private static void DecorationList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Requires the sender to be a GridLabelControl whose ItemsSource is set and holds only
            // MoreFilter items; otherwise an as-cast yields null and the loop throws.
            var gridLabel = sender as GridLabelControl;
            ChangeStatu(e);//标签组的点击事件
            var model = e.Item as MoreFilter;
            foreach (var item1 in gridLabel.ItemsSource)
            {
                var item = item1 as MoreFilter;
                // Matching is by Title, not by reference, so any other item with the tapped tag's
                // title also keeps its state.
                if (item.Title != model.Title)
                {
                    item.IsSelected = false;
                }
            }
        }

        private static void XzList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }
        /// <summary>
        /// Plain toggle for the residential orientation grid; the BS panel wires
        /// TowardList_ItemTapped instead, which does the same.
        /// </summary>
        private static void ZxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }
        private static void CqList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Plain toggle, used by the tenure grids of the ZZ and BS panels.
            ChangeStatu(e);
        }
        /// <summary>
        /// Same single-choice rule as the decoration handler, applied to the area grid of every
        /// panel.
        /// </summary>
        private static void AreaList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
           
            var gridLabel = sender as GridLabelControl;
            ChangeStatu(e);//标签组的点击事件
            var model = e.Item as MoreFilter;
            foreach (var item1 in gridLabel.ItemsSource)
            {
                var item = item1 as MoreFilter;
                if (item.Title != model.Title)
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Same single-choice rule, applied to the layout grids of the ZZ and BS panels.
        /// </summary>
        private static void HxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var gridLabel = sender as GridLabelControl;
            ChangeStatu(e);//标签组的点击事件
            var model = e.Item as MoreFilter;
            foreach (var item1 in gridLabel.ItemsSource)
            {
                var item = item1 as MoreFilter;
                if (item.Title != model.Title)
                {
                    item.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// Every tap handler routes through this toggle. Nothing here redraws the grid, so the grid
        /// shows the new state only if it observes IsSelected. A tapped item that is not a
        /// MoreFilter gives null and throws.
        /// </summary>
        private static void ChangeStatu(ItemTappedEventArgs e)
        {
            var model = e.Item as MoreFilter;
            model.IsSelected = !model.IsSelected;
        }

        private static void TagList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Panel read from SecondMore.BSFilter, with the same groups, captions and handlers as the
        /// residential panel except for the orientation handler.
        /// </summary>
        public static StackLayout SecondBSView()//二手办公
        {
            var second = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var TagList = new GridLabelControl();
            TagList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.TagList);
            TagList.ItemTapped += TagList_ItemTapped;
            var HxList = new GridLabelControl();
            HxList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.HXList);
            HxList.ItemTapped += HxList_ItemTapped;
            second.Children.Add(CreateLabel("户型"));
            second.Children.Add(HxList);

            var AreaList = new GridLabelControl();
            AreaList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.AreaList);
            AreaList.ItemTapped += AreaList_ItemTapped;
            second.Children.Add(CreateLabel("面积"));
            second.Children.Add(AreaList);

            var CQList = new GridLabelControl();
            CQList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.CQList);
            CQList.ItemTapped += CqList_ItemTapped;
            second.Children.Add(CreateLabel("产权年限"));
            second.Children.Add(CQList);

            var XzList = new GridLabelControl();
            XzList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.BuildTypeList);
            XzList.ItemTapped += XzList_ItemTapped;

            var DecorationsList = new GridLabelControl();
            DecorationsList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.DecorationsList);
            DecorationsList.ItemTapped += DecorationList_ItemTapped;
            second.Children.Add(CreateLabel("装修"));
            second.Children.Add(DecorationsList);
            var ZxList = new GridLabelControl();
            ZxList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.BSFilter.TowardList);
            ZxList.ItemTapped += TowardList_ItemTapped;
            second.Children.Add(CreateLabel("朝向"));
            second.Children.Add(ZxList);

            return second;
        }

        private static void TowardList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }



        /// <summary>
        /// Shop panel read from SecondMore.SPFilter, with location, current status, area and trade
        /// groups; only the area grid is single-choice.
        /// </summary>
        public static StackLayout SecondSPView()//二手商铺
        {
            var second = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var LocationList = new GridLabelControl();
            LocationList.SetBinding(GridLabelControl.ItemsSourceProperty, (HouseSourcePageModel vm) => vm.SecondMore.SPFilter.ShopLocationList);
            LocationList.ItemTapped += LocationList_ItemTapped;
            second.Children.Add(CreateLabel("位置"));
            second.Children.Add(LocationList);

            var SituaitonList = new GridLabelControl();
            SituaitonList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.SPFilter.SituationList);
            SituaitonList.ItemTapped += SituationList_ItemTapped;
            second.Children.Add(CreateLabel("现状"));
            second.Children.Add(SituaitonList);

            var AreaList = new GridLabelControl();
            AreaList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.SPFilter.AreaList);
            AreaList.ItemTapped += AreaList_ItemTapped;
            second.Children.Add(CreateLabel("面积"));
            second.Children.Add(AreaList);

            var TradeList = new GridLabelControl();
            TradeList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.SPFilter.TradeList);
            TradeList.ItemTapped += TradeList_ItemTapped;
            second.Children.Add(CreateLabel("行业"));
            second.Children.Add(TradeList);

            return second;
        }

        /// <summary>
        /// The trade, status and location tags of the shop panel each toggle independently.
        /// </summary>
        private static void TradeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void SituationList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void LocationList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Office-building panel read from SecondMore.WritingFilter, with type, current status,
        /// area and air-conditioning groups; again only area is single-choice.
        /// </summary>
        public static StackLayout SecondWritingView()//二手写字楼
        {
            var second = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var OfficeTypeList = new GridLabelControl();
            OfficeTypeList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.WritingFilter.OfficeTypeList);
            OfficeTypeList.ItemTapped += OfficeTypeList_ItemTapped;
            second.Children.Add(CreateLabel("类型"));
            second.Children.Add(OfficeTypeList);

            var Situation = new GridLabelControl();
            Situation.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.WritingFilter.SituationList);
            // Has its own status handler, which toggles just like the shop panel's.
            Situation.ItemTapped += SituationList_ItemTapped1;
            second.Children.Add(CreateLabel("现状"));
            second.Children.Add(Situation);

            var AreaList = new GridLabelControl();
            AreaList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.WritingFilter.AreaList);
            AreaList.ItemTapped += AreaList_ItemTapped;
            second.Children.Add(CreateLabel("面积"));
            second.Children.Add(AreaList);

            var KTList = new GridLabelControl();
            KTList.SetBinding(GridLabelControl.ItemsSourceProperty,
                (HouseSourcePageModel vm) => vm.SecondMore.WritingFilter.AirList);
            KTList.ItemTapped += AirList_ItemTapped;
            second.Children.Add(CreateLabel("空调"));
            second.Children.Add(KTList);

            return second;
        }

        /// <summary>
        /// Air-conditioning, status and type tags of this panel all allow several selections at
        /// once.
        /// </summary>
        private static void AirList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void SituationList_ItemTapped1(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void OfficeTypeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Caption placed above each grid. The margin gives a 15-unit left indent and top gap but
        /// only 4 units below, so the caption sits close to the grid it heads. Each call returns a
        /// new Label, since a view can have only one parent.
        /// </summary>
        public static Label CreateLabel(string text)
        {
            var lable = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#333333"),
                Text = text,
                Margin =new Thickness(15,15,0,4)
            };
            return lable;
        }
    }
}
