/*
 * Builds the HttpMessageHandler for HTTP calls and adds the device's configured HTTP proxy when
 * one is set. Below API level 14 the host and port come from the older Proxy helpers, given the
 * top activity. From 14 on they come from the Java system properties http.proxyHost and
 * http.proxyPort, and a missing or unparsable port becomes -1.
 */
using System.Net;
using System.Net.Http;
using AlreRia.Core.Services;
using Java.Lang;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace AlreRia.Droid.Services
{
    public class ProxyConfiguratorService : IProxyConfiguratorService
    {
        public HttpMessageHandler Configure()
        {
            string proxyHost;
            int proxyPort;

            if ((int) global::Android.OS.Build.VERSION.SdkInt < 14)
            {
                var activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
                proxyHost = global::Android.Net.Proxy.GetHost(activity);
                proxyPort = global::Android.Net.Proxy.GetPort(activity);
            }
            else
            {
                proxyHost = JavaSystem.GetProperty("http.proxyHost");
                var proxyPortStr = JavaSystem.GetProperty("http.proxyPort");
                if (string.IsNullOrEmpty(proxyPortStr) || !int.TryParse(proxyPortStr, out proxyPort))
                {
                    proxyPort = -1;
                }
            }

            var httpClientHandler = new HttpClientHandler();
            // A proxy is set only with a non-blank host and a port of zero or more; for example a
            // host with no port property gives -1 and a handler without a proxy.
            if (!string.IsNullOrWhiteSpace(proxyHost) && proxyPort >= 0)
            {
                httpClientHandler.Proxy = new WebProxy(proxyHost, proxyPort);
            }

            return httpClientHandler;
        }
    }
}
