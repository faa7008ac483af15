/*
 * Holds the display data for one second-hand property listing as bindable properties for
 * Xamarin.Forms views. Each setter compares the old and new value and calls OnPropertyChanged only
 * on a real change: ordinal comparison for strings, Equals for reference types. Some values are
 * computed rather than stored. ProjectTypeColor follows ProjectType, and Tag1Visible to
 * Tag3Visible follow Tag1 to Tag3, so those setters also raise the computed names and bound views
 * re-read them. Tag colours are constants, and DetailCommand is assigned from outside rather than
 * created here.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace FenviVex.Models.HouseSourceModel
{
    public class SecondHandHouse : BaseHouse
    {
        private int _tradeType;
        public int tradeType
        {
            get => _tradeType;
            set
            {
                // Returning early when the value is unchanged means assigning the same number
                // again raises no notification and triggers no rebinding.
                if (_tradeType == value) return;
                _tradeType = value;
                OnPropertyChanged(nameof(tradeType));
            }
        }
        private int _RealtyID;
        public int RealtyID
        {
            get => _RealtyID;
            set
            {
                if (_RealtyID == value) return;
                _RealtyID = value;
                OnPropertyChanged(nameof(RealtyID));
            }
        }

        /// <summary>
        /// Nullable, so a listing can carry no realty type; the lifted == treats null and null as
        /// equal, so assigning null twice notifies once.
        /// </summary>
        private int? _RealtyType;
        public int? RealtyType
        {
            get => _RealtyType;
            set
            {
                if (_RealtyType == value) return;
                _RealtyType = value;
                OnPropertyChanged(nameof(RealtyType));
            }
        }

        private string _ProjectSecondName;
        public string ProjectSecondName
        {
            get => _ProjectSecondName;
            set
            {
                // Ordinal comparison treats two nulls as equal but null and "" as different, so
                // switching from null to an empty string still notifies.
                if (string.Equals(_ProjectSecondName, value, StringComparison.Ordinal)) return;
                _ProjectSecondName = value;
                OnPropertyChanged(nameof(ProjectSecondName));
            }
        }
        private string _BusinessCircle;
        public string BusinessCircle
        {
            get => _BusinessCircle;
            set
            {
                if (string.Equals(_BusinessCircle, value, StringComparison.Ordinal)) return;
                _BusinessCircle = value;
                OnPropertyChanged(nameof(BusinessCircle));
            }
        }
        private string _ProjectType;
        public string ProjectType
        {
            get => _ProjectType;
            set
            {
                if (string.Equals(_ProjectType, value, StringComparison.Ordinal)) return;
                _ProjectType = value;
                // ProjectTypeColor has no setter, so this notification is the only way bound views
                // learn it changed. The field is already updated here, so the getter sees the new
                // type whichever name is raised first.
                OnPropertyChanged(nameof(ProjectTypeColor));
                OnPropertyChanged(nameof(ProjectType));
            }
        }

        /// <summary>
        /// Stored independently; nothing in this class derives it from ProjectType.
        /// </summary>
        private bool _ProjectTypeVisible;
        public bool ProjectTypeVisible
        {
            get => _ProjectTypeVisible;
            set
            {
                if (_ProjectTypeVisible == value) return;
                _ProjectTypeVisible = value;
                OnPropertyChanged(nameof(ProjectTypeVisible));
            }
        }
        public Color ProjectTypeColor
        {
            get
            {
                // Matches exact strings only. For example, "住宅" yields #16d998, while null, an
                // empty string or any unlisted text falls through to Color.Red.
                switch (ProjectType)
                {
                    case "商铺":
                        return Color.FromHex("#ffa509");
                    case "写字楼":
                        return Color.FromHex("#58c1fc");
                    case "别墅":
                        return Color.FromHex("#9f7be7");
                    case "住宅":
                        return Color.FromHex("#16d998");
                    default:
                        return Color.Red;
                }

            }
        }

        private ImageSource _ProjectImage;
        public ImageSource ProjectImage
        {
            get => _ProjectImage;
            set
            {
                // object.Equals uses reference equality unless ImageSource overrides it, so
                // reassigning the same instance raises nothing.
                if (Equals(_ProjectImage, value)) return;
                _ProjectImage = value;
                OnPropertyChanged(nameof(ProjectImage));
            }
        }
        private string _Tag1;
        public string Tag1
        {
            get => _Tag1;
            set
            {
                if (string.Equals(_Tag1, value, StringComparison.Ordinal)) return;
                _Tag1 = value;
                // Tag1Visible is computed from Tag1 with no setter, so it must be raised here for
                // bound visibility to update.
                OnPropertyChanged(nameof(Tag1Visible));
                OnPropertyChanged(nameof(Tag1));
            }
        }
        private string _Tag2;
        public string Tag2
        {
            get => _Tag2;
            set
            {
                if (string.Equals(_Tag2, value, StringComparison.Ordinal)) return;
                _Tag2 = value;
                OnPropertyChanged(nameof(Tag2Visible));
                OnPropertyChanged(nameof(Tag2));
            }
        }
        private string _Tag3;
        public string Tag3
        {
            get => _Tag3;
            set
            {
                if (string.Equals(_Tag3, value, StringComparison.Ordinal)) return;
                _Tag3 = value;
                OnPropertyChanged(nameof(Tag3Visible));
                OnPropertyChanged(nameof(Tag3));
            }
        }

        private List<TagItem> _TagList;
        public List<TagItem> TagList
        {
            get => _TagList;
            set
            {
                // Equals on two lists compares references. Adding items to the current list or
                // reassigning the same list raises nothing; only a different list instance
                // notifies.
                if (Equals(_TagList, value)) return;
                _TagList = value;
                OnPropertyChanged(nameof(TagList));
            }
        }

        /// <summary>
        /// True for any non-null, non-empty text, so a string of only spaces still counts as
        /// visible.
        /// </summary>
        public bool Tag1Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag1))
                    return true;
                return false;
            }
        }
        public bool Tag2Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag2))
                    return true;
                return false;
            }
        }

        public bool Tag3Visible
        {
            get
            {
                if (!string.IsNullOrEmpty(Tag3))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Returns a fixed colour with no backing field and is never raised, since its value cannot
        /// change.
        /// </summary>
        public Color Tag1Color
        {
            get
            {
                return Color.FromHex("#ffa509");

            }
        }

        public Color Tag2Color
        {
            get
            {
                return Color.FromHex("#7ed225");

            }
        }
        public Color Tag3Color
        {
            get
            {
                return Color.FromHex("#8795f7");

            }
        }

        /// <summary>
        /// Kept as text exactly as assigned; nothing here parses or formats it as a date.
        /// </summary>
        private string _PublishDate;
        public string PublishDate
        {
            get => _PublishDate;
            set
            {
                if (string.Equals(_PublishDate, value, StringComparison.Ordinal)) return;
                _PublishDate = value;
                OnPropertyChanged(nameof(PublishDate));
            }
        }
        private string _Detail;
        public string Detail
        {
            get => _Detail;
            set
            {
                if (string.Equals(_Detail, value, StringComparison.Ordinal)) return;
                _Detail = value;
                OnPropertyChanged(nameof(Detail));
            }
        }
        /// <summary>
        /// Held as text with no arithmetic, so any formatting or units come from whoever assigns
        /// it.
        /// </summary>
        private string _UintPrice;
        public string UintPrice
        {
            get => _UintPrice;
            set
            {
                if (string.Equals(_UintPrice, value, StringComparison.Ordinal)) return;
                _UintPrice = value;
                OnPropertyChanged(nameof(UintPrice));
            }
        }
        private string _TotalPrice;
        public string TotalPrice
        {
            get => _TotalPrice;
            set
            {
                if (string.Equals(_TotalPrice, value, StringComparison.Ordinal)) return;
                _TotalPrice = value;
                OnPropertyChanged(nameof(TotalPrice));
            }
        }
        private bool _IsHot;
        public bool IsHot
        {
            get => _IsHot;
            set
            {
                if (_IsHot == value) return;
                _IsHot = value;
                OnPropertyChanged(nameof(IsHot));
            }
        }

        /// <summary>
        /// The setter compares references, so replacing the command with the same instance does not
        /// rebind the view.
        /// </summary>
        private Command _DetailCommand;
        public Command DetailCommand
        {
            get => _DetailCommand;
            set
            {
                if (Equals(_DetailCommand, value)) return;
                _DetailCommand = value;
                OnPropertyChanged(nameof(DetailCommand));
            }
        }

    }
}
