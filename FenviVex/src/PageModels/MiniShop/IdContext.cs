/*
 * Plain holder of an id, context text, shop URL and a details flag.
 */
namespace FenviVex.PageModels.MiniShop
{
    public class IdContext
    {
        public bool is_details;
        public int id { get; set; }
        public string context { get; set; }
        public string shopUrl { get; set; }
    }
}
