/*
 * Public fields describing a device with an unrecognized vendor: its id, model, a link and a file
 * value.
 */
namespace AlreRia.Core.Api.Models
{
    public class UnknownVendor
    {
		public string DeviceId;
		public string Model;
		public string Link;
        public string File;
    }
}
