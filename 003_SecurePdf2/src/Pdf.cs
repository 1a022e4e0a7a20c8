/*
 * Signs a PDF with a visible signature, optionally also encrypting it for a set of recipient
 * certificates, and reports progress through the PdfProcessing event. Sign and SignAndEncrypt
 * follow the same path: open the input with PdfReader and reject encrypted input, create a
 * signature stamper on the output file, place and draw the signature box, reserve room for the
 * Contents entry, read the byte range to be signed, have SignMsg(byte[]) produce a detached
 * signature through VELTARASigner, and write that signature into the reserved room. Cert, Reason
 * and Location come from the constructor or properties, and Config must be set first because
 * SignMsg reads it. The second SignMsg overload builds the CMS with the platform's SignedCms and,
 * when Config enables TSA, adds a timestamp from GetTimestamp as an unsigned attribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using VELTARA.Base.text;
using VELTARA.Base.text.pdf;
using VELTARA.Pki;
using Bcy = BCY.VELTARA;
using Asn1 = BCY.VELTARA.Asn1;
using Cryptography = System.Security.Cryptography;



namespace SecurePdf2
{
    public class Pdf
    {
        #region Private fields
        /// <summary>
        /// Backing delegate for PdfProcessing; it is null when there are no subscribers, which
        /// OnPdfProcessing checks before invoking it.
        /// </summary>
        private PdfEventHandler OnPdfProcessingEvent;    
        private String _inputPdf;
        private String _outputPdf;
        private X509Certificate2 _cert;
        /// <summary>
        /// Recipient certificates in the Bcy form that SetEncryption takes; Recipients converts to
        /// and from X509Certificate2. Null until Recipients is set.
        /// </summary>
        private Bcy.X509.X509Certificate[] _encCerts;
        private String _reason;
        private String _location;
        /// <summary>
        /// Proxy and timestamp settings, read by both SignMsg overloads and by GetTimestamp; they
        /// can only be assigned through Config.
        /// </summary>
        private VELTARAConfig _config;
        #endregion
        #region Events
        /// <summary>
        /// Add and remove are synchronized on the instance, so concurrent subscription changes do
        /// not lose handlers.
        /// </summary>
        public event PdfEventHandler PdfProcessing
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                OnPdfProcessingEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                OnPdfProcessingEvent -= value;
            }
        }
        /// <summary>
        /// Raises PdfProcessing on the calling thread; every progress message from Sign and
        /// SignAndEncrypt passes through here.
        /// </summary>
        protected void OnPdfProcessing(PdfProcessingEventArgs e)
        {
            if (OnPdfProcessingEvent != null)
                OnPdfProcessingEvent(e);
        }
        #endregion
        #region Public properties
        public String InputPdf
        {
            get { return _inputPdf; }
            set 
            { 
                _inputPdf = value; 
            }
        }
        public String OutputPdf
        {
            get { return _outputPdf; }
            set 
            { 
                _outputPdf = value; 
            }
        }
        public X509Certificate2 Cert
        {
            get { return _cert; }
            set 
            {
                _cert = value;                 
            }
        }
        /// <summary>
        /// Each get builds a new list by DER-encoding every stored certificate into a new
        /// X509Certificate2, so editing the returned list does not change the recipients; returns
        /// null when none are set.
        /// </summary>
        public List<X509Certificate2> Recipients
        {
            get { 
                if (_encCerts == null)
                    return null;
                List<X509Certificate2> _rets = new List<X509Certificate2>();
                for (int i = 0; i < _encCerts.Length; i++)
                {
                    Bcy.X509.X509Certificate cert = _encCerts[i];                    
                    X509Certificate2 _windotCert = new X509Certificate2(cert.GetEncoded());
                    _rets.Add(_windotCert);
                }
                return _rets;                
            }
            // Parses each certificate's RawData into the Bcy form, in list order. A null value
            // clears the recipients; an empty list leaves an empty array, which SignAndEncrypt
            // rejects.
            set {
                if (value == null)
                {
                    _encCerts = null;
                    return;
                }
                _encCerts = new Bcy.X509.X509Certificate[value.Count];
                int index = 0;
                foreach (var item in value)
                {
                    Bcy.X509.X509CertificateParser parser = new Bcy.X509.X509CertificateParser();
                    _encCerts[index] = parser.ReadCertificate(item.RawData);                                      
                    index++;
                }
            }
        }
        public String Reason
        {
            get { return _reason; }
            set 
            { 
                _reason = value; 
            }
        }
        public String Location
        {
            get { return _location; }
            set 
            { 
                _location = value; 
            }
        }
        /// <summary>
        /// Write-only; it must be assigned before Sign or SignAndEncrypt, because SignMsg reads it
        /// directly.
        /// </summary>
        public VELTARAConfig Config
        {
            set { _config = value; }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Reason, Location, Config and Recipients are not set here and need their own assignments.
        /// </summary>
        public Pdf(String inputPdf, String ouputPdf, X509Certificate2 cert)
        {
            this._inputPdf = inputPdf;
            this._outputPdf = ouputPdf;
            this._cert = cert;            
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Builds a CMS SignedData over msg with the platform classes, embedding only the signer's
        /// certificate; when Config.UseTsa is off, that encoding is returned as is. Otherwise the
        /// encoding is re-parsed with Bcy, the first signer's signature value is timestamped
        /// through GetTimestamp, and the token replaces that signer's unsigned attributes before
        /// the data is re-encoded.
        /// </summary>
        private Byte[] SignMsg(Byte[] msg, X509Certificate2 signerCert, bool detached)
        {
            //create a contentInfo/SignedCms object with the pdf bytearray
            Cryptography.Pkcs.ContentInfo contentInfo = new Cryptography.Pkcs.ContentInfo(msg);

            Cryptography.Pkcs.SignedCms signedCms = new Cryptography.Pkcs.SignedCms(contentInfo, detached); //create the signed cms object (empty)

            //create the signer and add it to the signed cms object
            Cryptography.Pkcs.CmsSigner cmsSigner = new Cryptography.Pkcs.CmsSigner(signerCert);
            cmsSigner.IncludeOption = X509IncludeOption.EndCertOnly;

            // Passing false lets the platform prompt the user when the private key requires it,
            // for example for a PIN.
            signedCms.ComputeSignature(cmsSigner, false);

            Byte[] _rets = signedCms.Encode(); //encode the signed cms object
            #region Timstamping
            if (!_config.UseTsa)
                return _rets;
            Bcy.Cms.CmsSignedData signedData = new Bcy.Cms.CmsSignedData(_rets);
            Bcy.Cms.SignerInformationStore signerStore = signedData.GetSignerInfos();
            Byte[] mySignature = null;
            Bcy.Cms.SignerInformation signer = null;
            // ComputeSignature added exactly one signer, so the loop only takes the first one.
            foreach (Bcy.Cms.SignerInformation sinfo in signerStore.GetSigners())
            {
                signer = sinfo;
                break;
            }
            mySignature = signer.GetSignature();
        

            Bcy.Asn1.Cms.AttributeTable table = new Bcy.Asn1.Cms.AttributeTable(GetTimestamp(mySignature));
            // ReplaceUnsignedAttributes returns a new SignerInformation. The signed data is
            // rebuilt with it below because the old object still holds the signer without the
            // timestamp.
            signer = Bcy.Cms.SignerInformation.ReplaceUnsignedAttributes(signer, table);

            //introduce changes to the signedData object - add signerinformation 
            IList signerList = new ArrayList();
            signerList.Add(signer);
            signedData = Bcy.Cms.CmsSignedData.ReplaceSigners(signedData, new Bcy.Cms.SignerInformationStore((ICollection)signerList));


            //encode the final output and store in origFileName this will return DER Encoded signed PDF    
            _rets = signedData.GetEncoded();                           
            return _rets;
            #endregion            
        }
        /// <summary>
        /// Forwards each VELTARASigner message to PdfProcessing; DoEvents first lets pending window
        /// messages run, so a form can update during the long signing call.
        /// </summary>
        private void veltaraSigner_SigningHandler(object sender, VELTARAEventArgs e)
        {
            Application.DoEvents();            
            OnPdfProcessing(new PdfProcessingEventArgs(e.Msg));
        }
        /// <summary>
        /// Produces the detached signature that Sign and SignAndEncrypt embed. VELTARASigner signs
        /// msg with Cert, using the proxy and TSA URL only when Config enables them, and its
        /// SignedData is returned.
        /// </summary>
        private Byte[] SignMsg(Byte[] msg)
        {
            VELTARASigner _signer = new VELTARASigner(msg, _cert);           
            // Detached, because the PDF byte range is the signed content and must not be embedded
            // in the signature.
            _signer.Detach = true;
            _signer.Proxy = _config.UseProxy ? _config.Proxy : null;
            _signer.TsaUrl = _config.UseTsa ? _config.TsaUrl : null;
            _signer.SigningHandler += this.veltaraSigner_SigningHandler;
            try
            {
                _signer.SignMsg();
                return _signer.SignedData;
            }
            catch (VELTARAException ex)
            {
                throw ex;
            }            
        }
        /// <summary>
        /// Signs InputPdf into OutputPdf in append mode, so earlier revisions and signatures stay
        /// intact. Encrypted input throws code 1; any failure other than a VELTARAException closes
        /// the reader and throws code 2.
        /// </summary>
        public void Sign()
        {
            OnPdfProcessing(new PdfProcessingEventArgs("Bắt đầu quá trình ký số"));
            //Đọc chứng thư số
            Bcy.X509.X509CertificateParser objectX509Parser = new Bcy.X509.X509CertificateParser();
            // A one-entry Bcy certificate chain, which SetCrypto and the signature name both use.
            Bcy.X509.X509Certificate[] x509 = { objectX509Parser.ReadCertificate(_cert.RawData) };

            //Tạo chữ ký            
            OnPdfProcessing(new PdfProcessingEventArgs("Đọc nội dung tệp"));
            PdfReader reader = new PdfReader(_inputPdf);
            if (reader.IsEncrypted())
            {
                reader.Close();
                throw new VELTARAException("Tài liệu pdf đã được mã hóa", 1);
            }
            FileStream fs = null;
            PdfStamper stp = null;
            try
            {


                Rectangle rect = reader.GetPageSize(1);
                fs = new FileStream(_outputPdf, FileMode.Create);
                // '\0' keeps the input's PDF version, and the final true makes the stamper append
                // an incremental update instead of rewriting the file.
                stp = PdfStamper.CreateSignature(reader, fs, '\0', null, true);

                OnPdfProcessing(new PdfProcessingEventArgs("Thiết lập các thuộc tính thể hiện chữ ký số"));
                PdfSignatureAppearance sap = stp.SignatureAppearance;                
                // Places the 130x40 box on page 1 in a grid that starts at the top-right corner,
                // four boxes per row, stepped by the count of existing form fields. Example: a
                // 595x842 page with 5 fields gives 5 % 4 = 1 and 5 / 4 = 1, so nX = 595 - 130 -
                // 140 = 325 and nY = 842 - 40 - 50 = 752.
                int nX = (int)rect.Width - 130 - (reader.AcroFields.Fields.Count % 4) * 140;
                int nY = (int)rect.Height - 40 - (reader.AcroFields.Fields.Count / 4) * 50;
                
                // A new Guid gives the field a unique name, so repeated signing does not collide
                // with an existing field.
                sap.SetVisibleSignature(new Rectangle(nX, nY, nX + 130, nY + 40), 1, String.Format("BCY - Chữ ký số [{0}]", Guid.NewGuid().ToString()));
                sap.SignDate = DateTime.Now;
                // Only the certificate chain is passed and no private key goes to the PDF library,
                // because SignMsg makes the signature later.
                sap.SetCrypto(null, x509, null, null);                
                sap.Reason = this._reason;
                sap.Location = this._location;
                sap.Acro6Layers = true;

                OnPdfProcessing(new PdfProcessingEventArgs("Tạo khuân dạng chữ ký"));
                CertInfo _info = new CertInfo(_cert.RawData);
                SignatureAreaImg img = new SignatureAreaImg(_info.CommonName, _info.Email, sap.SignDate.ToString());
                // The bitmap from SignatureAreaImg becomes the appearance; the resource image here
                // supplies only its RawFormat.
                sap.SignatureGraphic = VELTARA.Base.text.Image.GetInstance(img.Img, Properties.Resources.sigBg1.RawFormat);
                sap.Render = PdfSignatureAppearance.SignatureRender.Graphic;

                // The signature dictionary declares a detached PKCS#7 filter, which matches
                // SignMsg's detached output; Reason and Location are written only when set.
                PdfSignature signature = new PdfSignature(PdfName.ADOBE_PPKLITE, PdfName.ADBE_PKCS7_DETACHED)
                {
                    Date = new PdfDate(sap.SignDate),
                    Name = PdfPKCS7.GetSubjectFields(x509[0]).GetField("CN")
                };                
                if (sap.Reason != null)
                    signature.Reason = sap.Reason;

                if (sap.Location != null)
                    signature.Location = sap.Location;
                sap.CryptoDictionary = signature;

                //Khai báo vùng dự trữ
                int csize = 10000;
                // Reserves Contents as a hex string: 10000 bytes become 20000 hex digits, plus 2
                // for the angle brackets, giving 20002.
                Dictionary<PdfName, int> dic = new Dictionary<PdfName, int>();
                dic[PdfName.CONTENTS] = csize * 2 + 2;
                sap.PreClose(dic);

                //Thực hiện ký số
                System.IO.Stream s = sap.GetRangeStream();
                // The range stream holds the whole output except the reserved Contents; it is
                // buffered into memory in 8 KB pieces for signing.
                System.IO.MemoryStream ss = new System.IO.MemoryStream();
                int read = 0;
                byte[] buff = new byte[8192];
                while ((read = s.Read(buff, 0, 8192)) > 0)
                {
                    ss.Write(buff, 0, read);
                }
                OnPdfProcessing(new PdfProcessingEventArgs("Thực hiện ký số"));
                byte[] pk = SignMsg(ss.ToArray());
                // Pads the signature with zeros to exactly the reserved 10000 bytes. A longer
                // signature makes Array.Copy throw, and that surfaces as code 2.
                byte[] outc = new byte[csize];
                Array.Copy(pk, 0, outc, 0, pk.Length);
                PdfDictionary dic1 = new PdfDictionary();
                dic1.Put(PdfName.CONTENTS, new PdfString(outc).SetHexWriting(true));
                // Close fills the reserved space with the hex signature and finishes writing the
                // output.
                sap.Close(dic1);
            }
            catch (VELTARAException ex)
            {
                reader.Close();
                throw ex;
            }
            catch (Exception)
            {
                // Any other failure is reported as code 2 with a generic message.
                reader.Close();
                throw new VELTARAException("Không thể hiển thị chữ ký trên tài liệu", 2);
            }
            finally
            {
                // Runs on success and on failure; the stamper is closed before the file stream it
                // writes to.
                if (stp != null)
                    stp.Close();
                if (fs != null)
                    fs.Close();
            }
        }
        /// <summary>
        /// Works like Sign, but sets AES-128 certificate encryption for Recipients and rewrites the
        /// whole file. Recipients must be set, and an empty set throws code 1. A document that
        /// already has signatures throws code 0, since rewriting it would invalidate them.
        /// </summary>
        public void SignAndEncrypt()
        {
            OnPdfProcessing(new PdfProcessingEventArgs("Bắt đầu quá trình ký số"));
            //Đọc chứng thư số
            if (_encCerts.Length <= 0)
                throw new VELTARAException("Không tìm thấy chứng thư số mã hóa", 1);            
            Bcy.X509.X509CertificateParser _modObjectParser = new Bcy.X509.X509CertificateParser();
            Bcy.X509.X509Certificate[] x509 = { _modObjectParser.ReadCertificate(_cert.RawData) };

            //Tạo chữ ký
            OnPdfProcessing(new PdfProcessingEventArgs("Tạo chữ ký"));
            PdfReader reader = new PdfReader(_inputPdf);
            Rectangle prect = reader.GetPageSize(1);
            if (reader.IsEncrypted())
            {
                reader.Close();
                throw new VELTARAException("Tài liệu pdf đã được mã hóa", 1);
            }
            if (reader.AcroFields.GetSignatureNames().Count > 0)
            {
                reader.Close();
                throw new VELTARAException("Không thể thực hiện mã hóa tài liệu pdf đã được ký!", 0);
            }
            FileStream fs = null;
            PdfStamper stp = null;
            try
            {

                Rectangle rect = reader.GetPageSize(1);
                int nX = (int)prect.Width - 130 - (reader.AcroFields.Fields.Count % 4) * 140;
                int nY = (int)prect.Height - 40 - (reader.AcroFields.Fields.Count / 4) * 50;
                fs = new FileStream(_outputPdf, FileMode.Create);
                // There is no append flag here, so the output is a full rewrite that can carry the
                // encryption set below.
                stp = PdfStamper.CreateSignature(reader, fs, '\0');

                //Thiết lập thuộc tính mã hóa
                OnPdfProcessing(new PdfProcessingEventArgs("Thiết lập thuộc tính mã hóa tài liệu"));
                List<Int32> modes = new List<Int32>();
                // Every recipient gets the same permission mask, covering printing, copying, form
                // filling and page assembly, with one entry per certificate.
                Int32 mode = PdfWriter.ALLOW_PRINTING | PdfWriter.ALLOW_COPY | PdfWriter.ALLOW_FILL_IN | PdfWriter.ALLOW_ASSEMBLY;
                for (Int32 i = 0; i < _encCerts.Length; i++)
                    modes.Add(mode);
                // Set before PreClose, so the output whose byte range gets signed is already
                // encrypted.
                stp.SetEncryption(_encCerts, modes.ToArray(), PdfWriter.ENCRYPTION_AES_128);

                OnPdfProcessing(new PdfProcessingEventArgs("Thiết lập thuộc tính hiển thị chữ ký"));
                PdfSignatureAppearance sap = stp.SignatureAppearance;
                sap.SetVisibleSignature(new Rectangle(nX, nY, nX + 130, nY + 40), 1, String.Format("BCY - Chữ ký số [{0}]", Guid.NewGuid().ToString()));             
                sap.SignDate = DateTime.Now;
                sap.SetCrypto(null, x509, null, null);
                sap.Reason = this._reason;
                sap.Location = this._location;
                sap.Acro6Layers = true;

                OnPdfProcessing(new PdfProcessingEventArgs("Tạo khuân dạng chữ ký"));
                CertInfo _info = new CertInfo(_cert.RawData);
                SignatureAreaImg img = new SignatureAreaImg(_info.CommonName, _info.Email, sap.SignDate.ToString());
                // Passes sigBg's format, where Sign passes sigBg1's; the drawn bitmap itself is
                // the same SignatureAreaImg output.
                sap.SignatureGraphic = VELTARA.Base.text.Image.GetInstance(img.Img, Properties.Resources.sigBg.RawFormat);
                sap.Render = PdfSignatureAppearance.SignatureRender.Graphic;

                PdfSignature signature = new PdfSignature(PdfName.ADOBE_PPKLITE, PdfName.ADBE_PKCS7_DETACHED)
                {
                    Date = new PdfDate(sap.SignDate),
                    Name = PdfPKCS7.GetSubjectFields(x509[0]).GetField("CN")
                };
                if (sap.Reason != null)
                    signature.Reason = sap.Reason;
                if (sap.Location != null)
                    signature.Location = sap.Location;
                sap.CryptoDictionary = signature;

                //Khai báo vùng dự trữ
                Int32 csize = 10000;
                Dictionary<PdfName, Int32> dic = new Dictionary<PdfName, Int32>();
                dic[PdfName.CONTENTS] = csize * 2 + 2;
                sap.PreClose(dic);

                //Thực hiện ký số
                System.IO.Stream s = sap.GetRangeStream();
                System.IO.MemoryStream ss = new System.IO.MemoryStream();
                Int32 read = 0;
                byte[] buff = new byte[8192];
                while ((read = s.Read(buff, 0, 8192)) > 0)
                {
                    ss.Write(buff, 0, read);
                }
                OnPdfProcessing(new PdfProcessingEventArgs("Thực hiện ký số"));
                // Uses the same SignMsg(byte[]) call and the same 10000-byte zero padding as Sign.
                Byte[] pk = SignMsg(ss.ToArray());
                Byte[] outc = new byte[csize];
                Array.Copy(pk, 0, outc, 0, pk.Length);
                PdfDictionary dic1 = new PdfDictionary();
                dic1.Put(PdfName.CONTENTS, new PdfString(outc).SetHexWriting(true));
                sap.Close(dic1);
            }
            catch(VELTARAException ex)
            {
                reader.Close();
                throw ex;
            }
            catch (Exception)
            {
                reader.Close();
                throw new VELTARAException("Không thể hiển thị chữ ký trên tài liệu",2);
            }
            finally
            {
                if (stp != null)
                    stp.Close();
                if (fs != null)
                    fs.Close();
            } 
        }
        #endregion
        #region Privates methods
        /// <summary>
        /// Requests a timestamp token over the SHA-1 digest of the signature value from
        /// Config.TsaUrl, with no TSA user name or password. The token is wrapped as one ASN.1
        /// attribute: a sequence of the OID in SignatureTimstampOid and a set holding the token.
        /// The returned vector holds that single attribute, ready for AttributeTable.
        /// </summary>
        private Asn1.Asn1EncodableVector GetTimestamp(Byte[] signature)
        {
            Byte[] signatureDigest = PdfEncryption.DigestComputeHash("SHA1", signature);
            ITSAClient tsaClient = new TSAClientBouncyCastle(_config.TsaUrl, null, null);
            String SignatureTimstampOid = "1.2.840.113549.1.9.16.2.14";
            using (var stream = new Asn1.Asn1InputStream(new MemoryStream(tsaClient.GetTimeStampToken(signatureDigest))))
            {
                Asn1.Asn1EncodableVector RetVector = new Asn1.Asn1EncodableVector();
                Asn1.Asn1EncodableVector vector = new Asn1.Asn1EncodableVector();
                vector.Add(new Asn1.DerObjectIdentifier(SignatureTimstampOid));
                // The token bytes must decode as a single ASN.1 sequence; otherwise the cast
                // throws.
                Asn1.Asn1Sequence seq = (Asn1.Asn1Sequence)stream.ReadObject();
                vector.Add(new Asn1.DerSet(seq));
                RetVector.Add(new Asn1.DerSequence(vector));
                return RetVector;
            }
        }
        #endregion
    }
}
