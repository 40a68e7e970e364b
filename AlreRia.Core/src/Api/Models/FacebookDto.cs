/*
 * Pairs a Facebook access token with an Sn value.
 */
namespace AlreRia.Core.Api.Models {
    public class FacebookDto {
        public string Token { get; set; }
        public string Sn { get; set; }
    }
}
