/*
 * A platform contract that returns the device type as a string.
 */
namespace FenviVex.Services
{
    public interface IDeviceTypServer
    {
        string GetDeviceTypeStrFunc();
    }
}
