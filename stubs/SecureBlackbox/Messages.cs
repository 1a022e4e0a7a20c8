// Stand-in for SecureBlackbox's XML signature / XAdES / TSP / message classes (PKCS#7 EnvelopedData decryption, certificate key access), written from the callers, handing on to System.Security.Cryptography.Xml, System.Security.Cryptography.Pkcs and BouncyCastle.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509.Extension;
using SBCustomCertStorage;
using SBX509;

namespace SBX509
{
    public partial class TElX509Certificate
    {
        /// <summary>The RSA private key of a framework certificate as BouncyCastle parameters; null when it has none or it can't be read.</summary>
        private static AsymmetricKeyParameter KeyOf(X509Certificate2 certificate)
        {
            try
            {
                RSA rsa = certificate.HasPrivateKey ? certificate.PrivateKey as RSA : null;
                return rsa == null ? null : DotNetUtilities.GetRsaKeyPair(rsa).Private;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>The private key as an RSA object for System.Security.Cryptography.Xml; null when there is no RSA key.</summary>
        internal RSA SigningRsa()
        {
            if (x2 != null && x2.HasPrivateKey)
            {
                try
                {
                    RSA rsa = x2.PrivateKey as RSA;
                    if (rsa != null) return rsa;
                }
                catch (CryptographicException) { }
            }
            RsaPrivateCrtKeyParameters k = privateKey as RsaPrivateCrtKeyParameters;
            return k == null ? null : DotNetUtilities.ToRSA(k);
        }

        /// <summary>The framework certificate holding the private key, when the certificate came from one.</summary>
        internal X509Certificate2 FrameworkCertificateWithKey { get { return x2 != null && x2.HasPrivateKey ? x2 : null; } }
    }
}

namespace SBMessages
{
    /// <summary>
    /// Decrypts PKCS#7/CMS EnvelopedData (DER) with the private key of a certificate in CertStorage that one of
    /// its recipients names (issuer and serial number, or subject key identifier). Decrypt returns 0 on success,
    /// 8193 when the input is not EnvelopedData, 8194 when no recipient is a certificate of the storage, 8199
    /// when the matching certificate has no private key, 8197 when the content key can't be recovered with it,
    /// 8195 when the content can't be decrypted.
    /// </summary>
    public class TElMessageDecryptor
    {
        private const int Ok = 0, InvalidFormat = 8193, NoCertificate = 8194, ContentCorrupted = 8195, KeyDecryptionFailed = 8197, NoPrivateKey = 8199;

        public TElCustomCertStorage CertStorage { get; set; }

        /// <summary>Reads count bytes of inStream (0: to the end) and writes the decrypted content to outStream.</summary>
        public int Decrypt(Stream inStream, Stream outStream, int count)
        {
            byte[] data = TElX509Certificate.ReadAll(inStream, count);
            CmsEnvelopedData env;
            RecipientInformationStore recipients;
            try
            {
                env = new CmsEnvelopedData(data);
                recipients = env.GetRecipientInfos();
            }
            catch
            {
                return InvalidFormat;
            }
            if (CertStorage == null) return NoCertificate;
            bool matched = false;
            for (int i = 0; i < CertStorage.Count; i++)
            {
                TElX509Certificate cert = CertStorage.get_Certificates(i);
                if (cert == null || !cert.Loaded) continue;
                foreach (RecipientInformation ri in recipients.GetRecipients())
                {
                    if (!Names(ri.RecipientID, cert)) continue;
                    matched = true;
                    byte[] content;
                    if (cert.BcPrivateKey != null)
                    {
                        try { content = ri.GetContent(cert.BcPrivateKey); }
                        catch (CmsException e) { return e.InnerException is InvalidCipherTextException || e.Message.IndexOf("key", StringComparison.OrdinalIgnoreCase) >= 0 ? KeyDecryptionFailed : ContentCorrupted; }
                        catch { return ContentCorrupted; }
                    }
                    else if (cert.FrameworkCertificateWithKey != null)
                    {
                        // a key the framework holds but won't export: let EnvelopedCms use it
                        try
                        {
                            EnvelopedCms cms = new EnvelopedCms();
                            cms.Decode(data);
                            cms.Decrypt(new X509Certificate2Collection(cert.FrameworkCertificateWithKey));
                            content = cms.ContentInfo.Content;
                        }
                        catch { return KeyDecryptionFailed; }
                    }
                    else continue;
                    outStream.Write(content, 0, content.Length);
                    outStream.Flush();
                    return Ok;
                }
            }
            return matched ? NoPrivateKey : NoCertificate;
        }

        private static bool Names(RecipientID id, TElX509Certificate cert)
        {
            Org.BouncyCastle.X509.X509Certificate c = cert.BcCertificate;
            if (id.SerialNumber != null && id.Issuer != null)
                return id.SerialNumber.Equals(c.SerialNumber) && id.Issuer.Equivalent(c.IssuerDN);
            if (id.SubjectKeyIdentifier != null)
            {
                Asn1OctetString ext = c.GetExtensionValue(X509Extensions.SubjectKeyIdentifier);
                if (ext == null) return false;
                byte[] ski = Asn1OctetString.GetInstance(X509ExtensionUtilities.FromExtensionValue(ext)).GetOctets();
                return SBUtils.__Global.CompareContent(id.SubjectKeyIdentifier, ski)
                    || SBUtils.__Global.CompareContent(id.SubjectKeyIdentifier, new DerOctetString(ski).GetEncoded());
            }
            return false;
        }
    }
}
