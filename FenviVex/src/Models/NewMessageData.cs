using SQLite;

namespace FenviVex.Models
{
   /// <summary>
   /// SQLite-net table. Leave ID at 0 for a new row; insert fills it from the database.
   /// </summary>
   public class NewMessageData
    {
        /// <summary>
        /// 主键
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// 消息内容
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 是否已读
        /// </summary>
        public bool isRead { get; set; }
    }
}
