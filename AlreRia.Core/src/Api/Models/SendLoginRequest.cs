namespace AlreRia.Core.Api.Models
{
    /// <summary>
    /// Login request, and the answer of login and sign-up with the token and the Akita id.
    /// </summary>
    public class SendLoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public int AlreRiaDeviceId { get; set; }
    }
}
