/*
 * Shows three certificate kinds to upload and opens the page model for whichever one is chosen.
 * The constructor fills an observable list with titled UpLoadImageModel entries, each tagged with
 * a CertificateType value. GoNextPage switches on that tag and pushes the matching page model
 * non-modally, passing the chosen entry along as its init data.
 */
using FenviVex.Common;
using FenviVex.Models.HouseSourceModel;
using FenviVex.Models.HouseSourceModel.AddNewHouse;
using System.Collections.ObjectModel;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
    public class CertificatePageModel : BasePageModel
    {
        private ObservableCollection<UpLoadImageModel> _list;
        public ObservableCollection<UpLoadImageModel> List
        {
            get { return _list; }
            set
            {
                if (Equals(_list, value))
                {
                    return;
                }

                _list = value;
                RaisePropertyChanged("List");
            }
        }
        public CertificatePageModel()
        {
            List = new ObservableCollection<UpLoadImageModel>();
            // The CertificateType tag set here is the only thing GoNextPage uses to pick a
            // destination; the Title is display text.
            List.Add(new UpLoadImageModel { Title="身份证",CertificateType=(int)CertificateType.IDCard});   
            List.Add(new UpLoadImageModel { Title = "房产证", CertificateType = (int)CertificateType.Deed });
            List.Add(new UpLoadImageModel { Title = "三书", CertificateType = (int)CertificateType.ThreeBook });

        }
        public void GoNextPage(UpLoadImageModel model)
        {
            // Only IDCard and Deed have their own cases.
            switch (model.CertificateType)
            {
                case (int)CertificateType.IDCard:
                    CoreMethods.PushPageModel<IDCardPageModel>(model,false,Animate);
                    break;
                case (int)CertificateType.Deed:
                    CoreMethods.PushPageModel<DeedPageModel>(model, false, Animate);
                    break;
                // ThreeBook and any other tag value land here, so an unknown type still opens
                // ThreeBookPageModel instead of doing nothing.
                default:
                    CoreMethods.PushPageModel<ThreeBookPageModel>(model, false, Animate);
                    break;
            }
        }
    }
}
