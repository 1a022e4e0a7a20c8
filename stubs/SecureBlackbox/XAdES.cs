// Stand-in for SecureBlackbox's XML signature / XAdES / TSP / message classes (XAdES properties and signature timestamp), written from the callers, handing on to System.Security.Cryptography.Xml, System.Security.Cryptography.Pkcs and BouncyCastle.
using System;
using System.Collections;
using System.Net;
using System.Xml;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509.Store;
using SBCustomCertStorage;
using SBX509;
using SBXMLSig;
using BcCertificate = Org.BouncyCastle.X509.X509Certificate;

namespace SBXMLAdESIntf
{
    /// <summary>Prefix used for the XAdES elements written.</summary>
    public class TElXAdESQualifyingProperties
    {
        public string XAdESPrefix { get; set; } = "xades";
    }

    /// <summary>A policy identifier: recorded only (the callers name no policy, so no SignaturePolicyIdentifier is written).</summary>
    public class TElXAdESObjectIdentifier
    {
        public int IdentifierQualifier { get; set; }
        public string Description { get; set; } = "";
    }

    public class TElXAdESPolicyIdentifier
    {
        public TElXAdESObjectIdentifier SigPolicyId { get; } = new TElXAdESObjectIdentifier();
    }

    /// <summary>SignatureProductionPlace; empty parts are left out, nothing is written when all are empty.</summary>
    public class TElXAdESProductionPlace
    {
        public string City { get; set; } = "";
        public string StateOrProvince { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string CountryName { get; set; } = "";
    }

    /// <summary>XAdES part of a signature. XAdESVersion: 1 v1.1.1, 2 v1.2.2, 3 v1.3.2 (default).</summary>
    public abstract class TElXAdESProcessor : IDisposable
    {
        internal const string SignedPropertiesType = "http://uri.etsi.org/01903#SignedProperties";

        public int XAdESVersion { get; set; } = 3;
        public TElXAdESQualifyingProperties QualifyingProperties { get; } = new TElXAdESQualifyingProperties();

        internal string Ns
        {
            get { return XAdESVersion == 1 ? "http://uri.etsi.org/01903/v1.1.1#" : XAdESVersion == 2 ? "http://uri.etsi.org/01903/v1.2.2#" : "http://uri.etsi.org/01903/v1.3.2#"; }
        }

        internal static bool IsXAdESNamespace(string ns) { return ns.StartsWith("http://uri.etsi.org/01903/", StringComparison.Ordinal); }

        public virtual void Dispose() { }
    }

    /// <summary>
    /// Writes QualifyingProperties: SignedProperties (SigningTime, SigningCertificate, SignatureProductionPlace), referenced from SignedInfo; with a TSP client also
    /// UnsignedSignatureProperties/SignatureTimeStamp over the exclusive-C14N form of ds:SignatureValue.
    /// </summary>
    public class TElXAdESSigner : TElXAdESProcessor
    {
        public TElXAdESPolicyIdentifier PolicyId { get; } = new TElXAdESPolicyIdentifier();
        public TElXAdESProductionPlace ProductionPlace { get; } = new TElXAdESProductionPlace();
        /// <summary>Recorded only: the properties written are those set.</summary>
        public int Included { get; set; }
        public SBTSPClient.TElCustomTSPClient TSPClient { get; set; }
        public bool IgnoreTimestampFailure { get; set; }
        /// <summary>Certificates named in SigningCertificate; null: the signing certificate.</summary>
        public TElCustomCertStorage SigningCertificates { get; set; }
        public DateTime SigningTime { get; set; } = DateTime.Now;

        internal bool Generated { get; private set; }
        internal string SignedPropertiesId { get; private set; }

        /// <summary>Fixes the properties: the signer writes them when it signs.</summary>
        public void Generate()
        {
            Generated = true;
            SignedPropertiesId = "SignedProperties-" + Dsig.NewId();
        }

        private string Prefix { get { return string.IsNullOrEmpty(QualifyingProperties.XAdESPrefix) ? "xades" : QualifyingProperties.XAdESPrefix; } }

        private XmlElement Add(XmlNode parent, string name, string text = null)
        {
            XmlDocument d = parent as XmlDocument ?? parent.OwnerDocument;
            XmlElement e = d.CreateElement(Prefix, name, Ns);
            if (text != null) e.InnerText = text;
            parent.AppendChild(e);
            return e;
        }

        private static XmlElement AddDs(XmlNode parent, string name, string text = null)
        {
            XmlElement e = parent.OwnerDocument.CreateElement("ds", name, Dsig.Ns);
            if (text != null) e.InnerText = text;
            parent.AppendChild(e);
            return e;
        }

