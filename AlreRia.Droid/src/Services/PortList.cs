namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Port list.
    /// </summary>
    internal class PortList
    {
        /// <summary>
        /// The start.
        /// </summary>
        private int start;

        /// <summary>
        /// The stop.
        /// </summary>
        private int stop;

        /// <summary>
        /// The next port.
        /// </summary>
        private int nextPort;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AlreRia.Droid.Services.PortList"/> class.
        /// </summary>
        /// <param name="starts">Starts.</param>
        /// <param name="stops">Stops.</param>
        public PortList(int starts, int stops)
        {
            // Ports run from starts to stops inclusive. PortList(80, 82) yields 80, 81 and 82,
            // then -1.
            start = starts;
            stop = stops;
            nextPort = start;
        }

        /// <summary>
        /// Mores the ports.
        /// </summary>
        /// <returns><c>true</c>, if ports was mored, <c>false</c> otherwise.</returns>
        public bool MorePorts()
        {
            // True while the next port is not past stop. When starts exceeds stops it is false
            // from the first call.
            return (stop - nextPort) >= 0;
        }

        /// <summary>
        /// Nexts the port.
        /// </summary>
        /// <returns>The port.</returns>
        public int NextPort()
        {
            if (MorePorts())
            {
                return nextPort++;
            }
            else
            {
                // -1 marks the end, and every later call also returns -1.
                return -1;
            }
        }
    }
}
