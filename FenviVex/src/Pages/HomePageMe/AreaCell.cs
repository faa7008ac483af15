/*
 * Builds a list cell that shows one centered label above a thin divider line. The label's text and
 * text color, and the row background, are bound by name to properties on the cell's binding
 * context. The constructor creates the label first, then the stack layout that holds it, then
 * makes that layout the cell's view. This order means the label already exists when it is added as
 * a child.
 */
using FenviVex.Common;
using Xamarin.Forms;

namespace FenviVex.Pages.HomePageMe
{
  public class AreaCell : ViewCell
  {
    #region AreaLabel
    Label _AreaLabel;

    public Label AreaLabel {
      get {
        return _AreaLabel;
      }
      set {
        // Static Equals treats the same object, or two nulls, as equal, so reassigning the current
        // label raises no change notice.
        if (Equals (_AreaLabel, value))
          return;
        _AreaLabel = value;
        OnPropertyChanged ("AreaLabel");
      }
    }
    #endregion

    #region AreaLayout
    StackLayout _AreaLayout;

    public StackLayout AreaLayout {
      get {
        return _AreaLayout;
      }
      set {
        if (Equals (_AreaLayout, value))
          return;
        _AreaLayout = value;
        OnPropertyChanged ("AreaLayout");
      }
    }
    #endregion
    public AreaCell ()
    {
      this.InitCtrls ();
      this.SetLayouts ();
      // View is assigned last, so the cell shows the fully assembled layout, and the bindings
      // inside it resolve against the cell's binding context.
      this.View = this.AreaLayout;
    }

    public void InitCtrls ()
    {
      this.AreaLabel = new Label () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Center,
        BackgroundColor = Color.Transparent,
        FontSize = 14,
        HeightRequest = 45,
        Text = "面积",
        VerticalTextAlignment = TextAlignment.Center,
        HorizontalTextAlignment = TextAlignment.Center,
        TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
      };
      this.AreaLabel.SetBinding (Label.TextProperty, new Xamarin.Forms.Binding ("AreaLabelText"));
      this.AreaLabel.SetBinding (Label.TextColorProperty, new Xamarin.Forms.Binding ("AreaLabelTextColor"));
    }

    public void SetLayouts ()
    {
      this.AreaLayout = new StackLayout () {
        HorizontalOptions = LayoutOptions.FillAndExpand,
        VerticalOptions = LayoutOptions.Start,
        BackgroundColor = Color.Transparent,
        Spacing = 0,
      };
      this.AreaLayout.SetBinding (StackLayout.BackgroundColorProperty, new Xamarin.Forms.Binding ("AreaBankgroundColor"));

      this.AreaLayout.Children.Add (this.AreaLabel);
      this.AreaLayout.Children.Add (CreateLine ());
    }

    /// <summary>
    /// Returns a new BoxView on every call, since a view can sit in only one layout at a time. It
    /// draws a divider 0.5 units high, inset 15 units from the left.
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
