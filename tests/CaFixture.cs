/*
 * Sets up one certificate authority for the tests inside a fresh temporary home folder. HOME,
 * XDG_CONFIG_HOME and MONO_REGISTRY_PATH are pointed into that folder, so the current-user
 * certificate stores and registry that Mono opens live there too. TestCA.exe runs under mono
 * twice: once to make the certificates, and once to serve requests on a free loopback port. The
 * root and intermediate certificates are then added to those stores. Tests reach the CA's files
 * through File, Cert and Key and its services through Url, and Dispose stops the server.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Pkcs;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the stand-in CA: makes its certificates in a temporary folder, serves its CRLs, OCSP and
    /// timestamps on 127.0.0.1, and trusts its root in a certificate store under a temporary HOME.
    /// </summary>
    public sealed class CaFixture : IDisposable
    {
        /// <summary>
        /// The PFX files are opened with this password, both by Key here and by the tests'
        /// X509Certificate2 constructors.
        /// </summary>
        public const string Password = "123456";
        public readonly string Dir;
        public readonly int Port;
        private readonly Process server;

        /// <summary>
        /// The order matters: the environment is set before any store is opened, and make finishes
        /// before serve starts or any .cer file is read.
        /// </summary>
        public CaFixture()
        {
            // A GUID folder per fixture keeps each run's stores and certificates apart from any
            // earlier run.
            string home = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(home, "registry"));
            Dir = Path.Combine(home, "ca");
            // The same port is handed to both the make and the serve command.
            Port = FreePort();
            RunCa("make").WaitForExit();
            server = RunCa("serve");
            // Blocks until the server writes its first line. The line's content is ignored.
            server.StandardOutput.ReadLine();
            AddToStore(StoreName.Root, "root.cer");
            AddToStore(StoreName.CertificateAuthority, "sub.cer");
        }

        public string Url(string path) { return "http://127.0.0.1:" + Port + "/" + path; }

        public string File(string name) { return Path.Combine(Dir, name); }

        public X509Certificate2 Cert(string name) { return new X509Certificate2(File(name + ".cer")); }

        /// <summary>
        /// Returns the private key of the first key entry in name.pfx, and throws if the file holds
        /// none.
        /// </summary>
        public AsymmetricKeyParameter Key(string name)
        {
            using (FileStream stream = System.IO.File.OpenRead(File(name + ".pfx")))
            {
                Pkcs12Store store = new Pkcs12Store(stream, Password.ToCharArray());
                foreach (string alias in store.Aliases)
                    if (store.IsKeyEntry(alias))
                        return store.GetKey(alias).Key;
            }
            throw new InvalidOperationException("no key in " + name);
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the operating system pick an unused port, which is read back
            // before the listener is released.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private void AddToStore(StoreName name, string file)
        {
            X509Store store = new X509Store(name, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(new X509Certificate2(File(file)));
            store.Close();
        }

        private Process RunCa(string command)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestCA.exe");
            // The arguments are the exe path, the command, the CA folder and the port; both paths
            // are quoted so spaces survive.
            ProcessStartInfo info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\" {3}", exe, command, Dir, Port))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            return Process.Start(info);
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
        }
    }

    /// <summary>
    /// Every test class marked [Collection("CA")] shares this single fixture, and those classes run
    /// one after another.
    /// </summary>
    [CollectionDefinition("CA")]
    public class CaCollection : ICollectionFixture<CaFixture> { }
}
