using System.Net.Http;
using FenviVex.Models.HouseSourceModel;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
}
