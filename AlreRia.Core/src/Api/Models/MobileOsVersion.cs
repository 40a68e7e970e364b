/*
 * Reports the mobile platform and app version as two strings.
 */
namespace AlreRia.Core.Api.Models
{
    public class MobileOSVersion
    {
        public string MobileDevicePlatform { get; set; }
        public string MobileAppVersion { get; set; }
    }
}
