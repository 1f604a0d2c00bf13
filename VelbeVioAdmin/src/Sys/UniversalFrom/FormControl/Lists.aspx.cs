/*
 * Writes a form model's list layout and then ends the response. Model_Layout.ReadLayout_List
 * builds it from the model ID, an optional width and height, the admin flag, and the current
 * user's roles and add, modify, delete and operate rights.
 */
using System;
using System.Web;
using Base.Fun;
using Web.Model.Admin.Content;
using Web.UI;
using Web.UI.Admin.Content;

namespace VelbeVio.Admin.Sys.UniversalFrom.FormControl {
    public class Lists : Permissions {

    private string ModelID;
    private string Width = "";
    private string Height = "";
    private string IsAdmin = "0";

    protected void Page_Load(object sender, EventArgs e) {
        ModelID = Fetch.getpost("ModelID");
        if (!fun.pnumeric(ModelID)) {
            ModelID = Web.UI.Admin.Content.Model.GetFormModelID(HttpUtility.UrlDecode(Fetch.CurrentUrl));
        }
        if (fun.pnumeric(ModelID)) {
            IsAdmin = Fetch.getpost("IsAdmin");
            Width = Fetch.getpost("Width");
            // A width or height that is set but fails fun.pnumeric is cleared to empty rather than
            // rejected. IsAdmin counts only when it is exactly "1".
            if (!string.IsNullOrEmpty(Width) && !fun.pnumeric(Width)) {
                Width = "";
            }
            Height = Fetch.getpost("Height");
            if (!string.IsNullOrEmpty(Height) && !fun.pnumeric(Height)) {
                Height = "";
            }
            Response.Write(Web.UI.Admin.Content.Model_Layout.ReadLayout_List(ModelID, Width, Height, IsAdmin.Equals("1"), this.UserRoles, this.IsAdd, this.IsModi, this.IsDel, this.IsOperate));
        }
        else {
            Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
        }
        Response.End();
    }

    }

}
