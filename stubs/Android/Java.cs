// Stand-in for the Java side of Xamarin.Android (Java.Lang, Java.Util, Java.IO, Java.Interop,
// Javax.Net.Ssl, Org.Json) and the Android.Runtime attributes; not the real library. Only the
// members the app calls, plain .NET underneath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>Resource ids are fixed constants here; nothing to update.</summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
        /// <summary>
        /// Empty here; in Xamarin.Android, Dispose releases the object's reference to its Java
        /// peer.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Empty here; in Java, notify wakes a thread waiting on this object's monitor and throws
        /// if the caller does not hold that monitor.
        /// </summary>
        public void Notify()
        {
        }
    }

    public interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _action;

        public Runnable(Action action)
        {
            _action = action;
        }

        public void Run()
        {
            _action();
        }
    }

    public interface ICharSequence : Android.Runtime.IJavaObject
    {
    }

    public class Throwable : System.Exception, Android.Runtime.IJavaObject
    {
        public Throwable(string message, System.Exception inner = null) : base(message, inner)
        {
        }

        public static Throwable FromException(System.Exception e)
        {
            return e as Throwable ?? new Throwable(e.Message, e);
        }

        public void Dispose()
        {
        }
    }

    public class RuntimeException : Throwable
    {
        public RuntimeException(string message) : base(message)
        {
        }
    }

    public static class JavaSystem
    {
        /// <summary>No Java system properties are set on this device (no http proxy).</summary>
        public static string GetProperty(string name)
        {
            // Always null here, even for properties that Java itself always defines, such as
            // line.separator.
            return null;
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        private readonly string _name;

        private Locale(string name)
        {
            _name = name;
        }

        public static Locale Default => new Locale(CultureInfo.CurrentCulture.Name.Replace('-', '_'));

        public override string ToString()
        {
            return _name;
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public override string ToString()
        {
            return Path;
        }
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

namespace Javax.Net.Ssl
{
    public class SSLSocketFactory : Java.Lang.Object
    {
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public JSONObject Put(string name, string value)
        {
            _values[name] = value;
            return this;
        }

        public override string ToString()
        {
            // System.Text.Json escapes characters such as < by default, which Android's JSONObject
            // does not.
            return JsonSerializer.Serialize(_values);
        }
    }
}
