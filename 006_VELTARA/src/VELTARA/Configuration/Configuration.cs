using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;

namespace VELTARA.Configuration {
	/// <summary>
	/// Settings of the PDF signer and the updater: timestamp server, proxy, certificate checking
	/// and signer profiles, kept as XML in the user's application data folder.
	/// </summary>
	public class Configuration {
		private static string FilePath {
			get { return Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.ApplicationData), "VELTARA", "Configuration.xml"); }
		}

		[ThreadStatic]
		private static bool loading;

		/// <summary>The saved settings, or the defaults when none are saved.</summary>
		public Configuration () {
			PdfSignerProfiles = new SignerProfiles ();
			AdditionalCrls = new string[0];
			if (loading || !File.Exists (FilePath))
				return;
			loading = true;
			try {
				using (FileStream stream = File.OpenRead (FilePath)) {
					Configuration saved = (Configuration)new XmlSerializer (typeof (Configuration)).Deserialize (stream);
					foreach (System.Reflection.PropertyInfo property in typeof (Configuration).GetProperties ())
						if (property.CanWrite)
							property.SetValue (this, property.GetValue (saved));
				}
			} finally {
				loading = false;
			}
		}

		public void Save () {
			Directory.CreateDirectory (Path.GetDirectoryName (FilePath));
			using (FileStream stream = File.Create (FilePath))
				new XmlSerializer (typeof (Configuration)).Serialize (stream, this);
		}

		public bool UsedTsa { get; set; }
		public string TsaAddress { get; set; }
		public bool UsedProxy { get; set; }
		public bool AutoDetectProxy { get; set; }
		public bool BypassPxForLocal { get; set; }
		public bool UsePxAuth { get; set; }
		public string PxAddress { get; set; }
		public int PxPort { get; set; }
		public string PxUsername { get; set; }
		public string PxPassword { get; set; }
		public bool AllowedOnlineCheckingCert { get; set; }
		public bool AllowedOCSPForCheckingSigningCert { get; set; }
		public string[] AdditionalCrls { get; set; }
		public SignerProfiles PdfSignerProfiles { get; set; }

		/// <summary>PdfSignerProfiles.DefaultSigner as saved (a list's own members are not serialized).</summary>
		public int DefaultSignerIndex {
			get { return PdfSignerProfiles.DefaultSigner; }
			set { PdfSignerProfiles.DefaultSigner = value; }
		}

		/// <summary>The proxy the settings describe, or null when none is set.</summary>
		[XmlIgnore]
		public WebProxy Proxy {
			get {
				if (string.IsNullOrEmpty (PxAddress))
					return null;
				WebProxy proxy = new WebProxy (PxAddress, PxPort) { BypassProxyOnLocal = BypassPxForLocal };
				if (UsePxAuth)
					proxy.Credentials = new NetworkCredential (PxUsername, PxPassword);
				return proxy;
			}
		}
	}
}
