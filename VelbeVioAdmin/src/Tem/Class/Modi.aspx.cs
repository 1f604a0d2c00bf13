/*
 * Edits a template group. Without action=save it loads the group's Title and MdbId into the form
 * fields. With save it checks, in order, a numeric id, a non-empty title after NoSql, an mdbid
 * passing NumericNoZero, and that AddTrue finds no clashing entry, and only then calls Modiy. Each
 * failure shows an alert through WindowsReturn and ends the response, so later steps do not run.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using Web.BLL;
using Base.Fun;
using Base.PassKey;
using Web.UI.Admin.Tem;
using VelbeVio.Window;
using Web.Model.Admin.Tem;



namespace VelbeVio.Admin.Tem.Class
{
    /// <summary>
    /// 模板组修改
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        /// <summary>
        /// These fields are read by the page markup to fill the form.
        /// </summary>
        protected string action = "";
        protected string Title = "";
        protected string id = "";
        protected string mdbid = "";
         protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");
            mdbid = Fetch.getpost("mdbid");
            if (action.Equals("save"))
            {
                if (id.pnumeric())
                {
                    Title =Fetch.post("Title").NoSql();

                    if (Title.Length > 0)
                    { 
                        // mdbid must pass NumericNoZero; otherwise the "template group not
                        // selected" alert is shown.
                        if(mdbid.NumericNoZero())
                        {
                            Web.UI.Admin.Tem.Class Cls = new Web.UI.Admin.Tem.Class();
                            // The model carries the existing id, the new title and the mdbid; the
                            // two middle arguments are passed as empty strings.
                            Web.Model.Admin.Tem.Class clsmodel = new Web.Model.Admin.Tem.Class(id, Title, "", "",mdbid);
                            // AddTrue returns true when a matching entry already exists, so only a
                            // false result lets the update go ahead.
                            if (!Cls.AddTrue(clsmodel))
                            {
                                if (Cls.Modiy(clsmodel))
                                {
                                    WindowsReturn.WindowsReturnAlert(true,"模板组修改成功。");
                                    // On success, the flex1 grid is reloaded at the edited row id.
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1",id,true));
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("模板组修改出错。");
                                    Response.End();
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("标题名称存在相同项。");
                                Response.End();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：模板组没有选择。");
                            Response.End();
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("标题必须填写。", "Title");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板组修改出错。");
                    Response.End();
                }
            }
            else 
            {
                if (id.pnumeric())
                {
                    Web.UI.Admin.Tem.Class Cls = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class model = Cls.View(id);
                    if (model != null)
                    {
                        Title = model.Title;
                        // The request's mdbid is replaced by the stored value, so the form shows
                        // the group's current selection.
                        this.mdbid = model.MdbId;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("模板组修改调入出错。");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板组修改调入出错。");
                    Response.End();
                }
            }
        }
     }


}
