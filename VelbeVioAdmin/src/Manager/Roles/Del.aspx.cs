/*
 * Deletes one or more roles named by the request id and answers with a WindowsReturn alert. The
 * response is ended in every branch, with a success alert only when Roles.Del returns true.
 */
#region Using directives
using System;
using VelbeVio.Window;
using Base;
using Base.Page;
using Base.Fun;
using Web.UI;
using Web.UI.Admin;
using Web.UI.Admin.Manager;
using Web.BLL.Admin.Manager;
using Web.Model.Admin.Manager;
#endregion
namespace VelbeVio.Admin.Manager.Roles
{
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //回应客户端请求
            string id = Base.Fun.Fetch.getpost("id");
            // Commas are removed only for the check, so "3,5" is tested as "35", while ast.Del
            // receives the original comma-separated list.
            if (Base.Fun.fun.pnumeric(id.Replace(",", "")))
            {
                Web.UI.Admin.Manager.Roles ast = new Web.UI.Admin.Manager.Roles();
                if (ast.Del(id))
                {
                    WindowsReturn.WindowsReturnAlert(true, "角色删除成功。");
                    Response.End();
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("角色删除调入出错。");
                    Response.End();
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("角色删除调入出错。");
                Response.End();
            }
        }
    }
}
