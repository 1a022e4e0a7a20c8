// Stand-in for SecureBlackbox's XML signature / XAdES / TSP / message classes (references, transforms, key info, signer, verifier), written from the callers, handing on to System.Security.Cryptography.Xml, System.Security.Cryptography.Pkcs and BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using SBX509;
using SBXMLCore;

namespace SBXMLTransform
{
    /// <summary>A transform of a reference's transform chain.</summary>
    public abstract class TElXMLTransform
    {
        internal abstract Transform Create();
    }

    /// <summary>Removes the enclosing signature from the referenced content.</summary>
    public class TElXMLEnvelopedSignatureTransform : TElXMLTransform
    {
        internal override Transform Create() { return new XmlDsigEnvelopedSignatureTransform(); }
    }

    public class TElXMLTransformChain
    {
        private readonly List<TElXMLTransform> items = new List<TElXMLTransform>();

        public int Add(TElXMLTransform transform) { items.Add(transform); return items.Count - 1; }
        internal int Count { get { return items.Count; } }
        internal TElXMLTransform this[int index] { get { return items[index]; } }
    }
}

namespace SBXMLSec
{
    using SBXMLTransform;

    /// <summary>
    /// A reference of SignedInfo. DigestMethod: 1 SHA-1 (the callers' code; 0 on a loaded reference with another digest).
    /// URINode is the node the URI names; signing and verifying resolve URI ("" or "#id") themselves.
    /// </summary>
    public class TElXMLReference
    {
        public TElXMLReference() { }

        public string URI { get; set; } = "";
        public TElXMLDOMNode URINode { get; set; }
        public int DigestMethod { get; set; } = 1;
        public TElXMLTransformChain TransformChain { get; } = new TElXMLTransformChain();

        /// <summary>The digest stored in the signature (after signing, or as loaded).</summary>
        internal byte[] DigestValue { get; set; } = new byte[0];

        /// <summary>The ds:Reference element when loaded from a signature.</summary>
        internal XmlElement Xml { get; set; }
    }

    public class TElXMLReferenceList
    {
        private readonly List<TElXMLReference> items = new List<TElXMLReference>();

        public int Add(TElXMLReference reference) { items.Add(reference); return items.Count - 1; }
        public int Count { get { return items.Count; } }
        public TElXMLReference get_Reference(int index) { return items[index]; }
        internal TElXMLReference this[int index] { get { return items[index]; } }
        internal void Clear() { items.Clear(); }
    }

    /// <summary>An item of a signature's KeyInfo.</summary>
    public class TElXMLKeyInfoData
    {
        internal TElXMLKeyInfoData() { }
    }

    /// <summary>An X509Data item: the certificate (public part only goes into the signature).</summary>
    public class TElXMLKeyInfoX509Data : TElXMLKeyInfoData
    {
        /// <param name="ownCertificate">recorded only: the certificate object is used as given</param>
        public TElXMLKeyInfoX509Data(bool ownCertificate) { OwnCertificate = ownCertificate; }

        internal bool OwnCertificate { get; private set; }

        public TElX509Certificate Certificate { get; set; }
    }

    /// <summary>An RSAKeyValue item read from a signature.</summary>
    internal class TElXMLKeyInfoRSAData : TElXMLKeyInfoData
    {
        internal TElXMLKeyInfoRSAData(RSA key) { Key = key; }
        internal RSA Key { get; private set; }
    }
}

namespace SBXMLSig
{
    using SBXMLAdESIntf;
    using SBXMLSec;

    /// <summary>KeyInfo of a loaded signature.</summary>
    public class TElXMLKeyInfo
    {
        internal readonly List<TElXMLKeyInfoData> Items = new List<TElXMLKeyInfoData>();

        public int Count { get { return Items.Count; } }
        public TElXMLKeyInfoData get_ItemsDefault(int index) { return Items[index]; }
    }

    public class TElXMLSignature
    {
        public TElXMLKeyInfo KeyInfo { get; } = new TElXMLKeyInfo();
    }

    /// <summary>
    /// Makes an XML signature. SignatureType is recorded: Save always puts the signature in as the last child of
    /// the node given (enveloped, the callers' 2). CanonicalizationMethod: any value gives exclusive C14N (the
    /// verifier reads whatever the signature names). SignatureMethodType 0 (public key). SignatureMethod 2 RSA-SHA1.
    /// Sign() computes the signature; Save() adds the XAdES timestamp when asked for and inserts the signature.
    /// </summary>
    public class TElXMLSigner
    {
        private XmlElement signatureXml;

