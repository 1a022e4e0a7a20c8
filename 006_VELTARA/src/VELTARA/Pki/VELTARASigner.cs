using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509.Store;

using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace VELTARA.Pki {
	/// <summary>
	/// CMS (PKCS#7) signature of a message with a certificate's private key (SHA-256, the signer's certificate inside),
	/// detached or enveloping the message, with an RFC 3161 timestamp over the signature value when TsaUrl is set (a SHA-1
	/// imprint, the one the PDF verifiers check).
	/// </summary>
	public class VELTARASigner {
		private readonly byte[] message;
		private readonly X509Certificate2 certificate;

		public VELTARASigner (byte[] message, X509Certificate2 certificate) {
			this.message = message;
			this.certificate = certificate;
		}

		public bool Detach { get; set; }
		/// <summary>The proxy the TSA is reached through; null for none set.</summary>
		public WebProxy Proxy { get; set; }
		/// <summary>The TSA; null or empty for no timestamp.</summary>
		public string TsaUrl { get; set; }
		/// <summary>The CMS after SignMsg, DER-encoded.</summary>
		public byte[] SignedData { get; private set; }

		public event EventHandler<VELTARAEventArgs> SigningHandler;

		/// <exception cref="VELTARAException">no usable private key (InvalidSigningCertificate), or no timestamp (InvalidTimestamp)</exception>
		public void SignMsg () {
			CmsSignedData signed;
			Report ("Tạo chữ ký số bằng khóa bí mật của chứng thư");
			try {
				Org.BouncyCastle.X509.X509Certificate signer = DotNetUtilities.FromX509Certificate (certificate);
				CmsSignedDataGenerator generator = new CmsSignedDataGenerator ();
				generator.AddSigner (DotNetUtilities.GetKeyPair (certificate.PrivateKey).Private, signer, CmsSignedGenerator.DigestSha256);
				generator.AddCertificates (X509StoreFactory.Create ("Certificate/Collection", new X509CollectionStoreParameters (new[] { signer })));
				signed = generator.Generate (new CmsProcessableByteArray (message), !Detach);
			} catch (Exception ex) {
				throw new VELTARAException (ex.Message, VELTARAExceptionCode.InvalidSigningCertificate);
			}
			if (!string.IsNullOrEmpty (TsaUrl)) {
				Report ("Lấy dấu thời gian từ " + TsaUrl);
				try {
					signed = AddTimestamp (signed);
				} catch (Exception ex) {
					throw new VELTARAException (ex.Message, VELTARAExceptionCode.InvalidTimestamp);
				}
			}
			SignedData = signed.ContentInfo.GetEncoded (Asn1Encodable.Der);
			Report ("Hoàn tất chữ ký số");
		}

		private void Report (string msg) {
			if (SigningHandler != null)
				SigningHandler (this, new VELTARAEventArgs (msg));
		}

		/// <summary>The signed data with the TSA's token as the signer's signature-timestamp attribute.</summary>
		private CmsSignedData AddTimestamp (CmsSignedData signed) {
			SignerInformation signer = null;
			foreach (SignerInformation info in signed.GetSignerInfos ().GetSigners ())
				signer = info;
			TimeStampRequestGenerator requestGenerator = new TimeStampRequestGenerator ();
			requestGenerator.SetCertReq (true);
			TimeStampRequest request = requestGenerator.Generate (TspAlgorithms.Sha1,
				DigestUtilities.CalculateDigest ("SHA-1", signer.GetSignature ()), BigInteger.ValueOf (DateTime.UtcNow.Ticks));
			byte[] body = request.GetEncoded ();

			HttpWebRequest http = (HttpWebRequest)WebRequest.Create (TsaUrl);
			if (Proxy != null)
				http.Proxy = Proxy;
			http.Method = "POST";
			http.ContentType = "application/timestamp-query";
			http.ContentLength = body.Length;
			using (Stream stream = http.GetRequestStream ())
				stream.Write (body, 0, body.Length);
			TimeStampResponse response;
			using (WebResponse answer = http.GetResponse ())
			using (Stream stream = answer.GetResponseStream ())
				response = new TimeStampResponse (stream);
			response.Validate (request);
			if (response.TimeStampToken == null)
				throw new IOException ("The TSA gave no token: " + response.GetStatusString ());

			Attribute token = new Attribute (PkcsObjectIdentifiers.IdAASignatureTimeStampToken,
				new DerSet (Asn1Object.FromByteArray (response.TimeStampToken.GetEncoded ())));
			signer = SignerInformation.ReplaceUnsignedAttributes (signer, new AttributeTable (new Asn1EncodableVector (token)));
			return CmsSignedData.ReplaceSigners (signed, new SignerInformationStore (new[] { signer }));
		}
	}
}
