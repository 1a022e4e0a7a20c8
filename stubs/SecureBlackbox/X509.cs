// Stand-in for SecureBlackbox's certificate classes (distinguished names and the X.509 certificate), written from the callers, handing on to BouncyCastle and System.Security.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Security.Certificates;
using SBUtils;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace SBRDN
{
    /// <summary>
    /// A distinguished name as a flat list of (OID, value) pairs in the order they are encoded.
    /// OIDs are content octets; string values are given as UTF-8 bytes.
    /// </summary>
    public class TElRelativeDistinguishedName
    {
        private readonly List<byte[]> oids = new List<byte[]>();
        private readonly List<byte[]> values = new List<byte[]>();
        private readonly List<string> texts = new List<string>();

        public TElRelativeDistinguishedName() { }

        internal TElRelativeDistinguishedName(Asn1Encodable name)
        {
            Asn1Sequence seq = name == null ? null : name.ToAsn1Object() as Asn1Sequence;
            if (seq == null) return;
            foreach (Asn1Encodable rdn in seq)
            {
                Asn1Set set = rdn.ToAsn1Object() as Asn1Set;
                if (set == null) continue;
                foreach (Asn1Encodable atv in set)
                {
                    Asn1Sequence pair = atv.ToAsn1Object() as Asn1Sequence;
                    if (pair == null || pair.Count < 2) continue;
                    DerObjectIdentifier oid = pair[0].ToAsn1Object() as DerObjectIdentifier;
                    if (oid == null) continue;
                    oids.Add(Der.OidBytes(oid));
                    values.Add(Der.ValueBytes(pair[1]));
                    texts.Add(Der.Text(pair[1]));
                }
            }
        }

        public int Count { get { return oids.Count; } }

        public byte[] get_OIDs(int index) { return oids[index]; }

        public byte[] get_Values(int index) { return values[index]; }

        /// <summary>Text of the first value with that OID, "" when there is none.</summary>
        internal string First(byte[] oid)
        {
            for (int i = 0; i < oids.Count; i++)
                if (__Global.CompareContent(oids[i], oid)) return texts[i];
            return "";
        }
    }
}

namespace SBX509
{
    using SBAlgorithmIdentifier;
    using SBCustomCrypto;
    using SBRDN;
    using SBX509Ext;

    /// <summary>The usual parts of a certificate's issuer or subject name ("" when absent).</summary>
    public class TName
    {
        internal TName() { }

        internal TName(TElRelativeDistinguishedName rdn)
        {
            CommonName = rdn.First(__Global.SB_CERT_OID_COMMON_NAME);
            Country = rdn.First(__Global.SB_CERT_OID_COUNTRY);
            Locality = rdn.First(__Global.SB_CERT_OID_LOCALITY);
            StateOrProvince = rdn.First(__Global.SB_CERT_OID_STATE_OR_PROVINCE);
            Organization = rdn.First(__Global.SB_CERT_OID_ORGANIZATION);
            OrganizationUnit = rdn.First(__Global.SB_CERT_OID_ORGANIZATION_UNIT);
            EMailAddress = rdn.First(__Global.SB_CERT_OID_EMAIL);
        }

        public string CommonName { get; private set; } = "";
        public string Country { get; private set; } = "";
        public string Locality { get; private set; } = "";
        public string StateOrProvince { get; private set; } = "";
        public string Organization { get; private set; } = "";
        public string OrganizationUnit { get; private set; } = "";
        public string EMailAddress { get; private set; } = "";
    }

    /// <summary>
    /// An X.509 certificate. Numeric algorithm codes: 0 RSA, 1 MD2/RSA, 2 MD5/RSA, 3 SHA1/RSA,
    /// 4 DSA, 5 SHA1/DSA, 6 DH, 7-10 SHA224..SHA512/RSA, 11 RSA-PSS, 12 RSA-OAEP, 15 SHA1/ECDSA,
    /// 16 recommended ECDSA, 17-20 SHA224..SHA512/ECDSA, 21 EC, 22 specified ECDSA, 0xFFFF unknown.
    /// Times are local times. A certificate that was never loaded reads as empty.
    /// </summary>
    public partial class TElX509Certificate
    {
        public const int AlgorithmUnknown = 0xFFFF;

        // Result codes of the Load* methods.
        internal const int LoadOk = 0;
        internal const int LoadInvalidData = 1;
        internal const int LoadInvalidPassword = 2;
        internal const int LoadNoCertificate = 3;