        public int SignatureType { get; set; } = 2;
        public int CanonicalizationMethod { get; set; } = 1;
        public int SignatureMethodType { get; set; }
        public int SignatureMethod { get; set; } = 2;
        public TElXMLReferenceList References { get; set; } = new TElXMLReferenceList();
        public bool IncludeKey { get; set; } = true;
        public TElXMLKeyInfoData KeyData { get; set; }
        public TElXAdESProcessor XAdESProcessor { get; set; }

        /// <summary>Digests are computed by Sign(); nothing to do beforehand.</summary>
        public void UpdateReferencesDigest() { }

        public void Sign()
        {
            if (SignatureMethodType != 0) throw new NotSupportedException("Only public-key signatures are supported");
            TElXMLKeyInfoX509Data keyData = KeyData as TElXMLKeyInfoX509Data;
            TElX509Certificate cert = keyData == null ? null : keyData.Certificate;
            if (cert == null) throw new InvalidOperationException("No signing certificate");
            RSA key = cert.SigningRsa();
            if (key == null) throw new InvalidOperationException("The certificate has no RSA private key");
            if (References == null || References.Count == 0) throw new InvalidOperationException("No references");

            XmlDocument doc = null;
            for (int i = 0; i < References.Count && doc == null; i++)
            {
                TElXMLDOMNode n = References[i].URINode;
                if (n != null) doc = n.Node as XmlDocument ?? n.Node.OwnerDocument;
            }
            if (doc == null) throw new InvalidOperationException("The references name no document node");

            DsigXml sx = new DsigXml(doc);
            sx.SigningKey = key;
            sx.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            sx.SignedInfo.SignatureMethod = Dsig.SignatureUrl(SignatureMethod);
            sx.Signature.Id = "Signature-" + Dsig.NewId();
            for (int i = 0; i < References.Count; i++)
            {
                TElXMLReference r = References[i];
                Reference reference = new Reference(r.URI ?? "");
                reference.DigestMethod = Dsig.DigestUrl(r.DigestMethod);
                for (int t = 0; t < r.TransformChain.Count; t++) reference.AddTransform(r.TransformChain[t].Create());
                sx.AddReference(reference);
            }
            if (IncludeKey)
            {
                KeyInfo ki = new KeyInfo();
                ki.AddClause(new KeyInfoX509Data(new X509Certificate2(cert.RawData)));
                sx.KeyInfo = ki;
            }
            TElXAdESSigner xades = XAdESProcessor as TElXAdESSigner;
            if (xades != null && xades.Generated)
            {
                XmlElement obj = xades.BuildObject(cert, sx.Signature.Id);
                DataObject dataObject = new DataObject();
                dataObject.LoadXml(obj);
                sx.AddObject(dataObject);
                sx.IdScopes.Add(obj);
                Reference sp = new Reference("#" + xades.SignedPropertiesId);
                sp.Type = TElXAdESProcessor.SignedPropertiesType;
                sp.DigestMethod = Dsig.DigestUrl(References[0].DigestMethod);
                sp.AddTransform(new XmlDsigExcC14NTransform());
                sx.AddReference(sp);
            }
            sx.ComputeSignature();
            signatureXml = sx.GetXml();
        }

        /// <summary>
        /// Puts the signature computed by Sign() in as the last child of node (after getting the XAdES
        /// signature timestamp when a TSP client is set). Connection failures of the TSP request come as
        /// exceptions with the messages "Connection error 10060" and "No such host is known".
        /// </summary>
        public void Save(ref TElXMLDOMNode node)
        {
            if (signatureXml == null) throw new InvalidOperationException("Sign() has not been called");
            if (node == null) throw new ArgumentNullException("node");
            TElXAdESSigner xades = XAdESProcessor as TElXAdESSigner;
            if (xades != null && xades.Generated) xades.AddTimestamp(signatureXml);
            XmlNode target = node.Node is XmlDocument ? ((XmlDocument)node.Node).DocumentElement : node.Node;
            XmlDocument doc = target.OwnerDocument;
            target.AppendChild(doc.ImportNode(signatureXml, true));
        }
    }

    /// <summary>
    /// Reads and checks an XML signature. ValidateSignature checks the signature value over SignedInfo with the
    /// key from KeyInfo; ValidateReference checks the digest of a reference (null: of every reference).
    /// </summary>
    public class TElXMLVerifier : IDisposable
    {
        private DsigXml signedXml;
        private XmlElement signatureElement;

        public TElXAdESProcessor XAdESProcessor { get; set; }
        public TElXMLReferenceList References { get; } = new TElXMLReferenceList();
        public TElXMLSignature Signature { get; private set; } = new TElXMLSignature();

