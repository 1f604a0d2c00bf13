using System;
using System.IO;
using System.Collections;
using System.Text;
using System.Collections.Specialized;
using System.Text.RegularExpressions;

namespace CSS
{
    public class App
    {
        public static void Main(string[] args)
        {
            CssDocument doc = new CssDocument();
            doc.Load(Directory.GetCurrentDirectory() + "/test.css");
            // The indexer matches "body" exactly and case-sensitively and returns null when
            // test.css has no such rule, in which case this line throws NullReferenceException.
            // Otherwise font-size is replaced if present or added after the rule's other
            // attributes.
            doc["body"].Attributes["font-size"] = "12px";
            doc.Save(Directory.GetCurrentDirectory() + "/a.css");
            Console.Read();
        }
    }
    /// <summary>
    /// A forward-only scanner: each Parse* method skips whitespace, consumes up to and including
    /// its terminator, then skips whitespace again, so the next call starts on a significant
    /// character. m_idx is not reset when Source is assigned, so a reused instance continues from
    /// its old position.
    /// </summary>
    public class CssParse
    {
        #region Private Types
        private string m_source;
        /// <summary>
        /// Index of the next unread character. Parse can step it one past Length; Eof tests with
        /// &gt;=, so that still counts as finished.
        /// </summary>
        private int m_idx;

        #endregion
        #region Static Methods
        /// <summary>
        /// 判断该字符是否属于空白符
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsWhiteSpace(char ch)
        {
            // Only tab, line feed, carriage return and space count; other Unicode whitespace is
            // kept as content.
            return "\t\n\r ".IndexOf(ch) != -1;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// 读取字符流，直到字符不是空白符
        /// </summary>
        public void EatWhiteSpace()
        {
            while (!Eof())
            {
                if (!IsWhiteSpace(this.GetCurrentChar()))
                    return;
                m_idx++;
            }
        }
        /// <summary>
        /// 返回一个值，表明是否解析完所有源代码
        /// </summary>
        /// <returns></returns>
        public bool Eof()
        {
            return m_idx >= m_source.Length;
        }

        /// <summary>
        /// 从当前字符位置，解析出元素名字
        /// </summary>
        /// <returns></returns>
        public string ParseElementName()
        {
            // Collects every character before the next '{' and consumes the brace, so a selector
            // list keeps its inner spaces: "  h1, h2 {color:red}" yields "h1, h2" with the cursor
            // on 'c'. With no '{' left it reads to the end.
            StringBuilder sb = new StringBuilder();
            this.EatWhiteSpace();
            while (!Eof())
            {
                if (GetCurrentChar() == '{')
                {
                    m_idx++;
                    break;
                }
                sb.Append(GetCurrentChar());
                m_idx++;
            }
            this.EatWhiteSpace();
            return sb.ToString().Trim();
        }
        /// <summary>
        /// 从当前字符位置，解析出属性名字
        /// </summary>
        /// <returns></returns>
        public string ParseAttributeName()
        {
            // Reads up to the next ':' and consumes it: " color : red;" yields "color" and leaves
            // the cursor on 'r'.
            StringBuilder sb = new StringBuilder();
            EatWhiteSpace();
            while (!Eof())
            {
                if (this.GetCurrentChar() == ':')
                {
                    m_idx++;
                    break;
                }
                sb.Append(GetCurrentChar());
                m_idx++;
            }
            EatWhiteSpace();
            return sb.ToString().Trim();
        }
        /// <summary>
        /// 从当前字符位置，解析出属性值
        /// </summary>
        /// <returns></returns>
        public string ParseAttributeValue()
        {
            StringBuilder sb = new StringBuilder();
            EatWhiteSpace();
            while (!Eof())
            {
                if (GetCurrentChar() == ';')
                {
                    m_idx++;
                    break;
                }
                sb.Append(GetCurrentChar());
                m_idx++;
            }
            EatWhiteSpace();
            return sb.ToString().Trim();
        }
        /// <summary>
        /// 当前位置的字符,当解析完所有字符时返回0
        /// </summary>
        /// <returns></returns>
        public char GetCurrentChar()
        {
            return GetCurrentChar(0);
        }
        /// <summary>
        /// Looks peek characters ahead without moving the cursor and returns '\0' at or past the
        /// end, so callers can compare against terminators without checking Eof.
        /// </summary>
        public char GetCurrentChar(int peek)
        {
            if (m_idx + peek < m_source.Length)
            {
                return m_source[m_idx + peek];
            }
            else
            {
                return '\0';
            }
        }
        /// <summary>
        /// 获取当前字符，并将字符位置前进
        /// </summary>
        /// <returns></returns>
        public char AdvanceCurrentChar()
        {
            // Has no bounds check, unlike GetCurrentChar: calling it at Eof throws
            // IndexOutOfRangeException.
            return m_source[m_idx++];
        }

        /// <summary>
        /// 字符位置前进
        /// </summary>
        public void Advance()
        {
            m_idx++;
        }
        #endregion

        #region Public Types
        /// <summary>
        /// 要解析的源代码
        /// </summary>
        public string Source
        {
            set { m_source = value; }
            get { return m_source; }
        }
        #endregion
        #region ParserMethods
        /// <summary>
        /// For "a{color:red;}b{x:1;}" it reads name "a", then the pair color/red, skips whitespace,
        /// sees '}' and steps over it, and the outer loop starts again on "b".
        /// </summary>
        public ArrayList Parse()
        {
            ArrayList Elements = new ArrayList();
            while (!Eof())
            {
                string ElementName = this.ParseElementName();
                // ParseElementName never returns null; an empty name at the end means only
                // whitespace followed the last rule, so no empty element is added.
                if (ElementName == null || (ElementName.Length == 0 && Eof()))
                    break;
                CssElement CurrentElement = new CssElement(ElementName);

                string attributeName = this.ParseAttributeName();
                string Value = this.ParseAttributeValue();
                // The Parse* methods always return strings, so this condition holds and the loop
                // ends only through the break below.
                while (attributeName != null && Value != null)
                {
                    CurrentElement.Add(attributeName, Value);
                    this.EatWhiteSpace();
                    if (this.GetCurrentChar() == '}' || Eof())
                    {
                        m_idx++;
                        break;
                    }
                    attributeName = this.ParseAttributeName();
                    Value = this.ParseAttributeValue();
                }
                // A repeated selector yields a second element; the document indexer only finds the
                // first.
                Elements.Add(CurrentElement);
            }
            return Elements;
        }
        #endregion
    }
    /// <summary>
    /// Elements stays null until Load runs or it is assigned, and the indexer, Add and Save all
    /// read it.
    /// </summary>
    public class CssDocument
    {
        #region Private Types
        private string _Text;
        private ArrayList _Elements;
        private string _File;
        #endregion
        #region Public Types
        public string Text
        {
            set { this._Text = value; }
            get { return this._Text; }
        }

