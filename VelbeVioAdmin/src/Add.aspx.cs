/*
 * Prepares the add-subcategory page for a parent category taken from the request. When the parent
 * id is numeric, it checks the current user's rights on that category. With add rights, it refuses
 * a parent that already holds content; otherwise it loads the parent's model id for the page. Each
 * refusal writes a ['0','message'] array and ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Base.Fun;
using Web.BLL;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Content;
using Web.UI.Admin.Manager;
using Web.Model.Admin;
using VelbeVio.Window; namespace VelbeVio.Admin.Category {
    public class Add : Permissions {
        protected void Page_Load(object sender, EventArgs e) {
            function = "add";
            // When the value returned by fun.IsZero is not numeric, no check runs and the page
            // renders with an empty modelID.
            ParentId = fun.IsZero(Fetch.getpost("parentid"));
            if (fun.pnumeric(ParentId)) {
                // This call fills the Is* flags by reference; a false return and a false IsAdd
                // produce the same message.
                if (CatagroyPermissions.AddContent(ParentId, "0", false, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder)) {
                    if (IsAdd) {
                        string tableName = Web.UI.Admin.Arti.ArtiNum(ParentId, "0");
                        // A numeric result from ArtiNum stops the add, since the category already
                        // holds content.
                        if (fun.pnumeric(tableName)) {
                            Response.Write("['0','错误：栏目内有内容，请删除内容再添加子栏目。']");
                            Response.End();
                            return;
                        }
                        // Reached only with add rights and no content; the page markup reads
                        // modelID, ParentId and cat.
                        modelID = Web.UI.Admin.Category.GetModelId(ParentId);
                        return;
                    }
                    Response.Write("['0','错误：您没有权限进行此操作。']");
                    Response.End();
                    return;
                }
                Response.Write("['0','错误：您没有权限进行此操作。']");
                Response.End();
            }
        }
        protected string ParentId = "";
        protected string modelID = "";
        protected Web.UI.Admin.Category cat = new Web.UI.Admin.Category();
    }
}