        /// <summary>The ds:Object holding QualifyingProperties with the signed properties.</summary>
        internal XmlElement BuildObject(TElX509Certificate signer, string signatureId)
        {
            XmlDocument d = SBXMLCore.TElXMLDOMDocument.NewDocument();
            XmlElement obj = d.CreateElement("Object", Dsig.Ns);
            d.AppendChild(obj);
            XmlElement qp = Add(obj, "QualifyingProperties");
            qp.SetAttribute("xmlns:ds", Dsig.Ns);
            qp.SetAttribute("Target", "#" + signatureId);
            XmlElement sp = Add(qp, "SignedProperties");
            sp.SetAttribute("Id", SignedPropertiesId);
            XmlElement ssp = Add(sp, "SignedSignatureProperties");
            Add(ssp, "SigningTime", XmlConvert.ToString(SBUtils.Der.ToUtc(SigningTime), "yyyy-MM-ddTHH:mm:ssZ"));

            XmlElement sc = Add(ssp, "SigningCertificate");
            foreach (TElX509Certificate c in SigningCertificates == null ? new[] { signer } : (IEnumerable)SigningCertificates.Certificates)
            {
                XmlElement cert = Add(sc, "Cert");
                XmlElement cd = Add(cert, "CertDigest");
                AddDs(cd, "DigestMethod").SetAttribute("Algorithm", System.Security.Cryptography.Xml.SignedXml.XmlDsigSHA1Url);
                AddDs(cd, "DigestValue", Convert.ToBase64String(DigestUtilities.CalculateDigest("SHA-1", c.RawData)));
                XmlElement iss = Add(cert, "IssuerSerial");
                AddDs(iss, "X509IssuerName", c.BcCertificate.IssuerDN.ToString(true, X509Name.RFC2253Symbols));
                AddDs(iss, "X509SerialNumber", c.BcCertificate.SerialNumber.ToString());
            }

            TElXAdESProductionPlace pp = ProductionPlace;
            if ((pp.City + pp.StateOrProvince + pp.PostalCode + pp.CountryName).Length > 0)
            {
                XmlElement place = Add(ssp, "SignatureProductionPlace");
                if (!string.IsNullOrEmpty(pp.City)) Add(place, "City", pp.City);
                if (!string.IsNullOrEmpty(pp.StateOrProvince)) Add(place, "StateOrProvince", pp.StateOrProvince);
                if (!string.IsNullOrEmpty(pp.PostalCode)) Add(place, "PostalCode", pp.PostalCode);
                if (!string.IsNullOrEmpty(pp.CountryName)) Add(place, "CountryName", pp.CountryName);
            }
            return obj;
        }

        /// <summary>Adds UnsignedProperties/UnsignedSignatureProperties/SignatureTimeStamp to the signature when a TSP client is set.</summary>
        internal void AddTimestamp(XmlElement signature)
        {
            if (TSPClient == null) return;
            XmlElement qp = null;
            foreach (XmlElement o in Dsig.Children(signature, "Object"))
                if ((qp = Dsig.Child(o, "QualifyingProperties", Ns)) != null) break;
            if (qp == null) return;
            byte[] token;
            try
            {
                byte[] c14n = Dsig.Canonicalize(Dsig.Child(signature, "SignatureValue"), System.Security.Cryptography.Xml.SignedXml.XmlDsigExcC14NTransformUrl);
                token = TSPClient.RequestToken(c14n);
            }
            catch (WebException e)
            {
                if (IgnoreTimestampFailure) return;
                if (e.Status == WebExceptionStatus.NameResolutionFailure) throw new Exception("No such host is known", e);
                if (e.Status == WebExceptionStatus.ConnectFailure || e.Status == WebExceptionStatus.Timeout) throw new Exception("Connection error 10060", e);
                throw;
            }
            catch
            {
                if (IgnoreTimestampFailure) return;
                throw;
            }
            XmlElement up = Dsig.Child(qp, "UnsignedProperties", Ns) ?? Add(qp, "UnsignedProperties");
            XmlElement usp = Dsig.Child(up, "UnsignedSignatureProperties", Ns) ?? Add(up, "UnsignedSignatureProperties");
            XmlElement ts = Add(usp, "SignatureTimeStamp");
            ts.SetAttribute("Id", "SignatureTimeStamp-" + Dsig.NewId());
            AddDs(ts, "CanonicalizationMethod").SetAttribute("Algorithm", System.Security.Cryptography.Xml.SignedXml.XmlDsigExcC14NTransformUrl);
            Add(ts, "EncapsulatedTimeStamp", Convert.ToBase64String(token));
        }
    }

