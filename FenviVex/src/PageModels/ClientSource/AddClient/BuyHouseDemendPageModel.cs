/*
 * Page model for a form that records what a client wants to buy or rent, and sends it as a new
 * customer. Init receives a ClientModel, fills each picker list from its ClientDictionary, and
 * pre-fills the form from its ClientSource through SetData. Room, living-room and toilet ranges
 * share one two-column popup: a Selected* command fills LeftList and RightList and records which
 * range is open in _selectedIndex, and OK reads the chosen pair back. GoLoaction and GoAddNote
 * push child pages that share the same _clientModel, and their results come back through
 * ReverseInit. Save runs Check, copies the form into ClientSource, calls AddCustomer and, on
 * success, opens a buy or rent detail page.
 */
namespace FenviVex.PageModels.ClientSource.AddClient {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Acr.UserDialogs;
    using FreshMvvm;
    using FenviVex.Common;
    using FenviVex.Models;
    using FenviVex.Models.ClientSource.AddClient;
    using FenviVex.Models.HouseSourceModel.AddNewHouse;
    using FenviVex.Services;
    using FenviVex.Services.ClientSource;
    using Xamarin.Forms;

    /// <summary>
    /// Commands and lookups read _clientModel without a null check, so Save, GoLoaction, GoAddNote
    /// and ReverseInit depend on Init having received a non-null ClientModel first.
    /// </summary>
    public class BuyHouseDemendPageModel : BasePageModel {
        /// <summary>
        /// The pickers, the district page and the note page all work on this one instance; Save
        /// writes the final form values into its ClientSource before sending it.
        /// </summary>
        ClientModel _clientModel;

        /// <summary>
        /// Save uses this service only for the AddCustomer call.
        /// </summary>
        IClientSourceServices _clientService;

        /// <summary>
        /// Backing field for the popup title; each Selected* command sets it for the range it
        /// opens.
        /// </summary>
        string tiplabel;

        public string Tiplabel {
            get { return tiplabel; }
            set { 
				// The ordinal comparison skips the change notification when the text has not
				// changed. Every string property in this class uses this same guard.
				if(string.Equals(tiplabel, value, StringComparison.Ordinal))
					return;

                tiplabel = value; 
                RaisePropertyChanged ("Tiplabel");
            }
        }

        string pricestr;

        /// <summary>
        /// This is the unit text shown beside the price. BuyCheck, RentalCheck and SetData set it;
        /// the constructor does not, so it stays null until one of those runs.
        /// </summary>
        public string PriceStr {
            get { return pricestr; }
            set { 
				if(string.Equals(pricestr, value, StringComparison.Ordinal))
					return;

                pricestr = value; 
                RaisePropertyChanged ("PriceStr");
            }
        }

        Command goaddnote;

        public Command GoAddNoteCommand {
            get { return goaddnote; }
            set { 
                // Each command is created once in the constructor, so this guard only matters if a
                // command is replaced from outside.
                if (object.Equals (goaddnote, value))
                    return;
                goaddnote = value; 
                RaisePropertyChanged ("GoAddNoteCommand");
            }
        }

        Command goloctioncommand;

        /// <summary>
        /// The view binds to this property, which runs the GoLoaction method.
        /// </summary>
        public Command GoLoacation {
            get { return goloctioncommand; }
            set { 
                if (object.Equals (goloctioncommand, value))
                    return;
                goloctioncommand = value; 
                RaisePropertyChanged ("GoLoacation");
            }
        }

        Command savecommand;

        public Command SaveCommand {
            get { return savecommand; }
            set { 
                if (object.Equals (savecommand, value))
                    return;
                savecommand = value; 
                RaisePropertyChanged ("SaveCommand");
            }
        }

        string location;

        /// <summary>
        /// Holds the district and area summary. It starts as the placeholder text and is replaced
        /// by SetData from _clientModel.Location or by ReverseInit after the district page returns.
        /// </summary>
        public string Location {
            get { return location; }
            set { 
				if(string.Equals(location, value, StringComparison.Ordinal))
					return;

                location = value; 
                RaisePropertyChanged ("Location");
            }
        }

        /// <summary>
        /// Each string list below holds the display values of one ClientDictionary list, in the
        /// same order, so the matching Index property can index that dictionary list directly in
        /// Save.
        /// </summary>
        ObservableCollection<string> _decoration;

        public ObservableCollection<string> Decoration {
            get { return _decoration; }
            set { 
                if (object.Equals (_decoration, value))
                    return;
                _decoration = value; 
                RaisePropertyChanged ("Decoration");
            }
        }

        int decorationIndex = 0;

        /// <summary>
        /// Zero selects the first entry. SetData can set it to -1, because IndexOf returns -1 when
        /// the name is not found in Decoration.
        /// </summary>
        public int DecorationIndex {
            get { return decorationIndex; }
            set {

                if (decorationIndex == value)
                    return;

                decorationIndex = value; 
                RaisePropertyChanged ("DecorationIndex");
            }
        }

        /// <summary>
        /// Only read in Save when BizRealtyType is 1301, together with Decoration.
        /// </summary>
        ObservableCollection<string> _toward;

        public ObservableCollection<string> Toward {
            get { return _toward; }
            set { 
                if (object.Equals (_toward, value))
                    return;
                _toward = value; 
                RaisePropertyChanged ("Toward");
            }
        }

        int towardIndex = 0;

        public int TowardIndex {
            get { return towardIndex; }
            set {

                if (towardIndex == value)
                    return;

                towardIndex = value; 
                RaisePropertyChanged ("TowardIndex");
            }
        }

        ObservableCollection<string> _statu;

        public ObservableCollection<string> Statu {
            get { return _statu; }
            set { 
                if (object.Equals (_statu, value))
                    return;
                _statu = value; 
                RaisePropertyChanged ("Statu");
            }
        }

        int statuIndex = 0;

        public int StatuIndex {
            get { return statuIndex; }
            set {

                if (statuIndex == value)
                    return;

                statuIndex = value; 
                RaisePropertyChanged ("StatuIndex");
            }
        }

