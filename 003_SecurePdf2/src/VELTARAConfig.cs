/*
 * Holds signing-related settings loaded from an XRegistry subkey at construction: TSA and CRL URLs
 * with their on/off flags, proxy details, a license string and an application path. Values stay in
 * memory until SaveAll or SaveKey writes them back to the same subkey. The Kiemtra methods check
 * the loaded settings and return 0 when a feature is off or usable, 1 when its address is missing,
 * and 2 when the network check fails. Pdf reads UseProxy, Proxy, UseTsa and TsaUrl from an
 * instance.
 */
using System;
using System.IO;
using System.Net;
using VELTARA.Pki;
using CertificateManage;
using System.Windows.Forms;

namespace SecurePdf2
{
    public class VELTARAConfig
    {
        #region Private fields
        private String _tsaUrl;
        private Boolean _useTsa;
        private String _crlUrl;
        private Boolean _useCrl;
        private Boolean _useProxy;
        private String _proxyUser, _proxyPass, _proxyServer, _proxyPort;
        private String _license;
        private String _vSignPath;
        /// <summary>
        /// Registry wrapper for the subkey chosen in the constructor; every read and write goes
        /// through it.
        /// </summary>
        private XRegistry _Config;
        #endregion

        #region Public properties
        public String TsaUrl
        {
            get { return _tsaUrl; }
            set
            {
                _tsaUrl = value;
            }
        }
        public String CrlUrl
        {
            get { return _crlUrl; }
            set
            {
                _crlUrl = value;
            }
        }
        public String ProxyUser
        {
            get { return _proxyUser; }
            set
            {
                _proxyUser = value;
            }
        }
        public String ProxyPassword
        {
            get { return _proxyPass; }
            set
            {
                _proxyPass = value;
            }
        }
        public String ProxyServer
        {
            get { return _proxyServer; }
            set
            {
                _proxyServer = value;
            }
        }
        public String ProxyPort
        {
            get { return _proxyPort; }
            set
            {
                _proxyPort = value;
            }
        }
        /// <summary>
        /// Builds a new WebProxy on each get. A port that does not parse becomes 0, and credentials
        /// are attached only when both the user and the password are non-empty. With no server set,
        /// it returns null.
        /// </summary>
        public WebProxy Proxy
        {
            get
            {
                if (String.IsNullOrEmpty(ProxyServer))
                    return null;
                else
                {
                    int port = 0;                    
                    int.TryParse(ProxyPort, out port);
                    WebProxy _proxy = new WebProxy(ProxyServer, port);
                    if (!String.IsNullOrEmpty(ProxyUser) && !String.IsNullOrEmpty(ProxyPassword))
                    {
                        _proxy.Credentials = new NetworkCredential(ProxyUser, ProxyPassword);
                    }
                    return _proxy;
                }
            }
        }
        public String vSignPath
        {
            get { return _vSignPath; }
            set
            {
                _vSignPath = value;
            }
        }
        public Boolean UseTsa
        {
            get { return _useTsa; }
            set
            {
                _useTsa = value;
            }
        }
        public Boolean UseCrl
        {
            get { return _useCrl; }
            set
            {
                _useCrl = value;
            }
        }
        public Boolean UseProxy
        {
            get { return _useProxy; }
            set
            {
                _useProxy = value;
            }
        }
        public String License
        {
            // Never returns null; a missing license reads as an empty string.
            get { return !String.IsNullOrEmpty(_license) ? _license : String.Empty; }
            set
            {
                _license = value;
            }
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Reads from the SOFTWARE\vSign subkey. Each flag is true only if the stored text equals
        /// "true", ignoring case, so a missing or different value means false. Unlike the subkey
        /// constructor, this one normalizes the port: "8080" stays "8080", and a non-numeric value
        /// becomes null.
        /// </summary>
        public VELTARAConfig()
        {
            _Config = new XRegistry("SOFTWARE\\vSign");
            _useCrl = !String.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true" ? true : false;
            _useTsa = !String.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true" ? true : false;
            _useProxy = !String.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true" ? true : false;
            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");
            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");
            _proxyServer = _Config.Read("_proxyServer");
            int port = 0;
            if (int.TryParse(_Config.Read("_proxyPort"), out port))
                _proxyPort = port.ToString();
            else _proxyPort = null;
            _vSignPath = _Config.Read("vSignPath");
            _license = _Config.Read("License");
        }
        /// <summary>
        /// Makes the same reads as the default constructor, from the given subkey, but stores the
        /// proxy port as read; Proxy later turns a non-numeric port into 0.
        /// </summary>
        public VELTARAConfig(String SubKey)
        {
            _Config = new XRegistry(SubKey);
            _useCrl = !String.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true" ? true : false;
            _useTsa = !String.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true" ? true : false;
            _useProxy = !String.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true" ? true : false;
            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");
            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");
            _proxyServer = _Config.Read("_proxyServer");
            _proxyPort = _Config.Read("_proxyPort");
            _vSignPath = _Config.Read("vSignPath");
            _license = _Config.Read("License");
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Writes every field back under the names the constructors read, so a later instance on
        /// the same subkey sees these values.
        /// </summary>
        public void SaveAll()
        {
            _Config.Write("_useCrl", _useCrl);
            _Config.Write("_useTsa", _useTsa);
            _Config.Write("_useProxy", _useProxy);
            _Config.Write("_urlTSA", _tsaUrl);
            _Config.Write("_urlCRL", _crlUrl);
            _Config.Write("_proxyUser", _proxyUser);
            _Config.Write("_proxyPassword", _proxyPass);
            _Config.Write("_proxyServer", _proxyServer);
            _Config.Write("_proxyPort", _proxyPort);
            _Config.Write("vSignPath", _vSignPath);
            _Config.Write("License", _license);
        }
        /// <summary>
        /// Writes only the one value named by Key; a key not listed writes nothing.
        /// </summary>
        public void SaveKey(ConfigKey Key)
        {
            switch (Key)
            {
                case ConfigKey.UseCrl: _Config.Write("_useCrl", _useCrl);
                    break;
                case ConfigKey.UseTsa: _Config.Write("_useTsa", _useTsa);
                    break;
                case ConfigKey.UseProxy: _Config.Write("_useProxy", _useProxy);
                    break;
                case ConfigKey.TsaUrl: _Config.Write("_urlTSA", _tsaUrl);
                    break;
                case ConfigKey.CRLUrl: _Config.Write("_urlCRL", _crlUrl);
                    break;
                case ConfigKey.ProxyServer: _Config.Write("_proxyServer", _proxyServer);
                    break;
                case ConfigKey.ProxyUser: _Config.Write("_proxyUser", _proxyUser);
                    break;
                case ConfigKey.ProxyPassword: _Config.Write("_proxyPassword", _proxyPass);
                    break;
                case ConfigKey.ProxyPort: _Config.Write("_proxyPort", _proxyPort);
                    break;
                case ConfigKey.License: _Config.Write("License", _license);
                    break;
                case ConfigKey.vSignPath: _Config.Write("vSignPath", _vSignPath);
                    break;
                default: break;
            }
        }
        /// <summary>
        /// Checks only when CRL use is on: returns 1 for an empty URL, 2 when VELTARAUtiles reports
        /// the URL unavailable, and 0 otherwise.
        /// </summary>
        public Int32 KiemtraCauHinhCrl()
        {
            if (_useCrl)
            {
                if (String.IsNullOrEmpty(_crlUrl))
                    return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_crlUrl))
                {
                    return 2;
                }
            }
            return 0;
        }
        /// <summary>
        /// Uses the same codes as KiemtraCauHinhCrl, applied to the TSA flag and URL.
        /// </summary>
        public Int32 KiemtraCauHinhTsa()
        {
            if (_useTsa)
            {
                if (String.IsNullOrEmpty(_tsaUrl))
                    return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_tsaUrl))
                {
                    return 2;
                }
            }
            return 0;
        }
        /// <summary>
        /// Returns 1 when proxy use is on but no server is set, and 2 when
        /// VELTARAUtiles.ProxyTesting fails. Proxy builds a new object for each of its two reads
        /// here.
        /// </summary>
        public Int32 KiemtraCauHinhProxy()
        {
            if (_useProxy)
            {
                if (Proxy == null)                
                    return 1;                
                if (!VELTARAUtiles.ProxyTesting(Proxy))
                {
                    return 2;
                }
            }
            return 0;
        }
        /// <summary>
        /// Checks one fixed address for availability and returns whether it answered.
        /// </summary>
        public static Boolean KiemtraKetNoiMang()
        {
            if (!VELTARAUtiles.IsUrlAvailable("http://ca.gov.vn"))
                return false;
            return true;
        }
        #endregion
        #region Static methods
        /// <summary>
        /// Compares the running executable's path with the stored vSignPath and, if they differ,
        /// stores vSign.exe in the executable's folder. Example: running C:\App\Tool.exe stores
        /// C:\App\vSign.exe, which still differs on the next run, so the write repeats unless the
        /// executable itself is vSign.exe in that folder.
        /// </summary>
        public static void CheckingFirstRun()
        {
            String _path = Application.ExecutablePath;
            VELTARAConfig config = new VELTARAConfig("Software\\vSign");
            if (!_path.Equals(config.vSignPath, StringComparison.InvariantCultureIgnoreCase))
            {
                config.vSignPath = String.Format("{0}\\vSign.exe",Path.GetDirectoryName(_path));
                config.SaveKey(ConfigKey.vSignPath);
            }
        }
        #endregion
    }
}
