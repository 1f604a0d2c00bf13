/*
 * Loads one List (id) and builds three option-list strings for the page. groupclass comes from the
 * list's class. classlist comes from List.ViewOption with "1", the class id and this list's id.
 * temclass holds the blocks for this id. A non-numeric id or a missing list ends the response with
 * an alert.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Tem
{
	public partial class Lists_View :Web.UI.Permissions
	{
		protected string id = "";
		protected string classid = "";
		protected string groupclass = "";
		protected string classlist = "";
		protected string temclass = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			id = Fetch.getpost("id");
			if (fun.pnumeric(id))
			{
                Web.UI.Admin.Tem.List temp = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List model = temp.View(id);
				if (model != null)
				{
					classid = model.Classid;
                    Web.UI.Admin.Tem.Class cmscate = new Web.UI.Admin.Tem.Class();
					groupclass = cmscate.ViewOption(classid);
					classlist = temp.ViewOption("1", model.Classid, model.Id);

                    Web.UI.Admin.Tem.Tem tem = new Web.UI.Admin.Tem.Tem();
					// This is the same Tem.ViewOption call that Lists_Option makes, here given the
					// list id.
					temclass = tem.ViewOption(id, "");
				}
				else
				{
					Window.WindowsReturn.WindowsReturnAlert("错误：信息读取错误。");
					Response.End();
				}
			}
			else
			{
				Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
				Response.End();
			}
		}
	}
}
