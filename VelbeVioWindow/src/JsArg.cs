/*
 * Helpers that turn values into JavaScript argument text ending in a comma, so callers can join
 * them one after another inside a call. Empty or null values become null, and Script optionally
 * wraps finished code in a script tag.
 */
using System.Web;

namespace VelbeVio.Window
{
    /// <summary>
    /// 拼接客户端函数参数（空值为null，配合Merger.Null去掉末尾的null）
    /// </summary>
    internal static class JsArg
    {
        /// <summary>单引号字符串参数，不转义（调用方会拼入'+表达式+'）</summary>
        public static string Str(string value)
        {
            // Example: "abc" gives 'abc', and "" gives null, in its place.
            return string.IsNullOrEmpty(value) ? "null," : "'" + value + "',";
        }

        /// <summary>原样参数（数字、函数）</summary>
        public static string Raw(string value)
        {
            return string.IsNullOrEmpty(value) ? "null," : value + ",";
        }

        public static string Bool(bool value)
        {
            // false gives null, the same text as an empty argument, not 0.
            return value ? "1," : "null,";
        }

        /// <summary>#id/.class 为jQuery对象，否则为记录ID</summary>
        public static string Grid(string value)
        {
            // Example: "#grid" gives $('#grid'), while "12" gives the quoted record ID '12',.
            return !string.IsNullOrEmpty(value) && (value.StartsWith("#") || value.StartsWith(".")) ? "$('" + value + "')," : Str(value);
        }

        /// <summary>可选的script标签</summary>
        public static string Script(string js, bool isScript)
        {
            return isScript ? "<script type=\"text/javascript\">" + js + "</script>" : js;
        }

        /// <summary>单引号JS字符串内的转义</summary>
        public static string Quote(string value)
        {
            // Backslashes are doubled first so that the backslashes added for quotes and newlines
            // are not doubled again.
            return (value ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
