// Stand-in for SecureBlackbox's certificate classes (certificate extensions and general names), written from the callers, handing on to BouncyCastle and System.Security.
using System;
using System.Collections.Generic;
using System.Net;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using SBRDN;
using SBUtils;

namespace SBX509Ext
{
    /// <summary>The bits of <see cref="TElCertificateExtensions.Included"/>, one per extension.</summary>
    public static class CertificateExtensionFlags
    {
        public const int AuthorityKeyIdentifier = 0x000001;
        public const int SubjectKeyIdentifier = 0x000002;
        public const int KeyUsage = 0x000004;
        public const int PrivateKeyUsagePeriod = 0x000008;
        public const int CertificatePolicies = 0x000010;
        public const int PolicyMappings = 0x000020;
        public const int SubjectAlternativeName = 0x000040;
        public const int IssuerAlternativeName = 0x000080;
        public const int BasicConstraints = 0x000100;
        public const int NameConstraints = 0x000200;
        public const int PolicyConstraints = 0x000400;
        public const int ExtendedKeyUsage = 0x000800;
        public const int CRLDistributionPoints = 0x001000;
        public const int AuthorityInformationAccess = 0x002000;
        public const int NetscapeCertType = 0x004000;
        public const int NetscapeBaseURL = 0x008000;
        public const int NetscapeRevokeURL = 0x010000;
        public const int NetscapeCARevokeURL = 0x020000;
        public const int NetscapeRenewalURL = 0x040000;
        public const int NetscapeCAPolicy = 0x080000;
        public const int NetscapeServerName = 0x100000;
        public const int NetscapeComment = 0x200000;
        public const int CommonName = 0x400000;
    }

    public enum TSBGeneralName
    {
        gnRFC822Name,
        gnDNSName,
        gnDirectoryName,
        gnEdiPartyName,
        gnUri,
        gnIPAddress,
        gnRegisteredID,
        gnOtherName,
        gnUnknown
    }

    public class TElEDIPartyName
    {
        public string NameAssigner { get; internal set; } = "";
        public string PartyName { get; internal set; } = "";
    }

    public class TElOtherName
    {
        /// <summary>Type OID (content octets).</summary>
        public byte[] OID { get; internal set; } = new byte[0];
        /// <summary>DER encoding of the value.</summary>
        public byte[] Value { get; internal set; } = new byte[0];
    }

    /// <summary>One general name; only the member matching NameType is filled, the others are empty.</summary>
    public class TElGeneralName
    {
        public TElGeneralName() { }

        internal TElGeneralName(GeneralName name)
        {
            NameType = TSBGeneralName.gnUnknown;
            if (name == null) return;
            Asn1Encodable v = name.Name;
            switch (name.TagNo)
            {
                case GeneralName.OtherName:
                    {
                        NameType = TSBGeneralName.gnOtherName;
                        Asn1Sequence seq = Asn1Sequence.GetInstance(v);
                        OtherName = new TElOtherName();
                        if (seq.Count > 0) OtherName.OID = Der.OidBytes(DerObjectIdentifier.GetInstance(seq[0]));
                        if (seq.Count > 1)
                        {
                            Asn1Object val = seq[1].ToAsn1Object();
                            if (val is Asn1TaggedObject) val = ((Asn1TaggedObject)val).GetObject();
                            OtherName.Value = val.GetDerEncoded();
                        }
                        break;
                    }
                case GeneralName.Rfc822Name:
                    NameType = TSBGeneralName.gnRFC822Name;
                    RFC822Name = Der.Text(v);
                    break;
                case GeneralName.DnsName:
                    NameType = TSBGeneralName.gnDNSName;
                    DNSName = Der.Text(v);
                    break;
                case GeneralName.DirectoryName:
                    NameType = TSBGeneralName.gnDirectoryName;
                    DirectoryName = new TElRelativeDistinguishedName(v);
                    break;
                case GeneralName.EdiPartyName:
                    {
                        NameType = TSBGeneralName.gnEdiPartyName;
                        Asn1Sequence seq = Asn1Sequence.GetInstance(v);
                        foreach (Asn1Encodable e in seq)
                        {
                            Asn1TaggedObject t = e.ToAsn1Object() as Asn1TaggedObject;
                            if (t == null) continue;
                            if (t.TagNo == 0) EdiPartyName.NameAssigner = Der.Text(t.GetObject());
                            else if (t.TagNo == 1) EdiPartyName.PartyName = Der.Text(t.GetObject());
                        }
                        break;
                    }
                case GeneralName.UniformResourceIdentifier:
                    NameType = TSBGeneralName.gnUri;
                    UniformResourceIdentifier = Der.Text(v);
                    break;
                case GeneralName.IPAddress:
                    NameType = TSBGeneralName.gnIPAddress;
                    IpAddress = IpText(Asn1OctetString.GetInstance(v).GetOctets());
                    break;
                case GeneralName.RegisteredID:
                    NameType = TSBGeneralName.gnRegisteredID;
                    RegisteredID = Der.OidBytes(DerObjectIdentifier.GetInstance(v));
                    break;
            }
        }

