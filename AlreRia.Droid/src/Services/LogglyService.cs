using System.Collections.Generic;
using AlreRia.Core.Services;
using Loggly;

namespace AlreRia.Droid.Services
{
    public class LogglyService : ILogglyService
    {
        private readonly ILogglyClient _logglyClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AlreRia.Droid.Services.LogglyService"/> class.
        /// </summary>
        public LogglyService()
        {
            _logglyClient = new LogglyClient();
        }

        /// <summary>
        /// Sends the log.
        /// </summary>
        /// <param name="eventKey">Event key.</param>
        /// <param name="eventFormat">Event format.</param>
        /// <param name="eventValueArgs">Event value arguments.</param>
        /// <param name="additionalInfoKey">Additional info key.</param>
        /// <param name="additionalInfoValues">Additional info values.</param>
        public void SendLog(string eventKey, string eventFormat, object eventValueArgs,
                string additionalInfoKey, Dictionary<string, string> additionalInfoValues)
        {
            var e = new LogglyEvent();
            // Every event key gets the platform prefix so Android entries can be told apart from
            // other platforms.
            e.Data.Add("[Platform: Android] " + eventKey, eventFormat, eventValueArgs);
            // The additional info dictionary is stored under its own key, next to the formatted
            // event entry.
            e.Data.Add(additionalInfoKey, additionalInfoValues);

            _logglyClient.Log(e);
        }
    }
}
