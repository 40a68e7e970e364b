/*
 * Show takes the message to display and Hide takes no arguments.
 */
namespace AlreRia.Core.Services
{
    public interface ILoadingService
    {
        void Show(string message);

        void Hide();
    }
}
