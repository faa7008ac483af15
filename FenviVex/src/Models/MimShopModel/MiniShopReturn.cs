/*
 * Pairs an integer index with a note string.
 */
using System;

namespace FenviVex.Models.MimShopModel
{
    public class MiniShopReturn
    {
        public int Index { get; set; }
        public string Note { get; set; }
    }
}
