/*
 * View model for a micro-shop page that holds a house-source service and a bindable list of
 * second-hand houses. The constructor stores the injected service and creates the list empty. Two
 * HouseParm properties are bindable and raise PropertyChanged only when their value changes.
 */
using System;
using FenviVex.Common;
using FenviVex.Models.MimShopModel;
using System.Collections.ObjectModel;
using FenviVex.Services;
using FenviVex.Helpers;
using System.Runtime.CompilerServices;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel;
namespace FenviVex.PageModels.MiniShop
{
    public class MyMicroShopPageModel : BasePageModel
    {
        private MyMicroShopModel myMicroShopModel;
        private HouseListFilter _filter;
        private HouseParm _seconrParm;

        public HouseParm SeconrParm
        {
            get
            {
                return _seconrParm;
            }

            set
            {
                // Object.Equals falls back to reference equality unless HouseParm overrides
                // Equals, so assigning a different instance normally raises the notification.
                if (Object.Equals(_seconrParm, value))
                    return;
                _seconrParm = value;
                RaisePropertyChanged(nameof(SeconrParm));
            }
        }

        private HouseParm _rentalHouseParm;

        public HouseParm RentalHouseParm
        {
            get
            {
                return _rentalHouseParm;
            }

            set
            {
                if (Object.Equals(_rentalHouseParm, value))
                    return;
                _rentalHouseParm = value;
                RaisePropertyChanged(nameof(RentalHouseParm));
            }
        }



        private bool SecondRefresh;

        private ObservableCollection<SecondHandHouse> _mimShopDataList;
        public ObservableCollection<SecondHandHouse> MimShopDataList
        {
            get
            {
                return _mimShopDataList;
            }

            set
            {
                if (Object.Equals(_mimShopDataList, value))
                    return;
                _mimShopDataList = value;
                RaisePropertyChanged(nameof(MimShopDataList));
            }
        }
        IHouseSourceService _houseServices;
        public MyMicroShopPageModel(IHouseSourceService houseSourceService)
        {
            _houseServices = houseSourceService;
            // Created here so bindings see an empty list rather than null. Items added later
            // notify through the collection itself, while replacing the whole list goes through
            // the setter.
            MimShopDataList = new ObservableCollection<SecondHandHouse>();
        }
    }
}
