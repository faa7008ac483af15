/*
 * Builds the "more filters" panels for four rental categories as vertical stacks of headed tag
 * grids, with static tap handlers that record each choice on the tapped filter item. Each public
 * builder returns a white StackLayout in which every shown section is a header from CreateLabel
 * followed by a GridLabelControl whose ItemsSource is bound to a list under
 * HouseSourcePageModel.RentalMore. A tap flips the item's MoreFilter.IsSelected through
 * ChangeStatu. The house-type, area and decoration handlers then clear the other items in the same
 * grid, so those sections act as single-choice while the rest allow several picks. The class holds
 * no fields, so selections live only on the bound model objects.
 */
using FenviVex.Control;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
using FenviVex.PageModels.HouseSource;
using Xamarin.Forms;

namespace FenviVex.Pages.HouseSource.MoreControl
{
    public class RentalFilterView
    {
        /// <summary>
        /// Builds the ZZ panel (house type, area, decoration, orientation) from
        /// RentalMore.ZZFilter. The typed bindings resolve against the inherited BindingContext, so
        /// the grids fill only once the stack sits under an element whose context is a
        /// HouseSourcePageModel with RentalMore set.
        /// </summary>
        public static StackLayout RentalZZView()
        {
            // FillAndExpand lets the panel take the leftover vertical space of whatever container
            // hosts it.
            var stack = new StackLayout { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.FillAndExpand };
            #region 户型
            var xzView = new GridLabelControl();
            xzView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.ZZFilter.TagList);
            xzView.ItemTapped += TagList_ItemTapped;
            var hxView = new GridLabelControl();
            hxView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.ZZFilter.HXList);
            // House type is single-choice: HxList_ItemTapped toggles the tapped item and clears
            // the rest of this grid.
            hxView.ItemTapped += HxList_ItemTapped;
            stack.Children.Add(CreateLabel("户型"));
            stack.Children.Add(hxView);
            #endregion
            #region 面积
            var mjView = new GridLabelControl();
            mjView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.ZZFilter.AreaList);
            // Area is single-choice as well, through the same clear-others loop.
            mjView.ItemTapped += AreaList_ItemTapped;
            stack.Children.Add(CreateLabel("面积"));
            stack.Children.Add(mjView);
            #endregion
            #region 装修
            var zxView = new GridLabelControl();
            zxView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.ZZFilter.DecorationsList);
            zxView.ItemTapped += decoration_ItemTapped;
            stack.Children.Add(CreateLabel("装修"));
            stack.Children.Add(zxView);
            #endregion
            #region 朝向
            var cqView = new GridLabelControl();
            cqView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.ZZFilter.TowardList);
            // Orientation items only toggle, so several directions can be selected at once.
            cqView.ItemTapped += ZxList_ItemTapped;
            stack.Children.Add(CreateLabel("朝向"));
            stack.Children.Add(cqView);
            #endregion
            return stack;
        }

        private static void XzList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Makes decoration single-choice by toggling the tapped item and then clearing the others.
        /// For example, with "A" selected, tapping "B" sets B true and then A false. Tapping B
        /// again sets it false and leaves A false, so the grid can end up with nothing chosen.
        /// </summary>
        private static void decoration_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var gridview = sender as GridLabelControl;
            ChangeStatu(e);
            var obj = e.Item as MoreFilter;
            // Walks the grid's bound source rather than a copy, so the cleared flags land on the
            // same model objects the page model holds. Every element must be a MoreFilter, because
            // the cast result is dereferenced without a check.
            foreach (var item in gridview.ItemsSource)
            {
                var _item = item as MoreFilter;
                // Matching is by Title, not by reference, so the tapped item is skipped and the
                // toggle ChangeStatu just made survives. Any other entry that shares its Title
                // keeps its current state too.
                if (_item.Title != obj.Title)
                _item.IsSelected = false;
            }
        }

        private static void ZxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void CqList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Same single-choice rule as the decoration handler, shared by the area grids of all four
        /// panels.
        /// </summary>
        private static void AreaList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var gridview = sender as GridLabelControl;
            ChangeStatu(e);
            var obj = e.Item as MoreFilter;
            foreach (var item in gridview.ItemsSource)
            {
                var _item = item as MoreFilter;
                if (_item.Title != obj.Title)
                    _item.IsSelected = false;
            }
        }

        /// <summary>
        /// Toggles first and clears afterwards. Because the loop skips the tapped Title, swapping
        /// the two steps would give the same result.
        /// </summary>
        private static void HxList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
            var gridview = sender as GridLabelControl;
            var obj = e.Item as MoreFilter;
            foreach (var item in gridview.ItemsSource)
            {
                var _item = item as MoreFilter;
                if (_item.Title != obj.Title)
                    _item.IsSelected = false;
            }
        }

        /// <summary>
        /// Core of every tap handler: flips IsSelected on the tapped item, so a second tap
        /// deselects it. e.Item must be a MoreFilter, because the cast result is used without a
        /// check.
        /// </summary>
        private static void ChangeStatu(ItemTappedEventArgs e)
        {
            var tappedFilter = e.Item as MoreFilter;
            tappedFilter.IsSelected = !tappedFilter.IsSelected;
        }

        private static void TagList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }


        /// <summary>
        /// Builds the BS panel from RentalMore.BSFilter with the same header-plus-grid pattern as
        /// the ZZ panel, reusing its single-choice handlers for house type, area and decoration.
        /// </summary>
        public static StackLayout RentalBSView()
        {
            var stack = new StackLayout { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.FillAndExpand };
            #region 户型
            var xzView = new GridLabelControl();
            xzView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.BSFilter.TagList);
            xzView.ItemTapped += TagList_ItemTapped;
            var hxView = new GridLabelControl();
            hxView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.BSFilter.HXList);
            hxView.ItemTapped += HxList_ItemTapped;
            stack.Children.Add(CreateLabel("户型"));
            stack.Children.Add(hxView);
            #endregion
            #region 面积
            var mjView = new GridLabelControl();
            mjView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.BSFilter.AreaList);
            mjView.ItemTapped += AreaList_ItemTapped;
            stack.Children.Add(CreateLabel("面积"));
            stack.Children.Add(mjView);
            #endregion
            #region
            var xzView1 = new GridLabelControl();
            xzView1.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.BSFilter.BuildTypeList);
            xzView1.ItemTapped += XzList_ItemTapped;
            #endregion
            #region 装修
            var zxView = new GridLabelControl();
            zxView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.BSFilter.DecorationsList);
            zxView.ItemTapped += decoration_ItemTapped;
            stack.Children.Add(CreateLabel("装修"));
            stack.Children.Add(zxView);
            #endregion
            #region 朝向
            var cqView = new GridLabelControl();
            cqView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.BSFilter.TowardList);
            // Orientation here is a plain toggle, so multiple selections are allowed.
            cqView.ItemTapped += TowardList_ItemTapped;
            stack.Children.Add(CreateLabel("朝向"));
            stack.Children.Add(cqView);
            #endregion
            return stack;
        }

        private static void TowardList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Builds the SP panel (location, current state, area, trade) from RentalMore.SPFilter.
        /// Subscribing to ItemTapped before binding is harmless, because the binding only supplies
        /// items and no tap can occur during construction.
        /// </summary>
        public static StackLayout RentalSPView()
        {
            var stack = new StackLayout { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.FillAndExpand };
            #region 位置
            var xzView = new GridLabelControl();
            xzView.ItemTapped += LocationList_ItemTapped;
            xzView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.SPFilter.ShopLocationList);
            stack.Children.Add(CreateLabel("位置"));
            stack.Children.Add(xzView);
            #endregion
            #region 现状
            var cqView = new GridLabelControl();
            cqView.ItemTapped += SituationList_ItemTapped;
            cqView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.SPFilter.SituationList);
            stack.Children.Add(CreateLabel("现状"));
            stack.Children.Add(cqView);
            #endregion
            #region 面积
            var mjView = new GridLabelControl();
            // Only the area section of this panel is single-choice; location, current state and
            // trade accept several selections.
            mjView.ItemTapped += AreaList_ItemTapped;
            mjView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.SPFilter.AreaList);
            stack.Children.Add(CreateLabel("面积"));
            stack.Children.Add(mjView);
            #endregion
            #region 行业
            var zlView = new GridLabelControl();
            zlView.ItemTapped += TradeList_ItemTapped;
            zlView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.SPFilter.TradeList);
            stack.Children.Add(CreateLabel("行业"));
            stack.Children.Add(zlView);
            #endregion
            return stack;
        }

        private static void LocationList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void SituationList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void TradeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Builds the Writing panel (type, current state, area, air conditioning) from
        /// RentalMore.WritingFilter. As in the SP panel, only area clears the other picks, and the
        /// remaining sections toggle freely.
        /// </summary>
        public static StackLayout RentalWritingView()
        {
            var stack = new StackLayout { BackgroundColor = Color.White, VerticalOptions = LayoutOptions.FillAndExpand };
            #region 类型
            var xzView = new GridLabelControl();
            xzView.ItemTapped += OfficeList_ItemTapped;
            xzView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.WritingFilter.OfficeTypeList);
            stack.Children.Add(CreateLabel("类型"));
            stack.Children.Add(xzView);
            #endregion
            #region 现状
            var cqView = new GridLabelControl();
            cqView.ItemTapped += NowStatuList_ItemTapped;
            cqView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.WritingFilter.SituationList);
            stack.Children.Add(CreateLabel("现状"));
            stack.Children.Add(cqView);
            #endregion
            #region 面积
            var mjView = new GridLabelControl();
            mjView.ItemTapped += AreaList_ItemTapped;
            mjView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.WritingFilter.AreaList);
            stack.Children.Add(CreateLabel("面积"));
            stack.Children.Add(mjView);
            #endregion
            #region 空调
            var zlView = new GridLabelControl();
            zlView.ItemTapped += AirList_ItemTapped;
            zlView.SetBinding<HouseSourcePageModel>(GridLabelControl.ItemsSourceProperty, vm => vm.RentalMore.WritingFilter.AirList);
            stack.Children.Add(CreateLabel("空调"));
            stack.Children.Add(zlView);
            #endregion
            return stack;
        }

        private static void NowStatuList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void AirList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        private static void OfficeList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ChangeStatu(e);
        }

        /// <summary>
        /// Shared section header. Its margin of 15 on the left and top with 4 below keeps each
        /// title indented and spaced from the previous grid while sitting close to its own grid.
        /// </summary>
        public static Label CreateLabel(string text)
        {
            return new Label { FontSize = 14, TextColor = Color.FromHex("#333333"), Text = text, Margin = new Thickness(15, 15, 0, 4) };
        }
    }
}
