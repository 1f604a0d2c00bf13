/*
 * Sets a property on one form-model record. The model ID comes from the modelID parameter or,
 * failing fun.pnumeric, from the decoded current URL; the posted id and wordtype are passed to
 * Arti.SaveProperty.
 */
using System;
using System.Web;
using Base.Fun;
using Base.IO;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using Web.UI.Admin.Tem;
using VelbeVio.Window;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl {
    public class IsAudit : Permissions {

    protected void Page_Load(object sender, EventArgs e) {
        string modelID = Fetch.getpost("modelID");
        if (!fun.pnumeric(modelID)) {
            modelID = Web.UI.Admin.Content.Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
        }
        if (fun.pnumeric(modelID)) {
            string ID = Fetch.post("id");
            string Type = Fetch.post("wordtype");

            if (fun.pnumeric(ID)) {
                string str = Web.UI.Admin.Arti.SaveProperty(ID, modelID, Type, "", 4);
                // An empty result counts as failure; any other result is written back as the
                // response.
                if (str.Length == 0) {
                    WindowsReturn.WindowsReturnAlert("错误：设置属性失败。");
                }
                else {
                    Response.Write(str);
                }
            }
        }
        Response.End();
    }


    }

}
