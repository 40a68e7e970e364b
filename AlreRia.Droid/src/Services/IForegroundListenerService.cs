using System;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Tells when the app comes back to the foreground.
    /// </summary>
    public interface IForegroundListenerService
    {
        event Action Resumed;
    }
}
