/*
 * Request body holding the current and new password for a password change.
 */
namespace AlreRia.Core.Api.Models
{
	public class ChangeUserPasswordRequest
	{
		public string OldPassword { get; set; }
		public string NewPassword { get; set; }
	}
}
