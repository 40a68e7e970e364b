/*
 * Decides whether this app's own package is currently in the foreground. It picks the
 * ActivityManager query that the running Android version supports: the process list on newer
 * versions, the top running task on older ones.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System.Collections.Generic;

namespace AlreRia.Droid.PushNotification
{
    public class AppState 
    {
        /// <summary>
        /// Passed to GetSystemService. "activity" is the value of Context.ActivityService, so the
        /// cast to ActivityManager holds.
        /// </summary>
        private const string Activity = "activity";
        public  bool IsAppInBackgroungOrClosed(Context context)
        {
            // Starts as true and is cleared only on a match, so finding no match reports
            // background.
            bool isInBackground = true;

            ActivityManager activityManager = (ActivityManager)context.GetSystemService(Activity);

            // SDK levels above 20 scan the running process list. Older levels look at the top
            // activity of the most recent task.
            if ((int)Build.VERSION.SdkInt > 20)
            {
                IList<ActivityManager.RunningAppProcessInfo> runningProcesses = activityManager.RunningAppProcesses;
                // A null process list is treated as background.
                if (runningProcesses == null)
                {
                    return true;
                }

                foreach (ActivityManager.RunningAppProcessInfo processInfo in runningProcesses)
                {
                    // The app counts as foreground only when its package appears in the PkgList of
                    // a process whose Importance is Foreground. The loop keeps scanning after a
                    // match, but that does not change the result.
                    if (processInfo.Importance == Importance.Foreground)
                    {
                        foreach (string activeProcess in processInfo.PkgList)
                        {
                            if (activeProcess.Equals(context.PackageName))
                            {
                                isInBackground = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Requests just one task, the most recent, and compares the package of its top
                // activity with this app's.
                IList<ActivityManager.RunningTaskInfo> taskInfo = activityManager.GetRunningTasks(1);
                ComponentName componentInfo = taskInfo[0].TopActivity;
                if (componentInfo.PackageName.Equals(context.PackageName))
                {
                    isInBackground = false;
                }
            }
            return isInBackground;
        }
    }
}
