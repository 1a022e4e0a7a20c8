/*
 * Checks a signed XML file in two layers. Verify reads the file, finds the first Value and
 * DocumentData elements, and compares Value with a SHA-512 hash of the base64-decoded
 * DocumentData. It then cuts that element's content out of the raw text and hands the rest to
 * VerifyXml, which checks the XML signature and optional XAdES timestamp and stores the signing
 * certificate, timestamp certificate and times in fields. Call Verify before GetFilesList,
 * CheckSignedCert or CheckTsaCert, because those read AttachedContent, signedCert, tsaCert and
 * tspTime. The checks map CertChecking and CheckCRL codes to VELTARAException codes, and Dispose
 * disposes the verifiers and removes the unzip folder.
 */
using System;
using System.IO;
using SBX509;
using SBCustomCertStorage;
using SBWinCertStorage;
using SBStrUtils;
using SBCryptoProv;
using SBMIME;
using SBPKCS7;
using SBPKCS9;
using SBAttrCertClasses;
using SBAlgorithmIdentifier;
using System.Collections.Generic;
using SBXMLSig;
using SBXMLEnc;
using SBXMLSpec;
using SBXMLDefs;
using SBXMLCore;
using SBXMLCrypt;
using SBXMLAdES;
using SBXMLAdESIntf;
using SBXMLUtils;
using SBXMLSec;
using SBFileStorage;
using VELTARA.Pki;
using System.Net;
using SBCRL;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Cryptography;
using SBTSPCommon;
namespace vSign.Version2
{
    /// <summary>
    /// Lớp xác thực chữ ký hóa đơn điện tử
    /// </summary>
    public class Verifier:IDisposable
    {
        
        /// <summary>
        /// File hóa đơn hay file kết quả trả về
        /// </summary>
        private string signedFile;
        /// <summary>
        /// Verify reads this path on each call, so setting it after construction changes which file
        /// is checked.
        /// </summary>
        public string SignedFile
        {
            get { return signedFile; }
            set { signedFile = value; }
        }
        /// <summary>
        /// Nội dung được Ký
        /// </summary>
        private byte[] AttachedContent;
        /// <summary>
        /// Nút chữ ký
        /// </summary>
        SBXMLCore.TElXMLDOMNode SignatureNode;
        /// <summary>
        /// Chứng thư số ký
        /// </summary>
        private TElX509Certificate signedCert;
        /// <summary>
        /// Null until VerifyXml finds an X509Data entry with a certificate in the signature's
        /// KeyInfo.
        /// </summary>
        public TElX509Certificate SignedCert
        {
            get { return signedCert; }
        }
        /// <summary>
        /// Chứng thư số của Máy chủ dấu thời gian
        /// </summary>
        private TElX509Certificate tsaCert;
        public TElX509Certificate TsaCert
        {
            get { return tsaCert; }
        }
        /// <summary>
        /// thời gian ký
        /// </summary>
        private DateTime signingTime;
        /// <summary>
        /// Holds DateTime.MinValue until VerifyXml copies the XAdES signing time into it.
        /// </summary>
        public DateTime SigningTime
        {
            get { return signingTime; }
        }
        /// <summary>
        /// Thời gian gắn dấu thời gian
        /// </summary>
        private DateTime tspTime;
        /// <summary>
        /// Stays DateTime.MinValue when the signature has no timestamp. CheckSignedCert uses that
        /// value to fall back to the current time.
        /// </summary>
        public DateTime TspTime
        {
            get { return tspTime; }
        }
        /// <summary>
        /// Proxy kết nối
        /// </summary>
        private WebProxy proxy;
        /// <summary>
        /// Passed on to CheckCRL for CRL downloads. If ProxyTesting rejects it, the download goes
        /// without a proxy.
        /// </summary>
        public WebProxy Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }
        /// <summary>
        /// Địa chỉ tải CRL
        /// </summary>
        private string crlUrl;
        /// <summary>
        /// Fallback download address for the CRL, tried only after the distribution point taken
        /// from the certificate fails. If it is null or empty, CertChecking skips every CRL check.
        /// </summary>
        public string CrlUrl
        {
            get { return crlUrl; }
            set { crlUrl = value; }
        }
        /// <summary>
        /// Danh sách các tệp đính kèm của hóa đơn hay kết quả trả về
        /// </summary>
        private List<string> filesList = new List<string>();
        /// <summary>
        /// Filled by GetFilesList with full paths inside the unzip folder. Those paths stop
        /// existing once DeleteFolderUnzip runs.
        /// </summary>
        public List<string> FilesList
        {
            get { return filesList; }
        }
        /// <summary>
        /// Thư mục tạm để giải nén tệp
        /// </summary>
        private string dirUnZip;
        /// <summary>
        /// Replaced by new instances in VerifyXml and disposed in DeleteFolderUnzip. They are held
        /// in fields rather than locals so they outlive the verification call.
        /// </summary>
        SBXMLSig.TElXMLVerifier telVerifier = new SBXMLSig.TElXMLVerifier();
        SBXMLAdESIntf.TElXAdESVerifier XAdESVerifier = new SBXMLAdESIntf.TElXAdESVerifier();

