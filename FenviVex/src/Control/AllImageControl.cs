/*
 * Fills a wrapping layout with a 90 by 65 image for each AllImage item in ItemsSource, binding
 * each image's source to that item's ImageUrl. The property binds two-way by default.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Collections;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.Control
{
	public class AllImageControl : ContentView
	{
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
		  propertyName: "ItemsSource",
		  returnType: typeof(IEnumerable),
		  declaringType: typeof(AllImageControl),
		  defaultValue: default(IEnumerable),
		  defaultBindingMode: BindingMode.TwoWay,
		  propertyChanged: OnItemsSourceChanged);

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set
			{
				if (object.Equals(ItemsSource, value))
					return;
				SetValue(ItemsSourceProperty, value);
				OnPropertyChanged();
			}
		}
		/// <summary>
		/// Created in the constructor and used as the control's content, so images added here
		/// become visible.
		/// </summary>
		WrapLayout itemsPanel;

		public WrapLayout ItemsPanel
		{
			get { return itemsPanel; }
			set
			{
				if (object.Equals(itemsPanel, value))
					return;
				itemsPanel = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// Each assignment adds one image per item to the children already in the panel. The
		/// binding path "ImageUrl" is resolved by name against the item at runtime.
		/// </summary>
		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			try
			{
				var view = bindable as AllImageControl;
				// A null source adds nothing and leaves the current images in place.
				if (newValue == null)
					return;

				foreach (var item in (IEnumerable)newValue)
				{
					var pm = item as AllImage;
					Image image = new Image { WidthRequest = 90, HeightRequest = 65, Aspect = Aspect.Fill };
					image.BindingContext = pm;
					image.SetBinding(Image.SourceProperty, "ImageUrl");
					view.itemsPanel.Children.Add(image);
				}



				view.UpdateChildrenLayout();
				view.InvalidateLayout();
			}
			catch (Exception)
			{
				
			}
		}

		public AllImageControl()
		{
			itemsPanel = new WrapLayout();
			Content = ItemsPanel;
		}

	}

}
