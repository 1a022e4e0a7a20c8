// Stand-in for SecureBlackbox's XML signature / XAdES / TSP / message classes (RFC 3161 client over HTTP, proxy settings), written from the callers, handing on to System.Security.Cryptography.Xml, System.Security.Cryptography.Pkcs and BouncyCastle.
using System;
using System.IO;
using System.Net;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;

namespace SBHTTPSClient
{
    /// <summary>HTTP settings for the requests of a TSP client: an HTTP proxy, with NTLM or basic credentials.</summary>
    public class TElHTTPSClient
    {
        public bool UseHTTPProxy { get; set; }
        public bool UseNTLMAuth { get; set; }
        public string HTTPProxyHost { get; set; } = "";
        public int HTTPProxyPort { get; set; } = 3128;
        public string HTTPProxyUsername { get; set; } = "";
        public string HTTPProxyPassword { get; set; } = "";

        /// <summary>The proxy to use; null means a direct connection.</summary>
        internal IWebProxy CreateProxy()
        {
            if (!UseHTTPProxy || string.IsNullOrEmpty(HTTPProxyHost)) return null;
            WebProxy proxy = new WebProxy(HTTPProxyHost, HTTPProxyPort);
            if (!string.IsNullOrEmpty(HTTPProxyUsername))
            {
                NetworkCredential nc = new NetworkCredential(HTTPProxyUsername, HTTPProxyPassword ?? "");
                CredentialCache cache = new CredentialCache();
                Uri uri = new Uri("http://" + HTTPProxyHost + ":" + HTTPProxyPort + "/");
                cache.Add(uri, "Basic", nc);
                if (UseNTLMAuth) cache.Add(uri, "NTLM", nc);
                proxy.Credentials = cache;
            }
            else if (UseNTLMAuth) proxy.UseDefaultCredentials = true;
            return proxy;
        }
    }
}

namespace SBTSPClient
{
    /// <summary>A timestamp client. HashAlgorithm 28929 is SHA-1 (the callers' code); any other value gives SHA-256.</summary>
    public abstract class TElCustomTSPClient
    {
        private const int Sha1Code = 28929;

        public int HashAlgorithm { get; set; } = Sha1Code;

        internal string HashOid { get { return HashAlgorithm == Sha1Code ? TspAlgorithms.Sha1 : TspAlgorithms.Sha256; } }

        /// <summary>Hashes data with HashAlgorithm, has it stamped and returns the token (DER ContentInfo).</summary>
        internal byte[] RequestToken(byte[] data)
        {
            byte[] digest = DigestUtilities.CalculateDigest(HashOid, data);
            TimeStampRequestGenerator gen = new TimeStampRequestGenerator();
            gen.SetCertReq(true);
            TimeStampRequest request = gen.Generate(HashOid, digest, new BigInteger(63, new SecureRandom()));
            TimeStampResponse response = new TimeStampResponse(Send(request.GetEncoded()));
            response.Validate(request);
            if (response.TimeStampToken == null)
                throw new TspException("The TSA refused the request: status " + response.Status + " " + response.GetStatusString());
            return response.TimeStampToken.GetEncoded();
        }

        /// <summary>Sends the DER request and returns the DER response.</summary>
        internal abstract byte[] Send(byte[] request);
    }
}

namespace SBHTTPTSPClient
{
    using SBTSPClient;

    /// <summary>RFC 3161 over HTTP: POST application/timestamp-query to URL (through HTTPClient's proxy when set).</summary>
    public class TElHTTPTSPClient : TElCustomTSPClient
    {
        public SBHTTPSClient.TElHTTPSClient HTTPClient { get; set; }
        public string URL { get; set; } = "";

        internal override byte[] Send(byte[] request)
        {
            HttpWebRequest web = (HttpWebRequest)WebRequest.Create(URL);
            web.Method = "POST";
            web.ContentType = "application/timestamp-query";
            web.Accept = "application/timestamp-reply";
            web.ContentLength = request.Length;
            web.Timeout = 30000;
            if (HTTPClient != null) web.Proxy = HTTPClient.CreateProxy();
            using (Stream s = web.GetRequestStream()) s.Write(request, 0, request.Length);
            using (WebResponse response = web.GetResponse())
            using (Stream s = response.GetResponseStream())
            {
                MemoryStream ms = new MemoryStream();
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }
    }
}
