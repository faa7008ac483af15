/*
 * Empty page model that adds nothing to BasePageModel; SucessPageModel's house-code command pushes
 * it.
 */
using FenviVex.Common;

namespace FenviVex.PageModels.HouseSource.AddNewHouseSource
{
	public class HouseCodePageModel:BasePageModel
	{
        public HouseCodePageModel()
	    {
	        
	    }
    }
}
