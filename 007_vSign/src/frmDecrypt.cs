using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using DevExpress.XtraEditors;

namespace vSign
{
    public class frmDecrypt : XtraForm
    {
        public int Tinhtrangxacthuc { get; private set; }
        public List<string> DecryptedFiles { get; private set; }
        public XCert2 DecryptedCert { get; private set; }
        public X509Certificate2 SignedCert { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public X509Certificate2 TsaCert { get; private set; }
        public string TsaOrg { get; private set; }
        public DateTime SigningTime { get; private set; }

        public void DeleteTemp()
        {
        }
    }
}
