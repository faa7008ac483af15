/*
 * Collects the property type and the community for a new house source before moving on to detailed
 * input. The constructor builds an AddHouseSourceModel with empty sub-objects and puts placeholder
 * text on both display labels. GoPropertyModel and GoSerchLp push picker pages that receive this
 * model. When a picker returns, ReverseInit reads the returned model and rewrites the LP and
 * BuildType labels. GoNext then requires a realty type and a community ID, showing a toast for the
 * first one missing, and pushes HouseInputPageModel with the same model.
 */
using System;
using FenviVex.Common;
using Xamarin.Forms;
using FreshMvvm;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class RealEstateInfoPageModel : BasePageModel
    {
        private AddHouseSourceModel _model;
        public AddHouseSourceModel AddHouseSourceModel
        {
            get { return _model; }
            set
            {
                if (Equals(_model, value))
                {
                    return;
                }

                _model = value;
                RaisePropertyChanged("AddHouseSourceModel");
            }
        }

        private Command _next;
        public Command NextCommand
        {
            get { return _next; }
            set
            {
                if (Equals(_next, value))
                {
                    return;
                }

                _next = value;
                RaisePropertyChanged("NextCommand");
            }
        }

        /// <summary>
        /// Display text for the chosen property type; it is derived from the model in ReverseInit,
        /// not stored in it.
        /// </summary>
        private string _build;
        public string BuildType
        {
            get { return _build; }
            set
            {
                if (string.Equals(_build, value))
                {
                    return;
                }

                _build = value;
                RaisePropertyChanged("BuildType");
            }
        }

        /// <summary>
        /// Display text for the chosen community; it falls back to the placeholder whenever no
        /// community name comes back.
        /// </summary>
        private string _lp;
        public string LP
        {
            get { return _lp; }
            set
            {
                if (string.Equals(_lp, value))
                {
                    return;
                }

                _lp = value;
                RaisePropertyChanged("LP");
            }
        }

        IHouseSourceService _houseServices;
        public RealEstateInfoPageModel(IHouseSourceService service)
        {
           _houseServices = service;
            BuildType = "请选择";
            LP = "请选择";
            // The sub-objects are created up front so GoSerchLp, GoNext and ReverseInit can read
            // AddHouseModel fields without first checking that it exists.
            AddHouseSourceModel = new AddHouseSourceModel();
            AddHouseSourceModel.HousePropertyModel = new HousePropertyDto();
            AddHouseSourceModel.AddHouseModel = new AddHouse();
            AddHouseSourceModel.Room = new Room();
            AddHouseSourceModel.CheckFiled = new CheckFiledDto();

            NextCommand = new Command(GoNext);
        }


        public void GoPropertyModel()
        {
            CoreMethods.PushPageModel<PropertyPageModel>(AddHouseSourceModel, false, Animate);
        }

        /// <summary>
        /// A property type has to be chosen before the community search opens; with none chosen,
        /// only a toast is shown.
        /// </summary>
        public void GoSerchLp()
        {
            if (AddHouseSourceModel.AddHouseModel.realtyType==null)
            {
                ShowToactIndicator("请选择物业类型");
                return;
            }

            CoreMethods.PushPageModel<SearchPageModel>(AddHouseSourceModel, false, Animate);
        }

        /// <summary>
        /// Only the two labels are refreshed here; the AddHouseSourceModel property keeps its
        /// current reference and is never swapped for the returned object.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData!=null)
            {
                var model = returnedData as AddHouseSourceModel;
                if (!string.IsNullOrEmpty(model.AddHouseModel.communityName))
                {
                    LP = model.AddHouseModel.communityName;
                }else
                {
                    LP= "请选择";
                }

                // With no realty type, BuildType keeps whatever text it had before.
                if (model.AddHouseModel.realtyType.HasValue)
                {
                    switch (model.AddHouseModel.realtyType.Value)
                    {
                        case (int)PropertyType.Shop:
                            BuildType = "商铺";
                            break;
                        case (int)PropertyType.SmallOffice:
                            BuildType = "写字楼";
                            break;
                        // House splits on useType: 0 gives the first label and any other value the
                        // second. Types that match none of the three cases leave BuildType
                        // unchanged.
                        case (int)PropertyType.House:
                            if (model.AddHouseModel.useType==0)
                            {
                                BuildType = "住宅";
                            }else
                            {
                                BuildType = "别墅";
                            }
                       
                            break;
                    }
                }

            }
        }

        /// <summary>
        /// Bound to NextCommand. The checks run in order, so a missing type is reported before a
        /// missing community, and at most one toast appears per tap.
        /// </summary>
        public async void GoNext()
        {
            if (AddHouseSourceModel.AddHouseModel.realtyType == null)
            {
                ShowToactIndicator("请选择物业类型");
                return;
            }

            if (AddHouseSourceModel.AddHouseModel.communityID == null)
            {
                ShowToactIndicator("请选择所在楼盘");
                return;
            }
       

            await CoreMethods.PushPageModel<HouseInputPageModel>(AddHouseSourceModel, false, Animate);
        }

    }
}
