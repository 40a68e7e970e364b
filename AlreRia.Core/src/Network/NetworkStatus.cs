/*
 * Immutable snapshot of a network connection's type and a fast-network flag; it counts as
 * connected whenever the type is anything other than None.
 */
namespace AlreRia.Core.Network
{
    public class NetworkStatus
    {
    	public readonly NetworkConnectionType ConnectionType;
    	public readonly bool IsFastNetwork;

    	public NetworkStatus(NetworkConnectionType connectionType, bool isFastNetwork = false)
        {
    		ConnectionType = connectionType;
    		IsFastNetwork = isFastNetwork;
    	}

        public bool IsConnected { get { return ConnectionType != NetworkConnectionType.None; } }
    }
}
