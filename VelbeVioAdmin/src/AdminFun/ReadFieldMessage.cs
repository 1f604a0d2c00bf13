/*
 * Returns the HTML options for one content-model field. The request must be a POST, referred from
 * this site and from a logged-in user. The posted form and field values go to
 * Model_Field.ReadOptionsHtml. Any other request gets an empty body.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using System.Web;
    using System.Web.UI;
    using Web.UI.Admin.Manager;

    public class ReadFieldMessage : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string s = "";
            if ((fun.IsSelfRefer() && fun.ispost()) && Users.CheckLogin())
            {
                // These six values are URL-decoded after being read. FieldI and otherurl are used
                // as received.
                string formName = HttpUtility.UrlDecode(Fetch.getpost("FormName"));
                string fieldName = HttpUtility.UrlDecode(Fetch.getpost("FieldName"));
                string fieldValue = HttpUtility.UrlDecode(Fetch.getpost("FieldValue"));
                string formQuerystring = HttpUtility.UrlDecode(Fetch.getpost("FormQuerystring"));
                string fieldID = HttpUtility.UrlDecode(Fetch.getpost("FieldID"));
                string modelID = HttpUtility.UrlDecode(Fetch.getpost("ModelID"));
                string fieldI = Fetch.getpost("FieldI");
                string otherUrl = Fetch.getpost("otherurl");
                // view must be an integer naming a TypeLayout value. A missing or non-numeric
                // value makes int.Parse throw.
                Web.Model.Admin.Content.Model_Layout.TypeLayout view = (Web.Model.Admin.Content.Model_Layout.TypeLayout) int.Parse(Fetch.getpost("view"));
                s = Web.UI.Admin.Content.Model_Field.ReadOptionsHtml(formName, fieldName, fieldValue, formQuerystring, modelID, fieldID, fieldI, "0", view);
            }
            // This runs even when the checks fail, so those requests get an empty body.
            base.Response.Write(s);
            base.Response.End();
        }
    }
}
