/*
 * Has one member, which takes no arguments and returns nothing.
 */
namespace AlreRia.Core.Services
{
    public interface IPaymentService
    {
        void OpenStripeSite();
    }
}
