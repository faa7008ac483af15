/*
 * Lists shop trade types from the shared house-source model and records the one that is tapped.
 * Init builds one Property per key/value pair in HousePropertyModel.shopTradeType, each with a
 * NextCommand bound to GoNextPage. GoNextPage stores the chosen key in AddHouseModel.shopTradeType
 * and pushes ShopPropertyPageModel with the same model, so the trade type is fixed before the
 * property type is chosen.
 */
using System;
using FenviVex.Common;
using System.Collections.ObjectModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class ShopTradePageModel : BasePageModel
    {
        AddHouseSourceModel _houseSource;
        private ObservableCollection<Property> _list;
        public ObservableCollection<Property> List
        {
            get { return _list; }
            set
            {
                if (Equals(_list, value))
                {
                    return;
                }

                _list = value;
                RaisePropertyChanged("List");
            }
        }

        public ShopTradePageModel()
        {
            List = new ObservableCollection<Property>();
        }

        /// <summary>
        /// Items are appended to List without clearing it, so each call to Init adds another full
        /// set.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData!=null)
            {
                _houseSource = initData as AddHouseSourceModel;
               
                foreach (var item in _houseSource.HousePropertyModel.shopTradeType)
                {
                    // Each Property shows the pair's value and keeps its key as the Id stored on
                    // selection.
                    var p = new Property
                    {
                        Type = item.value,
                        Id = item.key
                    };
                    p.NextCommand = new Command(GoNextPage);
                    List.Add(p);
                }
            }
        }

        /// <summary>
        /// The command parameter is cast to Property, and only its Id is written to the model
        /// before the next page is pushed.
        /// </summary>
        private void GoNextPage(object obj)
        {
            var pro = obj as Property;
            _houseSource.AddHouseModel.shopTradeType = pro.Id;
            CoreMethods.PushPageModel<ShopPropertyPageModel>(_houseSource, false, Animate);
        }

    }
}
