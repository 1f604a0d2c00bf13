/*
 * Edits an XML configuration file, by default the site's web.config, in memory and writes it back.
 * The constructor loads the file, or starts from an empty configuration root if there is none.
 * modifyElement and removeElement use Find to locate child elements under an XPath by matching
 * attributes, and Ensure creates any missing parent elements. GetValue reads one attribute and
 * leaves it in Message. Nothing reaches disk until saveConfigDoc, which wraps the save between
 * ConfigWrite.Hold and Reload.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Base.Xml
{
    /// <summary>
    /// 修改 web.config 之类的配置文件
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Whitespace is preserved in this document, so saving keeps the file's existing layout and
        /// indentation.
        /// </summary>
        private readonly XmlDocument doc = new XmlDocument();
        /// <summary>
        /// Physical path, used both for the existence check and as the save target.
        /// </summary>
        private readonly string path;

        /// <summary>最近一次 GetValue 取得的值</summary>
        public string Message = "";

        /// <summary>网站的 web.config</summary>
        public Config(int type)
            : this(Base.Fun.Management.RealDirectory() + "web.config")
        {
        }

        /// <summary>指定路径的配置文件（物理路径）</summary>
        public Config(string path)
        {
            // The given path goes through Base.IO.File.Plain before it is stored.
            this.path = Base.IO.File.Plain(path);
            // With no resolver, external DTDs and entities referenced by the file are not fetched
            // during loading.
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            // If the file is missing, the document starts as an empty configuration root, and
            // saveConfigDoc then creates the file.
            if (System.IO.File.Exists(this.path)) doc.Load(this.path);
            else doc.LoadXml("<configuration></configuration>");
        }

        /// <summary>找到（没有时逐级建立）路径对应的元素，路径如 "//configuration//system.web//httpModules"</summary>
        private XmlElement Ensure(string xpath)
        {
            // Fast path: the whole XPath already resolves to an element.
            XmlElement node = doc.SelectSingleNode(xpath) as XmlElement;
            if (node != null) return node;
            // The path is walked segment by segment. The first segment always maps onto the
            // existing document element, whatever its name; each later segment is looked up as a
            // child by name and appended if absent. On an empty root,
            // "//configuration//system.web//httpModules" creates system.web and then httpModules.
            XmlNode parent = doc;
            foreach (string name in xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // 第一段是根节点
                XmlNode next = parent == doc ? doc.DocumentElement : parent.SelectSingleNode(name);
                if (next == null)
                {
                    next = doc.CreateElement(name);
                    parent.AppendChild(next);
                }
                parent = next;
            }
            return (XmlElement)parent;
        }

        /// <summary>
        /// Returns the first child of the xpath node that has this element name and every given
        /// attribute value. An absent attribute compares as "", and an empty dictionary matches the
        /// first element with that name. The result is null when the xpath node itself is missing.
        /// </summary>
        private XmlElement Find(string xpath, string element, Dictionary<string, string> attributes)
        {
            XmlNode parent = doc.SelectSingleNode(xpath);
            if (parent == null) return null;
            foreach (XmlNode n in parent.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null || e.Name != element) continue;
                bool same = true;
                foreach (KeyValuePair<string, string> kv in attributes)
                {
                    if (e.GetAttribute(kv.Key) != kv.Value) same = false;
                }
                if (same) return e;
            }
            return null;
        }

        /// <summary>设置 appSettings 的值（没有时添加）</summary>
        public void modifyElement(string key, string value)
        {
            // appSettings entries have the form <add key=".." value=".."/>; this updates the value
            // of an existing entry or appends a new one.
            modifyElement("//configuration/appSettings", "add", "key", key, new Dictionary<string, string> { { "value", value } });
        }

        /// <summary>在 xpath 下找 keyAttribute=keyValue 的 element（没有时添加），并设置 attributes</summary>
        public void modifyElement(string xpath, string element, string keyAttribute, string keyValue, Dictionary<string, string> attributes)
        {
            // Only the key attribute identifies the element. The given attributes are then
            // overwritten or added, and no attribute is ever removed.
            XmlElement e = Find(xpath, element, new Dictionary<string, string> { { keyAttribute, keyValue } });
            if (e == null)
            {
                e = doc.CreateElement(element);
                e.SetAttribute(keyAttribute, keyValue);
                // Ensure is reached only on the create path, so parent elements are built only
                // when a new child needs them.
                Ensure(xpath).AppendChild(e);
            }
            foreach (KeyValuePair<string, string> kv in attributes) e.SetAttribute(kv.Key, kv.Value);
        }

        /// <summary>删除 appSettings 的一项</summary>
        public void removeElement(string key)
        {
            removeElement("//configuration/appSettings", "add", new Dictionary<string, string> { { "key", key } });
        }

        /// <summary>删除 xpath 下属性全部相同的 element</summary>
        public void removeElement(string xpath, string element, Dictionary<string, string> attributes)
        {
            // Find returns one match at a time, so the loop repeats until every duplicate with the
            // same attributes is gone.
            XmlElement e;
            while ((e = Find(xpath, element, attributes)) != null) e.ParentNode.RemoveChild(e);
        }

        /// <summary>appSettings 中是否有 key，值放在 Message</summary>
        public bool GetValue(string key)
        {
            return GetValue("//configuration/appSettings", "add", "key", key, "value");
        }

        /// <summary>
        /// 在 xpath 下找 attribute=attributeValue 的 element（element 为空时就是 xpath 节点本身），
        /// 有 resultAttribute 属性时返回 true，值放在 Message
        /// </summary>
        public bool GetValue(string xpath, string element, string attribute, string attributeValue, string resultAttribute)
        {
            // Cleared first, so a failed lookup leaves Message empty instead of holding the
            // previous value.
            Message = "";
            XmlElement e = string.IsNullOrEmpty(element)
                ? doc.SelectSingleNode(xpath) as XmlElement
                : Find(xpath, element, string.IsNullOrEmpty(attribute) ? new Dictionary<string, string>() : new Dictionary<string, string> { { attribute, attributeValue } });
            // An attribute that exists but is empty still returns true, with Message set to "".
            if (e == null || !e.HasAttribute(resultAttribute)) return false;
            Message = e.GetAttribute(resultAttribute);
            return true;
        }

        /// <summary>保存文件</summary>
        public void saveConfigDoc()
        {
            // Keep doc.Save between these calls. Hold also disposes any pending release timer from
            // an earlier save, so two quick saves cannot re-enable watching early.
            ConfigWrite.Hold();
            doc.Save(path);
            ConfigWrite.Reload();
        }
    }
}
