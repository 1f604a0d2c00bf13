/*
 * Prepares values for the extended style list page of one template list: the page number and the
 * action. When action is view, it also sets the list title, the list's class id and class title,
 * and the prefixed table name of the spread records. A non-numeric id or any failed lookup raises
 * an alert and ends the response.
 */
using System;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.Spread
{
    public class Lists : Web.UI.Permissions
    {
        /// <summary>
        /// These are protected so the page markup can read them, and apart from page and action
        /// they stay empty unless action is view.
        /// </summary>
        protected string page = "";
        protected string action = "";
        protected string listid = "";
        protected string classid = "";
        protected string classname = "";
        protected string listname = "";
        protected string TableName = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            listid = Base.Fun.Fetch.getpost("id");
            if (Base.Fun.fun.pnumeric(listid))
            {
                page = Base.Fun.Fetch.post("page");
                // A missing or non-numeric posted page falls back to page 1.
                if (!Base.Fun.fun.pnumeric(page))
                {
                    page = "1";
                }
                action = Base.Fun.Fetch.getpost("action");
                if (action.Equals("view"))
                {
                    Web.UI.Admin.Tem.List plist = new Web.UI.Admin.Tem.List();
                    Web.Model.Admin.Tem.List mlist = plist.View(listid);
                    if (mlist != null)
                    {
                        listname = mlist.Title;
                        Web.UI.Admin.Tem.Class pclass = new Web.UI.Admin.Tem.Class();
                        Web.Model.Admin.Tem.Class mclass = pclass.View(mlist.Classid);
                        // classid is set before the class lookup is checked, but the response ends
                        // if that class is missing.
                        classid = mlist.Classid;
                        if (mclass != null)
                        {
                            TableName = Web.BLL.TablePrefix.GetTableName("Tem_Tem_ListSpread");
                            classname = mclass.Title;
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误，参数传递错误。");
                            Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误，参数传递错误。");
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误，参数传递错误。");
                Response.End();
            }
        }
    }
}