        /// <summary>
        /// Filled from publicCustomerType; Save maps PublicCustomerIndex back into the same list
        /// for every realty type.
        /// </summary>
        ObservableCollection<string> _publiccustomer;

        public ObservableCollection<string> PublicCustomer {
            get { return _publiccustomer; }
            set { 
                if (object.Equals (_publiccustomer, value))
                    return;
                _publiccustomer = value; 
                RaisePropertyChanged ("PublicCustomer");
            }
        }

        int publiccustomerIndex = 0;

        public int PublicCustomerIndex {
            get { return publiccustomerIndex; }
            set {

                if (publiccustomerIndex == value)
                    return;

                publiccustomerIndex = value; 
                RaisePropertyChanged ("PublicCustomerIndex");
            }
        }

        ObservableCollection<string> _clientlevel;

        public ObservableCollection<string> ClientLevel {
            get { return _clientlevel; }
            set { 
                if (object.Equals (_clientlevel, value))
                    return;
                _clientlevel = value; 
                RaisePropertyChanged ("ClientLevel");
            }
        }

        int clientlevelIndex = 0;

        public int ClientLevelIndex {
            get { return clientlevelIndex; }
            set {

                if (clientlevelIndex == value)
                    return;

                clientlevelIndex = value; 
                RaisePropertyChanged ("ClientLevelIndex");
            }
        }

        ObservableCollection<string> _source;

        public ObservableCollection<string> Source {
            get { return _source; }
            set { 
                if (object.Equals (_source, value))
                    return;
                _source = value; 
                RaisePropertyChanged ("Source");
            }
        }

        int sourceIndex = 0;

        public int SourceIndex {
            get { return sourceIndex; }
            set {

                if (sourceIndex == value)
                    return;

                sourceIndex = value; 
                RaisePropertyChanged ("SourceIndex");
            }
        }

        ObservableCollection<string> _paytype;

        public ObservableCollection<string> PayType {
            get { return _paytype; }
            set { 
                if (object.Equals (_paytype, value))
                    return;
                _paytype = value; 
                RaisePropertyChanged ("PayType");
            }
        }

        int paytypeIndex = 0;

        public int PayTypeIndex {
            get { return paytypeIndex; }
            set {

                if (paytypeIndex == value)
                    return;

                paytypeIndex = value; 
                RaisePropertyChanged ("PayTypeIndex");
            }
        }

        ObservableCollection<string> _usetype;

        public ObservableCollection<string> UseType {
            get { return _usetype; }
            set { 
                if (object.Equals (_usetype, value))
                    return;
                _usetype = value; 
                RaisePropertyChanged ("UseType");
            }
        }

        int usetypeIndex = 0;

        public int UseTypeIndex {
            get { return usetypeIndex; }
            set {

                if (usetypeIndex == value)
                    return;

                usetypeIndex = value; 
                RaisePropertyChanged ("UseTypeIndex");
            }
        }
        /// <summary>
        /// Only read in Save and SetData when BizRealtyType is 1302. There its key is kept in
        /// ShopTradeID as a string.
        /// </summary>
        ObservableCollection<string> _trade;

        public ObservableCollection<string> Trade {
            get { return _trade; }
            set { 
                if (object.Equals (_trade, value))
                    return;
                _trade = value; 
                RaisePropertyChanged ("Trade");
            }
        }

        int tradeIndex = 0;

        public int TradeIndex {
            get { return tradeIndex; }
            set {

                if (tradeIndex == value)
                    return;

                tradeIndex = value; 
                RaisePropertyChanged ("TradeIndex");
            }
        }

        string housetype;

        /// <summary>
        /// Set in Init from BizRealtyType and UseType; nothing else in this class changes it.
        /// </summary>
        public string HouseType {
            get { return housetype; }
            set { 
				if(string.Equals(housetype, value, StringComparison.Ordinal))
					return;

                housetype = value; 
                RaisePropertyChanged ("HouseType");
            }
        }

        private bool _housevisible;

        /// <summary>
        /// Init sets this to true only for BizRealtyType 1301, and sets ShopVisible to true only
        /// for 1302. Any other type hides both groups.
        /// </summary>
        public bool HouseVisible {
            get { return _housevisible; }
            set { 
                if (_housevisible == value)
                    return;

                _housevisible = value; 
                RaisePropertyChanged ("HouseVisible");
            }
        }
        private bool _shopvisible;

        public bool ShopVisible {
            get { return _shopvisible; }
            set { 
                if (_shopvisible == value)
                    return;

                _shopvisible = value; 
                RaisePropertyChanged ("ShopVisible");
            }
        }

        /// <summary>
        /// Left column of the range popup; OK takes the range start from the item selected here.
        /// SelectedRoom, SelectedLiving and SelectedToilet clear and rebuild it each time the popup
        /// opens.
        /// </summary>
        ObservableCollection<PivotItemModel> leftlist;

        public ObservableCollection<PivotItemModel> LeftList {
            get { return leftlist; }
            set { 
                if (object.Equals (leftlist, value))
                    return;
                leftlist = value; 
                RaisePropertyChanged ("LeftList");
            }
        }
        /// <summary>
        /// Right column of the range popup; OK takes the range end from the item selected here.
        /// </summary>
        ObservableCollection<PivotItemModel> rightlist;

        public ObservableCollection<PivotItemModel> RightList {
            get { return rightlist; }
            set { 
                if (object.Equals (rightlist, value))
                    return;
                rightlist = value; 
                RaisePropertyChanged ("RightList");
            }
        }

        Command roomselectedcommand;

        public Command RoomSelected {
            get { return roomselectedcommand; }
            set { 
                if (object.Equals (roomselectedcommand, value))
                    return;
                roomselectedcommand = value; 
                RaisePropertyChanged ("RoomSelected");
            }
        }
        Command livingselectedcommand;

        public Command LivingSelected {
            get { return livingselectedcommand; }
            set { 
                if (object.Equals (livingselectedcommand, value))
                    return;
                livingselectedcommand = value; 
                RaisePropertyChanged ("LivingSelected");
            }
        }

