/*
 * Request body that carries the new shop description, which IntroducePageModel passes to
 * UpdateInfo.
 */
namespace FenviVex.PageModels.MiniShop
{
    public class UpdateInfoContent
    {
        public string description { get; set; }
    }
}
