using System;
using System.Web;

namespace Base.Fun
{
    public class Cookies
    {
        /// <summary>
        /// 在名为 cookieName 的 Cookie 中写入 key=value；days 为 0 时随浏览器关闭失效
        /// </summary>
        public static void ResponseCookies(string key, string value, int days, string cookieName)
        {
            HttpContext c = HttpContext.Current;
            if (c == null) return;
            HttpCookie cookie = c.Response.Cookies[cookieName];
            cookie.Values[key] = HttpUtility.UrlEncode(value ?? "");
            if (days > 0) cookie.Expires = DateTime.Now.AddDays(days);
        }
    }
}
