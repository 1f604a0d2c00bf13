/*
 * Checks whether a new category can be added under the posted parentid before the page renders.
 * When parentid passes fun_pnumeric, AddContent loads the caller's rights on that parent into the
 * inherited Is* flags. The page then stops with an alert if IsAdd is false or the parent's ArtiNum
 * passes fun_pnumeric. Otherwise modelID is read from the parent for the markup. Without a
 * parentid, ParentId and modelID keep their empty defaults.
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
	public partial class Add : Web.UI.Permissions
	{
		protected string ParentId = "";
		protected string modelID = "";
		protected Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
		protected void Page_Load(object sender, EventArgs e)
		{
			ParentId = Fetch.getpost("parentid").fun_IsZero();
			if (ParentId.fun_pnumeric())
			{
				if (Web.UI.Admin.Manager.CatagroyPermissions.AddContent(ParentId, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder))
				{
					if (IsAdd)
					{
						string ArtiNum = Web.UI.Admin.Arti.ArtiNum(ParentId, "1");
						if (ArtiNum.fun_pnumeric())
						{
							WindowsReturn.WindowsReturnAlert("错误：栏目内有内容，请删除内容再添加子栏目。");
							// Response.End stops the request here, so GetModelId never runs for a
							// parent that already holds content.
							Response.End();
						}
						modelID = Web.UI.Admin.Special.GetModelId(ParentId).fun_IsZero();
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
		}
	}
}
