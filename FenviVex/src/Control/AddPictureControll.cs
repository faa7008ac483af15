/*
 * Shows a collection of EditImage items as a three-column grid of thumbnails, each with a small
 * delete image in its top corner, and reports taps on those delete images through
 * ItemDeleteTapped. Assigning ItemsSource rebuilds the whole grid and, when the collection raises
 * change notifications, subscribes OnCollectionChanged so later adds and removals update the
 * cells. Each item's Index alone picks its cell, with column Index % 3 and row Index / 3. One
 * TapGestureRecognizer created in the constructor is shared by every delete image, so the handler
 * finds the tapped item through that image's BindingContext.
 */
using Xamarin.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.Control
{
	public class AddPictureControll : ContentView
	{
		/// <summary>
		/// Changing this property runs OnItemsSourceChanged, which is where the grid gets built.
		/// </summary>
		public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
		  propertyName: "ItemsSource",
		  returnType: typeof(IEnumerable),
		  declaringType: typeof(GridLabelControl),
		  defaultValue: default(IEnumerable),
		  propertyChanged: OnItemsSourceChanged);
		
		public static readonly BindableProperty DelectCommandProperty = BindableProperty.Create<AddPictureControll, ICommand>(
		  x => x.DelectedCommand, default(ICommand));

		public ICommand DelectedCommand
		{
			get { return (ICommand)GetValue(DelectCommandProperty); }
			set
			{
				if (object.Equals(DelectedCommand, value))
					return;
				SetValue(DelectCommandProperty, value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Raised with the tapped EditImage as the item and null as the group.
		/// </summary>
		public event EventHandler<ItemTappedEventArgs> ItemDeleteTapped;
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


		Grid itemsPanel;
		/// <summary>
		/// Created once in the constructor and attached to every delete image that this control
		/// builds.
		/// </summary>
		TapGestureRecognizer _deleteTapGestureRecognizer;

		public Grid ItemsPanel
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

		private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = bindable as AddPictureControll;
			// Unsubscribing from the previous collection first keeps it from still driving this
			// panel once it is replaced.
			var oldObservableCollection = oldValue as INotifyCollectionChanged;
			if (oldObservableCollection != null)
				oldObservableCollection.CollectionChanged -= view.OnCollectionChanged;
			// A null source returns early and leaves the existing cells in place.
			if (newValue == null)
				return;


			view.itemsPanel.ColumnSpacing = 16;
			view.itemsPanel.RowSpacing = 10;
			view.itemsPanel.Padding = new Thickness(15, 0, 15, 0);


			// Only the number of entries in this list is read, to size the rows.
			var Source = new List<EditImage>();
			foreach (var item in (IEnumerable)newValue)
			{
				var pm = item as EditImage;
				Source.Add(new EditImage { Index = pm.Index });
			}

			view.itemsPanel.Children.Clear();
			view.itemsPanel.ColumnDefinitions.Clear();
			view.itemsPanel.RowDefinitions.Clear();
			// Three star-sized columns split the width equally.
			for (int i = 0; i < 3; i++)
			{
				view.itemsPanel.ColumnDefinitions.Add(new ColumnDefinition
				{
					Width = new GridLength(1, GridUnitType.Star)
				});
			}

			// Row count rounds up, so 7 items give 7 / 3 + 1 = 3 rows of 67 units each.
			int c = 0;
			if (Source.Count % 3 == 0)
			{
				c = Source.Count / 3;
			}
			else
			{
				c = Source.Count / 3 + 1;
			}
			for (int i = 0; i < c; i++)
			{
				view.itemsPanel.RowDefinitions.Add(new RowDefinition
				{
					Height = 67
				});
			}

			// This second pass over the source places one cell per item at the position given by
			// its Index, so index 4 goes to column 1, row 1.
			foreach (var item in (IEnumerable)newValue)
			{
				var pm = item as EditImage;
				Image image = new Image { HeightRequest = 67, WidthRequest = 90, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFill };
				image.BindingContext = pm;
				image.SetBinding<EditImage>(Image.SourceProperty, m => m.Image);
				
				Image delelteImage = new Image { HorizontalOptions = LayoutOptions.EndAndExpand, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent, WidthRequest = 16, HeightRequest = 16 };
				delelteImage.BindingContext = pm;
				delelteImage.SetBinding<EditImage>(Image.SourceProperty, m => m.DeleteImage);
				delelteImage.SetBinding<EditImage>(VisualElement.IsVisibleProperty, m => m.DeleteIsVisible);
				delelteImage.BindingContext = pm;
				// A newly created image never holds the recognizer yet, so this check always
				// passes here.
				if (!delelteImage.GestureRecognizers.Contains(view._deleteTapGestureRecognizer))
				{
					delelteImage.GestureRecognizers.Add(view._deleteTapGestureRecognizer);
				}

				// Both images share cell 0,0 of a nested grid, so the delete image sits on top of
				// the thumbnail.
				var gd = new Grid();
				gd.Children.Add(image, 0, 0);
				gd.Children.Add(delelteImage, 0, 0);

				var columnIndex = pm.Index % 3;
				var rowIndex = pm.Index / 3;

				view.ItemsPanel.Children.Add(gd, columnIndex, rowIndex);
			}
			// The subscription is made only after the grid is filled, so no change events arrive
			// for a half-built panel.
			var newObservableCollection = newValue as INotifyCollectionChanged;
			if (newObservableCollection != null)
				newObservableCollection.CollectionChanged += view.OnCollectionChanged;
			
			// Forces the control to measure and lay out the new children again.
			view.UpdateChildrenLayout();
			view.InvalidateLayout();
		}

		/// <summary>
		/// Keeps the panel in step with an observable ItemsSource; row definitions stay as
		/// OnItemsSourceChanged set them.
		/// </summary>
		private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Reset only clears the panel; it adds no cells afterwards.
			if (e.Action == NotifyCollectionChangedAction.Reset)
				ItemsPanel.Children.Clear();
			// On removal, all panel children are removed, then
			// a cell is added for every item still in the collection.
			if (e.OldItems != null)
			{
				// Because every cell is rebuilt from the sender, the remaining items must already
				// carry their updated Index values to close the gap.
				ItemsPanel.Children.Clear();
				foreach (var item in (IEnumerable)sender)
				{
					var pm = item as EditImage;
					Image image = new Image { HeightRequest = 67, WidthRequest = 90, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFill };
					image.BindingContext = pm;
					image.SetBinding<EditImage>(Image.SourceProperty, m => m.Image);

					Image delelteImage = new Image { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent, WidthRequest = 16, HeightRequest = 16 };
					delelteImage.BindingContext = pm;
					delelteImage.SetBinding<EditImage>(Image.SourceProperty, m => m.DeleteImage);
					delelteImage.SetBinding<EditImage>(VisualElement.IsVisibleProperty, m => m.DeleteIsVisible);
					delelteImage.BindingContext = pm;
					if (!delelteImage.GestureRecognizers.Contains(_deleteTapGestureRecognizer))
					{
						delelteImage.GestureRecognizers.Add(_deleteTapGestureRecognizer);
					}

					var columnIndex = pm.Index % 3;
					var rowIndex = pm.Index / 3;
					var gd = new Grid();
					gd.Children.Add(image, 0, 0);
					gd.Children.Add(delelteImage, 0, 0);
					ItemsPanel.Children.Add(gd, columnIndex, rowIndex);
				}
				UpdateChildrenLayout();
				InvalidateLayout();
			}

			// New items are appended as cells at the positions given by their own Index, without
			// touching the existing cells.
			if (e.NewItems != null)
			{
				foreach (EditImage item in e.NewItems)
				{

					Image image = new Image { HeightRequest = 67, WidthRequest = 90, VerticalOptions = LayoutOptions.CenterAndExpand, HorizontalOptions = LayoutOptions.Center, Aspect = Aspect.AspectFill };
					image.BindingContext = item;
					image.SetBinding<EditImage>(Image.SourceProperty, m => m.Image);

					Image delelteImage = new Image { HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start, BackgroundColor = Color.Transparent, WidthRequest = 16, HeightRequest = 16 };
					delelteImage.BindingContext = item;
					delelteImage.SetBinding<EditImage>(Image.SourceProperty, m => m.DeleteImage);
					delelteImage.SetBinding<EditImage>(VisualElement.IsVisibleProperty, m => m.DeleteIsVisible);
					delelteImage.BindingContext = item;
					if (!delelteImage.GestureRecognizers.Contains(_deleteTapGestureRecognizer))
					{
						delelteImage.GestureRecognizers.Add(_deleteTapGestureRecognizer);
					}


					var columnIndex = item.Index % 3;
					var rowIndex = item.Index / 3;

					var gd = new Grid();
					gd.Children.Add(image, 0, 0);
					gd.Children.Add(delelteImage, 0, 0);

					ItemsPanel.Children.Add(gd, columnIndex, rowIndex);
				}
				UpdateChildrenLayout();
				InvalidateLayout();
			}


		}

		/// <summary>
		/// The panel has to exist before ItemsSource is first assigned, because
		/// OnItemsSourceChanged writes to it directly.
		/// </summary>
		public AddPictureControll()
		{
			itemsPanel = new Grid();
			Content = ItemsPanel;

			
			// A single recognizer serves all delete images; the Tapped handler tells them apart
			// through the sender.
			_deleteTapGestureRecognizer = new TapGestureRecognizer();
			_deleteTapGestureRecognizer.Tapped += _deleteTapGestureRecognizer_Tapped;
		}

		/// <summary>
		/// The sender is the delete image that was tapped, and its BindingContext is the EditImage
		/// it was built for.
		/// </summary>
		private void _deleteTapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
			BindableObject bindable = (BindableObject)sender;

			EditImage item = bindable.BindingContext as EditImage;
			// With no subscriber, the tap has no effect.
			if (ItemDeleteTapped != null)
			{
				ItemDeleteTapped(this, new ItemTappedEventArgs(null, item));
			}
		}

	}

}
