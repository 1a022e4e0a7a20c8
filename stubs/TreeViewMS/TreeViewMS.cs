// Stand-in for the TreeViewMS control: a WinForms TreeView in which Ctrl+click adds a node to the
// selection and Shift+click selects the nodes between the last selected one and the clicked one.
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TreeViewMS
{
    public class TreeViewMS : TreeView
    {
        private ArrayList selectedNodes = new ArrayList();
        private TreeNode lastNode;

        /// <summary>The selected nodes, in the order they were selected.</summary>
        public ArrayList SelectedNodes
        {
            get { return selectedNodes; }
            set
            {
                ClearSelection();
                if (value != null)
                    foreach (TreeNode node in value)
                        Select(node);
            }
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            // Mono tells of one click twice when a handler has already selected the clicked node: act on the first only
            if (e.Node == null || e.Node == SelectedNode)
                return;
            if ((ModifierKeys & Keys.Control) != 0)
            {
                if (selectedNodes.Contains(e.Node))
                    Unselect(e.Node);
                else
                    Select(e.Node);
            }
            else if ((ModifierKeys & Keys.Shift) != 0 && lastNode != null && lastNode.Parent == e.Node.Parent)
            {
                TreeNodeCollection siblings = e.Node.Parent == null ? Nodes : e.Node.Parent.Nodes;
                int from = System.Math.Min(lastNode.Index, e.Node.Index), to = System.Math.Max(lastNode.Index, e.Node.Index);
                ClearSelection();
                for (int i = from; i <= to; i++)
                    Select(siblings[i]);
            }
            else
            {
                ClearSelection();
                Select(e.Node);
            }
            lastNode = e.Node;
        }

        private void Select(TreeNode node)
        {
            selectedNodes.Add(node);
            node.BackColor = Color.LightSteelBlue;
        }

        private void Unselect(TreeNode node)
        {
            selectedNodes.Remove(node);
            node.BackColor = BackColor;
        }

        private void ClearSelection()
        {
            foreach (TreeNode node in selectedNodes.ToArray())
                Unselect(node);
        }
    }
}
