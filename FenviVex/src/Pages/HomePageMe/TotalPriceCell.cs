/*
 * Builds a list cell with a left-aligned label above a thin divider, both in a zero-spacing stack
 * layout that becomes the cell's view. The label's text and color and the layout's background are
 * bound by name to TotalPriceLabelText, TotalPriceLabelTextColor and TotalPriceBankgroundColor on
 * the binding context. InitCtrls must run before SetLayouts, which adds the label to the layout.
 */
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages.HomePageMe
{
  public class TotalPriceCell : ViewCell
  {
    #region TotalPriceLabel
    Label _TotalPriceLabel;

    public Label TotalPriceLabel {
      get {
        return _TotalPriceLabel;
      }
      set {
        if (Equals (_TotalPriceLabel, value))
          return;
        _TotalPriceLabel = value;
        OnPropertyChanged ("TotalPriceLabel");
      }
    }
    #endregion

    #region TotalPriceLayout
    StackLayout _TotalPriceLayout;

    public StackLayout TotalPriceLayout {
      get {
        return _TotalPriceLayout;
      }
      set {
        if (Equals (_TotalPriceLayout, value))
          return;
        _TotalPriceLayout = value;
        OnPropertyChanged ("TotalPriceLayout");
      }
    }
    #endregion
    public TotalPriceCell ()
    {
      this.InitCtrls ();
      this.SetLayouts ();
      this.View = this.TotalPriceLayout;
    }

    public void InitCtrls ()
    {
      // The 15-unit left margin and start-aligned text line the caption up with the divider, which
      // is inset by the same 15 units.
      this.TotalPriceLabel = new Label () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Start,
        BackgroundColor = Color.Transparent,
        FontSize = 14,
        HeightRequest = 45,
        Text = "总价",
        Margin = new Thickness (15, 0, 0, 0),
        VerticalTextAlignment = TextAlignment.Center,
        HorizontalTextAlignment = TextAlignment.Start,
        TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
      };
      this.TotalPriceLabel.SetBinding (Label.TextProperty, new Xamarin.Forms.Binding ("TotalPriceLabelText"));
      this.TotalPriceLabel.SetBinding (Label.TextColorProperty, new Xamarin.Forms.Binding ("TotalPriceLabelTextColor"));
    }


    public void SetLayouts ()
    {
      // This layout sets no BackgroundColor, so it keeps its default until the bound color
      // arrives.
      this.TotalPriceLayout = new StackLayout () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Start,
        Spacing = 0,
      };
      this.TotalPriceLayout.SetBinding (StackLayout.BackgroundColorProperty, new Xamarin.Forms.Binding ("TotalPriceBankgroundColor"));

      this.TotalPriceLayout.Children.Add (this.TotalPriceLabel);
      this.TotalPriceLayout.Children.Add (CreateLine ());
    }
    /// <summary>
    /// Returns a new divider on each call, since a view can have only one parent.
    /// </summary>
    public static BoxView CreateLine ()
    {
      var line = new BoxView () {
        Margin = new Thickness (15, 0, 0, 0),
        HeightRequest = 0.5,
        BackgroundColor = Color.FromHex ("#eeeeee"),
        HorizontalOptions = LayoutOptions.FillAndExpand,
      };
      return line;
    }


  }
}
