/*
 * Serves as the shared base page model for FreshMvvm pages. It exposes bindable flags for busy,
 * refresh, footer and title state, and its constructor resolves shared services from FreshIOC. It
 * also offers helpers for indicators, connectivity checks, runtime permission prompts, dialing,
 * contact loading, blob download, sharing and ad-link navigation. Init runs a network check every
 * time a page starts. Contacts flow through GoContactFunc, which runs CheckCantactsPermisson, then
 * GetContactsList, which fills the static BaseContactslist and has GetOrderList reorder it by the
 * pinyin tags from GetContactTagList, and finally pushes ContactsListPageModel. Because that list
 * is static, every page model shares it, and it is loaded again only while it is null or empty.
 */
using System;

using System.Text;

using Xamarin.Forms;

using FreshMvvm;

using System.Threading.Tasks;

using FenviVex.Services;

using FenviVex.PageModels;

using FenviVex.PageModels.News;

using FenviVex.PageModels.HouseSource;

using System.Collections.Generic;

using Acr.UserDialogs;

using Plugin.Media.Abstractions;


using System.Linq;

using FenviVex.Models;

using Microsoft.WindowsAzure.Storage;

using Microsoft.WindowsAzure.Storage.Auth;

using Microsoft.WindowsAzure.Storage.Blob;

using System.Net.NetworkInformation;

using FenviVex.Models.Comman;

using System.IO;


using System.ComponentModel;

using FenviVex.Services.Comman;

using Plugin.Permissions;

using Plugin.Permissions.Abstractions;

using Plugin.Media;

using System.Runtime.CompilerServices;

using Plugin.Contacts;

using FenviVex.Helpers;

namespace FenviVex.Common
{
	/// <summary>
	/// Derived page models inherit the bindable state and helpers below. Each property setter
	/// raises PropertyChanged only when the value actually changes, so bindings are not refreshed
	/// by repeated identical assignments.
	/// </summary>
	public class BasePageModel : FreshBasePageModel
	{
	    /// <summary>
	    /// RaisePropertyChanged(() => Prop): raises PropertyChanged for the property the expression names.
	    /// </summary>
	    protected void RaisePropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
	    {
	        // The cast requires the lambda body to be a plain member access, such as () =>
	        // PageBusy. Any other body, such as a method call or a conversion, throws
	        // InvalidCastException before any event is raised.
	        RaisePropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
	    }

	    /// <summary>
	    /// Written only by CheckCantactsPermisson, and read by GoContactFunc to decide whether to
	    /// load contacts.
	    /// </summary>
	    bool _ContactPermisson;

	    public bool ContactPermisson
	    {
	        get { return _ContactPermisson; }
	        private set
	        {
	            if (_ContactPermisson != value)
	            {
	                _ContactPermisson = value;
	                RaisePropertyChanged("ContactPermisson");
	            }
	        }
	    }

	    bool _ContactLoad;

	    /// <summary>
	    /// GetContactsList sets this to false when it starts and to true when it finishes without
	    /// an exception. That includes the case where the contacts plugin refused permission and
	    /// the list stayed empty.
	    /// </summary>
	    public bool ContactLoad
	    {
	        get { return _ContactLoad; }
	        private set
	        {
	            if (_ContactLoad != value)
	            {
	                _ContactLoad = value;
	                RaisePropertyChanged("ContactLoad");
	            }
	        }
	    }
	    /// <summary>
	    /// Static, so all page model instances share one list. GetContactsList replaces it with a
	    /// new empty list before loading, and GetOrderList then replaces it with the sorted copy.
	    /// </summary>
	    public static List<ContactsModel> BaseContactslist { get; private set; }

	    /// <summary>
	    /// Runs parallel to BaseContactslist: entry i holds the first-pinyin tag for contact i's
	    /// name, as built by GetContactTagList.
	    /// </summary>
	    List<string> _BaseTagList;

	    /// <summary>
	    /// 联系人标签列表
	    /// </summary>
	    /// <value>The base tag list.</value>
	    public List<string> BaseTagList
	    {
	        get { return _BaseTagList; }
	        private set
	        {
	            // This is reference equality, so only assigning a new list raises the event.
	            // Adding items to the existing list does not notify bindings.
	            if (!Equals(_BaseTagList, value))
	            {
	                _BaseTagList = value;
	                RaisePropertyChanged("BaseTagList");
	            }
	        }
	    }

	    bool _PageBusy = false;

    public bool PageBusy {
      get { return _PageBusy; }
      set
      {
          if (_PageBusy != value)
          {
              _PageBusy = value;
              RaisePropertyChanged("PageBusy");
          }
      }
    }

    bool _PageRefresh = false;

    public bool PageRefresh
    {
      get { return _PageRefresh; }
      set
      {
          if (_PageRefresh != value)
          {
              _PageRefresh = value;
              RaisePropertyChanged("PageRefresh");
          }
      }
    }

