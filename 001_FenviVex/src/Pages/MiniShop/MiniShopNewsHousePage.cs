using System;

using Xamarin.Forms;

namespace FenviVex.Pages.MiniShop
{
	public partial class MiniShopNewsHousePage : FenviVex.Common.BaseContentPage
	{
        private StackLayout czt, czy, dad, daf, dag, dai, daj, dal, dam, dao, dap, daq, dau, daz, dbc, dbd, dbg, dbj, dbk, dbn, dbq, dbr, dbv, dby, dcb, dcd, dcj, dck, dcl, dcn, dcp, dcq, dcs, dcu, dcv, dcx, dcz, dda, ddf, ddg, ddh, ddi, ddj, ddk, ddl, ddn, ddo, ddp, ddu, ddx, ddy;
        private Label czu, czv, czw, czx, czz, daa, dab, dac, dae, dah, dak, dan, dar, das, dax, day, dbe, dbf, dbh, dbi, dbl, dbm, dbo, dbp, dbs, dbt, dbw, dbz, dcc, dce, dcf, dcg, dch, dci, dco, dct, dcy, ddq, dds, ddt, ddv, ddw;
        private Image dat, dav, dba, dbu, dbx, dca, dcm, dcr, dcw;
        private Grid daw, dbb, ddb, ddm;
        private BoxView ddc, ddd, dde;
        private CarouselView.FormsPlugin.Abstractions.CarouselViewControl ddr;
        private double ddz, dea, deb, dec;
        private ScrollView ded;
        /// <summary>
        /// Every property below follows one pattern: compare with the stored element, store the new
        /// one, then notify. This note and the next three apply to all of them. Later notes only
        /// cover what differs by name or type. The setter accepts any StackLayout or a subclass of
        /// it, and it accepts null, which is stored and announced like any other change.
        /// </summary>
        public StackLayout DoorModelLayout
        {
            get { return czt; }
            set
            {
                // The static object.Equals is used, so a null on either side never throws. Null
                // replaced by null counts as equal and returns early. Null replaced by an element,
                // or an element by null, counts as a change. A value that is equal by the
                // element's own Equals also returns here, so assigning the same element again
                // raises no notification.
                if (object.Equals(czt, value))
                    return;
                // The field is stored before notifying. A listener that reads DoorModelLayout
                // inside its handler therefore gets the new element, not the one it replaced.
                czt = value;
                // The notified name is a string literal and must match the property name letter
                // for letter. If the property is renamed and this string is not, a listener or
                // binding that filters on "DoorModelLayout" stops reacting.
                OnPropertyChanged("DoorModelLayout");
            }

        }

        public Label PropertyRights
        {
            get { return czu; }
            set
            {
                if (object.Equals(czu, value))
                    return;
                czu = value;
                OnPropertyChanged("PropertyRights");
            }

        }
        public Label PropertyRightsName
        {
            get { return czv; }
            set
            {
                if (object.Equals(czv, value))
                    return;
                czv = value;
                OnPropertyChanged("PropertyRightsName");
            }

        }

        public Label ArchitectureType
        {
            get { return czw; }
            set
            {
                if (object.Equals(czw, value))
                    return;
                czw = value;
                OnPropertyChanged("ArchitectureType");
            }

        }
        public Label ArchitectureTypeName
        {
            get { return czx; }
            set
            {
                if (object.Equals(czx, value))
                    return;
                czx = value;
                OnPropertyChanged("ArchitectureTypeName");
            }

        }
        public StackLayout PropertyNatureLayout
        {
            get { return czy; }
            set
            {
                if (object.Equals(czy, value))
                    return;
                czy = value;
                OnPropertyChanged("PropertyNatureLayout");
            }

        }

        public Label Reward
        {
            get { return czz; }
            set
            {
                if (object.Equals(czz, value))
                    return;
                czz = value;
                OnPropertyChanged("Reward");
            }

        }

        public Label RewardName
        {
            get { return daa; }
            set
            {
                if (object.Equals(daa, value))
                    return;
                daa = value;
                OnPropertyChanged("RewardName");
            }

        }

        public Label RewardOutTime
        {
            get { return dab; }
            set
            {
                if (object.Equals(dab, value))
                    return;
                dab = value;
                OnPropertyChanged("RewardOutTime");
            }

        }
        public Label RewardOutTimeName
        {
            get { return dac; }
            set
            {
                if (object.Equals(dac, value))
                    return;
                dac = value;
                OnPropertyChanged("RewardOutTimeName");
            }

        }

