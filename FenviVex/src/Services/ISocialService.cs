/*
 * Shares a link with a title, a description, a type string and image bytes, and returns nothing.
 */
namespace FenviVex.Services
{
    public interface ISocialService    {        void ShareUrl(string url, string title, string description, string type, byte[] imageData);
    }
}
