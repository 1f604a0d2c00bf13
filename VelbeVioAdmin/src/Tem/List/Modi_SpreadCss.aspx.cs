/*
 * Loads or saves the SpAll.Css extension stylesheet of one template list, found under the folder
 * path that List.ReadPath returns for the numeric id. On a plain request the file is read from the
 * site directory into csscontent, which stays in a protected field with action and id for the page
 * markup. On action "save" the posted csscontent is written back, a success alert and a reload of
 * grid flex1 are sent, and the response ends. A non-numeric id or an empty path ends the response
 * with a parameter error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;
using Base.IO;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Tem.List
{
    public partial class Modi_SpreadCss : Web.UI.Permissions
    {
        protected string action = "";
        protected string id = "";
        protected string csscontent = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (fun.pnumeric(id))
            {
                Web.UI.Admin.Tem.List com = new Web.UI.Admin.Tem.List();
                string myPath = com.ReadPath(id);
                if (myPath.Length > 0)
                {
                    string directory = Management.RealDirectory();
                    if (action.Equals("save"))
                    {
                        csscontent = Fetch.post("csscontent");
                        Web.UI.File.createfile(csscontent, "Template/" + myPath + "/Style/SpAll.Css");
                        WindowsReturn.WindowsReturnAlert(true, "模板全局扩展Css样式保存成功。");
                        Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                        Response.End();
                        return;
                    }
                    else
                    {
                        csscontent = Base.IO.File.ReadFile(directory + "Template/" + myPath + "/Style/SpAll.Css");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("参数传递错误。");
                    Response.End();
                    return;
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
                return;
            }
        }
    }
}
