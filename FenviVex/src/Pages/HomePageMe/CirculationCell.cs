/*
 * Builds a list cell that shows one centered label above a thin separator line, with the label's
 * text and color and the layout's background color bound to the row's binding context. The
 * constructor runs InitCtrls before SetLayouts because SetLayouts adds CirculationLabel, which
 * would still be null otherwise. It then makes the finished layout the cell's view.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Xamarin.Forms;

using System.Runtime.CompilerServices;
using FenviVex.Common;

namespace FenviVex.Pages.HomePageMe
{
	public class CirculationCell : ViewCell
	{   public CirculationCell()
		{   
			InitCtrls();
			SetLayouts();
			this.View = CirculationLayout;
		}
		#region Label
		Label circulationLabel;
		public Label CirculationLabel
		{
			get
			{
				return circulationLabel;
			}
			set
			{
				if (object.Equals(circulationLabel, value))
				{
					return;
				}
				circulationLabel = value;
				OnPropertyChanged("CirculationLabel");
			}
		}
		#endregion 
		#region Layout
		StackLayout circulationLayout;
		public StackLayout CirculationLayout
		{
			get
			{
				return circulationLayout;
			}
			set
			{
				if (object.Equals(circulationLayout, value))
				{
					return;
				}
				circulationLayout = value;
				OnPropertyChanged("CirculationLayout");
			}
		}
		#endregion 
		public void InitCtrls()
		{
			#region Label
			CirculationLabel = new Label()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Center,
				BackgroundColor = Color.Transparent,
				FontSize = 14,
				HeightRequest = 45,
				Text = "户型",
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment  = TextAlignment.Center,
				TextColor = UIFactory.COLOR_BLACK_FONTSIZE,
			};
			CirculationLabel.SetBinding(Label.TextProperty, new Binding("CirculationLabelText"));
			CirculationLabel.SetBinding(Label.TextColorProperty, new Binding("CirculationLabelTextColor"));
			#endregion 
		}
		public void SetLayouts()
		{
			#region 
			CirculationLayout = new StackLayout()
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.Start,
				BackgroundColor = Color.Transparent, 
				Spacing = 0,
			};
			// The binding path must match the source property name exactly as written here, or the
			// background color above stays in place.
			CirculationLayout.SetBinding(Layout.BackgroundColorProperty, new Binding("CirculationBankgroundColor"));
			CirculationLayout.Children.Add(CirculationLabel);
			CirculationLayout.Children.Add(CreateLine());
			#endregion 
		}
		/// <summary>
		/// Being static and building a new BoxView on each call, it gives each row its own line.
		/// The 15-unit left margin indents the line while it still stretches to the right edge.
		/// </summary>
		public static BoxView CreateLine()
		{
			BoxView topLine = new BoxView() { 
				Margin = new Thickness(15, 0, 0, 0),
				HeightRequest = 0.5, 
				BackgroundColor = Color.FromHex("#eeeeee"), 
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			return topLine;
		}
	}
}
