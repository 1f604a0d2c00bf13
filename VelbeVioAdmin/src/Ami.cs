/*
 * Writes a save-result alert through WindowsReturn, then any extra script text, and ends the
 * response, so nothing after a Message call runs.
 */
using System.Web;
using VelbeVio.Window;

namespace VelbeVio.Admin
{
    /// <summary>
    /// 保存结果回执：写出 ['1'或'0','信息'] 及随后的脚本，并结束响应
    /// </summary>
    public class Ami
    {
        public static void Message(int Ok, string AlertMessage)
        {
            Message(Ok, AlertMessage, "");
        }

        public static void Message(int Ok, string AlertMessage, string Script)
        {
            WindowsReturn.WindowsReturnAlert(Ok == 1, AlertMessage);
            HttpContext.Current.Response.Write(Script);
            HttpContext.Current.Response.End();
        }
    }
}
