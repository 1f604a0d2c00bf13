/*
 * Writes the options HTML that Model_Field.ReadOptionsHtml builds for one form field, using
 * URL-decoded request values. The HTML is only built when fun.IsSelfRefer passes, and an empty
 * body is written otherwise.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;

namespace VelbeVio.Plus.FieldMessage
{
    public partial class ReadFieldMessage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string html = "";
            if (fun.IsSelfRefer())
            {
                string fromname = (HttpUtility.UrlDecode(Fetch.getpost("FormName")));
                string query = (HttpUtility.UrlDecode(Fetch.getpost("FieldName")));
                string value = (HttpUtility.UrlDecode(Fetch.getpost("FieldValue")));
                string fromquery = (HttpUtility.UrlDecode(Fetch.getpost("FormQuerystring")));
                string fieldid = (HttpUtility.UrlDecode(Fetch.getpost("FieldID")));
                string modelid = (HttpUtility.UrlDecode(Fetch.getpost("ModelID")));
                string otherurl = (Fetch.getpost("otherurl"));
                string fieldi = (Fetch.getpost("FieldI"));
                // A missing or non-numeric view value makes int.Parse throw.
                Web.Model.Admin.Content.Model_Layout.TypeLayout view = ((Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(Fetch.getpost("view")));
                html = Web.UI.Admin.Content.Model_Field.ReadOptionsHtml(fromname,query,value,fromquery,modelid,fieldid,fieldi,otherurl,view);
            }
            Response.Write(html);
            // Response.End stops the page so only the fragment is sent.
            Response.End();
        }
    }
}
