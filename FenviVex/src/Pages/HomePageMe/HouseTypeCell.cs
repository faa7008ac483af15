/*
 * Builds a list cell with the same shape as the area cell: a centered label with a 45-unit height
 * request, stacked over a thin divider. Both sit in a layout whose background color binds to
 * HouseTypeBankgroundColor. InitCtrls must run before SetLayouts, because SetLayouts adds the
 * label field to the layout's children. The constructor then assigns that layout to View.
 */
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages.HomePageMe
{
  public class HouseTypeCell : ViewCell
  {
    #region HouseTypeLabel
    Label _HouseTypeLabel;

    public Label HouseTypeLabel {
      get {
        return _HouseTypeLabel;
      }
      set {
        // Skips both the assignment and the change notice when the new value is the same label or
        // both values are null.
        if (Equals (_HouseTypeLabel, value))
          return;
        _HouseTypeLabel = value;
        OnPropertyChanged ("HouseTypeLabel");
      }
    }
    #endregion

    #region HouseTypeLayout
    StackLayout _HouseTypeLayout;

    public StackLayout HouseTypeLayout {
      get {
        return _HouseTypeLayout;
      }
      set {
        if (Equals (_HouseTypeLayout, value))
          return;
        _HouseTypeLayout = value;
        OnPropertyChanged ("HouseTypeLayout");
      }
    }
    #endregion
    public HouseTypeCell ()
    {
      this.InitCtrls ();
      this.SetLayouts ();
      this.View = this.HouseTypeLayout;
    }

    public void InitCtrls ()
    {
      // Text and TextColor here are only initial values; the two bindings below can replace them
      // from the binding context.
      this.HouseTypeLabel = new Label () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Center,
        BackgroundColor = Color.Transparent,
        FontSize = 14,
        HeightRequest = 45,
        Text = "户型",
        VerticalTextAlignment = TextAlignment.Center,
        HorizontalTextAlignment = TextAlignment.Center,
        TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
      };
      this.HouseTypeLabel.SetBinding (Label.TextProperty, new Xamarin.Forms.Binding ("HouseTypeLabelText"));
      this.HouseTypeLabel.SetBinding (Label.TextColorProperty, new Xamarin.Forms.Binding ("HouseTypeLabelTextColor"));
    }

    public void SetLayouts ()
    {
      this.HouseTypeLayout = new StackLayout () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Start,
        BackgroundColor = Color.Transparent,
        Spacing = 0,
      };
      this.HouseTypeLayout.SetBinding (StackLayout.BackgroundColorProperty, new Xamarin.Forms.Binding ("HouseTypeBankgroundColor"));

      this.HouseTypeLayout.Children.Add (this.HouseTypeLabel);
      // With Spacing set to 0, the divider sits directly under the label, with no gap between
      // them.
      this.HouseTypeLayout.Children.Add (CreateLine ());
    }
    /// <summary>
    /// Building a fresh divider on each call gives every cell its own line instance.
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
