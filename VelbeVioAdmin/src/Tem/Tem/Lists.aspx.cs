/*
 * Fills the protected fields that the Lists page reads for one list id. It checks that the id is
 * numeric and gives the page number a default. For action=view it loads the List and then its
 * Class, which fill listname, classid, classname and TableName. A non-numeric id, a missing list
 * or a missing class ends the response with an alert.
 */
using System;
using Base.Fun;
using Base.Xml;
using Base.IO;
namespace VelbeVio.Admin.Tem.Tem
{
	public class Lists : Web.UI.Permissions
	{
		protected string page = "";
		protected string action = "";
		protected string listid = "";
		protected string classid = "";
		protected string classname = "";
		protected string listname = "";
		protected string TableName = "";
		protected void Page_Load(object sender, EventArgs e)
		{
			listid = Fetch.getpost("id");
			if (fun.pnumeric(listid))
			{
				// page is read only from the POST body; empty or non-numeric input becomes "1".
				page = Fetch.post("page");
				if (!fun.pnumeric(page))
				{
					page = "1";
				}
				action = Fetch.getpost("action");
				// For any action other than view, listname, classid, classname and TableName keep
				// their empty defaults.
				if (action.Equals("view"))
				{
					Web.UI.Admin.Tem.List tem = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List model = tem.View(listid);
					if(model!=null)
					{
						listname = model.Title;
                        Web.UI.Admin.Tem.Class temclass = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class classmodel = temclass.View(model.Classid);
						classid = model.Classid;
						if(classmodel!=null)
						{
							classname = classmodel.Title;
							// TableName is the Tem_Tem_Tem table name after TablePrefix adds the
							// site's prefix. It is set only when both the list and its class
							// exist.
							TableName = Web.BLL.TablePrefix.GetTableName("Tem_Tem_Tem");
						}
                        else
                        {
                            Window.WindowsReturn.WindowsReturnAlert("错误，参数传递错误。");
                            Response.End();
                        }
					}
                    else
                    {
                        Window.WindowsReturn.WindowsReturnAlert("错误，参数传递错误。");
                        Response.End();
                    }
					return;
				}
			}
            else
            {
                Window.WindowsReturn.WindowsReturnAlert("错误，参数传递错误。");
                Response.End();
            }
		}
	}
}