    bool _PageRefreshVisible = false;

    public bool PageRefreshVisible
    {
      get { return _PageRefreshVisible; }
      set
      {
          if (_PageRefreshVisible != value)
          {
              _PageRefreshVisible = value;
              RaisePropertyChanged("PageRefreshVisible");
          }
      }
    }

        bool isFooterShow;

        public bool IsFooterShow
        {
            get
            {
                return isFooterShow;
            }
            set
            {
                if (isFooterShow == value)
                    return;

                isFooterShow = value;
                RaisePropertyChanged("IsFooterShow");
            }
        }

        string footerLabel;

        public string FooterLabel
        {
            get
            {
                return footerLabel;
            }
            set
            {
                // The comparison is ordinal, and two nulls count as equal, so setting null twice
                // raises nothing.
                if (String.Equals(footerLabel, value, StringComparison.Ordinal))
                    return;

                footerLabel = value;
                RaisePropertyChanged("FooterLabel");
            }
        }


        bool _IsRefresh = false;

    public bool IsRefresh
    {
      get { return _IsRefresh; }
      set
      {
          if (_IsRefresh != value)
          {
              _IsRefresh = value;
              RaisePropertyChanged("IsRefresh");
          }
      }
    }

    /// <summary>
    /// The constructor resolves this. On iOS, CheckNetWork calls its CheckNetworkAsync, so it must
    /// not be null there.
    /// </summary>
    BasePageModel.IPageModelExtensionMethods _ExtMethods;

    public BasePageModel.IPageModelExtensionMethods ExtMethods
    {
      get { return _ExtMethods; }
      set
      {
          if (!Equals( _ExtMethods, value))
          {
              _ExtMethods = value;
              RaisePropertyChanged("ExtMethods");
          }
      }
    }

    /// <summary>
    /// The toast helpers check this for null and skip the toast silently when it is missing.
    /// </summary>
    IHUDProvider _hudProvider;

    public IHUDProvider HudProvider
    {
      get { return _hudProvider; }
      set
      {
          if (!Equals(_hudProvider, value))
          {
              _hudProvider = value;
              RaisePropertyChanged("HudProvider");
          }
      }
    }

        IDialer _callPhone;

        public IDialer CallPhone
        {
            get { return _callPhone; }
            set
            {
                if (!Equals(_callPhone, value))
                {
                    _callPhone = value;
                    RaisePropertyChanged("CallPhone");
                }
            }
        }

        bool isAnimate;

        public bool Animate
        {
            get { return isAnimate; }
            set
            {
                if (isAnimate != value)
                {
                    isAnimate = value;
                    RaisePropertyChanged("Animate");
                }
            }
        }

        IAnalyticsService _UmengAnalytics;

        public IAnalyticsService UmengAnalytics
        {
            get
            {
                return _UmengAnalytics;
            }

            set
            {
                if (!Equals(_UmengAnalytics, value))
                {
                    _UmengAnalytics = value;
                    RaisePropertyChanged("UmengAnalytics");
                }
            }
        }

        /// <summary>
        /// A public field rather than a property, so assigning it raises no change notification.
        /// GetContactTagList uses it to compute each contact's tag.
        /// </summary>
        public IFirstPinYinChar _FirstPinYin;

        bool _IsRightIconVisible;

        /// <summary>
        /// The constructor resolves this by the concrete MeService type rather than through
        /// IMeService.
        /// </summary>
        private IMeService _meService;
        /// <summary>
        /// Used by ShareUrl. It has no public accessor.
        /// </summary>
        private ISocialService shareSrevice;

        public bool RightIconVisible
        {
            get { return _IsRightIconVisible; }
            set
            {
                if (_IsRightIconVisible != value)
                {
                    _IsRightIconVisible = value;
                    RaisePropertyChanged("RightIconVisible");
                }
            }
        }

        Thickness _TitleMargin;

        public Thickness TitleMargin
        {
            get { return _TitleMargin; }
            set
            {
                if (!EqualityComparer<Thickness>.Default.Equals(_TitleMargin, value))
                {
                    _TitleMargin = value;
                    RaisePropertyChanged("TitleMargin");
                }
            }
        }

        IPlatformService platformService;

        /// <summary>
        /// The property name starts with an underscore and the backing field does not; change
        /// notification is raised under the property's own name "_platformService".
        /// </summary>
        public IPlatformService _platformService
        {
            get { return platformService; }
            set
            {
                if (!Equals(platformService, value))
                {
                    platformService = value;
                    RaisePropertyChanged("_platformService");
                }
            }
        }


        /// <summary>
        /// The result is discarded, so the check's only visible effect is the offline toast. A
        /// subclass that overrides Init must call base.Init to keep this check on page start.
        /// </summary>
        public override async void Init(object initData)
        {
            var isConnectNet= await CheckNetWork(true);
        }

