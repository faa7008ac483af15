/*
 * Declares three parameterless asynchronous fetches, each returning its own typed result.
 */
using System.Threading.Tasks;

namespace FenviVex.Services.DataRank
{
    public interface IDataRankService    {        Task<Declaration> GetDeclaration();

        Task<StepDown> GetStepDown();

        Task<Look> GetLook();
    }
}
