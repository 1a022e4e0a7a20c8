// Stand-in: a local test CA and CRL/OCSP/timestamp server, used in place of a real CA's servers for tests and tries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ocsp;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;
using Org.BouncyCastle.X509.Store;

namespace TestCA
{
    internal static class Program
    {
        const string Password = "123456";
        const string SigAlg = "SHA256WITHRSA";
        static readonly SecureRandom Rng = new SecureRandom();
        static long tsaSerial = DateTime.UtcNow.Ticks / 10000;

        static int Main(string[] args)
        {
            if (args.Length != 3 || (args[0] != "make" && args[0] != "serve"))
            {
                Console.Error.WriteLine("usage: TestCA.exe make|serve <dir> <port>");
                return 2;
            }
            int port = int.Parse(args[2]);
            if (args[0] == "make") Make(args[1], port); else Serve(args[1], port);
            return 0;
        }

        // ---------------------------------------------------------------- make

        sealed class Issued
        {
            public X509Certificate Cert;
            public AsymmetricCipherKeyPair Keys;
        }

        static AsymmetricCipherKeyPair NewKeys(int bits)
        {
            var g = new RsaKeyPairGenerator();
            g.Init(new KeyGenerationParameters(Rng, bits));
            AsymmetricCipherKeyPair keys;
            do keys = g.GenerateKeyPair();
            while (!FullLength((RsaPrivateCrtKeyParameters)keys.Private, bits));
            return keys;
        }

        // Mono's store drops a key whose private parameters are shorter than their usual byte length.
        static bool FullLength(RsaPrivateCrtKeyParameters k, int bits) =>
            Bytes(k.Exponent) == bits / 8 && new[] { k.P, k.Q, k.DP, k.DQ, k.QInv }.All(v => Bytes(v) == bits / 16);

        static int Bytes(BigInteger v) => (v.BitLength + 7) / 8;

        static BigInteger NewSerial() => new BigInteger(63, Rng).Add(BigInteger.One);

        static Issued Issue(string subject, int bits, Issued issuer, DateTime notBefore, DateTime notAfter,
            Action<X509V3CertificateGenerator> ext)
        {
            var keys = NewKeys(bits);
            var gen = new X509V3CertificateGenerator();
            var subjectDn = new X509Name(subject);
            gen.SetSerialNumber(NewSerial());
            gen.SetSubjectDN(subjectDn);
            gen.SetIssuerDN(issuer?.Cert.SubjectDN ?? subjectDn);
            gen.SetNotBefore(notBefore);
            gen.SetNotAfter(notAfter);
            gen.SetPublicKey(keys.Public);
            gen.AddExtension(X509Extensions.SubjectKeyIdentifier, false, new SubjectKeyIdentifierStructure(keys.Public));
            if (issuer != null)
                gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, AuthorityKeyId(issuer));
            ext(gen);
            var signKey = issuer?.Keys.Private ?? keys.Private;
            return new Issued { Cert = gen.Generate(new Asn1SignatureFactory(SigAlg, signKey, Rng)), Keys = keys };
        }

        static AuthorityKeyIdentifier AuthorityKeyId(Issued issuer) =>
            new AuthorityKeyIdentifier(SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(issuer.Keys.Public));

