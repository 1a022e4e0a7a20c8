using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace CertificateManage
{
    /// <summary>
    /// Saves and loads the group tree as XML: groups at the first level, their certificate
    /// entries under them, each with its text.
    /// </summary>
    public class TreeViewSerializer
    {
        public void SerializeTreeView(TreeView treeView, string fileName)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("TreeView");
            document.AppendChild(root);
            foreach (TreeNode group in treeView.Nodes)
            {
                XmlElement groupElement = document.CreateElement("Group");
                groupElement.SetAttribute("Text", group.Text);
                root.AppendChild(groupElement);
                foreach (TreeNode entry in group.Nodes)
                {
                    XmlElement entryElement = document.CreateElement("Certificate");
                    entryElement.SetAttribute("Text", entry.Text);
                    groupElement.AppendChild(entryElement);
                }
            }
            document.Save(fileName);
        }

        /// <summary>Replaces the tree's nodes with the saved groups (image 1) and entries (image 0).</summary>
        public void DeserializeTreeView(TreeView treeView, string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            treeView.Nodes.Clear();
            foreach (XmlElement groupElement in document.DocumentElement.SelectNodes("Group"))
            {
                TreeNode group = new TreeNode(groupElement.GetAttribute("Text"), 1, 1);
                foreach (XmlElement entryElement in groupElement.SelectNodes("Certificate"))
                    group.Nodes.Add(new TreeNode(entryElement.GetAttribute("Text"), 0, 0));
                treeView.Nodes.Add(group);
            }
        }
    }
}
