/*
 * Lets the user pick a building type for a new client record, then moves on to the add-client
 * page. Init turns initData into a trade type and loads the client dictionary from the service. It
 * copies every category into ClientModel.ClientDictionary and turns each constructionType entry
 * into a selectable row in List. Tapping a row runs GoNextPage, which writes the realty type, use
 * type and trade type into ClientModel.ClientSource and pushes AddClientPageModel with the whole
 * ClientModel. The constructor must create every dictionary list first, because Init only appends
 * to them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Models.ClientSource.AddClient;
using FenviVex.Services.ClientSource;
using Xamarin.Forms;

namespace FenviVex.PageModels.ClientSource.AddClient
{
    public class BuildingTypePageModel: BasePageModel
    {
        /// <summary>
        /// Rows offered for selection. They come only from constructionType in Init, and each row
        /// carries a command bound to GoNextPage.
        /// </summary>
        private ObservableCollection<BudingType> _list;
        public ObservableCollection<BudingType> List
        {
            get { return _list; }
            set
            {
                if (Equals(_list,value))
                {
                    return;
                }
                _list = value;
                RaisePropertyChanged("List");
            }
        }

        private ClientModel _clientModel;
        /// <summary>
        /// Holds both the dictionary copied in Init and the ClientSource values set in GoNextPage.
        /// The same instance is handed to the next page on every tap.
        /// </summary>
        public ClientModel ClientModel
        {
            get { return _clientModel; }
            set
            {
                if (Equals(this._clientModel, value))
                {
                    return;
                }
                this._clientModel = value;
                RaisePropertyChanged("ClientModel");
            }

        }

        /// <summary>
        /// Parsed from initData in Init. It stays 0 when initData is null and is copied to
        /// ClientSource.TradeType on each selection.
        /// </summary>
        private int _tradeType;
        /// <summary>
        /// True while the dictionary loads. Both the success path and the catch set it back to
        /// false.
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Injected through the constructor and used here only for GetClientDictionary.
        /// </summary>
        private readonly IClientSourceServices _clientSourceService;
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                if (_isBusy == value)
                {
                    return;
                }
                _isBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }
        public BuildingTypePageModel(IClientSourceServices service)
        {
            _clientSourceService = service;
            // Every category list is created up front so Init can call Add without null checks.
            // Categories missing from the response reach the next page as empty lists rather than
            // null.
            ClientModel = new ClientModel();
            ClientModel.ClientSource = new AddClientData();
            ClientModel.ClientDictionary=new ClientDictionartyDto();
            ClientModel.ClientDictionary.realtion=new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.constructionType = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.appellation = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.area = new List<AreaItemDto>();
            ClientModel.ClientDictionary.decorationLevel = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.faceOrientation = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.customerStatus = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.publicCustomerType = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.customerClass = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.sourceType = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.payType = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.liveStatus = new List<ClientDictionartyItemDto>();
            ClientModel.ClientDictionary.shopTradeType = new List<ClientDictionartyItemDto>();
            // Stays empty until Init adds the constructionType rows.
            List = new ObservableCollection<BudingType>();
        }
        /// <summary>
        /// The method is async void, so the caller does not wait: the page can show before loading
        /// ends, and List grows as rows are added. A second Init call appends to the existing
        /// lists, since nothing here clears them.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            try
            {
                IsBusy = true;
                if (initData!=null)
                {
                    // For example, initData 2 or "2" gives 2. Text that is not an integer throws
                    // FormatException; the catch below handles it before any dictionary data is
                    // loaded.
                    _tradeType = int.Parse(initData.ToString());
                }
                // Any exception from the service or from the copying below goes to the catch.
                // Entries added before the failure stay in the lists.
                ClientDictionartyDto response = await _clientSourceService.GetClientDictionary();
                var dataResponse = response;
                
                // Each category follows the same pattern: a null category is skipped, and each
                // entry is copied into a new key/value item instead of reusing the response
                // object.
                if (dataResponse.shopTradeType != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.shopTradeType)
                    {
                        ClientModel.ClientDictionary.shopTradeType.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.constructionType != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.constructionType)
                    {
                        // constructionType feeds both the dictionary and the visible List. The row
                        // Id comes from key and Type from value.
                        ClientModel.ClientDictionary.constructionType.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                        var item = new BudingType()
                        {
                            Type = itemDto.value,
                            Id= itemDto.key,
                        };
                        // Each row gets its own Command, and all of them call GoNextPage. The
                        // view's command parameter is expected to be the row itself, since
                        // GoNextPage casts it to BudingType.
                        item.NextCommand=new Command(GoNextPage);
                        List.Add(item);
                    }
                }
                if (dataResponse.realtion != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.realtion)
                    {
                        ClientModel.ClientDictionary.realtion.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.appellation != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.appellation)
                    {
                        ClientModel.ClientDictionary.appellation.Add(new ClientDictionartyItemDto()
                        {
                            key = itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.decorationLevel != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.decorationLevel)
                    {
                        ClientModel.ClientDictionary.decorationLevel.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.faceOrientation != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.faceOrientation)
                    {
                        ClientModel.ClientDictionary.faceOrientation.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.customerStatus != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.customerStatus)
                    {
                        ClientModel.ClientDictionary.customerStatus.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.publicCustomerType != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.publicCustomerType)
                    {
                        ClientModel.ClientDictionary.publicCustomerType.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.customerClass != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.customerClass)
                    {
                        ClientModel.ClientDictionary.customerClass.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.sourceType != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.sourceType)
                    {
                        ClientModel.ClientDictionary.sourceType.Add(new ClientDictionartyItemDto()
                        {
                            key= itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.payType != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.payType)
                    {
                        ClientModel.ClientDictionary.payType.Add(new ClientDictionartyItemDto()
                        {
                            key = itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                if (dataResponse.liveStatus != null)
                {
                    foreach (ClientDictionartyItemDto itemDto in dataResponse.liveStatus)
                    {
                        ClientModel.ClientDictionary.liveStatus.Add(new ClientDictionartyItemDto()
                        {
                            key = itemDto.key,
                            value = itemDto.value
                        });
                    }
                }
                // Areas are copied two levels deep: the district id and name, plus a new list
                // holding the area id and name of each node.
                if (dataResponse.area != null)
                {
                    foreach (AreaItemDto itemDto in dataResponse.area)
                    {
                        var area = new AreaItemDto();
                        area.commuIndexNode=new List<ShopCommuIndexNodeItemDto>();
                        area.districtID = itemDto.districtID;
                        area.districtName = itemDto.districtName;
                        foreach (var item in itemDto.commuIndexNode)
                        {
                            area.commuIndexNode.Add(new ShopCommuIndexNodeItemDto()
                            {
                                areaID = item.areaID,
                                areaName = item.areaName
                            });
                        }
                        ClientModel.ClientDictionary.area.Add(area);
                    }
                }
                // Reached only after every category has been processed without an exception.
                IsBusy = false;
            }
            catch (Exception )
            {
                // The exception is swallowed with no alert; the page just stops showing the busy
                // state, with whatever data was added so far.
                IsBusy = false;
            }
        }
        private void GoNextPage(object obj)
        {
            var item = obj as BudingType;
            // BizRealtyType is set from the tapped row's key on every selection.
            ClientModel.ClientSource.BizRealtyType = item.Id;
            // UseType is set only for Id 1301: 0 when Type equals "住宅", otherwise 1. For example,
            // Id 1301 with that text gives 0, Id 1301 with other text gives 1, and any other Id
            // leaves UseType unchanged. Because ClientModel is reused, that unchanged value may
            // come from an earlier tap.
            if (item.Id==1301)
            {
                if (item.Type=="住宅")
                {
                    ClientModel.ClientSource.UseType = 0;
                }
                else
                {
                    ClientModel.ClientSource.UseType = 1;
                }
            }
            // Each selection takes the trade type captured in Init; it is 0 when Init got no
            // initData.
            ClientModel.ClientSource.TradeType = _tradeType;
            // The same ClientModel instance moves forward, so edits made on the next page change
            // the object this page still holds.
            CoreMethods.PushPageModel<AddClientPageModel>(ClientModel,false,Animate);
        }
    }
}
