/*
 * Writes the scheme select markup for the posted ParentId and Type, passed on unchanged, and ends
 * the response so no page markup follows.
 */
using System;
using Base.Fun;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Admin.Category {
    public class Add_Scheme : Permissions {
        protected void Page_Load(object sender, EventArgs e) {
            string ParentId = Fetch.getpost("ParentId");
            string Type = Fetch.getpost("Type");
            Response.Write(CategorySpecial_ViewScheme.ReadSelect("0", Type, ParentId));
            Response.End();
        }
    }
}
