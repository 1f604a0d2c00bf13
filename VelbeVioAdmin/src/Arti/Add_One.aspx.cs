/*
 * Writes one script that opens the add window for a single category. It reads Type, ClassID and
 * AddType from the post, looks up the window size for the "add" layout, and calls CategoryAddArti
 * with those values before ending the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using Base.Fun;
using Web.UI.Admin;

namespace VelbeVio.Admin.Arti
{
    /// <summary>
    /// 单独栏目添加页
    /// </summary>
    public partial class Add_One : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string Type = Fetch.post("Type");
            string ClassID = Fetch.post("ClassID");
            string AddType = Fetch.post("AddType");
            // Only the "add" entry's width, height and move value are used.
            var layoutsize = Web.UI.Admin.Arti.WinSizeMess(Type, ClassID, "0", UserRoles);
            Response.Write("<script type=\"text/javascript\">" +
                           "CategoryAddArti(" + JsNumber(ClassID) + ", " + JsNumber(Type) + ", '', '', '&AddType=" + HttpUtility.JavaScriptStringEncode(AddType) + "', " + layoutsize["add"].WinWidth
                           + ", " + layoutsize["add"].WinHeight + ", " + layoutsize["add"].WinMove + ")</script>");
            Response.End();
        }

        /// <summary>
        /// Gives a JavaScript number literal: "42" becomes 42, while an empty or non-integer value
        /// becomes null, so the script only ever receives an integer or null.
        /// </summary>
        private static string JsNumber(string value)
        {
            long n;
            return long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)
                ? n.ToString(CultureInfo.InvariantCulture) : "null";
        }
    }
}