        Command toiletselectedcommand;

        public Command ToileSelected {
            get { return toiletselectedcommand; }
            set { 
                if (object.Equals (toiletselectedcommand, value))
                    return;
                toiletselectedcommand = value; 
                RaisePropertyChanged ("ToileSelected");
            }
        }

        /// <summary>
        /// Confirms the popup selection through OK. CancelCommand only hides the popup and keeps
        /// the previous range.
        /// </summary>
        Command okcommand;

        public Command OKCommand {
            get { return okcommand; }
            set { 
                if (object.Equals (okcommand, value))
                    return;
                okcommand = value; 
                RaisePropertyChanged ("OKCommand");
            }
        }
        Command cancecommand;

        public Command CancelCommand {
            get { return cancecommand; }
            set { 
                if (object.Equals (cancecommand, value))
                    return;
                cancecommand = value; 
                RaisePropertyChanged ("CancelCommand");
            }
        }

        private bool selectedvisible;

        /// <summary>
        /// Controls whether the range popup is shown. The Selected* commands set it to true after
        /// filling the columns; OK and Cancel set it to false.
        /// </summary>
        public bool SelectedVisible {
            get { return selectedvisible; }
            set { 
                if (selectedvisible == value)
                    return;

                selectedvisible = value; 
                RaisePropertyChanged ("SelectedVisible");
            }
        }

        private int roomstart;

        /// <summary>
        /// The start and end values for rooms, living rooms and toilets default to 0. Save copies
        /// all six into ClientSource whether or not the user has opened the popup.
        /// </summary>
        public int RoomStart {
            get { return roomstart; }
            set { 
                if (roomstart == value)
                    return;

                roomstart = value; 
                RaisePropertyChanged ("RoomStart");
            }
        }

        private int roomend;

        public int RoomEnd {
            get { return roomend; }
            set { 
                if (roomend == value)
                    return;

                roomend = value; 
                RaisePropertyChanged ("RoomEnd");
            }
        }

        private int _livingstart;

        public int LivingStart {
            get { return _livingstart; }
            set { 
                if (_livingstart == value)
                    return;

                _livingstart = value; 
                RaisePropertyChanged ("LivingStart");
            }
        }

        private int _livingend;

        public int LivingEnd {
            get { return _livingend; }
            set { 
                if (_livingend == value)
                    return;

                _livingend = value; 
                RaisePropertyChanged ("LivingEnd");
            }
        }

        private int _toiletstart;

        public int ToiletStart {
            get { return _toiletstart; }
            set { 
                if (_toiletstart == value)
                    return;

                _toiletstart = value; 
                RaisePropertyChanged ("ToiletStart");
            }
        }

        private int _toiletend;

        public int ToiletEnd {
            get { return _toiletend; }
            set { 
                if (_toiletend == value)
                    return;

                _toiletend = value; 
                RaisePropertyChanged ("ToiletEnd");
            }
        }

        private string _roomlable;

        /// <summary>
        /// Shows a chosen range as "start-end". Check compares RoomLable against its initial text
        /// and "0-0" to decide whether a valid room range was set.
        /// </summary>
        public string RoomLable {
            get { return _roomlable; }
            set { 
				if(string.Equals(_roomlable, value, StringComparison.Ordinal))
					return;

                _roomlable = value; 
                RaisePropertyChanged ("RoomLable");
            }
        }

        private string _livinglable;

        public string LivingLable {
            get { return _livinglable; }
            set { 
				if(string.Equals(_livinglable, value, StringComparison.Ordinal))
					return;

                _livinglable = value; 
                RaisePropertyChanged ("LivingLable");
            }
        }

        private string _toilelable;

        public string ToileLable {
            get { return _toilelable; }
            set { 
				if(string.Equals(_toilelable, value, StringComparison.Ordinal))
					return;

                _toilelable = value; 
                RaisePropertyChanged ("ToileLable");
            }
        }

        private Color arealabcolor;
        /// <summary>
        /// Set once in the constructor and not changed anywhere else in this class.
        /// </summary>
        public Color areaLabCololr {
            get { return arealabcolor; }
            set {
                if (Equals (arealabcolor, value))
                    return;

                arealabcolor = value;
                RaisePropertyChanged ("areaLabCololr");
            }
        }

        private Color pricelabcolor;
        public Color priceLabColor {
            get { return pricelabcolor; }
            set {
                if (Equals (pricelabcolor, value))
                    return;

                pricelabcolor = value;
                RaisePropertyChanged ("priceLabColor");
            }
        }

        private string _arealow;

        /// <summary>
        /// The area and price bounds are free text. Check only makes sure they are not empty, and
        /// Save parses them with Double.Parse, so text that is not a number ends in Save's catch
        /// block.
        /// </summary>
        public string AreaLow {
            get { return _arealow; }
            set { 
				if(string.Equals(_arealow, value, StringComparison.Ordinal))
					return;

                _arealow = value; 
                RaisePropertyChanged ("AreaLow");
            }
        }

        private string _areahigh;

        public string AreaHigh {
            get { return _areahigh; }
            set { 
				if(string.Equals(_areahigh, value, StringComparison.Ordinal))
					return;

                _areahigh = value; 
                RaisePropertyChanged ("AreaHigh");
            }
        }

        private string _pricelow;

        public string PriceLow {
            get { return _pricelow; }
            set { 
				if(string.Equals(_pricelow, value, StringComparison.Ordinal))
					return;

                _pricelow = value; 
                RaisePropertyChanged ("PriceLow");
            }
        }

        private string _pricehigh;

        public string PriceHigh {
            get { return _pricehigh; }
            set { 
				if(string.Equals(_pricehigh, value, StringComparison.Ordinal))
					return;

                _pricehigh = value; 
                RaisePropertyChanged ("PriceHigh");
            }
        }

        private bool _buychecked;

        /// <summary>
        /// BuyCheck, RentalCheck and SetData always set BuyChecked and RentalChecked as a pair with
        /// opposite values. Save maps BuyChecked to TradeType 1 and anything else to 0.
        /// </summary>
        public bool BuyChecked {
            get { return _buychecked; }
            set { 
                if (_buychecked == value)
                    return;

                _buychecked = value; 
                RaisePropertyChanged ("BuyChecked");
            }
        }