        /// <summary>
        /// Khởi tạo biến
        /// </summary>
        /// <param name="signedFile">Tệp của Hóa đơn hay Kết quả phản hổi</param>
        public Verifier(string signedFile)
        {
            // Nothing else in the constructor touches the file system. A missing file is only
            // reported when Verify runs.
            this.signedFile = signedFile;
           
            AttachedContent = null;
            filesList = new List<string>();
            signingTime = DateTime.MinValue;
            tspTime = DateTime.MinValue;
            signedCert = null;
            tsaCert = null;
            // A new GUID gives each instance its own unzip folder. GetTempPath ends with a
            // directory separator, so plain concatenation makes a valid path.
            Guid guid = Guid.NewGuid();
            dirUnZip = string.Format("{0}{1}", System.IO.Path.GetTempPath(), guid.ToString());
        }
        /// <summary>
        /// Tìm nút con có tên name trong nodeList
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private XmlNode FindNode(XmlNodeList nodeList, string name)
        {
            // Searches depth-first in document order and returns the first node whose qualified
            // Name matches exactly, including any prefix and letter case. It returns null when
            // nothing matches or the list is empty.
            if (nodeList.Count > 0)
            {
                foreach (XmlNode node in nodeList)
                {
                    if (node.Name.Equals(name))
                        return node;
                    else
                        if (node.HasChildNodes)
                        {
                            // The recursion goes into a node's children before its later siblings,
                            // so a deeper match inside an earlier node wins over a later sibling.
                            XmlNode node2 = FindNode(node.ChildNodes, name);
                            if (node2 != null)
                                return node2;
                        }
                }
            }
            return null;
        }
        /// <summary>
        /// Xác thực chữ ký 
        /// </summary>
        public void Verify()
        {
            // Error codes used here: 2 for a missing or unreadable file, 3 for malformed XML, 1
            // for a hash mismatch. Codes from VerifyXml pass through unchanged.
            if (!File.Exists(signedFile))
            {
                throw new VELTARAException(@"Lỗi: Không tìm thấy tệp ký", 2);
            }
            string recResult = string.Empty;
            try
            {
                // The whole file is read as text because the same string is both parsed and later
                // edited by index.
                FileStream fileStream = new FileStream(signedFile, FileMode.Open, FileAccess.Read);
                StreamReader streamReader = new StreamReader(fileStream);
                recResult = streamReader.ReadToEnd();
                streamReader.Close();
                fileStream.Close();
            }
            catch
            {
                throw new VELTARAException(@"Lỗi: Không đọc được nội dung tệp ký, do tệp đang được sử dụng", 2); 
            }

            //Kiểm tra giá trị băm
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading the document does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            string hash = string.Empty;
            XmlNode xNode;

            try
            {
                xmlDoc.LoadXml(recResult);

                // If no Value element exists, hash stays empty, and the compare below only passes
                // if _Global.Hash returns an empty string for this content.
                xNode = FindNode(xmlDoc.ChildNodes, "Value");
                if (xNode != null)
                    hash = xNode.InnerText;

                //tach noi dung ra khoi file
                xNode = FindNode(xmlDoc.ChildNodes, "DocumentData");
                if (xNode != null)
                {
                    // Invalid base64 lands in the catch and is reported as format error 3, not as
                    // an integrity error.
                    AttachedContent = Convert.FromBase64String(xNode.InnerText);
                    // Removing the node changes only the in-memory XmlDocument. The text sent on
                    // for signature checking comes from recResult.
                    xNode.ParentNode.RemoveChild(xNode);
                }


            }
            catch
            {
                throw new VELTARAException(@"Lỗi: Không đúng định dạng tệp ký", 3);
            }

            // The compare is an exact, case-sensitive string match, so the Value text must use the
            // same encoding and letter case that _Global.Hash returns.
            if (hash != _Global.Hash(AttachedContent, "SHA512"))
            {
                throw new VELTARAException(@"Lỗi: Không toàn vẹn nội dung ký", 1); 
            }
           
            // Adding 14, the length of "<DocumentData>", points p1 just past the opening tag. For
            // example, a tag at index 100 gives p1 = 114, and everything up to the closing tag is
            // removed, leaving an empty element.
            int p1 = recResult.LastIndexOf(@"<DocumentData>") + 14;
            int p2 = recResult.LastIndexOf("</DocumentData>");

            // The cut text goes through a temp file because VerifyXml loads from a path. WriteLine
            // also adds a trailing line break.
            string outFiles = System.IO.Path.GetTempFileName();
            
            FileStream outStrem = new FileStream(outFiles, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            StreamWriter sw = new StreamWriter(outStrem);
            sw.WriteLine(recResult.Remove(p1, p2 - p1));
            sw.Close();
            outStrem.Close();
                
            try
            {
                // The signature is checked on the text with the element's content removed. The
                // removed content is covered only by the hash compare above.
                VerifyXml(outFiles);
            }
            finally
            {
                // The temp copy is deleted whether VerifyXml passes or throws.
                File.Delete(outFiles);
            }
        }
        /// <summary>
        /// Lấy danh sách tệp đính kèm
        /// </summary>
        public void GetFilesList()
        {
            // Needs AttachedContent from Verify. Each call appends to filesList again, so calling
            // it twice lists the same files twice. Failures raise code 10.
            Directory.CreateDirectory(dirUnZip);
            string path = System.IO.Path.GetTempFileName();
            try
            {
                // The decoded content is written to a temp file because Zipper opens its archive
                // by path.
                Zipper.WriteFileContent(AttachedContent, path);
            }
            catch
            {
                throw new VELTARAException(@"không mở được tệp zip", 10); ;
            }
            Zipper zip = new Zipper(path);
            try
            {
                // The temp archive is deleted only after a successful unzip. If UnZip throws, the
                // file stays on disk.
                zip.UnZip(dirUnZip);
                System.IO.File.Delete(path);
            }
            catch
            {
                throw new VELTARAException(@"không giải nén được", 10);
            }
            DirectoryInfo dInfo = new DirectoryInfo(dirUnZip);
            // GetFiles lists only the top level of the folder, so files unpacked into subfolders
            // are not added.
            foreach (FileInfo fInfo in dInfo.GetFiles("*.*"))
            {
                if (fInfo.Exists)
                    filesList.Add(fInfo.FullName);
            }
        }

        /// <summary>
        /// Kiểm tra chứng thư số ký
        /// </summary>
        public void CheckSignedCert()
        {
            // The certificate is checked as of the timestamp time when one was verified, otherwise
            // as of now.
            DateTime checkingTime = tspTime == DateTime.MinValue ? DateTime.Now : tspTime;
            int recResult = CertChecking(signedCert, this.proxy, crlUrl, checkingTime);
           
            string error = string.Empty;
            // Maps CertChecking codes 1 to 8 to messages. The thrown code is offset by 10, so a
            // revoked certificate (5) becomes 15. Codes outside 1 to 8 throw with an empty
            // message.
            switch (recResult)
            {
                case 1:
                    error = @"Không tải được danh sách hủy bỏ";
                    break;
                case 2:
                    error = @"Không tìm thấy danh sách hủy bỏ";
                    break;
                case 3:
                    error = @"Danh sách hủy bỏ không hợp lệ";
                    break;
                case 4:
                    error = @"Chưa cập nhật danh sách hủy bỏ";
                    break;
                case 5:
                    error = @"Chứng thư số đã bị hủy bỏ";
                    break;
                case 6:
                    error = @"Chứng thư số không đúng định dạng";
                    break;
                case 7:
                    error = @"Chứng thư số hết hiệu lực";
                    break;
                case 8:
                    error = @"Lỗi đường dẫn chứng thực";
                    break;
            }
            if (recResult != 0)
                throw new VELTARAException(error, 10 + recResult);
        }
        /// <summary>
        /// Kiểm tra chứng thư số của TSA
        /// </summary>
        public void CheckTsaCert()
        {
            // Code 20 means the signature had no timestamp. Other codes are 20 plus the
            // CertChecking result, so 27 means the TSA certificate failed validation.
            if (TsaCert == null)
                throw new VELTARAException(@"Chữ ký không gắn dấu thời gian", 20);

            // The TSA certificate is always checked at the timestamp time, not the current time.
            int recResult = CertChecking(tsaCert, this.proxy, crlUrl, tspTime);
            string error = string.Empty;
            switch (recResult)
            {
                case 1:
                    error = @"Không tải được danh sách hủy bỏ";
                    break;
                case 2:
                    error = @"Không tìm thấy danh sách hủy bỏ";
                    break;
                case 3:
                    error = @"Danh sách hủy bỏ không xác thực";
                    break;
                case 4:
                    error = @"Chưa cập nhật danh sách hủy bỏ";
                    break;
                case 5:
                    error = @"Chứng thư số đã bị hủy bỏ";
                    break;
                case 6:
                    error = @"Chứng thư số không đúng định dạng";
                    break;
                case 7:
                    error = @"Chứng thư số hết hiệu lực";
                    break;
                case 8:
                    error = @"Lỗi đường dẫn chứng thực";
                    break;
            }
            if (recResult != 0)
                throw new VELTARAException(error, 20 + recResult);
        }

        /// <summary>
        /// Kiểm tra chứng thư số
        /// </summary>
        /// <param name="cert"></param>
        /// <param name="checkingTime"></param>
        /// <returns></returns>
        public static int CertChecking(TElX509Certificate cert ,WebProxy proxy ,string crlUrl, DateTime checkingTime) 
        {
            // Returns 0 when the chain reaches a self-signed root and any CRL checks pass, 7 when
            // any certificate in the chain fails Validate, 8 when no root is reached, and
            // CheckCRL's code on a CRL failure. The cert parameter is reassigned while walking up,
            // so currentCert keeps the end certificate.
            TElX509Certificate currentCert = null; // cái lúc tìm đang kiểm tra
            TElX509Certificate parentCert = null; // cái cha bên nội bộ
            TElX509Certificate rootCert = null; // cái cha bên ngoài ien tin (nếu k có cha nội bộ)

            // Both objects read Windows system stores named through SystemStores.Text. The inner
            // one is switched between stores as the walk goes on.
            TElWinCertStorage storageInner = new TElWinCertStorage();
            TElWinCertStorage storageOuter = new TElWinCertStorage();
            int index, index1;
            bool isRootCert = false;
            int result = -1;

            currentCert = cert;

            // The end certificate is first validated against the personal store.
            storageInner.SystemStores.Text = @"My";
            storageInner.Validate(cert, ref result, checkingTime);
            if (result != 0)
            {
                // If that fails, the certificate is added to the AddressBook store and validated
                // again. An error from Add is ignored, for example when the certificate is already
                // present.
                storageInner.SystemStores.Text = @"AddressBook";
                try
                {
                    storageInner.Add(cert, true);
                }
                catch
                { }
                storageInner.Validate(cert, ref result, checkingTime);
                if (result != 0)
                    return 7;
            }

            // Starting at -2 makes the loop run at least once. It ends when GetIssuerCertificate
            // returns -1.
            index = -2;

            storageInner.SystemStores.Text = @"CA";
            while (!(index == -1))
            {
                // Each issuer found in the CA store becomes the next certificate to check.
                // parentCert ends up as the highest certificate found there.
                index = storageInner.GetIssuerCertificate(cert);
                if (!(index < 0))
                {
                    cert = storageInner.get_Certificates(index);
                    parentCert = cert;
                    storageInner.Validate(cert, ref result, checkingTime);
                    if (result != 0)
                    {
                        return 7;
                    }
                }
                else
                {
                    // A chain that ends on a self-signed certificate held in the CA store counts
                    // as rooted, and the ROOT store is not searched.
                    if (cert.SelfSigned == true && cert.StorageName == @"CA")
                    {
                        isRootCert = true;
                    }
                    else
                    {
                        isRootCert = false;
                    }
                }
            }
            if (!isRootCert)
            {
                index1 = -2;
                // Otherwise the walk continues from the last certificate into the ROOT store.
                // rootCert is set to each issuer found there.
                storageOuter.SystemStores.Text = @"ROOT";
                while (!(index1 == -1))
                {
                    index1 = storageOuter.GetIssuerCertificate(cert);
                    if (!(index1 < 0))
                    {
                        cert = storageOuter.get_Certificates(index1);
                        rootCert = cert;
                        storageOuter.Validate(cert, ref result, checkingTime);
                        if (result != 0)
                        {
                            return 7;
                        }
                    }
                    else
                    {
                        if (cert.SelfSigned == true && cert.StorageName == @"ROOT")
                            isRootCert = true;
                        else
                        {
                            isRootCert = false;
                        }
                    }
                }
            }
            

            // CRL checks run only when crlUrl is set. Without it, the result depends only on
            // whether a root was reached.
            if (!string.IsNullOrEmpty(crlUrl))
            {
                if (isRootCert)
                {
                    bool crlCheckingFlag = false;
                    int retCrlDWCode;
                    // With an intermediate in the CA store, three CRLs are checked in turn: the
                    // end certificate against parentCert, parentCert against rootCert, and
                    // rootCert against itself. The first non-zero code is returned.
                    if (parentCert != null)
                    {

                        retCrlDWCode = CheckCRL(currentCert, parentCert, checkingTime, crlUrl, proxy);
                        if (retCrlDWCode == 0)
                        {
                            retCrlDWCode = CheckCRL(parentCert, rootCert, checkingTime, crlUrl, proxy);
                            if (retCrlDWCode == 0)
                            {
                                retCrlDWCode = CheckCRL(rootCert, rootCert, checkingTime, crlUrl, proxy);
                                if (retCrlDWCode == 0)
                                {
                                    crlCheckingFlag = true;
                                }
                                else
                                {
                                    return retCrlDWCode;
                                }
                            }
                            else
                            {
                               return retCrlDWCode;
                            }
                        }
                        else
                        {
                            return retCrlDWCode;
                        }
                
                    }
                    else
                    {
                        // With no CA-store issuer, only the end certificate's CRL is checked,
                        // against rootCert.
                        retCrlDWCode = CheckCRL(currentCert, rootCert, checkingTime, crlUrl, proxy);
                        if (retCrlDWCode == 0)
                        {
                            crlCheckingFlag = true;
                        }
                        else
                        {
                            return retCrlDWCode;
                        }
                    }
                    if (!crlCheckingFlag)
                    {
                        return 3;
                    }
                }
                else
                {
                    // A set crlUrl with no rooted chain returns 8 before any CRL is fetched.
                    return 8;
                }
            }
            return isRootCert ? 0 : 8;
        }
        /// <summary>
        /// Kiem tra trang thai chung thu so
        /// </summary>

        public static int CheckCRL(TElX509Certificate Cert, TElX509Certificate CertCheckSignedCRL, DateTime TimeChecking,string crlUrl,WebProxy proxy)
        {
            try
            {
            // The distribution point text is expected to begin with a four-character prefix. Only
            // the first URI is kept: for "URI=a/x.crlURI=b/y.crl" the last "URI=" is at index 11,
            // so Substring(4, 7) gives "a/x.crl".
            string link = ExtensionEncoder.GetDistributionPointValue(Cert.Extensions.CRLDistributionPoints).ToString();
            // LastIndexOf less than 4 means the only "URI=" is at the start, or there is none, so
            // the text from index 4 to the end is used.
            if (link.LastIndexOf("URI=") - 4 < 0)
            {
                link = link.Substring(4, link.Length - 4);
            }
            else
            {
                link = link.Substring(4, link.LastIndexOf("URI=") - 4);
            }

            // The cached file name is the part after the last slash, with CRLF removed. Different
            // CRLs with the same final name share one cache file.
            string nameFileCrl = link.Substring(link.LastIndexOf(@"/") + 1);

            nameFileCrl = nameFileCrl.Replace("\r\n", "");
            TElCertificateRevocationList CRL = new TElCertificateRevocationList();
            
                // CRLs are cached in VELTARAUtiles.CrlDirectory across calls and across instances.
                string DirectoryCrlPath = VELTARAUtiles.CrlDirectory;
                DirectoryInfo di = new DirectoryInfo(DirectoryCrlPath);
                if (!di.Exists) Directory.CreateDirectory(DirectoryCrlPath);
                string CrlPath = DirectoryCrlPath + "\\" + nameFileCrl;
                Boolean reDown = true;
                // A cached copy is used only if a file name matches exactly, compared
                // case-sensitively.
                foreach (FileInfo fi in di.GetFiles("*.*"))
                {
                    if (nameFileCrl == fi.Name) reDown = false;
                }
                di.Refresh();
                int result = 0;
                FileStream st = null;
                // A cached CRL is downloaded again if it fails Validate against the issuer or if
                // its NextUpdate is before the checking time.
                if (reDown == false)
                {
                    st = new FileStream(CrlPath, FileMode.Open, FileAccess.Read);
                    CRL.LoadFromStream(st, 0);
                    st.Close();
                    result = CRL.Validate(CertCheckSignedCRL);
                    if (result != 0) reDown = true;
                    
                    // CRL.NextUpdate < TimeChecking true: là CRL cũ
                    if (CRL.NextUpdate < TimeChecking)
                    {
                        reDown = true;
                    }
                }
                if (reDown)
                {
                    //Proxy
                    WebProxy cproxy = proxy;
                    // A proxy that fails ProxyTesting is dropped, and the download goes without
                    // one.
                    if (cproxy != null)
                        if (!VELTARAUtiles.ProxyTesting(cproxy)) cproxy = null;

                    // The certificate's own distribution point is tried first, then crlUrl. Code 1
                    // is returned only when both downloads fail.
                    if (!_Global.DownloadFile(link, CrlPath, cproxy))
                    {
                        if (!_Global.DownloadFile(crlUrl, CrlPath, cproxy))
                            return 1;
                    }                    

                }
                    
                // Code 2 covers a download that reported success but left no file.
                if (!System.IO.File.Exists(CrlPath))
                    return 2;

                st = new FileStream(CrlPath, FileMode.Open, FileAccess.Read);
                CRL.LoadFromStream(st, 0);
                st.Close();
                
                //CheckCRlUp Trả về mã lỗi
                result = CRL.Validate(CertCheckSignedCRL);
               
                // Code 3 means the CRL, fresh or cached, does not validate against
                // CertCheckSignedCRL.
                if (result != 0)
                {
                    return 3;
                }
               
                // CRL.NextUpdate < TimeChecking true: là CRL cũ
                if (CRL.NextUpdate < TimeChecking)
                {
                    // Code 4 means even the newest available CRL was due for update before the
                    // checking time.
                    return 4;
                }
                    
                // A certificate missing from the list counts as not revoked.
                if (!CRL.IsPresent(Cert))
                {
                    return 0;
                }
                // A listed certificate counts as revoked only if its revocation date is on or
                // before the checking time. A later revocation returns 0.
                TElRevocationItem item = (TElRevocationItem)CRL.get_Items(CRL.IndexOf(Cert));
                
                if ((item.RevocationDate > TimeChecking))
                    return 0;

                return 5;
            }
            catch
            {
                // Any exception, including a certificate without a distribution point or an
                // unreadable CRL file, becomes code 2.
                return 2;

            }
           

        }
      
        /// <summary>
        /// Same checks as VerifyXml, but reads a caller-supplied stream that it does not close. It
        /// also disposes its own local verifiers at the end instead of keeping them in fields.
        /// </summary>
        private void VerifyXml2(Stream aStream)
        {
            TElXMLDOMNode NodeCheck = null;
            TElXMLDOMDocument XMLDoc = new TElXMLDOMDocument();
          
            try
            {
                XMLDoc.LoadFromStream(aStream);
                NodeCheck = XMLDoc.FirstChild;
            }
            catch
            {
                throw new VELTARAException(@"Lỗi: Không đúng định dạng tệp ký", 3);
            }

            TElXMLDOMNode RootNode = null;
            TElXMLDOMNode SignatureNode = null;

            // NodeCheck is the document's first child. If the document has no children, the search
            // starts from the document itself.
            if (NodeCheck != null) RootNode = NodeCheck ; else RootNode = XMLDoc;
            SignatureNode = RootNode;

            // Walks up from the first child until it finds an element named Signature. Because the
            // first child's parent is the document, the walk stops after at most one step.
            while (SignatureNode is TElXMLDOMElement && ((TElXMLDOMElement)SignatureNode).LocalName != @"Signature" && SignatureNode.ParentNode != null)
                SignatureNode = SignatureNode.ParentNode;
            
            
            // If the walk stopped on an element, that element becomes the root used below.
            if (!(SignatureNode is TElXMLDOMDocument))
                RootNode = SignatureNode;

            if (RootNode is TElXMLDOMDocument)
                SignatureNode = ((TElXMLDOMDocument)RootNode).DocumentElement;
            else
                SignatureNode = RootNode;

            // The chosen element must be a Signature or contain one in the XML-DSig namespace. A
            // first child that is not an element, such as a declaration, is rejected here with
            // code 3.
            if (!(SignatureNode is TElXMLDOMElement) || (((TElXMLDOMElement)SignatureNode).LocalName != @"Signature" &&
                SBXMLUtils.__Global.FindElementByName(((TElXMLDOMElement)SignatureNode), @"Signature", @"http://www.w3.org/2000/09/xmldsig#") == null))
            {
                throw new VELTARAException(@"Lỗi: Không đúng định dạng tệp ký", 3);
            }
            else
            {
                SBXMLSig.TElXMLVerifier TelVerifier = new SBXMLSig.TElXMLVerifier();
                SBXMLAdESIntf.TElXAdESVerifier xAdESVerifier = new SBXMLAdESIntf.TElXAdESVerifier();
                // Attaching the XAdES processor before Load lets it read the XAdES properties,
                // where signingTime and the timestamp come from.
                TelVerifier.XAdESProcessor = xAdESVerifier;
                try
                {
                    
                    try
                    {
                        TelVerifier.Load((TElXMLDOMElement)SignatureNode);
                         
                    }
                    catch
                    {
                        throw new VELTARAException(@"Lỗi: Không thể đọc dữ liệu chữ ký", 4);
                    }
                     
                    TElXMLReference xRefer;
                    //Gan thong tin cho Refer
                    for (int i = 0; i < TelVerifier.References.Count; i++)
                    {
                        xRefer = TelVerifier.References.get_Reference(i);
                        // A reference with no node bound is resolved by hand. An empty URI means
                        // the whole document element, and "#id" forms are looked up by Id. Lookup
                        // errors are ignored and leave the node unset.
                        if (xRefer.URINode == null)
                        {
                            if (xRefer.URI == @"")
                                xRefer.URINode = (TElXMLDOMNode)XMLDoc.DocumentElement;
                            else
                            {
                                try
                                {
                                    string Id = SBXMLUtils.__Global.ExtractIdFromLocalURI(xRefer.URI);
                                    if (Id != "")
                                        xRefer.URINode =
                                            (TElXMLDOMNode)SBXMLUtils.__Global.FindElementById(XMLDoc.DocumentElement, Id);
                                }
                                catch { }
                            }
                        }
                    }


                    // The timestamp is checked before the signature, so a bad timestamp throws
                    // code 9 even when the signature would also fail.
                    signingTime = xAdESVerifier.SigningTime;
                    if (xAdESVerifier.Timestamp != null)
                    {
                         
                        if (xAdESVerifier.CheckTimestamp(xAdESVerifier.Timestamp))
                        {
                            // The stored time is the timestamp time plus seven hours.
                            // CheckSignedCert and CheckTsaCert compare against this shifted value.
                            tspTime = xAdESVerifier.Timestamp.Time.AddHours(7);
                            tsaCert = xAdESVerifier.Timestamp.GetSignerCertificate();
                          
                        }
                        else
                            throw new VELTARAException(@"Lỗi: Dấu thời gian không hợp lệ", 9);
                        
                    }
                    // ValidateSignature checks the SignedInfo signature. ValidateReference further
                    // down checks the referenced content digests.
                    if (!TelVerifier.ValidateSignature())
                    {
                        throw new VELTARAException(@"Lỗi: Chữ ký không hợp lệ", 1);
                    }
                    // Finds the first KeyInfo entry of type X509Data. A missing entry, or one with
                    // a null certificate, throws code 5.
                    int indexCert = 0;
                    while (indexCert < TelVerifier.Signature.KeyInfo.Count &&
                        !(TelVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert) is TElXMLKeyInfoX509Data)) indexCert++;

                    if ((indexCert < TelVerifier.Signature.KeyInfo.Count)
                        && (TelVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert) is TElXMLKeyInfoX509Data)
                        && ((TElXMLKeyInfoX509Data)(TelVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert))).Certificate != null)
                    {                        
                        signedCert =
                            ((TElXMLKeyInfoX509Data)
                             (TelVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert))).Certificate;
                    }
                    else
                        throw new VELTARAException(@"Lỗi: Quá trình lấy chứng thư số ký thất bại", 5);
                    
