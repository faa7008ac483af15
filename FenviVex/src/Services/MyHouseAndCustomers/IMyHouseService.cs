/*
 * Declares async retrieval of second-hand and rental screening filter options and a paged housing
 * query filtered by a MyRealtyInputDtord.
 */
using FenviVex.Models.HouseSourceModel;
using System.Threading.Tasks;

namespace FenviVex.Services.MyHouseAndCustomers
{
    public interface IMyHouseService
    {
        Task<GetMySecondHandHouseFilterDto> GetSecondScreening();

        Task<GetMyRentalHouseFilterDto> GetRentalScreening();

        Task<SeondHandHouseDto> GetHousing(MyRealtyInputDtord my_realty, int pageIndex);
    }
}
