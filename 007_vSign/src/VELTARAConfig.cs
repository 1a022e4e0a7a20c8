/*
 * Holds the signing application's settings (timestamp and revocation-list URLs with their on/off
 * flags, proxy details, license text and the executable path), loaded from a registry subkey
 * through XRegistry when an instance is constructed. Properties change only the in-memory fields.
 * Nothing reaches the registry until SaveAll writes every value or SaveKey writes one chosen
 * value, both using the value names the constructors read. The Kiemtra methods check the loaded
 * settings and return numeric codes, and the static helpers probe connectivity and record the
 * executable location.
 */
using System;
using Microsoft.Win32;
using System.Net;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using VELTARA.Pki;
using SecureBlackbox.XMLSecurity;

namespace vSign
{
    #region Thêm Config

    public class VELTARAConfig
    {
        private string _tsaUrl;
        private bool _useTsa;
        private string _crlUrl;
        private bool _useCrl;
        private bool _useProxy;
        private string _proxyUser;
        private string _proxyPass;
        private string _proxyServer;
        private string _proxyPort;
        private string _license;
        private string _vSignPath;
        /// <summary>
        /// Registry wrapper bound to the subkey given at construction; every Read and Write here
        /// goes through it, so a saved value goes to the subkey it was loaded from.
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
        /// Built fresh on each read from the current fields rather than stored. Returns null when
        /// no server is set, an empty or unparsable port leaves the port at 0, and credentials are
        /// attached only when both user name and password are non-empty.
        /// </summary>
        public System.Net.WebProxy Proxy
        {
            get
            {
                if (string.IsNullOrEmpty(ProxyServer))
                    return null;

                int port = 0;
                int.TryParse(ProxyPort, out port);
                System.Net.WebProxy prox = new System.Net.WebProxy(ProxyServer, port);
                if (!string.IsNullOrEmpty(ProxyUser) && !string.IsNullOrEmpty(ProxyPassword))
                {
                    prox.Credentials = new NetworkCredential(ProxyUser, ProxyPassword);
                }
                return prox;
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
        /// <summary>
        /// Lấy license hiện có trong máy lên, trả về chuỗi chuẩn Bxxx-6xxx-Zxxx-Hxxx
        /// </summary>
        public string License
        {
            // Null is mapped to an empty string, so callers never get null from this getter.
            get { return !string.IsNullOrEmpty(_license) ? _license : string.Empty; }
            set { _license = value; }
        }

        #endregion

        /// <summary>
        /// Khởi tạo object chứa các cấu hình
        /// </summary>
        public VELTARAConfig()
        {
            _Config = new XRegistry(@"SOFTWARE\vSign");

            // A flag is true only when the stored text equals "true" in any letter case: "True"
            // gives true, while "1", "yes" or an empty value give false.
            _useCrl = !string.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true";
            _useTsa = !string.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true";
            _useProxy = !string.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true";

            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");
            
            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");
            _proxyServer = _Config.Read("_proxyServer");
            // Only a numeric port is kept, and it is stored in its parsed form: "8080" stays
            // "8080", " 08" becomes "8", and "abc" leaves the port null.
            int port = 0;
            if (int.TryParse(_Config.Read("_proxyPort"), out port))
                _proxyPort = port.ToString();
            else
                _proxyPort = null;

            _vSignPath = _Config.Read("vSignPath");

            _license = _Config.Read("License");
        }
        /// <summary>
        /// Loads the same way as the default constructor but from a caller-chosen subkey, and keeps
        /// the port text exactly as stored, without the numeric check.
        /// </summary>
        public VELTARAConfig(string SubKey)
        {
            _Config = new XRegistry(SubKey);

            _useCrl = !string.IsNullOrEmpty(_Config.Read("_useCrl")) && _Config.Read("_useCrl").ToLower() == "true";
            _useTsa = !string.IsNullOrEmpty(_Config.Read("_useTsa")) && _Config.Read("_useTsa").ToLower() == "true";
            _useProxy = !string.IsNullOrEmpty(_Config.Read("_useProxy")) && _Config.Read("_useProxy").ToLower() == "true";

            _tsaUrl = _Config.Read("_urlTSA");
            _crlUrl = _Config.Read("_urlCRL");

            _proxyUser = _Config.Read("_proxyUser");
            _proxyPass = _Config.Read("_proxyPassword");
            _proxyServer = _Config.Read("_proxyServer");
            _proxyPort = _Config.Read("_proxyPort");

            _vSignPath = _Config.Read("vSignPath");

            _license = _Config.Read("License");
        }
        /// <summary>
        /// Writes all eleven settings back, including unchanged ones.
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
        /// Writes only the value named by Key and leaves the rest of the subkey untouched; an enum
        /// value not listed below writes nothing.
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
            }
        }

        /// <summary>
        /// Returns 0 when CRL use is off or the URL is reachable, 1 when it is on but no URL is
        /// set, and 2 when VELTARAUtiles reports the URL unavailable. The empty check runs first,
        /// so no probe is made with an empty URL.
        /// </summary>
        public int KiemtraCauHinhCrl()
        {
            if (_useCrl)
            {
                if (string.IsNullOrEmpty(_crlUrl))
                    return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_crlUrl))
                    return 2;
            }
            return 0;
        }
        /// <summary>
        /// Same codes as the CRL check, applied to the timestamp server URL.
        /// </summary>
        public int KiemtraCauHinhTsa()
        {
            if (_useTsa)
            {
                if (string.IsNullOrEmpty(_tsaUrl))
                    return 1;
                if (!VELTARAUtiles.IsUrlAvailable(_tsaUrl))
                    return 2;
            }
            return 0;
        }
        public int KiemtraCauHinhProxy() // Hàng 1: Lỗi sót - hàng 2: lỗi kết nối
        {
            if (_useProxy)
            {
                // Proxy is null only when the server name is empty, so code 1 means no server;
                // code 2 comes from testing the server name alone. With proxy use off the result
                // is 0 whatever the fields hold.
                if (Proxy == null)
                    return 1;
                if (!VELTARAUtiles.ProxyTesting(_proxyServer))
                    return 2;
            }
            return 0;
        }
        
        public static bool KiemtraKetNoiMang()
        {
            // Network access is judged by whether this one fixed public address answers.
            if (!VELTARAUtiles.IsUrlAvailable("http://ca.gov.vn"))
                return false;
            return true;
        }

        /// <summary>
        /// Cập nhật lại vSign path vào registry trong lần đầu chạy, để tiện update
        /// </summary>
        public static void CheckingFirstRun()
        {
            string exepath = Application.ExecutablePath;
            // Only vSignPath is written back, through SaveKey, so other settings under this subkey
            // are left as they are.
            VELTARAConfig CauHinh = new VELTARAConfig(@"Software\vSign");
            // The comparison ignores case. The value written always ends in vSign.exe, whatever
            // the running file is called; for example, an executable in C:\Apps gives
            // C:\Apps\vSign.exe. So later runs match only when the executable carries that name.
            if(!(exepath.Equals(CauHinh.vSignPath, StringComparison.InvariantCultureIgnoreCase)))
            {
                CauHinh.vSignPath = string.Format(@"{0}\vSign.exe", System.IO.Path.GetDirectoryName(exepath));
                CauHinh.SaveKey(ConfigKey.vSignPath);
            }
        }
    }
    #endregion
}
