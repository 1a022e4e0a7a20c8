/*
 * Queries an OCSP responder over HTTP for the revocation status of one X.509 certificate and maps
 * the answer onto Mode. GetCertificateStatus reads the responder URL from the certificate and
 * builds a request keyed by issuer and serial number through CreateRequest. It posts the DER
 * encoding through PostRequest, and ParseResponse then checks the reply. ParseResponse verifies
 * the response signature against the issuer, checks the single response's certificate ID and time
 * window, and maps its status. Port and Proxy are instance settings that every PostRequest call
 * reads, and a failed check surfaces as an exception rather than as a status.
 */
using System;
using System.Net;
using System.IO;
using System.Collections;
using iTextSharp.text.pdf.security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Utilities;
using Org.BouncyCastle.Asn1.Ocsp;

namespace App.Signatures
{
    /// <summary>
    /// OCSP Client
    /// </summary>
    internal class OcspClient
    {
        /// <summary>
        /// Chunk size for each Read in ReadAllBytes.
        /// </summary>
        public static readonly int BufferSize = 32768;
        /// <summary>
        /// A tick is 100 ns, so 3,600,000,000 ticks is 360 seconds, or six minutes; CheckThisUpdate
        /// accepts a ThisUpdate up to this far before or after now.
        /// </summary>
        private readonly long maxTimeDifferenceTicks = 3600000000;
        /// <summary>
        /// Zero keeps the URL as given; any other value is spliced into the URL by PostRequest.
        /// </summary>
        private int port = 0;
        private System.Net.WebProxy proxy;

        /// <summary>
        /// 代理端口，如果 代理路由器的IP为192.168.1.100，代理路由器的端口为808
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }
        /// <summary>
        /// 代理IP，如果 代理路由器的IP为192.168.1.100，代理路由器的端口为808
        /// </summary>
        public System.Net.WebProxy Proxy
        {
            get { return proxy; }
            set { proxy = value; }
        }

        #region ocsp
        /// <summary>
        /// 使用HttpWebRequest 发送请求
        /// </summary>
        /// <param name="url"> 服务器URI</param>
        /// <param name="requestBytes">请求参数</param>
        /// <param name="acceptContentType">OCSP响应的MIMI类型</param>
        /// <returns>服务器OCSP响应的流</returns>
        /// <Exception>HttpWebrequest http（post）操作的异常</Exception>
        private byte[] PostRequest(string url, byte[] requestBytes, string contentType, String acceptContentType)
        {
            if (port != 0)
            {
                Uri uri = new Uri(url);
                // Replace rewrites each occurrence of the host text as host:port, so with Port 808
                // a host h becomes h:808.
                url = url.Replace(uri.Host, string.Format(@"{0}:{1}", uri.Host, port));
            }
            Stream outputStream = null;
            // Http web response
            HttpWebResponse httpResponse = null;
            // 服务器响应（requestbytes 操作返回）
            Stream inputStream = null;
            try
            {
                HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
                if (proxy != null)
                {
                    httpRequest.Proxy = proxy;
                }
                httpRequest.ProtocolVersion = HttpVersion.Version10;
                httpRequest.Method = "POST";
                httpRequest.ContentType = contentType;
                // ContentLength has to be set before GetRequestStream and must equal the bytes
                // written below.
                httpRequest.ContentLength = requestBytes.Length;
                httpRequest.Accept = acceptContentType;
                outputStream = httpRequest.GetRequestStream();
                outputStream.Write(requestBytes, 0, requestBytes.Length);
                // Flushes data
                outputStream.Close();
                // Gets the response
                httpResponse = (HttpWebResponse)httpRequest.GetResponse(); // Response: 200, 404, 500
                // The whole body is buffered before the response is closed, so callers get a byte
                // array independent of the connection.
                inputStream = httpResponse.GetResponseStream();
                byte[] responseBytes = ReadAllBytes(inputStream);
                inputStream.Close();
                return responseBytes;
            }
            catch (Exception e)
            {
                // Any failure in the exchange, including the WebException that GetResponse raises
                // for a non-success HTTP status, is rethrown with the original kept as the inner
                // exception.
                throw new Exception("ocsp service failed", e);
            }
            finally
            {
                // Runs on both paths; streams already closed above are closed again here, which
                // repeated Close on a Stream allows.
                if (outputStream != null)
                    outputStream.Close();
                if (inputStream != null)
                    inputStream.Close();
                if (httpResponse != null)
                    httpResponse.Close();
            }
        }

