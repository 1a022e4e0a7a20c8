// Stand-in for iTextSharp 5, written from the callers, handing on to iTextSharp.LGPLv2.Core and BouncyCastle.
// The signing side: a stamper that appends a signature, its appearance, and MakeSignature.SignDetached with
// external signatures (BouncyCastle 1.9 key or X509Certificate2), RFC 3161 timestamps, OCSP and CRL clients.
extern alias lgpl;
extern alias bc2;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using iTextSharp.text.pdf.security;
using L = lgpl::iTextSharp.text.pdf;
using X509Certificate2 = System.Security.Cryptography.X509Certificates.X509Certificate2;

namespace iTextSharp.text.pdf
{
    public class BaseFont
    {
        public const string IDENTITY_H = "Identity-H", IDENTITY_V = "Identity-V", CP1252 = "Cp1252", CP1250 = "Cp1250",
            WINANSI = "Cp1252", HELVETICA = "Helvetica", TIMES_ROMAN = "Times-Roman", COURIER = "Courier";
        public const bool EMBEDDED = true, NOT_EMBEDDED = false;
        internal readonly L.BaseFont Inner;
        private BaseFont(L.BaseFont inner) { Inner = inner; }
        public static BaseFont CreateFont(string name, string encoding, bool embedded) { return new BaseFont(L.BaseFont.CreateFont(name, encoding, embedded)); }
    }

    public class PdfStamper : IDisposable
    {
        internal readonly L.PdfStamper Inner;
        private readonly PdfReader reader;
        private PdfSignatureAppearance appearance;

        private PdfStamper(PdfReader reader, L.PdfStamper inner) { this.reader = reader; Inner = inner; }
        public PdfStamper(PdfReader reader, Stream os) : this(reader, new L.PdfStamper(reader.Inner, os)) { }
        public PdfStamper(PdfReader reader, Stream os, char pdfVersion) : this(reader, new L.PdfStamper(reader.Inner, os, pdfVersion)) { }
        public PdfStamper(PdfReader reader, Stream os, char pdfVersion, bool append) : this(reader, new L.PdfStamper(reader.Inner, os, pdfVersion, append)) { }