        public ArrayList Elements
        {
            set { this._Elements = value; }
            get { return _Elements; }
        }

        /// <summary>
        /// Linear search in file order for the first rule whose Name equals name exactly (ordinal,
        /// case-sensitive); null if none does.
        /// </summary>
        public CssElement this[string name]
        {
            get
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    if (((CssElement)Elements[i]).Name.Equals(name))
                        return (CssElement)Elements[i];
                }
                return null;
            }
        }
        public string File
        {
            get { return _File; }
            set { _File = value; }
        }
        #endregion

        #region Public Methods
        public CssDocument()
        {

        }
        public void Load(string file)
        {//加载CSS文字，并使用CSS解析器解析
            using (StreamReader sr = new StreamReader(file))
            {
                this.Text = sr.ReadToEnd();
                sr.Close();
            }
            CssParse parser = new CssParse();
            // The lazy pattern with Singleline also removes comments spanning lines. Text keeps
            // the original with comments, but Save writes from Elements, so comments are not
            // written back.
            parser.Source = Regex.Replace(this.Text, @"/\*.*?\*/", "", RegexOptions.Compiled | RegexOptions.Singleline);
            this.Elements = parser.Parse();
        }

        public void Add(CssElement element)
        {
            Elements.Add(element);
        }

        /// <summary>
        /// Load does not set File, so it must be assigned before this overload is used.
        /// </summary>
        public void Save()
        {
            Save(File);
        }

        public void Save(string file)
        {
            // Overwrites any existing file and writes each rule as "name {", one tab-indented
            // "key:value;" line per attribute, then "}".
            using (StreamWriter sw = new StreamWriter(file, false))
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    CssElement currentElement = (CssElement)Elements[i];

                    sw.WriteLine(currentElement.Name + " {");

                    foreach (string key in currentElement.Attributes.AllKeys)
                    {
                        sw.WriteLine("\t{0}:{1};", key, currentElement.Attributes[key]);
                    }
                    sw.WriteLine("}");
                }
                sw.Flush();
                sw.Close();
            }
        }
        #endregion
    }
    public class CssElement
    {
        #region Private Types
        private string _Name;
        /// <summary>
        /// A NameValueCollection made with the default constructor compares keys
        /// case-insensitively, so "Color" and "color" are one attribute.
        /// </summary>
        private NameValueCollection _Attributes;
        #endregion
        #region Public Types
        public string Name
        {
            set { _Name = value; }
            get { return _Name; }
        }
        public NameValueCollection Attributes
        {
            set { _Attributes = value; }
            get { return _Attributes; }
        }
        #endregion

        #region Public Methods
        public CssElement(string name)
        {
            Name = name;
            Attributes = new NameValueCollection();
        }
        /// <summary>
        /// The indexer setter replaces an earlier value of the same name, keeping its position,
        /// instead of storing a comma-joined list as NameValueCollection.Add would.
        /// </summary>
        public void Add(string attribute, string value)
        {
            Attributes[attribute] = value;
        }
        #endregion
    }
}