        /// <summary>
        /// Every service is pulled from FreshIOC here. Each of these types must therefore be
        /// registered before the first page model is constructed.
        /// </summary>
        public BasePageModel()
        {
            ExtMethods = FreshIOC.Container.Resolve<BasePageModel.IPageModelExtensionMethods>();

            HudProvider = FreshIOC.Container.Resolve<IHUDProvider>();

            CallPhone = FreshIOC.Container.Resolve<IDialer>();

            shareSrevice = FreshIOC.Container.Resolve<ISocialService>();

            UmengAnalytics = FreshIOC.Container.Resolve<IAnalyticsService>();

            _FirstPinYin = FreshIOC.Container.Resolve<IFirstPinYinChar>();
            _platformService = FreshIOC.Container.Resolve<IPlatformService>();
            _meService = FreshIOC.Container.Resolve<MeService>();

            // Page transitions driven by Animate are enabled only on iOS; every other platform
            // gets false.
            if (Device.OS==TargetPlatform.iOS) {
                Animate = true;
            } else {
                Animate = false;
            }

        }


        public string GetMiniShopH5Url(){
            // Settings.UserId is sent twice in the query string, as both id and userid.
            return "http://shop-h5.example"+"?id="+Settings.UserId+"&userid="+Settings.UserId;
        }

        public string GetNewsH5Url() {
            // The user id is carried in the fragment route after "#news/index/", not in the query
            // string.
            return "http://shop-h5.example" + "#news/index/" + Settings.UserId; 
        }

        public void ShowBusyIndicator(string text = "加载中") {
            // The dialog call is marshalled to the main thread, so this can be called from
            // background code such as a Task.Run body.
            Device.BeginInvokeOnMainThread(() => { UserDialogs.Instance.ShowLoading(text); }) ;
        }

        protected void ShowSucessIndicator(string text = "保存成功") {
            // The success message closes itself after 2000 ms.
            Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.ShowSuccess(text, 2000));
        }



        /// <summary>
        /// Shows the toact indicator.
        /// </summary>
        /// <returns>The toact indicator.</returns>
        /// <param name="text">Text.</param>
        public async Task ShowToactIndicator(string text)
        {
            // The method is async but awaits nothing, so its task completes as soon as the toast
            // is queued on the main thread. Awaiting it does not wait for the toast to appear.
            Device.BeginInvokeOnMainThread(() =>
            {
                if (HudProvider != null)
                {
                    HudProvider.ShowToast(text);
                }
            });
        }


