/*
 * Reports whether this app is in the foreground by asking the system ActivityManager, and picks
 * one of two queries by Android API level. It returns Running only when a foreground process, or
 * the top task, belongs to this app's package; otherwise it returns NotRunning.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using AppRunningState = AlreRia.Core.Api.Models.AppRunningState;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// App running state service.
    /// </summary>
    public class AppRunningStateService : IAppRunningStateService
    {
        /// <summary>
        /// Service name passed to GetSystemService to obtain the ActivityManager.
        /// </summary>
        private const string Activity = "activity";

        /// <summary>
        /// Gets the state of the running.
        /// </summary>
        /// <returns>The running state.</returns>
        public AppRunningState.RunningState GetRunningState()
        {
            Context context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            var activityManager = (ActivityManager) context.GetSystemService(Activity);

            // SdkInt above 20 means API 21 or later, where the process list is scanned; on API 20
            // and earlier the branch below reads the top task instead.
            if ((int) Build.VERSION.SdkInt > 20)
            {
                IList<ActivityManager.RunningAppProcessInfo> procInfos = activityManager.RunningAppProcesses;
                // A null process list counts the same as finding no match.
                if (procInfos == null) return AppRunningState.RunningState.NotRunning;

                foreach (ActivityManager.RunningAppProcessInfo processInfo in procInfos)
                {
                    // Only processes at foreground importance count, so a background process of
                    // this package is ignored. One process can host several packages, so each
                    // entry of PkgList is compared with this app's package name.
                    if (processInfo.Importance == Importance.Foreground)
                        foreach (string activeProcess in processInfo.PkgList)
                        {
                            if (activeProcess.Equals(context.PackageName))
                            {
                                return AppRunningState.RunningState.Running;
                            }
                        }
                }
            }
            else
            {
                IList<ActivityManager.RunningTaskInfo> taskInfo = activityManager.GetRunningTasks(1);
                // GetRunningTasks(1) asks for at most one task, the most recent, and that task's
                // top activity package decides the result.
                ComponentName componentInfo = taskInfo[0].TopActivity;
                if (componentInfo.PackageName.Equals(context.PackageName))
                {
                    return AppRunningState.RunningState.Running;
                }
            }

            // Reached when no foreground process or top task matched this package.
            return AppRunningState.RunningState.NotRunning;
        }
    }
}
