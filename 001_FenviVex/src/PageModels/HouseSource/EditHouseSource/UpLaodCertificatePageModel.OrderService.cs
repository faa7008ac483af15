using System.Net.Http;
using FenviVex.Common.Auxiliar;
using FenviVex.Models.HouseSourceModel;
using FenviVex.ServiceWrapper;

namespace FenviVex.PageModels.HouseSource.EditHouseSource
{
}
