/*
 * Returns the current CultureInfo and looks up localized text by key.
 */
using System.Globalization;

namespace AlreRia.Core.Services
{
    public interface ILocalizationService
    {
        CultureInfo GetCurrentLanguage();

        string GetValue(string key);
    }
}
