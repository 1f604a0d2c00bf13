/*
 * Loads an installed plugin's help text into content for the page markup. A numeric ID selects the
 * plugin record, whose Path names a folder under the management directory's Plus folder that holds
 * Help/ReadHelp.txt. A missing ID, record or file each produce an alert and end the response.
 */
using System;

using Base.IO;
using Base.Fun;
using Base.Page;

using VelbeVio.Window;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Plus.Management
{
    public class Lists_Help : Web.UI.Permissions
    {
        protected string content = "";

        protected void Page_Load(object sender, EventArgs e)
		{

			string id=Fetch.getpost("ID");
			if(fun.pnumeric(id))
			{
                Web.BLL.Admin.Plus.Management pm = new Web.BLL.Admin.Plus.Management();
                Web.Model.Admin.Plus.Management pmModel = pm.View(id);
                if (pmModel != null)
                {
                    // The help file is resolved from RealManagementDirectory, not from the
                    // RealDirectory used by the download and install pages.
                    string Mylocation =Base.Fun.Management.RealManagementDirectory();

                    if (File.isexist(Mylocation + "Plus/" + pmModel.Path + "/Help/ReadHelp.txt"))
                    {
                        content = File.ReadFile(Mylocation + "Plus/" + pmModel.Path + "/Help/ReadHelp.txt");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：此插件没有简单帮助文档。");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：未找到相关记录信息。");
                    Response.End();
                }
			}
			else
			{
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
				Response.End();
			}
		}
    }
}
