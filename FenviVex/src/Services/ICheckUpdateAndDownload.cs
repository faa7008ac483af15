/*
 * A platform contract that checks for an update and downloads it from a given link.
 */
namespace FenviVex.Services
{
    public interface ICheckUpdateAndDownload
    {
       void DoCheckUpdateAndDownloadFunc(string linkURL_Str);
    }
}
