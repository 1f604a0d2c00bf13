/*
 * Adds a template to a template group. Without action=save it loads the group's title and MdbId
 * for the form. With save it reads Title, Path, Listid and FileName, and requires a title. A file
 * name is required only when Listid passes pnumeric after IsZero. A duplicate found by AddTrue is
 * rejected before Add runs. On success the new id, filled into the model through ref, is used to
 * reload the flex1 grid at that row.
 */
using System;

using Web.UI.Admin.Tem;
using Base.Fun;
using Web.Model.Admin.Tem;
using VelbeVio.Window;

using Web.BLL;
using Base.PassKey;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板基本属性
    /// </summary>
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected string classid = "";
        protected string classname = "";
        protected string mdbid = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            classid = Fetch.getpost("classid");
            // Both branches need a numeric classid; otherwise a parameter error alert ends the
            // response.
            if (classid.pnumeric())
            {
                if (action.Equals("save"))
                {
                    string title = Fetch.post("Title").NoSql();
                    string path = Fetch.post("Path").NoSql();
                    // IsZero is applied to Listid before the pnumeric check below decides whether
                    // a file name is required.
                    string yesno = Fetch.post("Listid").IsZero();
                    string filename = Fetch.post("FileName").NoCon();
                    
                    if (title.Length > 0)
                    {
                        if (yesno.pnumeric())
                        {
                            if (filename.Length <= 0)
                            {
                                WindowsReturn.WindowsReturnAlert("错误：生成名称必须填写。");
                                Response.End();
                            }
                        }
                        else
                        {
                            // When Listid fails pnumeric, any posted file name is dropped.
                            filename = "";
                        }
                        // The id is passed empty and is filled in by Add through ref; "1" is
                        // passed as the fifth argument.
                        Web.Model.Admin.Tem.List ListModel = new Web.Model.Admin.Tem.List("", classid, title, path, "1", yesno, filename);

                        Web.UI.Admin.Tem.List tem = new Web.UI.Admin.Tem.List();
                        if (tem.AddTrue(ListModel))
                        {
                            WindowsReturn.WindowsReturnAlert("存在相同项，请检查模板名称。");
                            Response.End();
                        }
                        else
                        {
                            if (tem.Add(ref ListModel))
                            {
                                WindowsReturn.WindowsReturnAlert(true, "模板添加成功。");
                                // The new id and SiteInfo.MaxPage are passed to the grid reload.
                                Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", ListModel.Id,Web.UI.Admin.System.SiteInfo.MaxPage, true));
                                Response.End();
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("模板添加出错。");
                                Response.End();
                            }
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
                    Web.UI.Admin.Tem.Class Cls = new Web.UI.Admin.Tem.Class();
                    Web.Model.Admin.Tem.Class ClsModel = Cls.View(classid);
                    if (ClsModel != null)
                    {
                        classname = ClsModel.Title;
                        mdbid = ClsModel.MdbId;
                    }
                    else
                    {
                        // This alert does not end the response, so the page still renders with
                        // empty classname and mdbid.
                        WindowsReturn.WindowsReturnAlert("模板组信息读取错误。");
                    }
                }
            }
            else 
            {
                WindowsReturn.WindowsReturnAlert("参数传递错误。");
                Response.End();
            }
        }
    }
}
