/*
 * Serves the admin top banner. For a self-referred post by a logged-in user it stores the banner
 * markup in str and renders; a self-referred post without a login gets ['-1'], and any other
 * request ends with no output.
 */
using System;
using VelbeVio.Window;
using Base.Fun;
using Web.Model;
using Web.Model.Admin;
using Web.Model.Admin.System;
using Web.UI.Admin;
using Web.UI.Admin.Manager;

namespace VelbeVio.Admin {
    public class Banner : System.Web.UI.Page {
        protected void Page_Load(object sender, EventArgs e) {
            if (fun.IsSelfRefer() && fun.ispost()) {
                if (Users.CheckLogin()) {
                    str = MenuClass.ReadTopBanner("");
                    return;
                }
                Response.Write("['-1']");
                Response.End();
                return;
            }
            Response.End();
        }
        protected string str = "";
    }
}
