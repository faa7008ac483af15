/*
 * Formats a Project into display strings for a community profile page. Init is the only place the
 * thirteen text properties are set. Each one gets a value from the Project, sometimes with a unit
 * suffix, or a placeholder when the source is null, empty or zero. If initData is not a Project,
 * nothing is assigned and every property keeps its null default. The setters compare ordinally and
 * raise PropertyChanged only on a real change.
 */
using System;
using FenviVex.Common;
using FenviVex.Services;
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    public class NewCommunityProfilePageModel : BasePageModel
    {
        /// <summary>
        /// Backing field; it stays null until Init runs with a Project.
        /// </summary>
        private string _addressNameText;

        public string AddressNameText
        {
            get
            {
                return _addressNameText;
            }

            set
            {
                // Ordinal comparison matches char by char, so "A" and "a" count as different. Only
                // an identical string, or null against null, skips the notification. All the
                // setters below follow the same rule.
                if (String.Equals(_addressNameText, value, StringComparison.Ordinal))
                    return;

                _addressNameText = value;
                RaisePropertyChanged(nameof(AddressNameText));
            }
        }

        private string _roomTypeNameText;

        public string RoomTypeNameText
        {
            get
            {
                return _roomTypeNameText;
            }

            set
            {
                if (String.Equals(_roomTypeNameText, value, StringComparison.Ordinal))
                    return;

                _roomTypeNameText = value;
                RaisePropertyChanged(nameof(RoomTypeNameText));
            }
        }

        private string _buildTypeNameText;

        public string BuildTypeNameText
        {
            get
            {
                return _buildTypeNameText;
            }

            set
            {
                if (String.Equals(_buildTypeNameText, value, StringComparison.Ordinal))
                    return;

                _buildTypeNameText = value;
                RaisePropertyChanged(nameof(BuildTypeNameText));
            }
        }

        private string _decorateNameText;

        public string DecorateNameText
        {
            get
            {
                return _decorateNameText;
            }

            set
            {
                if (String.Equals(_decorateNameText, value, StringComparison.Ordinal))
                    return;

                _decorateNameText = value;
                RaisePropertyChanged(nameof(DecorateNameText));
            }
        }

        private string _developersNameText;

        public string DevelopersNameText
        {
            get
            {
                return _developersNameText;
            }

            set
            {
                if (String.Equals(_developersNameText, value, StringComparison.Ordinal))
                    return;

                _developersNameText = value;
                RaisePropertyChanged(nameof(DevelopersNameText));
            }
        }

        private string _propertyCompanyNameText;

        public string PropertyCompanyNameText
        {
            get
            {
                return _propertyCompanyNameText;
            }

            set
            {
                if (String.Equals(_propertyCompanyNameText, value, StringComparison.Ordinal))
                    return;

                _propertyCompanyNameText = value;
                RaisePropertyChanged(nameof(PropertyCompanyNameText));
            }
        }

        private string _constructionAreaNameText;

        public string ConstructionAreaNameText
        {
            get
            {
                return _constructionAreaNameText;
            }

            set
            {
                if (String.Equals(_constructionAreaNameText, value, StringComparison.Ordinal))
                    return;

                _constructionAreaNameText = value;
                RaisePropertyChanged(nameof(ConstructionAreaNameText));
            }
        }

        private string _totalNumberNameText;

        public string TotalNumberNameText
        {
            get
            {
                return _totalNumberNameText;
            }

            set
            {
                if (String.Equals(_totalNumberNameText, value, StringComparison.Ordinal))
                    return;

                _totalNumberNameText = value;
                RaisePropertyChanged(nameof(TotalNumberNameText));
            }
        }

        private string _plotRatioNameText;

        public string PlotRatioNameText
        {
            get
            {
                return _plotRatioNameText;
            }

            set
            {
                if (String.Equals(_plotRatioNameText, value, StringComparison.Ordinal))
                    return;

                _plotRatioNameText = value;
                RaisePropertyChanged(nameof(PlotRatioNameText));
            }
        }

        private string _afforestationRateNameText;

        public string AfforestationRateNameText
        {
            get
            {
                return _afforestationRateNameText;
            }

            set
            {
                if (String.Equals(_afforestationRateNameText, value, StringComparison.Ordinal))
                    return;

                _afforestationRateNameText = value;
                RaisePropertyChanged(nameof(AfforestationRateNameText));
            }
        }

        private string _parkingSpaceNumberNameText;

        public string ParkingSpaceNumberNameText
        {
            get
            {
                return _parkingSpaceNumberNameText;
            }

            set
            {
                if (String.Equals(_parkingSpaceNumberNameText, value, StringComparison.Ordinal))
                    return;

                _parkingSpaceNumberNameText = value;
                RaisePropertyChanged(nameof(ParkingSpaceNumberNameText));
            }
        }

        private string _parkingSpaceThanNameText;

        public string ParkingSpaceThanNameText
        {
            get
            {
                return _parkingSpaceThanNameText;
            }

            set
            {
                if (String.Equals(_parkingSpaceThanNameText, value, StringComparison.Ordinal))
                    return;

                _parkingSpaceThanNameText = value;
                RaisePropertyChanged(nameof(ParkingSpaceThanNameText));
            }
        }

        private string _propertyManagementFeeNameText;

        public string PropertyManagementFeeNameText
        {
            get
            {
                return _propertyManagementFeeNameText;
            }

            set
            {
                if (String.Equals(_propertyManagementFeeNameText, value, StringComparison.Ordinal))
                    return;

                _propertyManagementFeeNameText = value;
                RaisePropertyChanged(nameof(PropertyManagementFeeNameText));
            }
        }

        public NewCommunityProfilePageModel()
        {
        }

        /// <summary>
        /// Each call overwrites every field when given a Project. Any other input leaves values
        /// from an earlier call in place.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            // Any other type, including null, skips the block silently, and in that case no
            // property gets even the "--" placeholder.
            if (initData is Project)
            {
                // The type test above guarantees this as-cast yields a non-null Project.
                Project _data = initData as Project;
                // The text fields share one rule: null or empty becomes "--". Whitespace-only
                // strings pass through unchanged, since IsNullOrEmpty does not trim.
                AddressNameText = String.IsNullOrEmpty(_data.address) ? "--" : _data.address;
                RoomTypeNameText = String.IsNullOrEmpty(_data.roomType) ? "--" : _data.roomType;
                BuildTypeNameText = String.IsNullOrEmpty(_data.propertyType) ? "--" : _data.propertyType;
                DecorateNameText = String.IsNullOrEmpty(_data.decorationType) ? "--" : _data.decorationType;
                DevelopersNameText = String.IsNullOrEmpty(_data.vendor) ? "--" : _data.vendor;
                PropertyCompanyNameText = String.IsNullOrEmpty(_data.propertyCompany) ? "--" : _data.propertyCompany;

                // Both null and zero show "--". Otherwise the number is concatenated with the
                // square-metre sign, so 120 becomes "120㎡".
                if ((_data.constructionArea != null) && (_data.constructionArea != 0))
                {
                    // Concatenation uses the number's default ToString, so the digits shown follow
                    // the current culture.
                    ConstructionAreaNameText = _data.constructionArea + "㎡";
                }
                else
                {
                    ConstructionAreaNameText = "--";
                }
                // Same null-or-zero rule as above; 300 becomes "300户".
                if ((_data.totalNumber != null) && (_data.totalNumber != 0))
                {
                    TotalNumberNameText = _data.totalNumber + "户";
                }
                else
                {
                    TotalNumberNameText = "--";
                }

                // Unlike the fields above, volumeRatio is tested only against zero. A non-zero
                // value is shown through ToString with no unit, so 2.5 gives "2.5" under a culture
                // that uses a dot as the decimal separator.
                PlotRatioNameText = ((_data.volumeRatio != 0)) ? _data.volumeRatio.ToString() : "--";
                // A greenRatio of 35 becomes "35％" with a full-width percent sign; zero shows
                // "--".
                AfforestationRateNameText = (_data.greenRatio != 0) ? _data.greenRatio + "％" : "--";
                // parkingNumber follows the null-or-zero rule and is shown with no unit.
                ParkingSpaceNumberNameText = ((_data.parkingNumber != null) && (_data.parkingNumber != 0)) ? _data.parkingNumber.ToString() : "--";
                // parkingRates is already text, so when it is non-empty it passes through
                // unformatted.
                ParkingSpaceThanNameText = String.IsNullOrEmpty(_data.parkingRates) ? "--" : _data.parkingRates;
                // Zero gets a placeholder other than "--". A fee of 2.8 becomes "2.8元/㎡/月", a
                // price per square metre per month.
                PropertyManagementFeeNameText = (_data.propertyManagementFee != 0) ? _data.propertyManagementFee.ToString() + "元/㎡/月" : "暂无价格";

            }
        }
    }
}