        public StackLayout RewardRewardOutLayout
        {
            get { return dad; }
            set
            {
                if (object.Equals(dad, value))
                    return;
                dad = value;
                OnPropertyChanged("RewardRewardOutLayout");
            }

        }

        /// <summary>
        /// The spelling "Lable" is part of the notified name. Anything listening for this property
        /// must use "SubwayNearLable". The same holds for CarportLable, SchoolNearLable,
        /// LableLayout, aLable and bLable.
        /// </summary>
        public Label SubwayNearLable
        {
            get { return dae; }
            set
            {
                if (object.Equals(dae, value))
                    return;
                dae = value;
                OnPropertyChanged("SubwayNearLable");
            }

        }
        /// <summary>
        /// The Label, its Layout and its Line are three separate properties, each with its own
        /// field and notified name. Replacing SubwayNearLable does not notify listeners of
        /// SubwayNearLableLayout or SubwayNearLableLine. The Carport, SchoolNear and FourthLabel
        /// groups below work the same way.
        /// </summary>
        public StackLayout SubwayNearLableLayout
        {
            get { return daf; }
            set
            {
                if (object.Equals(daf, value))
                    return;
                daf = value;
                OnPropertyChanged("SubwayNearLableLayout");
            }

        }

        public StackLayout SubwayNearLableLine
        {
            get { return dag; }
            set
            {
                if (object.Equals(dag, value))
                    return;
                dag = value;
                OnPropertyChanged("SubwayNearLableLine");
            }

        }

        public Label CarportLable
        {
            get { return dah; }
            set
            {
                if (object.Equals(dah, value))
                    return;
                dah = value;
                OnPropertyChanged("CarportLable");
            }

        }
        public StackLayout CarportLableLayout
        {
            get { return dai; }
            set
            {
                if (object.Equals(dai, value))
                    return;
                dai = value;
                OnPropertyChanged("CarportLableLayout");
            }

        }

        public StackLayout CarportLableLine
        {
            get { return daj; }
            set
            {
                if (object.Equals(daj, value))
                    return;
                daj = value;
                OnPropertyChanged("CarportLableLine");
            }

        }


        public Label SchoolNearLable
        {
            get { return dak; }
            set
            {
                if (object.Equals(dak, value))
                    return;
                dak = value;
                OnPropertyChanged("SchoolNearLable");
            }

        }

        public StackLayout SchoolNearLableLayout
        {
            get { return dal; }
            set
            {
                if (object.Equals(dal, value))
                    return;
                dal = value;
                OnPropertyChanged("SchoolNearLableLayout");
            }

        }

        public StackLayout SchoolNearLableLine
        {
            get { return dam; }
            set
            {
                if (object.Equals(dam, value))
                    return;
                dam = value;
                OnPropertyChanged("SchoolNearLableLine");
            }

        }
        public Label FourthLabel
        {
            get { return dan; }
            set
            {
                if (object.Equals(dan, value))
                    return;
                dan = value;
                OnPropertyChanged("FourthLabel");
            }

        }

        public StackLayout FourthLabelLayout
        {
            get { return dao; }
            set
            {
                if (object.Equals(dao, value))
                    return;
                dao = value;
                OnPropertyChanged("FourthLabelLayout");
            }

        }


        public StackLayout FourthLabelLine
        {
            get { return dap; }
            set
            {
                if (object.Equals(dap, value))
                    return;
                dap = value;
                OnPropertyChanged("FourthLabelLine");
            }

        }


        public StackLayout LableLayout
        {
            get { return daq; }
            set
            {
                if (object.Equals(daq, value))
                    return;
                daq = value;
                OnPropertyChanged("LableLayout");
            }

        }

        public Label DoorModelNumber
        {
            get { return dar; }
            set
            {
                if (object.Equals(dar, value))
                    return;
                dar = value;
                OnPropertyChanged("DoorModelNumber");
            }

        }


        /// <summary>
        /// The notified name is exactly "All". A handler that switches on property names must keep
        /// it apart from AllContext, which raises "AllContext" and holds an Image rather than a
        /// Label.
        /// </summary>
        public Label All
        {
            get { return das; }
            set
            {
                if (object.Equals(das, value))
                    return;
                das = value;
                OnPropertyChanged("All");
            }

        }


        /// <summary>
        /// DorrModeImage and DorrModeLayout are separate from DoorModelLayout above. Each has its
        /// own field and raises its own name, so setting one never notifies listeners of the other.
        /// </summary>
        public Image DorrModeImage
        {
            get { return dat; }
            set
            {
                if (object.Equals(dat, value))
                    return;
                dat = value;
                OnPropertyChanged("DorrModeImage");
            }

        }

