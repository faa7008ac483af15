// Stand-in for Plugin.Permissions (not served by any registry): written from the app's calls. Every permission is granted.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Contacts,
        Location,
        Phone,
        Photos,
        Storage,
    }

    public enum PermissionStatus
    {
        Unknown,
        Denied,
        Granted,
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
        bool OpenAppSettings();
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; set; } = new PermissionsStandIn();
    }

    class PermissionsStandIn : IPermissions
    {
        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            // Every permission reads as granted without asking the platform, whereas the library
            // reports the device's actual permission state.
            return Task.FromResult(PermissionStatus.Granted);
        }

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return Task.FromResult(false);
        }

        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            return Task.FromResult(permissions.Distinct().ToDictionary(p => p, p => PermissionStatus.Granted));
        }

        public bool OpenAppSettings()
        {
            // Opens nothing and returns false, whereas the library opens the app's settings page.
            return false;
        }
    }
}
