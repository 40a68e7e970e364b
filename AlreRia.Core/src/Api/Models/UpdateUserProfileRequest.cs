/*
 * Request body updating the user's profile name.
 */
namespace AlreRia.Core.Api.Models
{
    public class UpdateUserProfileRequest
    {
        public string Name { get; set; }
    }
}
