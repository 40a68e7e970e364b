// Stand-in for the analytics and logging SDKs: the Fabric/Crashlytics/Answers bindings
// (Bindings.FabricSdk, Bindings.CrashlyticsKit, Bindings.AnswersKit), Mixpanel
// (Mixpanel.Android.MpMetrics) and loggly-csharp (Loggly, Loggly.Config); not the real libraries.
// Nothing is sent: each event is written to the log (standard error) as one line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Bindings.FabricSdk;
using Org.Json;

namespace Bindings.FabricSdk
{
    public abstract class Kit : Java.Lang.Object
    {
    }

    public class Fabric : Java.Lang.Object
    {
        private Fabric()
        {
        }

        public static Fabric With(Fabric fabric)
        {
            // Returns its argument and starts nothing here, while Fabric.with initializes the kits
            // it is given.
            return fabric;
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            /// <summary>
            /// Kits and Debuggable ignore their arguments in this stub; the real builder keeps them
            /// for Build.
            /// </summary>
            public Builder Kits(params Kit[] kits)
            {
                return this;
            }

            public Builder Debuggable(bool debuggable)
            {
                return this;
            }

            public Fabric Build()
            {
                return new Fabric();
            }
        }
    }
}

namespace Bindings.CrashlyticsKit
{
    public class Crashlytics : Kit
    {
        /// <summary>
        /// These setters only log the value under a key here, instead of setting the user fields
        /// Crashlytics attaches to crash reports.
        /// </summary>
        public static void SetUserIdentifier(string identifier)
        {
            SetString("user id", identifier);
        }

        public static void SetUserName(string name)
        {
            SetString("user name", name);
        }

        public static void SetUserEmail(string email)
        {
            SetString("user email", email);
        }

        public static void SetString(string key, string value)
        {
            AndroidHost.Log("I/Crashlytics: " + key + " = " + value);
        }

        public static void Log(string msg)
        {
            AndroidHost.Log("I/Crashlytics: log " + msg);
        }

        /// <summary>
        /// Only the message is logged here, while Crashlytics records the exception with its stack
        /// trace as a non-fatal issue.
        /// </summary>
        public static void LogException(Java.Lang.Throwable throwable)
        {
            AndroidHost.Log("I/Crashlytics: exception " + throwable.Message);
        }
    }
}

namespace Bindings.AnswersKit
{
    public abstract class AnswersEvent : Java.Lang.Object
    {
        internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

        public AnswersEvent PutCustomAttribute(string key, string value)
        {
            Attributes[key] = value;
            return this;
        }
    }

    public class CustomEvent : AnswersEvent
    {
        public CustomEvent(string eventName)
        {
            Attributes["event"] = eventName;
        }
    }

    public class ContentViewEvent : AnswersEvent
    {
        public ContentViewEvent PutContentName(string contentName)
        {
            Attributes["contentName"] = contentName;
            return this;
        }

        public ContentViewEvent PutContentType(string contentType)
        {
            Attributes["contentType"] = contentType;
            return this;
        }
    }

    public class SignUpEvent : AnswersEvent
    {
        public SignUpEvent PutSuccess(bool success)
        {
            Attributes["success"] = success.ToString();
            return this;
        }
    }

    public class LoginEvent : AnswersEvent
    {
        public LoginEvent PutSuccess(bool success)
        {
            Attributes["success"] = success.ToString();
            return this;
        }
    }

    public class SearchEvent : AnswersEvent
    {
    }

    public class Answers : Kit
    {
        public static Answers Instance { get; } = new Answers();

        public void LogCustom(CustomEvent e)
        {
            Write(e);
        }

        public void LogContentView(ContentViewEvent e)
        {
            Write(e);
        }

        public void LogSignUp(SignUpEvent e)
        {
            Write(e);
        }

        public void LogSearch(SearchEvent e)
        {
            Write(e);
        }

        public void LogLogin(LoginEvent e)
        {
            Write(e);
        }

        private static void Write(AnswersEvent e)
        {
            AndroidHost.Log("I/Answers: " + e.GetType().Name + " " + JsonSerializer.Serialize(e.Attributes));
        }
    }
}

namespace Mixpanel.Android.MpMetrics
{
    public class MixpanelAPI : Java.Lang.Object
    {
        private static readonly Dictionary<string, MixpanelAPI> _instances = new Dictionary<string, MixpanelAPI>();

        private MixpanelAPI()
        {
        }

        public static MixpanelAPI GetInstance(Context context, string token)
        {
            lock (_instances)
            {
                return _instances.TryGetValue(token, out var instance) ? instance : _instances[token] = new MixpanelAPI();
            }
        }

        /// <summary>
        /// A fresh random id per process in this stub, whereas Mixpanel keeps the distinct id
        /// stored on the device across launches.
        /// </summary>
        public string DistinctId { get; private set; } = Guid.NewGuid().ToString();

        public void Track(string eventName, JSONObject properties)
        {
            AndroidHost.Log("I/Mixpanel: track " + eventName + " " + properties);
        }

        public void Alias(string alias, string original)
        {
            AndroidHost.Log("I/Mixpanel: alias " + alias + " " + original);
        }

        public void Identify(string distinctId)
        {
            DistinctId = distinctId;
            AndroidHost.Log("I/Mixpanel: identify " + distinctId);
        }
    }

    public class Survey : Java.Lang.Object
    {
    }
}

namespace Loggly
{
    public interface ILogglyClient
    {
        Task Log(LogglyEvent logglyEvent);
    }

    public class LogglyClient : ILogglyClient
    {
        public Task Log(LogglyEvent logglyEvent)
        {
            AndroidHost.Log("I/Loggly: " + JsonSerializer.Serialize(logglyEvent.Data.Values));
            return Task.CompletedTask;
        }
    }

    public class LogglyEvent
    {
        public MessageData Data { get; } = new MessageData();
    }

    public class MessageData
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public void Add(string key, string format, params object[] args)
        {
            Values[key] = format == null ? null : string.Format(format, args);
        }

        public void Add(string key, object value)
        {
            Values[key] = value;
        }
    }
}

namespace Loggly.Config
{
    public enum LogTransport
    {
        Https,
        SyslogUdp,
        SyslogTcp,
        SyslogSecure
    }

    public interface ITag
    {
    }

    public class ApplicationNameTag : ITag
    {
        public string Formatter { get; set; }
    }

    public interface ITransportConfiguration
    {
        string EndpointHostname { get; set; }
        int EndpointPort { get; set; }
        LogTransport LogTransport { get; set; }
    }

    public interface ITagConfiguration
    {
        List<ITag> Tags { get; }
    }

    public interface ILogglyConfig
    {
        string CustomerToken { get; set; }
        string ApplicationName { get; set; }
        ITransportConfiguration Transport { get; }
        ITagConfiguration TagConfig { get; }
    }

    public class LogglyConfig : ILogglyConfig, ITransportConfiguration, ITagConfiguration
    {
        /// <summary>
        /// The values set on this instance are never read by LogglyClient in this stub, while
        /// loggly-csharp sends to the configured endpoint.
        /// </summary>
        public static ILogglyConfig Instance { get; } = new LogglyConfig();

        public string CustomerToken { get; set; }
        public string ApplicationName { get; set; }
        public ITransportConfiguration Transport => this;
        public ITagConfiguration TagConfig => this;
        public string EndpointHostname { get; set; }
        public int EndpointPort { get; set; }
        public LogTransport LogTransport { get; set; }
        public List<ITag> Tags { get; } = new List<ITag>();
    }
}
