// Stand-in for Plugin.LatestVersion; not the real library. The store's latest version is the
// setting ALRERIA_STORE_VERSION, which defaults to the installed version.
using System;
using System.Reflection;
using System.Threading.Tasks;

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
                var installed = Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
                var latest = Environment.GetEnvironmentVariable("ALRERIA_STORE_VERSION") ?? installed;
                return Task.FromResult(latest == installed);
            }
        }
    }
}
