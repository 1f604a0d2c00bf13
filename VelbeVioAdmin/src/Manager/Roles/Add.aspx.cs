/*
 * Adds a role when action is save: the name is required, must not already resolve to a numeric id
 * through GetRID, and is then inserted, logged and reloaded into the grid. Every save request ends
 * after its alert, while other actions go on to render the page.
 */
#region Using directives
using System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Base.Log;
using Web.UI.Admin.System;
#endregion
namespace VelbeVio.Admin.Manager.Roles
{
    /// <summary>
    /// 添加角色：action=save保存RoleName、RoleDescription
    /// </summary>
    public partial class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                Web.BLL.Admin.Manager.Roles bll = new Web.BLL.Admin.Manager.Roles();
                Web.Model.Admin.Manager.Roles role = new Web.Model.Admin.Manager.Roles();
                role.RoleName = fun.NoCon(Fetch.post("RoleName"));
                role.RoleDescription = fun.NoCon(Fetch.post("RoleDescription"));
                if (role.RoleName.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert("请填写角色名称。", "RoleName");
                }
                else if (fun.pnumeric(bll.GetRID(role.RoleName)))
                {
                    WindowsReturn.WindowsReturnAlert("角色名称已存在。", "RoleName");
                }
                else if (fun.pnumeric(bll.Insert(role).Id))
                {
                    Log.Add(1, Web.BLL.TablePrefix.GetTableName("Manager_Roles"));
                    WindowsReturn.WindowsReturnAlert(true, "角色添加成功。");
                    Response.Write(GridReload.flexReload("flex1", role.Id, SiteInfo.MaxPage, true));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("角色添加出错。");
                }
                Response.End();
            }
        }
    }
}
