/*
 * Adds a template group from the posted Title, Path and mdbid when action is save. Checks run in
 * order: title, path, fun.NumericNoZero on mdbid, reserved words in the path, then AddTrue for an
 * existing entry. Only after all of them pass does Add store the group and send a flex1 reload
 * script carrying the new Id. Each outcome is an alert, followed by the end of the response.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.List.DragDrop;
using VelbeVio.Window;
using Web.UI.Admin.Content;
using Web.Model.Admin.Content;
using Web.UI.Admin.Tem;
using Base.Xml;
using Web.Model.Admin.Tem;
using System.IO;

namespace VelbeVio.Admin.Tem.Class
{
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// mdbid is read on every load, not only on save, so it is also set outside the save
        /// branch.
        /// </summary>
        protected string mdbid;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            mdbid = Fetch.getpost("mdbid");
            if (action.Equals("save"))
            {
                string Title = fun.NoSql(Fetch.post("Title"));
                string Path = fun.NoSql(Fetch.post("Path"));
                if (Title.Length > 0)
                {
                    if (Path.Length > 0)
                    {
                        if (fun.NumericNoZero(mdbid))
                        {
                            // The path is lower-cased before the search, so velbevio, system or
                            // labeljs in any casing anywhere in it is refused. For example,
                            // Tpl/MySystem matches system.
                            if (Path.ToLower().IndexOf("velbevio") != -1 || Path.ToLower().IndexOf("system") != -1 || Path.ToLower().IndexOf("labeljs") != -1)
                            {
                                WindowsReturn.WindowsReturnAlert("错误：使用了系统保存字。");
                            }
                            else
                            {
                                Web.UI.Admin.Tem.Class manager = new Web.UI.Admin.Tem.Class();
                                Web.Model.Admin.Tem.Class model = new Web.Model.Admin.Tem.Class("", Title, Path, "1", mdbid);
                                // A true result means, as the alert says, that an entry with the
                                // same directory or name exists, so nothing is added.
                                if (manager.AddTrue(model))
                                {
                                    WindowsReturn.WindowsReturnAlert("存在相同项，请检查目录或名称。");
                                }
                                else
                                {
                                    // Add takes the model by ref so that the stored Id can be
                                    // passed to the reload script.
                                    if (manager.Add(ref model))
                                    {
                                        WindowsReturn.WindowsReturnAlert(true, "模板组添加成功。");
                                        Response.Write(GridReload.flexReload("flex1", model.Id, true));
                                    }
                                    else
                                    {
                                        WindowsReturn.WindowsReturnAlert("模板组添加出错。");
                                    }
                                }
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：模板组所属没有选择。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("路径必须填写。", "Path");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("标题必须填写。", "Title");
                }
                Response.End();
            }
        }
    }
}
