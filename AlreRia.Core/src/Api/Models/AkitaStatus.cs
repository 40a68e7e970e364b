/*
 * Groups a device status report: a state text, internet and WiFi quality readings as strings, and
 * counts of risks by severity.
 */
namespace AlreRia.Core.Api.Models
{
    public class AkitaStatus
    {
        public AkitaStatus()
        {
        }

        public string State { get; set; }
        public string InternetQuality { get; set; }
        public string WiFiQuality { get; set; }
        public Risks Risks { get; set; }
    }
}