        /// <summary>A stamper that adds a signature; with append the earlier revisions (and signatures) stay intact.</summary>
        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion)
        {
            return new PdfStamper(reader, L.PdfStamper.CreateSignature(reader.Inner, os, pdfVersion));
        }
        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion, string tempFile)
        {
            return new PdfStamper(reader, L.PdfStamper.CreateSignature(reader.Inner, os, pdfVersion, tempFile));
        }
        public static PdfStamper CreateSignature(PdfReader reader, Stream os, char pdfVersion, string tempFile, bool append)
        {
            return new PdfStamper(reader, L.PdfStamper.CreateSignature(reader.Inner, os, pdfVersion, tempFile, append));
        }

        public PdfReader Reader { get { return reader; } }
        public AcroFields AcroFields { get { return new AcroFields(reader, Inner.AcroFields); } }
        public PdfSignatureAppearance SignatureAppearance
        {
            get
            {
                if (appearance == null && Inner.SignatureAppearance != null) appearance = new PdfSignatureAppearance(this, Inner.SignatureAppearance);
                return appearance;
            }
        }

        /// <summary>Password encryption (encryptionType as PdfWriter's STANDARD_ENCRYPTION_40/128, ENCRYPTION_AES_128).</summary>
        public void SetEncryption(byte[] userPassword, byte[] ownerPassword, int permissions, int encryptionType)
        {
            Inner.SetEncryption(userPassword, ownerPassword, permissions, encryptionType);
        }

        /// <summary>Writes the document out. After MakeSignature.SignDetached the signature has written it already.</summary>
        public void Close()
        {
            if (appearance != null && appearance.Inner.IsPreClosed()) return;
            Inner.Close();
        }
        public void Dispose() { Close(); }
    }

    public class PdfSignatureAppearance
    {
        public enum RenderingMode { DESCRIPTION, NAME_AND_DESCRIPTION, GRAPHIC_AND_DESCRIPTION, GRAPHIC }
        public const int NOT_CERTIFIED = 0, CERTIFIED_NO_CHANGES_ALLOWED = 1, CERTIFIED_FORM_FILLING = 2, CERTIFIED_FORM_FILLING_AND_ANNOTATIONS = 3;

        internal readonly L.PdfSignatureAppearance Inner;
        private readonly PdfStamper stamper;
        private Image signatureGraphic, image;
        private Font layer2Font;

        internal PdfSignatureAppearance(PdfStamper stamper, L.PdfSignatureAppearance inner)
        {
            this.stamper = stamper; Inner = inner;
            Inner.Acro6Layers = true; // iTextSharp 5 draws no "?" and "Signature Not Verified" layers
        }

        public PdfStamper Stamper { get { return stamper; } }
        public string Reason { get { return Inner.Reason; } set { Inner.Reason = value; } }
        public string Location { get { return Inner.Location; } set { Inner.Location = value; } }
        public string Contact { get { return Inner.Contact; } set { Inner.Contact = value; } }
        public string SignatureCreator { get { return Inner.SignatureCreator; } set { Inner.SignatureCreator = value; } }
        public DateTime SignDate { get { return Inner.SignDate; } set { Inner.SignDate = value; } }
        public string Layer2Text { get { return Inner.Layer2Text; } set { Inner.Layer2Text = value; } }
        public string Layer4Text { get { return Inner.Layer4Text; } set { Inner.Layer4Text = value; } }
        public bool Acro6Layers { get { return Inner.Acro6Layers; } set { Inner.Acro6Layers = value; } }
        public int CertificationLevel { get { return Inner.CertificationLevel; } set { Inner.CertificationLevel = value; } }
        public int RunDirection { get { return Inner.RunDirection; } set { Inner.RunDirection = value; } }
        public float ImageScale { get { return Inner.ImageScale; } set { Inner.ImageScale = value; } }
        public Font Layer2Font { get { return layer2Font; } set { layer2Font = value; Inner.Layer2Font = value == null ? null : value.Inner; } }
        /// <summary>The background image of layer 2.</summary>
        public Image Image { get { return image; } set { image = value; Inner.Image = value == null ? null : value.Inner; } }
        /// <summary>The picture drawn beside (GRAPHIC_AND_DESCRIPTION) or instead of (GRAPHIC) the text.</summary>
        public Image SignatureGraphic { get { return signatureGraphic; } set { signatureGraphic = value; Inner.SignatureGraphic = value == null ? null : value.Inner; } }
        public RenderingMode SignatureRenderingMode { get; set; }
        /// <summary>The signer's certificate, for the default text; SignDetached sets it from the chain.</summary>
        public X509Certificate Certificate { get; set; }
        public string FieldName { get { return Inner.FieldName; } }
        public int Page { get { return Inner.Page; } }
        public Rectangle Rect { get { return Inner.Rect == null ? null : new Rectangle(Inner.Rect); } }
        public Rectangle PageRect { get { return Inner.PageRect == null ? null : new Rectangle(Inner.PageRect); } }
        public bool IsInvisible() { return Inner.IsInvisible(); }
        public string GetNewSigName() { return Inner.GetNewSigName(); }

        /// <summary>A new visible signature field on the page (from 1), box in user units; a null name makes a new one.</summary>
        public void SetVisibleSignature(Rectangle pageRect, int page, string fieldName) { Inner.SetVisibleSignature(pageRect.ToLgpl(), page, fieldName); }
        /// <summary>Signs the existing blank signature field of that name.</summary>
        public void SetVisibleSignature(string fieldName) { Inner.SetVisibleSignature(fieldName); }

        /// <summary>Hands the rendering mode on: the package draws description, name and description, or graphic and
        /// description; GRAPHIC alone is drawn as the layer-2 picture, fitted, with no text.</summary>
        internal void ApplyRenderingMode()
        {
            switch (SignatureRenderingMode)
            {
                case RenderingMode.NAME_AND_DESCRIPTION:
                    Inner.Render = L.PdfSignatureAppearance.SignatureRender.NameAndDescription; break;
                case RenderingMode.GRAPHIC_AND_DESCRIPTION:
                    // Without a SignatureGraphic this falls back to the description alone, where
                    // iTextSharp 5 throws for a GRAPHIC_AND_DESCRIPTION appearance that has no
                    // signature image.
                    Inner.Render = signatureGraphic != null ? L.PdfSignatureAppearance.SignatureRender.GraphicAndDescription
                                                            : L.PdfSignatureAppearance.SignatureRender.Description;
                    break;
                case RenderingMode.GRAPHIC:
                    Inner.Render = L.PdfSignatureAppearance.SignatureRender.Description;
                    // With no SignatureGraphic, GRAPHIC draws the plain description here, where
                    // iTextSharp 5 throws for the missing image. With one, the package's Image and
                    // Layer2Text are overwritten, but the Image property of this wrapper still
                    // returns whatever the caller set before.
                    if (signatureGraphic != null)
                    {
                        Inner.Image = signatureGraphic.Inner;
                        Inner.ImageScale = -1;
                        Inner.Layer2Text = "";
                    }
                    break;
                default:
                    Inner.Render = L.PdfSignatureAppearance.SignatureRender.Description; break;
            }
        }
    }
}

