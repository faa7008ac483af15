/*
 * Builds a form for choosing a community, a building and a room, one row each, with a save bar at
 * the bottom. Each building and room row holds an entry, a picker and a fixed label. Their
 * visibility is bound to separate view model flags, so SelectHousePageModel decides which of them
 * shows. Row taps, picker choices and the save tap are all forwarded to that view model. Every
 * handler goes through the ViewModel cast, so BindingContext must be a SelectHousePageModel before
 * the user interacts.
 */
using System;
using FenviVex.Models;
using FenviVex.Common;
using FenviVex.Control;
using Xamarin.Forms;
using FenviVex.PageModels.ClientSource.CustomSearchHouse;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.Pages.ClientSource.CustomSearchHouse
{
    public class SelectHousePage : BaseContentPage
    {

        /// <summary>
        /// The root layout is null until InitLayout fills it; the constructor then sets it as
        /// Content.
        /// </summary>
        private  StackLayout WholeLayou { get; set; }
        private  StackLayout CummuLayou { get; set; }
        private StackLayout BuildLayou { get; set; }
        private StackLayout RoomLayou { get; set; }
        private StackLayout CompletLayout { get; set; }

        private Label CummuLabel { get; set; }
        private Entry BuildEntry { get; set; }
        private Entry RoomEntry { get; set; }

        public SelectHousePage()
        {
            TitleName = "选择房源";
            InitTitleLayoutMargin("right", 20);
            // This must run before Content is assigned, otherwise WholeLayou is still null.
            InitLayout();
            this.Content = WholeLayou;
        }

        /// <summary>
        /// This returns null when BindingContext is unset or of another type. The handlers below
        /// call it without a check, so that case throws.
        /// </summary>
        public SelectHousePageModel ViewModel
        {
            get { return BindingContext as SelectHousePageModel; }
        }

        void InitLayout()
        {
            CummuLabel = new Label
            {
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                Text="请搜索",
                HorizontalOptions=LayoutOptions.EndAndExpand,
            };
            // Once a BindingContext is applied, CummunName replaces the initial Text, even when it
            // is null. The initial text therefore shows only before binding.
            CummuLabel.SetBinding(Label.TextProperty, "CummunName");

            BuildEntry = new Entry
            {
                FontSize = 14,
                Placeholder="请输入",
                HorizontalOptions=LayoutOptions.EndAndExpand,
            };
            // TwoWay writes typed text back to BuildingName, so the view model sees manual input
            // without any event handler.
            BuildEntry.SetBinding(Entry.TextProperty, "BuildingName",mode:BindingMode.TwoWay);
            // Label.IsVisibleProperty is the inherited VisualElement property, so it applies to
            // the Entry too. Nothing here keeps the entry, picker and label exclusive; the bound
            // flags must do that.
            BuildEntry.SetBinding(Label.IsVisibleProperty, "BuildingEntryVisibel");

            Label BuildLabel = new Label
            {
                FontSize = 14,
                Text = "请输入",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            BuildLabel.SetBinding(Label.IsVisibleProperty, "BuildLabelVisibel");

            RoomEntry = new Entry
            {
                FontSize = 14,
                Placeholder = "请输入",
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            RoomEntry.SetBinding(Entry.TextProperty, "RoomName", mode: BindingMode.TwoWay);
            RoomEntry.SetBinding(Label.IsVisibleProperty, "RoomEntryVisible");

            Label RoomLabel = new Label
            {
                FontSize = 14,
                Text = "请输入",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };
            RoomLabel.SetBinding(Label.IsVisibleProperty, "RoomLabelVisibel");

            // Three separate Image instances are needed, because one view cannot sit in more than
            // one layout.
            Image leftArraw1 = new Image() { Source = "nextPage.png", WidthRequest = 10, HeightRequest = 10, Aspect = Aspect.AspectFit, Margin = new Thickness(5, 0, 0, 0) };
            Image leftArraw2 = new Image{Source = "nextPage.png", WidthRequest = 10, HeightRequest = 10, Aspect = Aspect.AspectFit, Margin = new Thickness(5, 0, 0, 0) };
            Image leftArraw3 = new Image { Source = "nextPage.png", WidthRequest = 10, HeightRequest = 10, Aspect = Aspect.AspectFit, Margin = new Thickness(5, 0, 0, 0) };

            CummuLayou = new StackLayout() { Orientation = StackOrientation.Horizontal, Padding = new Thickness(15, 15, 15, 15), Spacing = 0 };
            CummuLayou.Children.Add(UIFactory.CreateLabel("小区"));
            CummuLayou.Children.Add(CummuLabel);
            CummuLayou.Children.Add(leftArraw1);

            var CummuTerms = new TapGestureRecognizer();
            CummuTerms.Tapped += CummnuLayoutGer_Tapped;
            CummuLayou.GestureRecognizers.Add(CummuTerms);

            // SelectedIndex -1 means nothing is chosen yet. The handler skips -1, so the picker
            // does not call SelectBuild until the user really picks an item.
            CustomPicker buildingPicker = new CustomPicker()
            {
                Margin = new Thickness(0, 10, 0, 10),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Title = "请选择栋座号",
                FontSize = 14,
                SelectedIndex = -1,
                TextAlignment=TextAlignment.End
            };
            buildingPicker.SetBinding(Label.IsVisibleProperty, "BuildingPickerVisible");
            // The handler is attached before ItemsSource is bound. If the list changes and the
            // selection falls back to -1, the guard in the handler ignores that event.
            buildingPicker.SelectedIndexChanged += buildingPicker_SelectedIndexChanged;
            buildingPicker.SetBinding(Picker.ItemsSourceProperty, "BuildingNameList");

            CustomPicker RoomPicker = new CustomPicker()
            {
                Margin = new Thickness(0, 10, 0, 10),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Title = "请选择房号",
                FontSize = 14,
                SelectedIndex = -1,
                TextAlignment = TextAlignment.End
            };
            RoomPicker.SetBinding(Label.IsVisibleProperty, "RoomPickerVisible");
            RoomPicker.SelectedIndexChanged += RoomPicker_SelectedIndexChanged;
            RoomPicker.SetBinding(Picker.ItemsSourceProperty, "RoomNameList");

            BuildLayou = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 0 };            
            BuildLayou.HeightRequest = 40;
            BuildLayou.Children.Add(UIFactory.CreateLabel("栋座"));
            BuildLayou.Children.Add(BuildEntry);
            // The entry, picker and label share this row; only those whose bound visibility flag
            // is true take up space.
            BuildLayou.Children.Add(buildingPicker);
            BuildLayou.Children.Add(BuildLabel);
            BuildLayou.Children.Add(leftArraw2);
            BuildLayou.Padding = new Thickness(15, 5, 15, 5);

            // A tap on the building row calls SelectBuild(-1). The picker handler never passes -1,
            // so -1 is what tells the view model the call came from a row tap and not from a
            // picked item.
            var BuildTerms = new TapGestureRecognizer();
            BuildTerms.Tapped += BuildLayoutGer_Tapped;
            BuildLayou.GestureRecognizers.Add(BuildTerms);

            RoomLayou = new StackLayout() { Orientation = StackOrientation.Horizontal,  Spacing = 0 };
            RoomLayou.HeightRequest = 40;
            RoomLayou.Padding = new Thickness(15, 5, 15, 5);
            RoomLayou.Children.Add(UIFactory.CreateLabel("房号"));
            RoomLayou.Children.Add(RoomEntry);
            RoomLayou.Children.Add(RoomPicker);
            RoomLayou.Children.Add(RoomLabel);
            RoomLayou.Children.Add(leftArraw3);

            var RoomTerms = new TapGestureRecognizer();
            RoomTerms.Tapped += RoomLayoutGer_Tapped;
            RoomLayou.GestureRecognizers.Add(RoomTerms);

            // A label with a tap recognizer serves as the save button. EndAndExpand pushes it to
            // the bottom of the root stack.
            var savelabel = new Label
            {
                Text = "保存",
                HeightRequest = 49,
                HorizontalOptions=LayoutOptions.FillAndExpand,
                TextColor=Color.White,
                FontSize=18,
                BackgroundColor=UIFactory.COLOR_PRIMARY_FONTSIZE,
                VerticalOptions=LayoutOptions.EndAndExpand,
                HorizontalTextAlignment=TextAlignment.Center,
                VerticalTextAlignment=TextAlignment.Center,
            };
            var saveterms = new TapGestureRecognizer();
            saveterms.Tapped += SaveBtnGer_Tapped;
            savelabel.GestureRecognizers.Add(saveterms);

            var tipLabel = new Label
            {
                FontSize = 14,
                Text="请按照顺序依次选择：小区、栋座、房号",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions=LayoutOptions.Start,
                Margin = 10,
            };

            // The order of the children is the order on screen: the base title layout, the three
            // rows with a line after each, the tip text, then save.
            WholeLayou = new StackLayout() { Spacing = 0,VerticalOptions=LayoutOptions.Fill };
            // baseLayout comes from BaseContentPage and is placed first; TitleName and its margin
            // were set before InitLayout ran.
            WholeLayou.Children.Add(base.baseLayout);
            WholeLayou.Children.Add(CummuLayou);
            WholeLayou.Children.Add(UIFactory.CreateLine());
            WholeLayou.Children.Add(BuildLayou);
            WholeLayou.Children.Add(UIFactory.CreateLine());
            WholeLayou.Children.Add(RoomLayou);
            WholeLayou.Children.Add(UIFactory.CreateLine());
            WholeLayou.Children.Add(tipLabel);
            WholeLayou.Children.Add(savelabel);
        }


        /// <summary>
        /// The handler only acts on a real choice. The 0-based index is passed through, so picking
        /// the third building name calls SelectBuild(2).
        /// </summary>
        private void buildingPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = sender as Picker;
            var idx = item.SelectedIndex;
            if (idx != -1)
            {
                ViewModel.SelectBuild(idx);
             }
        }

        /// <summary>
        /// Works the same way as the building handler: SelectRoom gets a 0-based index into
        /// RoomNameList, and -1 is skipped.
        /// </summary>
        private void RoomPicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            var item = sender as Picker;
            var idx = item.SelectedIndex;
            if (idx != -1)
            {
                ViewModel.SelectRoom(idx);
            }
        }
        /// <summary>
        /// The page does no checking of its own; Complete alone decides what is saved.
        /// </summary>
        void SaveBtnGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.Complete();
        }

        private void CummnuLayoutGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectCummun();
        }

        private void BuildLayoutGer_Tapped(object sender, EventArgs e)
        {
            ViewModel.SelectBuild(-1);
        }

        private void RoomLayoutGer_Tapped(object sender, EventArgs e)
        {
            // As with the building row, -1 marks a row tap and not a picked room.
            ViewModel.SelectRoom(-1);
        }
    }
}
