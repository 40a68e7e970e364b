/*
 * Declares two delegates, each taking one bool success flag and returning nothing.
 */
namespace AlreRia.Core.ViewModels
{
    public delegate void AccountInfoChangedEventHandler(bool success);

    public delegate void SavedPasswordEventHandler(bool success);
}
