/*
 * Exposes the current NetworkStatus, a Changed event that carries two NetworkStatus values, an
 * on-demand Check and a Wi-Fi connection test.
 */
using System;

namespace AlreRia.Core.Network
{
    public interface INetworkMonitorService
    {
        event Action<NetworkStatus, NetworkStatus> Changed;

        NetworkStatus Status { get; }

        void Check();

        bool IsWifiConnected();
    }
}
