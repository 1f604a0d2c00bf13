/*
 * Adds a record to a form model. The model ID comes from the modelID parameter or, if that fails
 * fun.pnumeric, from the decoded current URL; a save request then adds the record through
 * Arti.Add, and any other request writes the add form for that model.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl {
    public class Add : Permissions {

    protected string action = "";
    protected string modelID = "";


    protected void Page_Load(object sender, EventArgs e) {
        modelID = Fetch.getpost("modelID");
        if (!fun.pnumeric(modelID)) {
            modelID = Web.UI.Admin.Content.Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
        }
        if (fun.pnumeric(modelID)) {
            this.action = Fetch.getpost("action");
            if (this.action.Equals("save")) {
                string ReturnStr = "";
                // Arti.Add reports problems through ReturnStr; a non-empty value is written out
                // and the method returns before the grid reload and success alert.
                Web.UI.Admin.Arti.Add(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Add, ref ReturnStr);
                if (ReturnStr.Length > 0) {
                    Response.Write(ReturnStr);
                    return;
                }

                Response.Write(GridReload.flexReload("flex_" + modelID, this.ID, true));
                WindowsReturn.WindowsReturnAlert(true, "添加成功！");
            }
            else {
                Response.Write(Web.UI.Admin.Arti.GetAddStrModel(modelID, Web.Model.Admin.Content.Model_Layout.TypeLayout.Add, this.ID, IsOperate,  "0"));

            }
        }
        else {
            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
            Response.End();
        }
    }

    }

}
