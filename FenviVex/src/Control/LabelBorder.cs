/*
 * Draws a centered, tail-truncated label inside a white inner panel, and the panel's small margin
 * lets the outer layout's background show through as a thin border. The constructor builds the
 * label and the inner panel once. After that, bindable-property change callbacks push values into
 * the parts: background and tint colors go to the outer layout, the tint also goes to the label
 * text, and label text goes to the label.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using FenviVex.Models;
using Xamarin.Forms;

namespace FenviVex.Control
{
	public class LabelBorder : StackLayout
	{
		Label _label;
		StackLayout stackBorder;
		/// <summary>
		/// Changing this sets the outer layout's background, which is the color seen as the border
		/// around the white inner panel.
		/// </summary>
		public static readonly BindableProperty BackroundColorProperty =
			BindableProperty.Create<LabelBorder, Color>(p => p._label.TextColor, Color.FromHex("#333333"), BindingMode.TwoWay, null, BackGroundColorChanged);

		public static readonly BindableProperty IsVisibleProperty =
			BindableProperty.Create<LabelBorder, bool>(p => p.IsVisible, true, BindingMode.TwoWay, null, VisibleChanged);

		/// <summary>
		/// A single tint value colors both the text and the border.
		/// </summary>
		public static readonly BindableProperty TintColorProperty =
		BindableProperty.Create<LabelBorder, Color>(p => p._label.TextColor, Color.FromHex("#333333"), BindingMode.TwoWay, null, TintColorChanged);

		static void BackGroundColorChanged(BindableObject bindable, Color oldValue, Color newValue)
		{
			var border = bindable as LabelBorder;
			border.BackgroundColor = newValue;
		}
		static void VisibleChanged(BindableObject bindable, bool oldValue, bool newValue)
		{
			var border = bindable as LabelBorder;
			border.IsVisible = newValue;
		}
		static void TintColorChanged(BindableObject bindable, Color oldValue, Color newValue)
		{
			var border = bindable as LabelBorder;
			// Giving the label text and the outer background the same value makes the text match
			// the border.
			border._label.TextColor = newValue;
			border.BackgroundColor = newValue;
		}
		/// <summary>
		/// The setter stores the value and raises PropertyChanged only when it differs under Color
		/// equality. It writes only the backing field, not _label.
		/// </summary>
		public Color TextColor
		{
			get
			{
				return _textColor;
			}
			set {
				if (!EqualityComparer<Color>.Default.Equals(_textColor, value))
				{
					_textColor = value;
					OnPropertyChanged("TextColor");
				}
			}
		}



		public static readonly BindableProperty LabelTextProperty =
			BindableProperty.Create<LabelBorder, string>(p => p._label.Text, "", BindingMode.TwoWay, null, OnLabelTextChanged);

		Color _textColor;


		static void OnLabelTextChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var itemsControl = bindable as LabelBorder;

			var oldValueAsObservable = oldValue as INotifyCollectionChanged;
			if (oldValueAsObservable != null)
			{
				oldValueAsObservable.CollectionChanged -= itemsControl.OnCollectionChanged;
			}

			var newValueAsObservable = oldValue as INotifyCollectionChanged;
			if (newValueAsObservable != null)
			{
				newValueAsObservable.CollectionChanged -= itemsControl.OnCollectionChanged;
			}

			// A null new value leaves the label's previous text in place. Any other value is shown
			// through ToString, so a bound 5 displays as "5".
			if (newValue != null)
				itemsControl._label.Text = newValue.ToString();
		}

		/// <summary>
		/// Needs ItemsPanel to be set first, because it adds stackBorder to insideLayout.
		/// </summary>
		void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			_label.SetBinding(Label.TextProperty, (HouseDetail m) => m.RealEstateType);

			insideLayout.Children.Add(stackBorder);
			base.UpdateChildrenLayout();
			this.InvalidateLayout();
		}
		StackLayout insideLayout;
		public StackLayout ItemsPanel
		{
			get
			{
				return insideLayout;
			}
			set
			{
				// Assigning the same instance again is a no-op, so no PropertyChanged event is
				// raised.
				if (object.Equals(insideLayout, value))
					return;

				insideLayout = value;
				OnPropertyChanged("ItemsPanel");
			}
		}

		public LabelBorder()
		{
			_label = new Label
			{
				FontSize = 11,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				LineBreakMode = LineBreakMode.TailTruncation,
			};

			// The white inner panel covers the outer layout except for its margin, which forms the
			// border.
			stackBorder = new StackLayout
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Spacing = 0,
				Margin = Device.OS == TargetPlatform.Android ? new Thickness(1, 1, 1, 1) : new Thickness(0.7,0.7,0.7,0.7),
				BackgroundColor = Color.White,
				Padding = new Thickness(4, 0, 4, 0),
			};

			stackBorder.Children.Add(_label);
			this.Children.Add(stackBorder);
		}
	}
}
