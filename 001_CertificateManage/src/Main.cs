/*
 * Lists the current user's certificates from four Windows stores under four fixed category roots
 * of treeView1, and lets the user build named groups in treeView2 whose children are text-only
 * copies of certificate nodes. Groups are read from and written to an XML file under
 * clsStatic.WORK_PATH through TreeViewSerializer, and on closing the live tree is compared with a
 * freshly read copy so a save can be offered. The two trees are linked only by node Text, so the
 * display format ("CN<value>" or a bare CN) is the key that search, copying, deletion, status
 * checks and clsStatic.Find_Certificate all match on. clsStatic.tennhom (the group selected in
 * treeView2) and clsStatic.CerttificateView (the certificate selected in either tree) carry
 * selection state from the AfterSelect handlers to the buttons and context menus. Import, delete
 * and refresh handlers write to or re-read the Windows stores and then rebuild treeView1 from
 * scratch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using System.Security.Cryptography.X509Certificates;
using VELTARA.Pki;
using System.Resources;
using SBX509;
using SBWinCertStorage;
using System.IO;
using SBPKCS12;
using System.Diagnostics;
using vSign;

namespace CertificateManage
{
    /// <summary>
    /// Ribbon form with a fixed size: minimum and maximum are both 805x525 and maximize is off, so
    /// the designer coordinates of both group boxes hold at run time.
    /// </summary>
    public class Main : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        /// <summary>
        /// Owns the image lists and context menus created with this container in
        /// InitializeComponent; Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Create form Main
        /// </summary>
        public Main()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();            
            // Both search boxes get a 140-pixel minimum width so the tool strip layout cannot
            // collapse them when the strip is crowded.
            toolStripTextBox1.TextBox.MinimumSize = toolStripTextBox2.TextBox.MinimumSize = new Size(140, 0);
            // Sets the default DevExpress skin after InitializeComponent, so every DevExpress
            // control that uses the default look-and-feel picks it up.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Black");
        }
        /// <summary>
        /// Procedure loadform
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_Load(object sender, EventArgs e)
        {
            /* Start to initialize context*/
            treeView1.Nodes[0].Nodes.Clear();
            // Categories 0 to 3 are the four designer roots (owned, address book, Sub CA, Root
            // CA); clearing them first keeps a second load from duplicating children, and every
            // loop below indexes these roots directly.
            treeView1.Nodes[1].Nodes.Clear();
            treeView1.Nodes[2].Nodes.Clear();
            treeView1.Nodes[3].Nodes.Clear();
            X509Store store;
            X509Certificate2 cert;
            CertInfo certInfo;
            TreeNode treeNode;
            // Open "My" store in the CurrentUser location
            var location = StoreLocation.CurrentUser;
            // The personal store is listed without any filter; each certificate becomes a child of
            // Nodes[0].
            store = new X509Store(StoreName.My, location);
            // ReadOnly is enough because this pass only enumerates the store.
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 tempCert in store.Certificates)
            {
                cert = tempCert;
                certInfo = new CertInfo(cert);
                treeNode = new TreeNode();
                // The CertInfo kept in Tag exists only for nodes built here; the refresh handlers
                // create nodes without a Tag, so later code matches on Text instead.
                treeNode.Tag = certInfo;
                // CertInfo.ToString() becomes the text that group members copy and that later
                // lookups compare against.
                treeNode.Text = certInfo.ToString();
                // Index 0 in imageList1 is the certificate icon; index 1 is the group icon used
                // for group nodes in treeView2.
                treeNode.ImageIndex = 0;
                treeNode.SelectedImageIndex = 0;
                treeView1.Nodes[0].Nodes.Add(treeNode);
            }
            // Close the store
            store.Close();
            // Open "AddressBook" store in the CurrentUser location
            store = new X509Store(StoreName.AddressBook, location);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 tempCert in store.Certificates)
            {
                cert = tempCert;
                certInfo = new CertInfo(cert);
                // An address-book entry is shown only when its common name contains "(M)" and its
                // key usage includes DataEncipherment; for example usages
                // DigitalSignature|DataEncipherment pass, while DigitalSignature alone fails even
                // with "(M)" in the name.
                if (certInfo.CommonName.Contains("(M)") && ((certInfo.KeyUsages & X509KeyUsageFlags.DataEncipherment) == X509KeyUsageFlags.DataEncipherment))
                {
                    treeNode = new TreeNode();
                    treeNode.Tag = certInfo;
                    treeNode.Text = certInfo.ToString();
                    treeNode.ImageIndex = 0;
                    treeNode.SelectedImageIndex = 0;
                    treeView1.Nodes[1].Nodes.Add(treeNode);
                }
            }
            // Close the store
            store.Close();

            // Open "CA" store in the CurrentUser location
            store = new X509Store(StoreName.CertificateAuthority, location);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 tempCert in store.Certificates)
            {
                cert = tempCert;
                certInfo = new CertInfo(cert);
                // Only intermediates whose Issuer string equals the root CA literal exactly
                // (ordinal, case-sensitive ==) are shown under Sub CA.
                if (certInfo.Issuer == "Co quan chung thuc so chuyen dung Chinh phu (RootCA)")
                {
                    treeNode = new TreeNode();
                    treeNode.Tag = certInfo;
                    treeNode.Text = certInfo.ToString();
                    treeNode.ImageIndex = 0;
                    treeNode.SelectedImageIndex = 0;
                    treeView1.Nodes[2].Nodes.Add(treeNode);
                }
            }
            // Close the store
            store.Close();

            // Open "Root" store in the CurrentUser location
            store = new X509Store(StoreName.Root, location);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 tempCert in store.Certificates)
            {
                cert = tempCert;
                certInfo = new CertInfo(cert);
                // The Root store is filtered on the subject CommonName against the same literal,
                // so only that root itself appears.
                if (certInfo.CommonName == "Co quan chung thuc so chuyen dung Chinh phu (RootCA)")
                {
                    treeNode = new TreeNode();
                    treeNode.Tag = certInfo;
                    treeNode.Text = certInfo.ToString();
                    treeNode.ImageIndex = 0;
                    treeNode.SelectedImageIndex = 0;
                    treeView1.Nodes[3].Nodes.Add(treeNode);
                }
            }
            // Close the store
            store.Close();

            // Expand tree view 1
            treeView1.ExpandAll();
            /* End to initialize context*/


            /*Start to load TreeGroupVELTARA*/
            string sFile = clsStatic.WORK_PATH + "\\" + "TreeGroupVELTARA.xml";
            // When the group file is absent, treeView2 keeps whatever the designer created, which
            // is no nodes.
            FileInfo FI = new FileInfo(sFile);
            if (FI.Exists)
            {
                TreeViewSerializer tvs = new TreeViewSerializer();
                // Restores the saved groups and their member texts into treeView2.
                tvs.DeserializeTreeView(treeView2, sFile);
            }
            /*End toL oad TreeGroupVELTARA*/

        }
        //So sánh nội dung 2 treeview Giống: true, Khác: false
        private bool Check(TreeView from, TreeView to)
        {
            // Compares two trees two levels deep and in order: root count, root texts, child
            // counts and child texts; deeper levels, colours and images are ignored. For example
            // the same group with its two members listed in swapped order returns false.
            if (from.Nodes.Count != to.Nodes.Count)
                return false;
            for (int i = 0; i < from.Nodes.Count; i++)
            {
                // Position-by-position comparison, so reordered groups count as a change.
                if (from.Nodes[i].Text != to.Nodes[i].Text)
                    return false;
                if (from.Nodes[i].Nodes.Count != to.Nodes[i].Nodes.Count)
                    return false;
                // Only the direct children of each root are compared, matching the two-level shape
                // of the group tree.
                for (int j = 0; j < from.Nodes[i].Nodes.Count; j++)
                    if (from.Nodes[i].Nodes[j].Text != to.Nodes[i].Nodes[j].Text)
                        return false;
            }
            return true;
        }
        /// <summary>
        /// Move it icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts a copy-only drag carrying the dragged TreeNode; treeView2_DragDrop reads it
            // back under the TreeNode type name.
            DoDragDrop(e.Item, DragDropEffects.Copy);
        }
        /// <summary>
        /// Icon when it is moved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            // Accepting Copy here only changes the cursor; the drop handler below does nothing, so
            // dropping back onto the certificate tree has no effect.
            e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Process when a node is moved to "Cert Tree" area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
        }
        /// <summary>
        /// Process when a node is moved to "Tree Group VELTARA " area
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView2_DragDrop(object sender, DragEventArgs e)
        {
            // Only a TreeNode payload is handled; any other drag data is ignored.
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false))
            {
                Point pt;
                TreeNode itemDrag, target, tmpNode;

                // The drop coordinates are in screen space and must be converted to client space
                // before hit-testing a node.
                pt = ((TreeViewMS.TreeViewMS)(sender)).PointToClient(new Point(e.X, e.Y));
                itemDrag = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                // A drop on empty space finds no node and is ignored.
                target = ((TreeNode)((TreeViewMS.TreeViewMS)(sender)).GetNodeAt(pt));
                if (target == null)
                    return;
                // A drop is ignored when the target shares the dragged node's parent: two groups
                // both have a null parent, and two members of one group share that group, so
                // reordering within a level never happens here.
                if (target.Parent != (TreeNode)(itemDrag.Parent))
                {
                    // Certificates from the Sub CA and Root CA categories are never placed into
                    // groups, nor are dragged groups and categories (they have no parent).
                    if (itemDrag.Parent != null && itemDrag.Parent.Text != "Sub CA" && itemDrag.Parent.Text != "Root CA")
                    {
                        // Members sit at level 1, so dropping onto a member redirects the copy
                        // into that member's group; the group tree is assumed to have only two
                        // levels.
                        if (target.Level != 0)
                            target = target.Parent;
                        // The whole current selection of the source tree is copied, not just the
                        // dragged node, which allows several certificates to be dropped in one
                        // drag.
                        if (itemDrag.TreeView == treeView2)
                        {
                            foreach (TreeNode node in treeView2.SelectedNodes)
                            {
                                if (node.Level == 1)
                                {
                                    // bExist stays true while no member of the target group has
                                    // the same text, so a duplicate is skipped.
                                    bool bExist = true;
                                    foreach (TreeNode node1 in target.Nodes)
                                    {
                                        if (node.Text == node1.Text)
                                        {
                                            bExist = false;
                                            break;
                                        }
                                    }
                                    if (bExist)
                                    {
                                        // The copy carries only text and the certificate icon;
                                        // membership is therefore tracked by text alone.
                                        tmpNode = new TreeNode();
                                        tmpNode.Text = node.Text;
                                        tmpNode.ImageIndex = 0;
                                        tmpNode.SelectedImageIndex = 0;
                                        target.Nodes.Add(tmpNode);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Only level-1 nodes of treeView1 are copied, so category roots that
                            // happen to be selected are skipped.
                            foreach (TreeNode node in treeView1.SelectedNodes)
                            {
                                if (node.Level == 1)
                                {                                    
                                    bool bExist = true;
                                    foreach (TreeNode node1 in target.Nodes)
                                    {
                                        if (node.Text == node1.Text)
                                        {
                                            bExist = false;
                                            break;
                                        }
                                    }
                                    if (bExist)
                                    {
                                        tmpNode = new TreeNode();
                                        tmpNode.Text = node.Text;
                                        tmpNode.ImageIndex = 0;
                                        tmpNode.SelectedImageIndex = 0;
                                        target.Nodes.Add(tmpNode);
                                    }
                                }
                            }

                        }
                        // Expanding the target shows the newly added members straight away.
                        target.Expand();
                    }
                }
            }
        }
        /// <summary>
        /// Drag and drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView2_DragEnter(object sender, DragEventArgs e)
        {
            // Accepting All lets both copy drags from treeView1 and All drags from treeView2 show
            // as allowed over the group tree.
            e.Effect = DragDropEffects.All;
        }
        /// <summary>
        /// Drag and drop
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView2_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Dragging inside treeView2 offers All effects; treeView2_DragDrop then copies
            // selected level-1 members into the target group.
            DoDragDrop(e.Item, DragDropEffects.All);
        }
        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Choosing a node in Tree Group VELTARA(Group, certificate)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView2_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A level-0 node is a group: it is tinted, group editing is enabled, and its name is
            // stored in clsStatic.tennhom as the destination for the ">" and ">>" buttons.
            if (treeView2.SelectedNode.Level == 0)
            {
                treeView2.SelectedNode.BackColor = Color.SkyBlue;
                suanhom.Enabled = true;
                clsStatic.tennhom = treeView2.SelectedNode.Text;
            }
            else
            {
                // A member node records its text for the detail menu and clears clsStatic.tennhom,
                // so the add buttons do nothing until a group is selected again.
                clsStatic.CerttificateView = treeView2.SelectedNode.Text;
                treeView2.SelectedNode.ContextMenuStrip = contextMenuStrip2;
                clsStatic.tennhom = "";
                suanhom.Enabled = false;
            }
            // Keeping the selected image equal to the normal image stops the icon from switching
            // to the tree's default selected image (group icon 1).
            treeView2.SelectedNode.SelectedImageIndex = treeView2.SelectedNode.ImageIndex;
            // Pumps pending window messages so the colour and button changes paint at once.
            Application.DoEvents();
        }
        /// <summary>
        /// Create new form Form1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Opens the name dialog and, on OK, adds a group named from clsStatic.tennhom, without
            // the duplicate check done in toolStripButton7_Click.
            Form frm = new Form1();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                TreeNode tnNhom = new TreeNode();
                tnNhom.Text = clsStatic.tennhom;
                tnNhom.ImageIndex = 1;
                tnNhom.SelectedImageIndex = 1;
                treeView2.Nodes.Add(tnNhom);
            }
        }
        /// <summary>
        /// Delete...
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xoanhom_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Asks for a Yes/No confirmation naming the selected node, then removes it
                // together with its children; any exception, such as having no selected node, is
                // swallowed.
                if (MessageBox.Show("Bạn muốn xóa nhóm " + treeView2.SelectedNode.Text + " không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    treeView2.SelectedNode.Remove();                    
                    Application.DoEvents();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Sua
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void suanhom_ItemClick(object sender, ItemClickEventArgs e)
        {
            Form frm = new Form1();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Renames the selected node to the name held in clsStatic.tennhom after the dialog
                // returns OK.
                treeView2.SelectedNode.Text = clsStatic.tennhom;
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Lưu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void luu_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Writes the whole of treeView2 to the group file; it ignores sender and e, which
                // is why FormClosing and btnSave can call it with nulls.
                string sFile = clsStatic.WORK_PATH + "\\" + "TreeGroupVELTARA.xml";
                FileInfo FI = new FileInfo(sFile);
                TreeViewSerializer tvs = new TreeViewSerializer();
                // Any serializer or file error is caught below and reported as a failed save
                // instead of reaching the caller.
                tvs.SerializeTreeView(treeView2, sFile);
                MessageBox.Show("Danh sách nhóm chứng thư số đã được lưu.", "Lưu thay đổi danh sách nhóm chứng thư số", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show("Lưu danh sách nhóm chứng thư số thất bại.", "Lưu thay đổi danh sách nhóm chứng thư số", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void treeView2_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
        }
        /// <summary>
        /// Sự kiện tắt Form Main
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The saved file is read into a throwaway TreeView that is never shown, only to
            // compare with the live group tree.
            string sFile = clsStatic.WORK_PATH + "\\" + "TreeGroupVELTARA.xml";
            TreeView tv = new TreeView();
            // With no saved file, tv stays empty, so any existing group counts as a change; for
            // example one group against zero roots makes Check return false.
            if (File.Exists(sFile))
            {
                TreeViewSerializer tvs = new TreeViewSerializer();
                tvs.DeserializeTreeView(tv, sFile);
            }
            
            // When the trees differ the user is asked whether to save; answering No just lets the
            // form close, since e.Cancel is never set.
            if (!Check(treeView2, tv))
            {
                if (MessageBox.Show("Bạn có muốn lưu các thay đổi không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    luu_ItemClick(null, null);
                }
            }
        }

        private void simpleButton1_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs only after a group has been selected in treeView2, because
                // clsStatic.tennhom is the destination group's name.
                if (clsStatic.tennhom != "")
                {
                    foreach (TreeNode node in treeView1.SelectedNodes)
                    {
                        // Certificates under the Sub CA and Root CA categories are never added to
                        // groups.
                        if (node.Parent.Text != "Sub CA" && node.Parent.Text != "Root CA")
                        {
                            foreach (TreeNode tn in treeView2.Nodes)
                            {
                                // The destination is found by exact text match on the group name.
                                if (tn.Text == clsStatic.tennhom)
                                {
                                    bool bExist = true;
                                    foreach (TreeNode tn1 in tn.Nodes)
                                    {
                                        if (tn1.Text == node.Text)
                                        {
                                            bExist = false;
                                            break;
                                        }
                                    }
                                    if (bExist)
                                    {
                                        TreeNode tnNew = new TreeNode();
                                        tnNew.ImageIndex = 0;
                                        tnNew.SelectedImageIndex = 0;
                                        tnNew.Text = node.Text;
                                        tn.Nodes.Add(tnNew);
                                        tn.ExpandAll();
                                    }
                                    // Stops after the first group with that name, so at most one
                                    // group receives the certificate.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                
            }
           
        }

        private void simpleButton3_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes every selected node of the group tree; exceptions are swallowed.
                foreach (TreeNode node in treeView2.SelectedNodes)
                {
                    node.Remove();
                }
            }
            catch
            {
            }
        }

        private void treeView2_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void treeView2_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
             // Assigns the context menu by level at click time: members get the detail menu
             // (contextMenuStrip2) and groups get the status menu (contextMenuStrip3); selecting
             // the node also makes a right click act on it and fires treeView2_AfterSelect.
             if (e.Node.Level == 1)
             {
                 e.Node.ContextMenuStrip = contextMenuStrip2;
                 treeView2.SelectedNode = e.Node;
             }
             else
             {
                 e.Node.ContextMenuStrip = contextMenuStrip3;
                 treeView2.SelectedNode = e.Node;
             }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Case-insensitive substring search over the owned and address-book categories only;
            // matches are tinted yellow and marks accumulate until cleared. An empty search box
            // matches every node, since Contains("") is true.
            foreach (TreeNode node in treeView1.Nodes[0].Nodes)
            {
                if (node.Text.ToLower().Contains(toolStripTextBox1.Text.ToLower()))
                {
                    node.Parent.ExpandAll();
                    node.BackColor = Color.Yellow;
                }
            }
            // The Sub CA and Root CA categories are not searched.
            foreach (TreeNode node in treeView1.Nodes[1].Nodes)
            {
                if (node.Text.ToLower().Contains(toolStripTextBox1.Text.ToLower()))
                {
                    node.Parent.ExpandAll();
                    node.BackColor = Color.Yellow;
                }
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            // Searches group members only, not group names, using the same case-insensitive
            // substring rule.
            foreach (TreeNode node in treeView2.Nodes)
            {
                foreach (TreeNode node1 in node.Nodes)
                {
                    if (node1.Text.ToLower().Contains(toolStripTextBox2.Text.ToLower()))
                    {
                        node1.Parent.ExpandAll();
                        node1.BackColor = Color.Yellow;
                    }
                }
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // A category root enables the ">>" button that adds its whole category and disables
            // ">" and delete; a certificate node does the reverse and records its text for the
            // detail menu.
            if (treeView1.SelectedNode.Level == 0)
            {
                btnchonhhieu.Enabled = true;
                btnchon.Enabled = false;
                xoachungthuso.Enabled = false;
            }
            else
            {
                clsStatic.CerttificateView = treeView1.SelectedNode.Text;
                treeView1.SelectedNode.ContextMenuStrip = contextMenuStrip1;
                btnchonhhieu.Enabled = false;
                btnchon.Enabled = true;
                xoachungthuso.Enabled = true;
            }
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Clears the yellow marks on every node of the two searchable categories regardless of
            // the current search text.
            foreach (TreeNode node in treeView1.Nodes[0].Nodes)
            {
                
                    node.Parent.ExpandAll();
                    node.BackColor = Color.White;               
            }
            foreach (TreeNode node in treeView1.Nodes[1].Nodes)
            {                
                    node.Parent.ExpandAll();
                    node.BackColor = Color.White;               
            }
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Clears the mark only on members that still match the current text of
            // toolStripTextBox2, unlike the clear for treeView1, which resets every node.
            foreach (TreeNode node in treeView2.Nodes)
            {
                foreach (TreeNode node1 in node.Nodes)
                {
                    if (node1.Text.ToLower().Contains(toolStripTextBox2.Text.ToLower()))
                    {
                        node1.Parent.ExpandAll();
                        node1.BackColor = Color.White;
                    }
                }
            }
        }

        private void toolStripTextBox1_KeyUp(object sender, KeyEventArgs e)
        {
            // Key value 13 is Enter, which runs the search without pressing the button.
            if (e.KeyValue == 13)
                toolStripButton1_Click(null, null);
        }

        private void toolStripTextBox2_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the group search box runs the group search.
            if (e.KeyValue == 13)
                toolStripButton2_Click(null, null);
        }

        private void btnchonhhieu_Click(object sender, EventArgs e)
        { 
            // Adds every certificate of the selected category to the group named by
            // clsStatic.tennhom; the button is enabled only while a category root is selected.
            if (clsStatic.tennhom != "")
            {
                foreach (TreeNode node in treeView1.SelectedNode.Nodes)
                {
                    // node.Parent is the selected category itself, so the whole loop adds nothing
                    // when the category is Sub CA or Root CA.
                    if (node.Parent.Text != "Sub CA" && node.Parent.Text != "Root CA")
                    {
                        foreach (TreeNode tn in treeView2.Nodes)
                        {
                            if (tn.Text == clsStatic.tennhom)
                            {
                                bool bExist = true;
                                foreach (TreeNode tn1 in tn.Nodes)
                                {
                                    if (tn1.Text == node.Text)
                                    {
                                        bExist = false;
                                        break;
                                    }
                                }
                                if (bExist)
                                {
                                    TreeNode tnNew = new TreeNode();
                                    tnNew.ImageIndex = 0;
                                    tnNew.SelectedImageIndex = 0;
                                    tnNew.Text = node.Text;
                                    tn.Nodes.Add(tnNew);
                                }
                                // Only the first group whose text equals tennhom is updated.
                                break;
                            }
                        }
                    }
                }
                // The success message is shown whenever a group name is set, even when every
                // certificate was already present and nothing was added.
                MessageBox.Show("Thành công.", "VELTARA");
            }
        }

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {          
            TreeNode tn;
            // Rebuilds the certificate tree through TElWinCertStorage instead of X509Store; nodes
            // built here carry no Tag.
            treeView1.Nodes[0].Nodes.Clear();
            treeView1.Nodes[1].Nodes.Clear();
            treeView1.Nodes[2].Nodes.Clear();
            treeView1.Nodes[3].Nodes.Clear();

            TElWinCertStorage store = new TElWinCertStorage();
            // Clearing the system store list before each Add makes the same storage object
            // enumerate one Windows store at a time.
            store.SystemStores.Clear();
            store.SystemStores.Add("MY");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                // In both the personal and address-book passes only common names containing "(M)"
                // are listed.
                if(sName.Contains("(M)"))
                {                    
                    // Keeps the text after the last '=' of the subject alternative name value and
                    // strips line breaks; for example "X=abc\r\n" gives "abc". With no '='
                    // LastIndexOf returns -1, so Substring(0) keeps the whole string.
                    string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                    sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                    sMST = sMST.Replace("\r", "");
                    sMST = sMST.Replace("\n", "");
                    tn = new TreeNode();
                    // Text is always "CN<value>" here, even when the value is empty.
                    tn.Text = sName + "<" + sMST + ">";
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[0].Nodes.Add(tn);
                }
            }
            store.SystemStores.Clear();
            store.SystemStores.Add("AddressBook");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                if (sName.Contains("(M)"))
                {
                    string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                    sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                    sMST = sMST.Replace("\r", "");
                    sMST = sMST.Replace("\n", "");
                    tn = new TreeNode();
                    tn.Text = sName + "<" + sMST + ">";
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[1].Nodes.Add(tn);
                }
            }

            store.SystemStores.Clear();
            store.SystemStores.Add("CA");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                // The CA pass keeps certificates whose issuer CN is the root CA literal and shows
                // them by their bare CN.
                if (cert.IssuerName.CommonName == "Co quan chung thuc so chuyen dung Chinh phu (RootCA)")
                {
                    tn = new TreeNode();
                    tn.Text = sName;
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[2].Nodes.Add(tn);
                }
            }
            store.SystemStores.Clear();
            store.SystemStores.Add("ROOT");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                // The Root pass keeps only the certificate whose subject CN is that same literal.
                if (cert.SubjectName.CommonName == "Co quan chung thuc so chuyen dung Chinh phu (RootCA)")
                {
                    tn = new TreeNode();
                    tn.Text = sName;
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[3].Nodes.Add(tn);
                
                }
            
            }

            foreach (TreeNode node in treeView1.Nodes[0].Nodes)
            {
                if (!node.Text.Contains("(M)"))
                {
                    node.Remove();
                }
            }
            foreach (TreeNode node in treeView1.Nodes[1].Nodes)
            {
                if (!node.Text.Contains("(M)"))
                {
                    node.Remove();
                }
            }
            treeView1.ExpandAll();
        }

        private void barButtonItem2_ItemClick_1(object sender, ItemClickEventArgs e)
        { 
            // Imports files chosen in openFileDialog1 through TElX509Certificate; four storages
            // are prepared up front for the personal, address-book, CA and Root system stores.
            this.Cursor = Cursors.WaitCursor;
            TElWinCertStorage store = new TElWinCertStorage();
            store.SystemStores.Add("MY");
            TElWinCertStorage store1 = new TElWinCertStorage();
            store1.SystemStores.Add("AddressBook");
            TElWinCertStorage store2 = new TElWinCertStorage();
            store2.SystemStores.Add("CA");
            TElWinCertStorage store3 = new TElWinCertStorage();
            store3.SystemStores.Add("Root");
            
            

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Stream stream=null;

                string sPassword=null;
                foreach (string sFile in openFileDialog1.FileNames)
                {
                    TElX509Certificate cert = new TElX509Certificate();                    
                    // The type is taken from the last three characters of the path, lower-cased,
                    // so "a.PFX" gives "pfx"; an extension with no matching case leaves the
                    // certificate as newly constructed.
                    string sExt = sFile.Substring(sFile.Length - 3, 3);
                    switch (sExt.ToLower())
                    {
                        case "crt":
                            stream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                            try
                            {

                                // A .crt is read as PEM with an empty password; load errors are
                                // swallowed, so a bad file continues with an empty certificate.
                                cert.LoadFromStreamPEM(stream, "", 0);
                            }
                            catch
                            {

                            }
                            finally
                            {
                                stream.Close();
                            }
                            break;
                        case "cer":
                            stream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                            try
                            {

                                cert.LoadFromStream(stream, 0);
                            }
                            catch
                            {

                            }
                            finally
                            {
                                stream.Close();
                            }
                            break;
                        case "der":
                            stream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                            try
                            {

                                cert.LoadFromStream(stream, 0);
                            }
                            catch
                            {

                            }
                            finally
                            {
                                stream.Close();
                            }
                            break;
                        case "pem":                            
                            // PEM and PFX files prompt for a password; cancelling the prompt
                            // leaves the method at once, skipping the remaining files and the
                            // refresh below.
                            if (InputBox.RequestPassword("Enter password", "Enter password for private key", out sPassword))
                            {
                                stream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                                try
                                {

                                    cert.LoadFromStreamPEM(stream, sPassword, 0);
                                }
                                catch
                                {

                                }
                                finally
                                {
                                    stream.Close();
                                }
                            }
                            else
                            {
                                return;
                            }
                            break;
                        case "pfx":
                            if (InputBox.RequestPassword("Enter password", "Enter password for private key", out sPassword))
                            {
                                stream = new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                                try
                                {
                                    // Unlike the other cases the PFX load has no catch, so a wrong
                                    // password or bad file raises out of this handler after the
                                    // stream is closed.
                                    cert.LoadFromStreamPFX(stream, sPassword, 0);
                                }
                                finally
                                {
                                    stream.Close();
                                }
                            }
                            else
                            {
                                return;
                            }
                            break;
                    }

                    // Routing: matching issuer and subject CN means Root; otherwise the CRLSign
                    // key usage means CA; otherwise a private key means the personal store, and
                    // everything else goes to the address book. For example a non-self-issued
                    // certificate with CRLSign goes to CA even if it has a private key.
                    if (cert.IssuerName.CommonName == cert.SubjectName.CommonName)
                    {
                        try
                        {
                            store3.Add(cert, true);
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        if (cert.Extensions.KeyUsage.CRLSign)
                        {
                            try
                            {
                                store2.Add(cert, true);
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            if (cert.PrivateKeyExists)
                                try
                                {
                                    store.Add(cert, true);
                                }
                                catch
                                {
                                }
                            else
                                try
                                {
                                    store1.Add(cert, true);
                                }
                                catch
                                {
                                }
                        }
                    }
                }
                // This message appears once per batch even when some files failed, since per-file
                // load and add errors are swallowed above.
                MessageBox.Show("Thêm chứng thư số thành công !", "VELTARA");
                
            }
            // The certificate tree is rebuilt even when the file dialog was cancelled.
            barButtonItem1_ItemClick(null, null);
            Application.DoEvents();
            this.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Xóa chứng thư số
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
            // After a Yes/No confirmation, each selected certificate is matched by rebuilt display
            // name in the store behind its category and removed from the store and from every
            // group.
            try
            {
                if (MessageBox.Show("Bạn muốn xóa không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    foreach (TreeNode tn in treeView1.SelectedNodes)
                    {
                        TElWinCertStorage store = new TElWinCertStorage();
                        store.SystemStores.Clear();
                        // The category text picks the system store: "Sub CA" to CA, "Root CA" to
                        // ROOT, the owned category to MY, and anything else to AddressBook.
                        if (tn.Parent.Text == "Sub CA")
                            store.SystemStores.Add("CA");
                        else
                            if (tn.Parent.Text == "Root CA")
                                store.SystemStores.Add("ROOT");
                            else
                                if (tn.Parent.Text == "Chứng thư số sở hữu")
                                    store.SystemStores.Add("MY");
                                else
                                    store.SystemStores.Add("AddressBook");
                        for (int i = 0; i < store.Count; i++)
                        {
                            TElX509Certificate cert = new TElX509Certificate();
                            cert = store.get_Certificates(i);
                            string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                            sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                            sMST = sMST.Replace("\r", "");
                            sMST = sMST.Replace("\n", "");
                            string sName = "";
                            // The rebuilt name uses the same format as toolStripButton8_Click:
                            // "CN<value>" when the value is non-empty, otherwise the bare CN, so
                            // it can equal the node text.
                            if (sMST != "")
                                sName = cert.SubjectName.CommonName.ToString() + "<" + sMST + ">";
                            else
                                sName = cert.SubjectName.CommonName.ToString();
                            if (sName == tn.Text)
                            {
                                store.Remove(i);
                                foreach (TreeNode tn1 in treeView2.Nodes)
                                {
                                    foreach (TreeNode tn2 in tn1.Nodes)
                                    {
                                        if (tn2.Text == sName)
                                            tn2.Remove();
                                    }
                                }
                            }
                        }
                        Application.DoEvents();
                    }
                                        
                }
                // Reloads the certificate tree from the stores after the deletion attempt,
                // whatever the answer was.
                barButtonItem1_ItemClick(null, null);
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Double-clicking a certificate behaves like the "&gt;" button and adds the selection to
        /// the selected group.
        /// </summary>
        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            simpleButton1_Click(null, null);
        }

        private void treeView2_MouseMove(object sender, MouseEventArgs e)
        {
            // On every mouse move each group's tooltip is refreshed to its direct member count;
            // the back colour is read and written back around the update.
            foreach (TreeNode tn in treeView2.Nodes)
            {
                Color Temp = tn.BackColor;
                tn.ToolTipText = "Số lượng: " + tn.Nodes.Count.ToString();
                tn.BackColor = Temp;
            }
        }
        /// <summary>
        /// Menu: Thông tin chi tiết
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void thôngTinChiTiếtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Looks up the certificate by the text recorded in clsStatic.CerttificateView; a
            // lookup exception is treated the same as not found.
            TElX509Certificate cert = null;
            try
            {
                cert = clsStatic.Find_Certificate(clsStatic.CerttificateView);
            }
            catch
            {
            }
            if (cert == null)
            {
                MessageBox.Show("Không tìm thấy chứng thư số trên kho chứng thư số.", "Quản lý chứng thư số theo nhóm - VELTARA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Shows the found certificate in a modal detail dialog.
            frmCertInfo frm = new frmCertInfo(cert);
            frm.ShowDialog();
        }
        /// <summary>
        /// Menu: Lọai bỏ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loạiBỏToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the delete-from-store handler; this menu item is hidden in the designer.
            barButtonItem3_ItemClick(null, null);
        }
        /// <summary>
        /// Thông tin chi tiết
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Detail view for a group member, with the same lookup as the certificate tree's menu
            // but a warning icon when nothing is found.
            TElX509Certificate cert = null;
            try
            {
                cert = clsStatic.Find_Certificate(clsStatic.CerttificateView);
            }
            catch
            {
            }
            if (cert == null)
            {
                MessageBox.Show("Không tìm thấy chứng thư số trong kho chứng thư số.", "Quản lý chứng thư số theo nhóm - VELTARA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            frmCertInfo frm = new frmCertInfo(cert);
            frm.ShowDialog();
        }
        /// <summary>
        /// Loại bỏ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                // Removes the selected group-tree nodes; the menu item is hidden in the designer.
                foreach (TreeNode node in treeView2.SelectedNodes)
                {
                    node.Remove();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Thêm nhóm VELTARA
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            // Wired to the add-group button: the new name comes from clsStatic.tennhom1 after the
            // dialog returns OK.
            Form frm = new Form1();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                TreeNode tnNhom = new TreeNode();
                tnNhom.Text = clsStatic.tennhom1;
                tnNhom.ImageIndex = 1;
                tnNhom.SelectedImageIndex = 1;
                bool bExist = true;
                // Group names must be unique by exact, case-sensitive text; for example with "A"
                // present, "A" is rejected and "a" is accepted.
                foreach (TreeNode tn in treeView2.Nodes)
                {
                    if (tnNhom.Text == tn.Text)
                    {
                        bExist = false;
                        break;
                    }
                }
                if(bExist)
                    treeView2.Nodes.Add(tnNhom);
                else
                    MessageBox.Show("Tên nhóm đã tồn tại, xin tạo nhóm khác.", "VELTARA");
                // Resetting tennhom1 keeps a stale name from leaking into the next add or rename.
                clsStatic.tennhom1 = "";
            }
        }

        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            // Wired to the edit-group button, which treeView2_AfterSelect enables only while a
            // group is selected.
            Form frm = new Form1();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The rename uses clsStatic.tennhom1 and performs no duplicate check, unlike the
                // add handler.
                treeView2.SelectedNode.Text = clsStatic.tennhom1;
                Application.DoEvents();
            }
        }

        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                // With exactly one node selected, the confirmation names it; otherwise one
                // confirmation covers the whole selection. Removing a group also removes its
                // members, since TreeNode.Remove takes the subtree.
                if (treeView2.SelectedNodes.Count == 1)
                {
                    if (MessageBox.Show("Bạn muốn xóa \"" + treeView2.SelectedNode.Text + "\" không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        treeView2.SelectedNode.Remove();
                        Application.DoEvents();
                    }
                }
                else
                {
                    if (MessageBox.Show("Bạn muốn xóa danh sách chủ sở hữu chứng thư số không? ", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        foreach (TreeNode tn in treeView2.SelectedNodes)
                        {
                            tn.Remove();
                        }
                        Application.DoEvents();
                    }
                }                                        
                    
                
            }
            catch
            {

            }
        }

        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            TreeNode tn;
            // Refresh handler, also called after import and delete: rebuilds treeView1 from the
            // Windows stores with TElWinCertStorage, producing nodes without a Tag.
            treeView1.Nodes[0].Nodes.Clear();
            treeView1.Nodes[1].Nodes.Clear();
            treeView1.Nodes[2].Nodes.Clear();
            treeView1.Nodes[3].Nodes.Clear();

            TElWinCertStorage store = new TElWinCertStorage();
            store.SystemStores.Clear();
            store.SystemStores.Add("MY");
            // Unlike the load and the other rebuild, the personal store is listed without the
            // "(M)" filter here.
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                sMST = sMST.Replace("\r", "");
                sMST = sMST.Replace("\n", "");
                tn = new TreeNode();
                // Picks the display format that deletion recomputes; for example CN "X (M)" with
                // value "123" gives "X (M)<123>", and with an empty value gives just "X (M)".
                if (string.IsNullOrEmpty(sMST))
                    tn.Text = sName;
                else
                    tn.Text = sName + "<" + sMST + ">";
                tn.ImageIndex = 0;
                tn.SelectedImageIndex = 0;
                treeView1.Nodes[0].Nodes.Add(tn);
            }

            store.SystemStores.Clear();
            store.SystemStores.Add("AddressBook");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                // The address-book pass still requires "(M)" in the common name.
                if (sName.Contains("(M)"))
                {
                    string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                    sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                    sMST = sMST.Replace("\r", "");
                    sMST = sMST.Replace("\n", "");
                    tn = new TreeNode();
                    // Only common names containing "(M)" are listed.
                    if (string.IsNullOrEmpty(sMST))
                        tn.Text = sName;
                    else
                        tn.Text = sName + "<" + sMST + ">";
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[1].Nodes.Add(tn);
                }
            }

            store.SystemStores.Clear();
            store.SystemStores.Add("CA");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                // Sub CA and Root CA are filtered exactly as in the other rebuild and show bare
                // CNs.
                if (cert.IssuerName.CommonName == "Co quan chung thuc so chuyen dung Chinh phu (RootCA)")
                {
                    tn = new TreeNode();
                    tn.Text = sName;
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[2].Nodes.Add(tn);
                }
            }
            store.SystemStores.Clear();
            store.SystemStores.Add("ROOT");
            for (int i = 0; i < store.Count; i++)
            {
                TElX509Certificate cert = new TElX509Certificate();
                cert = store.get_Certificates(i);
                string sName = cert.SubjectName.CommonName;
                if (cert.SubjectName.CommonName == "Co quan chung thuc so chuyen dung Chinh phu (RootCA)")
                {
                    tn = new TreeNode();
                    tn.Text = sName;
                    tn.ImageIndex = 0;
                    tn.SelectedImageIndex = 0;
                    treeView1.Nodes[3].Nodes.Add(tn);

                }

            }

            foreach (TreeNode node in treeView1.Nodes[1].Nodes)
            {
                if (!node.Text.Contains("(M)"))
                {
                    node.Remove();
                }
            }
            // Expanding every root makes the freshly rebuilt lists visible.
            treeView1.ExpandAll();
        }

        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // Wired to the delete-certificate button: removes the selected certificates from the
            // Windows store behind their category, and removes their copies from every group.
            TElWinCertStorage store = new TElWinCertStorage();
            try
            {
                if (treeView1.SelectedNodes.Count == 1)
                {
                    if (MessageBox.Show("Bạn muốn xóa \"" + treeView1.SelectedNode.Text + "\" không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        store.SystemStores.Clear();
                        TreeNode tn = treeView1.SelectedNode;
                        // Same category-to-store mapping as the other delete handler; any
                        // unrecognised category text falls back to AddressBook.
                        if (tn.Parent.Text == "Sub CA")
                            store.SystemStores.Add("CA");
                        else
                            if (tn.Parent.Text == "Root CA")
                                store.SystemStores.Add("ROOT");
                            else
                                if (tn.Parent.Text == "Chứng thư số sở hữu")
                                    store.SystemStores.Add("MY");
                                else
                                    store.SystemStores.Add("AddressBook");
                        for (int i = 0; i < store.Count; i++)
                        {
                            TElX509Certificate cert = new TElX509Certificate();
                            cert = store.get_Certificates(i);
                            string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                            sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                            sMST = sMST.Replace("\r", "");
                            sMST = sMST.Replace("\n", "");
                            string sName = "";
                            if (sMST != "")
                                sName = cert.SubjectName.CommonName.ToString() + "<" + sMST + ">";
                            else
                                sName = cert.SubjectName.CommonName.ToString();
                            // Only names containing "(M)" can be deleted, so a certificate whose
                            // rebuilt name lacks it stays in its store under any category.
                            if (sName.Contains("(M)") && sName == tn.Text)
                            {
                                store.Remove(i);
                                foreach (TreeNode tn1 in treeView2.Nodes)
                                {
                                    // Iterating an ArrayList snapshot lets members be removed
                                    // without changing the collection being enumerated.
                                    foreach (TreeNode tn2 in new System.Collections.ArrayList(tn1.Nodes))
                                    {
                                        if (tn2.Text == sName)
                                            tn2.Remove();
                                    }
                                }
                            }
                        }
                        Application.DoEvents();
                    }
                }
                else
                {
                    if (MessageBox.Show("Bạn muốn xóa danh sách chủ sở hữu chứng thư số đã chọn không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Multi-selection path: each selected node gets its own store mapping and
                        // the same match-and-remove pass.
                        foreach (TreeNode tn in treeView1.SelectedNodes)
                        {
                            store.SystemStores.Clear();
                            if (tn.Parent.Text == "Sub CA")
                                store.SystemStores.Add("CA");
                            else
                                if (tn.Parent.Text == "Root CA")
                                    store.SystemStores.Add("ROOT");
                                else
                                    if (tn.Parent.Text == "Chứng thư số sở hữu")
                                        store.SystemStores.Add("MY");
                                    else
                                        store.SystemStores.Add("AddressBook");
                            for (int i = 0; i < store.Count; i++)
                            {
                                TElX509Certificate cert = new TElX509Certificate();
                                cert = store.get_Certificates(i);
                                string sMST = ExtensionEncoder.GetSubjectAltNameValue(cert.Extensions.SubjectAlternativeName);
                                sMST = sMST.Substring(sMST.LastIndexOf("=") + 1);
                                sMST = sMST.Replace("\r", "");
                                sMST = sMST.Replace("\n", "");
                                string sName = "";
                                if (sMST != "")
                                    sName = cert.SubjectName.CommonName.ToString() + "<" + sMST + ">";
                                else
                                    sName = cert.SubjectName.CommonName.ToString();
                                if (sName.Contains("(M)") && sName == tn.Text)
                                {
                                    store.Remove(i);
                                    foreach (TreeNode tn1 in treeView2.Nodes)
                                    {
                                        foreach (TreeNode tn2 in new System.Collections.ArrayList(tn1.Nodes))
                                        {
                                            if (tn2.Text == sName)
                                                tn2.Remove();
                                        }
                                    }
                                }
                            }
                            Application.DoEvents();
                        }
                    }
                }
                // The certificate tree is refreshed after either branch, including when the user
                // answered No.
                this.toolStripButton8_Click(null, null);

            }
            catch (Exception ex)
            {
                // Any failure, including a missing Parent or a store error, is shown with the
                // exception text rather than ignored.
                MessageBox.Show(String.Format("Không thể xóa chứng thư số.\r\nChi tiết: {0}",ex.Message), "Quản lý chứng thư số theo nhóm - VELTARA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void toolStripButton10_Click(object sender, EventArgs e)
        {
            // Import through X509Store: each chosen file is handled on its own, its errors are
            // collected, one summary is shown, and the wait cursor is restored in finally.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                StringBuilder sError = new StringBuilder();
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = true;
                ofd.Filter = "X509Certificate (*.crt, *.cer, *.pfx, *.p12)|*.crt;*.cer;*.pfx;*.p12";
                ofd.CheckFileExists = true;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    foreach (string file in ofd.FileNames)
                    {
                        try
                        {
                            FileInfo fi = new FileInfo(file);
                            if (fi.Exists)
                            {
                                X509Certificate2 cert = null;
                                X509Store store = null;
                                // FileInfo.Extension keeps the dot and the file's own casing, and
                                // this switch is case-sensitive, so "a.CER" reaches default and is
                                // reported as an invalid format.
                                switch (fi.Extension)
                                {
                                    case ".crt":
                                    case ".cer":
                                        cert = new X509Certificate2(file);
                                        CertBase certBase = new CertBase(cert);
                                        // A .crt or .cer file goes to the address book unless its
                                        // key usage includes KeyCertSign or CrlSign; then a
                                        // self-signed one goes to Root and any other to CA. For
                                        // example KeyCertSign|CrlSign and not self-signed goes to
                                        // CA.
                                        store = new X509Store(StoreName.AddressBook, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);

                                        if ((certBase.KeyUsages & (X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign)) != 0) 
                                        { 
                                            if (certBase.SelfSigned) 
                                            { 
                                                store = new X509Store(StoreName.Root, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
                                            } 
                                            else
                                            {
                                                store = new X509Store(StoreName.CertificateAuthority, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
                                            }
                                            // MaxAllowed|ReadWrite opens the store for writing;
                                            // adding to the current user's Root store can make
                                            // Windows show its own confirmation.
                                            store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite); 
                                            store.Add(cert); 
                                            store.Close(); 
                                        } 
                                        else 
                                        { 
                                            store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite); 
                                            store.Add(cert); 
                                            store.Close(); 
                                        }

                                        break;
                                    case ".pfx":
                                    case ".p12":
                                        // PFX and P12 files ask for a password in InputBox and are
                                        // always added to the address book.
                                        InputBox box = new InputBox();
                                        if (box.ShowDialog() == DialogResult.OK)
                                        {
                                            try
                                            {
                                                cert = new X509Certificate2(file, box.Password);

                                                store = new X509Store(StoreName.AddressBook, System.Security.Cryptography.X509Certificates.StoreLocation.CurrentUser);
                                                store.Open(OpenFlags.MaxAllowed | OpenFlags.ReadWrite);
                                                store.Add(cert);
                                                store.Close();
                                            }

                                            catch (Exception)
                                            {
                                                // Any failure while loading or adding is reported
                                                // with the same wrong-password message.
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
                            {
                                throw new Exception("Đường dẫn tệp không tồn tại");
                            }
                        }
                        catch (Exception ex)
                        {
                            // One line per failed file in the form "path - message".
                            sError.Append(string.Format("{0} - {1}{2}", file, ex.Message, Environment.NewLine));
                        }
                    }

                    // An empty error list means every file was imported.
                    if(!string.IsNullOrEmpty(sError.ToString()))
                    {
                        string msg = string.Format("Những tệp sau đây không import đươc:{0}{1}", Environment.NewLine, sError.ToString());
                        MessageBox.Show(msg, "Import certificates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Thêm chứng thư số thành công!", "Import certificates", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    
                    // The certificate tree is rebuilt only after the dialog returned OK.
                    this.toolStripButton8_Click(null, null);

                }
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void barButtonItem2_ItemClick_2(object sender, ItemClickEventArgs e)
        {
            // Opens the configuration dialog modally from the ribbon button.
            DevExpress.XtraEditors.XtraForm frm = new frmsConfig();
            frm.ShowDialog();
        }

        private void treeView1_Click(object sender, EventArgs e)
        {
            
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only certificate nodes get the detail menu, and they are selected on click so a
            // right click acts on the clicked node; category roots get no menu.
            TreeNode node = e.Node;
            if (node.Level == 1)
            {
                node.ContextMenuStrip = contextMenuStrip1;
                treeView1.SelectedNode = node;
            }
        }

        private void kiểmTraTìnhTrạngToolStripMenuItem_Click(object sender, EventArgs e)
        { 
            // Checks every member of the selected group (the menu is attached to level-0 nodes
            // only): not found in the stores gives state image 1 (cancel) and a tooltip.
            foreach (TreeNode node in treeView2.SelectedNode.Nodes)
            {
                TElX509Certificate cert = clsStatic.Find_Certificate(node.Text);
                if (cert == null)
                {
                    node.StateImageIndex = 1;
                    node.ToolTipText = "Không tìm thấy chứng thư số";
                }
                else
                {
                    // clsStatic.CheckCertificate at the current time returns 0 for a good
                    // certificate (state image 0) and 1 to 5 for the tooltip cases below (expired,
                    // path error, revoked, not checkable, CRL not updated); any other nonzero code
                    // sets state image 1 and leaves the tooltip as it was.
                    int ret = clsStatic.CheckCertificate(clsStatic.Find_Certificate(node.Text),DateTime.Now);
                    if (ret == 0)
                    {
                        node.StateImageIndex = 0;
                        node.ToolTipText = "Tốt.";
                    }
                    else
                    {
                        node.StateImageIndex = 1;
                        if (ret == 1)
                            node.ToolTipText = "Hết hạn sử dụng.";
                        if (ret == 2)
                            node.ToolTipText = "Lỗi đường dẫn chứng thực.";
                        if (ret == 3)
                            node.ToolTipText = "Bị hủy bỏ.";
                        if (ret == 4)
                            node.ToolTipText = "Không kiểm tra được.";
                        if (ret == 5)
                            node.ToolTipText = "Danh sách hủy bỏ chưa cập nhật.";
                        
                    }
                }
            }
        }

        private void loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Bạn có muốn loại bỏ các chứng thư số không hợp lệ hay không?", "VELTARA", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Removes the members marked by the status check (state image 1) from the selected
                // group; members never checked keep the default StateImageIndex of -1 and stay.
                // The ArrayList snapshot lets nodes be removed during the loop.
                foreach (TreeNode node in new System.Collections.ArrayList(treeView2.SelectedNode.Nodes))
                {
                    if (node.StateImageIndex == 1)
                        node.Remove();
                    Application.DoEvents();
                    
                }

            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closing goes through Main_FormClosing, which offers to save unsaved group changes.
            this.Close();

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The save button reuses the ribbon save handler.
            luu_ItemClick(null,null);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, and with it the image lists and context menus, only
            // on an explicit dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: the four treeView1 roots are added in a fixed order and with fixed texts
        /// that the index-based and text-based code depends on. Button handlers do not follow their
        /// names: themnhom, suanhom and xoanhom call toolStripButton7, 6 and 5, xoachungthuso calls
        /// toolStripButton9 and btnchon calls simpleButton1_Click.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Chứng thư số sở hữu");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Danh bạ chứng thư số");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Sub CA");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Root CA");
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.ribbon = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.luu = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeView2 = new TreeViewMS.TreeViewMS();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.themnhom = new System.Windows.Forms.ToolStripButton();
            this.suanhom = new System.Windows.Forms.ToolStripButton();
            this.xoanhom = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox2 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.treeView1 = new TreeViewMS.TreeViewMS();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton10 = new System.Windows.Forms.ToolStripButton();
            this.xoachungthuso = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton8 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBox1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.btnchonhhieu = new DevExpress.XtraEditors.SimpleButton();
            this.btnchon = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.thôngTinChiTiếtToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loạiBỏToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.kiểmTraTìnhTrạngToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // ribbon
            // 
            this.ribbon.ApplicationIcon = ((System.Drawing.Bitmap)(resources.GetObject("ribbon.ApplicationIcon")));
            this.ribbon.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.luu,
            this.barButtonItem2});
            this.ribbon.Location = new System.Drawing.Point(0, 0);
            this.ribbon.MaxItemId = 13;
            this.ribbon.Name = "ribbon";
            this.ribbon.PageHeaderItemLinks.Add(this.luu);
            this.ribbon.PageHeaderItemLinks.Add(this.barButtonItem2);
            this.ribbon.ShowCategoryInCaption = false;
            this.ribbon.ShowToolbarCustomizeItem = false;
            this.ribbon.Size = new System.Drawing.Size(797, 48);
            this.ribbon.Toolbar.ShowCustomizeItem = false;
            this.ribbon.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // luu
            // 
            this.luu.Caption = "Lưu";
            this.luu.Glyph = global::CertificateManage.Properties.Resources.Save;
            this.luu.Id = 8;
            this.luu.Name = "luu";
            toolTipTitleItem1.Appearance.Image = global::CertificateManage.Properties.Resources.Save;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.Image = global::CertificateManage.Properties.Resources.Save;
            toolTipTitleItem1.Text = "Lưu";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Lưu kết quả tạo nhóm.";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.luu.SuperTip = superToolTip1;
            this.luu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.luu_ItemClick);
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "barButtonItem2";
            this.barButtonItem2.Glyph = global::CertificateManage.Properties.Resources.Config;
            this.barButtonItem2.Id = 12;
            this.barButtonItem2.Name = "barButtonItem2";
            toolTipTitleItem2.Appearance.Image = global::CertificateManage.Properties.Resources.Config;
            toolTipTitleItem2.Appearance.Options.UseImage = true;
            toolTipTitleItem2.Image = global::CertificateManage.Properties.Resources.Config;
            toolTipTitleItem2.Text = "Cầu hình";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Cấu hình kiểm tra tình trang chứng thư số trực tuyến(CRL)";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonItem2.SuperTip = superToolTip2;
            this.barButtonItem2.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem2_ItemClick_2);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelControl1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.btnchonhhieu);
            this.panel1.Controls.Add(this.btnchon);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(797, 473);
            this.panel1.TabIndex = 5;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
            this.panelControl1.Controls.Add(this.btnClose);
            this.panelControl1.Controls.Add(this.btnSave);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 412);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(797, 61);
            this.panelControl1.TabIndex = 23;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(668, 15);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(117, 34);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Đóng";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(514, 15);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(117, 34);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "Lưu thay đổi";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.treeView2);
            this.groupBox2.Controls.Add(this.toolStrip2);
            this.groupBox2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox2.Location = new System.Drawing.Point(437, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(348, 400);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Danh sách nhóm chứng thư số";
            // 
            // treeView2
            // 
            this.treeView2.AllowDrop = true;
            this.treeView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView2.FullRowSelect = true;
            this.treeView2.ImageIndex = 1;
            this.treeView2.ImageList = this.imageList1;
            this.treeView2.Location = new System.Drawing.Point(3, 42);
            this.treeView2.Name = "treeView2";
            this.treeView2.SelectedImageIndex = 1;
            this.treeView2.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeView2.SelectedNodes")));
            this.treeView2.ShowNodeToolTips = true;
            this.treeView2.Size = new System.Drawing.Size(342, 355);
            this.treeView2.StateImageList = this.imageList2;
            this.treeView2.TabIndex = 7;
            this.treeView2.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView2_BeforeExpand);
            this.treeView2.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView2_DragDrop);
            this.treeView2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView2_AfterSelect);
            this.treeView2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView2_MouseMove);
            this.treeView2.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView2_DragEnter);
            this.treeView2.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView2_NodeMouseClick);
            this.treeView2.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView2_BeforeSelect);
            this.treeView2.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView2_ItemDrag);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "cert.png");
            this.imageList1.Images.SetKeyName(1, "users_two_48.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "accepted_48.png");
            this.imageList2.Images.SetKeyName(1, "cancel_48.png");
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.themnhom,
            this.suanhom,
            this.xoanhom,
            this.toolStripSeparator2,
            this.toolStripLabel2,
            this.toolStripTextBox2,
            this.toolStripButton2,
            this.toolStripButton4});
            this.toolStrip2.Location = new System.Drawing.Point(3, 17);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(342, 25);
            this.toolStrip2.TabIndex = 20;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // themnhom
            // 
            this.themnhom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.themnhom.Image = global::CertificateManage.Properties.Resources.AddNew;
            this.themnhom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.themnhom.Name = "themnhom";
            this.themnhom.Size = new System.Drawing.Size(23, 22);
            this.themnhom.Text = "Thêm nhóm";
            this.themnhom.Click += new System.EventHandler(this.toolStripButton7_Click);
            // 
            // suanhom
            // 
            this.suanhom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.suanhom.Enabled = false;
            this.suanhom.Image = global::CertificateManage.Properties.Resources.Edit;
            this.suanhom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.suanhom.Name = "suanhom";
            this.suanhom.Size = new System.Drawing.Size(23, 22);
            this.suanhom.Text = "Sửa nhóm";
            this.suanhom.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // xoanhom
            // 
            this.xoanhom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.xoanhom.Image = global::CertificateManage.Properties.Resources.Del;
            this.xoanhom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.xoanhom.Name = "xoanhom";
            this.xoanhom.Size = new System.Drawing.Size(23, 22);
            this.xoanhom.Text = "Xóa";
            this.xoanhom.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(60, 22);
            this.toolStripLabel2.Text = "Tìm kiếm:";
            // 
            // toolStripTextBox2
            // 
            this.toolStripTextBox2.Name = "toolStripTextBox2";
            this.toolStripTextBox2.Size = new System.Drawing.Size(140, 25);
            this.toolStripTextBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox2_KeyUp);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::CertificateManage.Properties.Resources.Search;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "Tìm";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::CertificateManage.Properties.Resources.eraser;
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(23, 20);
            this.toolStripButton4.Text = "Hủy đánh dấu";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.treeView1);
            this.groupBox1.Controls.Add(this.toolStrip1);
            this.groupBox1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.groupBox1.Location = new System.Drawing.Point(12, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(354, 400);
            this.groupBox1.TabIndex = 21;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Danh sách chứng thư số trong Windows";
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.FullRowSelect = true;
            this.treeView1.ImageIndex = 1;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(3, 42);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "Node0";
            treeNode1.Text = "Chứng thư số sở hữu";
            treeNode2.Name = "Node1";
            treeNode2.Text = "Danh bạ chứng thư số";
            treeNode3.Name = "Node0";
            treeNode3.Text = "Sub CA";
            treeNode4.Name = "Node1";
            treeNode4.Text = "Root CA";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4});
            this.treeView1.SelectedImageIndex = 1;
            this.treeView1.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("treeView1.SelectedNodes")));
            this.treeView1.Size = new System.Drawing.Size(348, 355);
            this.treeView1.TabIndex = 5;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
            this.treeView1.Click += new System.EventHandler(this.treeView1_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton10,
            this.xoachungthuso,
            this.toolStripButton8,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripTextBox1,
            this.toolStripButton1,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(3, 17);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(348, 25);
            this.toolStrip1.TabIndex = 19;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton10
            // 
            this.toolStripButton10.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton10.Image = global::CertificateManage.Properties.Resources.AddNew;
            this.toolStripButton10.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton10.Name = "toolStripButton10";
            this.toolStripButton10.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton10.Text = "Thêm chứng thư số";
            this.toolStripButton10.Click += new System.EventHandler(this.toolStripButton10_Click);
            // 
            // xoachungthuso
            // 
            this.xoachungthuso.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.xoachungthuso.Enabled = false;
            this.xoachungthuso.Image = global::CertificateManage.Properties.Resources.Del;
            this.xoachungthuso.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.xoachungthuso.Name = "xoachungthuso";
            this.xoachungthuso.Size = new System.Drawing.Size(23, 22);
            this.xoachungthuso.Text = "Xóa chứng thư số";
            this.xoachungthuso.Click += new System.EventHandler(this.toolStripButton9_Click);
            // 
            // toolStripButton8
            // 
            this.toolStripButton8.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton8.Image = global::CertificateManage.Properties.Resources.Refresh2;
            this.toolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton8.Name = "toolStripButton8";
            this.toolStripButton8.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton8.Text = "Làm mới danh sách";
            this.toolStripButton8.Click += new System.EventHandler(this.toolStripButton8_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(60, 22);
            this.toolStripLabel1.Text = "Tìm kiếm:";
            // 
            // toolStripTextBox1
            // 
            this.toolStripTextBox1.Name = "toolStripTextBox1";
            this.toolStripTextBox1.Size = new System.Drawing.Size(140, 25);
            this.toolStripTextBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBox1_KeyUp);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::CertificateManage.Properties.Resources.Search;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton1.Text = "Tìm";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::CertificateManage.Properties.Resources.eraser;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton3.Text = "Hủy đánh dấu";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // btnchonhhieu
            // 
            this.btnchonhhieu.Enabled = false;
            this.btnchonhhieu.Location = new System.Drawing.Point(377, 146);
            this.btnchonhhieu.Name = "btnchonhhieu";
            this.btnchonhhieu.Size = new System.Drawing.Size(49, 30);
            toolTipItem3.Text = "Lựa chọn nhóm chứng thư số.";
            superToolTip3.Items.Add(toolTipItem3);
            this.btnchonhhieu.SuperTip = superToolTip3;
            this.btnchonhhieu.TabIndex = 17;
            this.btnchonhhieu.Text = ">>";
            this.btnchonhhieu.Click += new System.EventHandler(this.btnchonhhieu_Click);
            // 
            // btnchon
            // 
            this.btnchon.Enabled = false;
            this.btnchon.Location = new System.Drawing.Point(377, 100);
            this.btnchon.Name = "btnchon";
            this.btnchon.Size = new System.Drawing.Size(49, 30);
            toolTipItem4.Text = "Lựa chọn chứng thư số.";
            superToolTip4.Items.Add(toolTipItem4);
            this.btnchon.SuperTip = superToolTip4;
            this.btnchon.TabIndex = 16;
            this.btnchon.Text = ">";
            this.btnchon.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "(*.pfx,*.pem,*.cer,*.crt,*.der)|*.pfx;*.cer;*.pem;*.crt;*.der";
            this.openFileDialog1.Multiselect = true;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thôngTinChiTiếtToolStripMenuItem,
            this.loạiBỏToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(166, 48);
            // 
            // thôngTinChiTiếtToolStripMenuItem
            // 
            this.thôngTinChiTiếtToolStripMenuItem.Image = global::CertificateManage.Properties.Resources.property32;
            this.thôngTinChiTiếtToolStripMenuItem.Name = "thôngTinChiTiếtToolStripMenuItem";
            this.thôngTinChiTiếtToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.thôngTinChiTiếtToolStripMenuItem.Text = "Thông tin chi tiết";
            this.thôngTinChiTiếtToolStripMenuItem.Click += new System.EventHandler(this.thôngTinChiTiếtToolStripMenuItem_Click);
            // 
            // loạiBỏToolStripMenuItem
            // 
            this.loạiBỏToolStripMenuItem.Image = global::CertificateManage.Properties.Resources.Del;
            this.loạiBỏToolStripMenuItem.Name = "loạiBỏToolStripMenuItem";
            this.loạiBỏToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.loạiBỏToolStripMenuItem.Text = "Loại bỏ";
            this.loạiBỏToolStripMenuItem.Visible = false;
            this.loạiBỏToolStripMenuItem.Click += new System.EventHandler(this.loạiBỏToolStripMenuItem_Click);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2});
            this.contextMenuStrip2.Name = "contextMenuStrip1";
            this.contextMenuStrip2.Size = new System.Drawing.Size(166, 48);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::CertificateManage.Properties.Resources.property32;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.toolStripMenuItem1.Text = "Thông tin chi tiết";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Image = global::CertificateManage.Properties.Resources.Del;
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(165, 22);
            this.toolStripMenuItem2.Text = "Loại bỏ";
            this.toolStripMenuItem2.Visible = false;
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kiểmTraTìnhTrạngToolStripMenuItem,
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(281, 48);
            // 
            // kiểmTraTìnhTrạngToolStripMenuItem
            // 
            this.kiểmTraTìnhTrạngToolStripMenuItem.Image = global::CertificateManage.Properties.Resources.accepted_48;
            this.kiểmTraTìnhTrạngToolStripMenuItem.Name = "kiểmTraTìnhTrạngToolStripMenuItem";
            this.kiểmTraTìnhTrạngToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.kiểmTraTìnhTrạngToolStripMenuItem.Text = "Kiểm tra tình trạng";
            this.kiểmTraTìnhTrạngToolStripMenuItem.Click += new System.EventHandler(this.kiểmTraTìnhTrạngToolStripMenuItem_Click);
            // 
            // loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem
            // 
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem.Image = global::CertificateManage.Properties.Resources.cancel_48;
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem.Name = "loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem";
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem.Text = "Loại bỏ các chứng thư số không hợp lệ";
            this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem.Click += new System.EventHandler(this.loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem_Click);
            // 
            // Main
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(797, 521);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.ribbon);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(805, 525);
            this.MinimumSize = new System.Drawing.Size(805, 525);
            this.Name = "Main";
            this.Ribbon = this.ribbon;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Quản lý chứng thư số theo nhóm - VELTARA";
            this.Load += new System.EventHandler(this.Main_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbon;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Multi-select group tree with two levels: groups at level 0 and member texts at level 1.
        /// </summary>
        private TreeViewMS.TreeViewMS treeView2;
        /// <summary>
        /// Multi-select certificate tree whose four roots hold the owned, address-book, Sub CA and
        /// Root CA certificates.
        /// </summary>
        private TreeViewMS.TreeViewMS treeView1;
        /// <summary>
        /// Shared by both trees: index 0 is the certificate icon and index 1 is the group icon.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        /// <summary>
        /// The "&gt;&gt;" button, which adds a whole category to the selected group.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnchonhhieu;
        /// <summary>
        /// The "&gt;" button, which adds the selected certificates to the selected group.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton btnchon;
        private DevExpress.XtraBars.BarButtonItem luu;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox2;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton4;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        /// <summary>
        /// Its filter covers pfx, pem, cer, crt and der files for the TElX509Certificate import
        /// path.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// Context menu for certificate nodes in treeView1, attached on click or select.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem thôngTinChiTiếtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loạiBỏToolStripMenuItem;
        /// <summary>
        /// Context menu for group members in treeView2.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripButton toolStripButton10;
        /// <summary>
        /// Enabled only while a certificate node is selected in treeView1.
        /// </summary>
        private System.Windows.Forms.ToolStripButton xoachungthuso;
        private System.Windows.Forms.ToolStripButton toolStripButton8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ToolStripButton themnhom;
        /// <summary>
        /// Enabled only while a group node is selected in treeView2.
        /// </summary>
        private System.Windows.Forms.ToolStripButton suanhom;
        private System.Windows.Forms.ToolStripButton xoanhom;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        /// <summary>
        /// State images for the status check: 0 is the accepted icon and 1 is the cancel icon.
        /// </summary>
        private System.Windows.Forms.ImageList imageList2;
        /// <summary>
        /// Context menu for group nodes, offering the status check and removal of invalid members.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem kiểmTraTìnhTrạngToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loạiBỏCácChứngThưSốKhôngHợpLệToolStripMenuItem;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private DevExpress.XtraEditors.SimpleButton btnSave;
    }
}