        private BcCertificate bc;
        private byte[] der;
        private AsymmetricKeyParameter privateKey;
        private X509Certificate2 x2;          // framework copy, possibly holding the private key
        private X509Certificate2 x2WithKey;   // built from privateKey when asked for
        private TElRelativeDistinguishedName issuerRdn, subjectRdn;
        private TName issuerName, subjectName;
        private TElCertificateExtensions extensions;
        private TElKeyMaterial keyMaterial;
        private bool? selfSigned;

        public TElX509Certificate() { Reset(); }

        // ----- loading -----

        /// <summary>Reads a DER or PEM certificate from the stream (count bytes; 0 = to the end). Returns 0 on success.</summary>
        public int LoadFromStream(Stream stream, int count)
        {
            try
            {
                byte[] data = ReadAll(stream, count);
                return LoadCertificateBytes(data) ? LoadOk : LoadInvalidData;
            }
            catch
            {
                return LoadInvalidData;
            }
        }

        /// <summary>Reads a DER or PEM certificate from the buffer. Returns 0 on success.</summary>
        public int LoadFromBuffer(byte[] buffer)
        {
            try
            {
                return LoadCertificateBytes(buffer) ? LoadOk : LoadInvalidData;
            }
            catch
            {
                return LoadInvalidData;
            }
        }

        /// <summary>
        /// Reads PEM text: the first certificate and, when present, its private key (decrypted with
        /// password when encrypted). Falls back to DER. Returns 0 on success.
        /// </summary>
        public int LoadFromStreamPEM(Stream stream, string password, int count)
        {
            byte[] data;
            try { data = ReadAll(stream, count); }
            catch { return LoadInvalidData; }
            BcCertificate cert = null;
            AsymmetricKeyParameter key = null;
            bool keyFailed = false;
            string text = System.Text.Encoding.ASCII.GetString(data);
            if (text.Contains("-----BEGIN "))
            {
                // one block at a time, so that a key that can't be decrypted doesn't hide a certificate
                int pos = 0;
                while ((pos = text.IndexOf("-----BEGIN ", pos, StringComparison.Ordinal)) >= 0)
                {
                    int endLabel = text.IndexOf("-----END ", pos, StringComparison.Ordinal);
                    int end = endLabel < 0 ? -1 : text.IndexOf("-----", endLabel + 9, StringComparison.Ordinal);
                    if (end < 0) break;
                    string block = text.Substring(pos, end + 5 - pos);
                    pos = end + 5;
                    try
                    {
                        object o = new PemReader(new StringReader(block), new Password(password)).ReadObject();
                        if (o is BcCertificate && cert == null) cert = (BcCertificate)o;
                        else if (o is AsymmetricCipherKeyPair && key == null) key = ((AsymmetricCipherKeyPair)o).Private;
                        else if (o is AsymmetricKeyParameter && ((AsymmetricKeyParameter)o).IsPrivate && key == null) key = (AsymmetricKeyParameter)o;
                    }
                    catch
                    {
                        if (block.Contains("PRIVATE KEY")) keyFailed = true;
                    }
                }
            }
            try
            {
                if (cert == null)
                    return LoadCertificateBytes(data) ? LoadOk : LoadNoCertificate;
                SetCertificate(cert.GetEncoded(), null);
                if (key != null && KeyMatches(key)) privateKey = key;
                // the certificate stays loaded when its key could not be decrypted
                return keyFailed && privateKey == null ? LoadInvalidPassword : LoadOk;
            }
            catch
            {
                return LoadInvalidData;
            }
        }

        /// <summary>
        /// Reads a PKCS#12 (PFX) file with BouncyCastle: the certificate that has a private key
        /// (else the first one) and that key. Returns 0 on success, 2 on a wrong password.
        /// </summary>
        public int LoadFromStreamPFX(Stream stream, string password, int count)
        {
            byte[] data;
            try { data = ReadAll(stream, count); }
            catch { return LoadInvalidData; }
            Pkcs12Store store;
            try
            {
                store = new Pkcs12Store(new MemoryStream(data), (password ?? "").ToCharArray());
            }
            catch (IOException e)
            {
                return e.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 ? LoadInvalidPassword : LoadInvalidData;
            }
            catch
            {
                return LoadInvalidData;
            }
            try
            {
                string firstCert = null;
                foreach (string alias in store.Aliases)
                {
                    if (store.IsKeyEntry(alias))
                    {
                        X509CertificateEntry[] chain = store.GetCertificateChain(alias);
                        X509CertificateEntry entry = chain != null && chain.Length > 0 ? chain[0] : store.GetCertificate(alias);
                        if (entry == null) continue;
                        SetCertificate(entry.Certificate.GetEncoded(), null);
                        privateKey = store.GetKey(alias).Key;
                        return LoadOk;
                    }
                    if (firstCert == null && store.IsCertificateEntry(alias)) firstCert = alias;
                }
                if (firstCert == null) return LoadNoCertificate;
                SetCertificate(store.GetCertificate(firstCert).Certificate.GetEncoded(), null);
                return LoadOk;
            }
            catch
            {
                return LoadInvalidData;
            }
        }

