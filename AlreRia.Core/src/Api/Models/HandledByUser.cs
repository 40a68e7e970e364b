/*
 * Describes the user who handled an alert as public fields; RegisteredAt is text and RoleIds lists
 * role ids.
 */
namespace AlreRia.Core.Api.Models
{
	public class HandledByUser
	{
        public string Id;
        public string Email;
        public string UserName;
        public string Name;
        public string Image;
        public string Source;
        public string RegisteredAt;
        public int ServiceProviderId;
        public string[] RoleIds;

	}
}
