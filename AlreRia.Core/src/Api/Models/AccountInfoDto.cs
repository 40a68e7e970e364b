namespace AlreRia.Core.Api.Models
{
    /// <summary>
    /// The user part of the account info; also the target of the push-setting patch.
    /// </summary>
    public class AccountInfoDto
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public bool AllowPushNotifications { get; set; }
    }
}