        public TSBGeneralName NameType { get; internal set; } = TSBGeneralName.gnUnknown;
        public string RFC822Name { get; internal set; } = "";
        public string DNSName { get; internal set; } = "";
        public TElRelativeDistinguishedName DirectoryName { get; internal set; } = new TElRelativeDistinguishedName();
        public TElEDIPartyName EdiPartyName { get; internal set; } = new TElEDIPartyName();
        public string UniformResourceIdentifier { get; internal set; } = "";
        public string IpAddress { get; internal set; } = "";
        public byte[] RegisteredID { get; internal set; } = new byte[0];
        public TElOtherName OtherName { get; internal set; } = new TElOtherName();

        private static string IpText(byte[] b)
        {
            if (b.Length == 4 || b.Length == 16) return new IPAddress(b).ToString();
            if (b.Length == 8 || b.Length == 32)
            {
                int h = b.Length / 2;
                byte[] a = new byte[h], m = new byte[h];
                Array.Copy(b, a, h);
                Array.Copy(b, h, m, 0, h);
                return new IPAddress(a) + "/" + new IPAddress(m);
            }
            return BitConverter.ToString(b);
        }
    }

    public class TElGeneralNames
    {
        private readonly List<TElGeneralName> names = new List<TElGeneralName>();

        public TElGeneralNames() { }

        internal TElGeneralNames(GeneralNames names)
        {
            if (names == null) return;
            foreach (GeneralName n in names.GetNames()) this.names.Add(new TElGeneralName(n));
        }

        internal void Add(TElGeneralName name) { names.Add(name); }

        public int Count { get { return names.Count; } }
        public TElGeneralName get_Names(int index) { return names[index]; }
        public TElGeneralName this[int index] { get { return names[index]; } }
    }

    // ----- extensions -----

    /// <summary>Any extension: its OID (content octets), criticality and the DER of its value.</summary>
    public class TElCustomExtension
    {
        public byte[] OID { get; internal set; } = new byte[0];
        public bool Critical { get; internal set; }
        public byte[] Value { get; internal set; } = new byte[0];

        internal void Set(DerObjectIdentifier oid, X509Extension ext)
        {
            OID = Der.OidBytes(oid);
            Critical = ext.IsCritical;
            Value = ext.Value.GetOctets();
        }

        /// <summary>Reads the typed fields from the value; an exception marks the extension as unreadable.</summary>
        internal virtual void Parse(Asn1Object value) { }
    }

    public class TElAuthorityKeyIdentifierExtension : TElCustomExtension
    {
        /// <summary>Null when absent.</summary>
        public byte[] KeyIdentifier { get; private set; }
        /// <summary>Null when absent.</summary>
        public byte[] AuthorityCertSerial { get; private set; }
        public TElGeneralNames AuthorityCertIssuer { get; private set; } = new TElGeneralNames();

        internal override void Parse(Asn1Object value)
        {
            AuthorityKeyIdentifier aki = AuthorityKeyIdentifier.GetInstance(value);
            KeyIdentifier = aki.GetKeyIdentifier();
            AuthorityCertSerial = aki.AuthorityCertSerialNumber == null ? null : aki.AuthorityCertSerialNumber.ToByteArray();
            AuthorityCertIssuer = new TElGeneralNames(aki.AuthorityCertIssuer);
        }
    }

    public class TElSubjectKeyIdentifierExtension : TElCustomExtension
    {
        public byte[] KeyIdentifier { get; private set; } = new byte[0];

        internal override void Parse(Asn1Object value)
        {
            KeyIdentifier = Asn1OctetString.GetInstance(value).GetOctets();
        }
    }

