using System.Collections.Generic;
using DevExpress.XtraEditors;

namespace vSign
{
    public class frmSign : XtraForm
    {
        public List<string> FilesList { get; private set; }
        public string SignedFilePath { get; private set; }
        public XCert2 SignedCertificate { get; private set; }
    }
}
