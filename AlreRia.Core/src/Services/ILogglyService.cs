/*
 * Sends one log event made of a key, a format with its arguments, and a named dictionary of extra
 * info.
 */
using System.Collections.Generic;

namespace AlreRia.Core.Services
{
    public interface ILogglyService
    {
        void SendLog(string eventKey, string eventFormat, object eventValueArgs, string additionalInfoKey,
            Dictionary<string, string> additionalInfoValues);
    }
}
