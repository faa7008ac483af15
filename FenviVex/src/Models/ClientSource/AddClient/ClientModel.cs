
/*
 * Bundles the state shared by the add, detail and edit client flows. It holds the entered record,
 * the lookup lists for its coded fields, the detail navigation input, an edit DTO and a location
 * tag.
 */
namespace FenviVex.Models.ClientSource.AddClient
{
    public class ClientModel
    {
        /// <summary>
        /// 用于存储客源信息（在用户输入的是，是可以类似单例模式，让所有页面都访问到该信息）
        /// </summary>
        public AddClientData ClientSource { get; set; }

        /// <summary>
        /// 对应客源信息中所需各字段的缓存数据
        /// </summary>
        public ClientDictionartyDto ClientDictionary { get; set; }
        /// <summary>
        /// 客源详情
        /// </summary>
        public DetailInput DetailInputMpdel { get; set; }
        public EditCustomerDto ClientSource_edit { get; set; }
        /// <summary>
        /// 区分位置信息，是新增客源，还是员工客源搜索还是全公司客源
        /// </summary>
        public string Location { get; set; }
    }
}
