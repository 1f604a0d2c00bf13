/*
 * Writes a scrollable HTML block listing what Relationship.TemView returns for the posted template
 * id and that template's Listid.
 */
using System;
using Base.Fun;
using Web.UI.Admin.Tem;

namespace VelbeVio.Admin.Tem.Tem
{
	public class Lists_Log :Web.UI.Permissions
	{
		protected string id = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			id = Fetch.getpost("id");
			if (fun.pnumeric(id))
			{
				Web.UI.Admin.Tem.Tem temp = new Web.UI.Admin.Tem.Tem();
				Web.Model.Admin.Tem.Tem model = temp.View(id);
				if(model!=null)
				{
					string relist = Relationship.TemView(id, model.Listid);
					Response.Write("<div style='height:330px;overflow-y:auto;overflow-x:hidden;text-align:left;padding:10px;'>");
					if (!string.IsNullOrEmpty(relist))
					{
						Response.Write(relist);
					}
					else
					{
						// When the result is empty, the wrapper div is still written, with
						// placeholder text in place of the list.
						Response.Write("未记录");
					}
					Response.Write("</div>");
				}
                else
                {
                    // A missing template or an id rejected by fun.pnumeric ends the response with
                    // no output.
                    Response.End();
                }
			}
            else
            {
                Response.End();
            }
		}
	}
}
