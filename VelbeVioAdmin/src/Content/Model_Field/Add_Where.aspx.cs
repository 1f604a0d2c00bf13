/*
 * Stores or shows the query-condition setting of a model. With action=save, it URL-encodes the
 * posted xml and saves it against the model. Otherwise it finds the model's table, gets an Mdb ID
 * for it, and writes a script call to FormAtHtmlFun. That call carries the stored setting, the ID
 * and a save URL back to this page. Every path ends with Response.End, so only the text written
 * here is sent.
 */
using System;
using Base.Fun;
using Web.UI.Admin.System;
using VelbeVio.Window.List.Grid;
using Web.Model.Admin.Content;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using Web.UI.Admin;
using Base.DataBase;

namespace VelbeVio.Admin.Content.Model_Field
{
    /// <summary>
    /// 自定义字段添加查询条件处理类
    /// </summary>
    public class Add_Where : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ModelID = Fetch.getpost("modelID");
            if (fun.pnumeric(ModelID))
            {
                string action = Fetch.getpost("action");
                if (action.Equals("save"))
                {
                    string xml = Fetch.getpost("xml");
                    // The xml is stored in its Server.UrlEncode form, so GetModelAT later returns
                    // that encoded text.
                    Web.UI.Admin.Content.Model.SaveModelAT(ModelID, Server.UrlEncode(xml));
                    WindowsReturn.WindowsReturnAlert(true, "修改成功。");
                }
                else
                {
                    string table = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                    string mdbID = Web.UI.Admin.Tem.Mdb.GetMdbID(table);
                    if (fun.pnumeric(mdbID))
                    {
                        string at = Web.UI.Admin.Content.Model.GetModelAT(ModelID);
                        // The URL carries action=save and the same ModelID, and that is how the
                        // save branch above is reached.
                        Response.Write("<script type=\"text/javascript\">FormAtHtmlFun('" + JScript.htmltojavascriptNoS(at) + "', '" + mdbID + "','Content/Model_Field/Add_Where.aspx?action=save&ModelID=" + ModelID + "');</script>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：参数不正确。");
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            }
            Response.End();
        }
    }
}
