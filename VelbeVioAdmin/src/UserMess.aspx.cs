/*
 * Fills the banner fields for the logged-in admin: user name, group name and, when the site builds
 * HTML, a category link with a popup menu for generating content. Requests that are not same-site
 * posts end with no output. Requests without a login get ['-1'].
 */
using System;
using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;
using System.Text;
using Web.UI.Admin.System;
using Web.Model.Admin.System;
using Base.Fun;

namespace VelbeVio.Admin
{
	public partial class UserMess : System.Web.UI.Page
	{
		protected string userName = "";
		protected string groupName = "";
		protected StringBuilder createCate = new StringBuilder();
		/// <summary>
		/// Hidden by default; it is cleared only when HTML creation is on and IsConsole is "1".
		/// </summary>
		protected string DisplayRun = " style=\"display:none;\"";

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!fun.IsSelfRefer() || !fun.ispost())
			{
				Response.End();
			}
			if (Web.UI.Admin.Manager.Users.CheckLogin())
			{
                Web.Model.Admin.Manager.UserLogin userinfo = Web.UI.Admin.Manager.Users.GetUserInfo();
				userName = userinfo.UserName;
				groupName = Web.UI.Admin.Manager.Users.GetGroupName(userinfo.RoleIDS);
                Web.Model.Admin.System.SiteInfo configmodel = new Web.UI.Admin.System.SiteInfo().GetInfo();
				if (configmodel.IsCreateHtml.Equals(1))
				{
					createCate.Append("<a href=\"\" id=\"BannerCategoryClass\" onclick=\"CategoryCreate('Class');return false;\">生成栏目</a>|");
					createCate.Append("<script type=\"text/javascript\">var m1 = new popUpMenu([{ text: '生成内容', ico: 'images/icon/application_view_detail.png', cmd: function() { CategoryCreate('Content');} }], null, null, \"Category_Create\");menuAdmin.init(\"Category_Create\").add($id('BannerCategoryClass'), m1, -3, 5);</script>");
					if (configmodel.IsConsole.Equals("1")) { DisplayRun = ""; }
				}
			}
			else
			{
				Response.Write("['-1']");
				Response.End();
			}
		}
	}
}
