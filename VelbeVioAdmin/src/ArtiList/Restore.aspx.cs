/*
 * Restores content items for a model. It needs an id list that is numeric once commas are removed
 * and a passing GetRolePer check. It then calls Arti.Restore, runs the model's restore page with
 * the same ids, writes any script Restore returns, and reports success.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.ArtiList
{
    public partial class Restore : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Fetch.getpost("id");
            string modelID = Fetch.getpost("modelID").IsZero();
            // An id list that fails this check writes nothing before the response ends.
            if (ids.Replace(",", "").pnumeric())
            {
                string Type = Fetch.getpost("Type").IsZero();
                if (Web.UI.Admin.Manager.Roles.GetRolePer())
                {
                    string result = Web.UI.Admin.Arti.Restore(modelID, ids, Type);
                    string modelfilename = Model.GetModelFileName(modelID);
                    if (modelfilename.Length > 0)
                    {
                        // The model page receives the whole comma-separated list in ID.
                        Model.RunFileName(modelfilename + "?action=restore&Type=" + Type + "&modelID=" + modelID + "&ID=" + ids);
                    }
                    if (!String.IsNullOrEmpty(result))
                    {
                        Response.Write("<script type=\"text/javascript\">" + result + "</script>");
                    }
                    // The success alert is written whatever Restore returns; a non-empty result is
                    // only wrapped in a script block.
                    Window.WindowsReturn.WindowsReturnAlert(true, "还原成功。");
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：您没有此栏目权限。");
                }
            }
            Response.End();
        }
    }
}