        public StackLayout DorrModeLayout
        {
            get { return dau; }
            set
            {
                if (object.Equals(dau, value))
                    return;
                dau = value;
                OnPropertyChanged("DorrModeLayout");
            }

        }
       
        /// <summary>
        /// Image_a comes with Image_aGrid and Image_a_Layout, and Image_b has the same two
        /// companions. All six raise separate names, so replacing only the Image leaves listeners
        /// of its Grid and StackLayout unnotified.
        /// </summary>
        public Image Image_a
        {
            get { return dav; }
            set
            {
                if (object.Equals(dav, value))
                    return;
                dav = value;
                OnPropertyChanged("Image_a");
            }

        }
        public Grid Image_aGrid
        {
            get { return daw; }
            set
            {
                if (object.Equals(daw, value))
                    return;
                daw = value;
                OnPropertyChanged("Image_aGrid");
            }

        }

        public Label aLable
        {
            get { return dax; }
            set
            {
                if (object.Equals(dax, value))
                    return;
                dax = value;
                OnPropertyChanged("aLable");
            }

        }


        public Label bLable
        {
            get { return day; }
            set
            {
                if (object.Equals(day, value))
                    return;
                day = value;
                OnPropertyChanged("bLable");
            }

        }


        public StackLayout Image_a_Layout
        {
            get { return daz; }
            set
            {
                if (object.Equals(daz, value))
                    return;
                daz = value;
                OnPropertyChanged("Image_a_Layout");
            }

        }
        public Image Image_b
        {
            get { return dba; }
            set
            {
                if (object.Equals(dba, value))
                    return;
                dba = value;
                OnPropertyChanged("Image_b");
            }

        }
        public Grid Image_bGrid
        {
            get { return dbb; }
            set
            {
                if (object.Equals(dbb, value))
                    return;
                dbb = value;
                OnPropertyChanged("Image_bGrid");
            }

        }
        public StackLayout Image_b_Layout
        {
            get { return dbc; }
            set
            {
                if (object.Equals(dbc, value))
                    return;
                dbc = value;
                OnPropertyChanged("Image_b_Layout");
            }

        }

        public StackLayout ImageLayout
        {
            get { return dbd; }
            set
            {
                if (object.Equals(dbd, value))
                    return;
                dbd = value;
                OnPropertyChanged("ImageLayout");
            }

        }


        /// <summary>
        /// The A and B door-mode properties come in parallel sets: the Label, its State, its
        /// Layout, its Name, its Number and its N Layout. Every one of them notifies only its own
        /// name. Updating side A therefore raises nothing for side B, and each member of a set has
        /// to be assigned on its own.
        /// </summary>
        public Label DorrMode_A
        {
            get { return dbe; }
            set
            {
                if (object.Equals(dbe, value))
                    return;
                dbe = value;
                OnPropertyChanged("DorrMode_A");
            }

        }
        public Label DorrMode_AState
        {
            get { return dbf; }
            set
            {
                if (object.Equals(dbf, value))
                    return;
                dbf = value;
                OnPropertyChanged("DorrMode_AState");
            }

        }
        public StackLayout DorrModeLayout_A
        {
            get { return dbg; }
            set
            {
                if (object.Equals(dbg, value))
                    return;
                dbg = value;
                OnPropertyChanged("DorrModeLayout_A");
            }

        }

        public Label DorrMode_B
        {
            get { return dbh; }
            set
            {
                if (object.Equals(dbh, value))
                    return;
                dbh = value;
                OnPropertyChanged("DorrMode_B");
            }

        }
        public Label DorrMode_BState
        {
            get { return dbi; }
            set
            {
                if (object.Equals(dbi, value))
                    return;
                dbi = value;
                OnPropertyChanged("DorrMode_BState");
            }

        }
        public StackLayout DorrModeLayout_B
        {
            get { return dbj; }
            set
            {
                if (object.Equals(dbj, value))
                    return;
                dbj = value;
                OnPropertyChanged("DorrModeLayout_B");
            }

        }

        /// <summary>
        /// DorrMode_A_BLayout and DorrMode_A_BNameLayout are different properties with different
        /// fields. Assigning one does not change or announce the other.
        /// </summary>
        public StackLayout DorrMode_A_BLayout
        {
            get { return dbk; }
            set
            {
                if (object.Equals(dbk, value))
                    return;
                dbk = value;
                OnPropertyChanged("DorrMode_A_BLayout");
            }

        }

