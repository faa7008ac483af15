/*
 * Empty page model that adds nothing to the behaviour of its base class.
 */
using FenviVex.Common;
using FenviVex.Services;
using Xamarin.Forms;

namespace FenviVex.PageModels.DataRank
{
    public class HealthCurvePageModel : BasePageModel
    {
        public HealthCurvePageModel()
        {
        }
    }
}
