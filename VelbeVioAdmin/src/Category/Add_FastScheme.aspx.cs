/*
 * Writes the scheme select markup for the posted ParentID, after passing it through fun.IsZero,
 * and ends the response so no page markup follows.
 */
using System;
using Base.Fun;
using Web.Model.Admin.System;
using Web.UI;
using Web.UI.Admin;

namespace VelbeVio.Admin.Category {
    public class Add_FastScheme : Permissions {
        protected void Page_Load(object sender, EventArgs e) {
            string ParentId = Fetch.getpost("ParentID");
            Response.Write(CategorySpecial_ViewScheme.ReadSelect("0", "0", fun.IsZero(ParentId)));
            Response.End();
        }
    }
}
