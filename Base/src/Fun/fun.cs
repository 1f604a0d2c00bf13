using System;
using System.Configuration;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Base.Fun
{
    /// <summary>
    /// 常用函数（静态方法，部分同时是 string 的扩展方法）
    /// </summary>
    public static class fun
    {
        private static readonly Random Rnd = new Random();

        #region 数字/日期/文本判断
        /// <summary>正整数串（"0" 不算：调用处以 "0" 表示没有，如 ChildNum、UserId、FieldID）</summary>
        public static bool pnumeric(this string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^\d+$") && str.TrimStart('0').Length > 0;
        }

        /// <summary>数字（整数或小数）时原样返回，否则返回 "0"</summary>
        public static string IsZero(this string str)
        {
            if (!string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^-?\d+(\.\d+)?$")) return str;
            return "0";
        }

        /// <summary>数字（可带符号和小数）</summary>
        public static bool IsNumeric(this string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^[-+]?\d+(\.\d+)?$");
        }

        /// <summary>纯数字且不为 0</summary>
        public static bool NumericNoZero(this string str)
        {
            return pnumeric(str);
        }

        public static bool IsDate(string str)
        {
            DateTime d;
            return !string.IsNullOrEmpty(str) && DateTime.TryParse(str, out d);
        }

        public static bool isempty(string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool IsIP(string str)
        {
            return !string.IsNullOrEmpty(str) && Regex.IsMatch(str, @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d)$");
        }

        public static bool fun_pnumeric(this string str) { return pnumeric(str); }
        public static string fun_IsZero(this string str) { return IsZero(str); }
        public static string fun_NoCon(this string str) { return NoCon(str); }
        public static string fun_Replace(this string str, string oldValue, string newValue) { return Replace(str, oldValue, newValue); }
        #endregion

        #region 过滤与还原
        /// <summary>存储前处理内容：单引号转为 &amp;#39;（FNoCon、File.CreateFileContent 还原）</summary>
        public static string NoCon(this string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return str.Replace("'", "&#39;");
        }

        public static string FNoCon(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return str.Replace("&#39;", "'");
        }

        private static readonly string[,] SqlChars = { { "&", "&amp;" }, { "<", "&lt;" }, { ">", "&gt;" }, { "\"", "&quot;" }, { "'", "&#39;" }, { "(", "&#40;" }, { ")", "&#41;" }, { ";", "&#59;" }, { "|", "&#124;" }, { "--", "&#45;&#45;" }, { "·", "&bull;" } };

        /// <summary>把 SQL/HTML 有意义的字符转为实体（FNoSql 还原）</summary>
        public static string NoSql(this string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return Regex.Replace(str, @"--|[&<>""'();|·]", m => { for (int i = 0; i < SqlChars.GetLength(0); i++) if (SqlChars[i, 0] == m.Value) return SqlChars[i, 1]; return m.Value; });
        }

        public static string FNoSql(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return Regex.Replace(str, @"&#45;&#45;|&(amp|lt|gt|quot|bull|nbsp|#39|#40|#41|#59|#124);", m =>
            {
                if (m.Value == "&nbsp;") return " ";
                for (int i = 0; i < SqlChars.GetLength(0); i++) if (SqlChars[i, 1] == m.Value) return SqlChars[i, 0];
                return m.Value;
            });
        }

        /// <summary>去掉全文检索的特殊字符</summary>
        public static string ClearluceneStr(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return Regex.Replace(str, @"[+\-&|!(){}\[\]^""~*?:\\/'%<>;=]", "");
        }

        public static string StripHtml(this string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return Regex.Replace(str, @"<[^>]*>", "");
        }

        public static string StripHtmlClearScript(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return Regex.Replace(str, @"<(script|style)[^>]*?>[\s\S]*?</\1\s*>", "", RegexOptions.IgnoreCase);
        }

        /// <summary>存储的编辑器内容转为文本框中的文本（HTML 编码，调用方按 &amp;lt;Contentnavigation&amp;gt; 查找分页导航）</summary>
        public static string ViewContent(string str)
        {
            if (string.IsNullOrEmpty(str)) return "";
            return HttpUtility.HtmlEncode(str);
        }
        #endregion

        #region 字符串
        public static string RepeatString(string str, int n)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < n; i++) sb.Append(str);
            return sb.ToString();
        }

        /// <summary>不区分大小写替换全部</summary>
        public static string Replace(string str, string oldValue, string newValue)
        {
            return Replace(str, oldValue, newValue, -1);
        }

        /// <summary>不区分大小写替换，最多 count 次（小于 0 为全部）</summary>
        public static string Replace(string str, string oldValue, string newValue, int count)
        {
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(oldValue)) return str ?? "";
            return new Regex(Regex.Escape(oldValue), RegexOptions.IgnoreCase).Replace(str, (newValue ?? "").Replace("$", "$$"), count);
        }

        /// <summary>随机字符串：类型 "1" 数字，"2" 小写十六进制，其它为字母数字</summary>
        public static string GetGuidRandom(int len)
        {
            return GetGuidRandom(len, "0");
        }

        public static string GetGuidRandom(int len, string type)
        {
            string chars = type == "1" ? "0123456789" : type == "2" ? "0123456789abcdef" : "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            StringBuilder sb = new StringBuilder();
            lock (Rnd)
            {
                for (int i = 0; i < len; i++) sb.Append(chars[Rnd.Next(chars.Length)]);
            }
            return sb.ToString();
        }

        /// <summary>查询串 "a=1&amp;b=2" 中 name 的值</summary>
        public static string GetRequest(string name, string query)
        {
            if (string.IsNullOrEmpty(query)) return "";
            int q = query.IndexOf('?');
            if (q >= 0) query = query.Substring(q + 1);
            foreach (string part in query.Split('&'))
            {
                int i = part.IndexOf('=');
                string key = i >= 0 ? part.Substring(0, i) : part;
                if (key.Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    return i >= 0 ? HttpUtility.UrlDecode(part.Substring(i + 1)) : "";
            }
            return "";
        }

        public static string isChecked(string value, string current)
        {
            return value == current ? " checked" : "";
        }

        public static string isSelected(string value, string current)
        {
            return value == current ? " selected" : "";
        }

        /// <summary>字节数转为可读大小</summary>
        public static string ByteSize(string size)
        {
            double b;
            if (!double.TryParse(size, out b)) b = 0;
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            int u = 0;
            while (b >= 1024 && u < units.Length - 1) { b /= 1024; u++; }
            return Math.Round(b, 2).ToString() + " " + units[u];
        }

        public static string ByteSizeKB(string size)
        {
            double kb;
            if (!double.TryParse(size, out kb)) kb = 0;
            return ByteSize((kb * 1024).ToString());
        }
        #endregion

        #region 日期
        /// <summary>按 YY04/YY02/MM/DD/HH/MI/SS 格式化日期</summary>
        public static string Get_Date(DateTime d, string format)
        {
            if (string.IsNullOrEmpty(format)) return "";
            return format.Replace("YY04", d.ToString("yyyy")).Replace("YY02", d.ToString("yy")).Replace("MM", d.ToString("MM"))
                .Replace("DD", d.ToString("dd")).Replace("HH", d.ToString("HH")).Replace("MI", d.ToString("mm")).Replace("SS", d.ToString("ss"));
        }

        /// <summary>星期几：周一 1 … 周日 7</summary>
        public static int Week2Int(DateTime d)
        {
            return d.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)d.DayOfWeek;
        }
        #endregion

        #region 请求与配置
        public static bool ispost()
        {
            HttpContext c = HttpContext.Current;
            return c != null && c.Request.HttpMethod.Equals("POST", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>来源页与当前请求是同一主机</summary>
        public static bool IsSelfRefer()
        {
            HttpContext c = HttpContext.Current;
            if (c == null) return false;
            Uri refer = c.Request.UrlReferrer;
            return refer != null && refer.Host.Equals(c.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        public static string GetRealIP()
        {
            HttpContext c = HttpContext.Current;
            if (c == null) return "";
            string ip = c.Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            if (!string.IsNullOrEmpty(ip)) ip = ip.Split(',')[0].Trim();
            if (string.IsNullOrEmpty(ip) || !IsIP(ip)) ip = c.Request.ServerVariables["HTTP_X_REAL_IP"];
            if (string.IsNullOrEmpty(ip) || !IsIP(ip)) ip = c.Request.UserHostAddress;
            return ip ?? "";
        }

        /// <summary>web.config appSettings 的值，没有时为 ""</summary>
        public static string getapp(string key)
        {
            try
            {
                return ConfigurationManager.AppSettings[key] ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>全部连接字符串 [n,2] = {名称, providerName}</summary>
        public static string[,] WebConfigSqlLinkString()
        {
            ConnectionStringSettingsCollection cs = ConfigurationManager.ConnectionStrings;
            string[,] r = new string[cs.Count, 2];
            for (int i = 0; i < cs.Count; i++)
            {
                r[i, 0] = cs[i].Name;
                r[i, 1] = cs[i].ProviderName ?? "";
            }
            return r;
        }

        public static string GetProviderName(string name)
        {
            ConnectionStringSettings s = ConfigurationManager.ConnectionStrings[name];
            return s == null ? "" : (s.ProviderName ?? "");
        }

        public static string GetConnectionstrings(string name)
        {
            ConnectionStringSettings s = ConfigurationManager.ConnectionStrings[name];
            return s == null ? "" : (s.ConnectionString ?? "");
        }
        #endregion

        #region 主机
        /// <summary>本机 IPv4 地址（第一块在用的非回环网卡）</summary>
        public static string GetHostIp()
        {
            try
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
                    {
                        if (a.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a.Address)) return a.Address.ToString();
                    }
                }
                foreach (IPAddress a in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a)) return a.ToString();
                }
            }
            catch (Exception) { }
            return "127.0.0.1";
        }

        private static string HostMac()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                string mac = ni.GetPhysicalAddress().ToString();
                if (mac.Length > 0 && mac.Trim('0').Length > 0) return mac;
            }
            return "";
        }

        /// <summary>本机授权标识：主机名 + 网卡地址的 MD5</summary>
        public static string GetHostKey()
        {
            try
            {
                return Md5.MD5("HostKey|" + Environment.MachineName.ToUpperInvariant() + "|" + HostMac());
            }
            catch (Exception)
            {
                // 取不到本机信息时返回一个不会与任何密钥相同的随机值
                return Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            }
        }

        /// <summary>本机授权标识（新）：主机名 + IP 的 MD5</summary>
        public static string NewGetHostKey()
        {
            try
            {
                return Md5.MD5("NewHostKey|" + Environment.MachineName.ToUpperInvariant() + "|" + GetHostIp());
            }
            catch (Exception)
            {
                return Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
            }
        }
        #endregion
    }
}
