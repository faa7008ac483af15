/*
 * Displays saved search keywords in a list: each cell shows a keyword in gray text with a
 * horizontal line from UIFactory beneath it. HouseSearchClietnItemsModel is the row type, mapped
 * for SQLite with an auto-increment key, the keyword and an integer trade type; the cell binds by
 * name to its keyword property.
 */
using Xamarin.Forms;
using SQLite;


namespace FenviVex.Pages.HouseSource.SearchClientSource
{
   public class ClientSearchSrceListCell : ViewCell
    {
        public ClientSearchSrceListCell() : base()
        {
            var itemTitle = new Label
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            var bgV = FenviVex.Common.UIFactory.CreateHorLine();
            StackLayout stackLayout = new StackLayout {
                 Children ={ itemTitle, bgV }
            };
            this.View = stackLayout;
            // The path is matched by name against the row's BindingContext, so it must stay equal
            // to the model property HisSearchItemSre.
            itemTitle.SetBinding(Label.TextProperty, "HisSearchItemSre");
        }


    }
    #region Cell Moelds
    public class HouseSearchClietnItemsModel
    {
        /// <summary>
        /// SQLite assigns ID on insert, so a new row keeps 0 until it is inserted.
        /// </summary>
        [AutoIncrement, PrimaryKey]
        public int ID { get; set; }//创建数据后的编号
        /// <summary>
        /// 全局记录搜索关键词
        /// </summary>
        /// <value>The his search item sre.</value>
        public string HisSearchItemSre { get; set; }

        /// <value>The type of the trade.</value>
        public int TradeType { get; set; }

        public HouseSearchClietnItemsModel() { }

        public override string ToString()
        {
            // Returns the keyword itself; a null keyword makes this throw NullReferenceException.
            return HisSearchItemSre.ToString();
        }
    }
    #endregion
}
