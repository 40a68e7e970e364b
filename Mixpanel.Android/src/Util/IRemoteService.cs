using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Mixpanel.Android.Util
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='RemoteService']"
	[Register ("com/mixpanel/android/util/RemoteService", "", "Mixpanel.Android.Util.IRemoteServiceInvoker")]
	public interface IRemoteService : IJavaObject {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='RemoteService']/method[@name='isOnline' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register ("isOnline", "(Landroid/content/Context;)Z", "GetIsOnline_Landroid_content_Context_Handler:Mixpanel.Android.Util.IRemoteServiceInvoker, BrateLio")]
		bool IsOnline (global::Android.Content.Context context);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.mixpanel.android.util']/interface[@name='RemoteService']/method[@name='performRequest' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map'] and parameter[3][@type='javax.net.ssl.SSLSocketFactory']]"
		[Register ("performRequest", "(Ljava/lang/String;Ljava/util/Map;Ljavax/net/ssl/SSLSocketFactory;)[B", "GetPerformRequest_Ljava_lang_String_Ljava_util_Map_Ljavax_net_ssl_SSLSocketFactory_Handler:Mixpanel.Android.Util.IRemoteServiceInvoker, BrateLio")]
		byte[] PerformRequest (string endpointUrl, global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> parameters, global::Javax.Net.Ssl.SSLSocketFactory socketFactory);

	}
}
