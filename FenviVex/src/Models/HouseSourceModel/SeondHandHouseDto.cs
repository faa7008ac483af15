/*
 * List response: totalCount as a non-nullable int plus the ItemsItem rows, built on BaseDto.
 */
using System.Collections.Generic;

namespace FenviVex.Models.HouseSourceModel
{
    public class SeondHandHouseDto: BaseDto
    {
        public int totalCount { get; set; }
        public List<ItemsItem> items { get; set; }
    }
}
