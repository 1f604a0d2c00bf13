/*
 * Saves a copy of an existing template under a new title and path. Without action=save, the source
 * Title and Path prefill the form. With save, a new List record is created in the same group as
 * the source, and the source template folder is then copied to the new record's folder. AddTrue
 * must find no existing match before Add runs. Add fills ListModel.Id through ref, and the folder
 * copy and grid reload both use that id.
 */
using System;

using Web.UI.Admin.Tem;
using Base.Fun;
using Web.Model.Admin.Tem;
using VelbeVio.Window;

using Web.BLL;
using Base.Log;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板另存为
    /// </summary>
    public partial class Add_Other : Web.UI.Permissions
    {
        protected string action = "";
        protected string Title = "";
        protected string Path = "";
        protected string id = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");

            id = Fetch.getpost("id");
            if (id.pnumeric())
            {
                Web.UI.Admin.Tem.List tem = new Web.UI.Admin.Tem.List();
                Web.Model.Admin.Tem.List model = tem.View(id);

                if (model != null)
                {
                    if (action.Equals("save"))
                    {
                        Title = Fetch.post("Title").NoSql();
                        Path = Fetch.post("Path").NoSql();

                        if (Title.Length > 0)
                        {
                            // The copy keeps the source group (model.Classid); "0" is passed for
                            // both flag arguments and the file name is empty.
                            Web.Model.Admin.Tem.List ListModel = new Web.Model.Admin.Tem.List("", model.Classid, Title, Path, "0", "0", "");

                            if (!tem.AddTrue(ListModel))
                            {
                                if (tem.Add(ref ListModel))
                                {
                                    string newid = ListModel.Id;
                                    // Both folders come from ReadPath for the two ids, not from
                                    // the posted Path.
                                    string path = tem.ReadPath(ListModel.Id);

                                    string modelpath = tem.ReadPath(id);
                                    // The copy goes from Template/<source path> to Template/<new
                                    // path> under the site root, for example from blue to blue2.
                                    string webrealdirectory = Management.RealDirectory();
                                    //拷贝模板目录
                                    Base.IO.Dir.CopyDir(webrealdirectory + "Template/" + modelpath, webrealdirectory + "Template/" + path);
                                    WindowsReturn.WindowsReturnAlert(true, "模板另存成功。");
                                    Response.Write(VelbeVio.Window.List.Grid.GridReload.flexReload("flex1", newid,Web.UI.Admin.System.SiteInfo.MaxPage, true));
                                    Response.End();
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("模板另存出错。");
                                    Response.End();
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("模板名称已经存在。");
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
                        // Prefill values come from the stored record.
                        Title = model.Title;
                        Path =model.Path;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("模板内容调入出错。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("模板内容调入出错。");
                Response.End();
            }

        }
    }
}
