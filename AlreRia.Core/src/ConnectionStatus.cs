/*
 * Tracks whether the app has working internet by pairing the platform connectivity flag with a
 * reachability probe. Each connectivity or connectivity-type change reruns the probe, stores its
 * result and raises Connected or Disconected to match. CheckInetStatus only reads the flag and the
 * stored result, so it does no network work itself.
 */
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System.Threading.Tasks;

namespace AlreRia.Core
{
    public class ConnectionStatus
    {
        public delegate void ConnectionHandler();
        //З'єднання встановлено
        public event ConnectionHandler Connected;
        //З'єднання втрачено
        public event ConnectionHandler Disconected;

        //результат пінгу
        private bool _pingResult = true;

        /// <summary>
        /// Each instance adds its own handlers to the shared CrossConnectivity.Current, so every
        /// instance probes and raises its own events on each change.
        /// </summary>
        public ConnectionStatus()
        {
            CrossConnectivity.Current.ConnectivityChanged += ConnectivityChanged;
            CrossConnectivity.Current.ConnectivityTypeChanged += ConnectivityTypeChanged;

        }

        /// <summary>
        /// Інтернет зв'язок
        /// </summary>
        public bool CheckInetStatus()
        {
            // The stored result starts true, so before any change this equals IsConnected; after a
            // failed probe it is false even while the platform reports a connection.
            return CrossConnectivity.Current.IsConnected && _pingResult;
        }

        /// <summary>
        /// Метод спрацьовує при зміні типу з'єднання
        /// </summary>
        private async void ConnectivityTypeChanged(object sender, ConnectivityTypeChangedEventArgs e)
        {
            _pingResult = await IsPingReachable();
            if (_pingResult)
            {
                StateConnected();
            }
             else
            {
                StateDisconected();
            }
        }
        /// <summary>
        /// Метод спрацьовує при зміні статусу з'єднання
        /// </summary>
        private async void ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            _pingResult = await IsPingReachable();
            if (_pingResult)
            {
                StateConnected();
            }
            else
            {
                StateDisconected();
            }
        }

        /// <summary>
        /// Пінг
        /// </summary>
        async Task<bool> IsPingReachable()
        {
            var connectivity = CrossConnectivity.Current;
            if (!connectivity.IsConnected)
            {
                return false;
            }
            // Probes port 80 of a fixed host and waits up to 5000 milliseconds; with no connection
            // at all it returns false without probing.
            return await connectivity.IsRemoteReachable("www.google.com", 80, 5000);
        }

        /// <summary>
        /// З'єднання встановлено
        /// </summary>
        private void StateConnected()
        {
            Connected?.Invoke();
        }

        /// <summary>
        /// З'єднання втрачено
        /// </summary>
        private void StateDisconected()
        {
            Disconected?.Invoke();
        }

    }
}