        private bool _rentalchecked;

        public bool RentalChecked {
            get { return _rentalchecked; }
            set { 
                if (_rentalchecked == value)
                    return;

                _rentalchecked = value; 
                RaisePropertyChanged ("RentalChecked");
            }
        }

        private string _pricelabel;

        /// <summary>
        /// Caption shown above the price fields. It changes with the trade mode.
        /// </summary>
        public string PriceLabel {
            get { return _pricelabel; }
            set { 
				if(string.Equals(_pricelabel, value, StringComparison.Ordinal))
					return;

                _pricelabel = value; 
                RaisePropertyChanged ("PriceLabel");
            }
        }

        Command buycommand;

        public Command BuyCommand {
            get { return buycommand; }
            set { 
                if (object.Equals (buycommand, value))
                    return;
                buycommand = value; 
                RaisePropertyChanged ("BuyCommand");
            }
        }
        Command rentalcommand;

        public Command RentalCommand {
            get { return rentalcommand; }
            set { 
                if (object.Equals (rentalcommand, value))
                    return;
                rentalcommand = value; 
                RaisePropertyChanged ("RentalCommand");
            }
        }

        string note;

        /// <summary>
        /// SetData puts a placeholder here when the model has no memo. Save copies Note into Memo
        /// only when it differs from that placeholder.
        /// </summary>
        public string Note {
            get { return note; }
            set { 
				if(string.Equals(note, value, StringComparison.Ordinal))
					return;

                note = value; 
                RaisePropertyChanged ("Note");
            }
        }

        /// <summary>
        /// Sets up defaults and creates every command before FreshMvvm calls Init. Init's SetData
        /// may then replace these defaults with stored values.
        /// </summary>
        public BuyHouseDemendPageModel (IClientSourceServices clientService)
        { 
            areaLabCololr = Color.FromHex ("#333333");
            priceLabColor = Color.FromHex ("#333333");
            // Buy mode is the default, so a model without a TradeType keeps the buy labels.
            // PriceStr is still left unset at this point.
            BuyChecked = true;
            RentalChecked = false;
            PriceLabel = "价格";
            BuyCommand = new Command (BuyCheck);
            RentalCommand = new Command (RentalCheck);
            RoomLable = "请选择";
            LivingLable = "请选择";
            ToileLable = "请选择";
            LeftList = new ObservableCollection<PivotItemModel> ();
            RightList = new ObservableCollection<PivotItemModel> ();
            _clientService = clientService;
            // The same placeholder is restored by ReverseInit when the district page returns no
            // district that has areas.
            Location = "最多选择六个片区";
            GoAddNoteCommand = new Command (GoAddNote);
            GoLoacation = new Command (GoLoaction);
            SaveCommand = new Command (Save);
            RoomSelected = new Command (SelectedRoom);
            LivingSelected = new Command (SelectedLiving);
            ToileSelected = new Command (SelectedToilet);
            OKCommand = new Command (OK);
            CancelCommand = new Command (Cancel);
            // These values equal the field initializers, so each setter returns early and raises
            // no notification.
            DecorationIndex = 0;
            PayTypeIndex = 0;
            PublicCustomerIndex = 0;
            SourceIndex = 0;
            ClientLevelIndex = 0;
            StatuIndex = 0;
            UseTypeIndex = 0;
            TradeIndex = 0;
        }

        /// <summary>
        /// Switches the form to rental mode and changes the price caption and unit. The price text
        /// already typed in is kept.
        /// </summary>
        void RentalCheck(object obj){
            RentalChecked = true;
            BuyChecked = false;
            PriceLabel = "租金"; 
            PriceStr = "元/月"; 
        }

        /// <summary>
        /// Switches the form back to buy mode. Its caption and unit match the defaults and the
        /// TradeType 1 branch of SetData.
        /// </summary>
        void BuyCheck(object obj){
            RentalChecked = false;
            BuyChecked = true;
            PriceLabel = "价格"; 
            PriceStr = "万"; 
        }

        void Cancel(object obj){
            SelectedVisible = false;
        }

        /// <summary>
        /// Reads the popup selection and writes it into the range that _selectedIndex points to. It
        /// only changes a range when both columns have a selected item; otherwise the old range
        /// stays.
        /// </summary>
        void OK(object obj){
            SelectedVisible = false; 
            // With several items flagged, the first flagged item in each column wins. Start is not
            // checked against end, so picking 5 on the left and 3 on the right stores 5-3.
            if (LeftList.Any (x => x.IsSelected)) {
                if (RightList.Any (x => x.IsSelected)) {
                    if (_selectedIndex == 0) {
                        // Example: after opening the room popup, picking 2 on the left and 4 on
                        // the right gives RoomStart 2, RoomEnd 4 and RoomLable "2-4".
                        RoomStart = LeftList.Where (x => x.IsSelected).FirstOrDefault ().Id.Value;
                        RoomEnd = RightList.Where (x => x.IsSelected).FirstOrDefault ().Id.Value;
                        RoomLable = string.Format ("{0}-{1}",RoomStart ,RoomEnd);
                    }
                    if (_selectedIndex == 1) {
                        LivingStart = LeftList.Where (x => x.IsSelected).FirstOrDefault ().Id.Value;
                        LivingEnd = RightList.Where (x => x.IsSelected).FirstOrDefault ().Id.Value;
                        LivingLable = string.Format ("{0}-{1}", LivingStart, LivingEnd);
                    }
                    if (_selectedIndex == 2) {
                        ToiletStart = LeftList.Where (x => x.IsSelected).FirstOrDefault ().Id.Value;
                        ToiletEnd = RightList.Where (x => x.IsSelected).FirstOrDefault ().Id.Value;
                        ToileLable = string.Format ("{0}-{1}", ToiletStart, ToiletEnd);
                    }
                }
            }
        }

