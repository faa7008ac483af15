/*
 * A Border that clips its content and surrounds it with a 0.6-unit padding over a gray background,
 * which can appear as a thin gray outline around the inner content.
 */
using System;
using AsNum.XFControls;
using Xamarin.Forms;

namespace FenviVex.Control
{
	public class BordLine : Border
	{
		/// <summary>
		/// The ContentView that becomes the border's Content in the constructor.
		/// </summary>
		ContentView _AddChildContV;

		public ContentView AddChildContV
		{
			get { return _AddChildContV; }
			set
			{
				if (object.Equals(_AddChildContV, value))
					return;
				_AddChildContV = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Stored and raises change notification.
		/// </summary>
		Color _BordeLineColor;
		public Color BordeLineColor
		{
			get { return _BordeLineColor; }
			set
			{
				if (object.Equals(_BordeLineColor, value))
					return;
				_BordeLineColor = value;
				OnPropertyChanged();
			}
		}

		public BordLine()
		{
			IsClippedToBorder = true;
			IsClippedToBounds = true;
			// The gray background only shows within this thin padding band, and wherever the
			// content itself leaves transparent areas.
			Padding = new Thickness(0.6, 0.6, 0.6, 0.6);
			BackgroundColor = Color.FromHex("#afafaf");
			_AddChildContV = new ContentView();
			AddChildContV = new ContentView();
			// Content is taken from the field after the setter has run, so it is the second
			// ContentView. Assigning AddChildContV later does not change Content.
			Content = _AddChildContV;
		}
	}
}
