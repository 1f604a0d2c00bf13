/*
 * Prepares the category list page. page falls back to "1" when it fails fun_pnumeric. Only action
 * "view" does further work: it sets ArtiIsView and ArtiIsDel from the article page permissions,
 * and loads the model script, page size and IsCreate from the site settings. For a numeric
 * parentid it checks category rights, sends the client to the article list when the parent holds
 * content, and otherwise stores the parent's own parent in FParentid.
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
	public partial class Lists : Web.UI.Permissions
	{
		protected string page = "";
		protected string action = "";
		protected string parentid = "0";
		protected string ModelList = "";
		protected string FParentid = "";
		protected string SpecialName = "";
		protected bool ArtiIsView;
		protected bool ArtiIsDel;
		protected Web.UI.Admin.Special spe = new Web.UI.Admin.Special();
		protected bool IsCreate = true;

		protected string PageSize = "15";
		protected void Page_Load(object sender, EventArgs e)
		{
			page = Fetch.getpost("page");
			if (!page.fun_pnumeric())
			{
				page = "1";
			}
			parentid = Fetch.getpost("parentid").fun_IsZero();
			SpecialName = Server.UrlDecode(Fetch.getpost("SpecialName")).fun_NoCon();
			action = Fetch.getpost("action");
			if (action.Equals("view"))
			{
				ArtiIsView = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Lists.aspx", 1);
				ArtiIsDel = Web.UI.Admin.Manager.Users.CheckPermission(Management.GetDirectory() + "Arti/Del.aspx", 16);

				ModelList = Web.UI.Admin.Content.Model.ViewJavaScript();
				Web.Model.Admin.System.SiteInfo model = new Web.UI.Admin.System.SiteInfo().GetInfo();
				PageSize = model.PageSize;
				// IsCreate stays true only when IsCreateHtml is exactly 1; 0, 2 or any other value
				// clears it.
				if (!model.IsCreateHtml.Equals(1))
				{
					IsCreate = false;
				}

				if (parentid.fun_pnumeric())
				{
					#region 判断是否有此管理栏目权限
					// These locals take AddContent's results, while IsAdd is the inherited field,
					// so only IsAdd changes on the page.
					bool IsOperate = false;
					bool IsModi = false;
					bool IsDel = false;
					if (!Web.UI.Admin.Manager.CatagroyPermissions.AddContent(parentid, "1", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel))
					{
						WindowsReturn.WindowsReturnAlert("错误：你没有此栏目的权限。");
						Response.End();
					}
					#endregion
					string Info = Web.UI.Admin.Arti.ArtiNum(parentid, "1");
					// When the parent holds content, the response becomes a script that loads
					// Arti/Lists.aspx for that classid into .Rnr. The page ends before FParentid
					// is set.
					if (Info.fun_pnumeric())
					{
						Response.Write("<script type=\"text/javascript\">AjaxFun('Arti/Lists.aspx','action=view&Type=1&classid=" + parentid + "', ' ', '.Rnr', '.Rnr');</script>");
						Response.End();
					}
					FParentid = Web.UI.Admin.Special.GetParentid(parentid);
				}
			}
		}
	}
}
