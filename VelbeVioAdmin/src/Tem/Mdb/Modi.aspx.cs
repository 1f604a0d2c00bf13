/*
 * Edits the title and setup flag of a template group. Without the save action it loads the record
 * into the Title and issetup fields for the form. With save it checks the id and title, refuses
 * system records and duplicate names, then calls Modiy and reloads grid flex1 at that row. Each
 * failure path writes an alert and ends the response.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.Tem;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Modi : Web.UI.Permissions
    {
        protected string action = "";
        protected string Title = "";
        protected string id = "";
        /// <summary>
        /// Defaults to 0 so the form has a value before a record is loaded.
        /// </summary>
        protected string issetup = "0";

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            if (action.Equals("save"))
            {
                if (fun.pnumeric(id))
                {
                    string title = fun.NoSql(Fetch.post("Title"));
                    // Unlike Add, the setup value here is taken from get or post under the
                    // lowercase name issetup.
                    issetup = fun.IsZero(Fetch.getpost("issetup"));
                    if (title.Length > 0)
                    {
                        Web.UI.Admin.Tem.Mdb bll = new Web.UI.Admin.Tem.Mdb();
                        Web.Model.Admin.Tem.Mdb old = bll.View(id);
                        // A record whose IsSys is 1 can't be edited, and the check also runs on
                        // save so posting directly is refused too.
                        if (old != null && old.IsSys == "1")
                        {
                            WindowsReturn.WindowsReturnAlert("系统参数无法修改。");
                            Response.End();
                            return;
                        }
                        // Only id, title and setup carry values, and the connection, database and
                        // short name are passed as empty strings.
                        Web.Model.Admin.Tem.Mdb demo = new Web.Model.Admin.Tem.Mdb(id, title, "", "", "", issetup);
                        // AddTrue returning false means no conflicting name, which is the only
                        // path that reaches Modiy.
                        if (!bll.AddTrue(demo))
                        {
                            if (bll.Modiy(demo))
                            {
                                WindowsReturn.WindowsReturnAlert(true, "设置修改成功。");
                                // Reload is written after the success alert so grid flex1
                                // refreshes the edited row.
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", id, true));
                                Response.End();
                                return;
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("设置修改出错。");
                                Response.End();
                                return;
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：名称存在相同项。");
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("名称必须填写。", "Title");
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("设置修改出错。");
                    Response.End();
                    return;
                }
            }
            else
            {
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Tem.Mdb bll = new Web.UI.Admin.Tem.Mdb();
                    Web.Model.Admin.Tem.Mdb demo = bll.View(id);
                    if (demo != null)
                    {
                        // System records are refused before the form is filled.
                        if (demo.IsSys == "1")
                        {
                            WindowsReturn.WindowsReturnAlert("系统参数无法修改。");
                            Response.End();
                            return;
                        }
                        Title = demo.Title;
                        issetup = demo.IsSetup;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("设置修改调入出错。");
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("设置修改调入出错。");
                    Response.End();
                    return;
                }
            }
        }
    }
}
