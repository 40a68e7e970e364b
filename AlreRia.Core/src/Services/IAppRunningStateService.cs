/*
 * Reports whether the app is in the foreground or in the background or closed, as a RunningState.
 */
using AlreRia.Core.Api.Models.AppRunningState;

namespace AlreRia.Core.Services
{
    public interface IAppRunningStateService
    {
        RunningState GetRunningState();
    }
}
