/*
 * Adds an enveloped XAdES signature to an in-memory XML document and reports the outcome as an
 * integer code. A caller sets Document and Certificate, plus UseTimeStamp and IncludeKey if
 * needed, and then calls SignXml. SignXml runs LoadXML to pick the node to sign, builds one
 * reference to that node and configures the XML signer and the XAdES processor. When a timestamp
 * URL is given, it also sets up a timestamp client that can route through the proxy described in
 * clsConfig. It then signs, saves the signature into the picked node and calls SaveXML to publish
 * the result through DocumentSign.
 */
using System;
using TreeViewMS;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SBXMLSig;
using SBHTTPSClient;
using SBHTTPTSPClient;
using SBXMLCore;
using SBUtils;
using SBCustomCertStorage;
using SBX509;
using SBXMLAdESIntf;
using SBTSPClient;
using SBXMLTransform;
using SBXMLSec;
using VELTARA.Pki;
using CertificateManage;

namespace TrayIcon
{
    class clsSignXml
    {
        private int alg;
        private bool includekey = true;        
        private SBX509.TElX509Certificate certificate;
        /// <summary>
        /// Null or empty means no timestamp; any other value is passed as the timestamp service
        /// URL.
        /// </summary>
        private string usetimestamp = null;
        private TElXMLDOMDocument document;
        private TElXMLDOMDocument documentsign;
        /// <summary>
        /// Set by LoadXML; it is both the target of the single reference and the node the signature
        /// is saved into.
        /// </summary>
        private TElXMLDOMNode NODESELECT;
        /// <summary>
        /// LoadXML replaces this with the caller's Document, so the signature is written into that
        /// object.
        /// </summary>
        private TElXMLDOMDocument FXMLDocument = new TElXMLDOMDocument();

        public TElXMLDOMDocument Document
        {
            get { return this.document; }
            set { this.document = value; }
        }

        public TElXMLDOMDocument DocumentSign
        {
            get { return this.documentsign; }
            set { this.documentsign = value; }
        }

        public string UseTimeStamp
        {
            get { return this.usetimestamp; }
            set { this.usetimestamp = value; }
        }

        public int Alg
        {
            get { return this.alg; }
            set { this.alg = value; }
        }

        public bool IncludeKey
        {
            get { return this.includekey; }
            set { this.includekey = value; }
        }

        public SBX509.TElX509Certificate Certificate
        {
            get { return this.certificate; }
            set { this.certificate = value; }
        }

