// Stand-in for the smaller Android namespaces of Xamarin.Android (Android, Android.Util,
// Android.Graphics, Android.Text, Android.Webkit, Android.Net, Android.Net.Wifi, Android.Telephony,
// Android.Locations, Android.Provider, Android.Database, Android.Media); not the
// real library. The network comes from the machine's interfaces and the Wi-Fi from AndroidHost.SetWifi;
// there is no GPS fix and no content provider; a Canvas keeps only the colours drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android
{
    public sealed class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Camera = "android.permission.CAMERA";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's resources (@android:id/...); the field names lower-cased are the XML names.</summary>
    public sealed class Resource
    {
        public static class Id
        {
            public const int List = 0x0102000a;
            public const int Message = 0x0102000b;
            public const int Tabcontent = 0x01020011;
            public const int Tabs = 0x01020013;
            public const int Title = 0x01020016;
            public const int Button1 = 0x01020019;
            public const int Button2 = 0x0102001a;
            public const int Button3 = 0x0102001b;
            public const int Content = 0x01020002;
            public const int Custom = 0x0102002b;
        }

        public static class Attribute
        {
            public const int ProgressBarStyleSmall = 0x01010079;
        }

        public static class Animation
        {
        }
    }
}

namespace Android.Util
{
    /// <summary>Writes to the host log (standard error), one line a call.</summary>
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            return Write("D", tag, msg);
        }

        public static int Debug(string tag, string format, params object[] args)
        {
            return Write("D", tag, string.Format(format, args));
        }

        public static int Info(string tag, string msg)
        {
            return Write("I", tag, msg);
        }

        public static int Error(string tag, string msg)
        {
            return Write("E", tag, msg);
        }

        private static int Write(string level, string tag, string msg)
        {
            AndroidHost.Log(level + "/" + tag + ": " + msg);
            // Always 0 here; Android's Log methods return the number of bytes written.
            return 0;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        internal DisplayMetrics(int width, int height, float density)
        {
            WidthPixels = width;
            HeightPixels = height;
            Density = density;
        }

        public int WidthPixels { get; }
        public int HeightPixels { get; }
        public float Density { get; }
    }

    /// <summary>The attributes of one layout element; GetAttributeValue(namespaceUri, name) as Android does.</summary>
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeNamespace(int index);
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string namespaceURI, string name);
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    public class Typeface : Java.Lang.Object
    {
    }

    public struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Transparent => new Color(0, 0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Black => new Color(0, 0, 0);
        public static Color Red => new Color(255, 0, 0);

        /// <summary>#RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex digits are read, so a named colour such as "red", which Android's
            // parseColor accepts, throws FormatException here; Android throws
            // IllegalArgumentException for an unknown colour.
            var argb = Convert.ToUInt32(colorString.TrimStart('#'), 16);
            if (colorString.Length == 7)
            {
                argb |= 0xFF000000;
            }
            return new Color((int)(argb >> 16) & 255, (int)(argb >> 8) & 255, (int)argb & 255, (int)(argb >> 24));
        }
    }

    public class Point : Java.Lang.Object
    {
        public int X;
        public int Y;
    }

    /// <summary>Keeps the bytes it was made from (a file, or none for a drawable).</summary>
    public class Bitmap : Java.Lang.Object
    {
        internal byte[] Data = new byte[0];

        /// <summary>
        /// Format and quality are ignored, and the bytes the bitmap was made from are written back,
        /// so a drawable writes nothing; Android encodes the pixels in the given format.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            stream.Write(Data, 0, Data.Length);
            return true;
        }

        public enum CompressFormat
        {
            Jpeg,
            Png
        }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id)
        {
            // Returns an empty bitmap for any id; Android decodes the resource and returns null
            // when it cannot.
            return new Bitmap();
        }

        public static Bitmap DecodeFile(string pathName)
        {
            // A missing or unreadable file throws here, where Android's decodeFile returns null.
            return new Bitmap { Data = File.ReadAllBytes(pathName) };
        }
    }

    public class Paint : Java.Lang.Object
    {
        public Color Color { get; set; }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
        }
    }

    /// <summary>A view's drawing surface, the size of the screen's width; it keeps the colour of each shape drawn.</summary>
    public class Canvas : Java.Lang.Object
    {
        internal readonly List<Color> _drawn = new List<Color>();

        public int Width => AndroidHost.ScreenWidth;
        public int Height => AndroidHost.ScreenWidth;

        public void DrawArc(RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint)
        {
            _drawn.Add(paint.Color);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal int ResourceId;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}

namespace Android.Text
{
    public enum SpanTypes
    {
        ExclusiveExclusive = 33,
        Composing = 256
    }

    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    internal class CharSequence : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public CharSequence(string text)
        {
            _text = text ?? "";
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public class SpannableString : Java.Lang.Object, ISpanned
    {
        private readonly string _text;

        public SpannableString(string source)
        {
            _text = source;
        }

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
        }

        public override string ToString()
        {
            return _text;
        }
    }

    /// <summary>Keeps the text of the HTML, without its tags.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source)
        {
            // Tags are simply dropped, so <br> and <p> give no line breaks, unlike Android, which
            // turns them into newlines.
            return new CharSequence(WebUtility.HtmlDecode(Regex.Replace(source, "<[^>]*>", "")));
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        {
            Text = text;
            Start = start;
            BeforeCount = beforeCount;
            AfterCount = afterCount;
        }

        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static IMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}

namespace Android.Text.Style
{
    public class ForegroundColorSpan : Java.Lang.Object
    {
        public ForegroundColorSpan(Color color)
        {
        }
    }
}

namespace Android.Webkit
{
    /// <summary>
    /// Loads nothing; it keeps the URL or the data it was given. A page given as data that frames
    /// another page keeps the framed page's URL.
    /// </summary>
    public class WebView : View
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        internal string Data { get; private set; }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            var frame = System.Text.RegularExpressions.Regex.Match(data ?? "", "<iframe[^>]*\\bsrc=\"([^\"]*)\"");
            Url = frame.Success ? frame.Groups[1].Value : "data:" + mimeType;
            Data = data;
        }

        /// <summary>
        /// The client is dropped, so none of its callbacks ever run.
        /// </summary>
        public void SetWebChromeClient(WebChromeClient client)
        {
        }
    }

    public class WebChromeClient : Java.Lang.Object
    {
    }

    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }
        public ZoomDensity DefaultZoom { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; }
        public bool AllowFileAccess { get; set; }

        public void SetRenderPriority(RenderPriority priority)
        {
        }

        public void SetPluginState(PluginState state)
        {
        }

        public enum ZoomDensity
        {
            Far,
            Medium,
            Close
        }

        public enum RenderPriority
        {
            Normal,
            High,
            Low
        }

        public enum PluginState
        {
            On,
            OnDemand,
            Off
        }
    }
}

namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    /// <summary>"scheme://authority/path?query#fragment", or an opaque "scheme:rest".</summary>
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
            var colon = text.IndexOf(':');
            var first = text.IndexOfAny(new[] { '/', '?', '#' });
            if (colon > 0 && (first < 0 || colon < first))
            {
                Scheme = text.Substring(0, colon);
            }
            var rest = Scheme == null ? text : text.Substring(colon + 1);
            if (Scheme != null && !rest.StartsWith("/"))
            {
                return;
            }
            if (rest.StartsWith("//"))
            {
                var end = rest.IndexOfAny(new[] { '/', '?', '#' }, 2);
                Authority = end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
                rest = end < 0 ? "" : rest.Substring(end);
            }
            var stop = rest.IndexOfAny(new[] { '?', '#' });
            Path = System.Uri.UnescapeDataString(stop < 0 ? rest : rest.Substring(0, stop));
        }

        public string Scheme { get; }
        /// <summary>
        /// Kept as written, not decoded, unlike Android's getAuthority.
        /// </summary>
        public string Authority { get; }
        public string Path { get; }
        public string LastPathSegment => Path?.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return _text;
        }
    }

    /// <summary>
    /// Connected while the machine has a network interface up (the loopback counts); the active
    /// network is Wi-Fi when AndroidHost.SetWifi named one, mobile otherwise.
    /// </summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        internal ConnectivityManager()
        {
        }

        public NetworkInfo ActiveNetworkInfo => Up ? new NetworkInfo(AndroidHost.WifiSsid != null ? ConnectivityType.Wifi : ConnectivityType.Mobile, true) : null;

        private static bool Up => NetworkInterface.GetAllNetworkInterfaces()
            .Any(n => n.OperationalStatus == OperationalStatus.Up || n.NetworkInterfaceType == NetworkInterfaceType.Loopback);

        public NetworkInfo GetNetworkInfo(ConnectivityType networkType)
        {
            return new NetworkInfo(networkType, Up && (networkType == ConnectivityType.Wifi) == (AndroidHost.WifiSsid != null));
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type, bool connected)
        {
            Type = type;
            IsConnected = connected;
        }

        public ConnectivityType Type { get; }
        public int Subtype => 0;
        public bool IsConnected { get; }
        public bool IsConnectedOrConnecting => IsConnected;
    }

    public static class Proxy
    {
        public static string GetHost(Context ctx)
        {
            return null;
        }

        public static int GetPort(Context ctx)
        {
            return -1;
        }
    }
}

