/*
 * Tests the vSign UI by building its forms directly, calling their private event handlers through
 * reflection, and then reading their private controls to check the results. Each test uses the
 * shared CA collection fixture. The constructor first adds four fixture certificates to the
 * current user's AddressBook store, so the certificate list and search have known entries to show.
 * The CRL test writes registry values before opening frmCertInfo, and the settings test saves
 * through one frmsConfig and reads the values back through a fresh one.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using SBX509;
using VELTARA.Pki;
using vSign;
using Xunit;

namespace Tests
{
    /// <summary>vSign (007) jobs driven through frmMain's own handlers, under Xvfb.</summary>
    [Collection("CA")]
    public class VSignTests
    {
        private readonly CaFixture ca;

        public VSignTests(CaFixture ca)
        {
            this.ca = ca;
            // xUnit creates a new class instance for each test, so this runs before every test.
            // The store is opened ReadWrite because Add needs write access.
            X509Store store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            foreach (string name in new[] { "signer", "encrypt", "revoked", "expired" })
                store.Add(ca.Cert(name));
            store.Close();
        }

        internal static T Get<T>(object target, string field)
        {
            // Finds public or non-public instance fields by exact name. If the name is wrong,
            // GetField returns null and the GetValue call throws.
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        internal static void Call(object target, string method, params object[] args)
        {
            // Event handlers take a sender and event args, so callers pass exactly two arguments,
            // which may be null.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        private static string[] Rows(frmMain main)
        {
            // Joins each row's subitem texts with "|" to give "name|email|organisation". A
            // certificate with no email therefore shows as "||", as the revoked entry does.
            return Get<ListView>(main, "lstMain").Items.Cast<ListViewItem>()
                .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }

        [Fact]
        public void CertificateListShowsNameEmailAndOrganisation()
        {
            using (frmMain main = new frmMain())
            {
                Call(main, "navBarCertMan_LinkClicked", null, null);
                Assert.Contains("Nguyen Van A|a@test.vn|Test Org", Rows(main));
                Assert.Contains("Revoked User||Test Org", Rows(main));
            }
        }

        [Fact]
        public void SearchByNameAndByEmail()
        {
            using (frmMain main = new frmMain())
            {
                Get<ToolStripComboBox>(main, "tool_cbselect").Text = "Tên";
                // A lowercase "revoked" matches "Revoked User", so the name search ignores case.
                Get<ToolStripTextBox>(main, "tool_txtbox").Text = "revoked";
                Call(main, "tsbtnSearch_Click", null, null);
                Assert.Equal(new[] { "Revoked User||Test Org" }, Rows(main));

                Get<ToolStripComboBox>(main, "tool_cbselect").Text = "Email";
                Get<ToolStripTextBox>(main, "tool_txtbox").Text = "A@TEST";
                Call(main, "tsbtnSearch_Click", null, null);
                Assert.Equal(new[] { "Nguyen Van A|a@test.vn|Test Org" }, Rows(main));
            }
        }

        [Fact]
        public void CertificateDetailsStatusFromCrl()
        {
            // Points CRL lookup at the fixture's folder, and turns on CRL checking with the
            // fixture's sub.crl URL and no proxy before any form reads these settings.
            VELTARAUtiles.CrlDirectory = ca.File("crl007");
            XRegistry registry = new XRegistry("SOFTWARE\\vSign");
            registry.Write("_useCrl", true);
            registry.Write("_urlCRL", ca.Url("sub.crl"));
            registry.Write("_useProxy", false);
            Func<string, string> status = name =>
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert.FromX509Certificate2(ca.Cert(name));
                using (frmCertInfo info = new frmCertInfo(cert))
                {
                    // The status is worked out in the Shown handler, so it is called by hand
                    // because the form is never displayed.
                    Call(info, "frmCertInfo_Shown", null, EventArgs.Empty);
                    return info.lblstatus.Text + Get<Label>(info, "lbCertState").Text;
                }
            };
            Assert.Equal("Tình trạng chứng thư số: Hợp lệ", status("signer"));
            Assert.Equal("Tình trạng chứng thư số: Không hợp lệ Chứng thư số đã bị hủy bỏ.", status("revoked"));
            Assert.Equal("Tình trạng chứng thư số: Không hợp lệ Chứng thư số hết hạn.", status("expired"));
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            using (frmsConfig config = new frmsConfig())
            {
                Get<CheckBox>(config, "chkUseTsa").Checked = true;
                Get<TextBox>(config, "txtTsaUrl").Text = ca.Url("tsa");
                Get<CheckBox>(config, "chkUseCrl").Checked = false;
                Get<CheckBox>(config, "chkUseProxy").Checked = false;
                Call(config, "btnSave_Click", null, EventArgs.Empty);
            }
            // A new form loads its values when it is built, so this checks that the values were
            // stored rather than only held by the first form.
            using (frmsConfig reopened = new frmsConfig())
            {
                Assert.True(Get<CheckBox>(reopened, "chkUseTsa").Checked);
                Assert.Equal(ca.Url("tsa"), Get<TextBox>(reopened, "txtTsaUrl").Text);
            }
        }
    }
}