    public class TElKeyUsageExtension : TElCustomExtension
    {
        public bool DigitalSignature { get; private set; }
        public bool NonRepudiation { get; private set; }
        public bool KeyEncipherment { get; private set; }
        public bool DataEncipherment { get; private set; }
        public bool KeyAgreement { get; private set; }
        public bool KeyCertSign { get; private set; }
        public bool CRLSign { get; private set; }
        public bool EncipherOnly { get; private set; }
        public bool DecipherOnly { get; private set; }

        internal override void Parse(Asn1Object value)
        {
            int u = DerBitString.GetInstance(value).IntValue;
            DigitalSignature = (u & KeyUsage.DigitalSignature) != 0;
            NonRepudiation = (u & KeyUsage.NonRepudiation) != 0;
            KeyEncipherment = (u & KeyUsage.KeyEncipherment) != 0;
            DataEncipherment = (u & KeyUsage.DataEncipherment) != 0;
            KeyAgreement = (u & KeyUsage.KeyAgreement) != 0;
            KeyCertSign = (u & KeyUsage.KeyCertSign) != 0;
            CRLSign = (u & KeyUsage.CrlSign) != 0;
            EncipherOnly = (u & KeyUsage.EncipherOnly) != 0;
            DecipherOnly = (u & KeyUsage.DecipherOnly) != 0;
        }
    }

    public class TElPrivateKeyUsagePeriodExtension : TElCustomExtension
    {
        public DateTime NotBefore { get; private set; } = DateTime.MinValue;
        public DateTime NotAfter { get; private set; } = DateTime.MinValue;

        internal override void Parse(Asn1Object value)
        {
            PrivateKeyUsagePeriod p = PrivateKeyUsagePeriod.GetInstance(value);
            if (p.NotBefore != null) NotBefore = Der.Local(p.NotBefore.ToDateTime());
            if (p.NotAfter != null) NotAfter = Der.Local(p.NotAfter.ToDateTime());
        }
    }

    public class TElUserNotice
    {
        private readonly List<int> numbers = new List<int>();

        public string Organization { get; internal set; } = "";
        public string ExplicitText { get; internal set; } = "";
        public int NoticeNumbersCount { get { return numbers.Count; } }
        public int get_NoticeNumbers(int index) { return numbers[index]; }

        internal void Parse(Asn1Object value)
        {
            foreach (Asn1Encodable e in Asn1Sequence.GetInstance(value))
            {
                Asn1Sequence noticeRef = e.ToAsn1Object() as Asn1Sequence;
                if (noticeRef != null)
                {
                    if (noticeRef.Count > 0) Organization = Der.Text(noticeRef[0]);
                    if (noticeRef.Count > 1)
                        foreach (Asn1Encodable n in Asn1Sequence.GetInstance(noticeRef[1]))
                            numbers.Add(DerInteger.GetInstance(n).Value.IntValue);
                }
                else
                {
                    ExplicitText = Der.Text(e);
                }
            }
        }
    }

    public class TElSinglePolicyInformation
    {
        public byte[] PolicyIdentifier { get; internal set; } = new byte[0];
        public string CPSURI { get; internal set; } = "";
        public TElUserNotice UserNotice { get; internal set; } = new TElUserNotice();
    }

    public class TElCertificatePoliciesExtension : TElCustomExtension
    {
        private readonly List<TElSinglePolicyInformation> policies = new List<TElSinglePolicyInformation>();

        public int Count { get { return policies.Count; } }
        public TElSinglePolicyInformation get_PolicyInformation(int index) { return policies[index]; }

        internal override void Parse(Asn1Object value)
        {
            foreach (Asn1Encodable e in Asn1Sequence.GetInstance(value))
            {
                PolicyInformation pi = PolicyInformation.GetInstance(e);
                TElSinglePolicyInformation p = new TElSinglePolicyInformation();
                p.PolicyIdentifier = Der.OidBytes(pi.PolicyIdentifier);
                if (pi.PolicyQualifiers != null)
                {
                    foreach (Asn1Encodable q in pi.PolicyQualifiers)
                    {
                        Asn1Sequence qs = Asn1Sequence.GetInstance(q);
                        string id = DerObjectIdentifier.GetInstance(qs[0]).Id;
                        if (qs.Count < 2) continue;
                        if (id == "1.3.6.1.5.5.7.2.1") p.CPSURI = Der.Text(qs[1]);
                        else if (id == "1.3.6.1.5.5.7.2.2") p.UserNotice.Parse(qs[1].ToAsn1Object());
                    }
                }
                policies.Add(p);
            }
        }
    }

