// Stand-in for Plugin.LatestVersion; not the real library. The store's latest version is the
// setting ALRERIA_STORE_VERSION (such as 1.2); the installed one is the versionName of the app's
// Properties/AndroidManifest.xml beside the program. Without the setting the app is up to date.
using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Plugin.LatestVersion.Abstractions
{
    public interface ILatestVersion
    {
        Task<bool> IsUsingLatestVersion();
    }
}

namespace Plugin.LatestVersion
{
    using Plugin.LatestVersion.Abstractions;

    public static class CrossLatestVersion
    {
        public static ILatestVersion Current { get; } = new StoreVersion();

        private class StoreVersion : ILatestVersion
        {
            public Task<bool> IsUsingLatestVersion()
            {
                var latest = Environment.GetEnvironmentVariable("ALRERIA_STORE_VERSION");
                var manifest = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml")).Root;
                var installed = (string)manifest.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android"));
                return Task.FromResult(latest == null || Version.Parse(latest) <= Version.Parse(installed));
            }
        }
    }
}
