/*
 * A service contract that fetches mortgage data asynchronously as a RootMortgage.
 */
using System.Threading.Tasks;

namespace FenviVex.Services
{
    using FenviVex.Models;
    public interface IMortgageServic
    {
        Task<RootMortgage> GetMortgage();
    }
}