    public class TElPolicyMapping
    {
        public byte[] IssuerDomainPolicy { get; internal set; } = new byte[0];
        public byte[] SubjectDomainPolicy { get; internal set; } = new byte[0];
    }

    public class TElPolicyMappingsExtension : TElCustomExtension
    {
        private readonly List<TElPolicyMapping> mappings = new List<TElPolicyMapping>();

        public int Count { get { return mappings.Count; } }
        public TElPolicyMapping get_Policies(int index) { return mappings[index]; }

        internal override void Parse(Asn1Object value)
        {
            foreach (Asn1Encodable e in Asn1Sequence.GetInstance(value))
            {
                Asn1Sequence s = Asn1Sequence.GetInstance(e);
                mappings.Add(new TElPolicyMapping
                {
                    IssuerDomainPolicy = Der.OidBytes(DerObjectIdentifier.GetInstance(s[0])),
                    SubjectDomainPolicy = Der.OidBytes(DerObjectIdentifier.GetInstance(s[1]))
                });
            }
        }
    }

    /// <summary>Subject or issuer alternative names.</summary>
    public class TElAlternativeNameExtension : TElCustomExtension
    {
        public TElGeneralNames Content { get; private set; } = new TElGeneralNames();

        internal override void Parse(Asn1Object value)
        {
            Content = new TElGeneralNames(GeneralNames.GetInstance(value));
        }
    }

    public class TElBasicConstraintsExtension : TElCustomExtension
    {
        public bool CA { get; private set; }
        /// <summary>-1 when there is no path length constraint.</summary>
        public int PathLenConstraint { get; private set; } = -1;

        internal override void Parse(Asn1Object value)
        {
            BasicConstraints bc = BasicConstraints.GetInstance(value);
            CA = bc.IsCA();
            PathLenConstraint = bc.PathLenConstraint == null ? -1 : bc.PathLenConstraint.IntValue;
        }
    }

    public class TElNameConstraint
    {
        public TElGeneralName Base { get; internal set; } = new TElGeneralName();
        public int Minimum { get; internal set; }
        /// <summary>-1 when absent.</summary>
        public int Maximum { get; internal set; } = -1;
    }

    public class TElNameConstraintsExtension : TElCustomExtension
    {
        private readonly List<TElNameConstraint> permitted = new List<TElNameConstraint>();
        private readonly List<TElNameConstraint> excluded = new List<TElNameConstraint>();

        public int PermittedCount { get { return permitted.Count; } }
        public int ExcludedCount { get { return excluded.Count; } }
        public TElNameConstraint get_PermittedSubtrees(int index) { return permitted[index]; }
        public TElNameConstraint get_ExcludedSubtrees(int index) { return excluded[index]; }

        internal override void Parse(Asn1Object value)
        {
            foreach (Asn1Encodable e in Asn1Sequence.GetInstance(value))
            {
                Asn1TaggedObject t = e.ToAsn1Object() as Asn1TaggedObject;
                if (t == null) continue;
                List<TElNameConstraint> target = t.TagNo == 0 ? permitted : excluded;
                foreach (Asn1Encodable s in Asn1Sequence.GetInstance(t, false))
                {
                    GeneralSubtree g = GeneralSubtree.GetInstance(s);
                    target.Add(new TElNameConstraint
                    {
                        Base = new TElGeneralName(g.Base),
                        Minimum = g.Minimum == null ? 0 : g.Minimum.IntValue,
                        Maximum = g.Maximum == null ? -1 : g.Maximum.IntValue
                    });
                }
            }
        }
    }

    public class TElPolicyConstraintsExtension : TElCustomExtension
    {
        /// <summary>-1 when absent.</summary>
        public int RequireExplicitPolicy { get; private set; } = -1;
        /// <summary>-1 when absent.</summary>
        public int InhibitPolicyMapping { get; private set; } = -1;

        internal override void Parse(Asn1Object value)
        {
            foreach (Asn1Encodable e in Asn1Sequence.GetInstance(value))
            {
                Asn1TaggedObject t = e.ToAsn1Object() as Asn1TaggedObject;
                if (t == null) continue;
                int v = DerInteger.GetInstance(t, false).Value.IntValue;
                if (t.TagNo == 0) RequireExplicitPolicy = v;
                else if (t.TagNo == 1) InhibitPolicyMapping = v;
            }
        }
    }

