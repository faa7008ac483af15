/*
 * Backs the form where the owner and up to two other contacts are entered for a house source being
 * added, then submits the whole house record. Init takes the shared AddHouseSourceModel, fills two
 * parallel picker collections from its relation list and calls GetContactsList. Each contact
 * button sets one of three slot flags before GoContactFunc, and ReverseInit writes the returned
 * name and phone into that slot. Add reveals the first extra contact section, then the second.
 * GoSucess runs CheckAdd, writes the contacts into the model and calls AddHouse; on success it
 * pushes the success page and removes the earlier pages of the flow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    /// <summary>
    /// Holds form state for three contact slots (owner, first other, second other), each with a
    /// name, a phone, a pair of gender flags and a relation index; the slot flags and visibility
    /// flags further down decide which slots are validated and sent, and which one receives a
    /// picked contact.
    /// </summary>
    public class OwnerPageModel : BasePageModel
    {
        private string _footerLabel;

        public string FooterLabel
        {
            get { return _footerLabel; }
            set
            {
                // Ordinal comparison ignores only an exact repeat of the text; any other value,
                // including a change of case, is stored and raises PropertyChanged. Every setter
                // below uses the same guard, so assigning an unchanged value never notifies the
                // view.
                if (string.Equals(_footerLabel , value , StringComparison.Ordinal))
                {
                    return;
                }
                _footerLabel = value;
                RaisePropertyChanged("FooterLabel");
            }
        }

        private string _ownerName;

        public string OwnerName
        {
            get { return _ownerName; }
            set
            {
                if (string.Equals(_ownerName , value , StringComparison.Ordinal))
                {
                    return;
                }
                _ownerName = value;
                RaisePropertyChanged("OwnerName");
            }
        }

        private string _ownerPhone;

        public string OwnerPhone
        {
            get { return _ownerPhone; }
            set
            {
                if (string.Equals(_ownerPhone , value , StringComparison.Ordinal))
                {
                    return;
                }
                _ownerPhone = value;
                RaisePropertyChanged("OwnerPhone");
            }
        }

        private bool _ownerManChecked;

        /// <summary>
        /// Stays the opposite of OwnerWomanChecked only through the two owner gender commands;
        /// setting one of these properties directly does not clear the other.
        /// </summary>
        public bool OwnerManChecked
        {
            get { return _ownerManChecked; }
            set
            {
                if (_ownerManChecked == value)
                {
                    return;
                }
                _ownerManChecked = value;
                RaisePropertyChanged("OwnerManChecked");
            }
        }

        private Command _ownerManCommand;

        public Command OwnerManCommand
        {
            get { return _ownerManCommand; }
            set
            {
                if (Equals(_ownerManCommand , value))
                {
                    return;
                }
                _ownerManCommand = value;
                RaisePropertyChanged("OwnerManCommand");
            }
        }


        private bool _ownerWomanChecked;
        public bool OwnerWomanChecked
        {
            get { return _ownerWomanChecked; }
            set
            {
                if (_ownerWomanChecked == value)
                {
                    return;
                }
                _ownerWomanChecked = value;
                RaisePropertyChanged("OwnerWomanChecked");
            }
        }

        private Command _ownerWomanCommand;

        public Command OwnerWomanCommand
        {
            get { return _ownerWomanCommand; }
            set
            {
                if (Equals(_ownerWomanCommand , value))
                {
                    return;
                }
                _ownerWomanCommand = value;
                RaisePropertyChanged("OwnerWomanCommand");
            }
        }

        private Command _ownerContactsCommand;

        public Command OwnerContactsCommand
        {
            get { return _ownerContactsCommand; }
            set
            {
                if (Equals(_ownerContactsCommand , value))
                {
                    return;
                }
                _ownerContactsCommand = value;
                RaisePropertyChanged("OwnerContactsCommand");
            }
        }

        /// <summary>
        /// Fields of the first extra contact; CheckAdd and GoSucess read them only while
        /// FirstVisible is true.
        /// </summary>
        private string _firstOtherName;

        public string FirstOtherName
        {
            get { return _firstOtherName; }
            set
            {
                if (string.Equals(_firstOtherName , value , StringComparison.Ordinal))
                {
                    return;
                }
                _firstOtherName = value;
                RaisePropertyChanged("FirstOtherName");
            }
        }

        private string _firstOtherPhone;

        public string FirstOtherPhone
        {
            get { return _firstOtherPhone; }
            set
            {
                if (string.Equals(_firstOtherPhone , value , StringComparison.Ordinal))
                {
                    return;
                }
                _firstOtherPhone = value;
                RaisePropertyChanged("FirstOtherPhone");
            }
        }

        private bool _firstOtherManChecked;

        public bool FirstOtherManChecked
        {
            get { return _firstOtherManChecked; }
            set
            {
                if (_firstOtherManChecked == value)
                {
                    return;
                }
                _firstOtherManChecked = value;
                RaisePropertyChanged("FirstOtherManChecked");
            }
        }

        private Command _firstOtherManCommand;

        public Command FirstOtherManCommand
        {
            get { return _firstOtherManCommand; }
            set
            {
                if (Equals(_firstOtherManCommand , value))
                {
                    return;
                }
                _firstOtherManCommand = value;
                RaisePropertyChanged("FirstOtherManCommand");
            }
        }

        private bool _firstOtherWomanChecked;

        public bool FirstOtherWomanChecked
        {
            get { return _firstOtherWomanChecked; }
            set
            {
                if (_firstOtherWomanChecked == value)
                {
                    return;
                }
                _firstOtherWomanChecked = value;
                RaisePropertyChanged("FirstOtherWomanChecked");
            }
        }

        private Command _firstOtherWomanCommand;

        public Command FirstOtherWomanCommand
        {
            get { return _firstOtherWomanCommand; }
            set
            {
                if (Equals(_firstOtherWomanCommand , value))
                {
                    return;
                }
                _firstOtherWomanCommand = value;
                RaisePropertyChanged("FirstOtherWomanCommand");
            }
        }

        private Command _firstOtherContactsCommand;

        public Command FirstOtherContactsCommand
        {
            get { return _firstOtherContactsCommand; }
            set
            {
                if (Equals(_firstOtherContactsCommand , value))
                {
                    return;
                }
                _firstOtherContactsCommand = value;
                RaisePropertyChanged("FirstOtherContactsCommand");
            }
        }

        /// <summary>
        /// Fields of the second extra contact; they are validated while SecondVisible is true and
        /// sent only when FirstVisible is also true.
        /// </summary>
        private string _secondOtherName;

        public string SecondOtherName
        {
            get { return _secondOtherName; }
            set
            {
                if (string.Equals(_secondOtherName , value , StringComparison.Ordinal))
                {
                    return;
                }
                _secondOtherName = value;
                RaisePropertyChanged("SecondOtherName");
            }
        }

        private string _secondOtherPhone;

        public string SecondOtherPhone
        {
            get { return _secondOtherPhone; }
            set
            {
                if (string.Equals(_secondOtherPhone , value , StringComparison.Ordinal))
                {
                    return;
                }
                _secondOtherPhone = value;
                RaisePropertyChanged("SecondOtherPhone");
            }
        }

        private bool _secondOtherManChecked;

        public bool SecondOtherManChecked
        {
            get { return _secondOtherManChecked; }
            set
            {
                if (_secondOtherManChecked == value)
                {
                    return;
                }
                _secondOtherManChecked = value;
                RaisePropertyChanged("SecondOtherManChecked");
            }
        }

        private Command _secondOtherManCommand;

        public Command SecondOtherManCommand
        {
            get { return _secondOtherManCommand; }
            set
            {
                if (Equals(_secondOtherManCommand , value))
                {
                    return;
                }
                _secondOtherManCommand = value;
                RaisePropertyChanged("SecondOtherManCommand");
            }
        }

        private bool _secondOtherWomanChecked;

        public bool SecondOtherWomanChecked
        {
            get { return _secondOtherWomanChecked; }
            set
            {
                if (_secondOtherWomanChecked == value)
                {
                    return;
                }
                _secondOtherWomanChecked = value;
                RaisePropertyChanged("SecondOtherWomanChecked");
            }
        }

        private Command _secondOtherWomanCommand;

        public Command SecondOtherWomanCommand
        {
            get { return _secondOtherWomanCommand; }
            set
            {
                if (Equals(_secondOtherWomanCommand , value))
                {
                    return;
                }
                _secondOtherWomanCommand = value;
                RaisePropertyChanged("SecondOtherWomanCommand");
            }
        }

        private Command _secondOtherContactsCommand;

        public Command SecondOtherContactsCommand
        {
            get { return _secondOtherContactsCommand; }
            set
            {
                if (Equals(_secondOtherContactsCommand , value))
                {
                    return;
                }
                _secondOtherContactsCommand = value;
                RaisePropertyChanged("SecondOtherContactsCommand");
            }
        }


        private List<ContactsModel> _contactslist;

        public List<ContactsModel> Contactslist
        {
            get { return _contactslist; }
            set
            {
                if (Equals(_contactslist , value))
                {
                    return;
                }
                _contactslist = value;
                RaisePropertyChanged("Contactslist");
            }
        }
        /// <summary>
        /// Shared model received through Init and later handed on to SucessPageModel; GoSucess
        /// reads and writes it, so Init must have received the model first.
        /// </summary>
        private Models.HouseSourceModel.AddNewHouse.AddHouseSourceModel _houseSource;
        /// <summary>
        /// Injected through the constructor; in this class it is used only for the AddHouse call.
        /// </summary>
        private IHouseSourceService _houseSourceServices;
        private IReadSIMCardMsgServer _readSIMCardServer;

        /// <summary>
        /// Target-slot flags: each Get*Contacts method sets exactly one of them before
        /// GoContactFunc, and ReverseInit uses them to route the returned contact. Before any
        /// contact button is pressed all three are false, and ReverseInit then writes nothing.
        /// </summary>
        private bool _ownerClick = false;
        private bool _firstClick = false;
        private bool _secondClick = false;

        private Command _addCommand;
        public Command AddCommand
        {
            get { return _addCommand; }
            set
            {
                if (Equals(_addCommand , value))
                {
                    return;
                }
                _addCommand = value;
                RaisePropertyChanged("AddCommand");
            }
        }

        private Command _goSucessCommand;

        public Command GoSucessCommand
        {
            get { return _goSucessCommand; }
            set
            {
                if (Equals(_goSucessCommand , value))
                {
                    return;
                }
                _goSucessCommand = value;
                RaisePropertyChanged("GoSucessCommand");
            }
        }

        /// <summary>
        /// Only Add sets this to true, and nothing in this class resets it, so once shown the first
        /// extra section stays part of validation and submission.
        /// </summary>
        private bool _firstVisible;

        public bool FirstVisible
        {
            get { return _firstVisible; }
            set
            {
                if (_firstVisible == value)
                {
                    return;
                }
                _firstVisible = value;
                RaisePropertyChanged("FirstVisible");
            }
        }

        /// <summary>
        /// Add sets this only after FirstVisible is already true, so SecondVisible being true
        /// implies FirstVisible is true.
        /// </summary>
        private bool _secondVisible;

        public bool SecondVisible
        {
            get { return _secondVisible; }
            set
            {
                if (_secondVisible == value)
                {
                    return;
                }
                _secondVisible = value;
                RaisePropertyChanged("SecondVisible");
            }
        }

        /// <summary>
        /// Display names for the relation pickers, filled in the same order as Owner, so a picker
        /// index into OwnerList selects the Owner entry at the same position and its ID.
        /// </summary>
        private ObservableCollection<string> _ownerList;

        public ObservableCollection<string> OwnerList
        {
            get { return _ownerList; }
            set
            {
                if (Equals(_ownerList , value))
                {
                    return;
                }
                _ownerList = value;
                RaisePropertyChanged("OwnerList");
            }
        }

        /// <summary>
        /// Relation entries with their keys; GoSucess reads Owner[index].ID to get the relation
        /// code sent for each contact.
        /// </summary>
        private ObservableCollection<PickerData> _owner;
        public ObservableCollection<PickerData> Owner
        {
            get { return _owner; }
            set
            {
                if (Equals(_owner , value))
                {
                    return;
                }
                _owner = value;
                RaisePropertyChanged("Owner");
            }
        }

        /// <summary>
        /// -1 means no relation chosen. The constructor starts all three indexes there, and
        /// CheckAdd rejects -1 before GoSucess indexes Owner with them.
        /// </summary>
        private int _ownerIndex;

        public int OwnerIndex
        {
            get { return _ownerIndex; }
            set
            {
                if (_ownerIndex == value)
                {
                    return;
                }
                _ownerIndex = value;
                RaisePropertyChanged("OwnerIndex");
            }
        }

        private int _firstIndex;

        public int FirstIndex
        {
            get { return _firstIndex; }
            set
            {
                if (_firstIndex == value)
                {
                    return;
                }
                _firstIndex = value;
                RaisePropertyChanged("FirstIndex");
            }
        }

        private int _secondIndex;

        public int SecondIndex
        {
            get { return _secondIndex; }
            set
            {
                if (_secondIndex == value)
                {
                    return;
                }
                _secondIndex = value;
                RaisePropertyChanged("SecondIndex");
            }
        }

        /// <summary>
        /// Pairs a relation key (ID) with its display text (Name), copied from each relation entry
        /// in Init.
        /// </summary>
        public class PickerData
        {
            public int ID { get; set; }

            public string Name { get; set; }
        }


        /// <summary>
        /// Creates the collections before Init adds to them and wires every command. It defaults
        /// each gender pair to man, sets all three relation indexes to -1 and hides both extra
        /// contact sections.
        /// </summary>
        public OwnerPageModel(IHouseSourceService services)
        {
            Owner = new ObservableCollection<PickerData>();
            _houseSourceServices = services;
            OwnerList = new ObservableCollection<string>();

            OwnerManCommand = new Command(OwnManChecked);
            OwnerWomanCommand = new Command(OwnWomanChecked);
            OwnerManChecked = true;
            OwnerWomanChecked = false;
            OwnerContactsCommand = new Command(GetContacts);

            FirstOtherManCommand = new Command(FirstManChecked);
            FirstOtherWomanCommand = new Command(FirstWomanChecked);
            FirstOtherManChecked = true;
            FirstOtherWomanChecked = false;
            FirstOtherContactsCommand = new Command(GetFirstContacts);

            SecondOtherManCommand = new Command(SecondManChecked);
            SecondOtherWomanCommand = new Command(SecondWomanChecked);
            SecondOtherManChecked = true;
            SecondOtherWomanChecked = false;
            SecondOtherContactsCommand = new Command(GetSecondContacts);

            OwnerIndex = -1;
            FirstIndex = -1;
            SecondIndex = -1;

            Contactslist = new List<ContactsModel>();
            FirstVisible = false;
            SecondVisible = false;
            AddCommand = new Command(Add);
            GoSucessCommand = new Command(GoSucess);
        }

        /// <summary>
        /// Makes the owner slot the target and clears the other two flags before GoContactFunc, so
        /// a contact later returned through ReverseInit fills the owner fields.
        /// </summary>
        private async void GetContacts()
        {
            _ownerClick = true;
            _firstClick = false;
            _secondClick = false;
            GoContactFunc();
        }

        /// <summary>
        /// Makes the first extra slot the only target for the contact that ReverseInit receives
        /// next.
        /// </summary>
        private async void GetFirstContacts()
        {
            _ownerClick = false;
            _firstClick = true;
            _secondClick = false;
            GoContactFunc();
        }

        /// <summary>
        /// Makes the second extra slot the only target for the contact that ReverseInit receives
        /// next.
        /// </summary>
        private async void GetSecondContacts()
        {
            _ownerClick = false;
            _firstClick = false;
            _secondClick = true;
            GoContactFunc();
        }

        /// <summary>
        /// Each gender command handler sets one flag of its pair and clears the other, which keeps
        /// exactly one checked per slot.
        /// </summary>
        private void SecondWomanChecked(object obj)
        {
            SecondOtherManChecked = false;
            SecondOtherWomanChecked = true;
        }

        private void SecondManChecked(object obj)
        {
            SecondOtherManChecked = true;
            SecondOtherWomanChecked = false;
        }

        private void FirstWomanChecked(object obj)
        {
            FirstOtherManChecked = false;
            FirstOtherWomanChecked = true;
        }

        private void FirstManChecked(object obj)
        {
            FirstOtherManChecked = true;
            FirstOtherWomanChecked = false;
        }

        private void OwnWomanChecked(object obj)
        {
            OwnerWomanChecked = true;
            OwnerManChecked = false;
        }

        private void OwnManChecked(object obj)
        {
            OwnerWomanChecked = false;
            OwnerManChecked = true;
        }

        /// <summary>
        /// When initData is not null it must be an AddHouseSourceModel with a HousePropertyModel,
        /// because the loop reads its relation list directly. With null input the pickers stay
        /// empty and _houseSource stays unset.
        /// </summary>
        public override async void Init(object initData)
        {
            base.Init(initData);
            if (initData!=null)
            {
                _houseSource = initData as Models.HouseSourceModel.AddNewHouse.AddHouseSourceModel;
                // Each relation entry adds its value to OwnerList and a PickerData to Owner at the
                // same position, which keeps the two collections aligned for index lookups.
                foreach (var x in _houseSource.HousePropertyModel.relation)
                {
                    OwnerList.Add(x.value);
                    Owner.Add(new PickerData() { ID = x.key, Name = x.value });
                }
            }

            // Runs whether or not initData was given.
            GetContactsList();
        }

        /// <summary>
        /// Each call reveals the next hidden section, first before second. A call made while both
        /// are already shown displays an alert that caps the extra contacts at two and changes
        /// nothing; that alert is not awaited.
        /// </summary>
        private void Add(object obj)
        {
            if (FirstVisible == true &&SecondVisible==true)
            {
                CoreMethods.DisplayAlert("", "最多只能添加两个其他联系人!", "确定");
                return;
            }
            if (FirstVisible==false)
            {
                FirstVisible = true;
            }else if (SecondVisible==false)
            {
                SecondVisible = true;
            }
        }
        /// <summary>
        /// Bound to the success button: it validates, rebuilds the contact list and submits.
        /// Nothing is sent when CheckAdd fails or CheckNetWork returns false.
        /// </summary>
        private async void GoSucess()
        {
            try
            {
                bool potstStr = CheckAdd();
                if (potstStr)
                {
                    // A new list is created on every attempt, so a retry after a failed submit
                    // does not duplicate contacts. The owner entry always comes first, followed by
                    // the first and then the second extra contact.
                    _houseSource.AddHouseModel.bizContactorList = new List<BizContactorListItem>();
                    // OwnerIndex is not -1 here because CheckAdd passed. phoneType is 1 for an
                    // empty phone and 0 otherwise; CheckAdd rejects empty phones, so every entry
                    // built here gets 0.
                    _houseSource.AddHouseModel.bizContactorList.Add(new BizContactorListItem()
                    {
                        contactorName = OwnerName,
                        contactorPhone = OwnerPhone,
                        relation = Owner[OwnerIndex].ID,
                        phoneType = string.IsNullOrEmpty(OwnerPhone) ? 1 : 0
                    });
                    // The second contact is nested inside this check. Add only shows the second
                    // section after the first, so no visible second contact is left out.
                    if (FirstVisible)
                    {
                        _houseSource.AddHouseModel.bizContactorList.Add(new BizContactorListItem()
                        {
                            contactorName = FirstOtherName,
                            contactorPhone = FirstOtherPhone.ToString(),
                            relation = Owner[FirstIndex].ID,
                            phoneType = string.IsNullOrEmpty(FirstOtherPhone) ? 1 : 0
                        });
                        if (SecondVisible)
                        {
                            _houseSource.AddHouseModel.bizContactorList.Add(new BizContactorListItem()
                            {
                                contactorName = SecondOtherName,
                                contactorPhone = SecondOtherPhone.ToString(),
                                relation =Owner[SecondIndex].ID,
                                phoneType = string.IsNullOrEmpty(SecondOtherPhone) ? 1 : 0
                            });
                        }
                    }
                    // Replaced by the service result inside the task. If AddHouse returns null,
                    // the null branch further down shows the retry toast.
                    AddResultDto result = new AddResultDto();
                    // When this returns false the method ends without submitting and without a
                    // message of its own.
                    bool isOk = await CheckNetWork(true);
                    if (isOk)
                    {
                        // Shows the busy indicator on the main thread before the background submit
                        // starts.
                        Device.BeginInvokeOnMainThread(
                            () =>
                            {
                                ShowBusyIndicator("加载中");
                            });
                        // result is assigned inside the worker task and read only after the await
                        // below. The continuation runs whether AddHouse succeeds or throws, and it
                        // rethrows an exception from AddHouse, so that exception reaches the
                        // catch block.
                        await Task.Run(async () =>
                        {
                            // isLock is forced to false on the model before every submit.
                            _houseSource.AddHouseModel.isLock = false;
                            result = await _houseSourceServices.AddHouse(_houseSource.AddHouseModel);
                        }).ContinueWith((second) =>
                        {
                            // The indicator is hidden through the main thread whatever the outcome
                            // of AddHouse, before any exception is rethrown.
                            Device.BeginInvokeOnMainThread(
                                () =>
                                {
                                    HideBusyIndicator();
                                });
                            second.GetAwaiter().GetResult();
                        });
                        if (result != null)
                        {
                            // Success needs all three conditions: IsOK set, no ErrorMessage and a
                            // non-empty ReturnData. ReturnData is then stored as the house number
                            // that the success page receives.
                            if (result.IsOK && result.ErrorMessage == null && !string.IsNullOrEmpty(result.ReturnData))
                            {
                                _houseSource.HouseNumber = result.ReturnData;
                                // Which intermediate pages are dropped depends on realtyType: 1201
                                // and 1202 each remove their own two pages, and any other value
                                // removes only the ShopProperty page.
                                if (_houseSource.AddHouseModel.realtyType == 1201)
                                {
                                    CoreMethods.RemoveFromNavigation<DecorationPageModel>(true);
                                    CoreMethods.RemoveFromNavigation<TowardPageModel>(true);
                                }else if ( _houseSource.AddHouseModel.realtyType == 1202)
                                {
                                    CoreMethods.RemoveFromNavigation<ShopPropertyPageModel>(true);
                                    CoreMethods.RemoveFromNavigation<ShopTradePageModel>(true);
                                }
                                else
                                {
                                    CoreMethods.RemoveFromNavigation<ShopPropertyPageModel>(true);
                                }
                                // Records an analytics event that carries the new house number as
                                // its only property.
                                Dictionary<string , string> dict = new Dictionary<string , string>();
                                dict.Add("房源编号" , _houseSource.HouseNumber.ToString());
                                UmengAnalytics.TrackEvent("房源新增成功" , dict);
                                // Pushes the success page non-modally with the shared model as its
                                // data. The removals that follow take the earlier flow pages and
                                // this page off the navigation stack behind it.
                                await CoreMethods.PushPageModel<SucessPageModel>(_houseSource , false ,Animate);
                                CoreMethods.RemoveFromNavigation<RealEstateInfoPageModel>(true);
                                CoreMethods.RemoveFromNavigation<PropertyPageModel>(true);
                                CoreMethods.RemoveFromNavigation<SearchPageModel>(true);
                                CoreMethods.RemoveFromNavigation<BaseInfoPageModel>(true);
                                CoreMethods.RemoveFromNavigation<HouseInputPageModel>(true);
                                CoreMethods.RemoveFromNavigation<OwnerPageModel>(true);
                            }
                            else
                            {
                                // A result that is not null but fails the success test shows the
                                // result's ErrorMsg and leaves the form as it was.
                                await CoreMethods.DisplayAlert("" , result.ErrorMsg , "确认");
                                return;
                            }
                        }
                        else
                        {
                           // A null result ends here with a toast; the form keeps its data for
                           // another try.
                           await ShowToactIndicator("保存失败,请稍后重试!");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception thrown before, during or after the submit lands here. It is dropped
                // without a message, and only the busy indicator is hidden.
                HideBusyIndicator();
                return;
            }
        }

        /// <summary>
        /// Checks the owner slot, then each extra slot that is visible, and stops at the first
        /// failure: it shows one alert, not awaited, and returns false. It returns true only when
        /// every visible slot passes every rule.
        /// </summary>
        public bool CheckAdd()
        {
            ///////////////////业主信息必填验证////////////////////
            if (string.IsNullOrEmpty(OwnerName))
            {
                CoreMethods.DisplayAlert("" , "业主名称不能为空" , "确认");
                return false;
            }
            // A name made only of whitespace is rejected and cleared to an empty string, so the
            // entry shows blank.
            if (OwnerName.Trim().Length == 0)
            {
                CoreMethods.DisplayAlert("" , "业主名称不能为空" , "确认");
                OwnerName = "";
                return false;
            }
            // Length is counted after trimming: " AB " counts as 2 and passes, while "ABCDEF"
            // counts as 6 and fails.
            if (OwnerName.Trim().Length > 5)
            {
                CoreMethods.DisplayAlert("" , "业主名称不能超过5个字符" , "确认");
                return false;
            }
            // The name is passed untrimmed to UIFactory.IsMatchSearchStr, and a false result
            // rejects it.
            if (!UIFactory.IsMatchSearchStr(OwnerName))
            {
                CoreMethods.DisplayAlert("" , "业主名称不能输入特殊字符或空格" , "确认");
                return false;
            }
            // Only emptiness of the phone is checked, not its format.
            if (string.IsNullOrEmpty(OwnerPhone))
            {
                CoreMethods.DisplayAlert("" , "手机号码不能为空" , "确认");
                return false;
            }
            // Requires a relation from the picker, because GoSucess uses this index into Owner.
            if (OwnerIndex == -1)
            {
                CoreMethods.DisplayAlert("" , "请选择关系" , "确认");
                return false;
            }

            ///////////////////第一个其他联系人必填验证////////////////////
            if (FirstVisible)
            {
                // Applies the same rules in the same order as the owner block, with messages
                // naming the first extra contact.
                if (string.IsNullOrEmpty(FirstOtherName))
                {
                    CoreMethods.DisplayAlert("" , "第一个其他联系人名称不能为空" , "确认");
                    return false;
                }
                if (FirstOtherName.Trim().Length == 0)
                {
                    CoreMethods.DisplayAlert("" , "第一个其他联系人名称不能为空" , "确认");
                    // Clears a whitespace-only name so the first extra entry shows blank.
                    FirstOtherName = "";
                    return false;
                }
                if (FirstOtherName.Trim().Length > 5)
                {
                    CoreMethods.DisplayAlert("" , "第一个其他联系人名称不能超过5个字符" , "确认");
                    return false;
                }
                if (!UIFactory.IsMatchSearchStr(FirstOtherName))
                {
                    CoreMethods.DisplayAlert("" , "第一个其他联系人名称不能输入特殊字符或空格" , "确认");
                    return false;
                }
                if (string.IsNullOrEmpty(FirstOtherPhone))
                {
                    CoreMethods.DisplayAlert("" , "第一个其他联系人手机号码不能为空" , "确认");
                    return false;
                }
                if (FirstIndex == -1)
                {
                    CoreMethods.DisplayAlert("" , "请选择第一个其他联系人的关系" , "确认");
                    return false;
                }
            }
            // Tested on its own flag, separately from FirstVisible.
            if (SecondVisible)
            {
                ///////////////////第二个其他联系人必填验证////////////////////
                if (string.IsNullOrEmpty(SecondOtherName))
                {
                    CoreMethods.DisplayAlert("" , "第二个其他联系人名称不能为空" , "确认");
                    return false;
                }
                if (SecondOtherName.Trim().Length == 0)
                {
                    CoreMethods.DisplayAlert("" , "第二个其他联系人名称不能为空" , "确认");
                    // Clears a whitespace-only name so the second extra entry shows blank.
                    SecondOtherName = "";
                    return false;
                }
                if (SecondOtherName.Trim().Length > 5)
                {
                    CoreMethods.DisplayAlert("" , "第二个其他联系人名称不能超过5个字符" , "确认");
                    return false;
                }
                if (!UIFactory.IsMatchSearchStr(SecondOtherName))
                {
                    CoreMethods.DisplayAlert("" , "第二个其他联系人名称不能输入特殊字符或空格" , "确认");
                    return false;
                }
                if (string.IsNullOrEmpty(SecondOtherPhone))
                {
                    CoreMethods.DisplayAlert("" , "第二个其他联系人手机号码不能为空" , "确认");
                    return false;
                }
                if (SecondIndex == -1)
                {
                    CoreMethods.DisplayAlert("" , "请选择第二个其他联系人的关系" , "确认");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Receives the contact returned from the contact page and writes it into the slot whose
        /// flag is set. Spaces and hyphens are stripped from the phone, so "138 0013-8000" becomes
        /// "13800138000". When a flag is set, returnedData must be a ContactsModel, because model
        /// is read without a null check.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            ContactsModel model = returnedData as ContactsModel;
            // Only one flag is true at a time, so at most one slot is overwritten. The flags are
            // not cleared here, so a later return without a new button press lands in the same
            // slot.
            if (_ownerClick)
            {
                OwnerName = model.NameStr;
                OwnerPhone = model.TelPhoneNumberStr.ToString().Replace(" " , "").Replace("-" , "");
            }
            else if (_firstClick)
            {
                FirstOtherName = model.NameStr;
                FirstOtherPhone = model.TelPhoneNumberStr.ToString().Replace(" " , "").Replace("-" , "");
            }
            else if (_secondClick)
            {
                SecondOtherName = model.NameStr;
                SecondOtherPhone = model.TelPhoneNumberStr.ToString().Replace(" " , "").Replace("-" , "");
            }
        }
    }
}
