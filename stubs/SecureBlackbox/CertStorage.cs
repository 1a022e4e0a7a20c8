// Stand-in for SecureBlackbox's certificate classes (certificate storages over X509Store, and CRLs), written from the callers, handing on to BouncyCastle and System.Security.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using SBUtils;
using SBX509;

namespace SBCustomCertStorage
{
    /// <summary>Results of <see cref="TElCustomCertStorage.Validate"/>.</summary>
    public static class CertificateValidity
    {
        public const int Valid = 0;
        /// <summary>An issuer was found by name but its key does not verify the signature (or a self-signed one doesn't verify).</summary>
        public const int InvalidSignature = 1;
        /// <summary>The time given lies outside the certificate's validity period.</summary>
        public const int OutOfValidityPeriod = 2;
        /// <summary>No issuer certificate was found.</summary>
        public const int IssuerNotFound = 3;
        /// <summary>No certificate (null or not loaded).</summary>
        public const int NoCertificate = 4;
    }

    /// <summary>A list of certificates with issuer lookup and a one-level validity check.</summary>
    public abstract class TElCustomCertStorage
    {
        protected abstract IList<TElX509Certificate> List { get; }

        public int Count { get { return List.Count; } }

        public TElX509Certificate get_Certificates(int index) { return List[index]; }

        /// <summary>The certificates, by index.</summary>
        public IList<TElX509Certificate> Certificates { get { return new ReadOnlyCollection<TElX509Certificate>(List); } }

        /// <summary>Adds the certificate; with copyPrivateKey its private key (if any) goes along.</summary>
        public abstract void Add(TElX509Certificate certificate, bool copyPrivateKey);

        public abstract void Remove(int index);

        /// <summary>
        /// Index of the certificate in this storage that issued certificate (same name as its
        /// issuer, and its key verifies the signature); -1 when there is none and for a
        /// self-signed certificate, which has no issuer but itself.
        /// </summary>
        public int GetIssuerCertificate(TElX509Certificate certificate)
        {
            if (certificate == null || !certificate.Loaded || certificate.SelfSigned) return -1;
            IList<TElX509Certificate> list = List;
            for (int i = 0; i < list.Count; i++)
                if (certificate.IsSignedBy(list[i])) return i;
            return -1;
        }

        /// <summary>
        /// Sets result (and returns it): 0 when the certificate is within its validity period at
        /// time and its signature verifies with its issuer's key, the issuer being found in this
        /// storage (a Windows storage also looks in the My, AddressBook, CA and Root stores) or
        /// being the certificate itself. Other codes: see <see cref="CertificateValidity"/>.
        /// </summary>
        public int Validate(TElX509Certificate certificate, ref int result, DateTime time)
        {
            result = Check(certificate, time);
            return result;
        }

        /// <summary>Candidate issuers for Validate.</summary>
        protected virtual IEnumerable<TElX509Certificate> IssuerCandidates()
        {
            return List;
        }

        private int Check(TElX509Certificate cert, DateTime time)
        {
            if (cert == null || !cert.Loaded) return CertificateValidity.NoCertificate;
            DateTime t = Der.ToUtc(time);
            if (t < cert.BcCertificate.NotBefore || t > cert.BcCertificate.NotAfter)
                return CertificateValidity.OutOfValidityPeriod;
            if (cert.BcCertificate.IssuerDN.Equivalent(cert.BcCertificate.SubjectDN))
                return cert.SelfSigned ? CertificateValidity.Valid : CertificateValidity.InvalidSignature;
            bool named = false;
            foreach (TElX509Certificate candidate in IssuerCandidates())
            {
                if (candidate == null || !candidate.Loaded) continue;
                if (!cert.BcCertificate.IssuerDN.Equivalent(candidate.BcCertificate.SubjectDN)) continue;
                named = true;
                if (cert.IsSignedBy(candidate)) return CertificateValidity.Valid;
            }
            return named ? CertificateValidity.InvalidSignature : CertificateValidity.IssuerNotFound;
        }
    }

