/*
 * Wraps an XmlDocument loaded from text or a file and offers index-based reads and simple writes
 * by XPath. Text that fails to parse is retried inside a synthetic xmlhelper root, and the
 * fragment flag makes Save strip that root again. Every reader goes through Node, which uses
 * GetNodeList's two-step lookup, then optionally Child, then Text or Attribute; each step turns a
 * missing node into null or "". Load errors are logged and leave an empty document, so later reads
 * return "" or 0.
 */
using System;
using System.Xml;

namespace Base.Xml
{
    /// <summary>
    /// 读写 XML。文本可以是完整文档，也可以是没有单一根节点的片段（如 "&lt;del&gt;7&lt;/del&gt;&lt;timecontent&gt;…"）。
    /// 相对路径先从文档查找，找不到再从根节点下查找；取不到值时返回 ""。
    /// </summary>
    public class XmlHelper : IDisposable
    {
        /// <summary>
        /// The field is replaced rather than cleared, both on a load failure and in Dispose.
        /// </summary>
        private XmlDocument doc = new XmlDocument();
        /// <summary>
        /// True when the text was wrapped in the xmlhelper root; Save then returns only that root's
        /// inner XML.
        /// </summary>
        private bool fragment;

        /// <param name="path">XML 文件路径（xml 为空时读取）</param>
        /// <param name="xml">XML 文本</param>
        public XmlHelper(string path, string xml)
        {
            doc.XmlResolver = null;
            try
            {
                // A non-empty xml argument wins; the file is read only when no text was passed.
                if (string.IsNullOrEmpty(xml) && !string.IsNullOrEmpty(path))
                {
                    xml = Base.IO.File.ReadFile(path);
                }
                if (!string.IsNullOrEmpty(xml))
                {
                    try
                    {
                        doc.LoadXml(xml);
                    }
                    catch (XmlException)
                    {
                        // "<del>7</del><timecontent>…" has two roots, so the first load fails and
                        // the text is loaded as <xmlhelper><del>7</del>…</xmlhelper>. Text that
                        // fails again falls through to the outer catch.
                        doc.LoadXml("<xmlhelper>" + xml + "</xmlhelper>");
                        fragment = true;
                    }
                }
            }
            catch (Exception e)
            {
                Base.Error.Error.WriteError(e);
                // The fresh document has no root: queries find nothing, and Save returns "".
                doc = new XmlDocument();
            }
        }

        /// <summary>与路径相符的节点</summary>
        public XmlNodeList GetNodeList(string xpath)
        {
            XmlNodeList list = doc.SelectNodes(xpath);
            // Only relative paths get a second try, evaluated from the root. In a wrapped
            // fragment, "del" matches nothing from the document node but finds <del> under
            // xmlhelper.
            if (list.Count == 0 && !xpath.StartsWith("/") && doc.DocumentElement != null) list = doc.DocumentElement.SelectNodes(xpath);
            return list;
        }

        private XmlNode Node(string xpath, int index)
        {
            XmlNodeList list = GetNodeList(xpath);
            // A negative or out-of-range index gives null instead of throwing.
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        private static XmlNode Child(XmlNode node, string name, int index)
        {
            if (node == null) return null;
            // name is evaluated as an XPath relative to node.
            XmlNodeList list = node.SelectNodes(name);
            return index >= 0 && index < list.Count ? list[index] : null;
        }

        private static string Text(XmlNode node)
        {
            return node == null ? "" : node.InnerText;
        }

        private static string Attribute(XmlNode node, string name)
        {
            // Non-element nodes can have null Attributes, so that check comes before the lookup.
            XmlAttribute a = node == null || node.Attributes == null ? null : node.Attributes[name];
            return a == null ? "" : a.Value;
        }

        /// <summary>相符节点的个数</summary>
        public int GetNodeListLength(string xpath)
        {
            return GetNodeList(xpath).Count;
        }

        /// <summary>第一个相符节点的子元素个数</summary>
        public int GetNodeLength(string xpath)
        {
            XmlNode node = Node(xpath, 0);
            int n = 0;
            // Only element children are counted; text, whitespace and comments are skipped, so
            // <a>x<b/><c/></a> gives 2.
            if (node != null) foreach (XmlNode c in node.ChildNodes) if (c.NodeType == XmlNodeType.Element) n++;
            return n;
        }

        public string GetValue(string xpath)
        {
            return Text(Node(xpath, 0));
        }

        public string GetValue(string xpath, int index)
        {
            return Text(Node(xpath, index));
        }

        public string GetValue(string xpath, int index, string child)
        {
            return Text(Child(Node(xpath, index), child, 0));
        }

        public string GetValue(string xpath, int index, string child, int childIndex)
        {
            return Text(Child(Node(xpath, index), child, childIndex));
        }

        public string GetAttributeValue(string xpath, string attribute)
        {
            return Attribute(Node(xpath, 0), attribute);
        }

        public string GetAttributeValue(string xpath, int index, string attribute)
        {
            return Attribute(Node(xpath, index), attribute);
        }

        public string GetAttributeValue(string xpath, int index, string child, int childIndex, string attribute)
        {
            return Attribute(Child(Node(xpath, index), child, childIndex), attribute);
        }

        /// <summary>设置第一个相符元素的属性</summary>
        public void SetAttributeValue(string xpath, string attribute, string value)
        {
            // A match that is not an element, such as a text node, is left unchanged.
            XmlElement e = Node(xpath, 0) as XmlElement;
            if (e != null) e.SetAttribute(attribute, value);
        }

        /// <summary>设置第一个相符节点的文本（原为 CDATA 时仍写成 CDATA）</summary>
        public void SetValue(string xpath, string value)
        {
            XmlNode node = Node(xpath, 0);
            if (node == null) return;
            // A lone CDATA child stays CDATA. Any other content, including mixed content, is
            // replaced by one escaped text node.
            if (node.FirstChild is XmlCDataSection && node.ChildNodes.Count == 1) node.FirstChild.Value = value;
            else node.InnerText = value;
        }

        /// <summary>当前的 XML 文本</summary>
        public string Save()
        {
            if (doc.DocumentElement == null) return "";
            // Returns the full document including any declaration, or, for a wrapped fragment,
            // only the children of the synthetic root.
            return fragment ? doc.DocumentElement.InnerXml : doc.OuterXml;
        }

        public void Dispose()
        {
            // Releases the tree by swapping in an empty document. The instance stays usable but
            // empty, and Save then returns "".
            doc = new XmlDocument();
        }
    }
}
