/*
 * Deletes the category posted as SpecialId. AddContent fills the inherited Is* flags, and only
 * IsDel lets the delete proceed. Del returns text: non-empty means success, after which the
 * Special back file, if configured, runs with action=del, then a success alert and Del's text are
 * written. Empty text, missing rights, or a SpecialId that fails fun_pnumeric each end with an
 * error alert.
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
	public partial class Del : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string SpecialId = Fetch.post("SpecialId");
			if (SpecialId.fun_pnumeric())
			{
				if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(SpecialId, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
				{
					if (IsDel)
					{
						// ScriptTimeout is in seconds; it is raised before Del because the delete
						// covers the category and its content in one request.
						Server.ScriptTimeout = 900000;
						Web.UI.Admin.Special info = new Web.UI.Admin.Special();
						string reStr = info.Del(SpecialId);
						if (reStr.Length > 0)
						{
							string ArtiBackFileName = Web.UI.Admin.Content.Model.GetModelFileName("Special");
							if (ArtiBackFileName.Length > 0)
							{
								Web.UI.Admin.Content.Model.RunFileName(ArtiBackFileName + "?action=del&Type=1&ClassID=" + SpecialId);
							}
							WindowsReturn.WindowsReturnAlert(true, "删除栏目及栏目内容成功。");


							Response.Write(reStr);
							Response.End();
						}
						else
						{
							WindowsReturn.WindowsReturnAlert("错误：删除栏目失败。");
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
