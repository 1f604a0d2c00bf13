/*
 * Serves suggestions for a content-model field. It loads the field by ModelID and FieldID and
 * takes the third '|' part of its Parameters as a template. The template is rendered with the
 * request's q and v as variables, and the result is written out. Requests that fail a check get an
 * empty body.
 */
namespace VelbeVio.Admin.AdminFun
{
    using Base.Fun;
    using System;
    using System.Collections.Generic;
    using System.Web.UI;
    using Web.UI.Admin.Manager;

    public class intelligent : System.Web.UI.Page
    {
        /// <summary>
        /// Turns entity-encoded text back into raw characters, with quotes coming back
        /// backslash-escaped as \" and \'. "&amp;amp;" is replaced last, so "&amp;amp;lt;" becomes
        /// "&amp;lt;" rather than "&lt;".
        /// </summary>
        public string FNoSql(string str)
        {
            str = str.Replace("&#45;&#45;", "--");
            str = str.Replace("&#41;", ")");
            str = str.Replace("&#40;", "(");
            str = str.Replace("&gt;", ">");
            str = str.Replace("&lt;", "<");
            str = str.Replace("&nbsp;", " ");
            str = str.Replace("&quot;", "\\\"");
            str = str.Replace("&#124;", "|");
            str = str.Replace("&#39;", "\\'");
            str = str.Replace("&#59;", ";");
            str = str.Replace("&bull;", "·");
            return str.Replace("&amp;", "&");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (fun.IsSelfRefer() && Users.CheckLogin())
            {
                string text = Fetch.getpost("FieldID");
                string text2 = Fetch.getpost("ModelID");
                string text3 = Fetch.getpost("q");
                string text4 = Fetch.getpost("v");
                // The page continues when at least one of q and v is non-empty.
                if (!(string.IsNullOrEmpty(text3) && string.IsNullOrEmpty(text4)))
                {
                    // Both ids must be numeric before the field is loaded.
                    if (fun.pnumeric(text) && fun.pnumeric(text2))
                    {
                        Web.Model.Admin.Content.Model_Field info = Web.UI.Admin.Content.Model_Field.GetInfo(text2, text);
                        string[] strArray = info.Parameters.Split(new char[] { '|' });
                        // Parameters with fewer than three parts give no template and so an empty
                        // body.
                        string content = (strArray.Length >= 3) ? fun.FNoSql(strArray[2]) : "";
                        // The template is rendered only if it contains a "<velbevio" tag and a "
                        // type=" attribute.
                        if (((content.Length > 0) && content.Contains("<velbevio")) && content.Contains(" type="))
                        {
                            Dictionary<string, string> dictionary = new Dictionary<string, string> {
                                { 
                                    "v",
                                    text4
                                }
                            };
                            dictionary.Add("q", text3);
                            // The template is rendered in demo mode under the name "1.dhtml". q
                            // and v reach it through SetAppVarList.
                            CmsHtml.Html html = new CmsHtml.Html {
                                IsDemo = 1,
                                SetAppVarList = dictionary,
                                FileName = "1.dhtml",
                                TemContent = content
                            };
                            content = html.CreateHtml();
                            ((Control)html).Dispose();
                            // Trailing commas are trimmed before decoding, so "a,b,," becomes
                            // "a,b".
                            base.Response.Write(fun.FNoSql(content.TrimEnd(new char[] { ',' })));
                        }
                    }
                }
            }
            // Every request ends here, whether or not anything was written.
            base.Response.End();
        }
    }
}
