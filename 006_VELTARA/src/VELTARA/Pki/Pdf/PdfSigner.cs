using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.X509;

using X509Certificate = Org.BouncyCastle.X509.X509Certificate;

namespace VELTARA.Pki.Pdf {
	/// <summary>
	/// Adds a visible signature to a PDF as an incremental update (earlier signatures stay valid): a
	/// detached CMS signature made with the certificate's private key, with an RFC 3161 timestamp when
	/// the TSA is used, and an appearance drawn as the rendering mode says.
	/// </summary>
	public class PdfSigner {
		private readonly string source;
		private readonly string destination;
		private readonly X509Certificate2 certificate;

		public PdfSigner (string source, string destination, X509Certificate2 certificate) {
			this.source = source;
			this.destination = destination;
			this.certificate = certificate;
		}

		public event PdfEventHandler PdfProcessing;

		public string Reason { get; set; }
		public string Location { get; set; }
		public Bitmap SignatureImage { get; set; }
		public PdfSignatureAppearance.RenderingMode SignatureAppearance { get; set; }
		public bool ShowLabel { get; set; }
		public bool ShowEmail { get; set; }
		public bool ShowCQ1 { get; set; }
		public bool ShowCQ2 { get; set; }
		public bool ShowCQ3 { get; set; }
		public bool ShowDate { get; set; }
		public bool IsOrgProfile { get; set; }
		public bool UsedTsa { get; set; }
		public string TsaUrl { get; set; }
		public bool UsedProxy { get; set; }
		public WebProxy Proxy { get; set; }

		/// <summary>
		/// Signs at the box (PDF user units of the page, lower left corner and size). The appearance
		/// follows the page's own rotation; the viewer's rotation is taken for information only.
		/// </summary>
		public void Sign (int page, int llx, int lly, int width, int height, int rotation) {
			OnProcessing ("Đang chuẩn bị ký tài liệu...");
			PdfReader reader = new PdfReader (source);
			using (FileStream output = File.Create (destination)) {
				PdfStamper stamper = PdfStamper.CreateSignature (reader, output, '\0', null, true);
				PdfSignatureAppearance appearance = stamper.SignatureAppearance;
				appearance.Reason = Reason;
				appearance.Location = Location;
				appearance.SetVisibleSignature (new iTextSharp.text.Rectangle (llx, lly, llx + width, lly + height), page, null);
				appearance.SignatureRenderingMode = SignatureAppearance;
				if (SignatureImage != null && SignatureAppearance != PdfSignatureAppearance.RenderingMode.DESCRIPTION)
					appearance.SignatureGraphic = iTextSharp.text.Image.GetInstance (SignatureImage, ImageFormat.Png);
				appearance.Layer2Font = new iTextSharp.text.Font (BaseFont.CreateFont (FontFile (), BaseFont.IDENTITY_H, BaseFont.EMBEDDED), 8);
				appearance.Layer2Text = Description ();

				ITSAClient tsa = null;
				if (UsedTsa && !string.IsNullOrEmpty (TsaUrl)) {
					if (UsedProxy && Proxy != null)
						WebRequest.DefaultWebProxy = Proxy;
					tsa = new TSAClientBouncyCastle (TsaUrl);
					OnProcessing ("Đang ký tài liệu và lấy dấu thời gian...");
				} else {
					OnProcessing ("Đang ký tài liệu...");
				}
				X509Certificate signer = new X509CertificateParser ().ReadCertificate (certificate.RawData);
				MakeSignature.SignDetached (appearance, new X509Certificate2Signature (certificate, "SHA-256"),
					new List<X509Certificate> { signer }, null, null, tsa, 0, CryptoStandard.CMS);
			}
			OnProcessing ("Đã ký tài liệu.");
		}

		/// <summary>The signature's text: signer (or the organisation's units), e-mail and date as chosen.</summary>
		private string Description () {
			CertInfo info = new CertInfo (certificate);
			List<string> lines = new List<string> ();
			if (IsOrgProfile) {
				IList<string> units = info.OUs;
				List<string> parts = new List<string> ();
				if (ShowCQ3 && units.Count > 0)
					parts.Add (units [0]);
				if (ShowCQ2 && units.Count > 1)
					parts.Add (units [1]);
				if (ShowCQ1)
					parts.Add (info.O);
				lines.Add ((ShowLabel ? "Cơ quan: " : "") + string.Join (", ", parts));
			} else {
				lines.Add ((ShowLabel ? "Ký bởi: " : "") + info.CommonName);
			}
			if (ShowEmail && info.Email != "")
				lines.Add ("Email: " + info.Email);
			if (ShowDate)
				lines.Add ("Ngày ký: " + DateTime.Now.ToString ("dd/MM/yyyy HH:mm:ss"));
			return string.Join ("\n", lines);
		}

		/// <summary>The stamp's font (it has the Vietnamese letters), written out from the resources for the PDF library.</summary>
		private static string FontFile () {
			string path = Path.Combine (Path.GetTempPath (), "VELTARA.Pki.arial.ttf");
			if (!File.Exists (path))
				File.WriteAllBytes (path, Properties.Resources.arial);
			return path;
		}

		private void OnProcessing (string message) {
			if (PdfProcessing != null)
				PdfProcessing (new PdfProcessingEventArgs (message));
		}
	}
}
