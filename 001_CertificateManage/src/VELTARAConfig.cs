/*
 * Holds the signing tool's settings (TSA and CRL URLs, proxy details, an executable path and a
 * license string), loaded through XRegistry from one registry subkey when the object is
 * constructed. Callers change values through the properties and then persist them with SaveAll, or
 * one value at a time with SaveKey; nothing is written back until one of these is called. The
 * Kiemtra methods test the loaded settings and return 0, 1 or 2. The static CheckingFirstRun
 * records the running executable's folder in the same key.
 */
using System;
using System.Windows.Forms;
using VELTARA.Pki;
using System.Net;
using System.IO;

namespace CertificateManage
{
    public class VELTARAConfig
    {
        /// <summary>
        /// Each field mirrors one registry entry. ProxyPort is kept as a string, so an absent or
        /// unparsable port can be held as null.
        /// </summary>
        private string _tsaUrl, _crlUrl, _proxyUser, _proxyPass, _proxyServer, _proxyPort;
        private string _vSignPath;
        private bool _useTsa, _useCrl, _useProxy;
        private string _license;
        /// <summary>
        /// Registry accessor bound to one subkey by the constructor; every save goes through it.
        /// </summary>
        private XRegistry _Config;

        #region Properties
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
        /// Builds a new WebProxy on every read, whatever UseProxy says, and returns null when no
        /// server is set. A port that fails to parse becomes 0. Credentials are attached only when
        /// both the user name and the password are non-empty.
        /// </summary>
        public WebProxy Proxy
        {
            get
            {
                if (string.IsNullOrEmpty(ProxyServer)) return null;
                int port = 0;
                int.TryParse(ProxyPort, out port);
                WebProxy p = new WebProxy(ProxyServer, port);
                if (!string.IsNullOrEmpty(ProxyUser) && !string.IsNullOrEmpty(ProxyPassword))
                {
                    p.Credentials = new NetworkCredential(ProxyUser, ProxyPassword);
                }
                return p;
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
            // Never returns null: an unset license reads as an empty string.
            get { return !string.IsNullOrEmpty(_license) ? _license : string.Empty; }
            set { _license = value; }
        }

        #endregion

        #region Contructor
        public VELTARAConfig()
        {
            _Config = new XRegistry(@"SOFTWARE\vSign");
            // A flag is on only when the stored text lower-cases to exactly "true"; a missing,
            // empty or other value, such as "yes", leaves it false.
            _useCrl = (!string.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true");
            _useTsa = (!string.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true");
            _useProxy = (!string.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true");
            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");
            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");
            _proxyServer = _Config.Read("_proxyServer");
            int tmp = 0;
            // The port is round-tripped through int, so a stored "080" is held in memory as "80"
            // and a non-numeric value as null.
            if (int.TryParse(_Config.Read("_proxyPort"), out tmp))
                _proxyPort = tmp.ToString();
            else
                _proxyPort = null;
            _vSignPath = _Config.Read("vSignPath");
            _license = _Config.Read("License");
        }
        /// <summary>
        /// Loads the same entries as the parameterless constructor, but from the given subkey, and
        /// keeps the port exactly as read, without numeric normalisation.
        /// </summary>
        public VELTARAConfig(string SubKey)
        {
            _Config = new XRegistry(SubKey);
            _useCrl = (!string.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true");
            _useTsa = (!string.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true");
            _useProxy = (!string.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true");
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

        #region SaveConfig Method
        /// <summary>
        /// Writes every setting back under the same names the constructors read, so a later
        /// constructor on the same subkey sees these values.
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
        /// Persists only the value matching Key; any other ConfigKey value writes nothing.
        /// </summary>
        public void SaveKey(ConfigKey Key)
        {
            switch (Key)
            {
                case ConfigKey.UseCrl:
                    _Config.Write("_useCrl", _useCrl);
                    break;
                case ConfigKey.UseTsa:
                    _Config.Write("_useTsa", _useTsa);
                    break;
                case ConfigKey.UseProxy:
                    _Config.Write("_useProxy", _useProxy);
                    break;
                case ConfigKey.TsaUrl:
                    _Config.Write("_urlTSA", _tsaUrl);
                    break;
                case ConfigKey.CRLUrl:
                    _Config.Write("_urlCRL", _crlUrl);
                    break;
                case ConfigKey.ProxyServer:
                    _Config.Write("_proxyServer", _proxyServer);
                    break;
                case ConfigKey.ProxyUser:
                    _Config.Write("_proxyUser", _proxyUser);
                    break;
                case ConfigKey.ProxyPassword:
                    _Config.Write("_proxyPassword", _proxyPass);
                    break;
                case ConfigKey.ProxyPort:
                    _Config.Write("_proxyPort", _proxyPort);
                    break;
                case ConfigKey.License:
                    _Config.Write("License", _license);
                    break;
                case ConfigKey.vSignPath:
                    _Config.Write("vSignPath", _vSignPath);
                    break;
                default:
                    break;
            }
        } 
        #endregion

        #region Static checking method
        /// <summary>
        /// Returns 0 when CRL use is off, or when the URL is set and reachable. Returns 1 when it
        /// is on but no URL is set, and 2 when VELTARAUtiles.IsUrlAvailable reports the URL
        /// unavailable.
        /// </summary>
        public int KiemtraCauHinhCrl()
        {
            if (_useCrl)
            {
                if (string.IsNullOrEmpty(_crlUrl)) return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_crlUrl)) return 2;
            }
            return 0;
        }

        /// <summary>
        /// Same 0/1/2 scheme as KiemtraCauHinhCrl, applied to the TSA flag and URL.
        /// </summary>
        public int KiemtraCauHinhTsa()
        {
            if (_useTsa)
            {
                if (string.IsNullOrEmpty(_tsaUrl)) return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_tsaUrl)) return 2;
            }
            return 0;
        }

        /// <summary>
        /// 1 means proxy use is on but no server is configured; 2 means VELTARAUtiles.ProxyTesting
        /// rejected the proxy. Proxy is read twice here, so two separate WebProxy objects are
        /// built.
        /// </summary>
        public int KiemtraCauHinhProxy()
        {
            if (_useProxy)
            {
                if (Proxy == null) return 1;
                if (!VELTARAUtiles.ProxyTesting(Proxy)) return 2;
            }
            return 0;
        }

        /// <summary>
        /// Reports whether one fixed URL passes the availability check in VELTARAUtiles.
        /// </summary>
        public static bool KiemtraKetNoiMang()
        {
            if (!VELTARAUtiles.IsUrlAvailable("http://ca.example")) return false;
            return true;
        }

        /// <summary>
        /// Compares the running executable's full path with the stored vSignPath, ignoring case. On
        /// a mismatch it stores the executable's folder plus vSign.exe. Running D:\Tools\Other.exe
        /// therefore stores D:\Tools\vSign.exe, which differs again on the next run.
        /// </summary>
        public static void CheckingFirstRun()
        {
            string _path = Application.ExecutablePath;
            // Opens the key through the subkey constructor, so the port is not normalised here;
            // only vSignPath is saved back.
            VELTARAConfig _cg = new VELTARAConfig(@"Software\vSign");
            if (!_path.Equals(_cg.vSignPath, StringComparison.InvariantCultureIgnoreCase))
            {
                _cg.vSignPath = string.Format("{0}\\vSign.exe", Path.GetDirectoryName(_path));
                _cg.SaveKey(ConfigKey.vSignPath);
            }
        } 
        #endregion
    }
}
