/*
 * Checks whether the IIS site for one stored domain record exists, or creates it, using the server
 * setup record for the administrator account and host details. The domain record is loaded by its
 * numeric id. The setup record must then allow automatic creation before the request impersonates
 * the stored administrator. Under that identity, the "create" action builds the site and marks the
 * record, removing any partial site on failure; any other action looks the site up by name.
 * Impersonation is undone in a finally block, and every path ends the response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window.Form.Text;
using VelbeVio.Window.Form.Combo;
using VelbeVio.Window.Form.Radio;
using Base.Fun;
using VelbeVio.Window;
using Base.IIS;
using Web.UI.Admin.WebIIS;
using Web.Model.Admin.WebIIS;
using Base.IO;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Operate_Detection : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传入值
            string id = Fetch.getpost("id");
            // The value "create" builds the site; any other value, including an empty one, only
            // checks that the site exists.
            string action = Fetch.getpost("action");

            if (fun.pnumeric(id))
            {
                Web.UI.Admin.WebIIS.DoMain view = new Web.UI.Admin.WebIIS.DoMain();
                Web.Model.Admin.WebIIS.DoMain view_objs = view.view(id); ;
                // A record with no domain name cannot be checked or created.
                if (view_objs != null && view_objs.DoMainName.Length > 0)
                {
                    Web.UI.Admin.WebIIS.Setup view2 = new Web.UI.Admin.WebIIS.Setup();
                    // The setup is read without an id; its account, domain and PostValue fields
                    // feed both the impersonation and CreateSite.
                    Web.Model.Admin.WebIIS.Setup view2_objs = view2.view();
                    // Only sites set up for automatic creation (IsCreate "1") are handled here.
                    if (view2_objs.IsCreate.Equals("1"))
                    {
                        // Runs with the stored server administrator account. endIMP is called only
                        // when beginIMP succeeds.
                        imp myimp = new imp(view2_objs.UserName, view2_objs.UserPassWord, view2_objs.DoMain);
                        if (myimp.beginIMP())
                        {
                            try
                            {
                            if (action.Equals("create"))
                            {
                                //调用自动创建网站
                                if (Web.UI.Admin.WebIIS.DoMain.CreateSite(view_objs.Path, fun.FNoSql(view_objs.WebName), Base.Fun.fun.GetHostIp(), view_objs.DoMainName, view2_objs.PostValue, view2_objs.UserName, view2_objs.DoMain, view2_objs.UserPassWord))
                                {
                                    // Status "0" is written to the record only after CreateSite
                                    // reports success.
                                    view.StatusModiy(id, "0");
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "站点建立成功。");
                                }
                                else
                                {
                                    // A failed creation may leave a partial site behind. It is
                                    // removed by name so the next attempt starts clean.
                                    getiisinfo iif = new getiisinfo();
                                    iif.DeleteWebSiteByName(fun.FNoSql(view_objs.WebName), Base.Fun.fun.GetHostIp());
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：站点建立出错。");
                                }
                            }
                            else
                            {
                                // The site is looked up by the same FNoSql-processed name and host
                                // IP that CreateSite and DeleteWebSiteByName use.
                                string iisnum = getiisinfo.GetWebSiteNum(fun.FNoSql(view_objs.WebName), Base.Fun.fun.GetHostIp());
                                // An empty site number means no site with this name exists. The
                                // client-side IISSiteIf is then called with the id.
                                if (iisnum == string.Empty)
                                {
                                    // The id passed the numeric check above, so it is written into
                                    // the script as a bare number.
                                    Response.Write("<script type=\"text/javascript\">IISSiteIf(" + id + ");</script>");
                                }
                                else
                                {
                                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "检测站点【" + view_objs.WebName + "】正常");
                                }
                            }
                            // In ASP.NET, Response.End stops the request by throwing
                            // ThreadAbortException; the finally block below still runs, so
                            // impersonation ends before the thread unwinds.
                            Response.End();
                            }
                            finally
                            {
                                // This runs on success, on Response.End and on any exception from
                                // CreateSite or the lookup.
                                myimp.endIMP();
                            }
                        }
                        else
                        {
                            VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：管理员登录失败，请检查。");
                        }
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("站点非自动建立，不能检测。");
                    }
                }
                else
                {
                    VelbeVio.Window.WindowsReturn.WindowsReturnAlert("未找到相关站点信息。");
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("参数传递错误。");
            }
            // Ends every branch that did not end the response already.
            Response.End();
        }
    }
}
