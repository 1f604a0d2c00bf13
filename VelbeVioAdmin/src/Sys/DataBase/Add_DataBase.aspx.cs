/*
 * Adds a named database connection to the site configuration when a form posts action "save". Name
 * and connection string are both required. The name must not match, ignoring case, any name
 * returned by WebConfigSqlLinkString. AddWebConfigDataBase does the insert, and a false result is
 * reported as a failed connection test. On success, a script reloads the connection list into the
 * ".Rnr" element.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI;

namespace VelbeVio.Admin.Sys.DataBase
{
    public class Add_DataBase : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string likeName = Fetch.getpost("LikeName");//数据库连接名称
                string likeType = fun.IsZero(Fetch.getpost("LikeType"));//数据库类型
                string likeContent = Fetch.getpost("LikeContent");//数据库连接字符串
                if (string.IsNullOrEmpty(likeName))
                {
                    WindowsReturn.WindowsReturnAlert("数据库连接名称必须填写。");
                }
                else if (string.IsNullOrEmpty(likeContent))
                {
                    WindowsReturn.WindowsReturnAlert("数据库连接字符串必须填写。");
                }
                else
                {
                    string[,] strings = fun.WebConfigSqlLinkString();
                    // exist stays true only while no configured name matches; a match sets it
                    // false and stops the scan, so true means the name is new. With "Main" already
                    // configured, posting "main" sets it false.
                    bool exist = true;
                    for (int i = 0; i < strings.GetLength(0); i++)
                    {
                        if (strings[i, 0].ToLower().Equals(likeName.ToLower()))
                        {
                            exist = false;
                            break;
                        }
                    }
                    if (exist)
                    {
                        if (Web.UI.Admin.System.DataBase.AddWebConfigDataBase(likeName, likeType, likeContent))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "添加数据库连接成功。");
                            Response.Write("<script type=\"text/javascript\">AjaxFun(\"System/DataBase/Lists.aspx\",\"\",\"\",\".Rnr\");</script>");
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("测试数据库连接不成功，请检查。");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("数据库连接名称存在相同项。");
                    }

                }
                // Requests without action "save" skip this and do not end the response, so the
                // page's own markup renders.
                Response.End();
            }
        }
    }
}