        /// <summary>
        /// Picks the document's first child node, or the second child when the first is null. Any
        /// exception, such as Document being null, is caught, so NODESELECT keeps whatever value it
        /// had before. SignXml then returns 2 if that value is null.
        /// </summary>
        private void LoadXML()
        {
            try
            {
                FXMLDocument = document;
                if (FXMLDocument.ChildNodes[0] != null)
                {
                    NODESELECT = FXMLDocument.ChildNodes[0];
                }
                else
                {
                    NODESELECT = FXMLDocument.ChildNodes[1];
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Only the success path of SignXml calls this, so DocumentSign is not updated when signing
        /// fails.
        /// </summary>
        private void SaveXML()
        {
            try
            {
                documentsign = FXMLDocument;                 
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Returns 0 on success, 1 with no usable certificate, 2 with no node selected or on a
        /// general save error, 3 when Sign throws, 4 when the proxy test fails, and 5 or 6 for the
        /// two network messages matched below.
        /// </summary>
        public int SignXml()
        {
            LoadXML();
            TElXMLSigner XMLSigner;
            TElXAdESSigner xadesProcessor = null;
            TElXMLKeyInfoX509Data kinfo = null;
            TElXMLDOMNode nodetoSign;
            TElXMLReference nodereference = null;
            TElXMLReferenceList references;
            SBHTTPSClient.TElHTTPSClient HTTPSClient = null;
            SBHTTPTSPClient.TElHTTPTSPClient TSPClient = null;

            references = new TElXMLReferenceList();
            if (NODESELECT != null)
            {
                nodereference = new TElXMLReference();
                nodereference.DigestMethod = 1;
                // A whole-document target points the reference at the root element with an empty
                // URI.
                if (NODESELECT is TElXMLDOMDocument)
                {
                    nodereference.URINode = ((TElXMLDOMDocument)NODESELECT).DocumentElement;
                    nodereference.URI = "";
                }
                else if (NODESELECT is TElXMLDOMElement)
                {
                    nodereference.URINode = NODESELECT;
                    TElXMLDOMElement elem = (TElXMLDOMElement)NODESELECT;
                    // An element that already has an Id is referenced as "#" plus that Id. A root
                    // element without an Id keeps an empty URI. A nested element without one gets
                    // a random Id: if the generator yields 12345, the Id is "id-12345" and the URI
                    // is "#id-12345".
                    if (elem.GetAttribute("Id") != "")
                        nodereference.URI = "#" + elem.GetAttribute("Id");
                    else
                        if (((TElXMLDOMNode)elem).ParentNode is TElXMLDOMDocument)
                        {
                            nodereference.URI = "";
                        }
                        else
                        {
                            elem.SetAttribute("Id", "id-" + SBUtils.__Global.IntToStr((long)SBUtils.__Global.SBRndGenerate(uint.MaxValue)));
                            nodereference.URI = "#" + elem.GetAttribute("Id");
                        }
                }
                else
                {
                    // Any other node type is referenced by its local name.
                    nodereference.URINode = NODESELECT;
                    nodereference.URI = NODESELECT.LocalName;
                }
                // The enveloped transform keeps the signature, which is later saved inside this
                // node, out of its own digest.
                nodereference.TransformChain.Add(new TElXMLEnvelopedSignatureTransform());
                references.Add(nodereference);
                XMLSigner = new TElXMLSigner();
                XMLSigner.SignatureType = 2;
                XMLSigner.CanonicalizationMethod = 1;
                XMLSigner.SignatureMethodType = 0;
                XMLSigner.SignatureMethod = 2;
                XMLSigner.References = references;
                XMLSigner.IncludeKey = includekey;
                TElX509Certificate cert = certificate;
                // SignatureType was just set to 2, so this turns any remaining empty URI into a
                // random "#id-…" reference. That covers the document and root-element cases above.
                if (XMLSigner.SignatureType == 2 && nodereference != null && nodereference.URI == "")
                {
                    if (nodereference.URINode is TElXMLDOMElement)
                    {
                        TElXMLDOMElement elem = (TElXMLDOMElement)nodereference.URINode;
                        elem.SetAttribute("Id", "id-" + SBUtils.__Global.IntToStr((long)SBUtils.__Global.SBRndGenerate(uint.MaxValue)));
                        nodereference.URI = "#" + elem.GetAttribute("Id");
                    }
                }


                // The key data comes from the supplied certificate only when it has a private key.
                if (cert != null && cert.PrivateKeyExists)
                {
                    kinfo = new TElXMLKeyInfoX509Data(true);
                    kinfo.Certificate = cert;
                    XMLSigner.KeyData = kinfo;
                }
                else
                {
                    // Otherwise a fresh key-info object is checked, and 1 is returned when it
                    // carries no certificate.
                    kinfo = new TElXMLKeyInfoX509Data(true);
                    if (kinfo.Certificate != null)
                        XMLSigner.KeyData = kinfo;
                    else
                    {
                        return 1;
                    }
                }
                // The processor must be attached to the signer before Generate, so that Sign
                // includes the qualifying properties.
                xadesProcessor = new TElXAdESSigner();
                XMLSigner.XAdESProcessor = xadesProcessor;
                xadesProcessor.XAdESVersion = 3;
                xadesProcessor.PolicyId.SigPolicyId.Description = "";
                xadesProcessor.PolicyId.SigPolicyId.IdentifierQualifier = 1;

                xadesProcessor.Included = 2;
                xadesProcessor.ProductionPlace.City = "";
                xadesProcessor.ProductionPlace.StateOrProvince = "";
                xadesProcessor.ProductionPlace.PostalCode = "";
                xadesProcessor.ProductionPlace.CountryName = "VietNam";

                // A non-empty URL enables timestamping through an HTTPS client.
                if ((usetimestamp != null) && (usetimestamp != ""))
                {
                    TSPClient = new SBHTTPTSPClient.TElHTTPTSPClient();
                    HTTPSClient = new SBHTTPSClient.TElHTTPSClient();
                    // With a proxy configured, TestProxy runs against the timestamp server before
                    // signing, and 4 is returned if it fails. Credentials are passed only when
                    // UseAccount is set.
                    if (clsConfig.UseProxySV)
                    {
                        HTTPSClient.UseHTTPProxy = true;
                        HTTPSClient.UseNTLMAuth = true;
                        HTTPSClient.HTTPProxyHost = clsConfig.ProxySERVER;
                        HTTPSClient.HTTPProxyPort = Convert.ToInt32(clsConfig.ProxyPORT);
                        if (clsConfig.UseAccount)
                        {
                            HTTPSClient.HTTPProxyUsername = clsConfig.ProxyUserName;
                            HTTPSClient.HTTPProxyPassword = clsConfig.ProxyPassword;
                            if (!clsStatic.TestProxy(clsConfig.ProxySERVER, clsConfig.ProxyPORT, clsConfig.TimeStampServer,clsConfig.ProxyUserName,clsConfig.ProxyPassword))
                                return 4;
                        }
                        else
                            if (!clsStatic.TestProxy(clsConfig.ProxySERVER, clsConfig.ProxyPORT, clsConfig.TimeStampServer, "", ""))
                                return 4;
                    }
                    TSPClient.HTTPClient = HTTPSClient;
                    TSPClient.URL = usetimestamp;
                    TSPClient.HashAlgorithm = 28929;
                    xadesProcessor.TSPClient = TSPClient;
                    // With this set to false, a timestamp failure is not ignored, so it can
                    // surface as an exception from Sign or Save.
                    xadesProcessor.IgnoreTimestampFailure = false;
                }
                xadesProcessor.SigningCertificates = null;
                xadesProcessor.SigningTime = DateTime.Now;
                // Generate creates the qualifying properties, so the prefix can only be set on
                // them afterwards.
                xadesProcessor.Generate();
                xadesProcessor.QualifyingProperties.XAdESPrefix = "xades";
                // Reference digests are computed before Sign so the signature covers current
                // content.
                XMLSigner.UpdateReferencesDigest();
                try
                {
                    XMLSigner.Sign();
                }
                catch
                {
                    // Any exception from Sign, whatever its type, becomes code 3.
                    return 3;
                }
                // The signature is saved into the node that was picked. A document is replaced by
                // its root element because the signature has to go inside an element.
                nodetoSign = NODESELECT;
                if (nodetoSign is TElXMLDOMDocument)
                    nodetoSign = ((TElXMLDOMDocument)nodetoSign).DocumentElement;
                try
                {
                    XMLSigner.Save(ref nodetoSign);
                }
                catch (Exception ex)
                {
                    // Codes 5 and 6 depend on an exact match of the exception message; every other
                    // message gives 2.
                    if (ex.Message == "Connection error 10060")
                    {
                        return 5;
                    }
                    else if (ex.Message == "No such host is known")
                    {
                        return 6;
                    }
                    else
                        return 2;
                }

            }
            else
                return 2;
            // Reached only after a successful Save, this publishes the signed document and returns
            // 0.
            SaveXML();
            return 0;
        }

 
    }
}
