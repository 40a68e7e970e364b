/*
 * Holds a settable push token next to members that register and unregister.
 */
namespace AlreRia.Core.Services
{
    public interface IPushNotificationService
    {
        string Token { get; set; }

        void Register();

        void Unregister();
    }
}
