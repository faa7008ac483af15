/*
 * Backs a page where a follow-up note is written for a customer record. Init receives a
 * BuyDetailInfo, keeps it, and starts loading the follow-up types from the client-source service.
 * Each type is appended to ChanaceList as a key/value item, and its text is appended to
 * PKChanaceItemListData, so the single index PKChanaceIndrex selects the same type in both lists.
 * The commit command checks the network and the input, then builds an AddFollowUpPostModel from
 * the stored record, the cleaned text and the chosen type's key, and posts it. On a non-null reply
 * it pops the page, broadcasts a message and records an analytics event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource;
using FenviVex.Services.ClientSource;

namespace FenviVex.PageModels.ClientSource
{
    /// <summary>
    /// Wrapper the service returns for the follow-up type list; the Rootitems setter raises a
    /// change only when a different collection instance is assigned.
    /// </summary>
    public class PkChanceItemModelCSRoot : BaseDto, INotifyPropertyChanged
    {
        public ObservableCollection<PkChanceItemModelCS> Rootitems
        {
            get { return _Rootitems; }

            set
            {
                if (Equals(_Rootitems, value))
                {
                    return;
                }
                _Rootitems = value;
                OnPropertyChanged("Rootitems");
            }
        }

        private ObservableCollection<PkChanceItemModelCS> _Rootitems;

        /// <summary>
        /// Subscribers are kept in an explicit field marked NonSerialized, so serializers that
        /// honour that attribute skip the handlers when this dto is serialized.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _PropertyChanged;

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _PropertyChanged += value; }
            remove { _PropertyChanged -= value; }
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot lead to invoking null.
            var changed = _PropertyChanged;
            if (changed == null)
                return;
            changed(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class PkChanceItemModelCS
    {
        public int fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int index { get; set; }

        /// <summary>
        /// Returns the display text, so controls that render items through ToString show the type's
        /// text.
        /// </summary>
        public override string ToString()
        {
            return this.value.ToString();
        }
    }

    public class AddFollowUpPageModel : BasePageModel
    {
        private bool _IsForce;

        /// <summary>
        /// Copied from the incoming record in Init; like the other properties here, it raises a
        /// change only when the value actually differs.
        /// </summary>
        public bool IsForce
        {
            get { return _IsForce; }

            set
            {
                if (_IsForce == value)
                {
                    return;
                }
                _IsForce = value;
                RaisePropertyChanged();
            }
        }

        private Command _CommitLabGerComm;

        public Command CommitLabGerComm
        {
            get { return _CommitLabGerComm; }

            set
            {
                if (Equals(_CommitLabGerComm, value))
                {
                    return;
                }

                _CommitLabGerComm = value;
                RaisePropertyChanged();
            }
        }

        private string _ContentInputStr;

        public string ContentInputStr
        {
            get { return _ContentInputStr; }

            set
            {
                if (string.Equals(_ContentInputStr, value))
                {
                    return;
                }

                _ContentInputStr = value;
                RaisePropertyChanged();
            }
        }

        private string _SelectedItem;

        public string SelectedItem
        {
            get { return _SelectedItem; }

            set
            {
                if (string.Equals(_SelectedItem, value))
                {
                    return;
                }
                _SelectedItem = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<string> _PKChanaceItemListData;

        public ObservableCollection<string> PKChanaceItemListData
        {
            get { return _PKChanaceItemListData; }
            set
            {
                if (Equals(_PKChanaceItemListData, value))
                {
                    return;
                }
                _PKChanaceItemListData = value;
                RaisePropertyChanged();
            }
        }

        private ObservableCollection<PkChanceItemModelCS> _ChanaceList;

        public ObservableCollection<PkChanceItemModelCS> ChanaceList
        {
            get { return _ChanaceList; }

            set
            {
                if (Equals(_ChanaceList, value))
                {
                    return;
                }

                _ChanaceList = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Index of the chosen follow-up type. It starts at 0 and is used to read ChanaceList at
        /// commit time, which relies on both lists having been filled in the same order.
        /// </summary>
        private int _PKChanaceIndrex;

        public int PKChanaceIndrex
        {
            get { return _PKChanaceIndrex; }

            set
            {
                if (_PKChanaceIndrex == value)
                {
                    return;
                }
                _PKChanaceIndrex = value;
                RaisePropertyChanged();
            }
        }


        private PkChanceItemModelCS PkChanceItems;
        private AddFollowUpPostModel postModel;

        private BuyDetailInfo _model;

        private IClientSourceServices _ClientSourceServices;

        /// <summary>
        /// The command, the post model and an empty ChanaceList are created here, so they already
        /// exist when Init triggers the load.
        /// </summary>
        public AddFollowUpPageModel(IClientSourceServices service)
        {
            _ClientSourceServices = service;
            PKChanaceIndrex = 0;
            postModel = new AddFollowUpPostModel();
            PkChanceItems = new PkChanceItemModelCS();
            CommitLabGerComm = new Command(CommitLabGerCommFunc);
            ChanaceList = new ObservableCollection<PkChanceItemModelCS>();
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // With no init data the method returns before _model is set and before any loading, so
            // the type lists stay empty.
            if (initData == null)
                return;
            // The record is kept so that its CustomerID, strRealtyType and TradeType can fill the
            // post model on commit.
            _model = initData as BuyDetailInfo;
            IsForce = _model.IsForce;

            LoadDataFunc();
        }


        private async void LoadDataFunc()
        {
            // A fresh list is assigned before the network check, so the view is bound to an empty
            // list even when offline and the load stops there.
            PKChanaceItemListData = new ObservableCollection<string>();
            if (!await CheckNetWork(true))
                return;

            var rootitems = await _ClientSourceServices.GetFollowUpTypeDataFunc();
            if (rootitems != null)
            {
                if (rootitems.Rootitems!=null)
                {
                    foreach (var item in rootitems.Rootitems)
                    {
                        // Items are appended without clearing ChanaceList, and only key and value
                        // are copied; the paired adds keep both lists at matching positions.
                        ChanaceList.Add(new PkChanceItemModelCS() {key = item.key, value = item.value});
                        PKChanaceItemListData.Add(item.value);
                    }
                }
               

                if (PKChanaceItemListData != null && PKChanaceItemListData.Count > 0)
                {
                    // The first type is preselected, which lines up with PKChanaceIndrex starting
                    // at 0.
                    SelectedItem = PKChanaceItemListData[0];
                }
            }
            
        }

        private async void CommitLabGerCommFunc()
        {
            if (!await CheckNetWork(true))
                return;
            try
            {
                var checkFunc = CheckContent();
                bool check = await checkFunc;
                if (check)
                {
                    postModel.auditSourceID = _model.CustomerID;
                    // A non-numeric strRealtyType makes int.Parse throw; the surrounding catch
                    // absorbs it, so nothing is posted in that case.
                    postModel.businessType = int.Parse(_model.strRealtyType);
                    postModel.tradeType = _model.TradeType;
                    // Strips every space, line break and slash, not just those at the ends: for
                    // example " a b/\nc " becomes "abc".
                    postModel.message = ContentInputStr.Trim().Replace(" ", "").Replace("\n", "").Replace("/", "");
                    postModel.followRegisterType = ChanaceList[PKChanaceIndrex].key;

                    ShowBusyIndicator("加载中");
                    var resultData =  await  _ClientSourceServices.PostFollowUpDataFunc(postModel);
                    if (resultData!=null)
                    {
                        ContentInputStr = "";
                        HideBusyIndicator();
                        await ShowToactIndicator("跟进录入成功");


                        var model = new ReturnData();
                        // Pops this page with an empty ReturnData, then broadcasts with sender
                        // "Sucess" and message "AddFllowUp" so that subscribers can react to the
                        // new follow-up.
                        await CoreMethods.PopPageModel(model, false, true);
                        MessagingCenter.Send("Sucess", "AddFllowUp");

                        // The analytics payload carries the sent message text and the type key
                        // converted to a string.
                        var dic = new Dictionary<string, string>();
                        dic.Add("message", postModel.message);
                        dic.Add("followRegisterType", postModel.followRegisterType.ToString());

                        if (_model.TradeType == 0)
                        {
                            UmengAnalytics.TrackEvent("客源-写跟进成功", dic);
                        }
                        else
                        {
                            UmengAnalytics.TrackEvent("客源-写跟进成功", dic);
                        }
                    }
                    // Reached whether or not a reply came back; on success the indicator was
                    // already hidden before the toast.
                    HideBusyIndicator();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Returns false and shows a toast when the input is null, empty or only whitespace. For
        /// whitespace-only input such as "   " it also resets the field to an empty string. Any
        /// text with a visible character passes.
        /// </summary>
        private async Task<bool> CheckContent()
        {
            if (!string.IsNullOrEmpty(ContentInputStr))
            {
                if (ContentInputStr.Trim().Length == 0)
                {
                    await ShowToactIndicator("请输入跟进内容");
                    ContentInputStr = "";
                    return false;
                }
            }
            else
            {
                await ShowToactIndicator("请输入跟进内容");
                return false;
            }
            return true;
        }

        public void ShowTip()
        {
            // Shows an untitled alert asking the user to write the pending customer follow-up
            // first; the call is not awaited.
            CoreMethods.DisplayAlert("", "存在查看业主后未写跟进的操作，请先填写客源跟进", "确定");
        }
    }
}
