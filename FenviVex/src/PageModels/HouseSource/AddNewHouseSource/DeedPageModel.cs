/*
 * Empty page model that adds nothing to BasePageModel; CertificatePageModel pushes it for deed
 * entries.
 */
using FenviVex.Common;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
	public class DeedPageModel:BasePageModel
	{
        public DeedPageModel()
	    {
	        
	    }
    }
}