    public class TElExtendedKeyUsageExtension : TElCustomExtension
    {
        private readonly List<byte[]> custom = new List<byte[]>();

        public bool ServerAuthentication { get; private set; }
        public bool ClientAuthentication { get; private set; }
        public bool CodeSigning { get; private set; }
        public bool EmailProtection { get; private set; }
        public bool TimeStamping { get; private set; }
        /// <summary>Usages other than the five above (OID content octets).</summary>
        public int CustomUsageCount { get { return custom.Count; } }
        public byte[] get_CustomUsages(int index) { return custom[index]; }

        internal override void Parse(Asn1Object value)
        {
            foreach (Asn1Encodable e in Asn1Sequence.GetInstance(value))
            {
                DerObjectIdentifier oid = DerObjectIdentifier.GetInstance(e);
                switch (oid.Id)
                {
                    case "1.3.6.1.5.5.7.3.1": ServerAuthentication = true; break;
                    case "1.3.6.1.5.5.7.3.2": ClientAuthentication = true; break;
                    case "1.3.6.1.5.5.7.3.3": CodeSigning = true; break;
                    case "1.3.6.1.5.5.7.3.4": EmailProtection = true; break;
                    case "1.3.6.1.5.5.7.3.8": TimeStamping = true; break;
                    default: custom.Add(Der.OidBytes(oid)); break;
                }
            }
        }
    }

    public class TElDistributionPoint
    {
        public TElGeneralNames Name { get; internal set; } = new TElGeneralNames();
        public TElGeneralNames CRLIssuer { get; internal set; } = new TElGeneralNames();
        /// <summary>
        /// The reasons the point covers, one boxed short per reason: 1 unspecified (the unused
        /// first bit), 2 key compromise, 4 CA compromise, 8 affiliation changed, 16 superseded,
        /// 32 cessation of operation, 64 certificate hold, 512 privilege withdrawn, 1024 AA compromise.
        /// Empty when the point names no reasons.
        /// </summary>
        public short[] ReasonFlags { get; internal set; } = new short[0];
    }

    public class TElCRLDistributionPointsExtension : TElCustomExtension
    {
        private readonly List<TElDistributionPoint> points = new List<TElDistributionPoint>();

        public int Count { get { return points.Count; } }
        public TElDistributionPoint get_DistributionPoints(int index) { return points[index]; }

        internal override void Parse(Asn1Object value)
        {
            foreach (DistributionPoint dp in CrlDistPoint.GetInstance(value).GetDistributionPoints())
            {
                TElDistributionPoint p = new TElDistributionPoint();
                if (dp.DistributionPointName != null)
                {
                    if (dp.DistributionPointName.PointType == DistributionPointName.FullName)
                        p.Name = new TElGeneralNames(GeneralNames.GetInstance(dp.DistributionPointName.Name));
                    else
                    {
                        // a name relative to the CRL issuer: shown as a directory name
                        Asn1Set rdn = Asn1Set.GetInstance(dp.DistributionPointName.Name);
                        TElGeneralName n = new TElGeneralName();
                        n.NameType = TSBGeneralName.gnDirectoryName;
                        n.DirectoryName = new TElRelativeDistinguishedName(new DerSequence(rdn));
                        p.Name.Add(n);
                    }
                }
                if (dp.CrlIssuer != null) p.CRLIssuer = new TElGeneralNames(dp.CrlIssuer);
                if (dp.Reasons != null)
                {
                    byte[] b = dp.Reasons.GetBytes();
                    short[] map = { 1, 2, 4, 8, 16, 32, 64, 512, 1024 };
                    List<short> flags = new List<short>();
                    for (int bit = 0; bit < map.Length; bit++)
                    {
                        int i = bit / 8;
                        if (i < b.Length && (b[i] & (0x80 >> (bit % 8))) != 0) flags.Add(map[bit]);
                    }
                    p.ReasonFlags = flags.ToArray();
                }
                points.Add(p);
            }
        }
    }

    public class TElAccessDescription
    {
        public byte[] AccessMethod { get; internal set; } = new byte[0];
        public TElGeneralName AccessLocation { get; internal set; } = new TElGeneralName();
    }

    public class TElAuthorityInformationAccessExtension : TElCustomExtension
    {
        private readonly List<TElAccessDescription> items = new List<TElAccessDescription>();