        /// <summary>
        /// Same behaviour as ShowToactIndicator, but without a Task, for callers that do not await.
        /// </summary>
        public void ShowToastIndicator(string text)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (HudProvider != null)
                {
                    HudProvider.ShowToast(text);
                }
            });
        }

        public void HideBusyIndicator()
        {
            // Posted to the main thread like ShowBusyIndicator, so a show followed by a hide on
            // the same thread runs in that order.
            Device.BeginInvokeOnMainThread(() => UserDialogs.Instance.HideLoading());
        }

        /// <summary>
        /// Sends one synchronous ICMP echo and blocks the calling thread for up to 2000 ms. Any
        /// status other than Success returns false, and so does any exception, such as an
        /// unresolvable host.
        /// </summary>
        public bool PingIpOrDomainName(string strIpOrDName)
        {
            try
            {
                Ping objPingSender = new Ping();

                PingOptions objPinOptions = new PingOptions();

                objPinOptions.DontFragment = true;

                // The payload is an empty string, so the echo carries a zero-length buffer.
                string data = "";

                byte[] buffer = Encoding.UTF8.GetBytes(data);

                int intTimeout = 2000;

                PingReply objPinReply = objPingSender.Send(strIpOrDName, intTimeout, buffer, objPinOptions);

                if (objPinReply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// On iOS, the connectivity plugin decides. On other platforms, a ping to the address in Settings.PingHost
        /// decides. When offline, the busy indicator is hidden before the toast so that the loading
        /// overlay does not cover the message.
        /// </summary>
        public async Task<bool> CheckNetWork(bool showAlert = true) {
            // iOS asks the connectivity plugin through ExtMethods. Other platforms ping
            // Settings.PingHost, which blocks the calling thread for up to the 2000 ms ping
            // timeout.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var new_status = await ExtMethods.CheckNetworkAsync();
                if (new_status == false)
                {
                    HideBusyIndicator();
                    await ShowToactIndicator("网络未连接，请检查网络设置.");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else {
                if (PingIpOrDomainName(Settings.PingHost) == false)
                {
                    HideBusyIndicator();
                    // This toast text differs from the iOS one only by the trailing full stop.
                    await ShowToactIndicator("网络未连接，请检查网络设置");
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }


        /// <summary>
        /// Async void, so callers cannot await the call or catch its errors. The phone permission
        /// is requested first. iOS then dials at once, while other platforms first show a confirm
        /// dialog titled titleStr with the number as its message, and dial only if the user
        /// confirms.
        /// </summary>
        public async void CallingFunc(string titleStr, string TelPhoneStr) {
            var telPhoneRole= await CheckTelPermisson();
            if (telPhoneRole)
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await CallPhone.Dial(TelPhoneStr);
                }
                else
                {
                    bool isSure = await this.CoreMethods.DisplayAlert(titleStr, TelPhoneStr, "拨打","取消");
                    if (isSure==true) {
                        await CallPhone.Dial(TelPhoneStr); 
                    }
                }
            }
            else {
                await this.CoreMethods.DisplayAlert("", "无联系权限", "确定");
            }
          
        }

        public void PopPageModel() {
            // Pops without animation, whatever the Animate flag says.
            this.CoreMethods.PopPageModel(animate:false);
        }



        /// <summary>
        /// Async void entry point for the contact picker. It needs the contacts permission, loads
        /// contacts only when the shared list is empty, and then pushes the picker page with that
        /// list.
        /// </summary>
        public async void GoContactFunc()
        {
            //check Number Permisson
            await CheckCantactsPermisson();

            #region Get All Contact Content
            if (ContactPermisson == false)
            {
                return;
            }
            else  //允许获取通讯录
            {
                //获取通讯
                if (BaseContactslist == null || (BaseContactslist != null && BaseContactslist.Count == 0))
                {
                    // A non-empty list from an earlier call is reused, even one loaded by another
                    // page model, because BaseContactslist is static.
                    await GetContactsList();
                }
            }
            #endregion

            // Checked again after loading, because loading can leave the list empty. That happens
            // when the plugin refuses permission, when no contact has a phone, or when an
            // exception occurs.
            if (BaseContactslist == null || (BaseContactslist != null && BaseContactslist.Count == 0))
            {
                await this.CoreMethods?.DisplayAlert("", "请检查通讯录和通讯录权限", "确定");
                return;
            }
            // The arguments are the data handed to ContactsListPageModel, then modal set to false,
            // then animate set to true.
            await this.CoreMethods.PushPageModel<ContactsListPageModel>(BaseContactslist,false,true);
        }

        /// <summary>
        /// When permission is not yet granted, the user is first told access is missing and
        /// ContactPermisson is cleared. An explanatory alert follows only when the platform says a
        /// rationale should be shown, and then the permission is requested. ContactPermisson
        /// becomes true only if the final status is Granted; any exception clears it after an
        /// alert.
        /// </summary>
        public async Task CheckCantactsPermisson()
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Contacts);
                if (status != PermissionStatus.Granted)
                {
                    await this.CoreMethods.DisplayAlert("", "您没有允许该应用访问通讯录", "确定");
                    ContactPermisson = false;
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Contacts))
                    {
                        await this.CoreMethods.DisplayAlert("提示", "酷客部落请求使用通讯录权限", "确定");
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Contacts);
                    // If the result lacks the key, status keeps its original non-granted value, so
                    // ContactPermisson stays false.
                    if (results.ContainsKey(Permission.Contacts))
                    {
                        status = results[Permission.Contacts];
                    }
                }
                if (status == PermissionStatus.Granted)
                {
                    ContactPermisson = true;
                    return;
                }
            }
            catch (Exception exa)
            {
                await this.CoreMethods.DisplayAlert("", "您没有允许该应用访问通讯录", "确定");
                ContactPermisson = false;
            }
        }

        /// <summary>
        /// The shared list is swapped for a new empty list before loading, so any reader during the
        /// load sees an empty list. The contacts are enumerated on a worker thread through
        /// Task.Run.
        /// </summary>
        public async Task GetContactsList()
        {
            BaseContactslist = new List<ContactsModel>();
            ContactLoad = false;
            try
            {
                // This is the contacts plugin's own permission request, separate from the
                // CrossPermissions check that GoContactFunc runs first.
                var arg = await CrossContacts.Current.RequestPermission();
                if (arg)
                {
                    CrossContacts.Current.PreferContactAggregation = true;
                    await Task.Run(() =>
                    {
                        if (CrossContacts.Current.Contacts != null)
                        {
                            List<Plugin.Contacts.Abstractions.Contact> allCompanies = CrossContacts.Current.Contacts.ToList();
                            // A lazy query over contacts with a non-empty LastName and at least
                            // one phone. Only the non-Android branch enumerates it; Android walks
                            // all contacts.
                            var contactNUll = from item in allCompanies where !string.IsNullOrEmpty(item.LastName) && item.Phones.Count != 0 select item;
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                foreach (Plugin.Contacts.Abstractions.Contact objCompany in allCompanies)
                                {
                                    if (objCompany != null && objCompany.Phones.Count > 0)
                                    {
                                        // One ContactsModel is produced per phone number. A
                                        // contact with two numbers yields two entries with the
                                        // same NameStr. A null or empty number leaves
                                        // TelPhoneNumberStr at its default, but the entry is still
                                        // added.
                                        for (int i = 0; i < objCompany.Phones.Count; i++)//联系人下面有几个号码
                                        {
                                            var model = new ContactsModel();
                                            if (objCompany.Phones[i].Number != null && !objCompany.Phones[i].Number.Equals(string.Empty))
                                            {
                                                model.TelPhoneNumberStr = objCompany.Phones[i].Number;
                                            }
                                            model.NameStr = objCompany.DisplayName == null ? "" : objCompany.DisplayName;
                                            BaseContactslist.Add(model);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (Plugin.Contacts.Abstractions.Contact objCompany in contactNUll)
                                {
                                    if (objCompany != null && objCompany.Phones.Count > 0)
                                    {
                                        for (int i = 0; i < objCompany.Phones.Count; i++)//联系人下面有几个号码
                                        {
                                            var model = new ContactsModel();
                                            if (objCompany.Phones[i].Number != null && !objCompany.Phones[i].Number.Equals(string.Empty))
                                            {
                                                model.TelPhoneNumberStr = objCompany.Phones[i].Number;
                                            }
                                            model.NameStr = objCompany.DisplayName == null ? "" : objCompany.DisplayName;
                                            BaseContactslist.Add(model);
                                        }
                                    }
                                }
                            }


                            // The return value is ignored because GetOrderList assigns the sorted
                            // list to BaseContactslist itself. It runs inside Task.Run, so it sets
                            // BaseTagList on the worker thread.
                            GetOrderList();
                        }
                    });
                }
                // Reached even when the plugin refused permission, so ContactLoad can be true
                // while the list is empty.
                ContactLoad = true;
            }
            catch (Exception ex)
            {
                // On an exception ContactLoad stays false, and BaseContactslist keeps whatever was
                // added before the failure.
                await this.CoreMethods.DisplayAlert("","请检查通讯录和通讯录权限", "确定");
            }
        }

        /// <summary>
        /// Groups contacts by letter: for each character of "ABCDEFGHIJKLMNOPQRSTUVWXYZ*" in order,
        /// it appends every contact whose tag contains that character. For example, tags
        /// ["Z","A","*"] for contacts 0, 1 and 2 give the order 1, 0, 2. A tag containing several
        /// of these characters adds its contact once per character. A tag containing none of them
        /// drops the contact.
        /// </summary>
        protected List<ContactsModel> GetOrderList()
        {
            string list = "ABCDEFGHIJKLMNOPQRSTUVWXYZ*";

            List<string> TitleList = new List<string>();
            foreach (var c in list)
            {
                TitleList.Add(c.ToString());
            }

            // Tags must be rebuilt from the current list first, because BaseContactslist[i] is
            // looked up by the index of BaseTagList[i].
            GetContactTagList();
            List<ContactsModel> BaseContactslistTemp = new List<ContactsModel>();
            for (int j = 0; j < TitleList.Count; j++)
            {
                for (int i = 0; i < BaseTagList.Count; i++)
                {
                    if (BaseTagList[i].Contains(TitleList[j]))
                    {
                        BaseContactslistTemp.Add(BaseContactslist[i]);
                    }
                }
            }
            // The result is stored back into the static list as well as returned.
            BaseContactslist = BaseContactslistTemp;
            return BaseContactslistTemp;
        }



        /// <summary>
        /// Adds one tag per contact, in list order, which keeps the two lists index-aligned.
        /// </summary>
        private void GetContactTagList()
        {
            BaseTagList = new List<string>();
            foreach (ContactsModel model in BaseContactslist)
            {
                BaseTagList.Add(_FirstPinYin.GetFirstPinYin(model.NameStr));
            }
        }

        /// <summary>
        /// Checks the tel permisson.
        /// </summary>
        /// <returns>The tel permisson.</returns>
        public async Task<bool> CheckTelPermisson()
        {
            // Follows the same prompt, rationale and request sequence as the contacts check, but
            // returns the outcome instead of setting a property. Any exception is swallowed and
            // yields false.
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    await this.CoreMethods.DisplayAlert("", "您没有允许该应用拨打电话", "确定");
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await this.CoreMethods.DisplayAlert("提示", "酷客部落请求使用拨打电话权限", "确定");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    if (results.ContainsKey(Permission.Phone))
                    {
                        status = results[Permission.Phone];
                    }
                }
                if (status == PermissionStatus.Granted) {
                    return true;
                }
            }
            catch (Exception exa)
            {

            }
            return false;
        }




        /// <summary>
        /// Checks the storage.
        /// </summary>
        /// <returns>The photo permisson.</returns>
        public async Task<bool> CheckStorage()
        {
            // Same sequence for the storage permission. The first alert tells the user where
            // storage access can be turned on in system settings. Exceptions yield false.
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (status != PermissionStatus.Granted)
                {
                    await this.CoreMethods.DisplayAlert("", "您没有允许该应用访问存储功能,请前往系统【设置】-【酷客部落】-【存储】允许酷客部落访问存储", "确定");
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        await this.CoreMethods.DisplayAlert("提示", "酷客部落请求访问存储", "确定");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    if (results.ContainsKey(Permission.Storage))
                    {
                        status = results[Permission.Storage];
                    }
                }
                if (status == PermissionStatus.Granted)
                {
                    return true;
                }
            }

            catch (Exception exa)
            {

            }
            return false;
        }


        /// <summary>
        /// Checks the photo permisson.
        /// </summary>
        /// <returns>The photo permisson.</returns>
        public async Task<bool> CheckPhotoPermisson()
        {
            // On Android the Storage permission stands in for photos; on iOS the Photos permission
            // is checked. A request is made only when the status is Unknown. Any other non-granted
            // status offers to open the app settings. Platforms other than Android and iOS return
            // false. This method has no try/catch, so plugin exceptions reach the caller.
            var PStatus = false;
            if (Device.RuntimePlatform == Device.Android)
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Storage);
                if (status == PermissionStatus.Unknown)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Storage))
                    {
                        if (Device.RuntimePlatform != Device.iOS)
                        {
                            await Application.Current.MainPage.DisplayAlert("温馨提示", "酷客部落请求访问照片", "确定");
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("温馨提示", "酷客部落请求访问存储位置", "确定");
                        }
                    }
                    // The indexer is read without a ContainsKey check, unlike the other permission
                    // methods.
                    Dictionary<Permission, PermissionStatus> results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Storage);
                    status = results[Permission.Storage];
                }

                if (status == PermissionStatus.Granted)
                {
                    PStatus = true;
                }
                else if (status != PermissionStatus.Unknown && status != PermissionStatus.Granted)
                {
                    // Reached for statuses such as Denied after the request. If the status is
                    // still Unknown, nothing is shown and false is returned.
                    bool result = await Application.Current.MainPage.DisplayAlert("照片访问权限未开启", "请进入系统【设置】-【酷客部落】-【照片】中打开开关，允许酷客部落访问照片", "立即开启", "取消");
                    if (result == true)
                    {
                        CrossPermissions.Current.OpenAppSettings();
                    }
                }
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
                if (status == PermissionStatus.Unknown)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Photos))
                    {
                        await Application.Current.MainPage.DisplayAlert("温馨提示", "酷客部落请求访问相册", "确定");
                    }
                    Dictionary<Permission, PermissionStatus> results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Photos);
                    status = results[Permission.Photos];
                }

                if (status == PermissionStatus.Granted)
                {
                    PStatus = true;
                }
                else if (status != PermissionStatus.Unknown && status != PermissionStatus.Granted)
                {
                    bool result = await Application.Current.MainPage.DisplayAlert("照片访问权限未开启", "请进入系统【设置】-【酷客部落】-【照片】中打开开关，允许酷客部落访问照片", "立即开启", "取消");
                    if (result == true)
                    {
                        CrossPermissions.Current.OpenAppSettings();
                    }
                }
            }
            return PStatus;
        }

        /// <summary>
        /// Checks the camera permisson.
        /// </summary>
        /// <returns>The camera permisson.</returns>
        public async Task<bool> CheckCameraPermisson()
        {
            // Follows the same pattern as CheckPhotoPermisson, for the camera. A request is made
            // only when the status is Unknown; a definite refusal offers to open the app settings.
            var PStatus = false;
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
            if (status == PermissionStatus.Unknown)
            {
                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                {
                    await this.CoreMethods.DisplayAlert("提示", "酷客部落请求使用相机", "确定");
                }
                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
                if (results.ContainsKey(Permission.Camera))
                {
                    status = results[Permission.Camera];
                }
            }
            if (status == PermissionStatus.Granted)
            {
                PStatus = true;
            }
            else if (status != PermissionStatus.Unknown && status != PermissionStatus.Granted)
            {
                bool result = await Application.Current.MainPage.DisplayAlert("相机访问权限未开启", "请进入系统【设置】-【酷客部落】-【相机】中打开开关，允许酷客部落访问相机", "立即开启", "取消");
                if (result == true)
                {
                    CrossPermissions.Current.OpenAppSettings();
                }
            }
            return PStatus;
        }


        /// <summary>
        /// 检查定位信息
        /// </summary>
        /// <returns>The location permisson.</returns>
        public async Task<bool> CheckLocationPermisson()
        {
            // Unlike the phone and contacts checks, no "not allowed" alert comes first. It goes
            // straight to the optional rationale and the request. Exceptions yield false.
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Location))
                    {
                        await this.CoreMethods.DisplayAlert("提示", "酷客部落请求位置信息", "确定");
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Location);
                    if (results.ContainsKey(Permission.Location))
                    {
                        status = results[Permission.Location];
                    }
                }
                if (status == PermissionStatus.Granted)
                {
                    return true;
                }
            }
            catch (Exception exa)
            {

            }
            return false;
        }




        /// <summary>
        /// SIS down图片下载代码
        /// </summary>
        /// <returns>The get image from S.</returns>
        /// <param name="blobUrl">Blob URL.</param>
		public async Task<List<byte[]>> SIS_DownlowdBlob(List<string> blobUrl,SISBlobSettingsOutput postInfoResult)
        {
            // Only blobUrl[0] is downloaded; further URLs are ignored. An empty list throws inside
            // the try, so the method returns an empty list.
            List<byte[]> byteList = new List<byte[]>();
            try
            {
                //下载发布图片
                var accountInfo = postInfoResult;
                var imageSiteRootUrl = accountInfo.AzureImageSiteRoot;
                var AzureBlobAccount = accountInfo.AzureBlobAccount;
                var AzureBlobAccessKey = accountInfo.AzureBlobAccessKey;
                var containerName = accountInfo.AzureBlobStorageContainerName;
                // The blob name is the URL with the "{root}{container}/" prefix stripped. With
                // root R and container C, the URL R + C + "/a/b.jpg" becomes "a/b.jpg". If the
                // prefix does not match, the whole URL is used as the blob name.
                var requestPrefixStr = string.Format("{0}{1}/", imageSiteRootUrl,containerName);
                var fileName = blobUrl[0].Replace(requestPrefixStr, "");

                // The blob client's base URI is AzureImageSiteRoot itself, not a URI built from
                // the account name.
                var accountName = new Uri(imageSiteRootUrl);


                var storageCredentials = new StorageCredentials(AzureBlobAccount, AzureBlobAccessKey);
                var cloudBlobClient = new CloudBlobClient(accountName, storageCredentials);

                var cloudBlobContainer = cloudBlobClient.GetContainerReference(containerName);
                CloudBlockBlob blockBlob = cloudBlobContainer.GetBlockBlobReference(fileName);

                // The attributes must be fetched first so that Properties.Length holds the blob
                // size used to allocate an exact-size buffer.
                await blockBlob.FetchAttributesAsync();

                var size = blockBlob.Properties.Length;
                byte[] bytes = new byte[size];
                await blockBlob.DownloadToByteArrayAsync(bytes, 0);

                byteList.Add(bytes);
            }
            catch (Exception ex)
            {
                // Failures are only written to the console. Callers get an empty list and must
                // check Count rather than expect an exception.
                Console.WriteLine(string.Format("图片下载出错{0}", ex.Message));
            }
            return byteList;
        }



        /// <summary>
        /// 分享消息
        /// </summary>
        /// <returns>The share file.</returns>
        /// <param name="file">File.</param>
        /// <param name="title">Title.</param>
        /// <param name="description">Description.</param>
        /// <param name="type">Type.</param>
        public async void ShareUrl(string url, string title, string description, string type, byte[] imgdata)
        {
            // Android needs the storage permission before sharing and does nothing if it is
            // refused. iOS shares directly. Other platforms do nothing.
            if (Device.RuntimePlatform == Device.Android)
            {
                var result = await CheckStorage();
                if (result)
                {
                    shareSrevice.ShareUrl(url, title, description, type, imgdata);
                }
            }
            if (Device.RuntimePlatform == Device.iOS)
            {
                shareSrevice.ShareUrl(url, title, description, type, imgdata);
            }
        }

        /// <summary>
        /// A non-empty ExternalUrl takes precedence and is opened by the system. Otherwise
        /// InternalUrl is matched by substring, in the order "new", "1hand", "2hand", "rent",
        /// "abroad", and the first match wins. The target id is the last '/'-separated segment. For
        /// example, "x/news/42" pushes NewsDetailsPageModel with Id 42.
        /// </summary>
        public void AdLinkJump(AdUnit ad) {
            if (!string.IsNullOrEmpty(ad.ExternalUrl))
            {
                Uri outExternalUri;
                // new Uri throws UriFormatException for a relative or malformed ExternalUrl.
                outExternalUri = new Uri(ad.ExternalUrl);
                Device.OpenUri(outExternalUri);
            }
            else if (!string.IsNullOrEmpty(ad.InternalUrl))
            {
                //app内部跳转地址，根据url地址跳转
                if (ad.InternalUrl.Contains("new"))
                {
                    //资讯跳转
                    var separator = new char[] { '/' };
                    // int.Parse below throws FormatException when the last segment is not an
                    // integer, including an empty segment after a trailing '/'.
                    var substrings = ad.InternalUrl.Split(separator);
                    var lastSection = substrings.LastOrDefault();
                    var newsId = new NewsItem
                    {
                        Id = int.Parse(lastSection)
                    };

                    // The push task is not awaited, so AdLinkJump returns before navigation
                    // completes. The same applies to the other branches.
                    var task = this.CoreMethods.PushPageModel<NewsDetailsPageModel>(newsId);
                }
                else if (ad.InternalUrl.Contains("1hand"))
                {
                    //新房跳转
                    var separator = new char[] { '/' };
                    var substrings = ad.InternalUrl.Split(separator);
                    var lastSection = substrings.LastOrDefault();
                    // The new-house detail page is pushed through PushPageModelUtil rather than
                    // CoreMethods.
                    PushPageModelUtil.GetInstance().NewHouseDetailPageModel(this, new NewHouseData(int.Parse(lastSection)));
                }
                else if (ad.InternalUrl.Contains("2hand"))
                {
                    var separator = new char[] { '/' };
                    var substrings = ad.InternalUrl.Split(separator);
                    var lastSection = substrings.LastOrDefault();
                    var secondhouse = new FenviVex.Models.HouseSourceModel.SecondHandHouse
                    {
                        RealtyID = int.Parse(lastSection)
                    };
                    var result = new FenviVex.Models.HouseSourceModel.HouseDetailInput
                    {
                        HasDetail = false,
                        SimpleDetail = secondhouse
                    };
                    // Second-hand listings pass a HouseDetailInput with HasDetail false and only
                    // the RealtyID set.
                    var t = this.CoreMethods.PushPageModel<SecondHandDetailPageModel>(result);
                }
                else if (ad.InternalUrl.Contains("rent"))
                {
                    var separator = new char[] { '/' };
                    var substrings = ad.InternalUrl.Split(separator);
                    var lastSection = substrings.LastOrDefault();
                    var secondhouse = new FenviVex.Models.HouseSourceModel.SecondHandHouse
                    {
                        RealtyID = int.Parse(lastSection)
                    };
                    var result = new FenviVex.Models.HouseSourceModel.HouseDetailInput
                    {
                        HasDetail = false,
                        SimpleDetail = secondhouse
                    };
                    // Rentals reuse the SecondHandHouse model for the id but push
                    // LeaseHouseDetailPageModel.
                    var t = this.CoreMethods.PushPageModel<LeaseHouseDetailPageModel>(result);
                }
                else if (ad.InternalUrl.Contains("abroad"))
                {
                    var separator = new char[] { '/' };
                    var substrings = ad.InternalUrl.Split(separator);
                    var lastSection = substrings.LastOrDefault();
                    // This branch converts the id with StringUtils.String2Int instead of
                    // int.Parse.
                    var result = new FenviVex.Services.AbroadHouseSource.AbroadHouseData
                    {
                        HouseId = StringUtils.String2Int(lastSection)
                    };
                    PushPageModelUtil.GetInstance().AbroadHouseDetailPageModel(this, result);
                }
            }

        }




        /// <summary>
        /// Default IPageModelExtensionMethods implementation. It wraps the UserDialogs and
        /// CrossConnectivity singletons, which are captured once in the constructor.
        /// </summary>
        public class PageModelExtensionMethods : IPageModelExtensionMethods
        {


            public PageModelExtensionMethods()
            {
                this.DialogService = Acr.UserDialogs.UserDialogs.Instance;
                this.ConnectivityService = Plugin.Connectivity.CrossConnectivity.Current;
            }


            public Plugin.Connectivity.Abstractions.IConnectivity ConnectivityService { get; set; }
            public Acr.UserDialogs.IUserDialogs DialogService { get; set; }

            /// <summary>
            /// Awaits nothing, so the task completes synchronously with the plugin's current
            /// IsConnected value.
            /// </summary>
            public async Task<bool> CheckNetworkAsync()
            {

                if (this.ConnectivityService.IsConnected)
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Shows the loading or updates the message. 
            /// </summary>
            /// <param name="message">Loading message.</param>
            /// <returns>Disposable which cancels the loading when disposed.</returns>
            public IDisposable ShowLoading(string busyMessage = "加载中")
            {
                // The loading dialog stays until the returned IDisposable is disposed.
                return this.DialogService.Loading(busyMessage);
            }
        }

        /// <summary>
        /// BasePageModel's constructor resolves this contract from FreshIOC into ExtMethods.
        /// </summary>
        public interface IPageModelExtensionMethods
        {
            Task<bool> CheckNetworkAsync();

            IDisposable ShowLoading(string busyMessage = "加载中");
        }
    }
}
