/*
 * Lists the face-orientation options of the house source passed to Init. When one is chosen, its
 * key is recorded on the shared model and BaseInfoPageModel is pushed. Init turns each key/value
 * pair into a Property whose NextCommand calls GoNextPage.
 */
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class TowardPageModel : BasePageModel
    {
        public ObservableCollection<Property> List
        {
            set
            {
                if (Equals(list, value))
                {
                    return;
                }
                list = value;
                RaisePropertyChanged("List");
            }
            get
            {
                return list;
            }

        }
        private ObservableCollection<Property> list;
        private AddHouseSourceModel _houseSource;
        public TowardPageModel()
        {
            List = new ObservableCollection<Property>();
        }
        public override void Init(object initData)
        {
            base.Init(initData);
            if (initData != null)
            {
                _houseSource = initData as AddHouseSourceModel;
                // Each entry's value becomes the displayed Type and its key the stored Id. List is
                // not cleared first, so a second Init appends to it.
                foreach (var item in _houseSource.HousePropertyModel.faceOrientation)
                {
                    var property = new Property
                    {
                        Type = item.value,
                        Id = item.key
                    };
                    property.NextCommand = new Command(GoNextPage);
                    List.Add(property);
                }
            }
        }
        public void GoNextPage(object item)
        {
            var model = item as Property;
            _houseSource.AddHouseModel.faceOrientation = model.Id;
            // The same AddHouseSourceModel instance is pushed forward, so later pages see the
            // orientation just set.
            CoreMethods.PushPageModel<BaseInfoPageModel>(_houseSource, false, Animate);
        }
    }
}
