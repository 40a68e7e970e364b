namespace AlreRia.Core.Network
{
    /// <summary>
    /// No explicit values are set; None is first, so it is the default at 0.
    /// </summary>
    public enum NetworkConnectionType
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Connection is metered (limited to a data plan with limits)
        /// </summary>
        Metered,

        /// <summary>
        /// Connection is not metered (no data plan limits)
        /// </summary>
        NonMetered,

        NoNework = None,

        Wifi = NonMetered,

        Cellular = Metered
    }
}
