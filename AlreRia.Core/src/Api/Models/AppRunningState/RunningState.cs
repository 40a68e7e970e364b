/*
 * NotRunning aliases BackgroundOrClosed (0) and Running aliases Foreground (1), so each pair
 * compares equal.
 */
namespace AlreRia.Core.Api.Models.AppRunningState
{
    public enum RunningState
    {
        BackgroundOrClosed,

        Foreground,

        NotRunning = BackgroundOrClosed,

        Running = Foreground,
    }
}
