/*
 * Writes an HTML option list for a numeric id: a leading blank "choose a block" option, then the
 * options from Tem.ViewOption. A non-numeric id gets an alert instead, and both paths end the
 * response.
 */
using System;
using Web.UI.Admin.Tem;
using Base.Fun;

namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Lists_Option :Web.UI.Permissions
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			string CategoryID = Fetch.getpost("id");
			if (fun.pnumeric(CategoryID))
			{
                Web.UI.Admin.Tem.Tem cmscate = new Web.UI.Admin.Tem.Tem();
				Response.Write("<option value=\"\">请选择区块</option>" + cmscate.ViewOption(CategoryID, ""));
			}
			else
			{
				Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
			}
			Response.End();
		}
	}
}