        static void CaExtensions(X509V3CertificateGenerator g, int? pathLen)
        {
            g.AddExtension(X509Extensions.BasicConstraints, true, pathLen.HasValue ? new BasicConstraints(pathLen.Value) : new BasicConstraints(true));
            g.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign));
        }

        static void Urls(X509V3CertificateGenerator g, int port, string crlName)
        {
            // Port 80 is left out of the URLs: some callers take the host part for a ping.
            string host = port == 80 ? "127.0.0.1" : "127.0.0.1:" + port;
            var cdp = new DistributionPoint(new DistributionPointName(new GeneralNames(
                new GeneralName(GeneralName.UniformResourceIdentifier, $"http://{host}/{crlName}"))), null, null);
            g.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { cdp }));
            g.AddExtension(X509Extensions.AuthorityInfoAccess, false, new AuthorityInformationAccess(new AccessDescription(
                AccessDescription.IdADOcsp, new GeneralName(GeneralName.UniformResourceIdentifier, $"http://{host}/ocsp"))));
        }

        static Action<X509V3CertificateGenerator> EndEntity(int port, int keyUsage, Action<X509V3CertificateGenerator> more = null) => g =>
        {
            g.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(false));
            g.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(keyUsage));
            Urls(g, port, "sub.crl");
            more?.Invoke(g);
        };

        static void Make(string dir, int port)
        {
            Directory.CreateDirectory(dir);
            var now = DateTime.UtcNow;
            DateTime caFrom = now.AddYears(-3), caTo = now.AddYears(10), eeFrom = now.AddDays(-1), eeTo = now.AddYears(2);
            const int sigUsage = KeyUsage.DigitalSignature | KeyUsage.NonRepudiation;

            var root = Issue("CN=Test Root CA,O=Test CA,C=VN", 2048, null, caFrom, caTo, g => { CaExtensions(g, null); Urls(g, port, "root.crl"); });
            var sub = Issue("CN=Test Sub CA,O=Test CA,C=VN", 2048, root, caFrom, caTo, g => { CaExtensions(g, 0); Urls(g, port, "root.crl"); });
            var other = Issue("CN=Other Root,O=Other,C=VN", 2048, null, caFrom, caTo, g => CaExtensions(g, null));
            Write(dir, "root", root, "Test Root CA");
            Write(dir, "sub", sub, "Test Sub CA", root.Cert);
            File.WriteAllBytes(Path.Combine(dir, "otherroot.cer"), other.Cert.GetEncoded());

            var ees = new (string File, string Dn, Issued Issuer, DateTime From, DateTime To, Action<X509V3CertificateGenerator> Ext)[]
            {
                ("signer", "CN=Nguyen Van A,O=Test Org,C=VN", sub, eeFrom, eeTo, EndEntity(port, sigUsage, g =>
                    g.AddExtension(X509Extensions.SubjectAlternativeName, false, new GeneralNames(new GeneralName(GeneralName.Rfc822Name, "a@test.vn"))))),
                ("encrypt", "CN=Nguyen Van A (M),O=Test Org,C=VN", sub, eeFrom, eeTo, EndEntity(port, KeyUsage.KeyEncipherment | KeyUsage.DataEncipherment)),
                ("encrypt2", "CN=Tran Thi B (M),O=Test Org,C=VN", sub, eeFrom, eeTo, EndEntity(port, KeyUsage.KeyEncipherment | KeyUsage.DataEncipherment)),
                ("tsa", "CN=Test TSA,O=Test CA,C=VN", sub, eeFrom, eeTo, EndEntity(port, sigUsage, g =>
                    g.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.IdKPTimeStamping)))),
                ("ocsp", "CN=Test OCSP,O=Test CA,C=VN", sub, eeFrom, eeTo, EndEntity(port, sigUsage, g =>
                    g.AddExtension(X509Extensions.ExtendedKeyUsage, false, new ExtendedKeyUsage(KeyPurposeID.IdKPOcspSigning)))),
                ("revoked", "CN=Revoked User,O=Test Org,C=VN", sub, now.AddDays(-10), eeTo, EndEntity(port, sigUsage)),
                ("expired", "CN=Expired User,O=Test Org,C=VN", sub, now.AddYears(-2), now.AddYears(-1), EndEntity(port, sigUsage)),
                ("untrusted", "CN=Untrusted User,O=Other,C=VN", other, eeFrom, eeTo, EndEntity(port, sigUsage)),
            };
            BigInteger revokedSerial = null;
            foreach (var e in ees)
            {
                var ee = Issue(e.Dn, 1024, e.Issuer, e.From, e.To, e.Ext);
                var chain = e.Issuer == sub ? new[] { sub.Cert, root.Cert } : new[] { other.Cert };
                Write(dir, e.File, ee, e.File, chain);
                if (e.File == "revoked") revokedSerial = ee.Cert.SerialNumber;
            }

            WriteCrl(dir, "root.crl", root, now, null);
            WriteCrl(dir, "sub.crl", sub, now, revokedSerial);
            Console.WriteLine("wrote CA files to " + Path.GetFullPath(dir));
        }

        static void WriteCrl(string dir, string name, Issued ca, DateTime now, BigInteger revoked)
        {
            var gen = new X509V2CrlGenerator();
            gen.SetIssuerDN(ca.Cert.SubjectDN);
            gen.SetThisUpdate(now.AddHours(-1));
            gen.SetNextUpdate(now.AddDays(30));
            if (revoked != null) gen.AddCrlEntry(revoked, now.AddDays(-1), CrlReason.KeyCompromise);
            gen.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, AuthorityKeyId(ca));
            gen.AddExtension(X509Extensions.CrlNumber, false, new CrlNumber(BigInteger.ValueOf(now.Ticks / TimeSpan.TicksPerSecond)));
            File.WriteAllBytes(Path.Combine(dir, name), gen.Generate(new Asn1SignatureFactory(SigAlg, ca.Keys.Private, Rng)).GetEncoded());
        }

        static void Write(string dir, string name, Issued item, string alias, params X509Certificate[] chain)
        {
            File.WriteAllBytes(Path.Combine(dir, name + ".cer"), item.Cert.GetEncoded());
            // Default builder: key bag PBE-SHA1-3DES; certificates also 3DES so OpenSSL 3 reads it without -legacy.
            var store = new Pkcs12StoreBuilder()
                .SetCertAlgorithm(PkcsObjectIdentifiers.PbeWithShaAnd3KeyTripleDesCbc)
                .SetUseDerEncoding(true)
                .Build();
            var entries = new[] { new X509CertificateEntry(item.Cert) }.Concat(chain.Select(c => new X509CertificateEntry(c))).ToArray();
            store.SetKeyEntry(alias, new AsymmetricKeyEntry(item.Keys.Private), entries);
            using (var ms = new MemoryStream())
            {
                store.Save(ms, Password.ToCharArray(), Rng);
                File.WriteAllBytes(Path.Combine(dir, name + ".pfx"), Pkcs12Utilities.ConvertToDefiniteLength(ms.ToArray()));
            }
        }

        // --------------------------------------------------------------- serve

        static (X509Certificate Cert, AsymmetricKeyParameter Key) LoadPfx(string path)
        {
            var store = new Pkcs12StoreBuilder().Build();
            using (var fs = File.OpenRead(path)) store.Load(fs, Password.ToCharArray());
            var alias = store.Aliases.Cast<string>().First(store.IsKeyEntry);
            return (store.GetCertificate(alias).Certificate, store.GetKey(alias).Key);
        }

        static void Serve(string dir, int port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            Console.WriteLine("listening on " + port);
            Console.Out.Flush();
            while (true)
            {
                var ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx, dir));
            }
        }

        static void Handle(HttpListenerContext ctx, string dir)
        {
            var path = ctx.Request.Url.AbsolutePath.TrimStart('/');
            int status = 200;
            try
            {
                byte[] body;
                using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                byte[] reply; string type;
                // Only these two POST paths are built per request; every other path is a plain
                // file read from the folder, so the CRLs served are the ones written by make and
                // are not reissued when their 30-day next update passes.
                if (ctx.Request.HttpMethod == "POST" && path == "ocsp") { reply = Ocsp(dir, body); type = "application/ocsp-response"; }
                else if (ctx.Request.HttpMethod == "POST" && path == "tsa") { reply = Tsa(dir, body); type = "application/timestamp-reply"; }
                else
                {
                    var file = Path.Combine(dir, Path.GetFileName(path));
                    if (path.Length == 0 || path.Contains("..") || !File.Exists(file)) { status = 404; reply = new byte[0]; type = "text/plain"; }
                    else
                    {
                        reply = File.ReadAllBytes(file);
                        type = file.EndsWith(".crl") ? "application/pkix-crl" : file.EndsWith(".cer") ? "application/pkix-cert" : "application/octet-stream";
                    }
                }
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = reply.Length;
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            }
            catch (Exception ex)
            {
                status = 500;
                Console.Error.WriteLine($"{ctx.Request.HttpMethod} /{path}: {ex.GetType().Name}: {ex.Message}");
                try { ctx.Response.StatusCode = 500; } catch { }
            }
            finally
            {
                try { ctx.Response.Close(); } catch { }
                Console.WriteLine($"{DateTime.Now:HH:mm:ss} {ctx.Request.HttpMethod} /{path} -> {status}");
            }
        }

        static byte[] Ocsp(string dir, byte[] body)
        {
            var req = new OcspReq(body);
            // Certificates issued by the root (the sub CA) are answered by the root itself, the others by the OCSP responder.
            var root = LoadPfx(Path.Combine(dir, "root.pfx"));
            bool byRoot = req.GetRequestList().Length > 0 && req.GetRequestList()[0].GetCertID().MatchesIssuer(root.Cert);
            var issuer = byRoot ? root.Cert : new X509CertificateParser().ReadCertificate(File.ReadAllBytes(Path.Combine(dir, "sub.cer")));
            // Revocation comes from the CRL file alone, not from a record of issued certificates:
            // a serial that matches the issuer and is absent from that CRL is answered Good, even
            // if this CA never issued it.
            var crl = new X509CrlParser().ReadCrl(File.ReadAllBytes(Path.Combine(dir, byRoot ? "root.crl" : "sub.crl")));
            var responder = byRoot ? root : LoadPfx(Path.Combine(dir, "ocsp.pfx"));
            var now = DateTime.UtcNow;

            var gen = new BasicOcspRespGenerator(new RespID(responder.Cert.SubjectDN));
            foreach (var r in req.GetRequestList())
            {
                var id = r.GetCertID();
                CertificateStatus st = new UnknownStatus();
                if (id.MatchesIssuer(issuer))
                {
                    var entry = crl.GetRevokedCertificate(id.SerialNumber);
                    if (entry == null) st = CertificateStatus.Good;
                    else
                    {
                        int reason = CrlReason.Unspecified;
                        var ext = entry.GetExtensionValue(X509Extensions.ReasonCode);
                        if (ext != null)
                            reason = DerEnumerated.GetInstance(Org.BouncyCastle.X509.Extension.X509ExtensionUtilities.FromExtensionValue(ext)).Value.IntValue;
                        st = new RevokedStatus(entry.RevocationDate, reason);
                    }
                }
                gen.AddResponse(id, st, now, now.AddDays(1), null);
            }
            // Echo the nonce, if any, so clients that check it are satisfied.
            var nonce = req.RequestExtensions?.GetExtension(OcspObjectIdentifiers.PkixOcspNonce);
            if (nonce != null)
                gen.SetResponseExtensions(new X509Extensions(new Dictionary<DerObjectIdentifier, X509Extension> { { OcspObjectIdentifiers.PkixOcspNonce, nonce } }));
            var basic = gen.Generate(new Asn1SignatureFactory(SigAlg, responder.Key, Rng), byRoot ? new[] { root.Cert } : new[] { responder.Cert, issuer }, now);
            return new OCSPRespGenerator().Generate(OCSPRespGenerator.Successful, basic).GetEncoded();
        }

        static byte[] Tsa(string dir, byte[] body)
        {
            var req = new TimeStampRequest(body);
            var tsa = LoadPfx(Path.Combine(dir, "tsa.pfx"));
            // Tokens carry a fixed policy identifier, and the certificate set given to them holds
            // only the TSA certificate, without the sub CA or root above it.
            var tokGen = new TimeStampTokenGenerator(tsa.Key, tsa.Cert, TspAlgorithms.Sha256, "1.2.3.4.1");
            tokGen.SetCertificates(X509StoreFactory.Create("Certificate/Collection",
                new X509CollectionStoreParameters(new ArrayList { tsa.Cert })));
            var respGen = new TimeStampResponseGenerator(tokGen, TspAlgorithms.Allowed);
            // The serial starts from the clock at start-up and is raised atomically, so requests
            // handled in parallel within one run never get the same serial.
            var resp = respGen.Generate(req, BigInteger.ValueOf(Interlocked.Increment(ref tsaSerial)), DateTime.UtcNow);
            return resp.GetEncoded();
        }
    }
}
