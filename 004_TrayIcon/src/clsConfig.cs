/*
 * Loads timestamping, CRL and HTTP proxy settings from a registry subkey into a VELTARAConfig
 * object, then writes them back and checks them. clsConfig builds one VELTARAConfig when the type
 * initializes and copies its values into static fields, so those fields stay a snapshot taken
 * once. The constructors read every value through an XRegistry instance. Property setters change
 * values only in memory until SaveAll or SaveKey writes them back under the same value names. The
 * Kiemtra methods test each enabled feature and report 0, 1 or 2, and the Proxy property assembles
 * a WebProxy from the stored server, port and credentials.
 */
using System;
using VELTARA.Pki;
using System.ServiceProcess;
using System.Net;

namespace TrayIcon
{
    class clsConfig
    {
        /// <summary>
        /// Static initializers run in textual order, so this field must stay first; the fields
        /// below read from it and would see null if it came later.
        /// </summary>
        private static VELTARAConfig xconfig = new VELTARAConfig("SOFTWARE\\vSign");
        public static bool UseTimeStamp = xconfig.UseTsa;
        public static string TimeStampServer = xconfig.TsaUrl;
        public static string UrlCRL = xconfig.CrlUrl;
        public static bool UseCRL = xconfig.UseCrl;
        public static bool UseProxySV = xconfig.UseProxy;
        public static string ProxySERVER = xconfig.ProxyServer;
        public static string ProxyPORT = xconfig.ProxyPort;
        public static string ProxyUserName = xconfig.ProxyUser;
        public static string ProxyPassword = xconfig.ProxyPassword;
        /// <summary>
        /// This depends only on a non-empty user name. A user with an empty password still counts
        /// as an account here, even though Proxy then attaches no credentials.
        /// </summary>
        public static bool UseAccount = !string.IsNullOrEmpty(xconfig.ProxyUser);
    }

    public class VELTARAConfig
    {
        private string _tsaUrl = null;
        private bool _useTsa = false;
        private string _crlUrl = null;
        private bool _useCrl = false;
        private bool _useProxy = false;
        private string _proxyUser = null;
        private string _proxyPass = null;
        private string _proxyServer = null;
        private string _proxyPort = null;
        private string _license = null;
        private string _vSignPath = null;

        private XRegistry _Config;
        public string TsaUrl
        {
            get { return _tsaUrl; }
            set { _tsaUrl = value; }
        }
        public string CrlUrl
        {
            get { return _crlUrl; }
            set { _crlUrl = value; }
        }
        public string ProxyUser
        {
            get { return _proxyUser; }
            set { _proxyUser = value; }
        }
        public string ProxyPassword
        {
            get { return _proxyPass; }
            set { _proxyPass = value; }
        }
        public string ProxyServer
        {
            get { return _proxyServer; }
            set { _proxyServer = value; }
        }
        public string ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }
        /// <summary>
        /// Builds a new WebProxy on every get, so callers that read it twice get two separate
        /// objects.
        /// </summary>
        public System.Net.WebProxy Proxy
        {
            get
            {
                if (string.IsNullOrEmpty(ProxyServer))
                    return null;
                else
                {
                    int port = 0;
                    // A failed parse leaves port at 0. For example, "8080" gives 8080, while "abc"
                    // or null gives 0.
                    int.TryParse(ProxyPort, out port);
                    WebProxy proxy = new System.Net.WebProxy(ProxyServer, port);
                    // Credentials are attached only when both the user and the password are
                    // non-empty.
                    if (!string.IsNullOrEmpty(ProxyUser) && !string.IsNullOrEmpty(ProxyPassword))
                    {
                        proxy.Credentials = new System.Net.NetworkCredential(ProxyUser, ProxyPassword);
                    }

                    return proxy;
                }
            }
        }
        public string vSignPath
        {
            get { return _vSignPath; }
            set { _vSignPath = value; }
        }
        public bool UseTsa
        {
            get { return _useTsa; }
            set { _useTsa = value; }
        }
        public bool UseCrl
        {
            get { return _useCrl; }
            set { _useCrl = value; }
        }
        public bool UseProxy
        {
            get { return _useProxy; }
            set { _useProxy = value; }
        }

        public string License
        {
            // Never returns null: a missing or empty license comes back as an empty string.
            get { return !string.IsNullOrEmpty(_license) ? _license : string.Empty; }
            set { _license = value; }
        }

        public VELTARAConfig()
        {
            _Config = new XRegistry("SOFTWARE\\vSign");

            // A flag is true only if the stored text equals "true" ignoring case. So "True" gives
            // true, while "1", "yes" or a missing value all give false.
            _useCrl = !string.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true" ? true : false;
            _useTsa = !string.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true" ? true : false;
            _useProxy = !string.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true" ? true : false;

            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");

            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");

            _proxyServer = _Config.Read("_proxyServer");
            int port = 0;
            // The port is normalized through int, so "08080" is stored as "8080" and non-numeric
            // text becomes null. The subkey constructor below keeps the raw text instead.
            if (int.TryParse(_Config.Read("_proxyPort"), out port))
                _proxyPort = port.ToString();
            else _proxyPort = null;

            _vSignPath = _Config.Read("vSignPath");
            _license = _Config.Read("License");
        }

