/*
 * Adds a template group record from posted Title, SqlLink, MdbName, ShortName and IsSetup. Title,
 * MdbName and ShortName are checked in that order, and the first empty one gets an alert naming
 * its field. A duplicate found by AddTrue is refused. On success a script reloads grid flex1 at
 * the new id and opens the field attribute dialog. Without the save action, only IsSetup is read
 * to fill the form.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Tem;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// Read on both paths so the form can show the posted setup choice.
        /// </summary>
        protected string IsSetup = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    // The text fields pass through fun.NoSql before the length checks, so a value
                    // NoSql reduces to nothing counts as missing.
                    string title = fun.NoSql(Fetch.post("Title"));
                    string sqllink = fun.NoSql(Fetch.post("SqlLink"));
                    string mdbname = fun.NoSql(Fetch.post("MdbName"));
                    string shortname = fun.NoSql(Fetch.post("ShortName"));
                    IsSetup = fun.IsZero(Fetch.post("IsSetup"));
                    if (title.Length > 0)
                    {
                        if (mdbname.Length > 0)
                        {
                            if (shortname.Length > 0)
                            {
                                Web.UI.Admin.Tem.Mdb bll = new Web.UI.Admin.Tem.Mdb();
                                // The id is empty here, and Add fills it through the ref
                                // parameter.
                                Web.Model.Admin.Tem.Mdb demo = new Web.Model.Admin.Tem.Mdb("", title, sqllink, mdbname, shortname, IsSetup);
                                // AddTrue returning true means a matching record exists, and
                                // nothing is added.
                                if (bll.AddTrue(demo))
                                {
                                    WindowsReturn.WindowsReturnAlert("存在相同项，请检查名称/数据库/简写。");
                                    Response.End();
                                    return;
                                }
                                else if (bll.Add(ref demo))
                                {
                                    // Uses demo.Id as set by Add, both to reload grid flex1 at the
                                    // new row and to open Modi_Word.aspx for configuring the new
                                    // group's fields.
                                    Response.Write("<script type=\"text/javascript\">" + GridReload.flexReload("flex1", demo.Id, false) + ";GridModiy('" + demo.Id + "', 'Tem/Mdb/Modi_Word.aspx','配置属性', 'Tem/Mdb/Modi_Word.aspx?action=save', 800, 500,null,null,null,\"配置字段显示属性\", \"此功能是表内的字段能用于什么样的操作。\");</script>");
                                    Response.End();
                                    return;
                                }
                                else
                                {
                                    WindowsReturn.WindowsReturnAlert("模板组添加出错。");
                                    Response.End();
                                    return;
                                }
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert("数据库名简写必须填写。", "ShortName");
                                Response.End();
                                return;
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("数据库必须填写。", "MdbName");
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
                    IsSetup = fun.IsZero(Fetch.post("IsSetup"));
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
                if (action.Equals("save"))
                {
                    WindowsReturn.WindowsReturnAlert("模板组添加出错。");
                    Response.End();
                }
            }


        }
    }
}
