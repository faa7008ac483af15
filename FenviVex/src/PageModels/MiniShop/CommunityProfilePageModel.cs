/*
 * Turns the project record inside a MiniShopDetailsInfo, passed in as navigation data, into
 * ready-to-show strings for a community profile page. Init is the only place that fills the text
 * properties. Each property setter raises a change notification only when the new text differs
 * under ordinal comparison, so bound views refresh once for each real change. Missing text and
 * null or zero numbers are shown as "--", while numbers that are present get a unit suffix
 * appended.
 */
using System;
using FenviVex.Common;
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    public class CommunityProfilePageModel : BasePageModel
    {
        /// <summary>
        /// Service given to the constructor and kept for the life of the page model.
        /// </summary>
        private IMiniShopMeService _miniShopMeService;
        private string _AddressNameText;


        //所在地区
        public string AddressNameText
        {
            set
            {
                // With ordinal comparison, a change in letter case counts as a change, and
                // assigning the same text again raises nothing. Every text property below follows
                // this same pattern.
                if (!string.Equals(_AddressNameText, value, StringComparison.Ordinal))
                {
                    _AddressNameText = value;
                    this.RaisePropertyChanged("AddressNameText");
                }
            }

            get { return _AddressNameText; }
        }

        private string _PropertyTypeNameText;
        //物业类型
        public string PropertyTypeNameText
        {
            set
            {
                if (!string.Equals(_PropertyTypeNameText, value, StringComparison.Ordinal))
                {
                    _PropertyTypeNameText = value;
                    this.RaisePropertyChanged("PropertyTypeNameText");
                }
            }

            get { return _PropertyTypeNameText; }
        }

        private string _BuildTypeNameText;
        //建筑形态

        public string BuildTypeNameText
        {
            set
            {
                if (!string.Equals(_BuildTypeNameText, value, StringComparison.Ordinal))
                {
                    _BuildTypeNameText = value;
                    this.RaisePropertyChanged("BuildTypeNameText");
                }
            }

            get { return _BuildTypeNameText; }
        }

        private string _DevelopersNameText;
        //开发商

        public string DevelopersNameText
        {
            set
            {
                if (!string.Equals(_DevelopersNameText, value, StringComparison.Ordinal))
                {
                    _DevelopersNameText = value;
                    this.RaisePropertyChanged("DevelopersNameText");
                }
            }

            get { return _DevelopersNameText; }
        }

        private string _PropertyCompanyNameText;
        //物业公司

        public string PropertyCompanyNameText
        {
            set
            {
                if (!string.Equals(_PropertyCompanyNameText, value, StringComparison.Ordinal))
                {
                    _PropertyCompanyNameText = value;
                    this.RaisePropertyChanged("PropertyCompanyNameText");
                }
            }

            get { return _PropertyCompanyNameText; }
        }

        private string _ConstructionAreaNameText;
        //建筑面积

        public string ConstructionAreaNameText
        {
            set
            {
                if (!string.Equals(_ConstructionAreaNameText, value, StringComparison.Ordinal))
                {
                    _ConstructionAreaNameText = value;
                    this.RaisePropertyChanged("ConstructionAreaNameText");
                }
            }

            get { return _ConstructionAreaNameText; }
        }

        private string _TotalNumberNameText;
        //总户数

        public string TotalNumberNameText
        {
            set
            {
                if (!string.Equals(_TotalNumberNameText, value, StringComparison.Ordinal))
                {
                    _TotalNumberNameText = value;
                    this.RaisePropertyChanged("TotalNumberNameText");
                }
            }

            get { return _TotalNumberNameText; }
        }

        private string _PlotRatioNameText;
        //容 积 率

        public string PlotRatioNameText
        {
            set
            {
                if (!string.Equals(_PlotRatioNameText, value, StringComparison.Ordinal))
                {
                    _PlotRatioNameText = value;
                    this.RaisePropertyChanged("PlotRatioNameText");
                }
            }

            get { return _PlotRatioNameText; }
        }

        private string _AfforestationRateNameText;
        //绿 化 率

        public string AfforestationRateNameText
        {
            set
            {
                if (!string.Equals(_AfforestationRateNameText, value, StringComparison.Ordinal))
                {
                    _AfforestationRateNameText = value;
                    this.RaisePropertyChanged("AfforestationRateNameText");
                }
            }

            get { return _AfforestationRateNameText; }
        }

        private string _ParkingSpaceNumberNameText;
        //车位数

        public string ParkingSpaceNumberNameText
        {
            set
            {
                if (!string.Equals(_ParkingSpaceNumberNameText, value, StringComparison.Ordinal))
                {
                    _ParkingSpaceNumberNameText = value;
                    this.RaisePropertyChanged("ParkingSpaceNumberNameText");
                }
            }

            get { return _ParkingSpaceNumberNameText; }
        }

        private string _ParkingSpaceThanNameText;
        //车位比

        public string ParkingSpaceThanNameText
        {
            set
            {
                if (!string.Equals(_ParkingSpaceThanNameText, value, StringComparison.Ordinal))
                {
                    _ParkingSpaceThanNameText = value;
                    this.RaisePropertyChanged("ParkingSpaceThanNameText");
                }
            }

            get { return _ParkingSpaceThanNameText; }
        }

        private string _PropertyManagementFeeNameText;
        //物业管理费

        public string PropertyManagementFeeNameText
        {
            set
            {
                if (!string.Equals(_PropertyManagementFeeNameText, value, StringComparison.Ordinal))
                {
                    _PropertyManagementFeeNameText = value;
                    this.RaisePropertyChanged("PropertyManagementFeeNameText");
                }
            }

            get { return _PropertyManagementFeeNameText; }
        }

        public CommunityProfilePageModel(IMiniShopMeService miniShopMeService)
        {
            this._miniShopMeService = miniShopMeService;
        }

        /// <summary>
        /// initData is expected to be a MiniShopDetailsInfo. Null, any other type, or a record
        /// whose project is null skips the whole block, so every property keeps its previous value.
        /// On a fresh instance that value is null, and bound labels show nothing rather than "--".
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            MiniShopDetailsInfo Info = initData as MiniShopDetailsInfo;
            if (Info != null && Info.project != null)
            {
                // Text fields fall back to "--" only when null or empty; a value made only of
                // spaces is shown as it is.
                AddressNameText = string.IsNullOrEmpty(Info.project.address) ? "--" : Info.project.address;
                PropertyTypeNameText = string.IsNullOrEmpty(Info.project.housingTypeName) ? "--" : Info.project.housingTypeName;
                BuildTypeNameText = string.IsNullOrEmpty(Info.project.propertyType) ? "--" : Info.project.propertyType;
                DevelopersNameText = string.IsNullOrEmpty(Info.project.vendor) ? "--" : Info.project.vendor;
                PropertyCompanyNameText = string.IsNullOrEmpty(Info.project.propertyCompany) ? "--" : Info.project.propertyCompany;

                // Null and zero both count as unknown here. For example, a constructionArea of
                // 8500 gives "8500㎡", and 0 gives "--"; totalNumber below follows the same rule
                // with its own suffix.
                ConstructionAreaNameText = Info.project.constructionArea != null && Info.project.constructionArea != 0
                    ? Info.project.constructionArea + "㎡"
                    : "--";

                TotalNumberNameText = Info.project.totalNumber != null && Info.project.totalNumber != 0
                    ? Info.project.totalNumber + "户"
                    : "--";


                // Only zero selects the placeholder here; any other value, such as 2.5, is printed
                // through ToString with no unit.
                PlotRatioNameText = Info.project.volumeRatio != 0 ? Info.project.volumeRatio.ToString() : "--";

                // For example, a greenRatio of 35 gives "35％", and 0 gives "--".
                AfforestationRateNameText = Info.project.greenRatio != 0 ? Info.project.greenRatio + "％" : "--";

                // The parking count uses the same null-or-zero rule as area but gets no unit
                // suffix.
                ParkingSpaceNumberNameText = (Info.project.parkingNumber != null && Info.project.parkingNumber != 0)
                    ? Info.project.parkingNumber.ToString()
                    : "--";

                // parkingRates is already text, so it is shown unchanged unless it is null or
                // empty.
                ParkingSpaceThanNameText = string.IsNullOrEmpty(Info.project.parkingRates) ? "--" : Info.project.parkingRates;

                // The fee always gets the unit text appended and never falls back to "--"; a null
                // fee leaves only the unit text.
                PropertyManagementFeeNameText = Info.project.propertyManagementFee + "元/m²/月";
            }
        }
    }
}
