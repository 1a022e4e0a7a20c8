using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace VELTARA.Configuration {
	/// <summary>How a signer's visible signature is drawn.</summary>
	public class SignerProfile {
		public enum SignatureAppearanceMode {
			Description,
			Image,
			ImageAndDescription
		}

		public SignerProfile () {
		}

		public SignerProfile (string name, string imageBase64) {
			Name = name;
			ImageBase64 = imageBase64;
		}

		public string Name { get; set; }
		public SignatureAppearanceMode AppearanceMode { get; set; }
		public string ImageBase64 { get; set; }
		/// <summary>An organisation's profile shows its units (CQ1–CQ3) instead of a person's.</summary>
		public bool IsOrgProfile { get; set; }
		public bool ShowLabel { get; set; }
		public bool ShowDate { get; set; }
		public bool ShowEmail { get; set; }
		public bool ShowCQ1 { get; set; }
		public bool ShowCQ2 { get; set; }
		public bool ShowCQ3 { get; set; }

		[XmlIgnore]
		public Bitmap Image {
			get { return string.IsNullOrEmpty (ImageBase64) ? null : new Bitmap (new MemoryStream (Convert.FromBase64String (ImageBase64))); }
		}

		public override string ToString () {
			return Name;
		}
	}

	/// <summary>The signer profiles and the index of the default one (-1: none).</summary>
	public class SignerProfiles : List<SignerProfile> {
		public SignerProfiles () {
			DefaultSigner = -1;
		}

		public int DefaultSigner { get; set; }
	}
}
