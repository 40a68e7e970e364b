/*
 * Request body for a Facebook login with a token and an Sn value.
 */
namespace AlreRia.Core.Api.Models
{
    public class SendFbLoginRequest
    {
        public string Sn { get; set; }
        public string Token { get; set; }
    }
}
