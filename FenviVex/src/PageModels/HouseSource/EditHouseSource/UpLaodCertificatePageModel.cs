/*
 * Holds a bindable list of three certificate entries and sends a chosen entry to its edit page
 * model. The constructor fills the list and tags each entry with an integer certificate type.
 * GoNextPage switches on that integer, pushes the matching page model and passes the entry along
 * to it.
 */
using FenviVex.Common;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
    public class UpLaodCertificatePageModel: BasePageModel
    {  
        ObservableCollection<UpLoadImageModel> _list;
        public ObservableCollection<UpLoadImageModel> List {
			get { return _list; }
			set {
				// Returns early without a change notification when the same collection is assigned
				// again.
				if (Equals(_list, value)) return;
				_list = value;
				RaisePropertyChanged();
			}
		}

        public UpLaodCertificatePageModel()
        {
            List = new ObservableCollection<UpLoadImageModel>();
            List.Add(new UpLoadImageModel { Title = "身份证",CertificateType=(int)CertificateType.IDCard });
            List.Add(new UpLoadImageModel { Title = "房产证", CertificateType = (int)CertificateType.Deed });
            List.Add(new UpLoadImageModel { Title = "三书", CertificateType = (int)CertificateType.ThreeBook });
        }
        public void GoNextPage(UpLoadImageModel model)
        { 
            switch (model.CertificateType)
            {
                case (int)CertificateType.IDCard:
                    CoreMethods.PushPageModel<Edit_IDCardPageModel>(model);
                    break;
                case (int)CertificateType.Deed:
                    CoreMethods.PushPageModel<Edit_DeedPageModel>(model);
                    break;
                // Any type other than IDCard or Deed, ThreeBook included, goes to the ThreeBook
                // page.
                default:
                    CoreMethods.PushPageModel<Edit_ThreeBookPageModel>(model);
                    break;
            }
        }
    }
}
