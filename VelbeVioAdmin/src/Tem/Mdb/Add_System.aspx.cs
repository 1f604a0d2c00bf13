/*
 * Saves or shows the site's system variables. Without action "save" it writes the editor markup
 * from WebSiteInfo.View in a scrolling box. On save it reads RowsCount rows of Title_i and Word_i
 * fields and adds each row with a non-empty title, between the Add1 and Add2 calls. When every add
 * succeeds, it calls Mdb.CreateJS.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Web.UI.Admin.Tem;
using Base.Fun;
using VelbeVio.Window;
using Web.Model.Admin.Tem;
using Web.UI.Admin.System;

namespace VelbeVio.Admin.Tem.Mdb
{
    public partial class Add_System : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string title = "";
            if (action.Equals("save"))
            {
                // RowsCount must be numeric and above zero; otherwise the alert echoes the value
                // received.
                string rowscount = fun.NoSql(Fetch.post("RowsCount"));
                if (fun.pnumeric(rowscount))
                {
                    if (int.Parse(rowscount) > 0)
                    {
                        Web.UI.Admin.Tem.WebSiteInfo info = new Web.UI.Admin.Tem.WebSiteInfo();
                        // One model object is reused for every row, with its Title and WordName
                        // overwritten before each Add.
                        Web.Model.Admin.Tem.WebSiteInfo article = new Web.Model.Admin.Tem.WebSiteInfo();
                        info.Add1();

                        bool flag = true;
                        // For example, a RowsCount of "3" reads Title_0 to Title_2.
                        for (int i = 0; i < int.Parse(rowscount); i++)
                        {
                            title = fun.NoSql(Fetch.post("Title_" + i.ToString()));
                            // Rows with an empty title are skipped, so gaps among the numbered
                            // rows do not stop the save.
                            if (title.Length > 0)
                            {
                                article.Title = fun.NoSql(Fetch.post("Title_" + i.ToString()));
                                article.WordName = fun.NoSql(Fetch.post("Word_" + i.ToString()));
                                if (!info.Add(article))
                                {
                                    flag = false;
                                    // The first failed Add stops the loop, and later rows are not
                                    // added.
                                    break;
                                }
                            }
                        }
                        // Add2 runs whether or not a row failed, so it pairs with every Add1.
                        info.Add2();
                        if (flag)
                        {
                            Web.UI.Admin.Tem.Mdb bll = new Web.UI.Admin.Tem.Mdb();
                            bll.CreateJS();
                            WindowsReturn.WindowsReturnAlert(true, "设置系统变量成功。");
                            Response.End();
                            return;
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("设置系统变量出错。");
                            Response.End();
                            return;
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("参数不完整" + rowscount + "。");
                        Response.End();
                        return;
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("参数不完整" + rowscount + "。");
                    Response.End();
                    return;
                }
            }
            else
            {
                Web.UI.Admin.Tem.WebSiteInfo info = new Web.UI.Admin.Tem.WebSiteInfo();
                Response.Write("<div style=\"height:470px;overflow-y:auto;padding:10px;\" id=\"TemAdd\">" + info.View() + "</div>");
            }



        }
    }
}
