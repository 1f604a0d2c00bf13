/*
 * Reads a stored pagination-style definition into flat string fields. Find uses a regex to pull
 * every <tag …>inner</tag> element out of a text and keeps its double-quoted attributes. One picks
 * the n-th match, or an empty Node when there are too few. ReadConfig walks the groups PinfoPage,
 * PinfoRecord, PIndex, PEnd, Ppagelist and Pform, with their nested children, and also reads
 * PageCss. Missing elements and attributes read as "", so partial or empty input yields "" fields
 * instead of exceptions, and each call overwrites the fields it assigns.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Base.Page
{
    /// <summary>
    /// 分页样式定义（Manager/Page 保存的 &lt;PinfoPage&gt;…&lt;PageCss&gt; 片段）读成各项设置。
    /// 值保持存储时的文本（未解码），没有的项为 ""。
    /// </summary>
    public class Config
    {
        public string PinfoPage = "", PinfoPageWz = "", Pcurrent = "", Pcurrent_0 = "", Pcurrent_1 = "", Pcurrent_0Name = "", Pcurrent_1Name = "";
        public string Ppage = "", Ppage_0 = "", Ppage_1 = "", Ppage_0Name = "", Ppage_1Name = "";
        public string PinfoRecord = "", PinfoRecordWz = "", PTotal = "", PTotal_0 = "", PTotal_1 = "", PTotal_0Name = "", PTotal_1Name = "";
        public string Precord = "", Precord_0 = "", Precord_1 = "", Precord_2 = "", Precord_0Name = "", Precord_1Name = "", Precord_2Name = "";
        public string PIndex = "", PIndex_View = "", PIndexEnd = "", PIndexEndName = "", PIndexType = "", PIndexWz = "", PIndex_0 = "", PIndex_1 = "", PIndex_0Name = "", PIndex_1Name = "";
        public string PEnd = "", PEnd_View = "", PEndType = "", PEndWz = "", PEnd_0 = "", PEnd_1 = "", PEnd_0Name = "", PEnd_1Name = "";
        public string Ppagelist = "", PpagelistType = "", PpagelistWz = "", AllPage = "", Pstate_0 = "", Pstate_1 = "", Pstate_0Name = "", Pstate_1Name = "";
        public string Pform = "", PformWz = "", Pgo = "", PgoMess = "", Pform_0 = "", Pform_1 = "", Pform_2 = "", Pform_0Name = "", pform_1Name = "", PageCss = "";

        /// <summary>
        /// One parsed element. Its indexer returns "" for an absent attribute, and attribute names
        /// are matched case-sensitively, so "Type" and "type" are different keys.
        /// </summary>
        private class Node
        {
            public Dictionary<string, string> Attr = new Dictionary<string, string>();
            public string Inner = "";
            public string this[string name] { get { string v; return Attr.TryGetValue(name, out v) ? v : ""; } }
        }

        private static List<Node> Find(string content, string tag)
        {
            List<Node> list = new List<Node>();
            // The match is case-sensitive and \b stops "<page" from matching "<pages". The lazy
            // inner part ends at the first closing tag of the same name, so an element nested
            // inside one with the same name cuts the outer one short. Self-closing tags are not
            // matched. For example, <page display="1">Prev</page> gives Attr display="1" and Inner
            // "Prev".
            foreach (Match m in Regex.Matches(content ?? "", "<" + tag + @"\b([^>]*)>([\s\S]*?)</" + tag + @"\s*>"))
            {
                Node n = new Node { Inner = m.Groups[2].Value };
                // Only double-quoted values are read, so single-quoted or unquoted attributes are
                // ignored. A repeated attribute name keeps its last value.
                foreach (Match a in Regex.Matches(m.Groups[1].Value, @"([\w\-]+)\s*=\s*""([^""]*)""")) n.Attr[a.Groups[1].Value] = a.Groups[2].Value;
                list.Add(n);
            }
            return list;
        }

        private static Node One(string content, string tag, int index)
        {
            List<Node> list = Find(content, tag);
            // Because an out-of-range index returns an empty Node, chained lookups on it keep
            // yielding "" instead of failing.
            return index < list.Count ? list[index] : new Node();
        }

        /// <summary>读出分页样式定义</summary>
        public void ReadConfig(string content)
        {
            // Children are searched only inside their group's Inner, so the page elements under
            // Pcurrent and those under Ppage are kept apart; index 0 and 1 follow their order of
            // appearance.
            Node g = One(content, "PinfoPage", 0), c = One(g.Inner, "Pcurrent", 0), p = One(g.Inner, "Ppage", 0);
            PinfoPage = g["display"]; PinfoPageWz = g["orderid"];
            // Each One call runs Find again on the same text, so every field costs a fresh regex
            // pass.
            Pcurrent = c["display"]; Pcurrent_0 = One(c.Inner, "page", 0)["display"]; Pcurrent_0Name = One(c.Inner, "page", 0).Inner; Pcurrent_1 = One(c.Inner, "page", 1)["display"]; Pcurrent_1Name = One(c.Inner, "page", 1).Inner;
            Ppage = p["display"]; Ppage_0 = One(p.Inner, "page", 0)["display"]; Ppage_0Name = One(p.Inner, "page", 0).Inner; Ppage_1 = One(p.Inner, "page", 1)["display"]; Ppage_1Name = One(p.Inner, "page", 1).Inner;

            g = One(content, "PinfoRecord", 0); c = One(g.Inner, "PTotal", 0); p = One(g.Inner, "Precord", 0);
            PinfoRecord = g["display"]; PinfoRecordWz = g["orderid"];
            PTotal = c["display"]; PTotal_0 = One(c.Inner, "page", 0)["display"]; PTotal_0Name = One(c.Inner, "page", 0).Inner; PTotal_1 = One(c.Inner, "page", 1)["display"]; PTotal_1Name = One(c.Inner, "page", 1).Inner;
            Precord = p["display"]; Precord_0 = One(p.Inner, "page", 0)["display"]; Precord_0Name = One(p.Inner, "page", 0).Inner; Precord_1 = One(p.Inner, "page", 1)["display"]; Precord_1Name = One(p.Inner, "page", 1).Inner;
            // Precord is the only group with a third page entry, at index 2.
            Precord_2 = One(p.Inner, "page", 2)["display"]; Precord_2Name = One(p.Inner, "page", 2).Inner;

            g = One(content, "PIndex", 0);
            // PIndex and PEnd also carry view and Type attributes, the latter with a capital T.
            PIndex = g["display"]; PIndex_View = g["view"]; PIndexType = g["Type"]; PIndexWz = g["orderid"];
            PIndexEnd = One(g.Inner, "end", 0)["display"]; PIndexEndName = One(g.Inner, "end", 0).Inner;
            PIndex_0 = One(g.Inner, "page", 0)["display"]; PIndex_0Name = One(g.Inner, "page", 0).Inner; PIndex_1 = One(g.Inner, "page", 1)["display"]; PIndex_1Name = One(g.Inner, "page", 1).Inner;

            g = One(content, "PEnd", 0);
            PEnd = g["display"]; PEnd_View = g["view"]; PEndType = g["Type"]; PEndWz = g["orderid"];
            PEnd_0 = One(g.Inner, "page", 0)["display"]; PEnd_0Name = One(g.Inner, "page", 0).Inner; PEnd_1 = One(g.Inner, "page", 1)["display"]; PEnd_1Name = One(g.Inner, "page", 1).Inner;

            g = One(content, "Ppagelist", 0);
            Ppagelist = g["display"]; PpagelistType = g["Type"]; PpagelistWz = g["orderid"]; AllPage = One(g.Inner, "AllPage", 0)["display"];
            Pstate_0 = One(g.Inner, "page", 0)["display"]; Pstate_0Name = One(g.Inner, "page", 0).Inner; Pstate_1 = One(g.Inner, "page", 1)["display"]; Pstate_1Name = One(g.Inner, "page", 1).Inner;

            g = One(content, "Pform", 0);
            Pform = g["display"]; PformWz = g["orderid"];
            // The pgo element supplies two fields: its display attribute goes to Pform_2 and its
            // inner text to Pgo.
            Pform_2 = One(g.Inner, "pgo", 0)["display"]; Pgo = One(g.Inner, "pgo", 0).Inner; PgoMess = One(g.Inner, "mes", 0).Inner;
            Pform_0 = One(g.Inner, "pmes", 0)["display"]; Pform_0Name = One(g.Inner, "pmes", 0).Inner; Pform_1 = One(g.Inner, "pmes", 1)["display"]; pform_1Name = One(g.Inner, "pmes", 1).Inner;
            // PageCss is searched in the whole content, not inside any group.
            PageCss = One(content, "PageCss", 0).Inner;
        }
    }
}
