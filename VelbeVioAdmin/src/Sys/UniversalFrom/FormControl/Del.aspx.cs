/*
 * Deletes one or more records of a form model and answers with a grid reload script plus an alert,
 * or with an error alert. The model ID comes from the request or, failing that, from the decoded
 * current URL. The response always ends after the alert.
 */
using System;
using System.Web;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Base.IO;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl {
    public class Del : Permissions {

    protected void Page_Load(object sender, EventArgs e) {
        string strid = Fetch.getpost("id");
        string modelID = Fetch.getpost("modelID");
        if (!fun.pnumeric(modelID)) {
            modelID = Web.UI.Admin.Content.Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
        }
        if (fun.pnumeric(modelID)) {
            // Commas are removed before the fun.pnumeric check, so a list such as "3,5,8" is
            // accepted and passed on whole to Arti.Del. The reload targets grid "flex_" plus the
            // model ID.
            if (fun.pnumeric(strid.Replace(",", ""))) {
                string f = "";
                bool IsExec = Web.UI.Admin.Arti.Del(modelID, strid, "", ref f, false, false);
                if (IsExec) {
                    Response.Write(GridReload.flexReload("flex_" + modelID, true));
                    WindowsReturn.WindowsReturnAlert(true, "删除成功。");
                }
                else {
                    WindowsReturn.WindowsReturnAlert("错误：删除失败。");
                }
            }
            else {
                WindowsReturn.WindowsReturnAlert("错误：没有选择要删除的项。");
            }
        }
        else {
            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
        }
        Response.End();
    }
    }

}
