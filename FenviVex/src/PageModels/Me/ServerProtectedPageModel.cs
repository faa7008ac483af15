/*
 * Declares an internal page model that adds nothing to BasePageModel.
 */
using FenviVex.Common;

namespace FenviVex.PageModels.Me
{
    class ServerProtectedPageModel : BasePageModel
    {
        public ServerProtectedPageModel()
        {
        }
    }
}
