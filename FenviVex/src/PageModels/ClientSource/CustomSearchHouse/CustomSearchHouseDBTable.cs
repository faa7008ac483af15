/*
 * Stores search-history entries in a local SQLite table and reads back at most ten of them. The
 * constructor gets a connection from the platform's ISQLite service and creates the table if it is
 * missing, so every method depends on the constructor having run first. GetMembers copies the rows
 * and walks them backwards, returning the last ten read in reverse order.
 */
using System.Linq;
using Xamarin.Forms;
using SQLite;
using FenviVex.Services;
using System.Collections.ObjectModel;

namespace FenviVex.PageModels.ClientSource.CustomSearchHouse
{
    public class CustomSearchHouseDBTable
    {
        public SQLiteConnection conn { get; set; }
        public CustomSearchHouseDBTable()
        {
            conn = DependencyService.Get<ISQLite>().GetConnection();
            conn.CreateTable<CustomSearchHouseItemsModel>();
        }   
        public string AddMember(CustomSearchHouseItemsModel member)
        {
            conn.Insert(member); 
            // The string is the same on every call; a failing Insert throws instead of returning a
            // different value.
            return "success";
        }
        public ObservableCollection<CustomSearchHouseItemsModel> GetMembers()
        {
            ObservableCollection<CustomSearchHouseItemsModel> myCollection = new ObservableCollection<CustomSearchHouseItemsModel>();

            var query = conn.Table<CustomSearchHouseItemsModel>().Select(mem => mem);
            foreach (var item in query)
            {
                {
                    // Copies the row ID and the search text, so an item can be passed back to
                    // DeleteMemberAt.
                    myCollection.Add(new CustomSearchHouseItemsModel
                    {
                        ID = item.ID,
                        HisSearchItemSre = item.HisSearchItemSre
                    });
                }
            }

            ObservableCollection<CustomSearchHouseItemsModel> mySCollection = new ObservableCollection<CustomSearchHouseItemsModel>();
            if (myCollection.Count > 0)
            {
                // Example: with twelve rows A to L read in that order, the loop adds L, K and so
                // on down to C, then returns once it holds ten.
                for (int i = myCollection.Count - 1; i >= 0; i--)
                {
					if (mySCollection.Count >= 10)
					{
						return mySCollection;
					}
                    mySCollection.Add(myCollection[i]);
                }
            }

            return mySCollection;
        }
        public string DeleteMemberAt(int id)
        {
            // The row is matched by primary key, so id must be an ID taken from GetMembers.
            conn.Delete<CustomSearchHouseItemsModel>(id);
            return "success";
        }
        public string DeleteAllMember()
        {
            conn.DeleteAll<CustomSearchHouseItemsModel>();
            return "success";
        }
    }
    public class CustomSearchHouseItemsModel
    {
        /// <summary>
        /// SQLite assigns ID on Insert, so callers of AddMember can leave it unset.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; }
        public string HisSearchItemSre { get; set; }
        public override string ToString()
        {
            return HisSearchItemSre.ToString();
        }
    }
}
