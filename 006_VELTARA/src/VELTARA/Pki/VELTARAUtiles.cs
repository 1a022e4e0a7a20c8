using System;
using System.Net;
using System.Net.Sockets;

namespace VELTARA.Pki {
	public static class VELTARAUtiles {
		private const int TimeoutMs = 5000;

		/// <summary>Folder where downloaded CRLs are kept.</summary>
		public static string CrlDirectory { get; set; }

		/// <summary>The licence key the program was given; recorded only.</summary>
		public static string License { get; set; }

		/// <summary>True when the URL's server answers an HTTP request (whatever its status).</summary>
		public static bool IsUrlAvailable (string url) {
			try {
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create (url);
				request.Method = "HEAD";
				request.Timeout = TimeoutMs;
				using (request.GetResponse ()) {
					return true;
				}
			} catch (WebException ex) {
				return ex.Response != null;
			} catch {
				return false;
			}
		}

		/// <summary>True when the proxy's host accepts a connection on its port.</summary>
		public static bool ProxyTesting (WebProxy proxy) {
			if (proxy == null || proxy.Address == null)
				return false;
			try {
				using (TcpClient client = new TcpClient ()) {
					IAsyncResult connecting = client.BeginConnect (proxy.Address.Host, proxy.Address.Port, null, null);
					if (!connecting.AsyncWaitHandle.WaitOne (TimeoutMs))
						return false;
					client.EndConnect (connecting);
					return true;
				}
			} catch {
				return false;
			}
		}

		/// <summary>Tests a proxy given as "host" or "host:port".</summary>
		public static bool ProxyTesting (string proxyServer) {
			try {
				return ProxyTesting (new WebProxy (proxyServer));
			} catch {
				return false;
			}
		}
	}
}
