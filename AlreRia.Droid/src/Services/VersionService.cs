/*
 * Reads the installed version name of a package from Android's package manager, using the
 * MvvmCross application context.
 */
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Services
{
    public class VersionService : IVersionService
    {
        public string GetCurrentAppVersion(string packageName)
        {
            var context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            // GetPackageInfo throws NameNotFoundException when no package of that name is
            // installed.
            return context.PackageManager.GetPackageInfo(packageName, 0).VersionName;
        }
    }
}
