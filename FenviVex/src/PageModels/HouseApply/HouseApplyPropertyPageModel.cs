/*
 * Lets the user pick a construction type for a house application model handed in from the previous
 * page, then returns that model to it. Init checks the network and fetches the property options
 * from the house source service. It stores the whole result on the passed-in HouseApplyModel and
 * turns each constructionType key/value pair into a Property whose NextCommand runs GoBackPage.
 * GoBackPage writes the chosen id and a derived useType into that same model's AddHouseModel,
 * clears the community, and pops back with it. Init must have set _houseSource before any option
 * is tapped.
 */
using System;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.PageModels.HouseSource;
using FenviVex.Services;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using FenviVex.Models.HouseSourceModel;
using Xamarin.Forms;
using AsNum.XFControls;
using FenviVex.Models.HouseSourceModel.AddNewHouse;

namespace FenviVex.PageModels.HouseApply
{
    public class HouseApplyPropertyPageModel : BasePageModel
    {


        #region 属性
        private bool footerVisible;
        /// <summary>
        /// 是否显示Footer.
        /// </summary>
        public bool FooterVisible
        {
            get
            {
                return footerVisible;
            }
            set
            {
                if (footerVisible == value)
                {
                    return;
                }
                footerVisible = value;
                RaisePropertyChanged(() => FooterVisible);
            }
        }

        /// <summary>
        /// Init fills this collection in place; the setter raises a change notification only when a
        /// different instance is assigned.
        /// </summary>
        private ObservableCollection<Property> _list;
        public ObservableCollection<Property> List
        {
            get { return _list; }
            set
            {
                if (object.Equals(_list, value))
                {
                    return;
                }
                _list = value;
                RaisePropertyChanged(() => List);
            }
        }


        /// <summary>
        /// 从外面传过来的实体待添加
        /// </summary>
        private HouseApplyModel _houseSource;
        private IHouseSourceService _houseServices;

        #endregion

        public HouseApplyPropertyPageModel(IHouseSourceService service)
        {
            _houseServices = service;
            // The footer stays hidden until the options load successfully.
            FooterVisible = false;
            // Created here so that Init can Add options into it without a null check.
            List = new ObservableCollection<Property>();
        }

        public async override void Init(object initData)
        {
            base.Init(initData);
            try
            {
                var IsNet = await CheckNetWork(true);
                if (IsNet)
                {

                    // GoBackPage edits this reference and hands it back when popping, so the
                    // caller's model receives the selection.
                    _houseSource = initData as HouseApplyModel;
                   
                    HousePropertyDto housePropertyResultDto = new HousePropertyDto();
                    // The loading indicator is disposed when the using block ends, after the
                    // awaited fetch has completed.
                    using (ExtMethods.ShowLoading("加载中"))
                    {
                        housePropertyResultDto = await _houseServices.GetHouseProperty();
                    }
                    if (housePropertyResultDto != null && housePropertyResultDto.IsOK)
                    {
                        _houseSource.HousePropertyModel = housePropertyResultDto;
                        foreach (var item in housePropertyResultDto.constructionType)
                        {
                            
                            Property b = new Property
                            {
                                Id=item.key,
                                Type=item.value,
                            };
                            // Every option shares one handler, which casts the command parameter
                            // back to a Property.
                            b.NextCommand = new Command(GoBackPage);
                           
                            List.Add(b);
                        }
                        
                        // When there is no network, a null result or a response that is not OK,
                        // the list stays empty and the footer stays hidden.
                        FooterVisible = true;
                    }

                }
            }
            catch (Exception)
            {
                // Any exception is swallowed after the indicator is hidden; the finally block
                // hides it again in every case.
                HideBusyIndicator();
            }
            finally {
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// 返回上一个页面
        /// </summary>
        /// <param name="item"></param>
        public async void GoBackPage(object item)
        {

            var IsNet = await CheckNetWork(true);
            if (IsNet)
            {
                Property p = item as Property;
                _houseSource.AddHouseModel.realtyType = p.Id;
                // useType is set only for these two labels: "住宅" gives 0 and "别墅" gives 1. Any
                // other option keeps the previous useType.
                if (p.Type == "住宅")
                {
                    this._houseSource.AddHouseModel.useType = 0;
                }
                else if (p.Type == "别墅")
                {
                    this._houseSource.AddHouseModel.useType = 1;
                }

                // The community id and name are reset on every selection, so the returned model
                // has no community chosen.
                _houseSource.AddHouseModel.communityID = null;
                _houseSource.AddHouseModel.communityName = "";
                HideBusyIndicator();
                // Pops back and passes the modified application model to the previous page model.
                this.CoreMethods.PopPageModel(_houseSource, false, true);
            }
           
        }

       

    }
}
