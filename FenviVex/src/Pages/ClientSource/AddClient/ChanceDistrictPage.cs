/*
 * Builds a two-column picker page with districts on the left and areas on the right, each column a
 * label followed by a list bound to the page model's DistrictList and AreaList. Taps on either
 * list are passed to the model's DistrictSelected or AreaSelected, and the title bar's right
 * button calls the model's Close. The row cells bind their text, text color and, for districts,
 * background to properties of each row item, so any highlighting of a chosen row comes from the
 * model.
 */
using System;

using Xamarin.Forms;
using Acr.UserDialogs;
using FenviVex.PageModels.ClientSource.AddClient;

namespace FenviVex.Pages.ClientSource.AddClient
{
	public class ChanceDistrictPage : Common.BaseContentPage{
        ListView districtListV;
        /// <summary>
        /// The setter ignores assignment of the same instance and raises a change notification only
        /// when the list actually changes.
        /// </summary>
        ListView DistrictListV
        {
            get { return districtListV; }
            set
            {
                if (object.Equals(districtListV, value))
                    return;
                districtListV = value;
                OnPropertyChanged("DistrictListV");
            }
        }
        ListView areaListV;
        ListView AreaListV
        {
            get { return areaListV; }
            set
            {
                if (object.Equals(areaListV, value))
                    return;
                areaListV = value;
                OnPropertyChanged("AreaListV");
            }
        }

        /// <summary>
        /// Yields null when BindingContext is unset or of another type; the tap handlers and the
        /// right-button handler use it without a check, so a ChanceDistrictPageModel must be bound
        /// before the user interacts.
        /// </summary>
        ChanceDistrictPageModel ViewModel
        {
            get { return this.BindingContext as ChanceDistrictPageModel; }
        }

        /// <summary>
        /// Title text and right-button settings are assigned before InitTitleLayout runs so they
        /// are in place when it is called, and the title setup comes before SetUIForThisView, which
        /// places baseLayout at the top of the content.
        /// </summary>
        public ChanceDistrictPage()
		{
			TitleName = "选择片区";
			RightText = "保存";
            RightText_Visible = true;
            
			InitTitleLayout();
			SetUIForThisView();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
		}


		void SetUIForThisView(){
            var leftLabel = new Label() { TextColor = Color.FromHex("#afafaf"), FontSize = 14, HorizontalTextAlignment = TextAlignment.Center, HorizontalOptions = LayoutOptions.FillAndExpand, VerticalTextAlignment = TextAlignment.Center, Margin= new Thickness(15,0,0,0), HeightRequest = 44 };
            // The binding resolves against the inherited BindingContext (the page model), not
            // against properties of the page.
            leftLabel.SetBinding(Label.TextProperty, "LeftText");

            var rightLabel = new Label() { TextColor = Color.FromHex("#afafaf"), FontSize = 14, TranslationX = 0, HorizontalOptions = LayoutOptions.Center, VerticalTextAlignment = TextAlignment.Center, Margin = new Thickness(15, 0, 0, 0), HeightRequest = 44 };
            // This binds to RightText on the page model, which is distinct from the page's own
            // RightText set to the save caption in the constructor.
            rightLabel.SetBinding(Label.TextProperty, "RightText");

            // A 44-unit row height matches the HeightRequest set inside both cell types.
            DistrictListV = Common.UIFactory.BuildListView();
            DistrictListV.RowHeight = 44;
            DistrictListV.IsPullToRefreshEnabled= false;
            DistrictListV.HorizontalOptions = LayoutOptions.FillAndExpand;
            DistrictListV.ItemTemplate = new DataTemplate(typeof(DistrictListCell));
            DistrictListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "DistrictList");
            // Handlers are attached once here, since SetUIForThisView is only called from the
            // constructor.
            DistrictListV.ItemTapped += DistrictListV_ItemTapped;

            AreaListV = Common.UIFactory.BuildListView();
            AreaListV.RowHeight = 44;
            AreaListV.IsPullToRefreshEnabled= false;
            AreaListV.HorizontalOptions = LayoutOptions.FillAndExpand;
            AreaListV.ItemTemplate = new DataTemplate(typeof(AreaCell));
            AreaListV.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "AreaList");
            AreaListV.ItemTapped += AreaListV_ItemTapped;


            // Each column is a horizontal pair: its caption label, then its list.
            var hLayout = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand };
            hLayout.Children.Add(leftLabel);
            hLayout.Children.Add(DistrictListV);

            var hLayout1 = new StackLayout() { Orientation = StackOrientation.Horizontal, Spacing = 0, VerticalOptions = LayoutOptions.FillAndExpand };
            hLayout1.Children.Add(rightLabel);
            hLayout1.Children.Add(AreaListV);

            // The district column, a vertical divider and the area column sit side by side.
            var hLayoutTotal = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Spacing = 0, Orientation = StackOrientation.Horizontal };
            hLayoutTotal.Children.Add(hLayout);
            hLayoutTotal.Children.Add(Common.UIFactory.CreateVertLine());
            hLayoutTotal.Children.Add(hLayout1);

            // baseLayout is stacked above the two columns with no spacing.
            Content = new StackLayout() { Spacing = 0,
              Children = { baseLayout, hLayoutTotal } };

        }


        void DistrictListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.DistrictSelected(e.Item);
        }

        void AreaListV_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            ViewModel.AreaSelected(e.Item);
        }

        /// <summary>
        /// Saving only closes through the model; selections must already have been recorded by the
        /// tap handlers.
        /// </summary>
        public override void OnRightTextClick(object obj, EventArgs args)
        {
            ViewModel.Close();
        }

	}

    /// <summary>
    /// One district row: a centered name with a thin horizontal line drawn above it.
    /// </summary>
    public class DistrictListCell : ViewCell
    {
        public DistrictListCell() {
            var nameLabel = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
            };
            nameLabel.SetBinding(Label.TextProperty, "DistrictName");
            nameLabel.SetBinding(Label.TextColorProperty, "TextColor");

            var stackLayout = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.Fill,
                Padding = new Thickness(15, 0, 15, 0),
            };
            stackLayout.Children.Add(nameLabel);
            // Background color comes from the row item, so the model can mark the selected
            // district.
            stackLayout.SetBinding(View.BackgroundColorProperty, "BackColor");

            View = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 0,
                HeightRequest = 44,
                Children = 
                {
                    Common.UIFactory.CreateHorLine(),
                    stackLayout,
                }
            };
        }
    }

    /// <summary>
    /// One area row, laid out like a district row but with no background binding, so only text
    /// color can distinguish an area row.
    /// </summary>
    public class AreaCell : ViewCell
    {
        public AreaCell()
        {
            var nameLabel = new Label()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf")
            };
            // The TextColor binding set after this one takes over the fixed gray given in the
            // initializer once it is applied.
            nameLabel.SetBinding(Label.TextProperty, "AreaName");
            nameLabel.SetBinding(Label.TextColorProperty, "TextColor");

            var stackLayout = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(15, 0, 15, 0),
            };
            stackLayout.Children.Add(nameLabel);

            // The outer stack sets no horizontal options, unlike the district cell.
            View = new StackLayout()
            {
                Spacing = 0,
                HeightRequest = 44,
                Children =
                {
                    Common.UIFactory.CreateHorLine(),
                    stackLayout,
                }
            };
        }
    }
}
