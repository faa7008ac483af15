/*
 * Builds a history page with a title bar, a main list, a dimming overlay and a bottom-anchored
 * list of choices stacked in one grid cell. All data comes through bindings to
 * TapLookHistoryPageModel: SourceList fills the main list, BoxVisible and BoxCommand drive the
 * overlay, and DateList, DateHeight and DateVisible drive the choice list. Tapping a choice calls
 * the model's Filter with that item, and tapping the right title text calls ClickeFilter. The
 * bindings resolve only once BindingContext is that model; otherwise ViewModel returns null.
 */
using System;
using FenviVex.Common;
using FenviVex.Control.ClientSource;
using FenviVex.PageModels.ClientSource;
using Xamarin.Forms;

namespace FenviVex.Pages.ClientSource
{
    public class TapLookHistoryPage : BaseContentPage
	{
		ListView _sourceList;
        /// <summary>
        /// Raises a property change only when a different instance is assigned; the static Equals
        /// also handles null on either side.
        /// </summary>
        public ListView sourceList
        {
            get { return _sourceList; }
            set
            {
                if (Equals(_sourceList, value))
                {
                    return;
                }
                _sourceList = value;
                OnPropertyChanged(nameof(sourceList));
            }
        }
        public TapLookHistoryPage()
        {

            // The title fields are set before InitTitleLayout is called.
            TitleName = "带看记录";
            titleThickness = new Thickness(40, 0, 0, 0);
            RightText = "筛选";
            RightText_Visible = true;
            InitTitleLayout();

            // A single star-sized cell, so every child added below overlaps, and each later child
            // draws above the earlier ones.
            Grid layout = new Grid { RowSpacing = 0, VerticalOptions = LayoutOptions.FillAndExpand, ColumnSpacing = 0, ColumnDefinitions = new ColumnDefinitionCollection { new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } }, RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = new GridLength(1, GridUnitType.Star) } } };
			sourceList = BuildListView();
			sourceList.SetBinding(ListView.ItemsSourceProperty, nameof(TapLookHistoryPageModel.SourceList));
            sourceList.ItemTemplate = new DataTemplate(typeof(TapLookHistoryCell));
            sourceList.VerticalOptions = LayoutOptions.FillAndExpand;
            sourceList.BackgroundColor = Color.White;
            // Turns off the pull-to-refresh that BuildListView enables by default.
            sourceList.IsPullToRefreshEnabled = false;
            layout.Children.Add(sourceList, 0, 0);

            // Half-transparent black cover over the main list; tapping it runs the model's
            // BoxCommand.
            var box = new BoxView { BackgroundColor = Color.FromRgba(0, 0, 0, 0.5), VerticalOptions = LayoutOptions.Fill, HorizontalOptions = LayoutOptions.Fill };
            box.SetBinding(BoxView.IsVisibleProperty, nameof(TapLookHistoryPageModel.BoxVisible));
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(TapLookHistoryPageModel.BoxCommand));
            box.GestureRecognizers.Add(tap);
            layout.Children.Add(box, 0, 0);

            var dateList = UIFactory.BuildListView();
            dateList.BackgroundColor = Color.White;
            // EndAndExpand pins the list to the bottom of the cell, and its height comes from
            // DateHeight rather than from its rows.
            dateList.VerticalOptions = LayoutOptions.EndAndExpand;
            dateList.RowHeight = 46;
            dateList.ItemTemplate = new DataTemplate(typeof(HistoryCell));
            dateList.SetBinding(ListView.ItemsSourceProperty, nameof(TapLookHistoryPageModel.DateList));
            dateList.SetBinding(HeightRequestProperty, nameof(TapLookHistoryPageModel.DateHeight));
            dateList.SetBinding(IsVisibleProperty, nameof(TapLookHistoryPageModel.DateVisible));
            dateList.ItemTapped += DateList_ItemTapped;
            layout.Children.Add(dateList, 0, 0);

            // The title layout sits above the grid in a vertical stack with no gap between them.
            StackLayout mStackLayfout = new StackLayout() { Spacing = 0 };
            mStackLayfout.Children.Add(baseLayout);
            mStackLayfout.Children.Add(layout);
            Content = mStackLayfout;
        }
        /// <summary>
        /// Creates a list whose rows size to their content and which draws no separators.
        /// </summary>
        public static ListView BuildListView()
        {
            var list = new ListView(ListViewCachingStrategy.RetainElement)
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorVisibility = SeparatorVisibility.None,
                SeparatorColor = Color.Transparent
            };
            // Clearing SelectedItem after each tap keeps the tapped row from staying highlighted;
            // a tap with no item is ignored.
            list.ItemTapped += (sender, e) =>
            {
                if (e.Item == null) return;
                ((ListView)sender).SelectedItem = null;
            };
            return list;
        }
        async void SourceList_Refreshing(object sender, EventArgs e)
        {
            // Does nothing unless BindingContext is the page model; the refresh spinner stays on
            // while GetHistory is awaited with the model's current tyoe.
            if (ViewModel != null){
                sourceList.IsRefreshing = true;
                await ViewModel.GetHistory(ViewModel.tyoe);
                sourceList.IsRefreshing = false;
            }
        }
        public TapLookHistoryPageModel ViewModel => BindingContext as TapLookHistoryPageModel;
        void DateList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
			// Uses ViewModel without a null check, so it relies on BindingContext being the page
			// model.
			ViewModel.Filter(e.Item);
		}
        public override void OnRightTextClick(object obj, EventArgs args)
        {
            ViewModel.ClickeFilter();
        }
        public class HistoryCell : ViewCell
        {
            public HistoryCell()
            {
                // The first row is 45 units high for the centred title, and the auto-sized second
                // row holds a horizontal line under it.
                var lay = new Grid { RowSpacing = 0, RowDefinitions = new RowDefinitionCollection { new RowDefinition { Height = 45 }, new RowDefinition { Height = GridLength.Auto } } };
                var title = new Label
                {
                    FontSize = 14,
                    TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                title.SetBinding(Label.TextProperty, "Title");
                lay.Children.Add(title, 0, 0);

                lay.Children.Add(UIFactory.CreateHorLine(), 0, 1);

                View = lay;
            }
        }
    }
}
