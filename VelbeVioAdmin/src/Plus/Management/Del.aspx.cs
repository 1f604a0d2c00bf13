/*
 * Uninstalls the plugin with a numeric ID, then writes a script that reloads the left navigation
 * for the plugin menu and ends the response. The script is written even when the ID was not
 * numeric.
 */
using System;

using Base.Page;
using Base.Fun;
using Base.UpFiles;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Plus.Management
{
    public class Del : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string Id=Fetch.getpost("ID");
			if(fun.pnumeric(Id))
			{
                Web.UI.Admin.Plus.Management pm = new Web.UI.Admin.Plus.Management();
                pm.UnInstall(Id);
			}
            Response.Write("<script type=\"text/javascript\">AjaxFun(\"Left.aspx\", \"id=" + MenuClass.GetPlusID() + "\", \"\", \".l_nav\");</script>");
            Response.Write("  ");

			Response.End();
		}

    }
}
