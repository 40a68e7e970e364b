/*
 * Returns the version string for the given package name.
 */
namespace AlreRia.Core.Services
{
    public interface IVersionService
    {
        string GetCurrentAppVersion(string packageName);
    }
}
