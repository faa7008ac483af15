/*
 * Carries a list of district-and-area entries together with a note string.
 */
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource.AddClient
{
    public class ReturnData
    {
        public List<DistricAndArea> DistricAndArea { get; set; }
        public string Note { get; set; }
    }
}
