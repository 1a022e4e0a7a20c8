using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace vSign
{
    public class frmEncrypt : XtraForm
    {
        public List<string> FilesList { get; private set; }
        public string EncryptedFilePath { get; private set; }
        public XCert2 SignedCertificate { get; private set; }
        public List<XCert2> CertsList { get; private set; }
    }
}