        public int Count { get { return items.Count; } }
        public TElAccessDescription get_AccessDescriptions(int index) { return items[index]; }

        internal override void Parse(Asn1Object value)
        {
            foreach (AccessDescription d in AuthorityInformationAccess.GetInstance(value).GetAccessDescriptions())
                items.Add(new TElAccessDescription { AccessMethod = Der.OidBytes(d.AccessMethod), AccessLocation = new TElGeneralName(d.AccessLocation) });
        }
    }

    /// <summary>
    /// Netscape certificate type: 1 SSL client, 2 SSL server, 4 S/MIME, 8 object signing,
    /// 16 SSL CA, 32 S/MIME CA, 64 object signing CA.
    /// </summary>
    public class TElNetscapeCertTypeExtension : TElCustomExtension
    {
        public int CertType { get; private set; }

        internal override void Parse(Asn1Object value)
        {
            byte[] b = DerBitString.GetInstance(value).GetBytes();
            int v = b.Length > 0 ? b[0] : 0;
            int t = 0;
            if ((v & 0x80) != 0) t |= 1;
            if ((v & 0x40) != 0) t |= 2;
            if ((v & 0x20) != 0) t |= 4;
            if ((v & 0x10) != 0) t |= 8;
            if ((v & 0x04) != 0) t |= 16;
            if ((v & 0x02) != 0) t |= 32;
            if ((v & 0x01) != 0) t |= 64;
            CertType = t;
        }
    }

    /// <summary>An extension holding one string (the Netscape URL/comment ones, and a common name).</summary>
    public class TElNetscapeString : TElCustomExtension
    {
        public string Content { get; private set; } = "";

        internal override void Parse(Asn1Object value)
        {
            Content = Der.RawText(Value);
        }
    }

    /// <summary>
    /// A certificate's extensions. Every typed property is an object even when the extension is
    /// absent (with empty values); Included tells which are present (see CertificateExtensionFlags).
    /// Extensions without a typed property, and ones that could not be read, are in OtherExtensions.
    /// </summary>
    public class TElCertificateExtensions
    {
        private readonly List<TElCustomExtension> others = new List<TElCustomExtension>();

        public int Included { get; private set; }

        public TElAuthorityKeyIdentifierExtension AuthorityKeyIdentifier { get; } = new TElAuthorityKeyIdentifierExtension();
        public TElSubjectKeyIdentifierExtension SubjectKeyIdentifier { get; } = new TElSubjectKeyIdentifierExtension();
        public TElKeyUsageExtension KeyUsage { get; } = new TElKeyUsageExtension();
        public TElPrivateKeyUsagePeriodExtension PrivateKeyUsagePeriod { get; } = new TElPrivateKeyUsagePeriodExtension();
        public TElCertificatePoliciesExtension CertificatePolicies { get; } = new TElCertificatePoliciesExtension();
        public TElPolicyMappingsExtension PolicyMappings { get; } = new TElPolicyMappingsExtension();
        public TElAlternativeNameExtension SubjectAlternativeName { get; } = new TElAlternativeNameExtension();
        public TElAlternativeNameExtension IssuerAlternativeName { get; } = new TElAlternativeNameExtension();
        public TElBasicConstraintsExtension BasicConstraints { get; } = new TElBasicConstraintsExtension();
        public TElNameConstraintsExtension NameConstraints { get; } = new TElNameConstraintsExtension();
        public TElPolicyConstraintsExtension PolicyConstraints { get; } = new TElPolicyConstraintsExtension();
        public TElExtendedKeyUsageExtension ExtendedKeyUsage { get; } = new TElExtendedKeyUsageExtension();
        public TElCRLDistributionPointsExtension CRLDistributionPoints { get; } = new TElCRLDistributionPointsExtension();
        public TElAuthorityInformationAccessExtension AuthorityInformationAccess { get; } = new TElAuthorityInformationAccessExtension();
        public TElNetscapeCertTypeExtension NetscapeCertType { get; } = new TElNetscapeCertTypeExtension();
        public TElNetscapeString NetscapeBaseURL { get; } = new TElNetscapeString();
        public TElNetscapeString NetscapeRevokeURL { get; } = new TElNetscapeString();
        public TElNetscapeString NetscapeCARevokeURL { get; } = new TElNetscapeString();
        public TElNetscapeString NetscapeRenewalURL { get; } = new TElNetscapeString();
        public TElNetscapeString NetscapeCAPolicy { get; } = new TElNetscapeString();
        public TElNetscapeString NetscapeServerName { get; } = new TElNetscapeString();
        public TElNetscapeString NetscapeComment { get; } = new TElNetscapeString();
        public TElNetscapeString CommonName { get; } = new TElNetscapeString();

