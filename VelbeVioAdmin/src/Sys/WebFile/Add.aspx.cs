/*
 * Backs up the posted site directories and reports the outcome through an alert. Without action
 * "save", it instead fills DirList with the directory list from WebFile.ReadVelbeVioDir for the
 * page to show. The save path always ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI.Admin.Manager;
using Web.Model.Admin.System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.WebFile
{
    /// <summary>
    /// 网站备份文件
    /// </summary>
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected string DirList = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                DirList = Fetch.getpost("DirList");
                if (!string.IsNullOrEmpty(DirList))
                {
                    // WebBak is tried first. Only if it returns false does the page fall back to
                    // WebBakWeb. That fallback's success alert notes that automatic backups use a
                    // console program and so cannot rely on this web method.
                    if (Web.UI.Admin.NoTable.WebFile.WebBak(DirList,Management.RealDirectory(), true))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "备份工作已经完成，重新进入此管理即可看到备份的文件。", true);
                    }
                    else
                    {
                        // The web fallback runs inside this request, so the script timeout,
                        // measured in seconds, is raised before calling it.
                        Server.ScriptTimeout = 9000000;
                        if (Web.UI.Admin.NoTable.WebFile.WebBakWeb(DirList, Management.RealDirectory()))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "使用WEB方式备份成功，重新进入此管理即可看到备份的文件；但自动备份是使用的控制台程序，所以不能自动备份。", true);
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(false, "备份失败，可能是服务器存在限制，没有备份成功。", true);
                        }
                    }
                }
                else
                {
                    // An empty DirList gets an alert, and nothing is backed up.
                    WindowsReturn.WindowsReturnAlert("请选择一个要备份的资源文件。");
                }
                Response.End();
            }
            else
            {
                DirList = Web.UI.Admin.NoTable.WebFile.ReadVelbeVioDir("");
            }
        }
    }
}
