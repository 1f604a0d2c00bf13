/*
 * Edits a content model's AT setting. For a model ID passing fun.pnumeric, a save request stores
 * the posted xml URL-encoded; any other request looks up the model's Mdb ID and writes a script
 * that gives FormAtHtmlFun the current AT text, that ID and the save URL.
 */
using System;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom.Field {
    public class Add_Where : Permissions {

    protected void Page_Load(object sender, EventArgs e) {
        string ModelID = Fetch.getpost("modelID");
        if (fun.pnumeric(ModelID)) {
            string action = Fetch.getpost("action");
            if (action.Equals("save")) {
                string xml = Fetch.getpost("xml");
                Web.UI.Admin.Content.Model.SaveModelAT(ModelID, Server.UrlEncode(xml));
                WindowsReturn.WindowsReturnAlert(true, "修改成功。");
            }
            else {
                string TableName = Web.UI.Admin.Content.Model.GetModelTableName(ModelID);
                string MdbID = Mdb.GetMdbID(TableName);
                if (fun.pnumeric(MdbID)) {
                    string modelAT = Web.UI.Admin.Content.Model.GetModelAT(ModelID);
                    // The query string carries action=save and the model ID, so the form's
                    // submission comes back into the save branch for the same model.
                    Response.Write("<script type=\"text/javascript\">FormAtHtmlFun('" + JScript.htmltojavascriptNoS(modelAT) + "', '" + MdbID + "','System/UniversalFrom/Field/Add_Where.aspx?action=save&ModelID=" + ModelID + "');</script>");
                }
                else {
                    WindowsReturn.WindowsReturnAlert("错误：参数不正确。");
                }
            }
        }
        else {
            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
        }
        // Reached on every branch, ending the response after the script or alert.
        Response.End();
    }
    }

}
