/*
 * Runs the broker's own shop screen. It fills a header (avatar, name, visit counts, per-type
 * listing counts and an introduction text) from the shop info call, and shows three tabs that each
 * load one kind of listing into its own bindable collection. The constructor wires the commands
 * and starts the header load and the second-hand tab load without awaiting them; the view binds to
 * the notifying properties below. A tab switch goes through Secondhand, Rent or News, which store
 * the tab value in Tag and call Secondhands, Rents or Newss; these recolour the tab captions,
 * toggle list visibility, fetch one page and map each ListInfo into a row model carrying its own
 * delete and edit commands. Pages that pop back land in ReverseInit, which reloads the header and
 * the tab named by the returned index, while Share and Preview read the info object the header
 * load stored.
 */
using FreshMvvm;
using FenviVex.Common;
using FenviVex.Helpers;
using FenviVex.Models.MimShopModel;
using FenviVex.PageModels.Me;
using FenviVex.PageModels.NewHouse;
using FenviVex.Services;
using FenviVex.Services.MiniShop;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FenviVex.PageModels.MiniShop
{
    /// <summary>
    /// Screen state lives in notifying properties so the view updates whenever a loader assigns
    /// them. The three listing loaders share the busy indicator, FooterLabel, isNullLayout and the
    /// two empty-state texts. Because the loaders are async void and are started without awaiting,
    /// whichever one finishes last decides what the shared empty-state panel and footer show.
    /// </summary>
    public class MiniShopMePageModel : BasePageModel
    {
        #region 属性
        private Command _returnCommand;
        public Command ReturnCommand
        {
            get { return _returnCommand; }
            set
            {
                // Every setter in this class follows the same pattern: it returns early when the
                // new value equals the stored one, so PropertyChanged is raised only on a real
                // change. Assigning the same Command or text a second time therefore causes no
                // rebinding in the view.
                if (Equals(_returnCommand, value))
                {
                    return;
                }
                _returnCommand = value;
                RaisePropertyChanged("ReturnCommand");
            }
        }

        private Command _newsMessageCommand;
        public Command NewsMessageCommand
        {
            get { return _newsMessageCommand; }
            set
            {
                if (Equals(_newsMessageCommand, value))
                {
                    return;
                }
                _newsMessageCommand = value;
                RaisePropertyChanged("NewsMessageCommand");
            }
        }

        private Command _accessDetailsCommand;
        public Command AccessDetailsCommand
        {
            get { return _accessDetailsCommand; }
            set
            {
                if (Equals(_accessDetailsCommand, value))
                {
                    return;
                }
                _accessDetailsCommand = value;
                RaisePropertyChanged("AccessDetailsCommand");
            }
        }

        private Command _goIntroduceCommand;
        public Command GoIntroduceCommand
        {
            get { return _goIntroduceCommand; }
            set
            {
                if (Equals(_goIntroduceCommand, value))
                {
                    return;
                }
                _goIntroduceCommand = value;
                RaisePropertyChanged("GoIntroduceCommand");
            }
        }

        ImageSource cachedImageSource;
        /// <summary>
        /// MiniShopInfo stores either a Uri (remote avatar) or a plain file name (bundled fallback)
        /// here. Both forms reach this ImageSource through Xamarin.Forms' implicit conversions from
        /// Uri and from string.
        /// </summary>
        public ImageSource CachedImageSource
        {
            get
            {
                return cachedImageSource;
            }
            set
            {
                if (Equals(cachedImageSource, value))
                {
                    return;
                }
                cachedImageSource = value;
                RaisePropertyChanged("CachedImageSource");
            }
        }

        private string textName;
        public string TextName
        {
            get { return textName; }
            set
            {
                // The static string.Equals compares by value and accepts null on either side, so
                // the first assignment over a null field does not throw.
                if (string.Equals(textName, value))
                {
                    return;
                }
                textName = value;
                RaisePropertyChanged("TextName");
            }
        }

        /// <summary>
        /// TextAccessNumber and TextAccessPeopleNumber are text versions of the server's
        /// totalVisited and totalUniqueVisitor counts, as set in MiniShopInfo.
        /// </summary>
        private string textAccessNumber;
        public string TextAccessNumber
        {
            get { return textAccessNumber; }
            set
            {
                if (string.Equals(textAccessNumber, value))
                {
                    return;
                }
                textAccessNumber = value;
                RaisePropertyChanged("TextAccessNumber");
            }
        }

        private string textAccessPeopleNumber;
        public string TextAccessPeopleNumber
        {
            get { return textAccessPeopleNumber; }
            set
            {
                if (string.Equals(textAccessPeopleNumber, value))
                {
                    return;
                }
                textAccessPeopleNumber = value;
                RaisePropertyChanged("TextAccessPeopleNumber");
            }
        }

        private string textPhone;
        public string TextPhone
        {
            get { return textPhone; }
            set
            {
                if (string.Equals(textPhone, value))
                {
                    return;
                }
                textPhone = value;
                RaisePropertyChanged("TextPhone");
            }
        }

        private string textSetUp;
        /// <summary>
        /// TextSetUp holds either the cleaned server description or the placeholder prompt
        /// "点击设置介绍语". GoIntroduce compares against that exact literal to decide whether to hand the
        /// current text to the introduction page, so the literal in MiniShopInfo and the one in
        /// GoIntroduce must stay identical.
        /// </summary>
        public string TextSetUp
        {
            get { return textSetUp; }
            set
            {
                if (string.Equals(textSetUp, value))
                {
                    return;
                }
                textSetUp = value;
                RaisePropertyChanged("TextSetUp");
            }
        }

        private string identityLableText;
        /// <summary>
        /// Set to a fixed caption by MiniShopInfo; it does not come from the server response.
        /// </summary>
        public string IdentityLableText
        {
            get { return identityLableText; }
            set
            {
                if (string.Equals(identityLableText, value))
                {
                    return;
                }
                identityLableText = value;
                RaisePropertyChanged("IdentityLableText");
            }
        }

        private string secondhandHouseText;
        /// <summary>
        /// The three tab captions are built in MiniShopInfo as a fixed label followed by the server
        /// count in parentheses. They refresh whenever the header reloads, which includes after
        /// every delete and every return through ReverseInit.
        /// </summary>
        public string SecondhandHouseText
        {
            get { return secondhandHouseText; }
            set
            {
                if (string.Equals(secondhandHouseText, value))
                {
                    return;
                }
                secondhandHouseText = value;
                RaisePropertyChanged("SecondhandHouseText");
            }
        }

        private string rentHouseText;
        public string RentHouseText
        {
            get { return rentHouseText; }
            set
            {
                if (string.Equals(rentHouseText, value))
                {
                    return;
                }
                rentHouseText = value;
                RaisePropertyChanged("RentHouseText");
            }
        }

        private string newsHouseText;
        public string NewsHouseText
        {
            get { return newsHouseText; }
            set
            {
                if (string.Equals(newsHouseText, value))
                {
                    return;
                }
                newsHouseText = value;
                RaisePropertyChanged("NewsHouseText");
            }
        }
        private Command refreshCommand;
        public Command RefreshCommand
        {
            get { return refreshCommand; }
            set
            {
                if (Equals(refreshCommand, value))
                {
                    return;
                }
                refreshCommand = value;
                RaisePropertyChanged("RefreshCommand");
            }
        }

        private bool isRefreshing = false;
        /// <summary>
        /// Pull-to-refresh flag for the second-hand list; only SecondRefresh changes it.
        /// RentHouseIsRefreshing and NewsIsRefreshing play the same part for the other two lists.
        /// </summary>
        public bool IsRefreshing
        {
            get
            {
                return isRefreshing;
            }
            set
            {
                if (isRefreshing == value)
                {
                    return;
                }
                isRefreshing = value;
                RaisePropertyChanged("IsRefreshing");
            }
        }

        private Command rentHouseRefreshCommand;
        public Command RentHouseRefreshCommand
        {
            get { return rentHouseRefreshCommand; }
            set
            {
                if (Equals(rentHouseRefreshCommand, value))
                {
                    return;
                }
                rentHouseRefreshCommand = value;
                RaisePropertyChanged("RentHouseRefreshCommand");
            }
        }

        private bool rentHouseIsRefreshing = false;
        public bool RentHouseIsRefreshing
        {
            get
            {
                return rentHouseIsRefreshing;
            }
            set
            {
                if (rentHouseIsRefreshing == value)
                {
                    return;
                }
                rentHouseIsRefreshing = value;
                RaisePropertyChanged("RentHouseIsRefreshing");
            }
        }


        private Command newsRefreshCommand;
        public Command NewsRefreshCommand
        {
            get { return newsRefreshCommand; }
            set
            {
                if (Equals(newsRefreshCommand, value))
                {
                    return;
                }
                newsRefreshCommand = value;
                RaisePropertyChanged("NewsRefreshCommand");
            }
        }

        private bool newsIsRefreshing = false;
        public bool NewsIsRefreshing
        {
            get
            {
                return newsIsRefreshing;
            }
            set
            {
                if (newsIsRefreshing == value)
                {
                    return;
                }
                newsIsRefreshing = value;
                RaisePropertyChanged("NewsIsRefreshing");
            }
        }

        private Command secondhandCommand;
        public Command SecondhandCommand
        {
            get { return secondhandCommand; }
            set
            {
                if (Equals(secondhandCommand, value))
                {
                    return;
                }
                secondhandCommand = value;
                RaisePropertyChanged("SecondhandCommand");
            }
        }

        private Xamarin.Forms.Color secondhandHouseTextColor;
        /// <summary>
        /// Color is a struct, so the default EqualityComparer compares its channel values rather
        /// than references. The selected tab gets "#ffa509" and the other two get "#afafaf" in each
        /// loader.
        /// </summary>
        public Xamarin.Forms.Color SecondhandHouseTextColor
        {
            get { return secondhandHouseTextColor; }
            set
            {
                if (EqualityComparer<Xamarin.Forms.Color>.Default.Equals(secondhandHouseTextColor, value))
                {
                    return;
                }
                secondhandHouseTextColor = value;
                RaisePropertyChanged("SecondhandHouseTextColor");
            }
        }

        private Command rentCommand;
        public Command RentCommand
        {
            get { return rentCommand; }
            set
            {
                if (Equals(rentCommand, value))
                {
                    return;
                }
                rentCommand = value;
                RaisePropertyChanged("RentCommand");
            }
        }

        private Xamarin.Forms.Color rentHouseTextColor;
        public Xamarin.Forms.Color RentHouseTextColor
        {
            get { return rentHouseTextColor; }
            set
            {
                if (EqualityComparer<Xamarin.Forms.Color>.Default.Equals(rentHouseTextColor, value))
                {
                    return;
                }
                rentHouseTextColor = value;
                RaisePropertyChanged("RentHouseTextColor");
            }
        }

        private Command newsCommand;
        public Command NewsCommand
        {
            get { return newsCommand; }
            set
            {
                if (Equals(newsCommand, value))
                {
                    return;
                }
                newsCommand = value;
                RaisePropertyChanged("NewsCommand");
            }
        }

        private Xamarin.Forms.Color newsHouseTextColor;
        public Xamarin.Forms.Color NewsHouseTextColor
        {
            get { return newsHouseTextColor; }
            set
            {
                if (EqualityComparer<Xamarin.Forms.Color>.Default.Equals(newsHouseTextColor, value))
                {
                    return;
                }
                newsHouseTextColor = value;
                RaisePropertyChanged("NewsHouseTextColor");
            }
        }


        private bool secondhandHouseListIsVisible;
        /// <summary>
        /// Only one of the three list visibility flags is meant to be true at a time. Each loader
        /// turns the other two lists off as soon as its network check passes, but turns its own
        /// list on only when the page it fetched contains items.
        /// </summary>
        public bool SecondhandHouseListIsVisible
        {
            get { return secondhandHouseListIsVisible; }
            set
            {
                if (secondhandHouseListIsVisible == value)
                {
                    return;
                }
                secondhandHouseListIsVisible = value;
                RaisePropertyChanged("SecondhandHouseListIsVisible");
            }
        }

        private bool rentHouseListIsVisible;
        public bool RentHouseListIsVisible
        {
            get { return rentHouseListIsVisible; }
            set
            {
                if (rentHouseListIsVisible == value)
                {
                    return;
                }
                rentHouseListIsVisible = value;
                RaisePropertyChanged("RentHouseListIsVisible");
            }
        }

        private bool newsHouseListIsVisible;
        public bool NewsHouseListIsVisible
        {
            get { return newsHouseListIsVisible; }
            set
            {
                if (newsHouseListIsVisible == value)
                {
                    return;
                }
                newsHouseListIsVisible = value;
                RaisePropertyChanged("NewsHouseListIsVisible");
            }
        }

        private bool isshareandpreview;
        /// <summary>
        /// Goes false when the user taps a tab and back to true at the end of the matching loader.
        /// The assignment there sits after the try/catch, so it is reached on success, on an empty
        /// result, on an exception and when the network check fails.
        /// </summary>
        public bool isShareAndPreview
        {
            get { return isshareandpreview; }
            set
            {
                if (isshareandpreview == value)
                {
                    return;
                }
                isshareandpreview = value;
                RaisePropertyChanged("isShareAndPreview");
            }
        }

        private bool isnulllayout;
        /// <summary>
        /// Shows the empty-state panel in place of a list. Each loader sets it true on an empty or
        /// null result and false when items arrive.
        /// </summary>
        public bool isNullLayout
        {
            get { return isnulllayout; }
            set
            {
                if (isnulllayout == value)
                {
                    return;
                }
                isnulllayout = value;
                RaisePropertyChanged("isNullLayout");
            }
        }

        private string nulllistlabeltext;
        /// <summary>
        /// First line of the empty-state panel. Each loader overwrites it with its own type's text,
        /// and the constructor presets the second-hand version so the first screen matches what
        /// Secondhands would show.
        /// </summary>
        public string nullListLabelText
        {
            get { return nulllistlabeltext; }
            set
            {
                if (string.Equals(nulllistlabeltext, value))
                {
                    return;
                }
                nulllistlabeltext = value;
                RaisePropertyChanged("nullListLabelText");
            }
        }

        private string nulllistlabletext;
        /// <summary>
        /// Second line of the empty-state panel. The new-house loader uses a longer variant of the
        /// text than the other two loaders.
        /// </summary>
        public string nullListLabelTText
        {
            get { return nulllistlabletext; }
            set
            {
                if (string.Equals(nulllistlabletext, value))
                {
                    return;
                }
                nulllistlabletext = value;
                RaisePropertyChanged("nullListLabelTText");
            }
        }

        private Command lookbtn_command;
        /// <summary>
        /// Bound to the button in the empty-state panel. Its handler, lookBtn, decides what to do
        /// from the jump value the most recent loader set.
        /// </summary>
        public Command lookBtnCommand
        {
            get { return lookbtn_command; }
            set
            {
                if (Equals(lookbtn_command, value))
                {
                    return;
                }
                lookbtn_command = value;
                RaisePropertyChanged("lookBtnCommand");
            }
        }

        private SecondhandListAllValueModel _list_secondhand;
        /// <summary>
        /// Scratch row used while mapping a page. Each loop iteration replaces it with a fresh
        /// model before filling it in, so after a load it points at the last row added, and each
        /// replacement raises its own PropertyChanged.
        /// </summary>
        public SecondhandListAllValueModel list_secondhand
        {
            get { return _list_secondhand; }
            set
            {
                if (Equals(_list_secondhand, value))
                {
                    return;
                }
                _list_secondhand = value;
                RaisePropertyChanged("list_secondhand");
            }
        }

        private ObservableCollection<SecondhandListAllValueModel> _secondHandListValue;
        /// <summary>
        /// This collection is created once in the constructor and afterwards only cleared and
        /// refilled, so the list view keeps bound to the same instance for the life of the page.
        /// RentListValue and NewsListValue follow the same rule.
        /// </summary>
        public ObservableCollection<SecondhandListAllValueModel> SecondhandListValue
        {
            get { return _secondHandListValue; }
            set
            {
                if (Equals(_secondHandListValue, value))
                {
                    return;
                }
                _secondHandListValue = value;
                RaisePropertyChanged("SecondhandListValue");
            }
        }

        private RentListAllValueModel _list_rent;
        public RentListAllValueModel list_rent
        {
            get { return _list_rent; }
            set
            {
                if (Equals(_list_rent, value))
                {
                    return;
                }
                _list_rent = value;
                RaisePropertyChanged("list_rent");
            }
        }

        private ObservableCollection<RentListAllValueModel> _RentListValue;
        public ObservableCollection<RentListAllValueModel> RentListValue
        {
            get { return _RentListValue; }
            set
            {
                if (Equals(_RentListValue, value))
                {
                    return;
                }
                _RentListValue = value;
                RaisePropertyChanged("RentListValue");
            }
        }

        private NewsListAllValueModel _list_news;
        public NewsListAllValueModel list_news
        {
            get { return _list_news; }
            set
            {
                if (Equals(_list_news, value))
                {
                    return;
                }
                _list_news = value;
                RaisePropertyChanged("list_news");
            }
        }

        private ObservableCollection<NewsListAllValueModel> _NewsListValue;
        public ObservableCollection<NewsListAllValueModel> NewsListValue
        {
            get { return _NewsListValue; }
            set
            {
                if (Equals(_NewsListValue, value))
                {
                    return;
                }
                _NewsListValue = value;
                RaisePropertyChanged("NewsListValue");
            }
        }

        private Command goEditorPageCommand;
        public Command GoEditorPageCommand
        {
            get { return goEditorPageCommand; }
            set
            {
                if (Equals(goEditorPageCommand, value))
                {
                    return;
                }
                goEditorPageCommand = value;
                RaisePropertyChanged("GoEditorPageCommand");
            }
        }

        private Command shareCommand;
        public Command ShareCommand
        {
            get { return shareCommand; }
            set
            {
                if (Equals(shareCommand, value))
                {
                    return;
                }
                shareCommand = value;
                RaisePropertyChanged("ShareCommand");
            }
        }

        private Command previewCommand;
        public Command PreviewCommand
        {
            get { return previewCommand; }
            set
            {
                if (Equals(previewCommand, value))
                {
                    return;
                }
                previewCommand = value;
                RaisePropertyChanged("PreviewCommand");
            }
        }

        private Info _info;
        /// <summary>
        /// The last header response from MiniShopInfo. Share, Confirm and Preview read its per-type
        /// counts and shopUrl; it stays null until the first successful fetch, and both Share and
        /// Preview treat null as having no listings.
        /// </summary>
        public Info info
        {
            get { return _info; }
            set
            {
                if (Equals(_info, value))
                {
                    return;
                }
                _info = value;
                RaisePropertyChanged("info");
            }
        }

        private MiniShopDetailsInfo _minishop;
        /// <summary>
        /// Detail object for the listing being edited. EditSecond, EditRent and EditNew replace it
        /// with the GetDetails result, attach the images, then hand it to the edit page inside one
        /// of the wrapper objects below.
        /// </summary>
        public MiniShopDetailsInfo minishop
        {
            get { return _minishop; }
            set
            {
                if (Equals(_minishop, value))
                {
                    return;
                }
                _minishop = value;
                RaisePropertyChanged("minishop");
            }
        }

        private MiniShopSecondDetailsInfoID _minishop_second;
        /// <summary>
        /// minishop_second, minishop_lease and minishop_new are each created once in the
        /// constructor. Every edit mutates the same instance and pushes it, so any field that one
        /// edit sets and a later edit does not overwrite carries over to the next edit page.
        /// </summary>
        public MiniShopSecondDetailsInfoID minishop_second
        {
            get { return _minishop_second; }
            set
            {
                if (Equals(_minishop_second, value))
                {
                    return;
                }
                _minishop_second = value;
                RaisePropertyChanged("minishop_second");
            }
        }

        private MiniShopLeaseDetailsInfoID _minishop_lease;
        public MiniShopLeaseDetailsInfoID minishop_lease
        {
            get { return _minishop_lease; }
            set
            {
                if (Equals(_minishop_lease, value))
                {
                    return;
                }
                _minishop_lease = value;
                RaisePropertyChanged("minishop_lease");
            }
        }

        private MiniShopNewDetailsInfoID _minishop_new;
        public MiniShopNewDetailsInfoID minishop_new
        {
            get { return _minishop_new; }
            set
            {
                if (Equals(_minishop_new, value))
                {
                    return;
                }
                _minishop_new = value;
                RaisePropertyChanged("minishop_new");
            }
        }

        private IdContext _id_context;
        public IdContext id_context
        {
            get { return _id_context; }
            set
            {
                if (Equals(_id_context, value))
                {
                    return;
                }
                _id_context = value;
                RaisePropertyChanged("id_context");
            }
        }

        private bool isVisibleRedPoint = false;
        /// <summary>
        /// Drives the unread-message dot. Messages sets it from the server's new-message count; it
        /// is checked when the page is constructed and each time the view appears.
        /// </summary>
        public bool IsVisibleRedPoint
        {
            get { return isVisibleRedPoint; }
            set
            {
                if (isVisibleRedPoint == value)
                {
                    return;
                }
                isVisibleRedPoint = value;
                RaisePropertyChanged("IsVisibleRedPoint");
            }
        }

        private bool isLookBtnLayout;
        public bool islookBtnLayout
        {
            get { return isLookBtnLayout; }
            set
            {
                if (isLookBtnLayout == value)
                {
                    return;
                }
                isLookBtnLayout = value;
                RaisePropertyChanged("islookBtnLayout");
            }
        }

        private bool isbouncedlayout;
        /// <summary>
        /// isBouncedLayout and isAshesShadow always change together. Share sets both true to open
        /// the share dialog and its shadow; Confirm and Cancel set both false to close them.
        /// </summary>
        public bool isBouncedLayout
        {
            get { return isbouncedlayout; }
            set
            {
                if (isbouncedlayout == value)
                {
                    return;
                }
                isbouncedlayout = value;
                RaisePropertyChanged("isBouncedLayout");
            }
        }

        private bool isashesshadow;
        public bool isAshesShadow
        {
            get { return isashesshadow; }
            set
            {
                if (isashesshadow == value)
                {
                    return;
                }
                isashesshadow = value;
                RaisePropertyChanged("isAshesShadow");
            }
        }

        private Command confirmCommand;
        public Command ConfirmCommand
        {
            get { return confirmCommand; }
            set
            {
                if (Equals(confirmCommand, value))
                {
                    return;
                }
                confirmCommand = value;
                RaisePropertyChanged("ConfirmCommand");
            }
        }

        private Command cancelCommand;
        public Command CancelCommand
        {
            get { return cancelCommand; }
            set
            {
                if (Equals(cancelCommand, value))
                {
                    return;
                }
                cancelCommand = value;
                RaisePropertyChanged("CancelCommand");
            }
        }

        private int INTjump;
        /// <summary>
        /// Records which list loaded last: Secondhands sets 0, Rents sets 1 and Newss sets 2. It is
        /// written before the network check, so it changes even when that load fails. lookBtn reads
        /// it.
        /// </summary>
        public int jump
        {
            get { return INTjump; }
            set
            {
                if (INTjump == value)
                {
                    return;
                }
                INTjump = value;
                RaisePropertyChanged("jump");
            }
        }

        /// <summary>
        /// Backs every shop call on this screen: the header info, the list pages, item details and
        /// images, deletion, and the share-permission check.
        /// </summary>
        IMiniShopMeService _miniShopMeServer = null;

        /// <summary>
        /// Value of the selected tab, passed on to the preview page inside InfoTag. Secondhand sets
        /// 2, Rent sets 3 and News sets 1, the same numbers those tabs pass to GetLoadedList. It
        /// starts at 2 to match the second-hand tab that the constructor opens.
        /// </summary>
        int Tag = 2;
        /// <summary>
        /// Used only by Messages to fetch the new-message count.
        /// </summary>
        IMainService _mainService = null;
        #endregion
        #region 构造函数
        /// <summary>
        /// The services arrive through FreshMvvm's constructor injection.
        /// </summary>
        public MiniShopMePageModel(IMiniShopMeService miniShopMeServer, IMainService mainService)
        {
            _miniShopMeServer = miniShopMeServer;
            _mainService = mainService;

            // Started without awaiting. The header loads while the rest of the constructor runs,
            // and its busy indicator overlaps with the one Secondhands shows.
            MiniShopInfo();

            NewsMessageCommand = new Command(NewsMessage);
            // The initial second-hand load is also started without awaiting, and with refresh
            // false, so nothing is cleared first. Secondhands first touches SecondhandListValue
            // only after awaiting its network check, and that collection is assigned a few lines
            // below.
            Secondhands(0, false);

            SecondhandListValue = new ObservableCollection<SecondhandListAllValueModel>();

            RentListValue = new ObservableCollection<RentListAllValueModel>();

            NewsListValue = new ObservableCollection<NewsListAllValueModel>();

            // Each tab command goes through a small wrapper (Secondhand, Rent, News) that sets Tag
            // and then forces a refreshing load from page 0.
            SecondhandCommand = new Command(Secondhand);
            RentCommand = new Command(Rent);
            NewsCommand = new Command(News);

            ReturnCommand = new Command(Return);
            AccessDetailsCommand = new Command(AccessDetails);
            GoIntroduceCommand = new Command(GoIntroduce);

            // The second-hand list starts visible to match the tab opened above; the loaders
            // adjust these three flags themselves from here on.
            SecondhandHouseListIsVisible = true;
            RentHouseListIsVisible = false;
            NewsHouseListIsVisible = false;

            isNullLayout = false;
            nullListLabelText = "您还没有添加二手房,赶紧去看看吧";
            nullListLabelTText = "第1步查看房源--第2步加入微店";

            // Pull-to-refresh on each list reloads page 0 of that list with refresh set to true.
            RefreshCommand = new Command(SecondRefresh);
            RentHouseRefreshCommand = new Command(RentRefresh);
            NewsRefreshCommand = new Command(NewsRefresh);

            // These four objects must exist before any edit runs, because the edit methods set
            // fields on them without creating new ones.
            minishop = new MiniShopDetailsInfo();
            minishop_second = new MiniShopSecondDetailsInfoID();
            minishop_lease = new MiniShopLeaseDetailsInfoID();
            minishop_new = new MiniShopNewDetailsInfoID();

            ShareCommand = new Command(Share);

            PreviewCommand = new Command(Preview);

            lookBtnCommand = new Command(lookBtn);

            // The share dialog and its shadow start hidden; only Share opens them.
            isBouncedLayout = false;

            isAshesShadow = false;

            ConfirmCommand = new Command(Confirm);

            CancelCommand = new Command(Cancel);

            // Sets the unread-message dot once at construction; ViewIsAppearing repeats this each
            // time the page shows.
            Messages();
        }
        #endregion

        /// <summary>
        /// Receives whatever a page popped back to this one returned. Only a MiniShopReturn is
        /// acted on; any other object, or null, passes only through the base call.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            base.ReverseInit(returnedData);
            if (returnedData != null)
            {
                MiniShopReturn model = returnedData as MiniShopReturn;
                if (model != null)
                {
                    #region 设置介绍语返回
                    // A non-empty note replaces the introduction text at once, trimmed at both
                    // ends.
                    if (!string.IsNullOrEmpty(model.Note))
                    {
                        TextSetUp = model.Note.Trim();
                    }

                    // MiniShopInfo runs asynchronously and, once the server replies, overwrites
                    // TextSetUp with the server description (or the placeholder). So the note set
                    // above is shown only until the reload completes.
                    MiniShopInfo();
                    #endregion
                    // Index chooses the list to reload: 1 reloads new houses, 2 second-hand and 3
                    // rentals, each from page 0 with refresh. Any other value reloads only the
                    // header. Tag is not changed here.
                    if (model.Index == 1)
                    {
                        Newss(0, true);
                        // This footer text overwrites the loading text that Newss sets before its
                        // first await, because Newss returns to this caller at that await. The
                        // same happens in every caller that sets FooterLabel after starting a
                        // loader.
                        FooterLabel = "没有更多";
                    }
                    if (model.Index == 2)
                    {
                        Secondhands(0, true);
                        FooterLabel = "没有更多";
                    }
                    if (model.Index == 3)
                    {
                        Rents(0, true);
                        FooterLabel = "没有更多";
                    }
                }
            }
        }

        /// <summary>
        /// Gets the new-message count and shows the red dot for any count other than "0". If the
        /// network check fails or the service returns null, the dot keeps its previous state.
        /// </summary>
        public async void Messages()
        {
            bool isNetWork = await CheckNetWork(false);
            if (isNetWork)
            {
                MessageNumber info = await _mainService.GetNewMwssageNumber();
                if (info != null)
                {
                    // The comparison is on text: "3" shows the dot and "0" hides it, while null,
                    // an empty string or "00" would also show it.
                    if (info.NumberOfNewMessages != "0")
                    {
                        IsVisibleRedPoint = true;
                    }
                    else
                    {
                        IsVisibleRedPoint = false;
                    }
                }
            }
        }

        /// <summary>
        /// 我的微店查询
        /// </summary>
        public async void MiniShopInfo()
        {
            // The busy indicator is hidden inside the network branch and in the catch.
            ShowBusyIndicator("加载中");
            try
            {
                bool isNetWork = await CheckNetWork(true);
                if (isNetWork)
                {
                    // The response is stored in the bindable info property, which Share and
                    // Preview depend on later.
                    info = await _miniShopMeServer.GetInfo();
                    if (info != null)
                    {
                        // A non-empty URL becomes a Uri. If the string is not a valid absolute
                        // URI, the Uri constructor throws, the outer catch hides the busy
                        // indicator, and every header field below keeps its old value.
                        if (info.userAvatarUrl != "" && info.userAvatarUrl != null)
                        {
                            CachedImageSource = new Uri(info.userAvatarUrl);
                        }
                        else
                        {
                            CachedImageSource = "avatar.png";
                        }

                        if (!string.IsNullOrEmpty(info.userFullName))
                        {
                            // Removes every space and newline rather than only trimming the ends.
                            // For example, "A B\n" becomes "AB".
                            string userFullName = info.userFullName.Replace(" ", "");
                            userFullName = userFullName.Replace("\n", "");
                            TextName = userFullName;
                        }

                        // Counts are turned into text for display without any formatting.
                        TextAccessNumber = info.totalVisited.ToString();

                        TextAccessPeopleNumber = info.totalUniqueVisitor.ToString();

                        // The phone comes from the locally stored Settings.Mobile, not from the
                        // shop response.
                        TextPhone = Settings.Mobile;

                        IdentityLableText = "认证经纪人";

                        // For example, totalSecondHand 5, totalRental 0 and toalFirstHand 2 give
                        // the captions "二手房(5)", "出租房(0)" and "新房(2)".
                        SecondhandHouseText = "二手房(" + info.totalSecondHand.ToString() + ")";

                        RentHouseText = "出租房(" + info.totalRental.ToString() + ")";

                        NewsHouseText = "新房(" + info.toalFirstHand.ToString() + ")";

                        #region 介绍语
                        // A missing description shows the placeholder prompt, which GoIntroduce
                        // recognises. Otherwise spaces and newlines are stripped, the same way as
                        // for the name.
                        if (info.description == null || info.description == "")
                        {
                            TextSetUp = "点击设置介绍语";
                        }
                        else
                        {
                            string description = info.description.Replace(" ", "");
                            description = description.Replace("\n", "");
                            TextSetUp = description;
                        }
                        #endregion
                    }
                    HideBusyIndicator();
                }
            }
            catch (Exception e)
            {
                // Any failure in the header load only hides the indicator. Fields already set
                // before the failure keep their new values, and the rest keep their old ones.
                HideBusyIndicator();
            }
        }

        /// <summary>
        /// 消息
        /// </summary>
        public void NewsMessage()
        {
            // Opens the message list; the red dot is recalculated in ViewIsAppearing when the user
            // comes back.
            CoreMethods.PushPageModel<MyMassagePageModel>();
        }

        /// <summary>
        /// 二手房
        /// </summary>
        private void Secondhand()
        {
            // Records the tab for Preview and hides the share/preview buttons until Secondhands
            // finishes and sets isShareAndPreview back to true.
            Tag = 2;
            isShareAndPreview = false;
            Secondhands(0, true);
            FooterLabel = "没有更多";
        }
        /// <summary>
        /// 二手房列表查询
        /// </summary>
        public async void Secondhands(int pageIndex, bool refresh)
        {
            // These three assignments run synchronously before the first await, so they happen
            // even if the network check fails.
            ShowBusyIndicator("加载中");
            FooterLabel = "加载中...";
            jump = 0;
            try
            {
                bool isNetWork = await CheckNetWork(true);
                if (isNetWork)
                {
                    // When refresh is false, the fetched rows are appended to whatever the
                    // collection already holds. Every caller in this file except the constructor
                    // passes true.
                    if (refresh)
                    {
                        SecondhandListValue.Clear();
                    }

                    // Highlights the second-hand caption and greys the other two. Rents and Newss
                    // do the same for their own captions.
                    SecondhandHouseTextColor = Xamarin.Forms.Color.FromHex("#ffa509");
                    RentHouseTextColor = Xamarin.Forms.Color.FromHex("#afafaf");
                    NewsHouseTextColor = Xamarin.Forms.Color.FromHex("#afafaf");

                    RentHouseListIsVisible = false;
                    NewsHouseListIsVisible = false;

                    // The first argument 2 selects the second-hand list, matching the Tag value
                    // set in Secondhand. pageIndex is passed on unchanged.
                    LoadedList model = await _miniShopMeServer.GetLoadedList(2, pageIndex);
                    if (model != null)
                    {
                        if (model.items != null && model.items.Count > 0)
                        {
                            SecondhandHouseListIsVisible = true;
                            isNullLayout = false;

                            // Rows are mapped only when the page holds at most 20 items. A larger
                            // page sets the list visible and hides the empty state, but adds
                            // nothing to the collection after it has been cleared.
                            if (model.items.Count <= 20)
                            {
                                foreach (ListInfo info in model.items)
                                {
                                    // A new row model is created for every item, even a null one,
                                    // so the collection gets one row per entry in items.
                                    list_secondhand = new SecondhandListAllValueModel();
                                    if (info != null)
                                    {
                                        if (info.id != null)
                                        {
                                            // Id is kept as text. The delete and edit handlers
                                            // parse it back to an int, so it has to stay numeric.
                                            list_secondhand.Id = info.id.ToString();
                                        }
                                        // For example, name "N" and businessCircle "B" give
                                        // "N-[B]". A null on either side is concatenated as
                                        // nothing, giving "-[B]" or "N-[]".
                                        list_secondhand.AddressLable = info.name + "-[" + info.businessCircle + "]";
                                        list_secondhand.EnvironmentDescription = info.title;
                                        list_secondhand.HouseType = info.propertyType;
                                        string totalArea = "";
                                        if (info.totalArea != null)
                                        {
                                            totalArea = info.totalArea.ToString();
                                        }
                                        string unitPrice = "";
                                        if (info.unitPrice != null)
                                        {
                                            unitPrice = info.unitPrice.ToString();
                                        }
                                        // A null unitPrice still produces the unit suffix alone. A
                                        // value of 12000 gives "12000元/m²".
                                        list_secondhand.UnitPrice = unitPrice + "元/m²";

                                        // Trim is called on propertyType directly, so a null
                                        // propertyType throws here. This is outside the colour try
                                        // block, so the outer catch ends the whole loop; rows
                                        // added before that item stay in the list.
                                        if (list_secondhand.HouseType.Trim() == "商铺")
                                        {
                                            if (info.floor != null && info.floor.Trim() != "")
                                            {
                                                // The floor text has its "层,共" part replaced by a
                                                // slash. For example, totalArea 89 and floor
                                                // "5层,共20层" give "89m²,5/20层". With a null or blank
                                                // floor, AreaDescription is left unset.
                                                list_secondhand.AreaDescription = totalArea + "m²," + info.floor.Replace("层,共", "/");
                                            }
                                        }

                                        if (list_secondhand.HouseType.Trim() == "写字楼")
                                        {
                                            if (info.floor != null && info.floor.Trim() != "")
                                            {
                                                list_secondhand.AreaDescription = totalArea + "m²," + info.floor.Replace("层,共", "/");
                                            }
                                        }

                                        if (list_secondhand.HouseType.Trim() == "住宅")
                                        {
                                            if (info.floor != null && info.floor.Trim() != "")
                                            {
                                                // The residential format puts roomType first. For
                                                // example, roomType "T", area 89 and floor "5层,共20层"
                                                // give "T,89m²,5/20层".
                                                list_secondhand.AreaDescription = info.roomType + "," + totalArea + "m²," + info.floor.Replace("层,共", "/");
                                            }
                                        }

                                        if (list_secondhand.HouseType.Trim() == "别墅")
                                        {
                                            // Villas ignore the floor and keep a trailing comma.
                                            // For example, roomType "T" with area 300 gives
                                            // "T,300m²,".
                                            list_secondhand.AreaDescription = info.roomType + "," + totalArea + "m²,";
                                        }

                                        string totalPrice = "";
                                        if (info.totalPrice != null)
                                        {
                                            totalPrice = info.totalPrice.ToString();
                                        }
                                        // The total price is shown with the "万" suffix; a null
                                        // totalPrice leaves only the suffix.
                                        list_secondhand.TotalPrice = totalPrice + "万";
                                        if (info.imageUrl != null)
                                        {
                                            // A non-null imageUrl that is not a valid absolute URI
                                            // makes the Uri constructor throw, which the outer
                                            // catch turns into an early end of the loop. A null
                                            // imageUrl falls back to the bundled placeholder
                                            // image.
                                            list_secondhand.RoomImage = new Uri(info.imageUrl);
                                        }
                                        else
                                        {
                                            list_secondhand.RoomImage = "placeholderImg.png";
                                        }
                                        // Tags fill up to three label slots by count. One tag
                                        // fills only PurpleLable, two fill PurpleLable and
                                        // LocationLable, and three or more fill PurpleLable,
                                        // DecorateLable and LocationLable in that order, ignoring
                                        // any extras. An empty tag list leaves all three labels
                                        // unset.
                                        if (info.tags != null)
                                        {
                                            if (info.tags.Count == 1)
                                            {
                                                list_secondhand.DecorateLable = "";
                                                list_secondhand.LocationLable = "";
                                                if (info.tags[0] != "")
                                                {
                                                    list_secondhand.PurpleLable = info.tags[0];
                                                }
                                                else
                                                {
                                                    list_secondhand.PurpleLable = "";
                                                }
                                            }
                                            if (info.tags.Count == 2)
                                            {
                                                list_secondhand.DecorateLable = "";
                                                if (info.tags[0] != "")
                                                {
                                                    list_secondhand.PurpleLable = info.tags[0];
                                                }
                                                else
                                                {
                                                    list_secondhand.PurpleLable = "";
                                                }
                                                if (info.tags[1] != "")
                                                {
                                                    list_secondhand.LocationLable = info.tags[1];
                                                }
                                                else
                                                {
                                                    list_secondhand.LocationLable = "";
                                                }
                                            }
                                            // Equivalent to Count >= 3. Only the first three tags
                                            // are read.
                                            if (info.tags.Count == 3 || info.tags.Count > 3)
                                            {
                                                if (info.tags[0] != "")
                                                {
                                                    list_secondhand.PurpleLable = info.tags[0];
                                                }
                                                else
                                                {
                                                    list_secondhand.PurpleLable = "";
                                                }
                                                if (info.tags[1] != "")
                                                {
                                                    list_secondhand.DecorateLable = info.tags[1];
                                                }
                                                else
                                                {
                                                    list_secondhand.DecorateLable = "";
                                                }
                                                if (info.tags[2] != "")
                                                {
                                                    list_secondhand.LocationLable = info.tags[2];
                                                }
                                                else
                                                {
                                                    list_secondhand.LocationLable = "";
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A null entry still becomes a row with blank labels. Its
                                        // HouseType stays null, so the Trim call in the colour
                                        // block throws and its catch gives the row the fallback
                                        // colour.
                                        list_secondhand.PurpleLable = "";
                                        list_secondhand.DecorateLable = "";
                                        list_secondhand.LocationLable = "";
                                    }
                                    // Maps the property type to a badge colour: "" and 住宅 get
                                    // "#16d998", 商铺 "#ffa509", 写字楼 "#58c1fc" and 别墅 "#9f7be7". Any
                                    // other non-null type leaves HouseTypeColor unset.
                                    try
                                    {
                                        if (list_secondhand.HouseType.Trim() == "")
                                        {
                                            list_secondhand.HouseTypeColor = "#16d998";
                                        }
                                        if (list_secondhand.HouseType.Trim() == "住宅")
                                        {
                                            list_secondhand.HouseTypeColor = "#16d998";
                                        }
                                        if (list_secondhand.HouseType.Trim() == "商铺")
                                        {
                                            list_secondhand.HouseTypeColor = "#ffa509";
                                        }
                                        if (list_secondhand.HouseType.Trim() == "写字楼")
                                        {
                                            list_secondhand.HouseTypeColor = "#58c1fc";
                                        }
                                        if (list_secondhand.HouseType.Trim() == "别墅")
                                        {
                                            list_secondhand.HouseTypeColor = "#9f7be7";
                                        }
                                    }
                                    catch(Exception e)
                                    {
                                        // Reached when HouseType is null, which in this loop
                                        // happens only for a null ListInfo entry, since a non-null
                                        // entry with a null type has already thrown at the first
                                        // Trim above.
                                        list_secondhand.HouseTypeColor = "#58c1fc";
                                    }
                                    // Each row gets its own command pair. The handlers cast the
                                    // command parameter back to SecondhandListAllValueModel, so
                                    // the row template has to pass the row itself as the
                                    // parameter.
                                    list_secondhand.DeleteCommand = new Command<object>(DeleteSecond);
                                    list_secondhand.EditCommand = new Command<object>(EditSecond);
                                    SecondhandListValue.Add(list_secondhand);
                                }
                            }
                        }
                        else
                        {
                            // An empty page hides the list and shows the empty state with the
                            // second-hand texts. The collection was already cleared when refresh
                            // was true.
                            SecondhandHouseListIsVisible = false;
                            isNullLayout = true;
                            nullListLabelText = "您还没有添加二手房,赶紧去看看吧";
                            nullListLabelTText = "第1步查看房源--第2步加入微店";
                        }
                    }
                    else
                    {
                        SecondhandHouseListIsVisible = false;
                        isNullLayout = true;
                        nullListLabelText = "您还没有添加二手房,赶紧去看看吧";
                        nullListLabelTText = "第1步查看房源--第2步加入微店";
                        // This alert is awaited, so HideBusyIndicator below runs only after the
                        // user dismisses it.
                        await CoreMethods.DisplayAlert("", model.ErrorMessage, "确定");
                    }
                    HideBusyIndicator();
                }
            }
            catch (Exception e)
            {
                HideBusyIndicator();

            }
            // Re-enables share and preview whatever the outcome of the load.
            isShareAndPreview = true;
        }

        /// <summary>
        /// 出租房
        /// </summary>
        private void Rent()
        {
            // Same flow as Secondhand, but for rentals. Tag 3 is what Preview passes on.
            Tag = 3;
            isShareAndPreview = false;
            Rents(0, true);
            FooterLabel = "没有更多";
        }
        /// <summary>
        /// 出租房列表查询
        /// </summary>
        public async void Rents(int pageIndex, bool refresh)
        {
            ShowBusyIndicator("加载中");
            FooterLabel = "加载中...";
            // Marks the rental list for lookBtn; this assignment happens before any network
            // activity.
            jump = 1;
            try
            {
                bool isNetWork = await CheckNetWork(true);
                if (isNetWork)
                {
                    // Unlike Secondhands, this loader clears the collection whenever it exists and
                    // ignores the refresh argument, so it always replaces rather than appends. It
                    // also has no 20-item limit on mapping.
                    if (RentListValue != null)
                    {
                        RentListValue.Clear();
                    }

                    RentHouseTextColor = Xamarin.Forms.Color.FromHex("#ffa509");
                    SecondhandHouseTextColor = Xamarin.Forms.Color.FromHex("#afafaf");
                    NewsHouseTextColor = Xamarin.Forms.Color.FromHex("#afafaf");

                    SecondhandHouseListIsVisible = false;
                    NewsHouseListIsVisible = false;

                    // Argument 3 selects rentals, matching Tag in Rent.
                    LoadedList model = await _miniShopMeServer.GetLoadedList(3, pageIndex);
                    if (model != null)
                    {
                        if (model.items != null && model.items.Count > 0)
                        {
                            RentHouseListIsVisible = true;
                            isNullLayout = false;
                            foreach (ListInfo info in model.items)
                            {
                                list_rent = new RentListAllValueModel();
                                if (info != null)
                                {
                                    if (info.id != null)
                                    {
                                        list_rent.Id = info.id.ToString();
                                    }
                                    list_rent.AddressLable = info.name + "-[" + info.businessCircle + "]";
                                    list_rent.EnvironmentDescription = info.title;
                                    list_rent.HouseType = info.propertyType;
                                    string totalArea = "";
                                    if (info.totalArea != null)
                                    {
                                        totalArea = info.totalArea.ToString();
                                    }
                                    string unitPrice = "";
                                    if (info.unitPrice != null)
                                    {
                                        unitPrice = info.unitPrice.ToString();
                                    }
                                    string totalPrice = "";
                                    if (info.totalPrice != null)
                                    {
                                        totalPrice = info.totalPrice.ToString();
                                    }
                                    if (info.imageUrl != null)
                                    {
                                        list_rent.RoomImage = new Uri(info.imageUrl);
                                    }
                                    else
                                    {
                                        list_rent.RoomImage = "placeholderImg.png";
                                    }

                                    // For 商铺 and 写字楼 rows the monthly rent goes into UnitPrice and
                                    // roomType goes into TotalPrice. Residential and villa rows
                                    // put the rent into TotalPrice and blank UnitPrice. The view
                                    // therefore shows the rent in different slots depending on the
                                    // type.
                                    if (list_rent.HouseType.Trim() == "商铺")
                                    {
                                        // The null-conditional call makes a missing floor add
                                        // nothing after the comma. For example, area 50 with a
                                        // null floor gives "50m²,", and with floor "3层,共6层" gives
                                        // "50m²,3/6层".
                                        list_rent.AreaDescription = totalArea + "m²," + info.floor?.Replace("层,共", "/");
                                        list_rent.UnitPrice = totalPrice + "元/月";
                                        if (info.roomType != null)
                                        {
                                            // TotalPrice is set only when roomType is non-null;
                                            // otherwise it keeps the new model's default.
                                            list_rent.TotalPrice = info.roomType;
                                        }
                                    }

                                    if (list_rent.HouseType.Trim() == "写字楼")
                                    {
                                        list_rent.UnitPrice = totalPrice + "元/月";
                                        list_rent.AreaDescription = totalArea + "m²," + info.floor?.Replace("层,共", "/");
                                        if (info.roomType != null)
                                        {
                                            list_rent.TotalPrice = info.roomType;
                                        }
                                    }

                                    if (list_rent.HouseType.Trim() == "住宅")
                                    {
                                        list_rent.UnitPrice = "";
                                        // For example, roomType "T", area 60, floor "2层,共5层" and
                                        // totalPrice 3000 give AreaDescription "T,60m²,2/5层" and
                                        // TotalPrice "3000元/月".
                                        list_rent.AreaDescription = info.roomType + "," + totalArea + "m²," + info.floor?.Replace("层,共", "/");
                                        list_rent.TotalPrice = totalPrice + "元/月";
                                    }

                                    if (list_rent.HouseType.Trim() == "别墅")
                                    {
                                        list_rent.UnitPrice = "";
                                        list_rent.AreaDescription = info.roomType + "," + totalArea + "m²,";
                                        list_rent.TotalPrice = totalPrice + "元/月";
                                    }

                                    // Same tag-to-label slot rules as the second-hand loader: one,
                                    // two, or three-plus tags fill progressively more of
                                    // PurpleLable, DecorateLable and LocationLable.
                                    if (info.tags != null)
                                    {
                                        if (info.tags.Count == 1)
                                        {
                                            list_rent.DecorateLable = "";
                                            list_rent.LocationLable = "";
                                            if (info.tags[0] != "")
                                            {
                                                list_rent.PurpleLable = info.tags[0];
                                            }
                                            else
                                            {
                                                list_rent.PurpleLable = "";
                                            }
                                        }
                                        if (info.tags.Count == 2)
                                        {
                                            list_rent.DecorateLable = "";
                                            if (info.tags[0] != "")
                                            {
                                                list_rent.PurpleLable = info.tags[0];
                                            }
                                            else
                                            {
                                                list_rent.PurpleLable = "";
                                            }
                                            if (info.tags[1] != "")
                                            {
                                                list_rent.LocationLable = info.tags[1];
                                            }
                                            else
                                            {
                                                list_rent.LocationLable = "";
                                            }
                                        }
                                        if (info.tags.Count == 3 || info.tags.Count > 3)
                                        {
                                            if (info.tags[0] != "")
                                            {
                                                list_rent.PurpleLable = info.tags[0];
                                            }
                                            else
                                            {
                                                list_rent.PurpleLable = "";
                                            }
                                            if (info.tags[1] != "")
                                            {
                                                list_rent.DecorateLable = info.tags[1];
                                            }
                                            else
                                            {
                                                list_rent.DecorateLable = "";
                                            }
                                            if (info.tags[2] != "")
                                            {
                                                list_rent.LocationLable = info.tags[2];
                                            }
                                            else
                                            {
                                                list_rent.LocationLable = "";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        list_rent.PurpleLable = "";
                                        list_rent.DecorateLable = "";
                                        list_rent.LocationLable = "";
                                    }

                                    // Same type-to-colour table as the second-hand loader, with
                                    // "#58c1fc" as the fallback when HouseType is null.
                                    try
                                    {
                                        if (list_rent.HouseType.Trim() == "")
                                        {
                                            list_rent.HouseTypeColor = "#16d998";
                                        }
                                        if (list_rent.HouseType.Trim() == "住宅")
                                        {
                                            list_rent.HouseTypeColor = "#16d998";
                                        }
                                        if (list_rent.HouseType.Trim() == "商铺")
                                        {
                                            list_rent.HouseTypeColor = "#ffa509";
                                        }
                                        if (list_rent.HouseType.Trim() == "写字楼")
                                        {
                                            list_rent.HouseTypeColor = "#58c1fc";
                                        }
                                        if (list_rent.HouseType.Trim() == "别墅")
                                        {
                                            list_rent.HouseTypeColor = "#9f7be7";
                                        }
                                    }
                                    catch
                                    {
                                        list_rent.HouseTypeColor = "#58c1fc";
                                    }
                                    // The handlers cast the parameter back to
                                    // RentListAllValueModel, so the row template has to pass the
                                    // row itself.
                                    list_rent.DeleteCommand = new Command<object>(DeleteRent);
                                    list_rent.EditCommand = new Command<object>(EditRent);
                                    RentListValue.Add(list_rent);
                                }
                            }
                        }
                        else
                        {
                            RentHouseListIsVisible = false;
                            isNullLayout = true;
                            nullListLabelText = "您还没有添加出租房,赶紧去看看吧";
                            nullListLabelTText = "第1步查看房源--第2步加入微店";
                        }
                    }
                    else
                    {
                        RentHouseListIsVisible = false;
                        isNullLayout = true;
                        nullListLabelText = "您还没有添加出租房,赶紧去看看吧";
                        nullListLabelTText = "第1步查看房源--第2步加入微店";
                        // This alert is not awaited, so HideBusyIndicator runs while the alert is
                        // still open. Newss does the same.
                        CoreMethods.DisplayAlert("", model.ErrorMessage, "确定");
                    }

                    HideBusyIndicator();
                }
            }
            catch
            {
                HideBusyIndicator();
            }
            isShareAndPreview = true;
        }

        /// <summary>
        /// 新房
        /// </summary>
        private void News()
        {
            // Same flow as Secondhand, but for new houses. Tag 1 is what Preview passes on.
            Tag = 1;
            isShareAndPreview = false;
            Newss(0, true);
            FooterLabel = "没有更多";
        }
        /// <summary>
        /// 新房列表查询
        /// </summary>
        public async void Newss(int pageIndex, bool refresh)
        {
            ShowBusyIndicator("加载中");
            FooterLabel = "加载中...";
            // jump 2 is the only value for which lookBtn navigates instead of showing a toast.
            jump = 2;
            try
            {
                bool isNetWork = await CheckNetWork(true);
                if (isNetWork)
                {
                    // Like Rents, this loader clears unconditionally and does not use the refresh
                    // argument.
                    if (NewsListValue != null)
                    {
                        NewsListValue.Clear();
                    }

                    NewsHouseTextColor = Xamarin.Forms.Color.FromHex("#ffa509");
                    SecondhandHouseTextColor = Xamarin.Forms.Color.FromHex("#afafaf");
                    RentHouseTextColor = Xamarin.Forms.Color.FromHex("#afafaf");

                    SecondhandHouseListIsVisible = false;
                    RentHouseListIsVisible = false;
                    // Argument 1 selects new houses, matching Tag in News.
                    LoadedList model = await _miniShopMeServer.GetLoadedList(1, pageIndex);
                    if (model != null)
                    {
                        if (model.items != null && model.items.Count > 0)
                        {
                            NewsHouseListIsVisible = true;
                            isNullLayout = false;
                            foreach (ListInfo info in model.items)
                            {
                                list_news = new NewsListAllValueModel();
                                if (info != null)
                                {
                                    if (info.id != null)
                                    {
                                        list_news.Id = info.id.ToString();
                                    }
                                    list_news.AddressLable = info.name + "-[" + info.businessCircle + "]";
                                    list_news.EnvironmentDescription = info.title;
                                    list_news.HouseType = info.propertyType;
                                    string totalArea = "";
                                    if (info.totalArea != null)
                                    {
                                        totalArea = info.totalArea.ToString();
                                    }
                                    if (info.floor != null && info.floor.Trim() != "")
                                    {
                                        // New-house rows join roomType and the converted floor
                                        // with no separator and no area. For example, roomType "T"
                                        // with floor "1层,共30层" gives "T1/30层". With a null or
                                        // blank floor, AreaDescription stays unset.
                                        list_news.AreaDescription = info.roomType  + info.floor.Replace("层,共", "/");
                                    }
                                    string unitPrice = "";
                                    // Zero is shown as the no-price text "暂无价格" rather than
                                    // "0元/m²". For example, 15000 gives "15000元/m²".
                                    if (info.unitPrice != 0)
                                    {
                                        unitPrice = info.unitPrice.ToString() + "元/m²";
                                    }
                                    else
                                    {
                                        unitPrice = "暂无价格";
                                    }
                                    list_news.UnitPrice = unitPrice;
                                    string totalPrice = "";
                                    if (info.totalPrice != 0)
                                    {
                                        totalPrice = info.totalPrice.ToString() + "元/m²";
                                    }
                                    else
                                    {
                                        totalPrice = "暂无价格";
                                    }
                                    list_news.TotalPrice = unitPrice;
                                    if (info.imageUrl != null)
                                    {
                                        list_news.RoomImage = new Uri(info.imageUrl);
                                    }
                                    else
                                    {
                                        list_news.RoomImage = "placeholderImg.png";
                                    }
                                    // The sale status is shown directly as the row's hot label.
                                    list_news.HotLable = info.saleStatus;
                                    // Same tag-to-label slot rules as the other two loaders.
                                    if (info.tags != null)
                                    {
                                        if (info.tags.Count == 1)
                                        {
                                            list_news.DecorateLable = "";
                                            list_news.LocationLable = "";
                                            if (info.tags[0] != "")
                                            {
                                                list_news.PurpleLable = info.tags[0];
                                            }
                                            else
                                            {
                                                list_news.PurpleLable = "";
                                            }
                                        }
                                        if (info.tags.Count == 2)
                                        {
                                            list_news.DecorateLable = "";
                                            if (info.tags[0] != "")
                                            {
                                                list_news.PurpleLable = info.tags[0];
                                            }
                                            else
                                            {
                                                list_news.PurpleLable = "";
                                            }
                                            if (info.tags[1] != "")
                                            {
                                                list_news.LocationLable = info.tags[1];
                                            }
                                            else
                                            {
                                                list_news.LocationLable = "";
                                            }
                                        }
                                        if (info.tags.Count == 3 || info.tags.Count > 3)
                                        {
                                            if (info.tags[0] != "")
                                            {
                                                list_news.PurpleLable = info.tags[0];
                                            }
                                            else
                                            {
                                                list_news.PurpleLable = "";
                                            }
                                            if (info.tags[1] != "")
                                            {
                                                list_news.DecorateLable = info.tags[1];
                                            }
                                            else
                                            {
                                                list_news.DecorateLable = "";
                                            }
                                            if (info.tags[2] != "")
                                            {
                                                list_news.LocationLable = info.tags[2];
                                            }
                                            else
                                            {
                                                list_news.LocationLable = "";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        list_news.PurpleLable = "";
                                        list_news.DecorateLable = "";
                                        list_news.LocationLable = "";
                                    }
                                    // Same type-to-colour table as the other two loaders, with the
                                    // same fallback.
                                    try
                                    {
                                        if (list_news.HouseType.Trim() == "")
                                        {
                                            list_news.HouseTypeColor = "#16d998";
                                        }
                                        if (list_news.HouseType.Trim() == "住宅")
                                        {
                                            list_news.HouseTypeColor = "#16d998";
                                        }
                                        if (list_news.HouseType.Trim() == "商铺")
                                        {
                                            list_news.HouseTypeColor = "#ffa509";
                                        }
                                        if (list_news.HouseType.Trim() == "写字楼")
                                        {
                                            list_news.HouseTypeColor = "#58c1fc";
                                        }
                                        if (list_news.HouseType.Trim() == "别墅")
                                        {
                                            list_news.HouseTypeColor = "#9f7be7";
                                        }
                                    }
                                    catch
                                    {
                                        list_news.HouseTypeColor = "#58c1fc";
                                    }
                                    // The handlers cast the parameter back to
                                    // NewsListAllValueModel.
                                    list_news.DeleteCommand = new Command<object>(DeleteNew);
                                    list_news.EditCommand = new Command<object>(EditNew);
                                    NewsListValue.Add(list_news);
                                }
                            }
                        }
                        else
                        {
                            NewsHouseListIsVisible = false;
                            isNullLayout = true;
                            // New-house empty-state texts differ from the other two tabs in their
                            // second line.
                            nullListLabelText = "您还没有添加新房,赶紧去看看吧";
                            nullListLabelTText = "第1步查看新房房源--第2步加入微店";
                        }
                    }
                    else
                    {
                        NewsHouseListIsVisible = false;
                        isNullLayout = true;
                        nullListLabelText = "您还没有添加新房,赶紧去看看吧";
                        nullListLabelTText = "第1步查看新房房源--第2步加入微店";
                        CoreMethods.DisplayAlert("", model.ErrorMessage, "确定");
                    }
                    HideBusyIndicator();
                }
            }
            catch
            {
                HideBusyIndicator();
            }
            isShareAndPreview = true;
        }

        /// <summary>
        /// 访问详情
        /// </summary>
        private void AccessDetails()
        {
            // Opens the visit-details page with no parameter.
            CoreMethods.PushPageModel<MiniShopAccessDetailsPageModel>();
        }

        /// <summary>
        /// 前往介绍语
        /// </summary>
        private void GoIntroduce()
        {
            // When the placeholder is showing, the introduction page opens with no initial text;
            // otherwise the current introduction is passed on for editing. The edited note comes
            // back through ReverseInit as MiniShopReturn.Note.
            if (TextSetUp == "点击设置介绍语")
            {
                CoreMethods.PushPageModel<IntroducePageModel>();
            }
            else
            {
                CoreMethods.PushPageModel<IntroducePageModel>(TextSetUp);
            }
        }

        /// <summary>
        /// 前往修改出租房信息
        /// </summary>
        public void GoEditLease()
        {
            // Opens the rental edit page with no data, unlike EditRent, which passes a populated
            // minishop_lease.
            CoreMethods.PushPageModel<MiniShopEditLeaseHousePageModel>();
        }

        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="obj"></param>
        public void Return(object obj)
        {
            // Pops this page non-modally; Animate comes from the base page model.
            CoreMethods.PopPageModel(false, Animate);
        }

        /// <summary>
        /// 二手房详情
        /// </summary>
        /// <param name="obj"></param>
        public void GoSecondDetail(object obj)
        {
            if (obj != null)
            {
                // Convert.ToInt32 accepts either an int or a numeric string such as a row Id. A
                // non-numeric string throws FormatException, which nothing here catches.
                int id = Convert.ToInt32(obj);
                CoreMethods.PushPageModel<MiniShopSecondHouseDetailsPageModel>(id);
            }
        }
        /// <summary>
        /// 出租房详情
        /// </summary>
        /// <param name="obj"></param>
        public void GoLeaseDetail(object obj)
        {
            if (obj != null)
            {
                // Same conversion as GoSecondDetail, but it opens the rental detail page.
                int id = Convert.ToInt32(obj);
                CoreMethods.PushPageModel<MiniShopLeaseHouseDetailsPageModel>(id);
            }
        }
        /// <summary>
        /// 新房详情
        /// </summary>
        /// <param name="obj"></param>
        public void GoNewsDetail(object obj)
        {
            if (obj != null)
            {
                // Same conversion as GoSecondDetail, but it opens the new-house detail page.
                int id = Convert.ToInt32(obj);
                CoreMethods.PushPageModel<MiniShopNewsHousePageModel>(id);
            }
        }

        private void SecondRefresh()
        {
            // Secondhands is async void and not awaited. It returns here at its first await, so
            // IsRefreshing goes back to false and the spinner stops while the page may still be
            // loading. The busy indicator covers the rest of the load.
            IsRefreshing = true;
            Secondhands(0, true);
            FooterLabel = "没有更多";
            IsRefreshing = false;
        }

        private void RentRefresh()
        {
            // Same pattern as SecondRefresh: the flag is cleared as soon as Rents reaches its
            // first await.
            RentHouseIsRefreshing = true;
            Rents(0, true);
            FooterLabel = "没有更多";
            RentHouseIsRefreshing = false;
        }

        private void NewsRefresh()
        {
            // Same pattern as SecondRefresh, for the new-house list.
            NewsIsRefreshing = true;
            Newss(0, true);
            FooterLabel = "没有更多";
            NewsIsRefreshing = false;
        }

        /// <summary>
        /// 删除二手房数据
        /// </summary>
        /// <param name="obj"></param>
        public async void DeleteSecond(object obj)
        {
            // Checks the network, asks for confirmation, records an analytics event with the row
            // Id, deletes the row on the server, then reloads both the header counts and the list.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var del = await CoreMethods.DisplayAlert("", "确定删除这条数据？", "确定", "取消");
                if (del)
                {
                    var list = obj as SecondhandListAllValueModel;

                    Dictionary<string, string> dict = new Dictionary<string, string>();

                    dict.Add("房源编号ID", list.Id);
                    UmengAnalytics.TrackEvent("我的微店-列表页删除", dict);

                    if (list != null)
                    {
                        if (list.Id != null)
                        {
                            // The delete result is stored but not inspected, so the reloads below
                            // run whether or not the server removed the row.
                            IsSuccessfulDelete info = await _miniShopMeServer.DeleteList(new int?(Int32.Parse(list.Id)));
                        }
                    }
                    // Both reloads are started without awaiting and run concurrently. The header
                    // refresh updates the tab caption counts, and the list reload clears and
                    // refetches page 0.
                    MiniShopInfo();
                    Secondhands(0, true);
                    FooterLabel = "没有更多";
                }
            }
        }
        /// <summary>
        /// 修改二手房数据
        /// </summary>
        /// <param name="obj"></param>
        public async void EditSecond(object obj)
        {
            // Loads the full details and images of the tapped row, packs them into minishop_second
            // and opens the second-hand edit page.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var item = obj as SecondhandListAllValueModel;

                Dictionary<string, string> dict = new Dictionary<string, string>();

                dict.Add("房源编号ID", item.Id);
                // The analytics event is sent before the detail fetch, so it is recorded even when
                // the fetch later returns nothing.
                UmengAnalytics.TrackEvent("我的微店-详情页编辑", dict);

                if (item != null)
                {
                    if (item.Id != null)
                    {
                        // Details and images are fetched one after the other, both with the row Id
                        // parsed back to an int.
                        minishop = await _miniShopMeServer.GetDetails(Int32.Parse(item.Id));

                        MiniShopImageList list = await _miniShopMeServer.GetImages(Int32.Parse(item.Id));
                        // Missing details abort the edit without navigating. The images fetched
                        // just before are discarded.
                        if (minishop == null)
                        {
                            return;
                        }
                        if (list != null)
                        {
                            // The separately fetched image list replaces whatever images the
                            // details response carried, but only when that list is not null.
                            minishop.images = list.imageinfo;
                        }

                        minishop_second.id = Int32.Parse(item.Id);

                        // The logo text is the property type followed by a fixed suffix. For
                        // example, type 住宅 gives "住宅 —— 买卖".
                        minishop_second._logo = minishop.propertyType + " —— 买卖";
                        minishop_second.propertyType = minishop.propertyType;
                    }
                }
                // This runs even when the Id was null and no fetch happened. In that case the page
                // is pushed with whatever minishop and minishop_second already held from an
                // earlier edit.
                minishop_second.minishopdetails = minishop;
                CoreMethods.PushPageModel<MiniShopEditSecondHousePageModel>(minishop_second);
            }
        }
        /// <summary>
        /// 删除出租房数据
        /// </summary>
        /// <param name="obj"></param>
        public async void DeleteRent(object obj)
        {
            // Same sequence as DeleteSecond, for rentals, ending in a header refresh and a full
            // reload of the rental list.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var del = await CoreMethods.DisplayAlert("", "确定删除这条数据？", "确定", "取消");
                if (del)
                {
                    var list = obj as RentListAllValueModel;

                    Dictionary<string, string> dict = new Dictionary<string, string>();

                    dict.Add("房源编号ID", list.Id);
                    UmengAnalytics.TrackEvent("我的微店-列表页删除", dict);

                    if (list != null)
                    {
                        if (list.Id != null)
                        {
                            // As in DeleteSecond, the delete result is not checked before
                            // reloading.
                            IsSuccessfulDelete info = await _miniShopMeServer.DeleteList(new int?(Int32.Parse(list.Id)));
                        }
                    }
                    MiniShopInfo();
                    Rents(0, true);
                    FooterLabel = "没有更多";
                }
            }
        }
        /// <summary>
        /// 修改出租房数据
        /// </summary>
        /// <param name="obj"></param>
        public async void EditRent(object obj)
        {
            // Same sequence as EditSecond, but it fills minishop_lease and opens the rental edit
            // page.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var item = obj as RentListAllValueModel;

                Dictionary<string, string> dict = new Dictionary<string, string>();

                dict.Add("房源编号ID", item.Id);
                UmengAnalytics.TrackEvent("我的微店-详情页编辑", dict);

                if (item != null)
                {
                    if (item.Id != null)
                    {
                        minishop = await _miniShopMeServer.GetDetails(Int32.Parse(item.Id));

                        MiniShopImageList list = await _miniShopMeServer.GetImages(Int32.Parse(item.Id));
                        if (minishop == null)
                        {
                            return;
                        }
                        if (list != null)
                        {
                            minishop.images = list.imageinfo;
                        }

                        minishop_lease.id = Int32.Parse(item.Id);

                        // The rental logo uses a different suffix from the second-hand and
                        // new-house logos. For example, type 商铺 gives "商铺 —— 流通".
                        minishop_lease._logo = minishop.propertyType + " —— 流通";
                        minishop_lease.propertyType = minishop.propertyType;
                    }
                }
                // As in EditSecond, this assignment and the push also run when no fetch happened,
                // reusing the previous state.
                minishop_lease.minishopdetails = minishop;
                CoreMethods.PushPageModel<MiniShopEditLeaseHousePageModel>(minishop_lease);
            }
        }
        /// <summary>
        /// 删除新房数据
        /// </summary>
        /// <param name="obj"></param>
        public async void DeleteNew(object obj)
        {
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var del = await CoreMethods.DisplayAlert("", "确定删除这条数据？", "确定", "取消");
                if (del)
                {
                    var list = obj as NewsListAllValueModel;

                    Dictionary<string, string> dict = new Dictionary<string, string>();

                    dict.Add("房源编号ID", list.Id);
                    UmengAnalytics.TrackEvent("我的微店-列表页删除", dict);

                    if (list != null)
                    {
                        if (list.Id != null)
                        {
                            IsSuccessfulDelete info = await _miniShopMeServer.DeleteList(new int?(Int32.Parse(list.Id)));
                        }
                    }
                    MiniShopInfo();
                    Newss(0, true);
                    FooterLabel = "没有更多";
                }
            }
        }
        /// <summary>
        /// 修改新房数据
        /// </summary>
        /// <param name="obj"></param>
        public async void EditNew(object obj)
        {
            // Same sequence as EditSecond, but it fills minishop_new and opens the new-house edit
            // page. Unlike the other two edits, it does not set propertyType on the wrapper.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                var item = obj as NewsListAllValueModel;

                Dictionary<string, string> dict = new Dictionary<string, string>();

                dict.Add("房源编号ID", item.Id);
                UmengAnalytics.TrackEvent("我的微店-详情页编辑", dict);

                if (item != null)
                {
                    if (item.Id != null)
                    {
                        minishop = await _miniShopMeServer.GetDetails(Int32.Parse(item.Id));

                        MiniShopImageList list = await _miniShopMeServer.GetImages(Int32.Parse(item.Id));
                        if (minishop == null)
                        {
                            return;
                        }
                        if (list != null)
                        {
                            minishop.images = list.imageinfo;
                        }

                        minishop_new.id = Int32.Parse(item.Id);

                        minishop_new.id = Int32.Parse(item.Id);
                        // The new-house logo uses the same suffix as the second-hand one.
                        minishop_new._logo = minishop.propertyType + " —— 买卖";
                    }
                }
                // As in the other edits, this assignment and the push also run when no fetch
                // happened, reusing the previous state.
                minishop_new.minishopdetails = minishop;

                CoreMethods.PushPageModel<MiniShopEditNewHousePageModel>(minishop_new);
            }
        }

        /// <summary>
        /// 分享
        /// </summary>
        /// <returns></returns>
        public async void Share()
        {
            // Opens the share dialog only when the server grants share permission and the header
            // reports at least one listing of any type. Otherwise a toast explains why nothing
            // opened; a null permission response does nothing at all.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                ShareBool shareBool = await _miniShopMeServer.GetIsSharBool();
                if (shareBool != null)
                {
                    if (shareBool.IsShareBool)
                    {
                        // For example, counts of 0, 0 and 3 open the dialog, while all zeros, or a
                        // header that has not loaded yet (info null), show the add-listings toast.
                        if (info != null && (info.totalSecondHand != 0 || info.totalRental != 0 || info.toalFirstHand != 0))
                        {
                            isAshesShadow = true;
                            isBouncedLayout = true;
                        }
                        else
                        {
                            ShowToactIndicator("请添加房源到您的微店！");
                        }

                    }
                    else
                    {
                        ShowToactIndicator("您没有分享权限!");
                    }
                }
            }
        }

        /// <summary>
        /// Closes the share dialog after a fresh permission fetch. Only a non-null response is
        /// required here, not IsShareBool, and the analytics event is sent only when the header has
        /// a shopUrl.
        /// </summary>
        private async void Confirm()
        {
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                ShareBool shareBool = await _miniShopMeServer.GetIsSharBool();
                if (shareBool != null)
                {
                    if (info != null)
                    {
                        // Both overlay flags are cleared together so the dialog and its shadow
                        // disappear at once.
                        isAshesShadow = false;
                        isBouncedLayout = false;

                        if (info.shopUrl != null)
                        {
                            UmengAnalytics.TrackEvent("我的微店-列表页分享按钮", null);
                        }
                    }
                }
            }
        }

        private void Cancel()
        {
            // Closes the dialog without any network call.
            isAshesShadow = false;
            isBouncedLayout = false;
        }

        /// <summary>
        /// 预览
        /// </summary>
        /// <returns></returns>
        public async void Preview()
        {
            // Uses the same permission and listing-count gate as Share, then opens the preview
            // page.
            bool isNetWork = await CheckNetWork(true);
            if (isNetWork)
            {
                ShareBool shareBool = await _miniShopMeServer.GetIsSharBool();
                if (shareBool != null)
                {
                    if (shareBool.IsShareBool)
                    {
                        if (info != null && (info.totalSecondHand != 0 || info.totalRental != 0 || info.toalFirstHand != 0))
                        {
                            if (info != null)
                            {
                                // With no shopUrl, nothing happens and no toast is shown, unlike
                                // the other failed checks in this method.
                                if (info.shopUrl != null)
                                {
                                    // InfoTag pairs the header response with the current Tag (2, 3
                                    // or 1), which tells the preview page which tab was selected.
                                    InfoTag infoTag = new InfoTag();
                                    infoTag.info = info;
                                    infoTag.tag = Tag;
                                    await CoreMethods.PushPageModel<MiniShopHomePagePreviewPageModel>(infoTag);
                                }
                            }
                        }
                        else
                        {
                            await ShowToactIndicator("请添加房源到您的微店！");
                        }
                    }
                    else
                    {
                        await ShowToactIndicator("您没有预览权限!");
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every appearance, including the return from the message page, so the red dot
        /// reflects messages read there. It does not call the base implementation.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            Messages();
        }

        /// <summary>
        /// 没有内容提示用的btn
        /// </summary>
        private void lookBtn()
        {
            // For jump 0 (second-hand) and jump 1 (rental) the empty-state button only shows the
            // "暂无权限" toast. For jump 2 (new houses) it opens the new-house list page. Any other
            // value does nothing.
            if (jump == 0)
            {
                ShowToactIndicator("暂无权限");
            }
            if (jump == 1)
            {
                ShowToactIndicator("暂无权限");
            }
            if (jump == 2)
            {
                CoreMethods.PushPageModel<NewHousePageModel>();
            }
        }
    }
}
