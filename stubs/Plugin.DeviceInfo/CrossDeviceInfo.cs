// Stand-in for Plugin.DeviceInfo (not served by any registry): written from the app's calls. Fixed model and version.
using System;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Model { get; }
        Version VersionNumber { get; }
    }
}

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; set; } = new DeviceInfoStandIn();
    }

    class DeviceInfoStandIn : IDeviceInfo
    {
        public string Model => "Desktop stand-in";
        public Version VersionNumber { get; } = new Version(1, 0);
    }
}
