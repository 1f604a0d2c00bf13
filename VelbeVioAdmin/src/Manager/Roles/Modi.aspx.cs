/*
 * Edits one role: it loads the role by the posted id, and on action save replaces its name and
 * description from the form, checks that the name is filled and not taken, updates the store, logs
 * the change and reloads the role's row in grid flex1. Any other action only loads Role for the
 * page to render.
 */
#region Using directives
using System;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Base.Fun;
using Base.Log;
#endregion
namespace VelbeVio.Admin.Manager.Roles
{
    /// <summary>
    /// 修改角色(id)：action=save保存RoleName、RoleDescription
    /// </summary>
    public partial class Modi : Web.UI.Permissions
    {
        protected Web.Model.Admin.Manager.Roles Role;
        protected void Page_Load(object sender, EventArgs e)
        {
            Web.BLL.Admin.Manager.Roles bll = new Web.BLL.Admin.Manager.Roles();
            // View gives null for an id it cannot resolve; that case alerts and ends the request
            // before any save logic runs.
            Role = bll.View(Fetch.getpost("id"));
            if (Role == null)
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
                return;
            }
            if (Fetch.getpost("action").Equals("save"))
            {
                Role.RoleName = fun.NoCon(Fetch.post("RoleName"));
                Role.RoleDescription = fun.NoCon(Fetch.post("RoleDescription"));
                // Checks run in order: empty name, then a name clash that GetRID reports as a
                // numeric id, then the update. Only an update count above zero counts as success.
                if (Role.RoleName.Length == 0)
                {
                    WindowsReturn.WindowsReturnAlert("请填写角色名称。", "RoleName");
                }
                else if (fun.pnumeric(bll.GetRID(Role.RoleName, Role.Id)))
                {
                    WindowsReturn.WindowsReturnAlert("角色名称已存在。", "RoleName");
                }
                else if (bll.Update(Role) > 0)
                {
                    Log.Add(2, Web.BLL.TablePrefix.GetTableName("Manager_Roles"));
                    WindowsReturn.WindowsReturnAlert(true, "角色修改成功。");
                    Response.Write(GridReload.flexReload("flex1", Role.Id, true));
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("角色修改出错。");
                }
                // Reached after every save outcome, so a save request never renders the page.
                Response.End();
            }
        }
    }
}
