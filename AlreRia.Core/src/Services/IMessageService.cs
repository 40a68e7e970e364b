/*
 * Shows dialogs to the user: plain messages, an awaitable message, input prompts, a Wi-Fi change
 * prompt, an email prompt and a vendor prompt. Buttons are MessageButtonData objects that default
 * to null, so callers pass only the buttons they need.
 */
using System.Text;
using System.Threading.Tasks;
using AlreRia.Core.Data;
using AlreRia.Core.ViewModels;

namespace AlreRia.Core.Services
{
    public interface IMessageService
    {
        void ShowMessage(string title, string message, MessageButtonData positiveButton = null,
            MessageButtonData negativeButton = null);

        /// <summary>
        /// This is the only member that returns a Task, so it is the only dialog a caller can
        /// await. success defaults to true and custom to false.
        /// </summary>
        Task ShowMessageAsync(string title, string message, bool success = true, bool custom = false,
            MessageButtonData positiveButton = null, MessageButtonData negativeButton = null);

        void ShowInputMessage(string title, string message, MessageButtonData positiveButton = null,
            MessageButtonData negativeButton = null, WifiMonitorData selectedNetwork = null);

        void ShowInputMessageName(string title, string message, MessageButtonData positiveButton = null,
            MessageButtonData negativeButton = null, WifiMonitorData selectedNetwork = null);

        void ShowChangeWifiMessage(string title, string message, MessageButtonData positiveButton = null,
            MessageButtonData negativeButton = null, Api.Models.Alerts.AlreRiaDeviceDto selectedNetwork = null);
        /// <summary>
        /// Takes a StringBuilder rather than a string, so an implementation can write the entered
        /// address into the caller's own object.
        /// </summary>
        void ShowInputMessageEmail(string title, string message,
            MessageButtonData positiveButton = null, StringBuilder email = null);

        /// <summary>
        /// The OpenCamera delegate is required and comes before the optional buttons, and vendor is
        /// the last optional argument.
        /// </summary>
        void ShowVendorMessage(string title, string message, IotDevicesViewModel.OpenCamera openCameraDelegate,
            MessageButtonData positiveButton = null, MessageButtonData negativeButton = null, Api.Models.UnknownVendor vendor = null);
  }
}