    /// <summary>An RFC 3161 signature timestamp read from a signature. Time is UTC.</summary>
    public class TElXAdESTimestamp
    {
        internal TElXAdESTimestamp(byte[] token, string c14nMethod, XmlElement signatureValue)
        {
            Token = token;
            CanonicalizationMethod = c14nMethod;
            SignatureValue = signatureValue;
            TimeStampToken = new TimeStampToken(new CmsSignedData(token));
            DateTime t = TimeStampToken.TimeStampInfo.GenTime;
            Time = t.Kind == DateTimeKind.Local ? t.ToUniversalTime() : DateTime.SpecifyKind(t, DateTimeKind.Utc);
        }

        internal byte[] Token { get; private set; }
        internal string CanonicalizationMethod { get; private set; }
        internal XmlElement SignatureValue { get; private set; }
        internal TimeStampToken TimeStampToken { get; private set; }

        public DateTime Time { get; private set; }

        /// <summary>The TSA certificate carried in the token; null when it isn't there.</summary>
        public TElX509Certificate GetSignerCertificate()
        {
            BcCertificate c = SignerCertificate;
            if (c == null) return null;
            TElX509Certificate r = new TElX509Certificate();
            return r.LoadFromBuffer(c.GetEncoded()) == 0 ? r : null;
        }

        internal BcCertificate SignerCertificate
        {
            get
            {
                IX509Store certs = TimeStampToken.GetCertificates("Collection");
                foreach (BcCertificate c in certs.GetMatches(TimeStampToken.SignerID)) return c;
                return null;
            }
        }
    }

    /// <summary>Reads the XAdES properties of a loaded signature (SigningTime local, MinValue when absent).</summary>
    public class TElXAdESVerifier : TElXAdESProcessor
    {
        public DateTime SigningTime { get; private set; } = DateTime.MinValue;
        public TElXAdESTimestamp Timestamp { get; private set; }

        internal void Read(XmlElement signature)
        {
            SigningTime = DateTime.MinValue;
            Timestamp = null;
            XmlElement qp = null;
            foreach (XmlElement o in Dsig.Children(signature, "Object"))
                foreach (XmlNode n in o.ChildNodes)
                    if (qp == null && n is XmlElement && n.LocalName == "QualifyingProperties" && IsXAdESNamespace(n.NamespaceURI)) qp = (XmlElement)n;
            if (qp == null) return;
            string ns = qp.NamespaceURI;
            XmlVersion(ns);
            XmlElement st = Dsig.Child(Dsig.Child(Dsig.Child(qp, "SignedProperties", ns), "SignedSignatureProperties", ns), "SigningTime", ns);
            if (st != null)
            {
                try { SigningTime = XmlConvert.ToDateTimeOffset(st.InnerText.Trim()).LocalDateTime; } catch (FormatException) { }
            }
            XmlElement ts = Dsig.Child(Dsig.Child(Dsig.Child(qp, "UnsignedProperties", ns), "UnsignedSignatureProperties", ns), "SignatureTimeStamp", ns);
            XmlElement enc = Dsig.Child(ts, "EncapsulatedTimeStamp", ns);
            if (enc != null)
            {
                XmlElement cm = Dsig.Child(ts, "CanonicalizationMethod");
                try
                {
                    Timestamp = new TElXAdESTimestamp(Convert.FromBase64String(enc.InnerText.Trim()),
                        cm == null ? System.Security.Cryptography.Xml.SignedXml.XmlDsigC14NTransformUrl : cm.GetAttribute("Algorithm"),
                        Dsig.Child(signature, "SignatureValue"));
                }
                catch { Timestamp = null; }
            }
        }

        private void XmlVersion(string ns)
        {
            XAdESVersion = ns.EndsWith("v1.1.1#", StringComparison.Ordinal) ? 1 : ns.EndsWith("v1.2.2#", StringComparison.Ordinal) ? 2 : 3;
        }

        /// <summary>
        /// True when the token's signature verifies with the TSA certificate it carries and its message imprint is
        /// the digest of the canonicalized ds:SignatureValue element.
        /// </summary>
        public bool CheckTimestamp(TElXAdESTimestamp timestamp)
        {
            if (timestamp == null || timestamp.SignatureValue == null) return false;
            try
            {
                BcCertificate tsa = timestamp.SignerCertificate;
                if (tsa == null) return false;
                timestamp.TimeStampToken.Validate(tsa);
                TimeStampTokenInfo info = timestamp.TimeStampToken.TimeStampInfo;
                byte[] c14n = Dsig.Canonicalize(timestamp.SignatureValue, timestamp.CanonicalizationMethod);
                byte[] digest = DigestUtilities.CalculateDigest(info.MessageImprintAlgOid, c14n);
                return SBUtils.__Global.CompareContent(digest, info.GetMessageImprintDigest());
            }
            catch
            {
                return false;
            }
        }
    }
}
