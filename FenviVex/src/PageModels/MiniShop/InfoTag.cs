/*
 * Pairs an Info value from the MiniShop services namespace with an integer tag, both settable, so
 * the two can be carried around together.
 */
using FenviVex.Services.MiniShop;

namespace FenviVex.PageModels.MiniShop
{
    public class InfoTag
    {
        public Info info { get; set; }
        public int tag { get; set; }
    }
}
