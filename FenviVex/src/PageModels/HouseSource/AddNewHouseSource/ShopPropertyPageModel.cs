/*
 * Lists the property-type options carried in the shared house-source model. Tapping one records
 * its key on AddHouseModel.propertyType and pushes BaseInfoPageModel with the same model. Init
 * creates one Property per key/value pair in HousePropertyModel.propertyType, and each Property
 * gets its own NextCommand bound to GoNextPage.
 */
using System;
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using System.Collections.Generic;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class ShopPropertyPageModel : BasePageModel
    {
        /// <summary>
        /// Set in Init; GoNextPage writes the chosen key into it and forwards it unchanged.
        /// </summary>
        private AddHouseSourceModel _houseSource;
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
        public ShopPropertyPageModel()
        {
            List = new ObservableCollection<Property>();
        }

        /// <summary>
        /// Items are appended without clearing List first, so the list holds exactly one pass over
        /// propertyType only if Init runs once.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);

            if (initData != null)
            {
                _houseSource = initData as AddHouseSourceModel;
                foreach (var item in _houseSource.HousePropertyModel.propertyType)
                {
                    // The pair's value becomes the shown Type and its key becomes the Id that is
                    // stored later.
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
        /// The command parameter is cast to Property, and only its Id is copied onto the model
        /// before navigating.
        /// </summary>
        private void GoNextPage(object obj)
        {

            var pro = obj as Property;
            _houseSource.AddHouseModel.propertyType = pro.Id;
            CoreMethods.PushPageModel<BaseInfoPageModel>(_houseSource, false, Animate);
            
        }
    }
}
