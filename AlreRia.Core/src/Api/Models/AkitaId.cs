/*
 * Carries a single device identifier, the only value this model holds.
 */
namespace AlreRia.Core.Api.Models
{
    public class AkitaId
    {
        public int alreRiaDeviceId { get; set; }
    }
}
