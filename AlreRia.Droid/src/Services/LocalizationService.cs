/*
 * Looks up localized strings in the Strings resources, and maps the Android default locale to a
 * .NET CultureInfo with a fixed fallback culture.
 */
using System.Globalization;
using System.Resources;
using AlreRia.Core;
using AlreRia.Core.Localization;
using AlreRia.Core.Services;

namespace AlreRia.Droid.Services
{
    public class LocalizationService : ILocalizationService
    {
        private const string DefaultLangauge = "ru-RU";

        /// <summary>
        /// IgnoreCase lets a key match a resource name regardless of letter case.
        /// </summary>
        private readonly ResourceManager Manager = new ResourceManager(typeof(Strings)) { IgnoreCase = true };

        /// <summary>
        /// Gets the value by key.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="key">Key.</param>
        public string GetValue(string key)
        {
            // Uses the current UI culture; a key with no resource gives null.
            return this.Manager.GetString(key);
        }

        /// <summary>
        /// Gets the current language.
        /// </summary>
        /// <returns>The current language.</returns>
        public CultureInfo GetCurrentLanguage()
        {
            var androidLocale = Java.Util.Locale.Default;
            // Java locales print as language_COUNTRY, for example ru_RU, which becomes ru-RU for
            // .NET.
            var netLanguage = androidLocale.ToString().Replace("_", "-");
            try
            {
                return new CultureInfo(netLanguage);
            }
            catch
            {
                // Any name that CultureInfo rejects falls back to the default culture.
                return new CultureInfo(DefaultLangauge);
            }
        }
    }
}
