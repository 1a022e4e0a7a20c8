// Stand-in for SecureBlackbox's certificate classes (utilities, OID constants, key material, algorithm identifiers), written from the callers, handing on to BouncyCastle and System.Security.
using System;
using System.Globalization;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace SBUtils
{
    /// <summary>
    /// Global helpers. Object identifiers are passed around as the content octets of their DER
    /// encoding (without tag and length), e.g. 2.5.4.3 is {0x55, 0x04, 0x03}.
    /// </summary>
    public static partial class __Global
    {
        private static string licenseKey;

        /// <summary>Records the key. Nothing is checked and nothing is unlocked by it.</summary>
        public static void SetLicenseKey(string key)
        {
            licenseKey = key;
        }

        internal static string LicenseKey { get { return licenseKey; } }

        public static readonly byte[] SB_CERT_OID_COMMON_NAME = Der.OidBytes("2.5.4.3");
        public static readonly byte[] SB_CERT_OID_COUNTRY = Der.OidBytes("2.5.4.6");
        public static readonly byte[] SB_CERT_OID_LOCALITY = Der.OidBytes("2.5.4.7");
        public static readonly byte[] SB_CERT_OID_STATE_OR_PROVINCE = Der.OidBytes("2.5.4.8");
        public static readonly byte[] SB_CERT_OID_ORGANIZATION = Der.OidBytes("2.5.4.10");
        public static readonly byte[] SB_CERT_OID_ORGANIZATION_UNIT = Der.OidBytes("2.5.4.11");
        public static readonly byte[] SB_CERT_OID_EMAIL = Der.OidBytes("1.2.840.113549.1.9.1");

        /// <summary>True when both arrays hold the same bytes (two nulls, or null and empty, are equal).</summary>
        public static bool CompareContent(byte[] a, byte[] b)
        {
            int la = a == null ? 0 : a.Length, lb = b == null ? 0 : b.Length;
            if (la != lb) return false;
            for (int i = 0; i < la; i++)
                if (a[i] != b[i]) return false;
            return true;
        }

        /// <summary>Resizes the array to the given length, keeping its leading bytes.</summary>
        public static void SetLength(ref byte[] buffer, int length)
        {
            if (length < 0) length = 0;
            if (buffer == null) buffer = new byte[0];
            Array.Resize(ref buffer, length);
        }

        /// <summary>Dotted text of an OID given as its content octets; "" when they don't form an OID.</summary>
        public static string OIDToStr(byte[] oid)
        {
            DerObjectIdentifier o = Der.OidFromBytes(oid);
            return o == null ? "" : o.Id;
        }

        /// <summary>Content octets of a dotted OID.</summary>
        public static byte[] StrToOID(string oid)
        {
            return Der.OidBytes(oid);
        }

        public static string IntToStr(long value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>A random number from 0 up to (not including) limit, from a cryptographic generator.</summary>
        public static uint SBRndGenerate(uint limit)
        {
            byte[] b = new byte[4];
            lock (random) random.NextBytes(b);
            uint v = BitConverter.ToUInt32(b, 0);
            return limit == 0 ? v : v % limit;
        }

        private static readonly SecureRandom random = new SecureRandom();
    }

    /// <summary>ASN.1 helpers shared by the certificate classes (not part of the called surface).</summary>
    internal static class Der
    {
        internal static byte[] OidBytes(string dotted)
        {
            return OidBytes(new DerObjectIdentifier(dotted));
        }

        internal static byte[] OidBytes(DerObjectIdentifier oid)
        {
            if (oid == null) return new byte[0];
            return Content(oid.GetDerEncoded());
        }

        /// <summary>Strips tag and length from a DER encoding.</summary>
        internal static byte[] Content(byte[] der)
        {
            if (der == null || der.Length < 2) return new byte[0];
            int pos = 1;
            int len = der[pos++];
            if ((len & 0x80) != 0)
            {
                int n = len & 0x7f;
                pos += n;
            }
            byte[] r = new byte[Math.Max(0, der.Length - pos)];
            Array.Copy(der, pos, r, 0, r.Length);
            return r;
        }

        internal static DerObjectIdentifier OidFromBytes(byte[] content)
        {
            if (content == null || content.Length == 0) return null;
            try
            {
                byte[] enc;
                if (content.Length < 128)
                {
                    enc = new byte[content.Length + 2];
                    enc[0] = 0x06;
                    enc[1] = (byte)content.Length;
                    Array.Copy(content, 0, enc, 2, content.Length);
                }
                else
                {
                    enc = new byte[content.Length + 4];
                    enc[0] = 0x06;
                    enc[1] = 0x82;
                    enc[2] = (byte)(content.Length >> 8);
                    enc[3] = (byte)content.Length;
                    Array.Copy(content, 0, enc, 4, content.Length);
                }
                return Asn1Object.FromByteArray(enc) as DerObjectIdentifier;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>Text of an ASN.1 string value (any of the directory string types).</summary>
        internal static string Text(Asn1Encodable value)
        {
            if (value == null) return "";
            Asn1Object o = value.ToAsn1Object();
            if (o is Asn1TaggedObject) o = ((Asn1TaggedObject)o).GetObject();
            if (o is DerUniversalString)
            {
                byte[] b = ((DerUniversalString)o).GetOctets();
                return new UTF32Encoding(true, false).GetString(b);
            }
            IAsn1String s = o as IAsn1String;
            if (s != null) return s.GetString();
            return "";
        }

        /// <summary>
        /// Text of a DER-encoded string read from its raw octets: 8-bit string types (IA5, Printable,
        /// Visible, T61) often carry UTF-8 in practice, which BouncyCastle's decoders turn into '?',
        /// so they are read as UTF-8 when valid and as Latin-1 otherwise.
        /// </summary>
        internal static string RawText(byte[] der)
        {
            if (der != null && der.Length >= 2 && (der[0] == 0x16 || der[0] == 0x13 || der[0] == 0x1A || der[0] == 0x14 || der[0] == 0x0C))
            {
                byte[] octets = Content(der);
                try { return new UTF8Encoding(false, true).GetString(octets); }
                catch (ArgumentException) { return Encoding.GetEncoding("ISO-8859-1").GetString(octets); }
            }
            return Text(Asn1Object.FromByteArray(der));
        }

        /// <summary>The value bytes of a name attribute: UTF-8 text for string types, else the DER encoding.</summary>
        internal static byte[] ValueBytes(Asn1Encodable value)
        {
            Asn1Object o = value.ToAsn1Object();
            if (o is IAsn1String || o is DerUniversalString)
                return Encoding.UTF8.GetBytes(Text(o));
            return o.GetDerEncoded();
        }

        internal static DateTime Local(DateTime utc)
        {
            if (utc == DateTime.MinValue || utc == DateTime.MaxValue) return utc;
            return DateTime.SpecifyKind(utc, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>A time given by a caller, as UTC (local and unspecified times are taken as local).</summary>
        internal static DateTime ToUtc(DateTime t)
        {
            if (t.Kind == DateTimeKind.Utc || t == DateTime.MinValue || t == DateTime.MaxValue) return t;
            return t.ToUniversalTime();
        }

        /// <summary>
        /// Two-call buffer convention: when the buffer is null or too short the needed size is
        /// reported and false returned; otherwise the bytes are copied and the size set.
        /// </summary>
        internal static bool Put(byte[] source, ref byte[] buffer, ref int size)
        {
            if (source == null) source = new byte[0];
            if (buffer == null || buffer.Length < source.Length)
            {
                size = source.Length;
                return false;
            }
            Array.Copy(source, buffer, source.Length);
            size = source.Length;
            return true;
        }
    }
}

namespace SBConstants
{
    using SBUtils;

    /// <summary>Named elliptic curve OIDs (content octets), taken from BouncyCastle's SEC and X9.62 tables.</summary>
    public static partial class __Global
    {
        public static readonly byte[] SB_OID_EC_SECP112R1 = Der.OidBytes(SecObjectIdentifiers.SecP112r1);
        public static readonly byte[] SB_OID_EC_SECP112R2 = Der.OidBytes(SecObjectIdentifiers.SecP112r2);
        public static readonly byte[] SB_OID_EC_SECP128R1 = Der.OidBytes(SecObjectIdentifiers.SecP128r1);
        public static readonly byte[] SB_OID_EC_SECP128R2 = Der.OidBytes(SecObjectIdentifiers.SecP128r2);
        public static readonly byte[] SB_OID_EC_SECP160K1 = Der.OidBytes(SecObjectIdentifiers.SecP160k1);
        public static readonly byte[] SB_OID_EC_SECP160R1 = Der.OidBytes(SecObjectIdentifiers.SecP160r1);
        public static readonly byte[] SB_OID_EC_SECP160R2 = Der.OidBytes(SecObjectIdentifiers.SecP160r2);
        public static readonly byte[] SB_OID_EC_SECP192K1 = Der.OidBytes(SecObjectIdentifiers.SecP192k1);
        public static readonly byte[] SB_OID_EC_SECP192R1 = Der.OidBytes(X9ObjectIdentifiers.Prime192v1);
        public static readonly byte[] SB_OID_EC_SECP224K1 = Der.OidBytes(SecObjectIdentifiers.SecP224k1);
        public static readonly byte[] SB_OID_EC_SECP224R1 = Der.OidBytes(SecObjectIdentifiers.SecP224r1);
        public static readonly byte[] SB_OID_EC_SECP256K1 = Der.OidBytes(SecObjectIdentifiers.SecP256k1);
        public static readonly byte[] SB_OID_EC_SECP256R1 = Der.OidBytes(X9ObjectIdentifiers.Prime256v1);
        public static readonly byte[] SB_OID_EC_SECP384R1 = Der.OidBytes(SecObjectIdentifiers.SecP384r1);
        public static readonly byte[] SB_OID_EC_SECP521R1 = Der.OidBytes(SecObjectIdentifiers.SecP521r1);
        public static readonly byte[] SB_OID_EC_SECT113R1 = Der.OidBytes(SecObjectIdentifiers.SecT113r1);
        public static readonly byte[] SB_OID_EC_SECT113R2 = Der.OidBytes(SecObjectIdentifiers.SecT113r2);
        public static readonly byte[] SB_OID_EC_SECT131R1 = Der.OidBytes(SecObjectIdentifiers.SecT131r1);
        public static readonly byte[] SB_OID_EC_SECT131R2 = Der.OidBytes(SecObjectIdentifiers.SecT131r2);
        public static readonly byte[] SB_OID_EC_SECT163K1 = Der.OidBytes(SecObjectIdentifiers.SecT163k1);
        public static readonly byte[] SB_OID_EC_SECT163R1 = Der.OidBytes(SecObjectIdentifiers.SecT163r1);
        public static readonly byte[] SB_OID_EC_SECT163R2 = Der.OidBytes(SecObjectIdentifiers.SecT163r2);
        public static readonly byte[] SB_OID_EC_SECT193R1 = Der.OidBytes(SecObjectIdentifiers.SecT193r1);
        public static readonly byte[] SB_OID_EC_SECT193R2 = Der.OidBytes(SecObjectIdentifiers.SecT193r2);
        public static readonly byte[] SB_OID_EC_SECT233K1 = Der.OidBytes(SecObjectIdentifiers.SecT233k1);
        public static readonly byte[] SB_OID_EC_SECT233R1 = Der.OidBytes(SecObjectIdentifiers.SecT233r1);
        public static readonly byte[] SB_OID_EC_SECT239K1 = Der.OidBytes(SecObjectIdentifiers.SecT239k1);
        public static readonly byte[] SB_OID_EC_SECT283K1 = Der.OidBytes(SecObjectIdentifiers.SecT283k1);
        public static readonly byte[] SB_OID_EC_SECT283R1 = Der.OidBytes(SecObjectIdentifiers.SecT283r1);
        public static readonly byte[] SB_OID_EC_SECT409K1 = Der.OidBytes(SecObjectIdentifiers.SecT409k1);
        public static readonly byte[] SB_OID_EC_SECT409R1 = Der.OidBytes(SecObjectIdentifiers.SecT409r1);
        public static readonly byte[] SB_OID_EC_SECT571K1 = Der.OidBytes(SecObjectIdentifiers.SecT571k1);
        public static readonly byte[] SB_OID_EC_SECT571R1 = Der.OidBytes(SecObjectIdentifiers.SecT571r1);
    }
}

namespace SBCustomCrypto
{
    using SBUtils;

    /// <summary>A certificate's public key, over BouncyCastle's key parameters.</summary>
    public class TElKeyMaterial
    {
        private readonly AsymmetricKeyParameter key;
        private readonly byte[] publicBlob;

        internal TElKeyMaterial(AsymmetricKeyParameter key, byte[] publicBlob)
        {
            this.key = key;
            this.publicBlob = publicBlob ?? new byte[0];
        }

        internal AsymmetricKeyParameter Key { get { return key; } }

        /// <summary>Key size in bits (modulus, prime or field size); 0 when unknown.</summary>
        public int Bits
        {
            get
            {
                if (key is RsaKeyParameters) return ((RsaKeyParameters)key).Modulus.BitLength;
                if (key is DsaKeyParameters && ((DsaKeyParameters)key).Parameters != null)
                    return ((DsaKeyParameters)key).Parameters.P.BitLength;
                if (key is DHKeyParameters && ((DHKeyParameters)key).Parameters != null)
                    return ((DHKeyParameters)key).Parameters.P.BitLength;
                if (key is ECKeyParameters && ((ECKeyParameters)key).Parameters != null)
                    return ((ECKeyParameters)key).Parameters.Curve.FieldSize;
                return 0;
            }
        }

        /// <summary>
        /// Writes the public key as it stands in the certificate's subjectPublicKey bit string
        /// (the encoded point for EC keys) at buffer[offset]. With a null or short buffer only
        /// size is set (to the bytes needed) and false is returned.
        /// </summary>
        public bool SavePublic(ref byte[] buffer, int offset, ref int size)
        {
            if (offset < 0) offset = 0;
            if (buffer == null || buffer.Length - offset < publicBlob.Length)
            {
                size = publicBlob.Length;
                return false;
            }
            Array.Copy(publicBlob, 0, buffer, offset, publicBlob.Length);
            size = publicBlob.Length;
            return true;
        }
    }
}

namespace SBAlgorithmIdentifier
{
    using SBUtils;

    /// <summary>An algorithm identifier: the OID (content octets) and the DER of its parameters.</summary>
    public class TElAlgorithmIdentifier
    {
        internal TElAlgorithmIdentifier(Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier id)
        {
            AlgorithmOID = id == null ? new byte[0] : Der.OidBytes(id.Algorithm);
            Parameters = (id == null || id.Parameters == null) ? new byte[0] : id.Parameters.ToAsn1Object().GetDerEncoded();
        }

        public byte[] AlgorithmOID { get; private set; }
        internal byte[] Parameters { get; private set; }

        internal static TElAlgorithmIdentifier Create(Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier id)
        {
            if (id != null && X9ObjectIdentifiers.IdECPublicKey.Equals(id.Algorithm))
                return new TElECAlgorithmIdentifier(id);
            return new TElAlgorithmIdentifier(id);
        }
    }

    /// <summary>EC key algorithm identifier; Curve is the named curve's OID, empty when the curve is given explicitly or implicitly.</summary>
    public class TElECAlgorithmIdentifier : TElAlgorithmIdentifier
    {
        internal TElECAlgorithmIdentifier(Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier id) : base(id)
        {
            DerObjectIdentifier curve = null;
            if (id != null && id.Parameters != null)
                curve = id.Parameters.ToAsn1Object() as DerObjectIdentifier;
            Curve = curve == null ? new byte[0] : Der.OidBytes(curve);
        }

        public byte[] Curve { get; private set; }
    }
}