    /// <summary>Certificates held in memory.</summary>
    public class TElMemoryCertStorage : TElCustomCertStorage
    {
        private readonly List<TElX509Certificate> list = new List<TElX509Certificate>();

        protected override IList<TElX509Certificate> List { get { return list; } }

        public override void Add(TElX509Certificate certificate, bool copyPrivateKey)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");
            certificate.CheckLoaded();
            list.Add(certificate.Clone(copyPrivateKey));
        }

        public override void Remove(int index)
        {
            list.RemoveAt(index);
        }
    }
}

namespace SBWinCertStorage
{
    using SBCustomCertStorage;

    /// <summary>The store names a TElWinCertStorage works on: one per line of Text.</summary>
    public class TElSystemStoreNames
    {
        private readonly List<string> names = new List<string>();

        internal event EventHandler Changed;

        public int Count { get { return names.Count; } }

        public string this[int index] { get { return names[index]; } }

        public string Text
        {
            get { return string.Join("\r\n", names); }
            set
            {
                names.Clear();
                foreach (string s in (value ?? "").Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
                    if (s.Trim().Length > 0) names.Add(s.Trim());
                OnChanged();
            }
        }

        public int Add(string name)
        {
            names.Add(name ?? "");
            OnChanged();
            return names.Count - 1;
        }

        public void Clear()
        {
            names.Clear();
            OnChanged();
        }

        internal IList<string> Names { get { return names; } }

        private void OnChanged()
        {
            EventHandler h = Changed;
            if (h != null) h(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The current user's system certificate stores (X509Store, CurrentUser), those named in
    /// SystemStores ("My", "AddressBook", "CA", "Root", any case). Certificates read from it carry
    /// the store name as written in SystemStores in their StorageName.
    /// </summary>
    public class TElWinCertStorage : TElCustomCertStorage
    {
        private static readonly string[] StandardStores = { "My", "AddressBook", "CA", "Root" };

        private readonly TElSystemStoreNames systemStores = new TElSystemStoreNames();
        private List<TElX509Certificate> cache;

        public TElWinCertStorage()
        {
            systemStores.Changed += delegate { cache = null; };
        }

        public TElSystemStoreNames SystemStores { get { return systemStores; } }

        protected override IList<TElX509Certificate> List
        {
            get
            {
                if (cache == null)
                {
                    List<TElX509Certificate> l = new List<TElX509Certificate>();
                    foreach (string name in systemStores.Names) l.AddRange(Read(name));
                    cache = l;
                }
                return cache;
            }
        }

        /// <summary>
        /// Adds the certificate to the first store named in SystemStores. With copyPrivateKey an
        /// RSA private key is also kept where Mono's store finds it (its key pair folder, under the
        /// certificate's SHA-1 thumbprint), so the store gives the certificate back with its key.
        /// </summary>
        public override void Add(TElX509Certificate certificate, bool copyPrivateKey)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");
            certificate.CheckLoaded();
            if (systemStores.Count == 0) throw new InvalidOperationException("No system store selected");
            X509Certificate2 x = copyPrivateKey && certificate.PrivateKeyExists
                ? certificate.ToX509Certificate2(true)
                : certificate.ToX509Certificate2(false);
            X509Store store = Open(systemStores[0], OpenFlags.ReadWrite);
            try
            {
                store.Add(x);
            }
            finally
            {
                store.Close();
                cache = null;
            }
            if (copyPrivateKey && certificate.PrivateKeyExists) KeepPrivateKey(certificate, x);
        }

        /// <summary>Removes the certificate at index from the store it was read from.</summary>
        public override void Remove(int index)
        {
            TElX509Certificate cert = List[index];
            X509Store store = Open(cert.StorageName, OpenFlags.ReadWrite);
            try
            {
                store.Remove(new X509Certificate2(cert.RawData));
            }
            finally
            {
                store.Close();
                cache = null;
            }
        }

        protected override IEnumerable<TElX509Certificate> IssuerCandidates()
        {
            foreach (TElX509Certificate c in List) yield return c;
            foreach (string name in StandardStores)
                foreach (TElX509Certificate c in Read(name)) yield return c;
        }

        private static List<TElX509Certificate> Read(string name)
        {
            List<TElX509Certificate> l = new List<TElX509Certificate>();
            X509Store store;
            try
            {
                store = Open(name, OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
            }
            catch
            {
                return l; // a store that doesn't exist yet holds nothing
            }
            try
            {
                foreach (X509Certificate2 x in store.Certificates)
                {
                    try { l.Add(TElX509Certificate.FromStore(x, name)); }
                    catch { /* unreadable entry */ }
                }
            }
            finally
            {
                store.Close();
            }
            return l;
        }

        private static X509Store Open(string name, OpenFlags flags)
        {
            X509Store store;
            switch ((name ?? "").Trim().ToUpperInvariant())
            {
                case "MY": store = new X509Store(StoreName.My, StoreLocation.CurrentUser); break;
                case "ADDRESSBOOK": store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser); break;
                case "CA": store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser); break;
                case "ROOT": store = new X509Store(StoreName.Root, StoreLocation.CurrentUser); break;
                case "TRUST": store = new X509Store(StoreName.TrustedPeople, StoreLocation.CurrentUser); break;
                case "DISALLOWED": store = new X509Store(StoreName.Disallowed, StoreLocation.CurrentUser); break;
                default: store = new X509Store(name, StoreLocation.CurrentUser); break;
            }
            store.Open(flags);
            return store;
        }

        /// <summary>
        /// Mono's X509Store reads a certificate's private key from the key container named by the
        /// upper-case hex hash of the certificate's to-be-signed part (hashed with the digest of
        /// its signature algorithm); put an RSA key there. Elsewhere (or for other keys) nothing is done.
        /// </summary>
        private static void KeepPrivateKey(TElX509Certificate certificate, X509Certificate2 added)
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            try
            {
                RSAParameters? p = null;
                RsaPrivateCrtKeyParameters bcKey = certificate.BcPrivateKey as RsaPrivateCrtKeyParameters;
                if (bcKey != null) p = DotNetUtilities.ToRSAParameters(bcKey);
                else if (added.HasPrivateKey && added.PrivateKey is RSA) p = ((RSA)added.PrivateKey).ExportParameters(true);
                if (!p.HasValue) return;
                CspParameters csp = new CspParameters();
                csp.KeyContainerName = MonoKeyContainerName(certificate);
                if (csp.KeyContainerName == null) return;
                using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(csp))
                {
                    rsa.ImportParameters(p.Value);
                    rsa.PersistKeyInCsp = true;
                }
            }
            catch
            {
                // the certificate stays in the store without its key
            }
        }

