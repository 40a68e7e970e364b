/*
 * Internal request body with the email for a password reset.
 */
namespace AlreRia.Core.Api.Models
{
    class ResetPasswordRequest
    {
        public string Email { get; set; }
    }
}