        public Label DorrMode_AName
        {
            get { return dbl; }
            set
            {
                if (object.Equals(dbl, value))
                    return;
                dbl = value;
                OnPropertyChanged("DorrMode_AName");
            }

        }

        public Label DorrMode_ANumber
        {
            get { return dbm; }
            set
            {
                if (object.Equals(dbm, value))
                    return;
                dbm = value;
                OnPropertyChanged("DorrMode_ANumber");
            }

        }

        public StackLayout DorrMode_ANLayout
        {
            get { return dbn; }
            set
            {
                if (object.Equals(dbn, value))
                    return;
                dbn = value;
                OnPropertyChanged("DorrMode_ANLayout");
            }

        }
        public Label DorrMode_BName
        {
            get { return dbo; }
            set
            {
                if (object.Equals(dbo, value))
                    return;
                dbo = value;
                OnPropertyChanged("DorrMode_BName");
            }

        }

        public Label DorrMode_BNumber
        {
            get { return dbp; }
            set
            {
                if (object.Equals(dbp, value))
                    return;
                dbp = value;
                OnPropertyChanged("DorrMode_BNumber");
            }

        }

        public StackLayout DorrMode_BNLayout
        {
            get { return dbq; }
            set
            {
                if (object.Equals(dbq, value))
                    return;
                dbq = value;
                OnPropertyChanged("DorrMode_BNLayout");
            }

        }

        public StackLayout DorrMode_A_BNameLayout
        {
            get { return dbr; }
            set
            {
                if (object.Equals(dbr, value))
                    return;
                dbr = value;
                OnPropertyChanged("DorrMode_A_BNameLayout");
            }

        }

        public Label PropertyDescription
        {
            get { return dbs; }
            set
            {
                if (object.Equals(dbs, value))
                    return;
                dbs = value;
                OnPropertyChanged("PropertyDescription");
            }

        }

        public Label PropertyDescriptionContext
        {
            get { return dbt; }
            set
            {
                if (object.Equals(dbt, value))
                    return;
                dbt = value;
                OnPropertyChanged("PropertyDescriptionContext");
            }

        }
        
        /// <summary>
        /// AllContext is typed as Image, unlike All, which is a Label. Assigning a Label here does
        /// not compile.
        /// </summary>
        public Image AllContext
        {
            get { return dbu; }
            set
            {
                if (object.Equals(dbu, value))
                    return;
                dbu = value;
                OnPropertyChanged("AllContext");
            }

        }
        public StackLayout PropertyDescriptionLayout
        {
            get { return dbv; }
            set
            {
                if (object.Equals(dbv, value))
                    return;
                dbv = value;
                OnPropertyChanged("PropertyDescriptionLayout");
            }

        }

        public Label CommunityProfile
        {
            get { return dbw; }
            set
            {
                if (object.Equals(dbw, value))
                    return;
                dbw = value;
                OnPropertyChanged("CommunityProfile");
            }

        }

        /// <summary>
        /// GoCommunityProfile and GoProjectIntroduction are Image properties. Label and Image both
        /// carry the same compare, store and notify logic, but only the property that was assigned
        /// is announced.
        /// </summary>
        public Image GoCommunityProfile
        {
            get { return dbx; }
            set
            {
                if (object.Equals(dbx, value))
                    return;
                dbx = value;
                OnPropertyChanged("GoCommunityProfile");
            }

        }

        public StackLayout CommunityProfileLayout
        {
            get { return dby; }
            set
            {
                if (object.Equals(dby, value))
                    return;
                dby = value;
                OnPropertyChanged("CommunityProfileLayout");
            }

        }

        public Label ProjectIntroduction
        {
            get { return dbz; }
            set
            {
                if (object.Equals(dbz, value))
                    return;
                dbz = value;
                OnPropertyChanged("ProjectIntroduction");
            }

        }
        public Image GoProjectIntroduction
        {
            get { return dca; }
            set
            {
                if (object.Equals(dca, value))
                    return;
                dca = value;
                OnPropertyChanged("GoProjectIntroduction");
            }

        }
        public StackLayout ProjectIntroductionLayout
        {
            get { return dcb; }
            set
            {
                if (object.Equals(dcb, value))
                    return;
                dcb = value;
                OnPropertyChanged("ProjectIntroductionLayout");
            }

        }