                    if (!TelVerifier.ValidateReference(null))
                        throw new VELTARAException(@"Lỗi: Nội dung chữ ký không toàn vẹn", 6); 
                    
                    
                }
                finally
                {
                    // GC.SuppressFinalize(this) here and in DeleteFolderUnzip stops the runtime
                    // from finalizing this Verifier.
                    TelVerifier.Dispose();
                    xAdESVerifier.Dispose();
                    GC.SuppressFinalize(this);
                }
               
            }
            
            
        }
        /// <summary>
        /// Reads the file into the library's DOM, finds the Signature element, and checks
        /// timestamp, signature and references. Error codes: 3 format, 4 unreadable signature, 9
        /// timestamp, 1 signature, 5 certificate, 6 references. It sets signingTime, tspTime,
        /// tsaCert and signedCert.
        /// </summary>
        private void VerifyXml(string XmlPath)
        {
            TElXMLDOMNode NodeCheck = null;
            TElXMLDOMDocument XMLDoc = new TElXMLDOMDocument();
            // The stream is closed right after loading, so Verify can delete the temp file in its
            // finally block.
            FileStream aStream = new FileStream(XmlPath, FileMode.Open, FileAccess.Read);
            try
            {
                try
                {
                    XMLDoc.LoadFromStream(aStream);
                    NodeCheck = XMLDoc.FirstChild;
                }
                catch
                {
                    throw new VELTARAException(@"Lỗi: Không đúng định dạng tệp ký", 3);
                }
            }
            finally
            {
                aStream.Close();
            }
            TElXMLDOMNode RootNode = null;
            TElXMLDOMNode SignatureNode = null;

            if (NodeCheck != null) RootNode = NodeCheck; else RootNode = XMLDoc;
            SignatureNode = RootNode;

            // Same upward search as in VerifyXml2. The root element is used unless the first child
            // is itself the Signature element.
            while (SignatureNode is TElXMLDOMElement && ((TElXMLDOMElement)SignatureNode).LocalName != @"Signature" && SignatureNode.ParentNode != null)
                SignatureNode = SignatureNode.ParentNode;


            if (!(SignatureNode is TElXMLDOMDocument))
                RootNode = SignatureNode;

            if (RootNode is TElXMLDOMDocument)
                SignatureNode = ((TElXMLDOMDocument)RootNode).DocumentElement;
            else
                SignatureNode = RootNode;

            if (!(SignatureNode is TElXMLDOMElement) || (((TElXMLDOMElement)SignatureNode).LocalName != @"Signature" &&
                SBXMLUtils.__Global.FindElementByName(((TElXMLDOMElement)SignatureNode), @"Signature", @"http://www.w3.org/2000/09/xmldsig#") == null))
            {
                throw new VELTARAException(@"Lỗi: Không đúng định dạng tệp ký", 3);
            }
            else
            {
                // New verifiers replace the ones from the field initializers. The earlier
                // instances are not disposed here.
                telVerifier = new SBXMLSig.TElXMLVerifier();
                XAdESVerifier = new SBXMLAdESIntf.TElXAdESVerifier();
                telVerifier.XAdESProcessor = XAdESVerifier;
                try
                {

                    try
                    {
                        // Load receives the chosen element, which is either the Signature element
                        // or an ancestor containing one.
                        telVerifier.Load((TElXMLDOMElement)SignatureNode);

                    }
                    catch
                    {
                        throw new VELTARAException(@"Lỗi: Không thể đọc dữ liệu chữ ký", 4);
                    }

                    TElXMLReference xRefer;
                    //Gan thong tin cho Refer
                    for (int i = 0; i < telVerifier.References.Count; i++)
                    {
                        // References the library left unbound are resolved against this document.
                        // An empty URI means the whole document element.
                        xRefer = telVerifier.References.get_Reference(i);
                        if (xRefer.URINode == null)
                        {
                            if (xRefer.URI == @"")
                                xRefer.URINode = (TElXMLDOMNode)XMLDoc.DocumentElement;
                            else
                            {
                                try
                                {
                                    // ExtractIdFromLocalURI turns a local "#id" reference into its
                                    // Id. An empty result leaves the node unset, as does any
                                    // exception.
                                    string Id = SBXMLUtils.__Global.ExtractIdFromLocalURI(xRefer.URI);
                                    if (Id != "")
                                        xRefer.URINode =
                                            (TElXMLDOMNode)SBXMLUtils.__Global.FindElementById(XMLDoc.DocumentElement, Id);
                                }
                                catch { }
                            }
                        }
                    }


                    // A signature without XAdES properties leaves tspTime and tsaCert unset, and
                    // CheckTsaCert will then throw code 20.
                    signingTime = XAdESVerifier.SigningTime;
                    if (XAdESVerifier.Timestamp != null)
                    {

                        if (XAdESVerifier.CheckTimestamp(XAdESVerifier.Timestamp))
                        {
                            // The stored time is shifted by seven hours from the timestamp's Time.
                            // This value becomes the checking time for both certificate checks.
                            tspTime = XAdESVerifier.Timestamp.Time.AddHours(7);
                            tsaCert = XAdESVerifier.Timestamp.GetSignerCertificate();

                        }
                        else
                            throw new VELTARAException(@"Lỗi: Dấu thời gian không hợp lệ", 9);

                    }
                    // Code 1 is shared with the hash mismatch in Verify.
                    if (!telVerifier.ValidateSignature())
                    {
                        throw new VELTARAException(@"Lỗi: Chữ ký không hợp lệ", 1);
                    }
                    // Walks KeyInfo to the first X509Data entry. Only that entry's certificate is
                    // taken as the signer.
                    int indexCert = 0;
                    while (indexCert < telVerifier.Signature.KeyInfo.Count &&
                        !(telVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert) is TElXMLKeyInfoX509Data)) indexCert++;

                    if ((indexCert < telVerifier.Signature.KeyInfo.Count)
                        && (telVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert) is TElXMLKeyInfoX509Data)
                        && ((TElXMLKeyInfoX509Data)(telVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert))).Certificate != null)
                    {
                        signedCert =
                            ((TElXMLKeyInfoX509Data)
                             (telVerifier.Signature.KeyInfo.get_ItemsDefault(indexCert))).Certificate;
                    }
                    else
                        throw new VELTARAException(@"Lỗi: Quá trình lấy chứng thư số ký thất bại", 5);

                    // Passing null applies no extra reference handling. Any digest mismatch throws
                    // code 6.
                    if (!telVerifier.ValidateReference(null))
                        throw new VELTARAException(@"Lỗi: Nội dung chữ ký không toàn vẹn", 6);


                }
                finally
                {
                }

            }
        }
        /// <summary>
        /// Disposes the verifiers, then deletes the unzip folder and everything in it. Errors from
        /// either step are ignored, so this can be called more than once.
        /// </summary>
        public void DeleteFolderUnzip()
        {
            try
            {
                telVerifier.Dispose();
                XAdESVerifier.Dispose();
            }
            catch { }
            try
            {
                // After deletion, the paths in FilesList no longer point to existing files.
                if (Directory.Exists(dirUnZip))
                {
                    DirectoryInfo dir = new DirectoryInfo(dirUnZip);
                    dir.Delete(true);
                }
            }
            catch
            { }
            GC.SuppressFinalize(this);               
        }
        /// <summary>
        /// The only cleanup Dispose does is DeleteFolderUnzip. Without it, the unzip folder stays
        /// in the temp directory.
        /// </summary>
        public void Dispose()
        {
            DeleteFolderUnzip();
            
        }
    }
}
