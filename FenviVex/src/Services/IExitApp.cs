/*
 * A platform contract that exits the running application.
 */
namespace FenviVex.Services
{
    public interface IExitApp
    {
        void ExitThisAPPFunc();
    }
}
