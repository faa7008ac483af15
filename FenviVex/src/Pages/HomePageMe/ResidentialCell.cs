/*
 * Builds a list cell with a centered label over a thin divider, both in a zero-spacing stack
 * layout that becomes the cell's view. The label's text and text color and the layout's background
 * come from bindings to ResidentialLabelText, ResidentialLabelTextColor and
 * ResidentialBankgroundColor on the binding context. The constructor calls InitCtrls before
 * SetLayouts because the layout adds the already created label.
 */
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages.HomePageMe
{
  public class ResidentialCell : ViewCell
  {
    #region ResidentialLabel
    Label _ResidentialLabel;

    public Label ResidentialLabel {
      get {
        return _ResidentialLabel;
      }
      set {
        if (Equals (_ResidentialLabel, value))
          return;
        _ResidentialLabel = value;
        OnPropertyChanged ("ResidentialLabel");
      }
    }
    #endregion

    #region ResidentialLayout
    StackLayout _ResidentialLayout;

    public StackLayout ResidentialLayout {
      get {
        return _ResidentialLayout;
      }
      set {
        if (Equals (_ResidentialLayout, value))
          return;
        _ResidentialLayout = value;
        OnPropertyChanged ("ResidentialLayout");
      }
    }
    #endregion
    public ResidentialCell ()
    {
      this.InitCtrls ();
      this.SetLayouts ();
      this.View = this.ResidentialLayout;
    }

    public void InitCtrls ()
    {
      // Unlike the other cells, this label sets no BackgroundColor or TextColor. Until the color
      // binding supplies a value, it uses the Label defaults.
      this.ResidentialLabel = new Label () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Center,
        FontSize = 14,
        HeightRequest = 45,
        Text = "住宅",
        VerticalTextAlignment = TextAlignment.Center,
        HorizontalTextAlignment = TextAlignment.Center,
      };
      this.ResidentialLabel.SetBinding (Label.TextProperty, new Xamarin.Forms.Binding ("ResidentialLabelText"));
      this.ResidentialLabel.SetBinding (Label.TextColorProperty, new Xamarin.Forms.Binding ("ResidentialLabelTextColor"));
    }

    public void SetLayouts ()
    {
      this.ResidentialLayout = new StackLayout () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Start,
        BackgroundColor = Color.Transparent,
        Spacing = 0,
      };
      this.ResidentialLayout.SetBinding (StackLayout.BackgroundColorProperty, new Xamarin.Forms.Binding ("ResidentialBankgroundColor"));

      this.ResidentialLayout.Children.Add (this.ResidentialLabel);
      this.ResidentialLayout.Children.Add (CreateLine ());
    }

    /// <summary>
    /// Each call builds a new divider 0.5 units high, inset 15 units from the left, because one
    /// view instance cannot be a child of two layouts.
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
