/*
 * Backs a form that records a new client as a primary contact plus up to two optional other
 * contacts, then passes the filled client model on to a house-demand page. Init takes a
 * ClientModel, copies its relation dictionary into two parallel picker collections, and looks up
 * the appellation keys for 先生 and 女士. The view binds to change-notifying properties and to
 * commands that toggle gender, pick the main contact, reveal the extra contact sections and open a
 * contact picker. ReverseInit writes the picked name and phone into whichever slot the last picker
 * command flagged. GoSucess validates through Check_InputMsgIsOK, rebuilds BizContactorList from
 * the form and navigates only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FFImageLoading.Forms;
using FenviVex.Common;
using FenviVex.Models;
using FenviVex.Models.ClientSource.AddClient;
using Plugin.Contacts;
using Plugin.Contacts.Abstractions;
using Plugin.Connectivity;

namespace FenviVex.PageModels.ClientSource.AddClient
{
    /// <summary>
    /// Every property setter in this class returns early when the new value equals the stored one,
    /// so RaisePropertyChanged fires only on a real change. Strings and bools are compared by
    /// value; commands and collections are compared with object.Equals.
    /// </summary>
    public class AddClientPageModel : BasePageModel
    {
        #region 客户姓名
        /// <summary>
        /// Primary contact's name. Check_InputMsgIsOK validates it, and GoSucess copies it
        /// unchanged, untrimmed, into ContactorName of the first BizContactor.
        /// </summary>
        private string ownerName;

        public string OwnerName
        {
            get { return ownerName; }
            set
            {
                if (ownerName == value)
                    return;
                ownerName = value;
                RaisePropertyChanged("OwnerName");
            }
        }

        #endregion

        #region 客户电话  
        /// <summary>
        /// Filled by typing, or by ReverseInit with hyphens removed. It must trim to exactly 11
        /// characters to pass validation, but GoSucess stores the untrimmed string as
        /// ContactorPhone.
        /// </summary>
        private string ownerPhone;

        public string OwnerPhone
        {
            get { return ownerPhone; }
            set
            {
                if (ownerPhone == value)
                    return;
                ownerPhone = value;
                RaisePropertyChanged("OwnerPhone");
            }
        }

        private string ownerMobileFirst;

        public string OwnerMobileFirst
        {
            get { return ownerMobileFirst; }
            set
            {
                if (ownerMobileFirst == value)
                    return;
                ownerMobileFirst = value;
                RaisePropertyChanged("OwnerMobileFirst");
            }
        }

        private string ownerMobileLast;

        public string OwnerMobileLast
        {
            get { return ownerMobileLast; }
            set
            {
                if (ownerMobileLast == value)
                    return;
                ownerMobileLast = value;
                RaisePropertyChanged("OwnerMobileLast");
            }
        }

        #endregion

        #region 客户性别

        /// <summary>
        /// Forms a toggle pair with ownerWomanChecked. The constructor and both gender commands
        /// always write the two flags together, so exactly one of them is true. GoSucess turns true
        /// into _sen and false into _mrs.
        /// </summary>
        private bool ownerManChecked;

        public bool OwnerManChecked
        {
            get { return ownerManChecked; }
            set
            {
                if (ownerManChecked == value)
                    return;
                ownerManChecked = value;
                RaisePropertyChanged("OwnerManChecked");
            }
        }

        private Xamarin.Forms.Command ownerManCommand;

        public Xamarin.Forms.Command OwnerManCommand
        {
            get { return ownerManCommand; }
            set
            {
                if (object.Equals(ownerManCommand, value))
                    return;
                ownerManCommand = value;
                RaisePropertyChanged("OwnerManCommand");
            }
        }

        private bool ownerWomanChecked;

        public bool OwnerWomanChecked
        {
            get { return ownerWomanChecked; }
            set
            {
                if (ownerWomanChecked == value)
                    return;
                ownerWomanChecked = value;
                RaisePropertyChanged("OwnerWomanChecked");
            }
        }

        private Xamarin.Forms.Command ownerWomanCommand;

        public Xamarin.Forms.Command OwnerWomanCommand
        {
            get { return ownerWomanCommand; }
            set
            {
                if (object.Equals(ownerWomanCommand, value))
                    return;
                ownerWomanCommand = value;
                RaisePropertyChanged("OwnerWomanCommand");
            }
        }

        #endregion

        #region 客户通讯录
        //客户通讯录
        private Xamarin.Forms.Command ownerContactsCommand;
        /// <summary>
        /// Bound to GetContacts, which marks the owner slot before the contact picker is opened, so
        /// the returned contact lands in OwnerName and OwnerPhone.
        /// </summary>
        public Xamarin.Forms.Command OwnerContactsCommand
        {
            get { return ownerContactsCommand; }
            set
            {
                if (object.Equals(ownerContactsCommand, value))
                    return;
                ownerContactsCommand = value;
                RaisePropertyChanged("OwnerContactsCommand");
            }
        }
        #endregion

        #region 第一个其他联系人姓名
        /// <summary>
        /// Validated and saved only while FirstVisible is true. Values typed into a hidden section
        /// stay here but are ignored by both validation and GoSucess.
        /// </summary>
        private string firstOtherName; 
        public string FirstOtherName
        {
            get { return firstOtherName; }
            set
            {
                if (firstOtherName == value)
                    return;
                firstOtherName = value;
                RaisePropertyChanged("FirstOtherName");
            }
        }
        #endregion

        #region 第一个其他联系人手机
        /// <summary>
        /// Must trim to 11 characters when the first section is visible. ReverseInit strips hyphens
        /// when it fills this from a picked contact.
        /// </summary>
        private string firstOtherPhone;
        public string FirstOtherPhone
        {
            get { return firstOtherPhone; }
            set
            {
                if (firstOtherPhone == value)
                    return;
                firstOtherPhone = value;
                RaisePropertyChanged("FirstOtherPhone");
            }
        }
        private string firstOtherMobileOne;

        public string FirstOtherMobileOne
        {
            get { return firstOtherMobileOne; }
            set
            {
                if (firstOtherMobileOne == value)
                    return;
                firstOtherMobileOne = value;
                RaisePropertyChanged("FirstOtherMobileOne");
            }
        }
        private string firstOtherMobileTwo;

        public string FirstOtherMobileTwo
        {
            get { return firstOtherMobileTwo; }
            set
            {
                if (firstOtherMobileTwo == value)
                    return;
                firstOtherMobileTwo = value;
                RaisePropertyChanged("FirstOtherMobileTwo");
            }
        }

        #endregion

        #region 第一个其他联系人性别
        /// <summary>
        /// Toggle pair with firstOtherWomanChecked, kept mutually exclusive by FirstManChecked and
        /// FirstWomanChecked, and starting on man.
        /// </summary>
        private bool firstOtherManChecked;

        public bool FirstOtherManChecked
        {
            get { return firstOtherManChecked; }
            set
            {
                if (firstOtherManChecked == value)
                    return;
                firstOtherManChecked = value;
                RaisePropertyChanged("FirstOtherManChecked");
            }
        }

        private Xamarin.Forms.Command firstOtherManCommand;

        public Xamarin.Forms.Command FirstOtherManCommand
        {
            get { return firstOtherManCommand; }
            set
            {
                if (object.Equals(firstOtherManCommand, value))
                    return;
                firstOtherManCommand = value;
                RaisePropertyChanged("FirstOtherManCommand");
            }
        }

        private bool firstOtherWomanChecked;

        public bool FirstOtherWomanChecked
        {
            get { return firstOtherWomanChecked; }
            set
            {
                if (firstOtherWomanChecked == value)
                    return;
                firstOtherWomanChecked = value;
                RaisePropertyChanged("FirstOtherWomanChecked");
            }
        }

        private Xamarin.Forms.Command firstOtherWomanCommand;

        public Xamarin.Forms.Command FirstOtherWomanCommand
        {
            get { return firstOtherWomanCommand; }
            set
            {
                if (object.Equals(firstOtherWomanCommand, value))
                    return;
                firstOtherWomanCommand = value;
                RaisePropertyChanged("FirstOtherWomanCommand");
            }
        }
        #endregion

        #region 第一个其他联系人通讯录
        private Xamarin.Forms.Command firstOtherContactsCommand;
        /// <summary>
        /// Bound to GetFirstContacts, which flags the first other-contact slot as the target for
        /// ReverseInit.
        /// </summary>
        public Xamarin.Forms.Command FirstOtherContactsCommand
        {
            get { return firstOtherContactsCommand; }
            set
            {
                if (object.Equals(firstOtherContactsCommand, value))
                    return;
                firstOtherContactsCommand = value;
                RaisePropertyChanged("FirstOtherContactsCommand");
            }
        }
        #endregion

        #region 第二个其他联系人姓名
        /// <summary>
        /// Same rules as the first other contact. It is only checked and saved while SecondVisible
        /// is true.
        /// </summary>
        private string secondOtherName;
        public string SecondOtherName
        {
            get { return secondOtherName; }
            set
            {
                if (secondOtherName == value)
                    return;
                secondOtherName = value;
                RaisePropertyChanged("SecondOtherName");
            }
        }


        #endregion

        #region 第二个其他联系人手机
        /// <summary>
        /// Checked for 11 trimmed characters only when the second section is visible.
        /// </summary>
        private string secondOtherPhone;
        public string SecondOtherPhone
        {
            get { return secondOtherPhone; }
            set
            {
                if (secondOtherPhone == value)
                    return;
                secondOtherPhone = value;
                RaisePropertyChanged("SecondOtherPhone");
            }
        }
        private string secondOtherMobileOne;

        public string SecondOtherMobileOne
        {
            get { return secondOtherMobileOne; }
            set
            {
                if (secondOtherMobileOne == value)
                    return;
                secondOtherMobileOne = value;
                RaisePropertyChanged("SecondOtherMobileOne");
            }
        }
        private string secondOtherMobileTwo;

        public string SecondOtherMobileTwo
        {
            get { return secondOtherMobileTwo; }
            set
            {
                if (secondOtherMobileTwo == value)
                    return;
                secondOtherMobileTwo = value;
                RaisePropertyChanged("SecondOtherMobileTwo");
            }
        }
        #endregion

        #region 第二个其他联系人性别
        /// <summary>
        /// Toggle pair with secondOtherWomanChecked, starting on man, and switched only by
        /// SecondManChecked and SecondWomanChecked.
        /// </summary>
        private bool secondOtherManChecked;

        public bool SecondOtherManChecked
        {
            get { return secondOtherManChecked; }
            set
            {
                if (secondOtherManChecked == value)
                    return;
                secondOtherManChecked = value;
                RaisePropertyChanged("SecondOtherManChecked");
            }
        }

        private Xamarin.Forms.Command secondOtherManCommand;

        public Xamarin.Forms.Command SecondOtherManCommand
        {
            get { return secondOtherManCommand; }
            set
            {
                if (object.Equals(secondOtherManCommand, value))
                    return;
                secondOtherManCommand = value;
                RaisePropertyChanged("SecondOtherManCommand");
            }
        }

        private bool secondOtherWomanChecked;

        public bool SecondOtherWomanChecked
        {
            get { return secondOtherWomanChecked; }
            set
            {
                if (secondOtherWomanChecked == value)
                    return;
                secondOtherWomanChecked = value;
                RaisePropertyChanged("SecondOtherWomanChecked");
            }
        }

        private Xamarin.Forms.Command secondOtherWomanCommand;

        public Xamarin.Forms.Command SecondOtherWomanCommand
        {
            get { return secondOtherWomanCommand; }
            set
            {
                if (object.Equals(secondOtherWomanCommand, value))
                    return;
                secondOtherWomanCommand = value;
                RaisePropertyChanged("SecondOtherWomanCommand");
            }
        }
        #endregion

        #region 第二个其他联系人通讯录
        private Xamarin.Forms.Command secondOtherContactsCommand;
        /// <summary>
        /// Bound to GetSecondContacts, which flags the second other-contact slot before the picker
        /// is opened.
        /// </summary>
        public Xamarin.Forms.Command SecondOtherContactsCommand
        {
            get { return secondOtherContactsCommand; }
            set
            {
                if (object.Equals(secondOtherContactsCommand, value))
                    return;
                secondOtherContactsCommand = value;
                RaisePropertyChanged("SecondOtherContactsCommand");
            }
        }
        #endregion

        #region 是否设置为主联系人
        /// <summary>
        /// One of three main-contact flags. The constructor and the SetMainChange commands always
        /// leave exactly one of them true, with the owner as the default. Each flag becomes IsMain
        /// on its own contactor in GoSucess.
        /// </summary>
        private bool ownerSetMain;
        public bool OwnerSetMain
        {
            get { return ownerSetMain; }
            set
            {
                if (ownerSetMain == value)
                    return;
                ownerSetMain = value;
                RaisePropertyChanged("OwnerSetMain");
            }
        }
        private bool firstSetMain;
        public bool FirstSetMain
        {
            get { return firstSetMain; }
            set
            {
                if (firstSetMain == value)
                    return;
                firstSetMain = value;
                RaisePropertyChanged("FirstSetMain");
            }
        }
        private bool secondSetMain;
        public bool SecondSetMain
        {
            get { return secondSetMain; }
            set
            {
                if (secondSetMain == value)
                    return;
                secondSetMain = value;
                RaisePropertyChanged("SecondSetMain");
            }
        }
        /// <summary>
        /// Each SetMainChange command makes its own contact the main one and clears the other two.
        /// </summary>
        private Xamarin.Forms.Command ownerSetMainChange;

        public Xamarin.Forms.Command OwnerSetMainChange
        {
            get { return ownerSetMainChange; }
            set
            {
                if (object.Equals(ownerSetMainChange, value))
                    return;
                ownerSetMainChange = value;
                RaisePropertyChanged("OwnerSetMainChange");
            }
        }

        private Xamarin.Forms.Command firstSetMainChange;

        public Xamarin.Forms.Command FirstSetMainChange
        {
            get { return firstSetMainChange; }
            set
            {
                if (object.Equals(firstSetMainChange, value))
                    return;
                firstSetMainChange = value;
                RaisePropertyChanged("FirstSetMainChange");
            }
        }

        private Xamarin.Forms.Command secondSetMainChange;

        public Xamarin.Forms.Command SecondSetMainChange
        {
            get { return secondSetMainChange; }
            set
            {
                if (object.Equals(secondSetMainChange, value))
                    return;
                secondSetMainChange = value;
                RaisePropertyChanged("SecondSetMainChange");
            }
        }
        #endregion

        #region 保存通讯录列表
        /// <summary>
        /// Created as an empty list in the constructor. Init calls GetContactsList after the
        /// dictionaries are loaded.
        /// </summary>
        private List<ContactsModel> contactslist;
        public List<ContactsModel> Contactslist
        {
            get { return contactslist; }
            set
            {
                if (object.Equals(contactslist, value))
                    return;
                contactslist = value;
                RaisePropertyChanged("Contactslist");
            }
        }
        #endregion

        #region  页面跳转
        /// <summary>
        /// Bound to Add, which reveals the other-contact sections one at a time and alerts once
        /// both are shown.
        /// </summary>
        private Xamarin.Forms.Command addCommand;

        public Xamarin.Forms.Command AddCommand
        {
            get { return addCommand; }
            set
            {
                if (object.Equals(addCommand, value))
                    return;
                addCommand = value;
                RaisePropertyChanged("AddCommand");
            }
        }
        /// <summary>
        /// Bound to GoSucess, which validates the form, builds the contactor list and moves on to
        /// the next page.
        /// </summary>
        private Xamarin.Forms.Command goSucessCommand;

        public Xamarin.Forms.Command GoSucessCommand
        {
            get { return goSucessCommand; }
            set
            {
                if (object.Equals(goSucessCommand, value))
                    return;
                goSucessCommand = value;
                RaisePropertyChanged("GoSucessCommand");
            }
        }
        #endregion

        #region 其他联系人是否显示
        /// <summary>
        /// Visibility also controls the data path. A hidden section is skipped by
        /// Check_InputMsgIsOK and gets no BizContactor in GoSucess, whatever its fields hold.
        /// </summary>
        private bool firstVisible;

        public bool FirstVisible
        {
            get { return firstVisible; }
            set
            {
                if (firstVisible == value)
                    return;
                firstVisible = value;
                RaisePropertyChanged("FirstVisible");
            }
        }
        private bool secondVisible;

        public bool SecondVisible
        {
            get { return secondVisible; }
            set
            {
                if (secondVisible == value)
                    return;
                secondVisible = value;
                RaisePropertyChanged("SecondVisible");
            }
        }

        #endregion

        #region 关系列表
        /// <summary>
        /// Display names from the relation dictionary. Init fills this list in the same pass and
        /// order as Owner, so a picker index chosen on these names selects the matching ID in
        /// Owner.
        /// </summary>
        private ObservableCollection<string> ownerList;

        public ObservableCollection<string> OwnerList
        {
            get { return ownerList; }
            set
            {
                if (object.Equals(ownerList, value))
                    return;
                ownerList = value;
                RaisePropertyChanged("OwnerList");
            }
        }
        /// <summary>
        /// ID and name pairs kept parallel to OwnerList. GoSucess reads Owner[index].ID as each
        /// contactor's Relation. If this collection is null or empty, GoSucess returns without
        /// saving and without a message.
        /// </summary>
        private ObservableCollection<PickerData> owner;

        public ObservableCollection<PickerData> Owner
        {
            get { return owner; }
            set
            {
                if (object.Equals(owner, value))
                    return;
                owner = value;
                RaisePropertyChanged("Owner");
            }
        }
        #endregion
        #region 下拉框绑定属性
        /// <summary>
        /// A value of -1 means no relation has been picked. The constructor starts all three
        /// indices at -1, and validation rejects -1. For example, OwnerIndex 2 makes GoSucess use
        /// Owner[2].ID as the owner's Relation.
        /// </summary>
        private int ownerIndex;

        public int OwnerIndex
        {
            get { return ownerIndex; }
            set
            {
                if (ownerIndex == value)
                    return;
                ownerIndex = value;
                RaisePropertyChanged("OwnerIndex");
            }
        }
        private int firstIndex;

        public int FirstIndex
        {
            get { return firstIndex; }
            set
            {
                if (firstIndex == value)
                    return;
                firstIndex = value;
                RaisePropertyChanged("FirstIndex");
            }
        }
        private int secondIndex;

        public int SecondIndex
        {
            get { return secondIndex; }
            set
            {
                if (secondIndex == value)
                    return;
                secondIndex = value;
                RaisePropertyChanged("SecondIndex");
            }
        }
        /// <summary>
        /// Init sets this to the first relation name. OwnerIndex is set separately and still starts
        /// at -1.
        /// </summary>
        private string ownerSelected;

        public string OwnerSelected
        {
            get { return ownerSelected; }
            set
            {
                if (ownerSelected == value)
                    return;
                ownerSelected = value;
                RaisePropertyChanged("OwnerSelected");
            }
        }
        #endregion
        /// <summary>
        /// Set from Init's data and handed to the next page. It provides ClientDictionary for the
        /// pickers and appellations, and ClientSource, whose BizContactorList GoSucess rebuilds.
        /// </summary>
        private ClientModel _clientModel;
        /// <summary>
        /// Both keys stay 0 when Init receives null or when the appellation list has no matching
        /// entry.
        /// </summary>
        private int _sen; //先生 的称谓编号
        private int _mrs; //女士 的称谓编号
        //页面构造函数
        public AddClientPageModel()
        {
            // Constructor defaults: the owner is the main contact, every gender pair starts on
            // man, no relation is picked, and both extra sections and all phone error tags are
            // hidden.
            OwnerSetMain = true;
            FirstSetMain = false;
            SecondSetMain = false;
            Owner = new ObservableCollection<PickerData>();
            OwnerList = new ObservableCollection<string>();
            OwnerManCommand = new Xamarin.Forms.Command(OwnManChecked);
            OwnerWomanCommand = new Xamarin.Forms.Command(OwnWomanChecked);
            OwnerManChecked = true;
            OwnerWomanChecked = false;

            OwnerContactsCommand = new Xamarin.Forms.Command(GetContacts);

            FirstOtherManCommand = new Xamarin.Forms.Command(FirstManChecked);
            FirstOtherWomanCommand = new Xamarin.Forms.Command(FirstWomanChecked);
            FirstOtherManChecked = true;
            FirstOtherWomanChecked = false;

            FirstOtherContactsCommand = new Xamarin.Forms.Command(GetFirstContacts);


            SecondOtherManCommand = new Xamarin.Forms.Command(SecondManChecked);
            SecondOtherWomanCommand = new Xamarin.Forms.Command(SecondWomanChecked);
            SecondOtherManChecked = true;
            SecondOtherWomanChecked = false;

            SecondOtherContactsCommand = new Xamarin.Forms.Command(GetSecondContacts);

            OwnerSetMainChange = new Xamarin.Forms.Command(OwnerSetMainChanged);
            FirstSetMainChange = new Xamarin.Forms.Command(FirstSetMainChanged);
            SecondSetMainChange = new Xamarin.Forms.Command(SecondSetMainChanged);

            // -1 matches the picker's no-selection state, so validation forces an explicit
            // relation choice for each visible contact.
            OwnerIndex = -1;
            FirstIndex = -1;
            SecondIndex = -1;

            Contactslist = new List<ContactsModel>();
            FirstVisible = false;
            SecondVisible = false;
            AddCommand = new Xamarin.Forms.Command(Add);
            GoSucessCommand = new Xamarin.Forms.Command(GoSucess);
            OwnerTagVisible = false;
            FirstTagVisible = false;
            SecondTagVisible = false;
        }

        #region 设置主联系人方法
        /// <summary>
        /// 更改为主联系人  默认为客户主联系人
        /// </summary>
        /// <param name="obj"></param>
        private void OwnerSetMainChanged(object obj)
        {
            // All three flags are written, not only the chosen one, so the main contact stays
            // unique. The command parameter is ignored.
            OwnerSetMain = true;
            FirstSetMain = false;
            SecondSetMain = false;
        }
        /// <summary>
        /// 更改为主联系人 默认为第一个其他联系人
        /// </summary>
        /// <param name="obj"></param>
        private void FirstSetMainChanged(object obj)
        {
            // Makes the first other contact the main one; the owner and the second contact are
            // cleared.
            FirstSetMain = true;
            OwnerSetMain = false;
            SecondSetMain = false;
        }
        /// <summary>
        /// 更改主联系人 默认为第二个其他联系人
        /// </summary>
        /// <param name="obj"></param>
        private void SecondSetMainChanged(object obj)
        {
            // Makes the second other contact the main one; the owner and the first contact are
            // cleared.
            OwnerSetMain = false;
            FirstSetMain = false;
            SecondSetMain = true;
        }
        #endregion

        #region 初始化通讯录
        /// <summary>
        /// The last contact command sets exactly one of these flags. ReverseInit checks them in
        /// owner, first, second order to decide which name and phone fields receive the picked
        /// contact.
        /// </summary>
        private bool _ownerClick; //是否选择了 联系人通讯录
        private bool _firstClick; //是否选择了 第一个联系人通讯录
        private bool _secondClick;//是否选择了 第二个联系人通讯录

        /// <summary>
        /// 进入客户通讯页面
        /// </summary>
        private async void GetContacts()
        {

            // The flags are set before GoContactFunc, so they already name this slot when the
            // picked contact comes back through ReverseInit.
            _ownerClick = true;
            _firstClick = false;
            _secondClick = false;
            this.GoContactFunc();
        }
        /// <summary>
        /// 进入第一个其他联系人
        /// </summary>
        private async void GetFirstContacts()
        {
            // Targets the first other contact. The other two flags are cleared so that ReverseInit
            // cannot fill an earlier slot.
            _ownerClick = false;
            _firstClick = true;
            _secondClick = false;
            this.GoContactFunc(); 
        }
        /// <summary>
        /// 进入第二个其他联系人
        /// </summary>
        private async void GetSecondContacts()
        {
            // Targets the second other contact. The owner and first flags are cleared because
            // ReverseInit tests them first.
            _ownerClick = false;
            _firstClick = false;
            _secondClick = true;
            this.GoContactFunc();
        }
        #endregion
        #region 选择性别

        /// <summary>
        /// 第二个其他联系人 设置为小姐
        /// </summary>
        /// <param name="obj"></param>
        private void SecondWomanChecked(object obj)
        {
            // Both flags of the pair are written on every tap, so the view never shows both or
            // neither gender selected.
            SecondOtherManChecked = false;
            SecondOtherWomanChecked = true;
        }

        /// <summary>
        /// 第二个其他联系人 设置为先生
        /// </summary>
        /// <param name="obj"></param>
        private void SecondManChecked(object obj)
        {
            SecondOtherManChecked = true;
            SecondOtherWomanChecked = false;
        }

        /// <summary>
        /// 第一个其他联系人 设置为小姐
        /// </summary>
        /// <param name="obj"></param>
        private void FirstWomanChecked(object obj)
        {
            // Same paired write for the first other contact; the woman flag maps to _mrs in
            // GoSucess.
            FirstOtherManChecked = false;
            FirstOtherWomanChecked = true;
        }

        /// <summary>
        /// 第一个其他联系人 设置为先生
        /// </summary>
        /// <param name="obj"></param>
        private void FirstManChecked(object obj)
        {
            FirstOtherManChecked = true;
            FirstOtherWomanChecked = false;
        }

        /// <summary>
        /// 客户设置为小姐
        /// </summary>
        /// <param name="obj"></param>
        private void OwnWomanChecked(object obj)
        {
            // Selecting woman for the owner makes GoSucess send _mrs as the owner's Appellation.
            OwnerWomanChecked = true;
            OwnerManChecked = false;
        }

        /// <summary>
        /// 客户设置为先生
        /// </summary>
        /// <param name="obj"></param>
        private void OwnManChecked(object obj)
        {
            OwnerWomanChecked = false;
            OwnerManChecked = true;
        }
        #endregion
        /// <summary>
        /// Receives the ClientModel from the previous page; base.Init runs before any local setup.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            // With null data, the pickers stay empty and _sen and _mrs stay 0, but GetContactsList
            // still runs.
            if (initData != null)
            {
                _clientModel = initData as ClientModel;
                // Each relation is appended to both collections in the same pass, which keeps an
                // index valid across OwnerList and Owner.
                foreach (var item in _clientModel.ClientDictionary.realtion)
                {
                    OwnerList.Add(item.value);
                    Owner.Add(new PickerData() { ID = item.key, Name = item.value });
                }
                // Preselects the first relation name for display; OwnerIndex stays -1 until the
                // user picks one.
                OwnerSelected = OwnerList[0];
                if (_clientModel.ClientDictionary.appellation != null)
                {
                    // Values are trimmed before comparison, so a value padded with spaces still
                    // matches. If the same value appears twice, the later key overwrites the
                    // earlier one.
                    for (int i = 0; i < _clientModel.ClientDictionary.appellation.Count; i++)
                    {
                        if (_clientModel.ClientDictionary.appellation[i].value.Trim() == "先生")
                        {
                            _sen = _clientModel.ClientDictionary.appellation[i].key;
                        }
                        if (_clientModel.ClientDictionary.appellation[i].value.Trim() == "女士")
                        {
                            _mrs = _clientModel.ClientDictionary.appellation[i].key;
                        }
                    }
                }
            }
            GetContactsList();
        }

        /// <summary>
        /// 添加其他联系人
        /// </summary>
        /// <param name="obj"></param>
        void Add(object obj)
        {
            // Checks run from full to empty. With both sections shown, an alert appears; otherwise
            // the first section is revealed before the second, so SecondVisible only becomes true
            // after FirstVisible already is.
            if (FirstVisible && SecondVisible)
            {
                CoreMethods.DisplayAlert("", "最多只能添加两个其他联系人!", "确定");
                return;
            }
            if (!FirstVisible)
            {
                FirstVisible = true;
                return;
            }
            if (!SecondVisible)
            {
                SecondVisible = true;
                return;
            }
        }

        /// <summary>
        /// 页面跳转 
        /// </summary>
        void GoSucess()
        {
            // A fresh list is created on every tap, so repeated attempts do not stack duplicate
            // contactors. Because this happens before validation, a failed attempt leaves the list
            // empty.
            _clientModel.ClientSource.BizContactorList = new List<AddClientData.BizContactor>();
            //检查输入是否合法
            var tempCheckSucess = Check_InputMsgIsOK();
            // Validation shows its own dialogs or inline tags, so a false result simply ends the
            // tap.
            if (tempCheckSucess)
            {
                //插入客户通讯录
                if (Owner == null)
                    return;
                // Relations come from Owner, so without relation data nothing is saved and nothing
                // is shown to the user.
                if (!(Owner.Count > 0))
                    return;

                string ownerPhoneStr;
                ownerPhoneStr = OwnerPhone;
                // Each contactor built here is sent with PhoneType 0.
                int ownerPhoneTypeId = 0;
                // The owner's relation is checked here, after Check_InputMsgIsOK, rather than
                // inside it like the other two contacts.
                if (OwnerIndex == -1)
                {
                    CoreMethods.DisplayAlert("", "请选择客户的关系", "确认");
                    return;
                }
                // Appellation depends only on the man flag. For example, with _sen = 1 and _mrs =
                // 2, an owner marked as woman gets Appellation 2. IsMain is copied from
                // OwnerSetMain.
                _clientModel.ClientSource.BizContactorList.Add(new AddClientData.BizContactor() { ContactorName = OwnerName, ContactorPhone = ownerPhoneStr, Relation = Owner[OwnerIndex].ID, PhoneType = ownerPhoneTypeId, IsMain = OwnerSetMain, Appellation = OwnerManChecked == true ? _sen : _mrs });
                // Contactors are added in owner, first, second order. The second is nested inside
                // the first because Add only reveals the second section after the first.
                if (FirstVisible)//如果第一个其他联系人 可见
                {
                    string firstOtherPhoneStr;
                    firstOtherPhoneStr = FirstOtherPhone;
                    int firstOtherPhoneTypeId = 0;
                    // For a visible first section, Check_InputMsgIsOK has already rejected -1, so
                    // a validated form passes this point.
                    if (FirstIndex == -1)
                        return;
                    // The first contact's Relation is also read from Owner, using FirstIndex from
                    // its own picker.
                    _clientModel.ClientSource.BizContactorList.Add(new AddClientData.BizContactor() { ContactorName = FirstOtherName, ContactorPhone = firstOtherPhoneStr, Relation = Owner[FirstIndex].ID, PhoneType = firstOtherPhoneTypeId, IsMain = FirstSetMain, Appellation = FirstOtherManChecked == true ? _sen : _mrs });
                    if (SecondVisible)//如果第二个其他联系人 可见
                    {
                        string secondOtherPhoneStr;
                        secondOtherPhoneStr = SecondOtherPhone;
                        int secondOtherPhoneTypeId = 0;
                        if (SecondIndex == -1)
                            return;
                        // The second contact's IsMain comes from SecondSetMain, and its gender
                        // pair chooses _sen or _mrs just as for the owner.
                        _clientModel.ClientSource.BizContactorList.Add(new AddClientData.BizContactor() { ContactorName = SecondOtherName, ContactorPhone = secondOtherPhoneStr, Relation = Owner[SecondIndex].ID, PhoneType = secondOtherPhoneTypeId, IsMain = SecondSetMain, Appellation = SecondOtherManChecked == true ? _sen : _mrs });
                    }
                }



                // Passes the same _clientModel, now carrying BizContactorList, to
                // BuyHouseDemendPageModel. This is reached only after validation and every
                // relation check succeed.
                CoreMethods.PushPageModel<BuyHouseDemendPageModel>(_clientModel, false, Animate);

            }
        }

        /// <summary>
        /// 检查输入信息是否合法
        /// </summary>
        /// <returns></returns>
        private bool Check_InputMsgIsOK()
        {
            #region 主要联系人验证
            // Returns false at the first failure. Name problems raise a dialog, while phone
            // problems set the slot's tag text and show it inline. Sections run owner, first, then
            // second.
            if (String.IsNullOrEmpty(OwnerName))
            {
                CoreMethods.DisplayAlert("", "请输入联系人的姓名", "确定");
                return false;
            }
            // Length counts characters of the trimmed name, so "  张三丰  " counts 3 and passes,
            // while any six-character name fails.
            if (OwnerName.Trim().Length > 5)
            {
                CoreMethods.DisplayAlert("", "联系人的姓名不得超过5个中文字符", "确定");
                return false;
            }
            // Reached for a name of only spaces, which passes IsNullOrEmpty but trims to nothing.
            // Resetting it to "" clears those spaces from the field.
            if (OwnerName.Trim().Length == 0)
            {
                CoreMethods.DisplayAlert("", "请输入联系人的姓名", "确定");
                OwnerName = "";
                return false;
            }
            // IsMatchSearchStr receives the untrimmed name, not the trimmed value used for the
            // length checks.
            if (!UIFactory.IsMatchSearchStr(OwnerName))
            {
                CoreMethods.DisplayAlert("", "联系人的姓名不能输入特殊字符或空格", "确认");
                return false;
            }
            // An empty phone sets the inline tag instead of opening a dialog.
            if (String.IsNullOrEmpty(OwnerPhone))
            {
                OwnerTag =  "请输入手机号";
                OwnerTagVisible = true;
                return false;
            }
            if (!String.IsNullOrEmpty(OwnerPhone))
            {
                // Only leading and trailing spaces are trimmed. For example, "13800138000" passes,
                // while "138 0013 8000" keeps its inner spaces, counts 13 and fails.
                if (OwnerPhone.Trim().Length != 11)
                {
                    OwnerTag =  "手机号码必须11位";
                    OwnerTagVisible = true;
                    return false;
                }
                // The tag is hidden only once the phone passes, which clears an error left from an
                // earlier attempt.
                OwnerTagVisible = false;
            }
            #endregion   

            #region 第一个联系人验证
            // The first section uses the same name and phone rules as the owner, and adds a
            // relation check at the end.
            if (FirstVisible)
            {
                if (String.IsNullOrEmpty(FirstOtherName))
                {
                    CoreMethods.DisplayAlert("", "请输入第一个其他联系人的姓名", "确定");
                    return false;
                }
                if (FirstOtherName.Trim().Length > 5)
                {
                    CoreMethods.DisplayAlert("", "第一个其他联系人的姓名不得超过5个中文字符", "确定");
                    return false;
                }
                if (FirstOtherName.Trim().Length == 0)
                {
                    CoreMethods.DisplayAlert("", "请输入第一个其他联系人的姓名", "确定");
                    FirstOtherName = "";
                    return false;
                }
                if (!UIFactory.IsMatchSearchStr(FirstOtherName))
                {
                    CoreMethods.DisplayAlert("", "第一个联系人的姓名不能输入特殊字符或空格", "确认");
                    return false;
                }
                if (String.IsNullOrEmpty(FirstOtherPhone))
                {
                    FirstTag = "请输入手机号";
                    FirstTagVisible = true;
                    return false;
                }
                if (!String.IsNullOrEmpty(FirstOtherPhone))
                {
                    if (FirstOtherPhone.Trim().Length != 11)
                    {
                        FirstTag = "手机号码必须11位";
                        FirstTagVisible = true;
                        return false;
                    }
                    FirstTagVisible = false;
                }
                // The relation is checked last, so name and phone errors are reported before a
                // missing relation.
                if (FirstIndex == -1)
                {
                    CoreMethods.DisplayAlert("", "请选择第一个其他联系人的关系", "确认");
                    return false;
                }
            }
            #endregion

            #region 第二个联系人验证
            // The second section repeats the first section's rules, using the Second fields and
            // tags.
            if (SecondVisible)
            {
                if (String.IsNullOrEmpty(SecondOtherName))
                {
                    CoreMethods.DisplayAlert("", "请输入第二个其他联系人的姓名", "确定");
                    return false;
                }
                if (SecondOtherName.Trim().Length > 5)
                {
                    CoreMethods.DisplayAlert("", "第二个其他联系人的姓名不得超过5个中文字符", "确定");
                    return false;
                }
                if (SecondOtherName.Trim().Length == 0)
                {
                    CoreMethods.DisplayAlert("", "请输入第二个其他联系人的姓名", "确定");
                    SecondOtherName = "";
                    return false;
                }
                if (!UIFactory.IsMatchSearchStr(SecondOtherName))
                {
                    CoreMethods.DisplayAlert("", "第二个联系人的姓名不能输入特殊字符或空格", "确认");
                    return false;
                }
                if (String.IsNullOrEmpty(SecondOtherPhone))
                {
                    SecondTag =  "请输入手机号";
                    SecondTagVisible = true;
                    return false;
                }
                if (!String.IsNullOrEmpty(SecondOtherPhone))
                {
                    if (SecondOtherPhone.Trim().Length != 11)
                    {
                        SecondTag =  "手机号码必须11位";
                        SecondTagVisible = true;
                        return false;
                    }
                    SecondTagVisible = false;
                }
                // Like the first section, a missing relation is reported only after the name and
                // phone pass.
                if (SecondIndex == -1)
                {
                    CoreMethods.DisplayAlert("", "请选择第二个其他联系人的关系", "确认");
                    return false;
                }
            }
            #endregion
            // Reached only when every visible section passed. The owner's relation index is still
            // checked later in GoSucess.
            return true;
        }

        /// <summary>
        /// Receives the contact handed back to this page. Only the first flag found true is used,
        /// and hyphens are removed from the phone. For example, "138-0013-8000" becomes
        /// "13800138000", which then passes the 11-character check.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            var result = returnedData as ContactsModel;
            if (_ownerClick) {

                OwnerName = result.NameStr;
                OwnerPhone = result.TelPhoneNumberStr.Replace("-","");
                return;
            }
            if (_firstClick) {
                FirstOtherName = result.NameStr;
                FirstOtherPhone = result.TelPhoneNumberStr.Replace("-","");
                return;
            }
            if (_secondClick) {
                SecondOtherName = result.NameStr;
                SecondOtherPhone = result.TelPhoneNumberStr.Replace("-","");
                return;
            }   
        }
        #region  下拉框 的实体类型
        /// <summary>
        /// Pairs a relation key with its display text. ID is nullable and goes into
        /// BizContactor.Relation unchanged.
        /// </summary>
        public class PickerData
        {
            public int? ID { get; set; }
            public string Name { get; set; }
        }
        #endregion

        #region 联系电错误提示
        /// <summary>
        /// Inline phone error text, set by Check_InputMsgIsOK to either an empty-phone or a
        /// wrong-length message. It is displayed only while OwnerTagVisible is true.
        /// </summary>
        private string ownerTag;

        public string OwnerTag
        {
            get { return ownerTag; }
            set
            {
                if (ownerTag == value)
                    return;
                ownerTag = value;
                RaisePropertyChanged("OwnerTag");
            }
        }

        /// <summary>
        /// Error text for the first other contact's phone, with the same two messages as OwnerTag.
        /// </summary>
        private string firstTag;

        public string FirstTag
        {
            get { return firstTag; }
            set
            {
                if (firstTag == value)
                    return;
                firstTag = value;
                RaisePropertyChanged("FirstTag");
            }
        }

        /// <summary>
        /// Error text for the second other contact's phone; it is shown only while SecondTagVisible
        /// is true.
        /// </summary>
        private string secondTag;

        public string SecondTag
        {
            get { return secondTag; }
            set
            {
                if (secondTag == value)
                    return;
                secondTag = value;
                RaisePropertyChanged("SecondTag");
            }
        }
        #endregion

        #region 手机号码错误提示
        /// <summary>
        /// The constructor sets this false. Check_InputMsgIsOK sets it true when the phone fails
        /// and false when it passes.
        /// </summary>
        private bool ownerTagVisible;

        public bool OwnerTagVisible
        {
            get { return ownerTagVisible; }
            set
            {
                if (ownerTagVisible == value)
                    return;
                ownerTagVisible = value;
                RaisePropertyChanged("OwnerTagVisible");
            }
        }

        /// <summary>
        /// Toggled only while the first section is visible. Hiding the section does not reset it.
        /// </summary>
        private bool firstTagVisible;

        public bool FirstTagVisible
        {
            get { return firstTagVisible; }
            set
            {
                if (firstTagVisible == value)
                    return;
                firstTagVisible = value;
                RaisePropertyChanged("FirstTagVisible");
            }
        }

        /// <summary>
        /// Set true by a failing second phone and false by a passing one during validation.
        /// </summary>
        private bool secondTagVisible;

        public bool SecondTagVisible
        {
            get { return secondTagVisible; }
            set
            {
                if (secondTagVisible == value)
                    return;
                secondTagVisible = value;
                RaisePropertyChanged("SecondTagVisible");
            }
        }
        #endregion

        #region 手机标签错误提示
        private string ownerMobileTag;

        public string OwnerMobileTag
        {
            get { return ownerMobileTag; }
            set
            {
                if (ownerMobileTag == value)
                    return;
                ownerMobileTag = value;
                RaisePropertyChanged("OwnerMobileTag");
            }
        }

        private string firstMobileTag;

        public string FirstMobileTag
        {
            get { return firstMobileTag; }
            set
            {
                if (firstMobileTag == value)
                    return;
                firstMobileTag = value;
                RaisePropertyChanged("FirstMobileTag");
            }
        }

        private string secondMobileTag;

        public string SecondMobileTag
        {
            get { return secondMobileTag; }
            set
            {
                if (secondMobileTag == value)
                    return;
                secondMobileTag = value;
                RaisePropertyChanged("SecondMobileTag");
            }
        }
        #endregion

        #region 手机标签错误提示可见性
        private bool ownerMobileTagVisible;

        public bool OwnerMobileTagVisible
        {
            get { return ownerMobileTagVisible; }
            set
            {
                if (ownerMobileTagVisible == value)
                    return;
                ownerMobileTagVisible = value;
                RaisePropertyChanged("OwnerMobileTagVisible");
            }
        }

        private bool firstMobileTagVisible;

        public bool FirstMobileTagVisible
        {
            get { return firstMobileTagVisible; }
            set
            {
                if (firstMobileTagVisible == value)
                    return;
                firstMobileTagVisible = value;
                RaisePropertyChanged("FirstMobileTagVisible");
            }
        }

        private bool secondMobileTagVisible;

        public bool SecondMobileTagVisible
        {
            get { return secondMobileTagVisible; }
            set
            {
                if (secondMobileTagVisible == value)
                    return;
                secondMobileTagVisible = value;
                RaisePropertyChanged("SecondMobileTagVisible");
            }
        }
        #endregion
    }
}
