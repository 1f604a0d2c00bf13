/*
 * Empties a category's content while keeping the category itself. It reads the posted key
 * "Specialid", which must pass fun_pnumeric, the three-argument AddContent check and a ViewOne
 * lookup. Arti.Del then runs for that id and a success alert is written. The Special back file, if
 * configured, runs with action=clearcon, and any Error text from Arti.Del is wrapped in a script
 * tag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base.Fun;
using VelbeVio.Window;
namespace VelbeVio.Admin.Special
{
	public partial class Del_Clear : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string SpecialId = Fetch.post("Specialid");
			if (SpecialId.fun_pnumeric())
			{
				if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(SpecialId, "1", false))
				{
					Web.UI.Admin.Special info = new Web.UI.Admin.Special();
					Web.Model.Admin.Special model = new Web.Model.Admin.Special();
					if (info.ViewOne(ref model, SpecialId))
					{
						Server.ScriptTimeout = 900000;
						string Error = "";
						// Error is filled by Arti.Del through ref.
						Web.UI.Admin.Arti.Del(SpecialId, "", "1", "", true, ref Error);
						// The success alert is written before Error is checked, so a non-empty
						// Error follows it as script rather than replacing it.
						WindowsReturn.WindowsReturnAlert(true, "栏目内容清空成功。");

						string BackFileName = Web.UI.Admin.Content.Model.GetModelFileName("Special");
						if (BackFileName.Length > 0)
						{
							Web.UI.Admin.Content.Model.RunFileName(BackFileName + "?action=clearcon&Type=1&ClassID=" + SpecialId);
						}

						if (Error.Length > 0)
						{
							Response.Write("<script type=\"text/javascript\">" + Error + "</script>");
						}
						Response.End();

					}
					else
					{
						WindowsReturn.WindowsReturnAlert("未找到相关记录信息。");
						Response.End();
					}
				}
				else
				{
					WindowsReturn.WindowsReturnAlert("错误：您没有权限进行此操作。");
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
