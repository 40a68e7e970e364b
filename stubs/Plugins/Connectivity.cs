// Stand-in for Plugin.Connectivity 3.x; not the real library. Connected means the machine has a
// network interface up (the loopback counts: the backend is on it).
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity.Abstractions
{
    public class ConnectivityChangedEventArgs : EventArgs
    {
    }

    public class ConnectivityTypeChangedEventArgs : EventArgs
    {
    }

    public delegate void ConnectivityChangedEventHandler(object sender, ConnectivityChangedEventArgs e);

    public delegate void ConnectivityTypeChangedEventHandler(object sender, ConnectivityTypeChangedEventArgs e);

    public interface IConnectivity
    {
        bool IsConnected { get; }
        event ConnectivityChangedEventHandler ConnectivityChanged;
        event ConnectivityTypeChangedEventHandler ConnectivityTypeChanged;
        Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000);
    }
}

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new MachineConnectivity();

        private class MachineConnectivity : IConnectivity
        {
            public bool IsConnected => NetworkInterface.GetAllNetworkInterfaces()
                .Any(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);

            /// <summary>
            /// Neither event is ever raised in this stub, while the plugin raises them when
            /// connectivity changes.
            /// </summary>
            public event ConnectivityChangedEventHandler ConnectivityChanged;
            public event ConnectivityTypeChangedEventHandler ConnectivityTypeChanged;

            public async Task<bool> IsRemoteReachable(string host, int port = 80, int msTimeout = 5000)
            {
                using (var client = new TcpClient())
                {
                    var connect = client.ConnectAsync(host, port);
                    try
                    {
                        return await Task.WhenAny(connect, Task.Delay(msTimeout)) == connect && client.Connected;
                    }
                    catch (SocketException)
                    {
                        return false;
                    }
                }
            }
        }
    }
}
