/*
 * Writes the markup that CategorySpecial_ViewScheme.ReadSelect builds for the posted Type and
 * ParentId, with the first argument fixed to "1". It then ends the response, so no page markup
 * follows.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window;
using Base;
using Base.Fun;
namespace VelbeVio.Admin.Special
{
	public partial class Add_Scheme : Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string ParentId = Fetch.getpost("ParentId");
			string Type = Fetch.getpost("Type");
			Response.Write(Web.UI.Admin.CategorySpecial_ViewScheme.ReadSelect("1", Type, ParentId));
			Response.End();
		}
	}
}