        /// <summary>Takes the certificate (and, when it has one, its private key) from a framework certificate.</summary>
        public void FromX509Certificate2(X509Certificate2 certificate)
        {
            if (certificate == null) throw new ArgumentNullException("certificate");
            SetCertificate(certificate.RawData, certificate);
            privateKey = KeyOf(certificate);
        }

        /// <summary>
        /// A framework certificate for this one. With includePrivateKey the private key comes along
        /// when this certificate has one (as a PFX re-encoded with 3DES, the form Mono reads).
        /// </summary>
        public X509Certificate2 ToX509Certificate2(bool includePrivateKey)
        {
            CheckLoaded();
            if (includePrivateKey)
            {
                if (x2 != null && x2.HasPrivateKey) return x2;
                if (privateKey != null)
                {
                    if (x2WithKey == null) x2WithKey = BuildWithKey();
                    return x2WithKey;
                }
            }
            return new X509Certificate2(der);
        }

        // ----- fields -----

        public int Version { get { return bc == null ? 0 : bc.Version; } }

        /// <summary>Serial number as the big-endian two's complement bytes of the INTEGER.</summary>
        public byte[] SerialNumber { get { return bc == null ? new byte[0] : bc.SerialNumber.ToByteArray(); } }

        public int SignatureAlgorithm { get { return bc == null ? AlgorithmUnknown : AlgorithmCode(bc.SigAlgOid); } }

        public TElRelativeDistinguishedName IssuerRDN { get { return issuerRdn; } }
        public TElRelativeDistinguishedName SubjectRDN { get { return subjectRdn; } }
        public TName IssuerName { get { return issuerName; } }
        public TName SubjectName { get { return subjectName; } }

        public byte[] IssuerUniqueID
        {
            get
            {
                DerBitString id = bc == null ? null : bc.CertificateStructure.TbsCertificate.IssuerUniqueID;
                return id == null ? new byte[0] : id.GetBytes();
            }
        }

        public byte[] SubjectUniqueID
        {
            get
            {
                DerBitString id = bc == null ? null : bc.CertificateStructure.TbsCertificate.SubjectUniqueID;
                return id == null ? new byte[0] : id.GetBytes();
            }
        }

        public DateTime ValidFrom { get { return bc == null ? DateTime.MinValue : Der.Local(bc.NotBefore); } }
        public DateTime ValidTo { get { return bc == null ? DateTime.MinValue : Der.Local(bc.NotAfter); } }

        /// <summary>Size of the DER encoding in bytes.</summary>
        public int CertificateSize { get { return der == null ? 0 : der.Length; } }

        public byte[] Signature { get { return bc == null ? new byte[0] : bc.GetSignature(); } }

        /// <summary>Issuer and subject are the same name and the signature verifies with the certificate's own key.</summary>
        public bool SelfSigned
        {
            get
            {
                if (bc == null) return false;
                if (!selfSigned.HasValue)
                {
                    bool same = bc.IssuerDN.Equivalent(bc.SubjectDN);
                    if (same)
                    {
                        try { bc.Verify(bc.GetPublicKey()); }
                        catch (InvalidKeyException) { same = false; }
                        catch (CertificateException) { same = false; }
                        catch (SignatureException) { same = false; }
                        catch { /* key or algorithm BouncyCastle can't check: go by the names */ }
                    }
                    selfSigned = same;
                }
                return selfSigned.Value;
            }
        }

        public int PublicKeyAlgorithm
        {
            get
            {
                if (bc == null) return AlgorithmUnknown;
                string oid = bc.CertificateStructure.SubjectPublicKeyInfo.AlgorithmID.Algorithm.Id;
                if (oid == "1.2.840.113549.1.3.1") return 6; // PKCS#3 DH
                return AlgorithmCode(oid);
            }
        }

        public TElAlgorithmIdentifier PublicKeyAlgorithmIdentifier
        {
            get { return TElAlgorithmIdentifier.Create(bc == null ? null : bc.CertificateStructure.SubjectPublicKeyInfo.AlgorithmID); }
        }

        public TElKeyMaterial KeyMaterial { get { return keyMaterial; } }