        /// <summary>
        /// Copies the stream until Read returns 0, so an empty body yields an empty array rather
        /// than null.
        /// </summary>
        private byte[] ReadAllBytes(Stream istrm)
        {
            byte[] bytes = null;
            using (MemoryStream memoryStream = new System.IO.MemoryStream())
            {
                int bytesRead = 0; byte[] buffer = new byte[BufferSize];
                while ((bytesRead = istrm.Read(buffer, 0, buffer.Length)) > 0)
                {
                    memoryStream.Write(buffer, 0, bytesRead);
                }
                bytes = memoryStream.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// 通过OCSP服务查询证书状态
        /// </summary>
        /// <param name="certificate">需要校验的证书</param>
        /// <param name="issuerCertificate">颁发者证书</param>
        /// <returns>证书状态</returns>
        public Mode GetCertificateStatus(Org.BouncyCastle.X509.X509Certificate certificate, Org.BouncyCastle.X509.X509Certificate issuerCertificate)
        {
            // 获取OCSP URL
            String ocspUrl = CertificateUtil.GetOCSPURL(certificate);
            // A null or empty URL throws before any network call is made.
            if (string.IsNullOrEmpty(ocspUrl))
            {
                throw new Exception("证书中添加OCSP扩展响应地址");
            }
            // The request names the certificate by issuer and serial number, so issuerCertificate
            // must be the real issuer or the responder cannot match it.
            OcspReq request = CreateRequest(issuerCertificate, certificate.SerialNumber);
            // 拨打OCSP服务器
            byte[] responseBytes = PostRequest(ocspUrl, request.GetEncoded(), "application/ocsp-request", "application/ocsp-response");

            return ParseResponse(certificate, issuerCertificate, responseBytes);
        }

        private Mode ParseResponse(Org.BouncyCastle.X509.X509Certificate certificate,
            Org.BouncyCastle.X509.X509Certificate issuerCertificate, byte[] responseBytes)
        {
            Org.BouncyCastle.Ocsp.OcspResp ocspResponse = new OcspResp(responseBytes);
            // Stays Tertiary when the response does not hold exactly one single response.
            Mode result = Mode.Tertiary;
            int status = ocspResponse.Status;

            // Zero is the OCSP "successful" response status; any other value throws with that
            // number in the message.
            if (status == 0)
            {
                Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse = (Org.BouncyCastle.Ocsp.BasicOcspResp)ocspResponse.GetResponseObject();
                #region 验证
                // Throws on failure, so nothing below reads data from an unverified response.
                VerifyResponse(basicResponse, issuerCertificate);
                #region 第四部分：判断请求证书与返回结果是否一致
                // One certificate was requested, so exactly one answer is expected; any other
                // count skips the checks below.
                if (basicResponse.Responses.Length == 1)
                {
                    Org.BouncyCastle.Ocsp.SingleResp singleResponse = basicResponse.Responses[0];
                    CheckCertificateId(issuerCertificate, certificate, singleResponse.GetCertID());
                    // Runs after the ID check, so a response about another certificate is rejected
                    // before its times are examined.
                    CheckThisUpdate(singleResponse);
                    CheckNextUpdate(singleResponse);
                    object certStatus = singleResponse.GetCertStatus();
                    // In BouncyCastle CertificateStatus.Good is null, so this branch matches a
                    // response with no status object.
                    if (certStatus == Org.BouncyCastle.Ocsp.CertificateStatus.Good)
                    {
                        result = Mode.Primary;
                    }
                    else if (certStatus is Org.BouncyCastle.Ocsp.RevokedStatus)
                    {
                        result = Mode.Secondary;
                    }
                    else if (certStatus is Org.BouncyCastle.Ocsp.UnknownStatus)
                    {
                        result = Mode.Tertiary;
                    }
                }
                #endregion
                #endregion
            }
            else
            {
                throw new Exception("服务器响应状态错误 : " + ocspResponse.Status + "");
            }
            return result;
        }

        /// <summary>
        /// Handles two signing cases: with no embedded certificates the issuer's own key must
        /// verify the response. Otherwise the first embedded certificate must be signed by the
        /// issuer, must sign the response and must name the issuer as its issuer.
        /// </summary>
        private void VerifyResponse(Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse, Org.BouncyCastle.X509.X509Certificate issuerCertificate)
        {
            // A response signed by the issuer itself may carry no certificate: its key verifies it.
            if (basicResponse.GetCerts().Length == 0)
            {
                if (!basicResponse.Verify(issuerCertificate.GetPublicKey()))
                    throw new Exception("\t证书验证失败\t");
                return;
            }
            #region 第一部分：验证返回响应中的证书
            VerifyResponseSignature(basicResponse, issuerCertificate.GetPublicKey());
            #endregion

            #region 第二部分：确认该证书是颁发者签发证书
            // Only the first embedded certificate is checked; any further certificates are
            // ignored.
            VerifyIssuer(issuerCertificate, basicResponse.GetCerts()[0]);
            #endregion
        }

        private void VerifyIssuer(Org.BouncyCastle.X509.X509Certificate issuerCertificate, Org.BouncyCastle.X509.X509Certificate responderCertificate)
        {
            // Equivalent compares the distinguished names by value rather than by reference.
            if (!issuerCertificate.SubjectDN.Equivalent(responderCertificate.IssuerDN))
            {
                throw new Exception("\t返回的证书不是颁发者证书");
            }
        }

        /// <summary>
        /// 验证ocsp返回的响应证书
        /// </summary>
        /// <param name="basicResponse"></param>
        private void VerifyResponseSignature(Org.BouncyCastle.Ocsp.BasicOcspResp basicResponse, Org.BouncyCastle.Crypto.AsymmetricKeyParameter issuerPublicKey)
        {
            try
            {
                // Verify throws on a bad signature; the catch replaces any such exception with the
                // generic one.
                basicResponse.GetCerts()[0].Verify(issuerPublicKey);
            }
            catch
            {
                throw new Exception("\t证书验证失败\t");
            }
            // The responder certificate has just been verified against the issuer, so its key is
            // used to verify the response signature.
            if (!basicResponse.Verify(basicResponse.GetCerts()[0].GetPublicKey()))
            {
                throw new Exception("\t证书验证失败\t");
            }
        }

        /// <summary>
        /// 确认该证书是否已经过有效
        /// </summary>
        /// <param name="singleResponse"></param>
        private void CheckNextUpdate(Org.BouncyCastle.Ocsp.SingleResp singleResponse)
        {
            // NextUpdate is optional; when it is absent, no expiry check is made.
            if (singleResponse.NextUpdate != null)
            {
                // A NextUpdate exactly equal to now already counts as expired.
                if (singleResponse.NextUpdate.Value.Ticks <= DateTime.UtcNow.Ticks)
                {
                    throw new Exception("\t证书超出有效期\t");
                }
            }
        }

        /// <summary>
        /// 确定证书是否有撤销或挂请求指定尚未撤销OCSP答复和有效。
        /// </summary>
        /// <param name="singleResponse"></param>
        private void CheckThisUpdate(Org.BouncyCastle.Ocsp.SingleResp singleResponse)
        {
            // Example: a ThisUpdate seven minutes before now differs by 4,200,000,000 ticks and
            // throws, while five minutes (3,000,000,000) passes; the same holds for times ahead of
            // now.
            if (Math.Abs(singleResponse.ThisUpdate.Ticks - DateTime.UtcNow.Ticks) > maxTimeDifferenceTicks)
            {
                throw new Exception("请求和响应的OCSP证书有效时间与当前时间不超过6分钟");
            }
        }

        /// <summary>
        /// singleResp 证书序列号是否与客户端传入的证书序列号相等
        /// </summary>
        /// <param name="issuerCertificate"></param>
        /// <param name="certificate"></param>
        /// <param name="certId"></param>
        private void CheckCertificateId(Org.BouncyCastle.X509.X509Certificate issuerCertificate, Org.BouncyCastle.X509.X509Certificate certificate, Org.BouncyCastle.Ocsp.CertificateID certId)
        {
            // Built with the same hash algorithm identifier as CreateRequest so the issuer name
            // hashes can be compared. Only the serial number and the issuer name hash are checked.
            Org.BouncyCastle.Ocsp.CertificateID expectedId = new Org.BouncyCastle.Ocsp.CertificateID("1.3.14.3.2.26", issuerCertificate, certificate.SerialNumber);
            if (!expectedId.SerialNumber.Equals(certId.SerialNumber))
            {
                throw new Exception("\t请求证书 和 返回的证书不一致\t");
            }
            if (!Org.BouncyCastle.Utilities.Arrays.AreEqual(expectedId.GetIssuerNameHash(), certId.GetIssuerNameHash()))
            {
                throw new Exception("\t命令证书颁发者和从响应证书颁发者不匹配\t");
            }
        }

        /// <summary>
        /// 创建一个OcspReq
        /// </summary>
        /// <param name="issuerCertificate">颁发者证书</param>
        /// <param name="serialNumber">需要校验的证书序列号</param>
        /// <returns></returns>
        private Org.BouncyCastle.Ocsp.OcspReq CreateRequest(Org.BouncyCastle.X509.X509Certificate issuerCertificate, Org.BouncyCastle.Math.BigInteger serialNumber)
        {
            // The ID carries hashes of the issuer's name and public key together with the serial
            // number, which the responder uses to find the certificate.
            Org.BouncyCastle.Ocsp.CertificateID certId =
                new Org.BouncyCastle.Ocsp.CertificateID("1.3.14.3.2.26", issuerCertificate, serialNumber);
            return CreateRequest(certId);
        }

        /// <summary>
        /// 创建一个OcspReq
        /// </summary>
        /// <param name="certId">需要校验的证书标识</param>
        /// <returns></returns>
        private Org.BouncyCastle.Ocsp.OcspReq CreateRequest(Org.BouncyCastle.Ocsp.CertificateID certId)
        {
            Org.BouncyCastle.Ocsp.OcspReqGenerator generator = new Org.BouncyCastle.Ocsp.OcspReqGenerator();
            generator.AddRequest(certId);

            // The oids list and the extensions table must use the same key for each extension;
            // X509Extensions uses the list for ordering and the table for the values.
            ArrayList oids = new ArrayList();
            System.Collections.Hashtable extensions = new Hashtable();
            oids.Add(OcspObjectIdentifiers.PkixOcsp);
            // The inner octet string is DER-encoded and wrapped again as the extension value; the
            // extension is marked non-critical by the false flag below.
            Asn1OctetString extensionValue = new DerOctetString(new DerOctetString(new byte[] { 1, 3, 6, 1, 5, 5, 7, 48, 1, 1 }));
            extensions.Add(OcspObjectIdentifiers.PkixOcsp, new X509Extension(false, extensionValue));
            generator.SetRequestExtensions(new X509Extensions(oids, extensions));

            // Produces an unsigned request; GetCertificateStatus encodes it with GetEncoded before
            // posting.
            return generator.Generate();
        }
        #endregion
    }
}