namespace Android.Net.Wifi
{
    /// <summary>The phone's Wi-Fi is what AndroidHost.SetWifi says; none set means not connected.</summary>
    public class WifiManager : Java.Lang.Object
    {
        internal WifiManager()
        {
        }

        /// <summary>
        /// Always true here, even when AndroidHost.SetWifi named no network.
        /// </summary>
        public bool IsWifiEnabled => true;
        public WifiInfo ConnectionInfo => new WifiInfo();
    }

    public class WifiInfo : Java.Lang.Object
    {
        internal WifiInfo()
        {
            var ssid = AndroidHost.WifiSsid;
            SSID = ssid == null ? "<unknown ssid>" : "\"" + ssid + "\"";
            BSSID = ssid == null ? "02:00:00:00:00:00" : AndroidHost.WifiBssid;
            Frequency = ssid == null ? -1 : AndroidHost.WifiFrequency;
            NetworkId = ssid == null ? -1 : 1;
        }

        public string SSID { get; }
        public string BSSID { get; }
        public int Frequency { get; }
        public int NetworkId { get; }
    }
}

namespace Android.Telephony
{
    public enum NetworkType
    {
        Unknown = 0,
        Lte = 13
    }
}

namespace Android.Locations
{
    public enum Availability
    {
        OutOfService = 0,
        TemporarilyUnavailable = 1,
        Available = 2
    }

    public interface ILocationListener : IJavaObject
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>The device has no location provider enabled.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";

        internal LocationManager()
        {
        }

        public bool IsProviderEnabled(string provider)
        {
            return false;
        }

        public IList<string> GetProviders(bool enabledOnly)
        {
            return new List<string>();
        }

        public Location GetLastKnownLocation(string provider)
        {
            return null;
        }

        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
        }

        public void RemoveUpdates(ILocationListener listener)
        {
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }

    public static class DocumentsContract
    {
        public static bool IsDocumentUri(Context context, Android.Net.Uri uri)
        {
            // Checks only the content scheme and a /document/ path; Android also requires the
            // authority to be an installed documents provider and accepts tree document paths.
            return uri?.Scheme == "content" && uri.Path?.StartsWith("/document/") == true;
        }

        public static string GetDocumentId(Android.Net.Uri documentUri)
        {
            // Takes the last segment of the already decoded path, so an id that holds an encoded
            // slash splits: for .../document/primary%3ADownload%2Fa.pdf this gives a.pdf, where
            // Android gives primary:Download/a.pdf. Android also throws for a non-document URI,
            // which here just yields a segment or null.
            return documentUri.LastPathSegment;
        }
    }

    public static class MediaStore
    {
        public static class Images
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }

        public static class Video
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/video/media");
            }
        }

        public static class Audio
        {
            public static class Media
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/audio/media");
            }
        }
    }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        bool MoveToFirst();
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }

    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged()
        {
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2
    }

    public class AudioAttributes : Java.Lang.Object
    {
    }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
        {
            // The type is ignored: the notification sound URI comes back even for
            // RingtoneType.Ringtone, where Android gives the default ringtone.
            return Android.Net.Uri.Parse("content://settings/system/notification_sound");
        }
    }
}
