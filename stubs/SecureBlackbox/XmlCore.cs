// Stand-in for SecureBlackbox's XML signature / XAdES / TSP / message classes (XML DOM and lookup helpers), written from the callers, handing on to System.Security.Cryptography.Xml, System.Security.Cryptography.Pkcs and BouncyCastle.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;

namespace SBXMLCore
{
    /// <summary>A node of an XML document, over a System.Xml node (one wrapper per node).</summary>
    public class TElXMLDOMNode
    {
        private static readonly ConditionalWeakTable<XmlNode, TElXMLDOMNode> wrappers = new ConditionalWeakTable<XmlNode, TElXMLDOMNode>();

        internal TElXMLDOMNode(XmlNode node)
        {
            Node = node;
            if (node != null && !wrappers.TryGetValue(node, out _)) wrappers.Add(node, this);
        }

        internal XmlNode Node { get; private set; }

        internal static TElXMLDOMNode Wrap(XmlNode node)
        {
            if (node == null) return null;
            TElXMLDOMNode w;
            if (wrappers.TryGetValue(node, out w)) return w;
            if (node is XmlDocument) return new TElXMLDOMDocument((XmlDocument)node);
            if (node is XmlElement) return new TElXMLDOMElement((XmlElement)node);
            return new TElXMLDOMNode(node);
        }

        public string LocalName { get { return Node.LocalName; } }
        public TElXMLDOMNode ParentNode { get { return Wrap(Node.ParentNode); } }

        /// <summary>The children; a document's list leaves out its XML declaration, document type and white space.</summary>
        public TElXMLDOMNodeList ChildNodes { get { return new TElXMLDOMNodeList(this); } }

        public TElXMLDOMNode FirstChild { get { return ChildNodes[0]; } }
    }

    /// <summary>Children of a node; an index out of range gives null.</summary>
    public class TElXMLDOMNodeList
    {
        private readonly System.Collections.Generic.List<XmlNode> nodes = new System.Collections.Generic.List<XmlNode>();

        internal TElXMLDOMNodeList(TElXMLDOMNode parent)
        {
            bool top = parent.Node is XmlDocument;
            foreach (XmlNode n in parent.Node.ChildNodes)
            {
                if (top && (n is XmlDeclaration || n is XmlDocumentType || n is XmlWhitespace || n is XmlSignificantWhitespace)) continue;
                nodes.Add(n);
            }
        }

        public TElXMLDOMNode this[int index]
        {
            get { return index >= 0 && index < nodes.Count ? TElXMLDOMNode.Wrap(nodes[index]) : null; }
        }
    }

    public class TElXMLDOMElement : TElXMLDOMNode
    {
        internal TElXMLDOMElement(XmlElement element) : base(element) { }

        internal XmlElement Element { get { return (XmlElement)Node; } }

        /// <summary>The attribute's value, "" when it is absent.</summary>
        public string GetAttribute(string name) { return Element.GetAttribute(name); }

        public void SetAttribute(string name, string value) { Element.SetAttribute(name, value); }
    }

    /// <summary>An XML document (white space kept as read, no external resources resolved).</summary>
    public class TElXMLDOMDocument : TElXMLDOMNode
    {
        public TElXMLDOMDocument() : base(NewDocument()) { }

        internal TElXMLDOMDocument(XmlDocument document) : base(document) { }

        internal XmlDocument Document { get { return (XmlDocument)Node; } }

        internal static XmlDocument NewDocument()
        {
            return new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
        }

        public TElXMLDOMElement DocumentElement { get { return (TElXMLDOMElement)Wrap(Document.DocumentElement); } }

        public void LoadFromStream(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(stream, settings))
                Document.Load(reader);
        }

        /// <summary>Writes the document as it stands (no re-indenting), in the encoding its declaration names (UTF-8 without BOM otherwise).</summary>
        public void SaveToStream(Stream stream)
        {
            Encoding enc = new UTF8Encoding(false);
            XmlDeclaration decl = Document.FirstChild as XmlDeclaration;
            if (decl != null && !string.IsNullOrEmpty(decl.Encoding) && !decl.Encoding.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
            {
                try { enc = Encoding.GetEncoding(decl.Encoding); } catch (ArgumentException) { }
            }
            XmlTextWriter writer = new XmlTextWriter(stream, enc) { Formatting = Formatting.None };
            Document.WriteTo(writer);
            writer.Flush();
        }
    }
}

namespace SBXMLUtils
{
    using SBXMLCore;

    public static class __Global
    {
        /// <summary>The element itself or its first descendant with that local name (and namespace, unless null or "").</summary>
        public static TElXMLDOMElement FindElementByName(TElXMLDOMElement element, string localName, string namespaceURI)
        {
            if (element == null) return null;
            XmlElement e = Find(element.Element, x => x.LocalName == localName && (string.IsNullOrEmpty(namespaceURI) || x.NamespaceURI == namespaceURI));
            return (TElXMLDOMElement)TElXMLDOMNode.Wrap(e);
        }

        /// <summary>The element itself or its first descendant whose Id (id, ID) attribute has that value.</summary>
        public static TElXMLDOMElement FindElementById(TElXMLDOMElement element, string id)
        {
            if (element == null || string.IsNullOrEmpty(id)) return null;
            return (TElXMLDOMElement)TElXMLDOMNode.Wrap(FindById(element.Element, id));
        }

        /// <summary>"abc" for "#abc" and "#xpointer(id('abc'))"; "" for anything else.</summary>
        public static string ExtractIdFromLocalURI(string uri)
        {
            if (string.IsNullOrEmpty(uri) || uri[0] != '#') return "";
            string s = uri.Substring(1);
            if (s.StartsWith("xpointer(id(", StringComparison.Ordinal) && s.EndsWith("))", StringComparison.Ordinal))
                s = s.Substring(12, s.Length - 14).Trim('\'', '"');
            return s.StartsWith("xpointer(", StringComparison.Ordinal) ? "" : s;
        }

        internal static XmlElement FindById(XmlElement root, string id)
        {
            return Find(root, x => x.GetAttribute("Id") == id || x.GetAttribute("ID") == id || x.GetAttribute("id") == id);
        }

        internal static XmlElement Find(XmlElement root, Func<XmlElement, bool> match)
        {
            if (root == null) return null;
            if (match(root)) return root;
            foreach (XmlNode n in root.ChildNodes)
            {
                XmlElement found = Find(n as XmlElement, match);
                if (found != null) return found;
            }
            return null;
        }
    }
}
