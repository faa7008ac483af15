/*
 * Bindable state for one pivot item: title, selection flag, colors and image, position, id, type,
 * price and area ranges, and an enabled flag. Every setter returns early when the new value equals
 * the stored one, so PropertyChanged is raised only on a real change; otherwise it stores the
 * value and calls OnPropertyChanged, which gets the property name through CallerMemberName.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace FenviVex.Models
{
	public class PivotItemModel : INotifyPropertyChanged
	{
		private string _title;
		public string Title
		{
			get => _title;
			set
			{
				if (string.Equals(_title, value))
					return;

				_title = value;
				OnPropertyChanged();
			}
		}

		private bool _isSelected;
		public bool IsSelected
		{
			get => _isSelected;
			set
			{
				if (_isSelected == value)
					return;

				_isSelected = value;
				OnPropertyChanged();
			}
		}

		private Color _selectedColor;
		public Color SelectedColor
		{
			get => _selectedColor;
			set
			{
				// object.Equals compares the two Color values by value, so assigning an identical
				// color raises nothing.
				if (Equals(_selectedColor, value))
					return;

				_selectedColor = value;
				OnPropertyChanged();
			}
		}

		private Color _selectedBackColor;
		public Color SelectedBackColor
		{
			get => _selectedBackColor;
			set
			{
				if (Equals(_selectedBackColor, value))
					return;

				_selectedBackColor = value;
				OnPropertyChanged();
			}
		}

		private ImageSource _selectedImage;
		public ImageSource SelectedImage
		{
			get => _selectedImage;
			set
			{
				if (Equals(_selectedImage, value))
					return;

				_selectedImage = value;
				OnPropertyChanged();
			}
		}

		private bool _isTop;
		public bool IsTop
		{
			get { return _isTop; }
			set
			{
				if (_isTop == value) return;
				_isTop = value;
				OnPropertyChanged();
			}
		}

		private int? _userType;
		public int? UseType
		{
			get { return _userType; }
			set
			{
				// Lifted comparison: null equals null, so assigning null twice raises nothing, but
				// going from null to 0 counts as a change and raises once.
				if (_userType == value) return;
				_userType = value;
				OnPropertyChanged();
			}
		}

		private int _index;
		public int Index
		{
			get { return _index; }
			set
			{
				if (_index == value) return;
				_index = value;
				OnPropertyChanged();
			}
		}

		private int? _id;
		public int? Id
		{
			get { return _id; }
			set
			{
				if (_id == value) return;
				_id = value;
				OnPropertyChanged();
			}
		}

		#region 价格面积

		private int _lowPrice;
		public int LowPrice
		{
			get { return _lowPrice; }
			set
			{
				if (_lowPrice == value) return;
				_lowPrice = value;
				OnPropertyChanged();
			}
		}

		private int _highPrice;
		public int HighPrice
		{
			get { return _highPrice; }
			set
			{
				if (_highPrice == value) return;
				_highPrice = value;
				OnPropertyChanged();
			}
		}


		private double? _lowHouseArea;
		public double? LowHouseArea
		{
			get { return _lowHouseArea; }
			set
			{
				// NaN never equals itself in a double? comparison, so assigning NaN raises
				// PropertyChanged on every call, even when the value is already NaN.
				if (_lowHouseArea == value) return;
				_lowHouseArea = value;
				OnPropertyChanged();
			}
		}

		private double? _highHouseArea;
		public double? HighHouseArea
		{
			get { return _highHouseArea; }
			set
			{
				if (_highHouseArea == value) return;
				_highHouseArea = value;
				OnPropertyChanged();
			}
		}
		#endregion

		/// <summary>
		/// Starts true, unlike the other flags, so a new item is enabled until set to false.
		/// </summary>
		private bool _isCanEnabled = true;
		public bool IsCanEnabled
		{
			get { return _isCanEnabled; }
			set
			{
				if (_isCanEnabled == value) return;
				_isCanEnabled = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Applies NonSerialized to the event's backing field, which keeps subscribers out of
		/// serialized data.
		/// </summary>
		[field: NonSerialized()]
		public event PropertyChangedEventHandler PropertyChanged;

		public virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// Copying the handler to a local first means a handler removed on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			var changed = PropertyChanged;
			if (changed == null)
				return;

			changed(this, new PropertyChangedEventArgs(propertyName));
		}

	}
}
