/*
 * Stops the install pages once Install/lock.config exists under the application root, by writing a
 * notice and ending the response.
 */
using System.Web;

namespace Web.UI.Install
{
    /// <summary>
    /// 安装检查
    /// </summary>
    public class Installed
    {
        /// <summary>
        /// 已安装(存在Install/lock.config)时停止安装程序
        /// </summary>
        public static void IsContinue()
        {
            HttpContext context = HttpContext.Current;
            if (global::System.IO.File.Exists(context.Server.MapPath("~/Install/lock.config")))
            {
                context.Response.Write("系统已经安装。如需重新安装，请先删除Install/lock.config文件。");
                // Response.End ends the request so no later install step runs.
                context.Response.End();
            }
        }
    }
}
