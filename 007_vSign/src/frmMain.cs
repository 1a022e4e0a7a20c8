/*
 * Drives the main window, where each of four operations (frmSign, frmVerify, frmEncrypt,
 * frmDecrypt) runs in its own modal dialog. When a dialog returns OK, lstMain is rewritten as a
 * report built from that dialog's public results. Nav bar links, ribbon buttons and the first
 * Activated event all go through the same LinkClicked handlers, passing null sender and arguments.
 * The verify and decrypt dialogs stay in verifyFrm and decryptFrm after they close, so the save
 * button can copy their output and DeleteTemp can run when a new verify or decrypt starts or when
 * the window closes. Report rows carry meaning through ImageIndex: 1 is a file, 0 a certificate
 * whose Tag holds an XCert, 2 a section heading, and lstMain_DoubleClick dispatches on these
 * values. A certificate view lists, searches, imports and deletes entries in the current user's My
 * and AddressBook stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

using System.Runtime.InteropServices.ComTypes;
using System.IO;
using VELTARA.Pki;
using System.Xml.Schema;
using SBCustomCertStorage;
using SBUtils;
using SBX509;
using System.ComponentModel;



namespace vSign
{
    public partial class frmMain : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        
        public frmMain()
        {
            InitializeComponent();
            // Pins the hosted TextBox to at least 160 pixels wide, the same width the designer
            // gives tool_txtbox, so layout of the search strip cannot make the field narrower.
            tool_txtbox.TextBox.MinimumSize = new System.Drawing.Size(160, 0);
        }
        /// <summary>
        /// Resets lstMain to the introductory text. Clear drops columns as well as items, so the
        /// single column is added again before any row, and its header uses image 5. These rows
        /// have no ImageIndex or Tag, so double-clicking them matches none of the cases in
        /// lstMain_DoubleClick and does nothing.
        /// </summary>
        void Wellcome()
        {
            lstMain.Clear();
            lstMain.Columns.Add("ColnGioiThieu", "Giới thiệu", (550), HorizontalAlignment.Left, 5);
            ListViewItem item = null;
            item = new ListViewItem("Các chức năng chính của chương trình");
            lstMain.Items.Add(item);
            item = new ListViewItem("1.Ký số");
            lstMain.Items.Add(item);
            item = new ListViewItem("  Chức năng này dùng để ký tài liệu điện tử sử dụng chứng thư số.");
            lstMain.Items.Add(item);
            item = new ListViewItem("2.Xác thực chữ ký");
            lstMain.Items.Add(item);
            item = new ListViewItem("  Chức năng này dùng để kiểm tra tính toàn vẹn của dữ liệu đã ký.");
            lstMain.Items.Add(item);
            item = new ListViewItem("3.Ký số/bảo mật");
            lstMain.Items.Add(item);
            item = new ListViewItem("  Chức năng này thực hiện ký số và mã hóa dữ liệu được ký.");
            lstMain.Items.Add(item);
            item = new ListViewItem("4.Xác thực chữ ký/giải mã");
            lstMain.Items.Add(item);
            item = new ListViewItem("  Chức năng này thực hiện việc giải mã dữ liệu và xác thực tài liệu.");
            lstMain.Items.Add(item);
            item = new ListViewItem("5.Danh sách");
            lstMain.Items.Add(item);
            item = new ListViewItem("  Chức năng này sử dụng để quản lý danh sách chứng thư số.");
            lstMain.Items.Add(item);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
           
            // The intro list is filled before the skin is chosen. The skin is set on the default
            // look and feel, so it reaches every control that follows the default rather than this
            // form alone.
            Wellcome();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Black");
          

        }

        /// <summary>
        /// Runs the sign/encrypt dialog. On OK it replaces lstMain with a report of the success
        /// line, the input files, the output path, the signer and then each recipient certificate.
        /// On any other result the list keeps what it showed before and only the status caption is
        /// reset. sender and e are never read, which is why the ribbon and Activated handlers can
        /// pass null.
        /// </summary>
        private void navBarSignEnc_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Both bottom strips belong to other views, one for saving output files and one for
            // certificate search, so both are hidden while this report is shown.
            toolStripSearchCerts.Visible = false;
            toolStripSaveFiles.Visible = false;

            barState.Caption = "Đang thực hiện ký số/bảo mật.....";
            // DoEvents lets the status bar repaint with the new caption before the modal dialog
            // blocks this handler.
            Application.DoEvents();
            frmEncrypt frm = new frmEncrypt();
            Font fBoldTimeStamp = new Font(new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif), 10f, System.Drawing.FontStyle.Bold);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Setting TopMost and then clearing it raises the main window above other windows
                // once the dialog has closed, without leaving it permanently on top.
                this.TopMost = true;
                this.TopMost = false;

                // ListView.Clear removes columns as well as items, so a fresh column is added
                // before any row. Its header shows image 6.
                lstMain.Clear();
                lstMain.Items.Clear();
                lstMain.Clear();
                lstMain.Columns.Add("kqkysobaomat", "Kết quả ký số/bảo mật", (550), HorizontalAlignment.Left, 6);
                ListViewItem item = null;

                item = new ListViewItem("Quá trình ký số/bảo mật thành công !");
                item.Font = fBoldTimeStamp;
                // Image 3 marks a status line. It is not one of the values lstMain_DoubleClick
                // acts on.
                item.ImageIndex = 3;
                lstMain.Items.Add(item); 

                item = new ListViewItem();
                lstMain.Items.Add(item); 
                item = new ListViewItem("Danh sách tệp được ký số/bảo mật:");
                item.ImageIndex = 2;
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
                // Null entries in FilesList are skipped. Each path is shown in full with an empty
                // ToolTipText, so a double-click passes the row text straight to Process.Start.
                foreach (string filePath in frm.FilesList)
                {
                    if (filePath != null)
                    {
                        item = new ListViewItem(filePath);
                        item.ImageIndex = 1;
                        lstMain.Items.Add(item);
                    }
                }
                item = new ListViewItem();
                lstMain.Items.Add(item);

                 item = new ListViewItem("Đường dẫn tệp đã được ký số/bảo mật: ");
                 item.ImageIndex = 2;
                 item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
                item = new ListViewItem(frm.EncryptedFilePath);
                item.ImageIndex = 1;
                lstMain.Items.Add(item);
                item = new ListViewItem();
                lstMain.Items.Add(item);

                item = new ListViewItem("Chủ sở hữu chứng thư số ký:");
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
                // The signer's X509Certificate2 is converted into a TElX509Certificate and wrapped
                // in an XCert. Image 0 plus that XCert in Tag is what lets a double-click open
                // frmCertInfo for this row.
                TElX509Certificate xt = new TElX509Certificate();
                xt.FromX509Certificate2(frm.SignedCertificate.Certificate);
                XCert cert = new XCert(xt);
                item = new ListViewItem(cert.ToString());
                item.Tag = cert;
                item.ImageIndex = 0;
                lstMain.Items.Add(item);
                item = new ListViewItem();
                lstMain.Items.Add(item);
                
                item = new ListViewItem("Danh sách chủ sở hữu chứng thư số được phép giải mã:");
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
               
                // One row per recipient certificate. The row text comes from XCert2.ToString,
                // while the Tag holds a new XCert built from the same certificate, which is the
                // type the double-click handler casts to.
                foreach (XCert2 f in frm.CertsList)
                {
                    xt = new TElX509Certificate();
                    xt.FromX509Certificate2(f.Certificate);
                    cert = new XCert(xt);
                    item = new ListViewItem(f.ToString());
                    item.Tag = cert;
                    item.ImageIndex = 0;
                    lstMain.Items.Add(item);
                }
            }
            // The caption is reset whether or not the dialog returned OK.
            barState.Caption = ".....";
        }

        /// <summary>
        /// Runs the verify/decrypt dialog and reports its outcome. Unlike the sign handlers, the
        /// list is cleared before the dialog opens, so a cancelled dialog leaves only the error
        /// line. The new frmDecrypt stays in decryptFrm after it closes, because the save button
        /// later copies its DecryptedFiles and DeleteTemp is called on it later.
        /// </summary>
        private void navBarVerifyDecrypt_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Any dialog left from an earlier verify or decrypt has its temporary files deleted
            // and its reference dropped. After this block verifyFrm is null on every path, so the
            // save button works on this run's decryptFrm.
            try
            {
                if (verifyFrm != null)
                {
                    verifyFrm.DeleteTemp();
                    verifyFrm = null;
                }
                if (decryptFrm != null)
                {

                    decryptFrm.DeleteTemp();
                    decryptFrm = null;
                }
            }
            catch
            {
                // If DeleteTemp throws, both references are still dropped, so the dialog that
                // failed is not tried again here or on closing.
                verifyFrm = null;
                decryptFrm = null;
            }
            toolStripSearchCerts.Visible = false;
            toolStripSaveFiles.Visible = false;
            barState.Caption = "Đang thực hiện giải mã/kiểm tra chữ ký .....";
            Font fBoldTimeStamp = new Font(new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif), 10f, System.Drawing.FontStyle.Bold);

            lstMain.Clear();
            lstMain.Items.Clear();
            lstMain.Clear();
            lstMain.Columns.Add("kqgiaimaxacthuc", "Kết quả giải mã/kiểm tra chữ ký", (550), HorizontalAlignment.Left, 6);
            ListViewItem item = null;
            Application.DoEvents();
            decryptFrm = new frmDecrypt();
            if (decryptFrm.ShowDialog() == DialogResult.OK)
            {
                this.TopMost = true;
                this.TopMost = false;
                // The row is added as a success line first and then rewritten in place from
                // Tinhtrangxacthuc. A value of -1 gives the failure text and 1 the
                // insufficient-information text, both with image 7. Any other value keeps the
                // success text and image 3.
                item = new ListViewItem("Quá trình giải mã/kiểm tra chữ ký thành công !");
                item.Font = fBoldTimeStamp;
                item.ImageIndex = 3;
                lstMain.Items.Add(item); 
                if (((frmDecrypt)decryptFrm).Tinhtrangxacthuc == -1)
                {
                    item.SubItems[0].Text = " Quá trình giải mã/kiểm tra chữ ký không thành công!";
                    item.ImageIndex = 7;
                }
                else if (((frmDecrypt)decryptFrm).Tinhtrangxacthuc == 1)
                {
                    item.SubItems[0].Text = " Không đủ thông tin xác thực chữ ký!";
                    item.ImageIndex = 7;
                }
                // An exception while building the details, such as a null certificate or file
                // list, silently ends the report at that row. The save strip is shown only as the
                // last step of this block, so it appears only when every row was added.
                try
                {
                    item = new ListViewItem();
                    lstMain.Items.Add(item);
                    item = new ListViewItem("Danh sách tệp đã được giải mã:");
                    item.ImageIndex = 2;
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    FileInfo fi;
                    // Decrypted files are shown by name only, with the directory in ToolTipText.
                    // lstMain_DoubleClick joins the two with a backslash to open the file.
                    foreach (string f in ((frmDecrypt)decryptFrm).DecryptedFiles)
                    {
                        fi = new FileInfo(f);
                        item = new ListViewItem(fi.Name);
                        item.ImageIndex = 1;
                        item.ToolTipText = fi.DirectoryName;
                        lstMain.Items.Add(item);
                    }
                    item = new ListViewItem();
                    lstMain.Items.Add(item);
                    item = new ListViewItem("Chủ sở hữu chứng thư số đã giải mã:");
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    TElX509Certificate x1 = new TElX509Certificate();
                    x1.FromX509Certificate2(((frmDecrypt)decryptFrm).DecryptedCert.Certificate);
                    XCert cert1 = new XCert(x1);
                    item = new ListViewItem(((frmDecrypt)decryptFrm).DecryptedCert.ToString());
                    item.ImageIndex = 0;
                    item.Tag = cert1;
                    lstMain.Items.Add(item);
                    item = new ListViewItem();
                    lstMain.Items.Add(item);
                    item = new ListViewItem("Chủ sở hữu chứng thư số ký:");
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    x1 = new TElX509Certificate();
                    x1.FromX509Certificate2(((frmDecrypt)decryptFrm).SignedCert);
                    cert1 = new XCert(x1);
                    item = new ListViewItem(cert1.ToString());
                    item.ImageIndex = 0;
                    item.Tag = cert1;
                    lstMain.Items.Add(item);
                    item = new ListViewItem();
                    lstMain.Items.Add(item);

                    item = new ListViewItem("Thời gian ký:");
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);

                    string time;
                    // DateTime.MinValue stands for no timestamp. With a timestamp, the report
                    // shows its time plus the TSA certificate and organisation; without one, it
                    // shows only SigningTime.
                    if (((frmDecrypt)decryptFrm).TimeStamp != DateTime.MinValue)
                    {
                        // A, B and Z are not format specifiers here, so they pass through as
                        // literals and are then swapped for Vietnamese words. Example: 14:05:09 on
                        // 3 July 2021 formats as "14:05:09 A 03 B  7 Z 2021" and becomes "14:05:09
                        // ngày 03 tháng  7 năm 2021 (Giờ Việt Nam)". The value is formatted as
                        // stored, with no time zone conversion before the fixed suffix.
                        time = ((frmDecrypt)decryptFrm).TimeStamp.ToString("HH:mm:ss A dd B  M Z yyyy") + " (Giờ Việt Nam)";
                        time = time.Replace("A", "ngày");
                        time = time.Replace("B", "tháng");
                        time = time.Replace("Z", "năm");
                        item = new ListViewItem(time);
                        lstMain.Items.Add(item);
                        item = new ListViewItem("Máy chủ cung cấp dấu thời gian:");
                        item.Font = fBoldTimeStamp;
                        lstMain.Items.Add(item);
                        x1 = new TElX509Certificate();
                        x1.FromX509Certificate2(((frmDecrypt)decryptFrm).TsaCert);
                        cert1 = new XCert(x1);
                        item = new ListViewItem(cert1.ToString());
                        item.Tag = cert1;
                        item.ImageIndex = 0;
                        lstMain.Items.Add(item);
                        item = new ListViewItem("Cơ quan quản lý: " + ((frmDecrypt)decryptFrm).TsaOrg);
                        item.Font = fBoldTimeStamp;
                        lstMain.Items.Add(item);
                    }
                    else
                    {
                        time = ((frmDecrypt)decryptFrm).SigningTime.ToString("HH:mm:ss A dd B M Z yyyy") + " (Giờ Việt Nam)";
                        time = time.Replace("A", "ngày");
                        time = time.Replace("B", "tháng");
                        time = time.Replace("Z", "năm");
                        item = new ListViewItem(time);
                        lstMain.Items.Add(item);
                    }
                    // Reached only when every detail row was built. It lets the user copy the
                    // decrypted files to a folder.
                    toolStripSaveFiles.Visible = true;
                    toolStripbtnSaveFiles.Enabled = true;
                }
                catch
                    {
                    }
               
            }
            else
            {
                // Any result other than OK, including a plain cancel, is reported as an error with
                // image 4.
                item = new ListViewItem("Quá trình giải mã/kiểm tra chữ ký lỗi!"); 
                item.Font = fBoldTimeStamp;
                item.ImageIndex = 4;
                lstMain.Items.Add(item);
            }
            barState.Caption = ".....";
        }

        /// <summary>
        /// Same flow as navBarVerifyDecrypt, but with frmVerify. The finished dialog stays in
        /// verifyFrm for the save button and for DeleteTemp.
        /// </summary>
        private void navBarVerify_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
             // The catch here leaves the references untouched. If DeleteTemp throws on verifyFrm,
             // that field is overwritten below anyway, and decryptFrm keeps its earlier dialog,
             // which FormClosing tries again.
             try
            {
                if (verifyFrm != null)
                {
                    verifyFrm.DeleteTemp();
                    verifyFrm = null;
                }
                if (decryptFrm != null)
                {

                    decryptFrm.DeleteTemp();
                    decryptFrm = null;
                }
            }
            catch
            {
            }
            toolStripSearchCerts.Visible = false;
            toolStripSaveFiles.Visible = false;
            barState.Caption = "Đang thực hiện kiểm tra chữ ký .....";
            lstMain.Clear();
            lstMain.Items.Clear();
            lstMain.Clear();
            lstMain.Columns.Add("kqxacthuc", "Kết quả xác thực", (550), HorizontalAlignment.Left, 6);
            ListViewItem item = null;
            Application.DoEvents();
            verifyFrm = new frmVerify();
            Font fBoldTimeStamp = new Font(new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif), 10f, System.Drawing.FontStyle.Bold);

            if (verifyFrm.ShowDialog() == DialogResult.OK)
            {
                this.TopMost = true;
                this.TopMost = false;
                item = new ListViewItem("Quá trình xác thực thành công!"); 
                item.Font = fBoldTimeStamp;
                item.ImageIndex = 3;
                lstMain.Items.Add(item); 
                // A value of -1 shows the failure text with image 4, and 1 shows the
                // insufficient-information text with image 7. Any other value keeps the success
                // line.
                if (((frmVerify)verifyFrm).Tinhtrangxacthuc == -1)
                {
                    item.SubItems[0].Text = "Quá trình xác thực không thành công!";
                    item.ImageIndex = 4;
                }
                else if (((frmVerify)verifyFrm).Tinhtrangxacthuc == 1)
                {
                    item.SubItems[0].Text = "Không đủ thông tin xác thực chữ ký!";
                    item.ImageIndex = 7;
                }

                try
                {
                    item = new ListViewItem(); 
                    lstMain.Items.Add(item); 
                    item = new ListViewItem("Đường dẫn tệp chứa chữ ký:");
                    item.ImageIndex = 2;
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    // VerifiedFile is shown in full with no ToolTipText, so a double-click opens
                    // it directly by that text.
                    item = new ListViewItem(((frmVerify)verifyFrm).VerifiedFile);
                    item.ImageIndex = 1;
                    lstMain.Items.Add(item);
                    item = new ListViewItem();
                    lstMain.Items.Add(item);
                    item = new ListViewItem("Danh sách tệp đã được ký số:");
                    item.ImageIndex = 2;
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    FileInfo fi;
                    // Signed files are listed by name with the directory in ToolTipText, and the
                    // double-click handler joins the two again.
                    foreach (string f in ((frmVerify)verifyFrm).FilesList)
                    {
                        fi = new FileInfo(f);
                        item = new ListViewItem(fi.Name);
                        item.ImageIndex = 1;
                        item.ToolTipText = fi.DirectoryName;
                        lstMain.Items.Add(item);
                    }
                    item = new ListViewItem();
                    lstMain.Items.Add(item);
                    item = new ListViewItem("Chủ sở hữu chứng thư số ký:");
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    TElX509Certificate x1 = new TElX509Certificate();
                    x1.FromX509Certificate2(((frmVerify)verifyFrm).SignedCertificate);
                    XCert cert1 = new XCert(x1);
                    item = new ListViewItem(cert1.ToString());
                    item.Tag = cert1;
                    item.ImageIndex = 0;
                    lstMain.Items.Add(item);
                    item = new ListViewItem();
                    lstMain.Items.Add(item);
                    item = new ListViewItem("Thời gian ký:");
                    item.Font = fBoldTimeStamp;
                    lstMain.Items.Add(item);
                    string time;
                    // A timestamp other than DateTime.MinValue selects the branch that also lists
                    // the TSP certificate and TsaOrganization. Otherwise SigningTime is shown
                    // alone, with the same A/B/Z replacement as in the decrypt report.
                    if (((frmVerify)verifyFrm).TimeStamp != DateTime.MinValue)
                    {
                        time = ((frmVerify)verifyFrm).TimeStamp.ToString("HH:mm:ss A dd B  M Z yyyy") + " (Giờ Việt Nam)";
                        time = time.Replace("A", "ngày");
                        time = time.Replace("B", "tháng");
                        time = time.Replace("Z", "năm");
                        item = new ListViewItem(time);
                        lstMain.Items.Add(item);
                        item = new ListViewItem("Máy chủ cung cấp dấu thời gian:");
                        item.Font = fBoldTimeStamp;
                        lstMain.Items.Add(item);
                        x1 = new TElX509Certificate();
                        x1.FromX509Certificate2(((frmVerify)verifyFrm).TspCertificate);
                        cert1 = new XCert(x1);
                        item = new ListViewItem(cert1.ToString());
                        item.Tag = cert1;
                        item.ImageIndex = 0;
                        lstMain.Items.Add(item);
                        item = new ListViewItem("Cơ quan quản lý: " + ((frmVerify)verifyFrm).TsaOrganization);
                        item.Font = fBoldTimeStamp;
                        lstMain.Items.Add(item);
                    }
                    else
                    {
                        time = ((frmVerify)verifyFrm).SigningTime.ToString("HH:mm:ss A dd B M Z yyyy") + " (Giờ Việt Nam)";
                        time = time.Replace("A", "ngày");
                        time = time.Replace("B", "tháng");
                        time = time.Replace("Z", "năm");
                        item = new ListViewItem(time);
                        lstMain.Items.Add(item);
                    }
                    // As in the decrypt report, the save strip appears only when the detail block
                    // finished without an exception.
                    toolStripSaveFiles.Visible = true;
                    toolStripbtnSaveFiles.Enabled = true;
                }
                catch
                    {
                    }
                
            }
            else
            {
                item = new ListViewItem(" Quá trình xác thực lỗi!"); 
                item.Font = fBoldTimeStamp;
                item.ImageIndex = 4;
                lstMain.Items.Add(item);
            }
            barState.Caption = ".....";
        }

        /// <summary>
        /// Shows the intro list first and then runs frmSign. On OK the list is replaced by the
        /// signing report, so a cancelled dialog leaves the intro rather than an older report.
        /// </summary>
        private void navBarSign_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
             Wellcome();
            toolStripSaveFiles.Visible = false;
            toolStripSearchCerts.Visible = false;
            barState.Caption = "Đang thực hiện ký số .....";
            Application.DoEvents();
            
            frmSign frm = new frmSign();
            Font fBoldTimeStamp = new Font(new FontFamily(System.Drawing.Text.GenericFontFamilies.SansSerif), 10f, System.Drawing.FontStyle.Bold);
            
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.TopMost = true;
                this.TopMost = false;
                lstMain.Clear();
                lstMain.Items.Clear();
                lstMain.Clear();
                lstMain.Columns.Add("kqkyso", "Kết quả ký số", (550), HorizontalAlignment.Left, 6);
                ListViewItem item = null;
                item = new ListViewItem("Quá trình ký số thành công!");
                item.ImageIndex = 3;
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);

                item = new ListViewItem();
                lstMain.Items.Add(item);

                item = new ListViewItem("Danh sách tệp đã được ký số:");
                item.ImageIndex = 2;
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
                // Null paths are skipped. Full paths with no ToolTipText open directly on
                // double-click.
                foreach (string filePath in frm.FilesList)
                {
                    if (filePath != null)
                    {
                        item = new ListViewItem(filePath);
                        item.ImageIndex = 1;
                        lstMain.Items.Add(item);
                    }
                }
                item = new ListViewItem();
                lstMain.Items.Add(item);
                item = new ListViewItem("Đường dẫn tệp chứa chữ ký:");
                item.ImageIndex = 2;
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
                // SignedFilePath is shown with image 1, so the signature file itself can be opened
                // by double-click.
                item = new ListViewItem(frm.SignedFilePath);
                item.ImageIndex = 1;
                lstMain.Items.Add(item);

                item = new ListViewItem();
                lstMain.Items.Add(item);

                item = new ListViewItem("Chủ sở hữu chứng thư số ký:");
                item.Font = fBoldTimeStamp;
                lstMain.Items.Add(item);
                // Same conversion as in the other reports: the signer becomes an XCert in Tag, and
                // image 0 lets a double-click open the certificate viewer.
                TElX509Certificate x = new TElX509Certificate();
                x.FromX509Certificate2(frm.SignedCertificate.Certificate);
                XCert cert = new XCert(x);

                item = new ListViewItem(cert.ToString());
                item.Tag = cert;
                item.ImageIndex = 0;
                lstMain.Items.Add(item);
            }
            barState.Caption = ".....";
        }

        /// <summary>
        /// Rebuilds lstMain as the certificate list, with the current user's My store first and
        /// AddressBook after it. A certificate present in both stores appears twice. Each row shows
        /// CommonName, Email and O, with image 0 and the XCert in Tag for the viewer. No try block
        /// surrounds this, so an exception from opening a store or converting a certificate reaches
        /// the caller.
        /// </summary>
        private void navBarCertMan_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // This is the only view that shows the search strip. The save strip is hidden because
            // there are no output files here.
            toolStripSearchCerts.Visible = true;
            toolStripSaveFiles.Visible = false;
            barState.Caption = "Danh sách chứng thư số.";
            Application.DoEvents();
            lstMain.Clear();
            // Assigns the same designer image list again. Image 0 marks each certificate row.
            lstMain.SmallImageList = imageListTree;
            lstMain.Columns.Add("Chủ sở hữu", 200, HorizontalAlignment.Left);
            lstMain.Columns.Add("Địa chỉ thư điện tử", 200, HorizontalAlignment.Left);
            lstMain.Columns.Add("Tên cơ quan", 150, HorizontalAlignment.Left);

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            foreach (X509Certificate2 cert in store.Certificates)
            {
                TElX509Certificate certx = new TElX509Certificate();
                certx.FromX509Certificate2(cert);
                XCert xcert = new XCert(certx);
                ListViewItem xitem = new ListViewItem(xcert.CommonName);
                // Tag carries the XCert that lstMain_DoubleClick passes, via its Cert, to
                // frmCertInfo.
                xitem.Tag = xcert;
                xitem.SubItems.Add(xcert.Email);
                xitem.SubItems.Add(xcert.O);
                xitem.ImageIndex = 0;
                lstMain.Items.Add(xitem);
            }
            // AddressBook entries are appended after the My entries with the same row layout.
            store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            foreach (X509Certificate2 cert in store.Certificates)
            {
                TElX509Certificate certx = new TElX509Certificate();
                certx.FromX509Certificate2(cert);
                XCert xcert = new XCert(certx);
                ListViewItem xitem = new ListViewItem(xcert.CommonName);
                xitem.Tag = xcert;
                xitem.SubItems.Add(xcert.Email);
                xitem.SubItems.Add(xcert.O);
                xitem.ImageIndex = 0;
                lstMain.Items.Add(xitem);
            }
        }

        private void barBtnConfig_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Opens the configuration dialog modally. Its result is not read.
            frmsConfig frm = new frmsConfig();
            frm.ShowDialog();
        }

        /// <summary>
        /// Deletes the temporary files of any verify or decrypt dialog still held. Exceptions are
        /// swallowed, so they never stop the window from closing.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (verifyFrm != null)
                {

                    verifyFrm.DeleteTemp();
                    verifyFrm = null;
                }
                if (decryptFrm != null)
                {

                    decryptFrm.DeleteTemp();
                    decryptFrm = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the output files of the last verify or decrypt into a folder the user picks.
        /// verifyFrm is checked first and decryptFrm only when verifyFrm is null; since each of
        /// those handlers clears the other reference, this is normally the most recent run. If
        /// verifyFrm is set but its list is empty, decryptFrm is not consulted and the empty-list
        /// error is shown.
        /// </summary>
        private void toolStripbtnSaveFiles_Click(object sender, EventArgs e)
        {
            List<string> filesList = null;
            if (verifyFrm != null)
            {
                if (((frmVerify)verifyFrm).FilesList.Count > 0)
                    filesList = ((frmVerify)verifyFrm).FilesList;
            }
            else if (decryptFrm != null)
            {

                if (((frmDecrypt)decryptFrm).DecryptedFiles.Count > 0)
                    filesList = ((frmDecrypt)decryptFrm).DecryptedFiles;
            }
            if (filesList == null)
            {
                MessageBox.Show("Quá trình lưu tệp không thể thực hiện.\r\nChi tiết: Danh sách tệp rỗng!", "vSign - Lỗi lưu tệp", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                FolderBrowserDialog fbDialog = new FolderBrowserDialog();
                fbDialog.Description = "Chọn thư mục lưu các tệp";
                fbDialog.RootFolder = Environment.SpecialFolder.Desktop;
                if (fbDialog.ShowDialog() == DialogResult.OK)
                {


                    string folder = fbDialog.SelectedPath;
                    try
                    {

                        int count = 0;
                        string path;
                        foreach (string f in filesList)
                        {
                            // The target is the source file name under the chosen folder. Two
                            // sources with the same name in different directories map to one
                            // target, so the second triggers the overwrite prompt.
                            path = string.Format("{0}\\{1}", folder, Path.GetFileName(f));
                            if (System.IO.File.Exists(path))
                            {
                                // Declining the overwrite skips that file without counting it.
                                if (MessageBox.Show(path + " đã tồn tại, bạn muốn ghi đè không?", "vSign - F", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation)
                                    == DialogResult.Yes)
                                {
                                    System.IO.File.Copy(f, path, true);
                                    count++;
                                }

                            }
                            else
                            {
                                System.IO.File.Copy(f, path, true);
                                count++;
                            }
                        }
                        // Example: with three files and one declined overwrite, count is 2, which
                        // is below 3, so the partial-save warning is shown instead of the success
                        // message.
                        if (count < filesList.Count)
                            MessageBox.Show("Một số tệp không được lưu vào thư mục:\r\n" + folder, "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        else
                            MessageBox.Show("Danh sách các tệp đã được lưu vào:\r\n" + folder, "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    catch
                    {
                        // An exception from any copy ends the loop. Files already copied stay in
                        // the folder.
                        MessageBox.Show("Không thể lưu danh sách tệp vào:\r\n" + folder, "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Each ribbon button forwards to the matching nav bar handler with null sender and
        /// arguments. Those handlers never read them, so both entry points behave the same.
        /// </summary>
        private void barBtnSign_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.navBarSign_LinkClicked(null, null);
        }

        private void barBtnVerify_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.navBarVerify_LinkClicked(null, null);
        }

        private void barBtnSignEnc_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            
             this.navBarSignEnc_LinkClicked(null, null);
        }

        private void barBtnVerifyDecrypt_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {

            this.navBarVerifyDecrypt_LinkClicked(null, null);
        }

        private void barBtnCertMan_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.navBarCertMan_LinkClicked(null, null);
        }

        /// <summary>
        /// Acts on every selected row and dispatches on the ImageIndex set by the report builders.
        /// Image 1 opens the file through the shell, 0 shows the XCert in Tag in frmCertInfo, and 2
        /// tries to open the directory part of the row text. Rows with any other image, such as
        /// status lines, do nothing, and the outer catch discards any error.
        /// </summary>
        private void lstMain_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                foreach (ListViewItem item in lstMain.Items)
                {
                    if (item.Selected && item.ImageIndex == 1)
                    {
                        try
                        {
                            // A non-empty ToolTipText holds the directory and the row text only
                            // the file name, as in the verify and decrypt reports. An empty one
                            // means the text is already a full path.
                            if (item.ToolTipText != "")
                                System.Diagnostics.Process.Start(item.ToolTipText + "\\" + item.SubItems[0].Text);
                            else
                                System.Diagnostics.Process.Start(item.SubItems[0].Text);
                        }
                        catch (System.ComponentModel.Win32Exception er)
                        {
                            // With native error code 1155 the same path is handed to
                            // _Global.OpenAs. Any other Win32 error is ignored.
                            if (er.NativeErrorCode == 1155)
                            {

                                if (item.ToolTipText != "")
                                    _Global.OpenAs(item.ToolTipText + "\\" + item.SubItems[0].Text);
                                else
                                    _Global.OpenAs(item.SubItems[0].Text);
                            }
                        }
                       
                         
                    }
                    else
                    {
                        if (item.Selected && item.ImageIndex == 0)
                        {
                            try
                            {
                                // If the Tag is not an XCert, x is null and the exception that
                                // follows is shown in the warning box.
                                XCert x = item.Tag as XCert;
                                TElX509Certificate cert = x.Cert;
                                frmCertInfo fi = new frmCertInfo(cert);
                                fi.ShowDialog();
                            }
                            catch (Exception er)
                            {
                                MessageBox.Show("Lỗi: " + er.Message, "vSign - F", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        if (item.Selected && item.ImageIndex == 2)
                        {
                            try
                            {
                                // FileInfo reads the row text as a path, and its DirectoryName is
                                // opened through the shell. Any failure is ignored.
                                FileInfo fi = new FileInfo(item.SubItems[0].Text);
                                System.Diagnostics.Process.Start(fi.DirectoryName);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void barBtnHelp_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                // Opens GCA01.pdf from the program's startup folder with the shell's associated
                // viewer. If the file or viewer is missing, the error is swallowed and nothing
                // appears.
                System.Diagnostics.Process.Start(string.Format("{0}\\GCA01.pdf", Application.StartupPath));
            }
            catch
            {
            }
        }

        /// <summary>
        /// After confirmation, removes from My and AddressBook every certificate whose CN equals
        /// the first column of any selected row, so several certificates sharing a name are all
        /// removed. The list is rebuilt afterwards in every case, including a No answer.
        /// Certificates that tsbtnAddCert placed in Root or CertificateAuthority are neither listed
        /// nor removed by this view.
        /// </summary>
        private void tsbtnDelCert_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Bạn muốn xóa chứng thư số không?", "vSign - F", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                try
                {
                    foreach (ListViewItem item in lstMain.SelectedItems)
                    {
                        X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                        store.Open(OpenFlags.ReadWrite);
                        // The loop runs over a separate collection built from store.Certificates,
                        // so Remove does not change the sequence being enumerated.
                        foreach (X509Certificate2 cert in new X509Certificate2Collection(store.Certificates))
                        {

                            XCert2 xcert = new XCert2(cert);
                            if (xcert.CN == item.SubItems[0].Text)
                                store.Remove(cert);
                        }
                        store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
                        store.Open(OpenFlags.ReadWrite);
                        foreach (X509Certificate2 cert in new X509Certificate2Collection(store.Certificates))
                        {

                            XCert2 xcert = new XCert2(cert);
                            if (xcert.CN == item.SubItems[0].Text)
                                store.Remove(cert);
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception ends the loop over the remaining selected rows. Removals
                    // already made stay in effect.
                    MessageBox.Show("Không xóa được chứng thư số!\r\nkhông thể truy cập kho chứng thư số", "vSign-F", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                   
                }
            }
            this.navBarCertMan_LinkClicked(null, null);
        }

        /// <summary>
        /// Imports the chosen certificate files into the current user's stores. Each file that
        /// fails adds a "path - reason" line, and one summary box is shown at the end. The wait
        /// cursor and status caption are restored in finally, including when the file dialog is
        /// cancelled.
        /// </summary>
        private void tsbtnAddCert_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                Application.DoEvents();
                StringBuilder strBuilder = new StringBuilder();
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Multiselect = true;
                openFileDialog1.Filter = "X509Certificate (*.crt, *.cer, *.pfx, *.p12)|*.crt;*.cer;*.pfx;*.p12";
                openFileDialog1.CheckFileExists = true;
                if (DialogResult.OK == openFileDialog1.ShowDialog())
                {
                    foreach (string filePath in openFileDialog1.FileNames)
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(filePath);
                            if (fileInfo.Exists)
                            {
                                X509Certificate2 x509cert = null;
                                X509Store store = null;
                                // The extension match is case-sensitive, so a file such as
                                // "cert.CER" falls to the default case and is reported as an
                                // invalid format.
                                switch (fileInfo.Extension)
                                {
                                    case ".crt":
                                    case ".cer":
                                        x509cert = new X509Certificate2(filePath);
                                        VELTARA.Pki.CertBase cb = new VELTARA.Pki.CertBase(x509cert);
                                        store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
                                        // For .crt and .cer the store is AddressBook by default.
                                        // When key usage includes CRL signing or certificate
                                        // signing, it becomes Root if the certificate is
                                        // self-signed and CertificateAuthority otherwise. A
                                        // self-signed certificate without either bit still goes to
                                        // AddressBook.
                                        if ((cb.KeyUsages & (X509KeyUsageFlags.CrlSign | X509KeyUsageFlags.KeyCertSign)) != 0)
                                        {
                                            if (cb.SelfSigned)
                                            {
                                                store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
                                            }
                                            else
                                            {
                                                store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
                                            }
                                        }
                                        store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite);
                                        store.Add(x509cert);
                                        store.Close();
                                        break;
                                    case ".pfx":
                                    case ".p12":
                                        // A .pfx or .p12 needs a password from InputBox.
                                        // Cancelling records the no-password error for this file
                                        // only, and the other files continue.
                                        InputBox ib = new InputBox();
                                        if (ib.ShowDialog() == DialogResult.OK)
                                        {
                                            try
                                            {
                                                x509cert = new X509Certificate2(filePath, ib.Password);
                                                store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
                                                store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite);
                                                store.Add(x509cert);
                                                store.Close();
                                            }
                                            catch (Exception)
                                            {
                                                // Any failure while loading, opening the store or
                                                // adding is reported as a wrong password, whatever
                                                // the actual cause.
                                                throw new Exception("Sai mật khẩu");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("Không nhập mật khẩu");
                                        }
                                        break;
                                    default:
                                        throw new Exception("Định dạng tệp không hợp lệ");
                                }


                            }
                            else
                                throw new Exception("Đường dẫn tệp không tồn tại");
                        }
                        catch (Exception ex)
                        {
                            // The exception message becomes this file's line in the summary, and
                            // the loop moves on to the next file.
                            strBuilder.Append(string.Format("{0} - {1}{2}", filePath, ex.Message, Environment.NewLine));
                        }
                    }
                    if (!string.IsNullOrEmpty(strBuilder.ToString()))
                    {
                        string msg = string.Format("Những tệp sau đây không import đươc:{0}{1}", Environment.NewLine, strBuilder.ToString());
                        MessageBox.Show(msg, "Import certificates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Thêm chứng thư số thành công!", "Import certificates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    // The list is refreshed so new entries appear, but that view reads only My and
                    // AddressBook.
                    this.navBarCertMan_LinkClicked(null, null);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                barState.Caption = ".....";
                
            }
        }

        /// <summary>
        /// Rebuilds the certificate list filtered by tool_txtbox, with the combo text choosing the
        /// field: Tên matches CommonName, Email matches Email, and Tất cả matches either. Matching
        /// is a case-insensitive substring test, because LastIndexOf returns -1 only when the text
        /// is absent. An empty search text therefore matches every certificate. Combo text other
        /// than these three matches no case and leaves the list unchanged.
        /// </summary>
        private void tsbtnSearch_Click(object sender, EventArgs e)
        {
           
            switch (tool_cbselect.Text)
            {
                case "Tên":
                    lstMain.Clear();
                    lstMain.SmallImageList = imageListTree;
                    lstMain.Columns.Add("Chủ sở hữu",200,HorizontalAlignment.Left);
                    lstMain.Columns.Add("Địa chỉ thư điện tử",150, HorizontalAlignment.Left);
                    lstMain.Columns.Add("Tên cơ quan",200,HorizontalAlignment.Left);
                    X509Store store1 = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store1.Open(OpenFlags.ReadWrite);
                    foreach (X509Certificate2 cert in store1.Certificates)
                    {
                       
                        TElX509Certificate cert1 = new TElX509Certificate();
                        cert1.FromX509Certificate2(cert);
                        XCert xcert = new XCert(cert1);
                        ListViewItem xitem = new ListViewItem(xcert.CommonName);
                        
                        // Example: the text "ple" matches CommonName "Example CA", because the
                        // lowered name contains "ple". A row is created for every certificate but
                        // added only on a match.
                        if (xcert.CommonName.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1)
                        {
                            xitem.Tag = xcert;
                            xitem.SubItems.Add(xcert.Email);
                            xitem.SubItems.Add(xcert.O);
                            xitem.ImageIndex = 0;
                            lstMain.Items.Add(xitem);
                        }
                    }
                    // Each store is closed after its pass before the next one is opened.
                    store1.Close();
                    store1 = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
                    store1.Open(OpenFlags.ReadWrite);
                    foreach (X509Certificate2 cert in store1.Certificates)
                    {

                        TElX509Certificate cert1 = new TElX509Certificate();
                        cert1.FromX509Certificate2(cert);
                        XCert xcert = new XCert(cert1);
                        ListViewItem xitem = new ListViewItem(xcert.CommonName);

                        if (xcert.CommonName.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1)
                        {
                            xitem.Tag = xcert;
                            xitem.SubItems.Add(xcert.Email);
                            xitem.SubItems.Add(xcert.O);
                            xitem.ImageIndex = 0;
                            lstMain.Items.Add(xitem);
                        }
                    }
                    store1.Close();
                    break;
                case "Email":
                    lstMain.Clear();
                    lstMain.SmallImageList = imageListTree;
                    lstMain.Columns.Add("Chủ sở hữu", 200, HorizontalAlignment.Left);
                    lstMain.Columns.Add("Địa chỉ thư điện tử", 150, HorizontalAlignment.Left);
                    lstMain.Columns.Add("Tên cơ quan", 200, HorizontalAlignment.Left);
                     store1 = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store1.Open(OpenFlags.ReadWrite);
                    foreach (X509Certificate2 cert in store1.Certificates)
                    {

                        TElX509Certificate cert1 = new TElX509Certificate();
                        cert1.FromX509Certificate2(cert);
                        XCert xcert = new XCert(cert1);
                        ListViewItem xitem = new ListViewItem(xcert.CommonName);

                        // Same test as the name branch, applied to the email field.
                        if (xcert.Email.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1)
                        {
                            xitem.Tag = xcert;
                            xitem.SubItems.Add(xcert.Email);
                            xitem.SubItems.Add(xcert.O);
                            xitem.ImageIndex = 0;
                            lstMain.Items.Add(xitem);
                        }
                    }
                    store1.Close();
                     store1 = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
                    store1.Open(OpenFlags.ReadWrite);
                    foreach (X509Certificate2 cert in store1.Certificates)
                    {

                        TElX509Certificate cert1 = new TElX509Certificate();
                        cert1.FromX509Certificate2(cert);
                        XCert xcert = new XCert(cert1);
                        ListViewItem xitem = new ListViewItem(xcert.CommonName);

                        if (xcert.Email.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1)
                        {
                            xitem.Tag = xcert;
                            xitem.SubItems.Add(xcert.Email);
                            xitem.SubItems.Add(xcert.O);
                            xitem.ImageIndex = 0;
                            lstMain.Items.Add(xitem);
                        }
                    }
                    store1.Close();
                    break;
                case "Tất cả":
                    lstMain.Clear();
                    lstMain.SmallImageList = imageListTree;
                    lstMain.Columns.Add("Chủ sở hữu", 200, HorizontalAlignment.Left);
                    lstMain.Columns.Add("Địa chỉ thư điện tử", 150, HorizontalAlignment.Left);
                    lstMain.Columns.Add("Tên cơ quan", 200, HorizontalAlignment.Left);
                     store1 = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store1.Open(OpenFlags.ReadWrite);
                    foreach (X509Certificate2 cert in store1.Certificates)
                    {
                       
                        TElX509Certificate cert1 = new TElX509Certificate();
                        cert1.FromX509Certificate2(cert);
                        XCert xcert = new XCert(cert1);
                        ListViewItem xitem = new ListViewItem(xcert.CommonName);

                        // A certificate is listed once even when both its name and its email
                        // match, because the two tests are joined in one condition.
                        if (xcert.CommonName.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1 || xcert.Email.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1)
                        {
                            xitem.Tag = xcert;
                            xitem.SubItems.Add(xcert.Email);
                            xitem.SubItems.Add(xcert.O);
                            xitem.ImageIndex = 0;
                            lstMain.Items.Add(xitem);
                        }
                    }
                    store1.Close();
                     store1 = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
                    store1.Open(OpenFlags.ReadWrite);
                    foreach (X509Certificate2 cert in store1.Certificates)
                    {

                        TElX509Certificate cert1 = new TElX509Certificate();
                        cert1.FromX509Certificate2(cert);
                        XCert xcert = new XCert(cert1);
                        ListViewItem xitem = new ListViewItem(xcert.CommonName);

                        if (xcert.CommonName.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1 || xcert.Email.ToLower().LastIndexOf(tool_txtbox.Text.ToLower()) != -1)
                        {
                            xitem.Tag = xcert;
                            xitem.SubItems.Add(xcert.Email);
                            xitem.SubItems.Add(xcert.O);
                            xitem.ImageIndex = 0;
                            lstMain.Items.Add(xitem);
                        }
                    }
                    store1.Close();
                    break;
            }
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            // This runs on the first activation only. When _Global.Action holds one of these
            // values, the matching operation starts: 1 sign/encrypt, 2 verify/decrypt, 3 sign,
            // 4 verify.
            this.Activated -= frmMain_Activated;
            // Comparisons are by string value, so a null or unrecognised Action falls through
            // every branch and the intro list stays.
            if (_Global.Action == "1")
            {
                this.navBarSignEnc_LinkClicked(null, null);
            }
            else if (_Global.Action == "2")
            {
                this.navBarVerifyDecrypt_LinkClicked(null, null);
            }
            else if (_Global.Action == "3")
            {
                this.navBarSign_LinkClicked(null, null);
            }
            else if (_Global.Action == "4")
            {
                this.navBarVerify_LinkClicked(null, null);
            }
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void tool_txtbox_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        private void tool_txtbox_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing the key whose value is 13 runs the same search as the button.
            // tsbtnSearch_Click never reads the null arguments.
            if (e.KeyValue == 13)
                this.tsbtnSearch_Click(null, null);
        }

        private void ribbon_Click(object sender, EventArgs e)
        {

        }

        private void barButtonItem5_ItemClick_1(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraEditors.XtraForm f = new about();
            f.ShowDialog();
        }

        private void ribbon_ApplicationButtonClick(object sender, EventArgs e)
        {
            // The ribbon's application button restores the intro list. Both bottom strips keep
            // their current visibility.
            Wellcome();
        }
    }
}
