// Stand-in for Plugin.Connectivity (not served by any registry): written from the app's calls. This machine counts as connected.
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; set; } = new ConnectivityStandIn();
    }

    class ConnectivityStandIn : IConnectivity
    {
        public bool IsConnected => true;
    }
}