        /// <summary>
        /// Shows which range the popup is editing: 0 is rooms, 1 is living rooms, 2 is toilets. The
        /// Selected* command that opens the popup sets it, and OK reads it.
        /// </summary>
        int _selectedIndex;

        /// <summary>
        /// Opens the popup for the room range. Both columns are cleared and rebuilt with new items,
        /// so earlier selections are not kept and reopening does not add duplicates.
        /// </summary>
        void SelectedRoom(object obj){
            Tiplabel = "室";
            LeftList.Clear ();
            RightList.Clear ();
            _selectedIndex = 0;
            // Room values run from 1 to 9, so a room range can never start at 0.
            for (int i = 1; i < 10; i++) {
                LeftList.Add (new PivotItemModel { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
                RightList.Add (new PivotItemModel { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
            }
            SelectedVisible = true;
        }

        void SelectedLiving(object obj){
            Tiplabel = "厅";
            LeftList.Clear ();
            RightList.Clear ();
            _selectedIndex = 1;
            // Living-room values run from 0 to 9, ten options in all, so a range of zero is
            // allowed here.
            for (int i = 0; i <= 9; i++) {
                LeftList.Add (new PivotItemModel { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
                RightList.Add (new PivotItemModel { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
            }
            SelectedVisible = true;
        }

        void SelectedToilet(object obj){
            Tiplabel = "卫";
            LeftList.Clear ();
            RightList.Clear ();
            _selectedIndex = 2;
            // Toilet values also run from 0 to 9, the same as living rooms.
            for (int i = 0; i <= 9; i++) {
                LeftList.Add (new PivotItemModel { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
                RightList.Add (new PivotItemModel { Id = i, SelectedColor = UIFactory.COLOR_BLACK_FONTSIZE });
            }
            SelectedVisible = true;
        }

        /// <summary>
        /// Async void command handler. Any exception in it, including a failed parse or a failed
        /// service call, is caught below and shown as an alert.
        /// </summary>
        async void Save(object obj)
        {
            try
            {
                // Check shows its own toast when it fails, so Save then does nothing more.
                var canSave = Check();

                if (canSave)
                {
                    // Double.Parse uses the current culture. The parsed area values are written
                    // into the shared model before the range checks below run.
                    _clientModel.ClientSource.ReqAreaStart = Double.Parse(AreaLow);
                    _clientModel.ClientSource.ReqAreaEnd = Double.Parse(AreaHigh);
                    // Both branches send the same analytics event; they differ only in the
                    // TradeType they store.
                    if (BuyChecked)
                    {
                        _clientModel.ClientSource.TradeType = 1;
                        UmengAnalytics.TrackEvent("客源新增", null);
                    }
                    else
                    {
                        _clientModel.ClientSource.TradeType = 0;
                        UmengAnalytics.TrackEvent("客源新增", null);
                    }

                    if (_clientModel.ClientSource.TradeType == 1)
                    {
                        // The buy mode fills the sale price fields, and the rent mode fills the
                        // rent price fields. Only one pair is written on each save.
                        _clientModel.ClientSource.SalePriceStart = Double.Parse(PriceLow);
                        _clientModel.ClientSource.SalePriceEnd = Double.Parse(PriceHigh);

                        // Example: a low price of "300" and a high price of "200" raise the alert,
                        // clear PriceLow so it can be typed again, and stop before anything is
                        // sent.
                        if (_clientModel.ClientSource.SalePriceStart > _clientModel.ClientSource.SalePriceEnd)
                        {
                            HideBusyIndicator();
                            await CoreMethods.DisplayAlert("", "价格最小值不能大于最大值", "确认");
                            PriceLow = "";
                            return;
                        }
                    }
                    else
                    {
                        _clientModel.ClientSource.RentPriceStart = Double.Parse(PriceLow);
                        _clientModel.ClientSource.RentPriceEnd = Double.Parse(PriceHigh);
                        if (_clientModel.ClientSource.RentPriceStart > _clientModel.ClientSource.RentPriceEnd)
                        {
                            HideBusyIndicator();
                            CoreMethods.DisplayAlert("", "价格最小值不能大于最大值", "确认");
                            PriceLow = "";
                            return;
                        }
                    }

                    // If Note is empty or only the placeholder, Memo keeps whatever value the
                    // model already had, for example one set earlier by ReverseInit.
                    if (!string.IsNullOrEmpty(Note) && Note.Trim() != "选填")
                    {
                        _clientModel.ClientSource.Memo = Note;
                    }

                    // The area range is checked after the price range, so when both are reversed
                    // only the price alert appears.
                    if (_clientModel.ClientSource.ReqAreaStart > _clientModel.ClientSource.ReqAreaEnd)
                    {
                        CoreMethods.DisplayAlert("", "面积最小值不能大于最大值", "确认");
                        AreaLow = "";
                        return;
                    }

                    // Ranges the user never chose are sent as 0, because the properties keep their
                    // default value.
                    _clientModel.ClientSource.RoomNumStart = RoomStart;
                    _clientModel.ClientSource.RoomNumEnd = RoomEnd;
                    _clientModel.ClientSource.LivingRoomNumStart = LivingStart;
                    _clientModel.ClientSource.LivingRoomNumEnd = LivingEnd;
                    _clientModel.ClientSource.ToiletNumStart = ToiletStart;
                    _clientModel.ClientSource.ToiletNumEnd = ToiletEnd;

                    // Decoration and orientation are sent only for type 1301, and the shop trade
                    // only for 1302. The pickers map back to keys by position in the same
                    // dictionary lists that Init used to fill them.
                    if (_clientModel.ClientSource.BizRealtyType == 1301)
                    {
                        _clientModel.ClientSource.DecorationLevel = _clientModel.ClientDictionary.decorationLevel[DecorationIndex].key;
                        _clientModel.ClientSource.FaceOrientation = _clientModel.ClientDictionary.faceOrientation[TowardIndex].key;
                    }
                    else if (_clientModel.ClientSource.BizRealtyType == 1302)
                    {
                        _clientModel.ClientSource.ShopTradeID = _clientModel.ClientDictionary.shopTradeType[TradeIndex].key.ToString();
                        _clientModel.ClientSource.ShopTradeName = _clientModel.ClientDictionary.shopTradeType[TradeIndex].value;
                    }

                    // These six lookups run for every realty type. Each one uses its picker index
                    // as the position in the matching dictionary list.
                    _clientModel.ClientSource.CustomerStatus = _clientModel.ClientDictionary.customerStatus[StatuIndex].key;
                    _clientModel.ClientSource.PublicCustomerType = _clientModel.ClientDictionary.publicCustomerType[PublicCustomerIndex].key;
                    _clientModel.ClientSource.CustomerClass = _clientModel.ClientDictionary.customerClass[ClientLevelIndex].key;
                    _clientModel.ClientSource.SourceType = _clientModel.ClientDictionary.sourceType[SourceIndex].key;
                    _clientModel.ClientSource.PayType = _clientModel.ClientDictionary.payType[PayTypeIndex].key;
                    _clientModel.ClientSource.LiveStatus = _clientModel.ClientDictionary.liveStatus[UseTypeIndex].key;
                    // The busy indicator is shown only around the service call. The early returns
                    // above still call HideBusyIndicator, which is harmless whether or not it is
                    // showing.
                    ShowBusyIndicator("保存中");
                    ReturnResult result = await _clientService.AddCustomer(_clientModel.ClientSource);
                    // Success needs both IsOK and a non-null returnData. returnData is then parsed
                    // as the new customer's integer id.
                    if (result.returnData != null && result.IsOK)
                    {
                        HideBusyIndicator();
                        // The earlier pages of the add-client flow are removed from the navigation
                        // stack, so going back from the detail page skips them.
                        CoreMethods.RemoveFromNavigation<AddClientPageModel>(true);
                        CoreMethods.RemoveFromNavigation<BuildingTypePageModel>(true);
                        DetailInput input = new DetailInput();
                        input.CustomerId = int.Parse(result.returnData.ToString());
                        // TradeType was just set above, so .Value is safe for it. BizRealtyType
                        // must already have a value, set before this page opened.
                        input.RealtyType = _clientModel.ClientSource.BizRealtyType.Value;
                        input.UseType = _clientModel.ClientSource.UseType;
                        input.TradeType = _clientModel.ClientSource.TradeType.Value;
                        // TradeType 1 opens the buy detail page and 0 opens the rental detail
                        // page. Both receive the same DetailInput.
                        if(_clientModel.ClientSource.TradeType==1){
                            UmengAnalytics.TrackEvent("客源新增成功", null);
                            await CoreMethods.PushPageModel<BuyDetailPageModel>(input, false, Animate);
                        }else{
                            UmengAnalytics.TrackEvent("客源新增成功", null);
                            await CoreMethods.PushPageModel<RentalDetailPageModel>(input, false, Animate);
                        }
                        var keyvalues = new Dictionary<string, string>();
                        keyvalues.Add("触发时间",DateTime.Now.ToString());
                        UmengAnalytics.TrackEvent("客源新增成功", null);
                        // This page is removed only after the detail page has been pushed, and
                        // only on success.
                        CoreMethods.RemoveFromNavigation<BuyHouseDemendPageModel>(true);
                    }
                    else
                    {
                        // On failure the page stays open with all form values kept, so the user
                        // can correct them and save again.
                        HideBusyIndicator();
                        await CoreMethods.DisplayAlert("", result.errorMsg, "确认");
                    }

                }
            }
            catch (Exception ex)
            {
                HideBusyIndicator();
                CoreMethods.DisplayAlert("", ex.Message, "确认");
            }

        }

        /// <summary>
        /// Runs the checks in order and shows a toast for the first one that fails. DistrictIDs is
        /// only filled by ReverseInit after the district page returns, so a district must be chosen
        /// there first.
        /// </summary>
        bool Check(){
            if(string.IsNullOrEmpty(_clientModel.ClientSource.DistrictIDs)){ 
                ShowToactIndicator("请选择行政区");
                return false;
            }
            else if(string.IsNullOrEmpty(AreaLow)||string.IsNullOrEmpty(AreaHigh)){
                ShowToactIndicator("请输入面积最大值或最小值");
                return false;
            }else if(string.IsNullOrEmpty(PriceLow)||string.IsNullOrEmpty(PriceHigh)){
                ShowToactIndicator("请输入价格最大值或最小值");
                return false;
            }else if(_clientModel.ClientSource.BizRealtyType==1301){
                // A room label of "0-0" is rejected; it can only come from SetData, since the room
                // picker starts at 1. A living or toilet label of "0-0" passes.
                if(RoomLable=="请选择"||RoomLable=="0-0"||LivingLable=="请选择"||ToileLable=="请选择"){
                    ShowToactIndicator("请输入正确的室厅卫值");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Pushes the district picker with the shared model. Its result comes back through
        /// ReverseInit, which rebuilds the district and area fields.
        /// </summary>
        void GoLoaction(object obj){
            CoreMethods.PushPageModel<ChanceDistrictPageModel> (_clientModel, false, Animate);
        }

        /// <summary>
        /// Called by FreshMvvm with the data the previous page pushed; a ClientModel is expected.
        /// The picker lists are recreated on every call, so an Init with null data leaves them
        /// empty and _clientModel unset.
        /// </summary>
        public override void Init(object initData)
        {
            base.Init(initData);
            Decoration = new ObservableCollection<string> ();
            Toward = new ObservableCollection<string> ();
            Statu = new ObservableCollection<string> ();
            PublicCustomer = new ObservableCollection<string> ();
            ClientLevel = new ObservableCollection<string> ();
            Source = new ObservableCollection<string> ();
            PayType = new ObservableCollection<string> ();
            UseType = new ObservableCollection<string> ();
            Trade = new ObservableCollection<string> ();
            if (initData != null)
            {
                _clientModel = initData as ClientModel;
                if (_clientModel.ClientSource.BizRealtyType == 1301)
                {
                    HouseType = "住宅";
                    // A 1301 client with UseType 1 gets a different type label, but the same house
                    // fields stay visible.
                    if (_clientModel.ClientSource.UseType == 1)
                    {
                        HouseType = "别墅";
                    }
                    HouseVisible = true;
                    ShopVisible = false;
                }
                else if (_clientModel.ClientSource.BizRealtyType == 1302)
                {
                    HouseType = "商铺";
                    HouseVisible = false;
                    ShopVisible = true;
                }
                else
                {
                    HouseType = "写字楼";
                    HouseVisible = false;
                    ShopVisible = false;
                }
                // The lists are filled before SetData runs, because SetData finds picker positions
                // with IndexOf on these lists.
                foreach (var item in _clientModel.ClientDictionary.shopTradeType)
                {
                    Trade.Add(item.value);
                }
                foreach (var item in _clientModel.ClientDictionary.decorationLevel)
                {
                    Decoration.Add(item.value);
                }
                foreach (var item in _clientModel.ClientDictionary.faceOrientation)
                {
                    Toward.Add(item.value);
                }

                foreach (var item in _clientModel.ClientDictionary.customerStatus)
                {
                    Statu.Add(item.value);
                }

                foreach (var item in _clientModel.ClientDictionary.publicCustomerType)
                {
                    PublicCustomer.Add(item.value);
                }

                foreach (var item in _clientModel.ClientDictionary.customerClass)
                {
                    ClientLevel.Add(item.value);
                }

                foreach (var item in _clientModel.ClientDictionary.sourceType)
                {
                    Source.Add(item.value);
                }

                foreach (var item in _clientModel.ClientDictionary.payType)
                {
                    PayType.Add(item.value);
                }

                foreach (var item in _clientModel.ClientDictionary.liveStatus)
                {
                    UseType.Add(item.value);
                }

                SetData();

            }
        }

        /// <summary>
        /// Copies values already stored in ClientSource back into the form, so a model that was
        /// filled before shows those values again. A field with no stored value keeps its
        /// constructor default.
        /// </summary>
        void SetData(){
            var model = _clientModel.ClientSource; 
            // Without a TradeType, the buy-mode defaults from the constructor remain and PriceStr
            // stays unset.
            if (_clientModel.ClientSource.TradeType.HasValue) {
                if (_clientModel.ClientSource.TradeType == 1) {
                    PriceStr = "万";
                    PriceLabel = "价格";
                    BuyChecked = true;
                    RentalChecked = false;
                    // Stored doubles are turned into text with ToString. A whole number such as
                    // 150.0 shows as "150".
                    if (model.SalePriceStart.HasValue) {
                        PriceLow = model.SalePriceStart.Value.ToString ();
                    }
                    if (model.SalePriceEnd.HasValue) {
                        PriceHigh = model.SalePriceEnd.Value.ToString ();
                    }
                } else {
                    PriceStr = "元/月";
                    PriceLabel = "租价";
                    BuyChecked = false;
                    RentalChecked = true;
                    if (model.RentPriceStart.HasValue) {
                        PriceLow = model.RentPriceStart.Value.ToString ();
                    }
                    if (model.RentPriceEnd.HasValue) {
                        PriceHigh = model.RentPriceEnd.Value.ToString ();
                    }
                }
            }

            if (model.ReqAreaStart.HasValue) {
                AreaLow = model.ReqAreaStart.Value.ToString ();
            }
            if (model.ReqAreaEnd.HasValue) {
                AreaHigh = model.ReqAreaEnd.Value.ToString ();
            }
            if (!string.IsNullOrEmpty (_clientModel.Location)) {
                Location = _clientModel.Location;
            }
            // A range is shown only when both its start and end are stored. A half-filled range
            // keeps the initial label and a value of 0.
            if (model.RoomNumStart.HasValue) {
                if (model.RoomNumEnd.HasValue) {
                    RoomLable = string.Format ("{0}-{1}", model.RoomNumStart, model.RoomNumEnd);
                    RoomStart = model.RoomNumStart.Value;
                    RoomEnd = model.RoomNumEnd.Value;
                }
            }   
            if (model.LivingRoomNumStart.HasValue) {
                if (model.LivingRoomNumEnd.HasValue) {
                    LivingLable = string.Format ("{0}-{1}", model.LivingRoomNumStart, model.LivingRoomNumEnd);
                    LivingStart = model.LivingRoomNumStart.Value;
                    LivingEnd = model.LivingRoomNumEnd.Value;
                }
            }   
            if (model.ToiletNumStart.HasValue) {
                if (model.ToiletNumEnd.HasValue) {
                    ToileLable = string.Format ("{0}-{1}", model.ToiletNumStart, model.ToiletNumEnd);
                    ToiletStart = model.ToiletNumStart.Value;
                    ToiletEnd = model.ToiletNumEnd.Value;
                }
            }    
            if (_clientModel.ClientSource.BizRealtyType == 1301) {
                if (model.DecorationLevel.HasValue) {
                    // The stored key is turned into its display name, and the name's position in
                    // the display list becomes the picker index. If two entries share a display
                    // name, IndexOf returns the first one.
                    string name = _clientModel.ClientDictionary.decorationLevel.Where (x => x.key == model.DecorationLevel).FirstOrDefault().value;
                    DecorationIndex = Decoration.IndexOf (name);
                }
                if (model.FaceOrientation.HasValue) {
                    string name = _clientModel.ClientDictionary.faceOrientation.Where (x => x.key == model.FaceOrientation).FirstOrDefault().value;
                    TowardIndex = Toward.IndexOf (name);
                }
            } else if (_clientModel.ClientSource.BizRealtyType == 1302) {
                if (!string.IsNullOrEmpty (model.ShopTradeID)) {
                    // ShopTradeID holds the key as text, the same form Save writes with ToString,
                    // so it is parsed back to an int before matching.
                    string name = _clientModel.ClientDictionary.shopTradeType.Where (x => x.key == int.Parse (model.ShopTradeID)).FirstOrDefault ().value;
                    TradeIndex = Trade.IndexOf (name);
                }
            }
            if (model.CustomerStatus.HasValue) {
                string name = _clientModel.ClientDictionary.customerStatus.Where (x => x.key == model.CustomerStatus).FirstOrDefault().value;
                StatuIndex = Statu.IndexOf (name);
            }
            if (model.PublicCustomerType.HasValue) {
                string name = _clientModel.ClientDictionary.publicCustomerType.Where (x => x.key == model.PublicCustomerType).FirstOrDefault().value;
                PublicCustomerIndex = PublicCustomer.IndexOf (name);
            }
            if (model.CustomerClass.HasValue) {
                string name = _clientModel.ClientDictionary.customerClass.Where (x => x.key == model.CustomerClass).FirstOrDefault().value;
                ClientLevelIndex = ClientLevel.IndexOf (name);
            }
            if (model.SourceType.HasValue) {
                string name = _clientModel.ClientDictionary.sourceType.Where (x => x.key == model.SourceType).FirstOrDefault().value;
                SourceIndex = Source.IndexOf (name);
            }
            if (model.PayType.HasValue) {
                string name = _clientModel.ClientDictionary.payType.Where (x => x.key == model.PayType).FirstOrDefault().value;
                PayTypeIndex = PayType.IndexOf (name);
            }
            if (model.LiveStatus.HasValue) {
                string name = _clientModel.ClientDictionary.liveStatus.Where (x => x.key == model.LiveStatus).FirstOrDefault().value;
                UseTypeIndex = UseType.IndexOf (name);
            }
            // When there is no memo, Note gets the placeholder that Save later refuses to copy
            // back into Memo.
            if (!string.IsNullOrEmpty (_clientModel.ClientSource.Memo)) {
                Note = _clientModel.ClientSource.Memo;
            }else{
                Note="选填";
            }
        
        }

        /// <summary>
        /// Pushes the note page with the shared model. The note it returns is applied in
        /// ReverseInit.
        /// </summary>
        void GoAddNote(object obj){
            CoreMethods.PushPageModel<AddNotePageModel> (_clientModel, false, Animate);
        }

        /// <summary>
        /// Called by FreshMvvm when a page pushed from here pops with data. It applies a returned
        /// note and a returned district and area choice independently of each other.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            if (returnedData != null)
            {
                Models.ClientSource.AddClient.ReturnData data = returnedData as Models.ClientSource.AddClient.ReturnData;
                string resultStr = "";
                // An empty returned note leaves the current Note and Memo unchanged.
                if (!string.IsNullOrEmpty(data.Note))
                {
                    Note = data.Note;
                    _clientModel.ClientSource.Memo = Note;

                }
                // When a district result is present, all four id and name strings are cleared and
                // rebuilt from scratch, so an earlier choice never mixes with the new one.
                if (data.DistricAndArea != null)
                {
                    _clientModel.ClientSource.DistrictIDs = "";
                    _clientModel.ClientSource.DistrictNames = "";
                    _clientModel.ClientSource.AreaIDs = "";
                    _clientModel.ClientSource.AreaNames = "";
                    // Only districts that have at least one area are used; a district with no
                    // areas adds nothing to the id, name or summary strings.
                    for (int i = 0; i < data.DistricAndArea.Where(x=>x.AreaItem.Count>0).ToList().Count; i++)
                    {
                        var item = data.DistricAndArea.Where(x=>x.AreaItem.Count>0).ToList()[i];
                        if (item.AreaItem.Count != 0)
                        {
                            // The last kept district adds no trailing comma, so DistrictIDs
                            // becomes a list like "id1,id2".
                            if (i == data.DistricAndArea.Where(x=>x.AreaItem.Count>0).ToList().Count - 1)
                            {
                                _clientModel.ClientSource.DistrictIDs += item.DistrictID;
                                _clientModel.ClientSource.DistrictNames += item.DistrictName;

                            } 
                            else
                            {
                                _clientModel.ClientSource.DistrictIDs += item.DistrictID + ",";
                                _clientModel.ClientSource.DistrictNames += item.DistrictName + ",";
                            }
                            // The summary lists each district followed by "-", its areas joined by
                            // "/", and a comma between districts. Example: D1 with areas a and b,
                            // plus D2 with area c, gives "D1-a/b,D2-c", while AreaIDs becomes the
                            // ids of a, b and c joined by commas.
                            resultStr += string.Format("{0}-", item.DistrictName);
                            for (int j = 0; j < item.AreaItem.Count; j++)
                            {
                                // For the last area of a district, a comma is added only when more
                                // districts follow. This keeps AreaIDs and AreaNames as one
                                // comma-joined list across all districts.
                                if (j == item.AreaItem.Count - 1)
                                {
                                    if (i == data.DistricAndArea.Where(x=>x.AreaItem.Count>0).ToList().Count - 1)
                                    {
                                        resultStr += item.AreaItem[j].AreaName;
                                        _clientModel.ClientSource.AreaIDs += item.AreaItem[j].AreaID;
                                        _clientModel.ClientSource.AreaNames += item.AreaItem[j].AreaName;
                                    }
                                    else
                                    {
                                        resultStr += item.AreaItem[j].AreaName + ",";
                                        _clientModel.ClientSource.AreaIDs += item.AreaItem[j].AreaID + ",";
                                        _clientModel.ClientSource.AreaNames += item.AreaItem[j].AreaName + ",";
                                    }
                                }
                                else
                                {
                                    resultStr += item.AreaItem[j].AreaName + "/";
                                    _clientModel.ClientSource.AreaIDs += item.AreaItem[j].AreaID + ",";
                                    _clientModel.ClientSource.AreaNames += item.AreaItem[j].AreaName + ",";
                                }

                            }
                        }
                    }
                    // An empty DistrictIDs means no kept district, so the placeholder comes back
                    // and Check will ask for a district again.
                    if (string.IsNullOrEmpty(_clientModel.ClientSource.DistrictIDs))
                    {
                        Location = "最多选择六个片区";
                    }
                    else
                    {
                        
                        Location = resultStr;
                    }
                }
            }
            // This runs on every return, even one with no data, so SetData can later restore the
            // summary from the model.
            _clientModel.Location = Location;
        }
    }
}
