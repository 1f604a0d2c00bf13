/*
 * Reads the posted id into ID for the markup, and alerts and ends the response when fun.pnumeric
 * rejects it.
 */
using System;
using Base.Fun;

namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Lists_Code :Web.UI.Permissions
	{
		protected string ID = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			ID = Fetch.getpost("id");
			if (!fun.pnumeric(ID))
			{
				Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
				Response.End();
			}
		}
	}
}
