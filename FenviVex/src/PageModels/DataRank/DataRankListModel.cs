/*
 * Plain data holders for ranking list rows: each row carries a rank number, an image, a name, a
 * shop and a data figure as display values, and ListValueModel also has a Ci string.
 */
using Xamarin.Forms;


namespace FenviVex.PageModels.DataRank
{
    public class ListValueModel
    {
        public string LevelNumber { get; set; }
        public ImageSource Cached { get; set; }
        public string Name { get; set; }
        public string Shop { get; set; }
        public string DataNumber { get; set; }
        public string Ci { get; set; }
    }

    public class MovementListModel
    {
        public string LevelNumber { get; set; }
        public ImageSource Cached { get; set; }
        public string Name { get; set; }
        public string Shop { get; set; }
        public string DataNumber { get; set; }
    }

}
