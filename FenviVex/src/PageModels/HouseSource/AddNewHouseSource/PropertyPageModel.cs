/*
 * Checks the network, then loads house property options from IHouseSourceService and stores the
 * whole result on the shared AddHouseSourceModel, where later pages such as the decoration page
 * read it. Construction types become tappable rows. Tapping a row asks the service whether this
 * user may add that type. If allowed, the realty type, a derived use type and a cleared community
 * are written into the model and the page pops back with it. If not, a toast is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
	public class PropertyPageModel : Common.BasePageModel
	{
		private bool _footerVisible;
        public bool FooterVisible
        {
            get { return _footerVisible; }
            set
            {
                if (_footerVisible == value)
                    return;
                _footerVisible = value;
                RaisePropertyChanged(() => FooterVisible);
            }
        }

        public PropertyPageModel(IHouseSourceService service)
        {
            this._houseServices = service;
            // The footer stays hidden until the options load successfully.
            FooterVisible = false;
			this.List = new ObservableCollection<Property>();
		}

		private AddHouseSourceModel _houseSource;
        private IHouseSourceService _houseServices;
        public override async void Init(object initData)
        {
			base.Init(initData);
            try
            {
                // If the check fails, nothing loads, so the list stays empty and the footer stays
                // hidden.
                bool isConnected = await CheckNetWork(true);
                if (isConnected)
                {
					_houseSource = initData as AddHouseSourceModel;
                    HousePropertyDto housePropertyDto = new HousePropertyDto();
                    // The using block disposes the loading indicator when the service call
                    // finishes, including when it throws.
                    using (ExtMethods.ShowLoading("加载中"))
                    {
                        housePropertyDto = await _houseServices.GetHouseProperty();
                    }
                    if (housePropertyDto != null && housePropertyDto.IsOK)
                    {
                        // The full result is kept, not just the construction types, because
                        // decoration levels and other option lists are read from it later.
                        _houseSource.HousePropertyModel = housePropertyDto;
                        foreach (ConstructionTypeItem item in housePropertyDto.constructionType)
                        {
                            Property power = new Property
                            {
                                Id = item.key,
                                Type = item.value
                            };
                            // Rows here go back to the previous page instead of forward, through
                            // GoBackPage with the tapped Property as parameter.
                            power.NextCommand = new Command(GoBackPage);
                            this.List.Add(power);
                        }
                        FooterVisible = true;
                    }
                }
            }
            catch (Exception)
            {
                HideBusyIndicator();
            }
            finally
            {
                // This runs on every path, including after the catch block.
                HideBusyIndicator();
            }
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

        public async void GoBackPage(object item)
        {
			bool isConnected = await CheckNetWork(true);
            if (isConnected)
            {
                var propertyItem = item as Property;
                bool isCanAdd = false;
                try
                {
                    // The row Id is sent as subBizType. If the call throws, the method ends with
                    // no toast and no navigation.
                    isCanAdd = await _houseServices.CheckAdd(new CheckAdd() { subBizType = propertyItem.Id });
                }
                catch (Exception)
                {
                    return;
                }
                if (isCanAdd)
                {
                    _houseSource.AddHouseModel.realtyType = propertyItem.Id;
                    // A row whose Type matches the first text gets useType 0, and one matching the
                    // second gets 1. Any other type leaves useType as it was.
                    if (propertyItem.Type == "住宅")
                        _houseSource.AddHouseModel.useType = 0;
                    else if (propertyItem.Type == "别墅")
                        _houseSource.AddHouseModel.useType = 1;

                    // The community ID and name are reset every time a type is accepted.
                    _houseSource.AddHouseModel.communityID = null;
                    _houseSource.AddHouseModel.communityName = "";
                    // Pops back and passes the updated model to the previous page model, with
                    // animation on.
                    await this.CoreMethods.PopPageModel(_houseSource, false, true);
                }
                else
                {
                    ShowToactIndicator("您暂无新增此类型房源权限");
                }
            }
        }
        
	}
}
