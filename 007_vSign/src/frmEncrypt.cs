/*
 * Adds a recipient step to the signing dialog. The constructor fills a checked list with
 * data-encipherment certificates from the personal and address-book stores. The overridden Process
 * first signs into a temporary file through the base class. It then wraps that file's bytes as CMS
 * enveloped data for every checked recipient and writes the result to the chosen output with the
 * .p7m extension. EncryptedFilePath and CertsList are set only after the write succeeds.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;

namespace vSign
{
    /// <summary>
    /// Signs files as frmSign does, then encrypts the signed file as PKCS#7 enveloped data for the
    /// recipients chosen from the stores.
    /// </summary>
    public class frmEncrypt : frmSign
    {
        private CheckedListBox lstRecipients;

        public string EncryptedFilePath { get; private set; }
        public List<XCert2> CertsList { get; private set; }

        public frmEncrypt()
        {
            this.Text = "Ký số/bảo mật";
            AddLabel(this, "Người nhận được phép giải mã:", bottom);
            lstRecipients = new CheckedListBox();
            lstRecipients.CheckOnClick = true;
            lstRecipients.Location = new Point(12, bottom + 20);
            lstRecipients.Size = new Size(440, 80);
            this.Controls.Add(lstRecipients);
            foreach (StoreName storeName in new[] { StoreName.My, StoreName.AddressBook })
            {
                // A throwaway combo box lets the shared FillCertificates filter be reused, and its
                // items are then copied into the checked list; privateKey is false because a
                // recipient needs only a public key.
                ComboBox certs = new ComboBox();
                FillCertificates(certs, storeName, X509KeyUsageFlags.DataEncipherment, false);
                foreach (object cert in certs.Items)
                    lstRecipients.Items.Add(cert);
            }
            bottom += 110;
            AddOkCancel("Ký số/bảo mật");
        }

        protected override string OutputExtension
        {
            get { return ".p7m"; }
        }

        internal override void Process(List<string> files, XCert2 cert, string output)
        {
            List<XCert2> recipients = new List<XCert2>();
            foreach (XCert2 recipient in lstRecipients.CheckedItems)
                recipients.Add(recipient);
            // Recipients are checked before signing, so an empty selection fails without writing
            // any file.
            if (recipients.Count == 0)
                throw new System.Exception("Chưa chọn người nhận.");
            string signedPath = Path.GetTempFileName();
            try
            {
                base.Process(files, cert, signedPath);
                CmsEnvelopedDataGenerator envelope = new CmsEnvelopedDataGenerator();
                foreach (XCert2 recipient in recipients)
                    envelope.AddKeyTransRecipient(DotNetUtilities.FromX509Certificate(recipient.Certificate));
                File.WriteAllBytes(output, envelope.Generate(new CmsProcessableByteArray(File.ReadAllBytes(signedPath)),
                    CmsEnvelopedGenerator.DesEde3Cbc).GetEncoded());
            }
            finally
            {
                // The signed intermediate file is deleted whether or not enveloping succeeds.
                File.Delete(signedPath);
            }
            EncryptedFilePath = output;
            CertsList = recipients;
        }
    }
}
