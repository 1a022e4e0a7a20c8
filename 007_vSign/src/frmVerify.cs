using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using DevExpress.XtraEditors;

namespace vSign
{
    public class frmVerify : XtraForm
    {
        public int Tinhtrangxacthuc { get; private set; }
        public string VerifiedFile { get; private set; }
        public List<string> FilesList { get; private set; }
        public X509Certificate2 SignedCertificate { get; private set; }
        public DateTime TimeStamp { get; private set; }
        public X509Certificate2 TspCertificate { get; private set; }
        public string TsaOrganization { get; private set; }
        public DateTime SigningTime { get; private set; }

        public void DeleteTemp()
        {
        }
    }
}
