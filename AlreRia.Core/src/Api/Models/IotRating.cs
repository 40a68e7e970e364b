/*
 * Pairs a device text with an integer rating.
 */
namespace AlreRia.Core.Api.Models
{
    public class IotRating
    {
        public string Device { get; set; }
        public int Rating { get; set; }
    }
}