        public int OtherCount { get { return others.Count; } }
        public TElCustomExtension get_OtherExtensions(int index) { return others[index]; }

        internal TElCertificateExtensions(X509Extensions extensions)
        {
            if (extensions == null) return;
            foreach (DerObjectIdentifier oid in extensions.ExtensionOids)
            {
                X509Extension ext = extensions.GetExtension(oid);
                int flag;
                TElCustomExtension target = Slot(oid.Id, out flag);
                if (target != null && (Included & flag) == 0)
                {
                    try
                    {
                        target.Set(oid, ext);
                        target.Parse(Asn1Object.FromByteArray(ext.Value.GetOctets()));
                        Included |= flag;
                        continue;
                    }
                    catch
                    {
                        // unreadable: listed among the others below
                    }
                }
                TElCustomExtension other = new TElCustomExtension();
                other.Set(oid, ext);
                others.Add(other);
            }
        }

        private TElCustomExtension Slot(string oid, out int flag)
        {
            switch (oid)
            {
                case "2.5.29.35": flag = CertificateExtensionFlags.AuthorityKeyIdentifier; return AuthorityKeyIdentifier;
                case "2.5.29.14": flag = CertificateExtensionFlags.SubjectKeyIdentifier; return SubjectKeyIdentifier;
                case "2.5.29.15": flag = CertificateExtensionFlags.KeyUsage; return KeyUsage;
                case "2.5.29.16": flag = CertificateExtensionFlags.PrivateKeyUsagePeriod; return PrivateKeyUsagePeriod;
                case "2.5.29.32": flag = CertificateExtensionFlags.CertificatePolicies; return CertificatePolicies;
                case "2.5.29.33": flag = CertificateExtensionFlags.PolicyMappings; return PolicyMappings;
                case "2.5.29.17": flag = CertificateExtensionFlags.SubjectAlternativeName; return SubjectAlternativeName;
                case "2.5.29.18": flag = CertificateExtensionFlags.IssuerAlternativeName; return IssuerAlternativeName;
                case "2.5.29.19": flag = CertificateExtensionFlags.BasicConstraints; return BasicConstraints;
                case "2.5.29.30": flag = CertificateExtensionFlags.NameConstraints; return NameConstraints;
                case "2.5.29.36": flag = CertificateExtensionFlags.PolicyConstraints; return PolicyConstraints;
                case "2.5.29.37": flag = CertificateExtensionFlags.ExtendedKeyUsage; return ExtendedKeyUsage;
                case "2.5.29.31": flag = CertificateExtensionFlags.CRLDistributionPoints; return CRLDistributionPoints;
                case "1.3.6.1.5.5.7.1.1": flag = CertificateExtensionFlags.AuthorityInformationAccess; return AuthorityInformationAccess;
                case "2.16.840.1.113730.1.1": flag = CertificateExtensionFlags.NetscapeCertType; return NetscapeCertType;
                case "2.16.840.1.113730.1.2": flag = CertificateExtensionFlags.NetscapeBaseURL; return NetscapeBaseURL;
                case "2.16.840.1.113730.1.3": flag = CertificateExtensionFlags.NetscapeRevokeURL; return NetscapeRevokeURL;
                case "2.16.840.1.113730.1.4": flag = CertificateExtensionFlags.NetscapeCARevokeURL; return NetscapeCARevokeURL;
                case "2.16.840.1.113730.1.7": flag = CertificateExtensionFlags.NetscapeRenewalURL; return NetscapeRenewalURL;
                case "2.16.840.1.113730.1.8": flag = CertificateExtensionFlags.NetscapeCAPolicy; return NetscapeCAPolicy;
                case "2.16.840.1.113730.1.12": flag = CertificateExtensionFlags.NetscapeServerName; return NetscapeServerName;
                case "2.16.840.1.113730.1.13": flag = CertificateExtensionFlags.NetscapeComment; return NetscapeComment;
                case "2.5.4.3": flag = CertificateExtensionFlags.CommonName; return CommonName;
                default: flag = 0; return null;
            }
        }
    }
}