namespace iTextSharp.text.pdf.security
{
    public enum CryptoStandard { CMS, CADES }

    /// <summary>Makes the signature value: hash algorithm ("SHA-256"), key algorithm ("RSA") and the signing itself.</summary>
    public interface IExternalSignature
    {
        string GetHashAlgorithm();
        string GetEncryptionAlgorithm();
        byte[] Sign(byte[] message);
    }

    public interface ITSAClient
    {
        int GetTokenSizeEstimate();
        IDigest GetMessageDigest();
        byte[] GetTimeStampToken(byte[] imprint);
    }

    public interface IOcspClient
    {
        byte[] GetEncoded(X509Certificate checkCert, X509Certificate rootCert, string url);
    }

    public interface ICrlClient
    {
        ICollection<byte[]> GetEncoded(X509Certificate checkCert, string url);
    }

    internal static class Algorithms
    {
        /// <summary>"SHA-256", "sha256", "SHA256" → "SHA256".</summary>
        internal static string Plain(string hash) { return hash.Replace("-", "").ToUpperInvariant(); }

        /// <summary>"sha256" → "SHA-256", the name the package and DigestUtilities both take.</summary>
        internal static string Name(string hash)
        {
            DerObjectIdentifier oid = DigestUtilities.GetObjectIdentifier(Plain(hash));
            if (oid == null) throw new ArgumentException("Unknown hash algorithm: " + hash);
            return DigestUtilities.GetAlgorithmName(oid);
        }

        internal static string Of(AsymmetricKeyParameter key)
        {
            if (key is RsaKeyParameters) return "RSA";
            if (key is DsaKeyParameters) return "DSA";
            if (key is ECKeyParameters) return "ECDSA";
            throw new ArgumentException("Unknown key algorithm: " + key.GetType().Name);
        }
    }

    /// <summary>Signs with a BouncyCastle 1.9 private key.</summary>
    public class PrivateKeySignature : IExternalSignature
    {
        private readonly AsymmetricKeyParameter pk;
        private readonly string hashAlgorithm, encryptionAlgorithm;

        public PrivateKeySignature(ICipherParameters pk, string hashAlgorithm)
        {
            this.pk = (AsymmetricKeyParameter)pk;
            this.hashAlgorithm = Algorithms.Name(hashAlgorithm);
            encryptionAlgorithm = Algorithms.Of(this.pk);
        }

        public string GetHashAlgorithm() { return hashAlgorithm; }
        public string GetEncryptionAlgorithm() { return encryptionAlgorithm; }
        public byte[] Sign(byte[] message)
        {
            ISigner signer = SignerUtilities.GetSigner(Algorithms.Plain(hashAlgorithm) + "with" + encryptionAlgorithm);
            signer.Init(true, pk);
            signer.BlockUpdate(message, 0, message.Length);
            return signer.GenerateSignature();
        }
    }

    /// <summary>Signs with the private key of an X509Certificate2 (from a PFX or the certificate store).</summary>
    public class X509Certificate2Signature : IExternalSignature
    {
        private readonly X509Certificate2 certificate;
        private readonly string hashAlgorithm, encryptionAlgorithm;

        public X509Certificate2Signature(X509Certificate2 certificate, string hashAlgorithm)
        {
            if (!certificate.HasPrivateKey) throw new ArgumentException("The certificate has no private key.");
            this.certificate = certificate;
            this.hashAlgorithm = Algorithms.Name(hashAlgorithm);
            switch (certificate.PublicKey.Oid.Value)
            {
                case "1.2.840.113549.1.1.1": encryptionAlgorithm = "RSA"; break;
                case "1.2.840.10040.4.1": encryptionAlgorithm = "DSA"; break;
                // An ECDSA key gets past the constructor here, but Sign has no EC branch and ends
                // in an exception. iTextSharp 5 rejects any key that is neither RSA nor DSA when
                // the object is built.
                case "1.2.840.10045.2.1": encryptionAlgorithm = "ECDSA"; break;
                default: throw new ArgumentException("Unknown key algorithm: " + certificate.PublicKey.Oid.Value);
            }
        }

        public string GetHashAlgorithm() { return hashAlgorithm; }
        public string GetEncryptionAlgorithm() { return encryptionAlgorithm; }
        public byte[] Sign(byte[] message)
        {
            string hash = Algorithms.Plain(hashAlgorithm);
            AsymmetricAlgorithm key = certificate.PrivateKey;
            var csp = key as RSACryptoServiceProvider;
            if (csp != null) return csp.SignData(message, hash);
            var rsa = key as RSA;
            if (rsa != null) return rsa.SignData(message, new HashAlgorithmName(hash), RSASignaturePadding.Pkcs1);
            var dsa = key as DSACryptoServiceProvider;
            if (dsa != null) return DsaToDer(dsa.SignData(message));
            throw new CryptographicException("The certificate's private key can't sign here: " + (key == null ? "none" : key.GetType().Name));
        }