        private static string MonoKeyContainerName(TElX509Certificate certificate)
        {
            string digest;
            switch (certificate.BcCertificate.SigAlgOid)
            {
                case "1.2.840.113549.1.1.4": digest = "MD5"; break;
                case "1.2.840.113549.1.1.5": case "1.2.840.10040.4.3": case "1.2.840.10045.4.1": digest = "SHA-1"; break;
                case "1.2.840.113549.1.1.14": case "1.2.840.10045.4.3.1": digest = "SHA-224"; break;
                case "1.2.840.113549.1.1.11": case "1.2.840.10045.4.3.2": digest = "SHA-256"; break;
                case "1.2.840.113549.1.1.12": case "1.2.840.10045.4.3.3": digest = "SHA-384"; break;
                case "1.2.840.113549.1.1.13": case "1.2.840.10045.4.3.4": digest = "SHA-512"; break;
                default: return null;
            }
            byte[] h = DigestUtilities.CalculateDigest(digest, certificate.BcCertificate.GetTbsCertificate());
            return BitConverter.ToString(h).Replace("-", "");
        }
    }
}

namespace SBCRL
{
    /// <summary>One revoked certificate of a CRL.</summary>
    public class TElRevocationItem
    {
        /// <summary>Serial number as the big-endian two's complement bytes of the INTEGER.</summary>
        public byte[] SerialNumber { get; internal set; } = new byte[0];
        /// <summary>Local time.</summary>
        public DateTime RevocationDate { get; internal set; }
        internal Org.BouncyCastle.Math.BigInteger Serial { get; set; }
    }