        /// <summary>RSA modulus and public exponent, unsigned big-endian. Two-call convention: null buffers give the sizes.</summary>
        public bool GetRSAParams(ref byte[] modulus, ref int modulusSize, ref byte[] publicExponent, ref int publicExponentSize)
        {
            RsaKeyParameters k = PublicKey as RsaKeyParameters;
            if (k == null) { modulusSize = 0; publicExponentSize = 0; return false; }
            bool a = Der.Put(k.Modulus.ToByteArrayUnsigned(), ref modulus, ref modulusSize);
            bool b = Der.Put(k.Exponent.ToByteArrayUnsigned(), ref publicExponent, ref publicExponentSize);
            return a && b;
        }

        /// <summary>DSA P, Q, G and public value Y, unsigned big-endian. Two-call convention.</summary>
        public bool GetDSSParams(ref byte[] p, ref int pSize, ref byte[] q, ref int qSize, ref byte[] g, ref int gSize, ref byte[] y, ref int ySize)
        {
            DsaPublicKeyParameters k = PublicKey as DsaPublicKeyParameters;
            if (k == null || k.Parameters == null) { pSize = qSize = gSize = ySize = 0; return false; }
            bool a = Der.Put(k.Parameters.P.ToByteArrayUnsigned(), ref p, ref pSize);
            bool b = Der.Put(k.Parameters.Q.ToByteArrayUnsigned(), ref q, ref qSize);
            bool c = Der.Put(k.Parameters.G.ToByteArrayUnsigned(), ref g, ref gSize);
            bool d = Der.Put(k.Y.ToByteArrayUnsigned(), ref y, ref ySize);
            return a && b && c && d;
        }

        /// <summary>DH prime P, generator G and public value Y, unsigned big-endian. Two-call convention.</summary>
        public bool GetDHParams(ref byte[] p, ref int pSize, ref byte[] g, ref int gSize, ref byte[] y, ref int ySize)
        {
            DHPublicKeyParameters k = PublicKey as DHPublicKeyParameters;
            if (k == null || k.Parameters == null) { pSize = gSize = ySize = 0; return false; }
            bool a = Der.Put(k.Parameters.P.ToByteArrayUnsigned(), ref p, ref pSize);
            bool b = Der.Put(k.Parameters.G.ToByteArrayUnsigned(), ref g, ref gSize);
            bool c = Der.Put(k.Y.ToByteArrayUnsigned(), ref y, ref ySize);
            return a && b && c;
        }

        public bool PrivateKeyExists
        {
            get { return privateKey != null || (x2 != null && x2.HasPrivateKey); }
        }

        public TElCertificateExtensions Extensions { get { return extensions; } }

        /// <summary>The system store name (as given in SystemStores) the certificate was read from; "" otherwise.</summary>
        public string StorageName { get; internal set; } = "";

        // ----- for the other classes of this assembly -----

        internal bool Loaded { get { return bc != null; } }
        internal BcCertificate BcCertificate { get { return bc; } }
        internal AsymmetricKeyParameter BcPrivateKey { get { return privateKey; } }
        internal byte[] RawData { get { return der; } }

        internal AsymmetricKeyParameter PublicKey
        {
            get
            {
                if (bc == null) return null;
                try { return bc.GetPublicKey(); } catch { return null; }
            }
        }

        internal void CheckLoaded()
        {
            if (bc == null) throw new InvalidOperationException("The certificate is not loaded");
        }

        /// <summary>True when this certificate's signature verifies with issuer's public key.</summary>
        internal bool IsSignedBy(TElX509Certificate issuer)
        {
            if (bc == null || issuer == null || issuer.bc == null) return false;
            if (!bc.IssuerDN.Equivalent(issuer.bc.SubjectDN)) return false;
            try
            {
                bc.Verify(issuer.bc.GetPublicKey());
                return true;
            }
            catch
            {
                return false;
            }
        }

        internal bool SameAs(TElX509Certificate other)
        {
            return other != null && __Global.CompareContent(der, other.der) && der != null;
        }

        /// <summary>A copy read from the same bytes; the private key comes along when asked for.</summary>
        internal TElX509Certificate Clone(bool withPrivateKey)
        {
            TElX509Certificate c = new TElX509Certificate();
            if (bc == null) return c;
            c.SetCertificate(der, withPrivateKey ? x2 : null);
            if (withPrivateKey) c.privateKey = privateKey;
            c.StorageName = StorageName;
            return c;
        }

        internal static TElX509Certificate FromStore(X509Certificate2 certificate, string storeName)
        {
            TElX509Certificate c = new TElX509Certificate();
            c.FromX509Certificate2(certificate);
            c.StorageName = storeName ?? "";
            return c;
        }

        // ----- inside -----

