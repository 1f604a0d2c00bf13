/*
 * Writes a small array literal straight to the current HTTP response. The first element is a
 * status code: '-1', '1' when Ok is true, '0' when Ok is false and in the message-only overloads,
 * or '2' for a long run. The message and any optional flags follow. Only WindowsReturnRun
 * URL-encodes the message; the other overloads insert it raw between single quotes.
 */
using System.Web;

namespace VelbeVio.Window
{
    /// <summary>
    /// 脚本回执
    /// </summary>
    public class WindowsReturn
    {
        public static void WindowsReturnAlert()
        {
            HttpContext.Current.Response.Write("['-1']");
        }
        /// <summary>
        /// 脚本回执
        /// </summary>
        /// <param name="Ok">true成功or提示/false失败or错误</param>
        /// <param name="AlertMessage">提示信息</param>
        public static void WindowsReturnAlert(bool Ok, string AlertMessage)
        {
            HttpContext.Current.Response.Write("['" + (Ok ? "1" : "0") + "','" + AlertMessage + "']");
        }

        /// <summary>
        /// 脚本回执
        /// </summary>
        /// <param name="AlertMessage">提示信息</param>
        /// <param name="InputID">ID</param>
        public static void WindowsReturnAlert(string AlertMessage, string InputID)
        {
            // Adds InputID as a third element, e.g. ['0','Name required','name'].
            HttpContext.Current.Response.Write("['0','" + AlertMessage + "','" + InputID + "']");
        }
        /// <summary>
        /// 脚本回执
        /// </summary>
        /// <param name="AlertMessage">提示信息</param>
        public static void WindowsReturnAlert(string AlertMessage)
        {
            HttpContext.Current.Response.Write("['0','" + AlertMessage + "']");
        }

        /// <summary>
        /// 脚本回执
        /// </summary>
        /// <param name="Ok">true成功or提示/false失败or错误</param>
        /// <param name="AlertMessage">提示信息</param>
        public static void WindowsReturnAlert(bool Ok, string AlertMessage, bool NoClose)
        {
            // NoClose appends an empty third element and '0' as the fourth: ['1','Saved','','0'].
            HttpContext.Current.Response.Write("['" + (Ok ? "1" : "0") + "','" + AlertMessage + "'" + (NoClose ? ",'','0'":"") +"]");
        }
        public static void WindowsReturnAlert(bool Ok, string AlertMessage, bool NoClose,bool IsBubble)
        {
            // Here the third element is a bare null and the fourth is '0' for NoClose or empty
            // otherwise; IsBubble adds a fifth '1'. For example, (true,"Saved",true,true) gives
            // ['1','Saved',null,'0','1'].
            HttpContext.Current.Response.Write("['" + (Ok ? "1" : "0") + "','" + AlertMessage + "',null,'" + (NoClose ? "0" : "") + "'" + (IsBubble ? ",'1'" : "") + "]");
        }

        /// <summary>
        /// 长时间运行的脚本回执
        /// </summary>
        /// <param name="AlertMessage">提示信息</param>
        /// <param name="RunTime">运行时间(1000为1秒)</param>
        public static void WindowsReturnRun(string AlertMessage,int RunTime)
        {
            // RunTime is written as a quoted string, e.g. ("Busy",3000) gives ['2','Busy','3000'].
            HttpContext.Current.Response.Write("['2','" + HttpUtility.UrlEncode(AlertMessage) +"','" +RunTime +"']");
        }
    }
}
