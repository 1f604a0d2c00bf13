/*
 * Returns the raw text of a template's combined stylesheet. The list id is mapped through
 * ClassOneList to a template path. Type "1" selects Style/SpAll.Css, and any other value selects
 * Style/All.Css. For IEtype MYIE or MSIE the content goes through fun.NoSql before it is written;
 * other clients get it unchanged.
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
    public partial class Lists_Css : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string type = Fetch.getpost("Type");
            string id = Fetch.getpost("listid");
            string iebtype = Fetch.getpost("IEtype");

            // A non-numeric listid writes nothing here, and the page renders normally.
            if (id.pnumeric())
            {
                //根据ID获取模板Path
                string pathname = Web.UI.Admin.Tem.List.ClassOneList(id);

                if (pathname.Length > 0)
                {
                    // For example, path "blue" with Type "1" gives Template/blue/Style/SpAll.Css.
                    pathname = "Template/" + pathname + "/Style/";

                    //判断是否是基于模板基础创建的Css文件
                    if (type.Equals("1"))
                    {
                        pathname +="SpAll.Css";
                    }
                    else
                    {
                        pathname +="All.Css";
                    }

                    if (iebtype.Equals("MYIE") || iebtype.Equals("MSIE"))
                    {
                        Response.Write(fun.NoSql(File.ReadFile(Management.RealDirectory(pathname))));
                    }
                    else
                    {
                        Response.Write(File.ReadFile(Management.RealDirectory(pathname)));
                    }
                    
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：同级还没有其它模板存在。");
                    Response.End();
                }
                
            }
        }

    }

}
