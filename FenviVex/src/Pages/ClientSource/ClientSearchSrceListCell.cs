/*
 * A list cell that shows one past search text above a horizontal line, plus a SQLite-mapped record
 * that stores such a text with an auto-assigned ID and a trade type.
 */
using SQLite;
using Xamarin.Forms;
using FenviVex.Common;


namespace FenviVex.Pages.ClientSource
{
    public class ClientSearchSrceListCell : ViewCell
    {
        public ClientSearchSrceListCell()
        {
            Label label_strSrceName = new Label()
            {
                FontSize = 14,
                TextColor = Color.FromHex("#afafaf"),
                HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Start,
                VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center,
            };

            label_strSrceName.HorizontalOptions = LayoutOptions.FillAndExpand;
            label_strSrceName.VerticalOptions = LayoutOptions.CenterAndExpand;
            BoxView bx = UIFactory.CreateHorLine();
            // The vertical stack places the text first and the separator line under it, so each
            // row ends with a divider.
            StackLayout sl = new StackLayout() { Children = { label_strSrceName, bx } };
            this.View = sl;

            // The lambda only names the property path; the actual text comes from each row's
            // binding context, which the list sets per item.
            label_strSrceName.SetBinding(Label.TextProperty, (Search_ClietnItemsModel m) => m.HisSearchItemSre);


        }
    }
      public class My_Search_ClietnItemsModel
        {
            public int TradeType { get; set; }

            /// <summary>
            /// SQLite assigns ID on insert, so new records need no ID set beforehand.
            /// </summary>
            [PrimaryKey, AutoIncrement]
            public int ID { get; set; }
            /// <summary>
            /// 历史搜索
            /// </summary>
            public string HisSearchItemSre { get; set; }

            /// <summary>
            /// Needs HisSearchItemSre to be set; a null value makes this call throw.
            /// </summary>
            public override string ToString()
            {
                return HisSearchItemSre.ToString();
            }
        }
}
