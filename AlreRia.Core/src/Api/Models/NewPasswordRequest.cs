/*
 * Request body setting a new password for an email using a code.
 */
namespace AlreRia.Core.Api.Models
{
    public class NewPasswordRequest
    {
        public string Email { get; set; }
        public string Code { get; set; }
        public string Password { get; set; }
    }
}
