/*
 * Subclasses Entry with an empty constructor, adding no behaviour of its own.
 */
using FenviVex.Common;
using Plugin.DeviceInfo;
using Xamarin.Forms;
namespace FenviVex.Control
{
    public class NoBottomLineEntry:Entry
    {
        public NoBottomLineEntry()
        {

        }
    }
}