        /// <summary>Loads the ds:Signature that is element or its first descendant; throws when there is none or it can't be read.</summary>
        public void Load(TElXMLDOMElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            XmlElement sig = SBXMLUtils.__Global.Find(element.Element, x => x.LocalName == "Signature" && x.NamespaceURI == SignedXml.XmlDsigNamespaceUrl);
            if (sig == null) throw new CryptographicException("No signature found");
            DsigXml sx = new DsigXml(sig.OwnerDocument);
            sx.LoadXml(sig);
            signedXml = sx;
            signatureElement = sig;
            References.Clear();
            Signature = new TElXMLSignature();
            foreach (XmlElement re in Dsig.Children(Dsig.Child(sig, "SignedInfo"), "Reference"))
            {
                XmlElement dm = Dsig.Child(re, "DigestMethod"), dv = Dsig.Child(re, "DigestValue");
                TElXMLReference r = new TElXMLReference
                {
                    URI = re.GetAttribute("URI"),
                    DigestMethod = dm != null && dm.GetAttribute("Algorithm") == SignedXml.XmlDsigSHA1Url ? 1 : 0,
                    DigestValue = dv == null ? new byte[0] : Convert.FromBase64String(dv.InnerText.Trim()),
                    Xml = re
                };
                References.Add(r);
            }
            foreach (KeyInfoClause clause in sx.KeyInfo)
            {
                KeyInfoX509Data x = clause as KeyInfoX509Data;
                RSAKeyValue kv = clause as RSAKeyValue;
                if (x != null)
                {
                    TElXMLKeyInfoX509Data item = new TElXMLKeyInfoX509Data(true);
                    if (x.Certificates != null && x.Certificates.Count > 0)
                    {
                        TElX509Certificate c = new TElX509Certificate();
                        if (c.LoadFromBuffer(((X509Certificate)x.Certificates[0]).GetRawCertData()) == 0) item.Certificate = c;
                    }
                    Signature.KeyInfo.Items.Add(item);
                }
                else if (kv != null) Signature.KeyInfo.Items.Add(new TElXMLKeyInfoRSAData(kv.Key));
                else Signature.KeyInfo.Items.Add(new TElXMLKeyInfoData());
            }
            TElXAdESVerifier xades = XAdESProcessor as TElXAdESVerifier;
            if (xades != null) xades.Read(sig);
        }