        public VELTARAConfig(string SubKey)
        {
            _Config = new XRegistry(SubKey);

            _useCrl = !string.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true" ? true : false;
            _useTsa = !string.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true" ? true : false;
            _useProxy = !string.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true" ? true : false;

            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");

            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");

            _proxyServer = _Config.Read("_proxyServer");
            // Unlike the parameterless constructor, this keeps the port text unchecked, so "abc"
            // survives here and later yields port 0 in Proxy.
            _proxyPort = _Config.Read("_proxyPort");

            _vSignPath = _Config.Read("vSignPath");
            _license = _Config.Read("License");
        }

        /// <summary>
        /// Writes every setting, including null ones, to the same value names the constructors
        /// read, so a save followed by a new load brings back the current in-memory state.
        /// </summary>
        public void SaveAll()
        {
            _Config.Write("_useCrl", _useCrl); 
            _Config.Write("_useTsa", _useTsa); 
            _Config.Write("_useProxy", _useProxy); 
            _Config.Write("_urlTSA", _tsaUrl); 
            _Config.Write("_urlCRL", _crlUrl); 
            _Config.Write("_proxyUser",  _proxyUser); 
            _Config.Write("_proxyPassword", _proxyPass); 
            _Config.Write("_proxyServer", _proxyServer); 
            _Config.Write("_proxyPort", _proxyPort); 
            _Config.Write("vSignPath", _vSignPath); 
            _Config.Write("License", _license);
        }

        /// <summary>
        /// Persists just one setting. A ConfigKey value that no case matches writes nothing.
        /// </summary>
        public void SaveKey(ConfigKey Key)
        {
            switch (Key)
            {
                case ConfigKey.UseCrl: _Config.Write("_useCrl", _useCrl); break;
                case ConfigKey.UseTsa: _Config.Write("_useTsa", _useTsa); break;
                case ConfigKey.UseProxy: _Config.Write("_useProxy", _useProxy); break;
                case ConfigKey.TsaUrl: _Config.Write("_urlTSA", _tsaUrl); break;
                case ConfigKey.CRLUrl: _Config.Write("_urlCRL", _crlUrl); break;
                case ConfigKey.ProxyServer: _Config.Write("_proxyServer", _proxyServer); break;
                case ConfigKey.ProxyUser: _Config.Write("_proxyUser", _proxyUser); break;
                case ConfigKey.ProxyPassword: _Config.Write("_proxyPassword", _proxyPass); break;
                case ConfigKey.ProxyPort: _Config.Write("_proxyPort", _proxyPort); break;
                case ConfigKey.License: _Config.Write("License", _license); break;
                case ConfigKey.vSignPath: _Config.Write("vSignPath", _vSignPath); break;
            }
        }

        public int KiemtraCauHinhCrl()
        {
            // Returns 0 when CRL checking is off or the URL is reachable, 1 when it is on but no
            // URL is set, and 2 when the URL is not available. The empty check comes first, so no
            // network probe is made without a URL.
            if (_useCrl)
            {
                if (string.IsNullOrEmpty(_crlUrl)) return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_crlUrl)) return 2;
            }
            return 0;
        }

        public int KiemtraCauHinhTsa()
        {
            // Uses the same codes as the CRL check, applied to the timestamp server URL.
            if (_useTsa)
            {
                if (string.IsNullOrEmpty(_tsaUrl)) return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_tsaUrl)) return 2;
            }
            return 0;
        }

        public int KiemtraCauHinhProxy()
        {
            if (_useProxy)
            {
                // Proxy is null exactly when ProxyServer is empty, so code 1 means the proxy is
                // enabled but has no server. Each Proxy read here builds a fresh object.
                if (Proxy == null) return 1;
                if (!VELTARAUtiles.ProxyTesting(Proxy)) return 2;
            }
            return 0;
        }

        /// <summary>
        /// Static and independent of any stored settings: it probes one fixed address and reports
        /// only whether it is available.
        /// </summary>
        public static bool KiemtraKetNoiMang()
        {
            if (!VELTARAUtiles.IsUrlAvailable("http://ca.gov.vn")) return false;
            return true;
        }
    }

    /// <summary>
    /// Lists one member per persisted setting, each mapped to its registry value name in SaveKey.
    /// </summary>
    public enum ConfigKey
    {
        UseTsa,
        UseCrl,
        UseProxy,
        TsaUrl,
        CRLUrl,
        ProxyUser,
        ProxyPassword,
        ProxyServer,
        ProxyPort,
        License,
        vSignPath
    }

    /// <summary>
    /// Mirrors the field order and sizes of the Win32 SYSTEM_INFO structure. Structs default to
    /// sequential layout, so reordering or resizing fields changes how native data maps onto them.
    /// </summary>
    public struct SYSTEM_INFO
    {
        public short wProcessorArchitecture;
        public short wReserved;
        public int dwPageSize;
        public IntPtr lpMinimumApplicationAddress;
        public IntPtr lpMaximumApplicationAddress;
        public IntPtr dwActiveProcessorMask;
        public int dwNumberOfProcessors;
        public int dwProcessorType;
        public int dwAllocationGranularity;
        public short wProcessorLevel;
        public short wProcessorRevision;
    }
    public enum vSignVersion
    {
        /// <summary>
        /// The underlying values are 0, 1 and 2 in this order, so default(vSignVersion) is vSign3,
        /// not None.
        /// </summary>
        vSign3,vSign2,None
    }
}