        private static byte[] DsaToDer(byte[] rs)
        {
            int half = rs.Length / 2;
            return new DerSequence(new DerInteger(new BigInteger(1, rs, 0, half)), new DerInteger(new BigInteger(1, rs, half, half))).GetEncoded();
        }
    }

    /// <summary>An RFC 3161 client over HTTP (BouncyCastle TSP), through WebRequest's default proxy.</summary>
    public class TSAClientBouncyCastle : ITSAClient
    {
        private readonly string url, username, password, digestAlgorithm;
        private int tokenSizeEstimate;

        public TSAClientBouncyCastle(string url) : this(url, null, null, 4096, "SHA-256") { }
        public TSAClientBouncyCastle(string url, string username, string password) : this(url, username, password, 4096, "SHA-256") { }
        public TSAClientBouncyCastle(string url, string username, string password, int tokSzEstimate, string digestAlgorithm)
        {
            this.url = url; this.username = username; this.password = password;
            tokenSizeEstimate = tokSzEstimate; this.digestAlgorithm = digestAlgorithm;
        }

        public int GetTokenSizeEstimate() { return tokenSizeEstimate; }
        public IDigest GetMessageDigest() { return DigestUtilities.GetDigest(Algorithms.Plain(digestAlgorithm)); }

        /// <summary>Asks the TSA for a token over the imprint (its hash algorithm is told by its length) and checks the answer.</summary>
        public byte[] GetTimeStampToken(byte[] imprint)
        {
            string oid;
            // The OID follows the imprint's length, so a 32-byte imprint is always sent as SHA-256
            // whatever digestAlgorithm says, while iTextSharp 5 takes it from the client's
            // digestAlgorithm. Only other lengths fall back to digestAlgorithm here, and a name
            // BouncyCastle doesn't know fails there.
            switch (imprint.Length)
            {
                case 20: oid = TspAlgorithms.Sha1; break;
                case 32: oid = TspAlgorithms.Sha256; break;
                case 48: oid = TspAlgorithms.Sha384; break;
                case 64: oid = TspAlgorithms.Sha512; break;
                default: oid = DigestUtilities.GetObjectIdentifier(Algorithms.Plain(digestAlgorithm)).Id; break;
            }
            var gen = new TimeStampRequestGenerator();
            gen.SetCertReq(true);
            TimeStampRequest request = gen.Generate(oid, imprint, BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            byte[] body = request.GetEncoded();

            var http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = "application/timestamp-query";
            http.ContentLength = body.Length;
            if (!string.IsNullOrEmpty(username))
                http.Headers["Authorization"] = "Basic " + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(username + ":" + password));
            using (Stream s = http.GetRequestStream()) s.Write(body, 0, body.Length);
            byte[] answer;
            using (var response = (HttpWebResponse)http.GetResponse())
            using (Stream s = response.GetResponseStream())
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                answer = ms.ToArray();
                if (string.Equals(response.Headers["Content-Transfer-Encoding"], "base64", StringComparison.OrdinalIgnoreCase))
                    answer = Convert.FromBase64String(System.Text.Encoding.ASCII.GetString(answer));
            }
            var tsResponse = new TimeStampResponse(answer);
            tsResponse.Validate(request);
            TimeStampToken token = tsResponse.TimeStampToken;
            if (token == null)
                throw new IOException("The TSA " + url + " gave no token: status " + tsResponse.Status + " " + tsResponse.GetStatusString());
            byte[] encoded = token.GetEncoded();
            tokenSizeEstimate = encoded.Length + 32;
            return encoded;
        }
    }

    public static class MakeSignature
    {
        /// <summary>Signs the appearance's document with a detached PKCS#7 (CMS) or CAdES signature and writes it out.</summary>
        public static void SignDetached(PdfSignatureAppearance sap, IExternalSignature externalSignature, ICollection<X509Certificate> chain,
            ICollection<ICrlClient> crlList, IOcspClient ocspClient, ITSAClient tsaClient, int estimatedSize, CryptoStandard sigtype)
        {
            var certs = new List<X509Certificate>(chain);
            if (certs.Count == 0) throw new ArgumentException("The certificate chain is empty.");
            var chain2 = new bc2::Org.BouncyCastle.X509.X509Certificate[certs.Count];
            for (int k = 0; k < certs.Count; ++k) chain2[k] = PdfPKCS7.ToBc2(certs[k]);
            if (sap.Certificate == null) sap.Certificate = certs[0];

            var crlBytes = new List<byte[]>();
            if (crlList != null)
                foreach (ICrlClient client in crlList)
                    foreach (X509Certificate c in certs)
                    {
                        ICollection<byte[]> got = client.GetEncoded(c, null);
                        if (got != null) foreach (byte[] b in got) if (b != null) crlBytes.Add(b);
                    }
            byte[] ocsp = ocspClient != null && certs.Count > 1 ? ocspClient.GetEncoded(certs[0], certs[1], null) : null;

            if (estimatedSize == 0)
            {
                estimatedSize = 8192;
                foreach (byte[] b in crlBytes) estimatedSize += b.Length + 10;
                if (ocsp != null) estimatedSize += ocsp.Length + 4192;
                if (tsaClient != null) estimatedSize += tsaClient.GetTokenSizeEstimate() + 4192;
            }

            L.PdfSignatureAppearance lsap = sap.Inner;
            lsap.SetCrypto(null, chain2, null, L.PdfSignatureAppearance.WincerSigned);
            sap.ApplyRenderingMode();
            var dic = new L.PdfSignature(L.PdfName.AdobePpklite, sigtype == CryptoStandard.CADES ? L.PdfName.EtsiCadesDetached : L.PdfName.AdbePkcs7Detached);
            if (lsap.Reason != null) dic.Reason = lsap.Reason;
            if (lsap.Location != null) dic.Location = lsap.Location;
            if (lsap.Contact != null) dic.Contact = lsap.Contact;
            // SignatureCreator set on the appearance is not written into this dictionary, unlike
            // iTextSharp 5's SignDetached, which copies it along with Reason, Location and
            // Contact.
            dic.Date = new L.PdfDate(lsap.SignDate);
            dic.Name = CommonName(certs[0]);
            lsap.CryptoDictionary = dic;

            var exclusions = new lgpl::System.util.NullValueDictionary<L.PdfName, int>();
            exclusions[L.PdfName.Contents] = estimatedSize * 2 + 2;
            lsap.PreClose(exclusions);

            string hashAlgorithm = externalSignature.GetHashAlgorithm();
            IDigest digest = DigestUtilities.GetDigest(Algorithms.Plain(hashAlgorithm));
            var buf = new byte[8192];
            Stream range = lsap.RangeStream;
            int n;
            while ((n = range.Read(buf, 0, buf.Length)) > 0) digest.BlockUpdate(buf, 0, n);
            byte[] hash = DigestUtilities.DoFinal(digest);

            var lstd = sigtype == CryptoStandard.CADES ? lgpl::iTextSharp.text.pdf.security.CryptoStandard.Cades : lgpl::iTextSharp.text.pdf.security.CryptoStandard.Cms;
            var pkcs7 = new L.PdfPkcs7(null, chain2, null, hashAlgorithm, false);
            byte[] attributes = pkcs7.GetAuthenticatedAttributeBytes(hash, ocsp, crlBytes, lstd);
            pkcs7.SetExternalDigest(externalSignature.Sign(attributes), null, externalSignature.GetEncryptionAlgorithm());
            byte[] encoded = pkcs7.GetEncodedPkcs7(hash, tsaClient == null ? null : new TsaAdapter(tsaClient), ocsp, crlBytes, lstd);
            if (encoded.Length > estimatedSize) throw new IOException("Not enough space for the signature: " + encoded.Length + " > " + estimatedSize);

            var contents = new byte[estimatedSize];
            Array.Copy(encoded, contents, encoded.Length);
            var update = new L.PdfDictionary();
            update.Put(L.PdfName.Contents, new L.PdfString(contents).SetHexWriting(true));
            lsap.Close(update);
        }

        private static string CommonName(X509Certificate c)
        {
            var cn = c.SubjectDN.GetValueList(X509Name.CN);
            return cn.Count > 0 ? (string)cn[0] : c.SubjectDN.ToString();
        }

        /// <summary>The package asks its own TSA interface; this hands the imprint on to the caller's client.</summary>
        private class TsaAdapter : L.ITsaClient
        {
            private readonly ITSAClient client;
            internal TsaAdapter(ITSAClient client) { this.client = client; }
            public int GetTokenSizeEstimate() { return client.GetTokenSizeEstimate(); }
            public byte[] GetTimeStampToken(L.PdfPkcs7 caller, byte[] imprint) { return client.GetTimeStampToken(imprint); }
        }
    }
}
