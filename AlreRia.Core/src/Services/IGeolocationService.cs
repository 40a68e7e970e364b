using System.Threading.Tasks;

namespace AlreRia.Core.Services
{
    public interface IGeolocationService
    {
        /// <summary>
        /// Get device location: Lat; Long
        /// </summary>
        Task<string> GetDeviceLocation();

        /// <summary>
        /// Check this before GetDeviceLocation; OpenSettings lets the user grant access.
        /// </summary>
        bool CheckAccessForGeoLocation();
  
        void OpenSettings();
    }
}