        /// <summary>True when SignatureValue verifies over the canonicalized SignedInfo with the KeyInfo key.</summary>
        public bool ValidateSignature()
        {
            if (signedXml == null) return false;
            try
            {
                AsymmetricKeyParameter key = null;
                foreach (TElXMLKeyInfoData d in Signature.KeyInfo.Items)
                {
                    TElXMLKeyInfoX509Data x = d as TElXMLKeyInfoX509Data;
                    if (x != null && x.Certificate != null) { key = x.Certificate.PublicKey; break; }
                    TElXMLKeyInfoRSAData r = d as TElXMLKeyInfoRSAData;
                    if (r != null) { key = DotNetUtilities.GetRsaPublicKey(r.Key); break; }
                }
                if (key == null) return false;
                XmlElement signedInfo = Dsig.Child(signatureElement, "SignedInfo");
                byte[] c14n = Dsig.Canonicalize(signedInfo, signedXml.SignedInfo.CanonicalizationMethod);
                ISigner signer = SignerUtilities.GetSigner(Dsig.SignerName(signedXml.SignedInfo.SignatureMethod));
                signer.Init(false, key);
                signer.BlockUpdate(c14n, 0, c14n.Length);
                return signer.VerifySignature(signedXml.SignatureValue);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>True when the reference's digest matches its content as it stands now (null: every reference).</summary>
        public bool ValidateReference(TElXMLReference reference)
        {
            if (signedXml == null) return false;
            if (reference != null) return Check(reference);
            if (References.Count == 0) return false;
            for (int i = 0; i < References.Count; i++)
                if (!Check(References[i])) return false;
            return true;
        }

        private bool Check(TElXMLReference r)
        {
            if (r.Xml == null) return false;
            try
            {
                // digest computed by the framework: a fresh SignedXml holding only this reference is "signed" with a throwaway MAC
                DsigXml sx = new DsigXml(signatureElement.OwnerDocument);
                Reference copy = new Reference();
                copy.LoadXml(r.Xml);
                sx.AddReference(copy);
                using (HMACSHA256 mac = new HMACSHA256(new byte[32])) sx.ComputeSignature(mac);
                return SBUtils.__Global.CompareContent(copy.DigestValue, r.DigestValue);
            }
            catch
            {
                return false;
            }
        }

        public void Dispose() { signedXml = null; signatureElement = null; }
    }

    /// <summary>SignedXml that also finds Id elements inside the objects of a signature being made.</summary>
    internal sealed class DsigXml : SignedXml
    {
        internal readonly List<XmlElement> IdScopes = new List<XmlElement>();

        public DsigXml(XmlDocument document) : base(document) { }

        public override XmlElement GetIdElement(XmlDocument document, string idValue)
        {
            XmlElement e = base.GetIdElement(document, idValue);
            for (int i = 0; e == null && i < IdScopes.Count; i++) e = SBXMLUtils.__Global.FindById(IdScopes[i], idValue);
            return e;
        }
    }

    /// <summary>Algorithm names and small XML helpers shared by the signer, verifier and XAdES classes.</summary>
    internal static class Dsig
    {
        internal const string Ns = SignedXml.XmlDsigNamespaceUrl;

        internal static string NewId()
        {
            return SBUtils.__Global.IntToStr(SBUtils.__Global.SBRndGenerate(uint.MaxValue)) + SBUtils.__Global.IntToStr(SBUtils.__Global.SBRndGenerate(uint.MaxValue));
        }

        internal static string DigestUrl(int code)
        {
            if (code == 1) return SignedXml.XmlDsigSHA1Url;
            throw new NotSupportedException("Digest method " + code);
        }

        internal static string SignatureUrl(int code)
        {
            if (code == 2) return SignedXml.XmlDsigRSASHA1Url;
            throw new NotSupportedException("Signature method " + code);
        }

        /// <summary>BouncyCastle's name for a signature method URI (RSA with SHA-1/256/384/512).</summary>
        internal static string SignerName(string url)
        {
            switch (url)
            {
                case SignedXml.XmlDsigRSASHA1Url: return "SHA-1withRSA";
                case "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256": return "SHA-256withRSA";
                case "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384": return "SHA-384withRSA";
                case "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512": return "SHA-512withRSA";
                default: throw new NotSupportedException("Signature method " + url);
            }
        }

        internal static XmlElement Child(XmlElement parent, string localName, string ns = Ns)
        {
            if (parent == null) return null;
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement && n.LocalName == localName && n.NamespaceURI == ns) return (XmlElement)n;
            return null;
        }

        internal static IEnumerable<XmlElement> Children(XmlElement parent, string localName, string ns = Ns)
        {
            if (parent == null) yield break;
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement && n.LocalName == localName && n.NamespaceURI == ns) yield return (XmlElement)n;
        }

        /// <summary>
        /// The canonical form of an element where it stands in its document: the subtree is read again on its
        /// own, with the namespace declarations in scope from its ancestors, and canonicalized (inclusive or
        /// exclusive C14N, with or without comments, as the algorithm URI says).
        /// </summary>
        internal static byte[] Canonicalize(XmlElement element, string algorithm)
        {
            XmlDocument d = SBXMLCore.TElXMLDOMDocument.NewDocument();
            d.LoadXml(element.OuterXml);
            XmlElement root = d.DocumentElement;
            for (XmlElement a = element.ParentNode as XmlElement; a != null; a = a.ParentNode as XmlElement)
                foreach (XmlAttribute at in a.Attributes)
                {
                    if (at.NamespaceURI != "http://www.w3.org/2000/xmlns/" || root.HasAttribute(at.Name)) continue;
                    XmlAttribute copy = d.CreateAttribute(at.Prefix, at.LocalName, at.NamespaceURI);
                    copy.Value = at.Value;
                    root.Attributes.Append(copy);
                }
            Transform t;
            switch (algorithm)
            {
                case SignedXml.XmlDsigExcC14NTransformUrl: t = new XmlDsigExcC14NTransform(); break;
                case SignedXml.XmlDsigExcC14NWithCommentsTransformUrl: t = new XmlDsigExcC14NWithCommentsTransform(); break;
                case SignedXml.XmlDsigC14NWithCommentsTransformUrl: t = new XmlDsigC14NWithCommentsTransform(); break;
                case SignedXml.XmlDsigC14NTransformUrl:
                case "":
                case null: t = new XmlDsigC14NTransform(); break;
                default: throw new NotSupportedException("Canonicalization method " + algorithm);
            }
            t.LoadInput(d);
            using (Stream s = (Stream)t.GetOutput(typeof(Stream)))
            {
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