    /// <summary>A certificate revocation list, read with BouncyCastle's X509CrlParser (DER or PEM).</summary>
    public class TElCertificateRevocationList
    {
        // Results of LoadFrom* and Validate.
        internal const int Ok = 0;
        internal const int InvalidData = 1;
        internal const int NotLoaded = 2;
        internal const int NoIssuer = 3;
        internal const int IssuerMismatch = 4;
        internal const int InvalidSignature = 5;

        private X509Crl crl;
        private readonly List<TElRevocationItem> items = new List<TElRevocationItem>();

        /// <summary>Reads the CRL (count bytes; 0 = to the end). Returns 0 on success.</summary>
        public int LoadFromStream(Stream stream, int count)
        {
            try
            {
                return LoadFromBuffer(TElX509Certificate.ReadAll(stream, count));
            }
            catch
            {
                return InvalidData;
            }
        }

        /// <summary>Reads the CRL from DER or PEM bytes. Returns 0 on success.</summary>
        public int LoadFromBuffer(byte[] buffer)
        {
            crl = null;
            items.Clear();
            try
            {
                X509Crl c = new X509CrlParser().ReadCrl(buffer);
                if (c == null) return InvalidData;
                CertificateList list = CertificateList.GetInstance(Asn1Object.FromByteArray(c.GetEncoded()));
                foreach (CrlEntry e in list.GetRevokedCertificates())
                {
                    items.Add(new TElRevocationItem
                    {
                        Serial = e.UserCertificate.Value,
                        SerialNumber = e.UserCertificate.Value.ToByteArray(),
                        RevocationDate = Der.Local(e.RevocationDate.ToDateTime())
                    });
                }
                crl = c;
                return Ok;
            }
            catch
            {
                items.Clear();
                return InvalidData;
            }
        }

        /// <summary>0 when the CRL is issued by issuer (by name) and its signature verifies with issuer's key.</summary>
        public int Validate(TElX509Certificate issuer)
        {
            if (crl == null) return NotLoaded;
            if (issuer == null || !issuer.Loaded) return NoIssuer;
            if (!crl.IssuerDN.Equivalent(issuer.BcCertificate.SubjectDN)) return IssuerMismatch;
            try
            {
                crl.Verify(issuer.BcCertificate.GetPublicKey());
                return Ok;
            }
            catch
            {
                return InvalidSignature;
            }
        }

        /// <summary>Local time; DateTime.MinValue when not loaded.</summary>
        public DateTime ThisUpdate { get { return crl == null ? DateTime.MinValue : Der.Local(crl.ThisUpdate); } }

        /// <summary>Local time; DateTime.MinValue when not loaded or when the CRL names none.</summary>
        public DateTime NextUpdate
        {
            get { return crl == null || crl.NextUpdate == null ? DateTime.MinValue : Der.Local(crl.NextUpdate.Value); }
        }

        public int Count { get { return items.Count; } }

        public TElRevocationItem get_Items(int index) { return items[index]; }

        public IList<TElRevocationItem> Items { get { return new ReadOnlyCollection<TElRevocationItem>(items); } }

        /// <summary>True when the certificate (same issuer name, same serial) is listed.</summary>
        public bool IsPresent(TElX509Certificate certificate)
        {
            return IndexOf(certificate) >= 0;
        }

        /// <summary>Index of the certificate's entry, -1 when it is not listed.</summary>
        public int IndexOf(TElX509Certificate certificate)
        {
            if (crl == null || certificate == null || !certificate.Loaded) return -1;
            if (!crl.IssuerDN.Equivalent(certificate.BcCertificate.IssuerDN)) return -1;
            Org.BouncyCastle.Math.BigInteger serial = certificate.BcCertificate.SerialNumber;
            for (int i = 0; i < items.Count; i++)
                if (items[i].Serial.Equals(serial)) return i;
            return -1;
        }
    }
}
