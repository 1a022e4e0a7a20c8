/*
 * Drives the CertificateManage Main form through its private handlers, which VSignTests.Call and
 * Get reach by name. Before each test the constructor adds the CA's signer certificate to the
 * personal store and encrypt2 to the address book. The test writes a one-entry group tree to the
 * application-data file the form loads. It then checks that start-up and the refresh button list
 * the same certificate names, that the saved groups appear, that search highlights an entry and
 * clear resets it, and that a group dropped onto an entry adds nothing.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using CertificateManage;
using Xunit;

namespace Tests
{
    /// <summary>CertificateManage (001): the start fills both trees, naming certificates as the refresh does.</summary>
    [Collection("CA")]
    public class CertificateManageTests
    {
        private readonly CaFixture ca;

        public CertificateManageTests(CaFixture ca)
        {
            // This runs before every test, so both stores already hold these certificates whenever
            // Main starts.
            this.ca = ca;
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(ca.Cert("signer"));
            store.Close();
            store = new X509Store(StoreName.AddressBook, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(ca.Cert("encrypt2"));
            store.Close();
        }

        [Fact]
        public void StartListsOwnCertificatesAndLoadsSavedGroups()
        {
            TreeView saved = new TreeView();
            // The saved entry has empty angle brackets; the assertions below check that it loads
            // exactly as written.
            saved.Nodes.Add("Phòng A").Nodes.Add("Nguyen Van A<>");
            // The tree is serialized next to the CA files, then copied over the file the form
            // reads at start, so the test decides which groups the form sees.
            string file = Path.Combine(Path.GetDirectoryName(ca.File("x")), "groups.xml");
            new TreeViewSerializer().SerializeTreeView(saved, file);
            string groups = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "/vSign/TreeGroupVELTARA.xml";
            Directory.CreateDirectory(Path.GetDirectoryName(groups));
            File.Copy(file, groups, true);

            using (Main main = new Main())
            {
                VSignTests.Call(main, "Main_Load", null, System.EventArgs.Empty);
                TreeView left = VSignTests.Get<TreeView>(main, "treeView1");
                TreeView right = VSignTests.Get<TreeView>(main, "treeView2");
                // The personal certificate appears under the first top node as a name followed by
                // an address in angle brackets.
                Assert.Contains("Nguyen Van A<a@test.vn>", left.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // the start and the refresh name each certificate alike (the delete button compares that name)
                System.Func<string> listed = () => string.Join("|", left.Nodes[0].Nodes.Cast<TreeNode>().Concat(left.Nodes[1].Nodes.Cast<TreeNode>()).Select(n => n.Text));
                string atStart = listed();
                VSignTests.Call(main, "toolStripButton8_Click", null, System.EventArgs.Empty);
                Assert.Equal(atStart, listed());
                // The leading "|" proves this entry follows another one rather than standing
                // first.
                Assert.Contains("|Tran Thi B (M)", atStart);
                Assert.Equal("Phòng A", right.Nodes[0].Text);
                Assert.Equal("Nguyen Van A<>", right.Nodes[0].Nodes[0].Text);

                // The lower-case search text still marks "Nguyen Van A<>" below, so matching
                // ignores case.
                VSignTests.Get<ToolStripTextBox>(main, "toolStripTextBox2").Text = "nguyen";
                VSignTests.Call(main, "toolStripButton2_Click", null, System.EventArgs.Empty);
                Assert.Equal(System.Drawing.Color.Yellow, right.Nodes[0].Nodes[0].BackColor);
                // toolStripButton4 puts the highlight back to white.
                VSignTests.Call(main, "toolStripButton4_Click", null, System.EventArgs.Empty);
                Assert.Equal(System.Drawing.Color.White, right.Nodes[0].Nodes[0].BackColor);

                // a group dropped onto an entry of the group tree places nothing
                main.Show();
                // The form is shown and the tree expanded so that the entry gets real bounds to
                // aim the drop at.
                right.ExpandAll();
                System.Drawing.Rectangle entry = right.Nodes[0].Nodes[0].Bounds;
                // The drop point is 2 pixels inside the entry, converted to screen coordinates
                // because DragEventArgs carries screen positions.
                System.Drawing.Point at = right.PointToScreen(new System.Drawing.Point(entry.X + 2, entry.Y + 2));
                // The dragged data is the group node itself, dropped onto its own child.
                VSignTests.Call(main, "treeView2_DragDrop", right, new DragEventArgs(new DataObject(right.Nodes[0]), 0, at.X, at.Y, DragDropEffects.Copy, DragDropEffects.Copy));
                // The group still holds exactly its one original entry.
                Assert.Single(right.Nodes[0].Nodes);
            }
        }
    }
}
