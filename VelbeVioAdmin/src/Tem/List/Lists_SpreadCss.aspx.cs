/*
 * Returns the CSS rule for one class name from a template's Style/SpAll.Css. The numeric id gives
 * the template path through ReadPath. With a non-empty cssname, the file is read, RegExpListValue
 * extracts the text matching the pattern, and that text becomes the response. An empty cssname
 * writes nothing.
 */
using System;

using Web.UI.Admin.Tem;
using Base.Fun;
using Base.IO;
using VelbeVio.Window;

namespace VelbeVio.Admin.Tem.List
{
    /// <summary>
    /// 模板Css选择层调入
    /// </summary>
    public partial class Lists_SpreadCss : Web.UI.Permissions
    {
        protected string cssname = "";
        protected string csscontent = "";
        protected string id;
        protected void Page_Load(object sender, EventArgs e)
        {
            cssname = Fetch.getpost("cssname");
            id = Fetch.getpost("id");
            if (id.pnumeric())
            {
                Web.UI.Admin.Tem.List ListModel=new Web.UI.Admin.Tem.List ();

                string pathname = ListModel.ReadPath(id);
                if (pathname.Length > 0)
                {
                    if (cssname.Length > 0)
                    {
                        csscontent = File.ReadFile(Management.RealDirectory("Template/" + pathname + "/Style/SpAll.Css"));
                        // For cssname "title" the pattern is ".title[^}]+}", which matches, for
                        // example, ".title { color:red }" up to its first closing brace.
                        csscontent = Base.Fun.Regxp.RegExpListValue(csscontent, "." + cssname + "[^}]+}");
                        Response.Write(csscontent);
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("参数传递错误。");
                    Response.End();
                }

            }
            else 
            {
                 WindowsReturn.WindowsReturnAlert("参数传递错误。");
                    Response.End();
            }
        }

    }

}
