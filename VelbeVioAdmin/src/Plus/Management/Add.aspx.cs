/*
 * Installs a plugin from a package path when action is "two". PlusFile is passed to
 * Management.Install, which reports failure text through its ref argument. On success the page
 * alerts, reloads the flex1 grid, and reloads the left navigation with the plugin menu ID. On
 * failure it shows Install's message or a generic one. Other actions fall through, so the page
 * markup renders normally.
 */
using System;

using System.Collections.Generic;


using Base.Page;
using Base.Fun;
using Base.DataBase;
using Base.UpFiles;
using Base.IO;

using VelbeVio.Window;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Plus.Management
{
    public class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected string IsType = "0";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("two"))
            {
                string Plus = Fetch.getpost("PlusFile");
                // An empty PlusFile is reported as a parameter error without calling Install.
                if (Plus.Length > 0)
                {
                    string Result = "";
                    Web.UI.Admin.Plus.Management t = new Web.UI.Admin.Plus.Management();
                    if (t.Install(Plus, ref Result))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "插件安装成功。");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", true));
                        Response.Write("<script type=\"text/javascript\">AjaxFun(\"Left.aspx\", \"id=" + MenuClass.GetPlusID() + "\", \"\", \".l_nav\");</script>");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(Result))
                        {
                            WindowsReturn.WindowsReturnAlert(Result);
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：插件安装失败。");
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                }
                // Only the action "two" response is ended here; the page markup renders otherwise.
                Response.End();
            }
        }
    }
}
