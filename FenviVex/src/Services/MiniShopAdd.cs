/*
 * Extends BaseDto with an add flag and a returned record string.
 */
namespace FenviVex.Services
{
    public class MiniShopAdd:Models.BaseDto
    {
        public bool isAdd { get; set; }
        public string ReturnRecord { get; set; }
    }
}
