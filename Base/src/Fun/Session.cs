/*
 * Wraps the current request's ASP.NET session state in static helpers keyed by name. AddSession
 * URL-encodes strings and GetSession decodes them, while the object variants store and return
 * values unchanged, so text saved by AddSession and read through GetObjSession stays encoded.
 * Reads swallow exceptions and fall back to an empty string or null, but writes and removal don't
 * catch. PreventRefresh uses the string pair to throttle repeated calls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Base.Fun
{
    public class Session
    {
        /// <summary>
        /// 得到一个系统 缓存里的值,传一个名字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GetSession(string str)
        {
            object ii = null;
            try
            {
                ii = System.Web.HttpContext.Current.Session[str];
            }
            catch (System.Exception e)
            {
            }

            // A missing key and a failed read both end here, so callers cannot tell the two cases
            // apart.
            if (ii == null)
            {
                return "";
            }
            else
            {
                return HttpUtility.UrlDecode(ii.ToString());
            }
        }

        /// <summary>
        /// 得到一个系统 缓存里的值,传一个名字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static object GetObjSession(string str)
        {
            //这里是给调的人给的一个值，主要是防止报错
            object ii = null;
            try
            {
                ii = System.Web.HttpContext.Current.Session[str];
            }
            catch (System.Exception e)
            {
            }

            if (ii == null)
            {
                return null;
            }
            else
            {
                return ii;
            }
        }
        /// <summary>
        /// 给一个系统 传一个名字和字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        public static void AddSession(string str, string value)
        {
            ClearSession(str);
            System.Web.HttpContext.Current.Session.Add(str, HttpUtility.UrlEncode(value));
        }

        /// <summary>
        /// 给一个系统 传一个名字和字符串
        /// </summary>
        /// <param name="str"></param>
        /// <param name="value"></param>
        public static void AddObjSession(string str, object value)
        {
            ClearSession(str);
            System.Web.HttpContext.Current.Session.Add(str, value);
        }
        /// <summary>
        /// 清除一个系统 传一个名字
        /// </summary>
        public static void ClearSession(string str)
        {
            System.Web.HttpContext.Current.Session.Remove(str);
        }

        /// <summary>
        /// 防止浏览器刷新
        /// </summary>
        /// <param name="RefreshTime">频繁访问的间隔时间（单位：秒）</param>
        /// <returns>可以无限制访问时返回true,频繁访问时返回false</returns>
        public static bool PreventRefresh(int RefreshTime,string ttu )
        {
            int open_dgshflg = 1;
            bool flag = true;
            if (open_dgshflg == 1)  //系统参数设置为需要防止浏览器刷新
            {
                DateTime time = DateTime.Now;
                // The last allowed time is kept as text under "RefreshTime" plus ttu, so each ttu
                // value is throttled separately.
                string tr = GetSession("RefreshTime" +ttu );
                if (tr != null && RefreshTime > 0 && fun.IsDate(tr))
                {
                    // Example: with RefreshTime 5 and a stored 10:00:00, a call at 10:00:03 sees
                    // 10:00:05 as later than now and is refused, while a call at 10:00:06 passes.
                    if (DateTime.Parse(tr).AddSeconds(RefreshTime) > time)
                    {
                        flag = false;
                    }
                }
                // Only allowed calls overwrite the stamp, so refused calls don't push the window
                // forward; a RefreshTime of zero or less always passes and re-stamps.
                if (flag)
                {
                    AddSession("RefreshTime" + ttu, time.ToString());
                }
            }
            return flag;
        }
    }
}
