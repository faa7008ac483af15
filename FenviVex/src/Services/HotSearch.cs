/*
 * Holds a keyword with its search count and a string last-searched value.
 */
namespace FenviVex.Services
{
    public class HotSearch
    {
        public string keyword { get; set; }
        public int numberOfSearched { get; set; }
        public string lastSearched { get; set; }
    }
}
