/*
 * Declares one asynchronous call whose result is a string.
 */
using System.Threading.Tasks;

namespace FenviVex.Services
{
    public interface ITopScaning    {        Task<string> DOTopScaningFunc();
    }
}
