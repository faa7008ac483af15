/*
 * Builds the decoration-level choices from the HousePropertyModel already stored on the
 * AddHouseSourceModel that Init receives, so that data must be filled before this page opens. Each
 * choice carries a command that records the chosen key and pushes TowardPageModel with the same
 * model object.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
	public class DecorationPageModel : Common.BasePageModel
    {
		public DecorationPageModel()
        {
			this.List = new ObservableCollection<Property>();
        }


        private ObservableCollection<Property> _list;
        public ObservableCollection<Property> List
        {
            get { return _list; }
            set
            {
                if (object.Equals(_list, value))
                    return;

                _list = value;
                RaisePropertyChanged(() => List);
            }
        }

		private AddHouseSourceModel _houseSource;
        public override void Init(object initData)
        {
			base.Init(initData);
            if (initData != null)
            {
                _houseSource = initData as AddHouseSourceModel;
                // Each decorationLevel entry's key becomes the row Id and its value becomes the
                // shown Type.
                foreach (DecorationLevelItem item in _houseSource.HousePropertyModel.decorationLevel)
                {
                    Property power = new Property
                    {
                        Type = item.value,
                        Id = item.key
                    };
                    // Every row shares GoNextPage, and the tapped Property arrives as the command
                    // parameter.
                    power.NextCommand = new Command(GoNextPage);
                    this.List.Add(power);
                }
            }
        }

        public void GoNextPage(object item)
        {
            var propertyItem = item as Property;
            // Only the key is stored. The same AddHouseSourceModel instance is then pushed on, so
            // later pages see this choice.
            _houseSource.AddHouseModel.decorationLevel = propertyItem.Id;
            this.CoreMethods.PushPageModel<TowardPageModel>(_houseSource, false, Animate);
        }
    }
}