        private void Reset()
        {
            bc = null;
            der = null;
            privateKey = null;
            x2 = null;
            x2WithKey = null;
            selfSigned = null;
            issuerRdn = new TElRelativeDistinguishedName();
            subjectRdn = new TElRelativeDistinguishedName();
            issuerName = new TName();
            subjectName = new TName();
            extensions = new TElCertificateExtensions(null);
            keyMaterial = new TElKeyMaterial(null, null);
            StorageName = "";
        }

        private bool LoadCertificateBytes(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            BcCertificate c = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(data);
            if (c == null) return false;
            SetCertificate(c.GetEncoded(), null);
            return true;
        }

        private void SetCertificate(byte[] encoded, X509Certificate2 frameworkCopy)
        {
            BcCertificate c = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(encoded);
            if (c == null) throw new CertificateException("No certificate in the data");
            Reset();
            bc = c;
            der = c.GetEncoded();
            x2 = frameworkCopy;
            TbsCertificateStructure tbs = c.CertificateStructure.TbsCertificate;
            issuerRdn = new TElRelativeDistinguishedName(tbs.Issuer);
            subjectRdn = new TElRelativeDistinguishedName(tbs.Subject);
            issuerName = new TName(issuerRdn);
            subjectName = new TName(subjectRdn);
            extensions = new TElCertificateExtensions(tbs.Extensions);
            AsymmetricKeyParameter pub = null;
            try { pub = c.GetPublicKey(); } catch { }
            keyMaterial = new TElKeyMaterial(pub, tbs.SubjectPublicKeyInfo.PublicKeyData.GetBytes());
        }

        private bool KeyMatches(AsymmetricKeyParameter key)
        {
            RsaPrivateCrtKeyParameters rsa = key as RsaPrivateCrtKeyParameters;
            RsaKeyParameters pub = PublicKey as RsaKeyParameters;
            if (rsa != null && pub != null) return rsa.Modulus.Equals(pub.Modulus);
            return true;
        }

        private X509Certificate2 BuildWithKey()
        {
            Pkcs12Store store = new Pkcs12StoreBuilder()
                .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .SetKeyAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .Build();
            X509CertificateEntry entry = new X509CertificateEntry(bc);
            store.SetKeyEntry("key", new AsymmetricKeyEntry(privateKey), new[] { entry });
            string pwd = Guid.NewGuid().ToString("N");
            MemoryStream ms = new MemoryStream();
            store.Save(ms, pwd.ToCharArray(), new SecureRandom());
            return new X509Certificate2(ms.ToArray(), pwd, X509KeyStorageFlags.Exportable);
        }

        internal static byte[] ReadAll(Stream stream, int count)
        {
            if (stream == null) throw new ArgumentNullException("stream");
            MemoryStream ms = new MemoryStream();
            byte[] buf = new byte[8192];
            int left = count > 0 ? count : int.MaxValue;
            while (left > 0)
            {
                int n = stream.Read(buf, 0, Math.Min(buf.Length, left));
                if (n <= 0) break;
                ms.Write(buf, 0, n);
                left -= n;
            }
            return ms.ToArray();
        }

        internal static int AlgorithmCode(string oid)
        {
            switch (oid)
            {
                case "1.2.840.113549.1.1.1": return 0;
                case "1.2.840.113549.1.1.2": return 1;
                case "1.2.840.113549.1.1.4": return 2;
                case "1.2.840.113549.1.1.5": return 3;
                case "1.2.840.10040.4.1": return 4;
                case "1.2.840.10040.4.3": return 5;
                case "1.2.840.10046.2.1": return 6;
                case "1.2.840.113549.1.1.14": return 7;
                case "1.2.840.113549.1.1.11": return 8;
                case "1.2.840.113549.1.1.12": return 9;
                case "1.2.840.113549.1.1.13": return 10;
                case "1.2.840.113549.1.1.10": return 11;
                case "1.2.840.113549.1.1.7": return 12;
                case "1.2.840.10045.4.1": return 15;
                case "1.2.840.10045.4.2": return 16;
                case "1.2.840.10045.4.3.1": return 17;
                case "1.2.840.10045.4.3.2": return 18;
                case "1.2.840.10045.4.3.3": return 19;
                case "1.2.840.10045.4.3.4": return 20;
                case "1.2.840.10045.2.1": return 21;
                case "1.2.840.10045.4.3": return 22;
                default: return AlgorithmUnknown;
            }
        }

        private sealed class Password : IPasswordFinder
        {
            private readonly string password;
            public Password(string password) { this.password = password ?? ""; }
            public char[] GetPassword() { return password.ToCharArray(); }
        }
    }
}