        public Label BouncedTitle
        {
            get { return dcc; }
            set
            {
                if (object.Equals(dcc, value))
                    return;
                dcc = value;
                OnPropertyChanged("BouncedTitle");
            }

        }

        public StackLayout BouncedTitleLayout
        {
            get { return dcd; }
            set
            {
                if (object.Equals(dcd, value))
                    return;
                dcd = value;
                OnPropertyChanged("BouncedTitleLayout");
            }

        }

        public Label MessageOne
        {
            get { return dce; }
            set
            {
                if (object.Equals(dce, value))
                    return;
                dce = value;
                OnPropertyChanged("MessageOne");
            }

        }

        public Label MessageTwo
        {
            get { return dcf; }
            set
            {
                if (object.Equals(dcf, value))
                    return;
                dcf = value;
                OnPropertyChanged("MessageTwo");
            }

        }
        
        public Label MessageThree
        {
            get { return dcg; }
            set
            {
                if (object.Equals(dcg, value))
                    return;
                dcg = value;
                OnPropertyChanged("MessageThree");
            }

        }
        /// <summary>
        /// ConfirmBtn and CancelBtn are typed as Label, not Button. Assigning a Button here does
        /// not compile, and because Label has no Clicked event, taps on it are not raised as
        /// clicks.
        /// </summary>
        public Label ConfirmBtn
        {
            get { return dch; }
            set
            {
                if (object.Equals(dch, value))
                    return;
                dch = value;
                OnPropertyChanged("ConfirmBtn");
            }

        }

        public Label CancelBtn
        {
            get { return dci; }
            set
            {
                if (object.Equals(dci, value))
                    return;
                dci = value;
                OnPropertyChanged("CancelBtn");
            }

        }

        public StackLayout BtnLayout
        {
            get { return dcj; }
            set
            {
                if (object.Equals(dcj, value))
                    return;
                dcj = value;
                OnPropertyChanged("BtnLayout");
            }

        }

        /// <summary>
        /// BouncedLayout, BtnLayout, BouncedTitleLayout and AshesShadow are independent StackLayout
        /// properties. Setting an outer one does not re-announce the inner ones.
        /// </summary>
        public StackLayout BouncedLayout
        {
            get { return dck; }
            set
            {
                if (object.Equals(dck, value))
                    return;
                dck = value;
                OnPropertyChanged("BouncedLayout");
            }

        }

        public StackLayout AshesShadow
        {
            get { return dcl; }
            set
            {
                if (object.Equals(dcl, value))
                    return;
                dcl = value;
                OnPropertyChanged("AshesShadow");
            }

        }

        /// <summary>
        /// HousingDetails is an Image, while HousingDetailsLabel is a Label. HousingDetailsLayout,
        /// HousingDetailsLabelLayout and HImageAndLabelLayout are three more separate StackLayout
        /// properties, each announced only under its own name.
        /// </summary>
        public Image HousingDetails
        {
            get { return dcm; }
            set
            {
                if (object.Equals(dcm, value))
                    return;
                dcm = value;
                OnPropertyChanged("HousingDetails");
            }

        }
        public StackLayout HousingDetailsLayout
        {
            get { return dcn; }
            set
            {
                if (object.Equals(dcn, value))
                    return;
                dcn = value;
                OnPropertyChanged("HousingDetailsLayout");
            }

        }

        public Label HousingDetailsLabel
        {
            get { return dco; }
            set
            {
                if (object.Equals(dco, value))
                    return;
                dco = value;
                OnPropertyChanged("HousingDetailsLabel");
            }

        }
        public StackLayout HousingDetailsLabelLayout
        {
            get { return dcp; }
            set
            {
                if (object.Equals(dcp, value))
                    return;
                dcp = value;
                OnPropertyChanged("HousingDetailsLabelLayout");
            }

        }

        public StackLayout HImageAndLabelLayout
        {
            get { return dcq; }
            set
            {
                if (object.Equals(dcq, value))
                    return;
                dcq = value;
                OnPropertyChanged("HImageAndLabelLayout");
            }

        }

        /// <summary>
        /// Share is an Image and ShareLayout a StackLayout, each notified separately.
        /// </summary>
        public Image Share
        {
            get { return dcr; }
            set
            {
                if (object.Equals(dcr, value))
                    return;
                dcr = value;
                OnPropertyChanged("Share");
            }

        }

        public StackLayout ShareLayout
        {
            get { return dcs; }
            set
            {
                if (object.Equals(dcs, value))
                    return;
                dcs = value;
                OnPropertyChanged("ShareLayout");
            }

        }
    }
}
