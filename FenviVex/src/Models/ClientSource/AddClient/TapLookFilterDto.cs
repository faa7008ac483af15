/*
 * Wraps filter items in a BaseDto; each has an integer key and text value, plus a nullable field
 * ID and index.
 */
using System.Collections.Generic;

namespace FenviVex.Models.ClientSource.AddClient
{
    public class TapLookFilterDto : BaseDto
    {
        public List<TapLookFilterItemDto> output { get; set; }
    }

    public class TapLookFilterItemDto
    {
        public int? fieldID { get; set; }
        public int key { get; set; }
        public string value { get; set; }
        public int? index { get; set; }
    }
}
