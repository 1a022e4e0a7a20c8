/*
 * Finds certificates in the Windows certificate stores and decides whether one is usable at a
 * given time, using the SBWinCertStorage and SBCRL types. Find_Certificate resolves a display
 * string of the form name<id> to a certificate. CheckCertificate validates that certificate and
 * walks its issuers through the CA and ROOT stores; when clsConfig.UseCRL is set, it checks each
 * link against a CRL through CheckCRL. CheckCRL keeps downloaded CRLs under WORK_PATH\crl and
 * reuses a file while it validates and is not past its next update, otherwise downloading it again
 * directly or through the proxy from clsConfig. IsUrlAvailable and TestProxy decide which host
 * that download uses.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TreeViewMS;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Net.Security;
using System.Net.NetworkInformation;
using SBX509;
using TrayIcon;
using vSign;

namespace CertificateManage
{
    class clsStatic
    {
        /// <summary>
        /// Folder under the common application data folder; CheckCRL keeps CRL files in its crl
        /// subfolder.
        /// </summary>
        public static string WORK_PATH = string.Format("{0}\\vSign", System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
        public static string tennhom = "";
        public static string tennhom1 = "";
        public static string tennguoidung = "";
        public static string tenstore = "";
        public static string[] danhsachnhom = new string[100];
        public static string filethamso = null;
        public static string ChonNhom = null;
        public static string thamso = null;
        public static string[] ListFilesRun = null;
        public static string CerttificateView = null;

        /// <summary>
        /// Store object reused by Find_Certificate; each call replaces it and switches its system
        /// stores one at a time.
        /// </summary>
        private static SBWinCertStorage.TElWinCertStorage MYCERT;

        /// <summary>
        /// CName may end in &lt;id&gt;: "Some Name&lt;42&gt;" gives newCname "Some Name" and
        /// useridClient "42". The MY, AddressBook, CA and ROOT stores are searched in that order.
        /// The first certificate whose common name matches, and whose subject alternative name
        /// value also matches when an id was given, is returned; null when none does.
        /// </summary>
        public static SBX509.TElX509Certificate Find_Certificate(string CName)
        {
            string newCname = CName;
            string useridClient = "";
            // Without a '<', the first Substring gets length -1 and throws, so the whole CName is
            // used as the name and no id is required. With a '<' but no '>', the name is cut but
            // the id stays empty.
            try
            {
                newCname = CName.Substring(0, CName.LastIndexOf("<"));
                useridClient = CName.Substring(CName.LastIndexOf("<") + 1, CName.LastIndexOf(">") - CName.LastIndexOf("<") - 1);
            }
            catch { }

            /*Find certificates*/
            MYCERT = new SBWinCertStorage.TElWinCertStorage();

            MYCERT.SystemStores.Clear();
            MYCERT.SystemStores.Add("MY");

            int i = 0;

            SBX509.TElX509Certificate x509Authorized = new SBX509.TElX509Certificate();

            while (i < MYCERT.Count)
            {
                x509Authorized = MYCERT.Certificates[i];

                if (x509Authorized.SubjectName.CommonName.ToString() == newCname)
                {
                    // Keeps the text after the last '=' of the subject alternative name value and
                    // drops line breaks, so "X=42\r\n" becomes "42", before comparing it with the
                    // id.
                    string org_oid = ExtensionEncoder.GetSubjectAltNameValue(x509Authorized.Extensions.SubjectAlternativeName);
                    org_oid = org_oid.Substring(org_oid.LastIndexOf("=") + 1);
                    org_oid = org_oid.Replace("\r", "");
                    org_oid = org_oid.Replace("\n", "");

                    if (useridClient != "")
                    {
                        if (org_oid == useridClient)
                            return x509Authorized;
                    }
                    else
                        return x509Authorized;
                }

                i++;
            }

            // The same match is repeated in AddressBook; a match in MY has already returned.
            i = 0;

            MYCERT.SystemStores.Clear();
            MYCERT.SystemStores.Add("AddressBook");

            while (i < MYCERT.Count)
            {
                x509Authorized = MYCERT.Certificates[i];

                if (x509Authorized.SubjectName.CommonName.ToString() == newCname)
                {
                    string org_oid = ExtensionEncoder.GetSubjectAltNameValue(x509Authorized.Extensions.SubjectAlternativeName);
                    org_oid = org_oid.Substring(org_oid.LastIndexOf("=") + 1);
                    org_oid = org_oid.Replace("\r", "");
                    org_oid = org_oid.Replace("\n", "");

                    if (useridClient == "")
                        return x509Authorized;
                    else if (org_oid == useridClient)
                        return x509Authorized;


                }

                i++;
            }

            // Third pass, over the CA store.
            i = 0;
            MYCERT.SystemStores.Clear();
            MYCERT.SystemStores.Add("CA");

            while (i < MYCERT.Count)
            {
                x509Authorized = MYCERT.Certificates[i];

                if (x509Authorized.SubjectName.CommonName.ToString() == newCname)
                {
                    string org_oid = ExtensionEncoder.GetSubjectAltNameValue(x509Authorized.Extensions.SubjectAlternativeName);
                    org_oid = org_oid.Substring(org_oid.LastIndexOf("=") + 1);
                    org_oid = org_oid.Replace("\r", "");
                    org_oid = org_oid.Replace("\n", "");

                    if (useridClient == "")
                        return x509Authorized;
                    else if (org_oid == useridClient)
                        return x509Authorized;
                }

                i++;
            }

            // Last pass, over ROOT; falling through means no store held a match.
            i = 0;
            MYCERT.SystemStores.Clear();
            MYCERT.SystemStores.Add("ROOT");

            while (i < MYCERT.Count)
            {
                x509Authorized = MYCERT.Certificates[i];

                if (x509Authorized.SubjectName.CommonName.ToString() == newCname)
                {
                    string org_oid = ExtensionEncoder.GetSubjectAltNameValue(x509Authorized.Extensions.SubjectAlternativeName);
                    org_oid = org_oid.Substring(org_oid.LastIndexOf("=") + 1);
                    org_oid = org_oid.Replace("\r", "");
                    org_oid = org_oid.Replace("\n", "");

                    if (useridClient == "")
                        return x509Authorized;
                    else if (org_oid == useridClient)
                        return x509Authorized;
                }

                i++;
            }

            return null;
        }

        /// <summary>
        /// Returns 0 when the certificate is accepted and 1 when it fails validation in both My and
        /// AddressBook. With clsConfig.UseCRL set, it returns 2 when no trusted chain was found, 3
        /// when a CRL check did not pass, 4 when a CRL could not be obtained and 5 when a CRL is
        /// past its next update. Without UseCRL, the trust outcome does not change the result once
        /// the certificate itself validated.
        /// </summary>
        public static int CheckCertificate(SBX509.TElX509Certificate cert, DateTime TimeChecking)
        {
            SBX509.TElX509Certificate x509 = null;
            SBX509.TElX509Certificate x509Ca = null;
            SBX509.TElX509Certificate x509Root = null;

            SBWinCertStorage.TElWinCertStorage mek = new SBWinCertStorage.TElWinCertStorage();
            SBWinCertStorage.TElWinCertStorage rek = new SBWinCertStorage.TElWinCertStorage();

            int result;
            bool isTrusted = false;
            bool chainInvalid = false;

            // x509 keeps the starting certificate, because cert is reassigned to each issuer as
            // the chain is walked.
            x509 = cert;

            mek.SystemStores.Text = "My";
            int validity = -1;

            // A validity of 0 means valid at TimeChecking; any other value triggers the
            // AddressBook retry below.
            mek.Validate(cert, ref validity, TimeChecking);

            if (validity != 0)
            {
                mek.SystemStores.Text = "AddressBook";
                try
                {
                    // A failure to add is ignored, and validation is retried against AddressBook.
                    mek.Add(cert, true);
                }
                catch
                { }

                mek.Validate(cert, ref validity, TimeChecking);

                if (validity != 0) return 1;
            }

            result = -2;
            mek.SystemStores.Text = "CA";
            if (result != -1)
            {
                // A non-negative index means the issuer was found in CA; cert moves up to it and
                // that issuer is validated in turn. A failing issuer marks the chain invalid,
                // which later blocks trust in the ROOT walk.
                result = mek.GetIssuerCertificate(cert);

                if (result >= 0)
                {
                    cert = mek.Certificates[result];
                    x509Ca = cert;

                    mek.Validate(cert, ref validity, TimeChecking);

                    if (validity != 0)
                    {
                        isTrusted = false;
                        chainInvalid = true;
                    }
                }
                else
                {
                    // With no issuer in CA, the certificate counts as trusted only when it is
                    // self-signed and itself held in CA.
                    if (!cert.SelfSigned || cert.StorageName != "CA")
                    {
                        isTrusted = false;
                    }
                    else
                    {
                        isTrusted = true;
                    }
                }
            }

            // The ROOT walk starts from cert, which is the CA issuer if one was found, and repeats
            // until GetIssuerCertificate returns -1. Trust requires ending on a self-signed
            // certificate held in ROOT with no invalid link on the way.
            if (!isTrusted)
            {
                result = -2;
                rek.SystemStores.Text = "ROOT";

                while (result != -1)
                {
                    result = rek.GetIssuerCertificate(cert);

                    if (result >= 0)
                    {
                        cert = rek.Certificates[result];
                        x509Root = cert;

                        rek.Validate(cert, ref validity, TimeChecking);
                        if (validity != 0)
                        {
                            isTrusted = false;
                            chainInvalid = true;
                        }
                    }
                    else
                    {
                        if (cert.SelfSigned && cert.StorageName == "ROOT" && !chainInvalid)
                            isTrusted = true;
                        else
                        {
                            isTrusted = false;
                        }
                    }
                }
            }

            // Check CRL
            if (clsConfig.UseCRL)
            {
                // CRLs are checked up the chain: the certificate against its CA issuer, the issuer
                // against the root, then the root against itself. A CheckCRL result of 2 maps to 4
                // and 3 maps to 5. Any other non-zero result, including 1 for revoked, leaves
                // ischeckCRL false and yields 3.
                if (isTrusted)
                {
                    bool ischeckCRL = false;
                    if (x509Ca != null)
                    {
                        int intCheckingCRL = CheckCRL(x509, x509Ca, TimeChecking);
                        if (intCheckingCRL == 0)
                        {
                            intCheckingCRL = CheckCRL(x509Ca, x509Root, TimeChecking);
                            if (intCheckingCRL == 0)
                            {
                                intCheckingCRL = CheckCRL(x509Root, x509Root, TimeChecking);

                                if (intCheckingCRL == 0)
                                {
                                    ischeckCRL = true;
                                }
                                else if (intCheckingCRL == 2) return 4;
                                else if (intCheckingCRL == 3) return 5;
                            }
                            else if (intCheckingCRL == 2) return 4;
                            else if (intCheckingCRL == 3) return 5;

                        }
                        else if (intCheckingCRL == 2) return 4;
                        else if (intCheckingCRL == 3) return 5;
                    }
                    else
                    {
                        // Without a CA issuer, the certificate's CRL is checked against the root
                        // alone.
                        int intCheckingCRL = CheckCRL(x509, x509Root, TimeChecking);
                        if (intCheckingCRL == 0)
                        {
                            ischeckCRL = true;
                        }
                        else if (intCheckingCRL == 2) return 4;
                        else if (intCheckingCRL == 3) return 5;

                    }

                    if (!ischeckCRL)
                    {
                        return 3;
                    }
                }
                else
                {
                    return 2;
                }
            }

            return 0;
        }

        static bool IsUrlAvailable(string url)
        {
            Ping pingSender = new Ping();
            char[] charSeparators = new char[] { '/' };

            try
            {
                url = url.Substring(7);
                int i;
                for (i = 0; i < url.Length; i++)
                    if (url[i] == '/')
                        break;

                url = url.Substring(0, i);

                PingReply reply = pingSender.Send(url);
                if (reply.Status == IPStatus.Success)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                pingSender.Dispose();
            }
        }

        /// <summary>
        /// Returns 0 when Cert is not on the CRL or was revoked after TimeChecking, 1 when it was
        /// revoked by then, and 2 when the CRL cannot be located, downloaded or read. Returns 3
        /// when the CRL's next update is before TimeChecking, or passes on any non-zero result of
        /// CRL.Validate against CertCheckSignedCRL.
        /// </summary>
        private static int CheckCRL(SBX509.TElX509Certificate Cert, SBX509.TElX509Certificate CertCheckSignedCRL, DateTime TimeChecking)
        {
            string URL_CRL = ExtensionEncoder.GetDistributionPointValue(Cert.Extensions.CRLDistributionPoints).ToString();

            if (URL_CRL.LastIndexOf("URI=") - 4 < 0)
            {
                URL_CRL = URL_CRL.Substring(4, URL_CRL.Length - 4);
            }
            else
            {
                URL_CRL = URL_CRL.Substring(4, URL_CRL.LastIndexOf("URI=") - 4);
            }

            // The file name is the text after the last '/'; a CR LF pair is removed, since the
            // extracted URL can end in one.
            string Crl_File_Name = URL_CRL.Substring(URL_CRL.LastIndexOf("/") + 1);

            /*Neu file vao trong thu muc Temp thi sau bao lau se bi xoa: nen copy file vao thu muc doc lap de check CRL khi mat internet*/
            Crl_File_Name = Crl_File_Name.Replace("\r\n", "");
            SBCRL.TElCertificateRevocationList CRL = new SBCRL.TElCertificateRevocationList();

            try
            {
                string crlfolder = clsStatic.WORK_PATH + "\\crl";
                DirectoryInfo d = new DirectoryInfo(crlfolder);
                if (!d.Exists)
                    System.IO.Directory.CreateDirectory(crlfolder);

                // Resolves the name inside the crl folder and returns 2 when the full path does
                // not start with the folder plus a separator, such as for a name containing "..".
                string crlRoot = Path.GetFullPath(crlfolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string Path_Crl = Path.GetFullPath(Path.Combine(crlfolder, Crl_File_Name));
                if (!Path_Crl.StartsWith(crlRoot, StringComparison.OrdinalIgnoreCase))
                    return 2;

                bool isDownloadCRl = true;
                // A file with exactly this name already in the folder is reused instead of
                // downloaded.
                FileInfo[] taskArray = d.GetFiles("*.*");
                foreach (FileInfo dir in taskArray)
                {
                    if (Crl_File_Name == dir.Name)
                        isDownloadCRl = false;
                }
                d.Refresh();

                int intresult = 0;
                FileStream fs = null;
                // A cached CRL is downloaded again when it fails validation against the signer or
                // its next update is before TimeChecking.
                if (!isDownloadCRl)
                {
                    fs = new FileStream(Path_Crl, FileMode.Open, FileAccess.Read);
                    CRL.LoadFromStream(fs, 0);
                    fs.Close();

                    intresult = CRL.Validate(CertCheckSignedCRL);
                    if (intresult != 0) isDownloadCRl = true;

                    if (CRL.NextUpdate < TimeChecking)
                    {
                        isDownloadCRl = true;
                    }
                }

                if (isDownloadCRl)
                {
                    // A non-empty clsConfig.UrlCRL supplies an alternative host. Only the host
                    // part of URL_CRL is swapped, so the path and file name stay the same. With an
                    // empty UrlCRL both Uris share a host, and the swap changes nothing.
                    Uri objectUriCRLOrg = new Uri(URL_CRL);
                    Uri objectUri = null;
                    if (clsConfig.UrlCRL == "")
                    {
                        objectUri = new Uri(URL_CRL);
                    }
                    else
                    {
                        objectUri = new Uri(clsConfig.UrlCRL);
                    }

                    // Through a proxy, the host is swapped when TestProxy succeeds for the
                    // alternative host. Without a proxy, it is swapped only when the original host
                    // does not answer a ping, and a failing ping on the resulting URL returns 2.
                    if (clsConfig.UseProxySV)
                    {
                        if (clsConfig.UseAccount)
                        {
                            if (TestProxy(clsConfig.ProxySERVER, clsConfig.ProxyPORT, "http://" + objectUri.Host, clsConfig.ProxyUserName, clsConfig.ProxyPassword))
                            {
                                URL_CRL = URL_CRL.Replace(objectUriCRLOrg.Host, objectUri.Host);
                            }
                        }
                        else
                        {
                            if (TestProxy(clsConfig.ProxySERVER, clsConfig.ProxyPORT, "http://" + objectUri.Host, "", ""))
                            {
                                URL_CRL = URL_CRL.Replace(objectUriCRLOrg.Host, objectUri.Host);
                            }
                        }
                    }
                    else
                    {
                        if (!IsUrlAvailable(URL_CRL))
                            URL_CRL = URL_CRL.Replace(objectUriCRLOrg.Host, objectUri.Host);
                    }

                    if (!clsConfig.UseProxySV)
                    {
                        if (!IsUrlAvailable(URL_CRL))
                            return 2;
                    }

                    // Convert.ToInt32 throws on a non-numeric port; inside this try, that ends in
                    // the outer catch and a return of 2.
                    WebProxy proxy = new WebProxy();
                    if (clsConfig.UseProxySV)
                    {
                        proxy = new WebProxy(clsConfig.ProxySERVER, System.Convert.ToInt32(clsConfig.ProxyPORT));
                        if (clsConfig.UseAccount)
                        {
                            proxy.Credentials = new NetworkCredential(clsConfig.ProxyUserName, clsConfig.ProxyPassword);
                        }
                    }

                    try
                    {
                        HttpWebResponse myResp = null;
                        try
                        {
                            byte[] data = new byte[2048];
                            HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(URL_CRL);
                            myReq.Proxy = proxy;
                            // Times out after 3000 ms. The body is copied in 2048-byte chunks over
                            // any existing file of the same name.
                            myReq.Timeout = 3000;
                            myReq.AllowWriteStreamBuffering = false;

                            myResp = (HttpWebResponse)myReq.GetResponse();

                            using (Stream respStream = myResp.GetResponseStream())
                            using (FileStream outputStream = new FileStream(Path_Crl, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite))
                            {
                                int intdata;

                                while ((intdata = respStream.Read(data, 0, data.Length)) > 0)
                                {
                                    outputStream.Write(data, 0, intdata);
                                }
                            }
                        }
                        catch
                        {
                        }
                        finally
                        {
                            if (myResp != null) myResp.Close();
                        }
                    }
                    catch
                    {
                        return 2;
                    }
                    finally
                    {
                    }
                    // Download errors are swallowed above, so this reads whatever is at Path_Crl.
                    // That is the earlier cached file if the request failed before the file was
                    // created, or a partial file if the copy stopped midway. If no file exists,
                    // the open throws and the outer catch returns 2.
                    fs = new FileStream(Path_Crl, FileMode.Open, FileAccess.Read);
                    CRL.LoadFromStream(fs, 0);
                    fs.Close();
                }


                // Validation and the next-update check are repeated whether the CRL came from the
                // cache or from a fresh download.
                intresult = CRL.Validate(CertCheckSignedCRL);

                if (intresult != 0)
                {
                    return intresult;
                }

                if (CRL.NextUpdate < TimeChecking)
                {
                    return 3;
                }

                if (!CRL.IsPresent(Cert))
                {
                    return 0;
                }

                // A listed certificate counts as revoked only from its revocation date; a date
                // after TimeChecking still returns 0.
                SBCRL.TElRevocationItem Item = CRL.Items[CRL.IndexOf(Cert)];
                if (Item.RevocationDate > TimeChecking) return 0;

                return 1; // Huy
            }
            catch (System.Exception E)
            {
                E.ToString();
                // Any other failure, such as an unparsable URL or an unreadable file, gives 2.
                return 2;
            }
        }

        public static bool TestProxy(string ProxyServer, string Port, string Webserver, string UserName, string PassWord)
        {
            Ping pingSender = new Ping();
            // Ping.Send is outside any try, so an exception from it, or from Convert.ToInt32 on
            // Port below, reaches the caller.
            PingReply reply = pingSender.Send(ProxyServer);
            if (reply.Status == IPStatus.Success)
            {
                pingSender.Dispose();
                return true;
            }
            else
            {
                pingSender.Dispose();
            }

            char[] charSeparators = new char[] { '/' };

            try
            {
                Webserver = Webserver.Substring(7);
                int i;
                for (i = 0; i < Webserver.Length; i++)
                    if (Webserver[i] == '/')
                        break;

                Webserver = Webserver.Substring(0, i);

            }
            catch { }
            Webserver = "http://" + Webserver;
            WebProxy myproxy = new WebProxy(ProxyServer, Convert.ToInt32(Port));
            if (UserName != "")
                myproxy.Credentials = new NetworkCredential(UserName, PassWord);
            WebRequest myHttpWebRequest = WebRequest.CreateDefault(new Uri(Webserver));
            myHttpWebRequest.Proxy = myproxy;
            HttpWebResponse myHttpWebResponse = null;

            try
            {
                myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
                if (myHttpWebResponse.StatusCode.ToString() == "OK")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception E)
            {
                E.ToString();
                return false;
            }
            finally
            {
                if (myHttpWebResponse != null) myHttpWebResponse.Close();
            }
        }
    }
}
