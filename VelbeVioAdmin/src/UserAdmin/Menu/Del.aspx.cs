/*
 * Deletes a menu item by numeric id, then the rank permissions that point to it. The permissions
 * are removed only after the item delete succeeds, and then the menu list reloads.
 */
using System;
using Base.Fun;
using VelbeVio.Admin;

namespace VelbeVio.UserAdmin.Menu
{
    /// <summary>
    /// 删除会员中心菜单(id)及各等级对它的权限
    /// </summary>
    public partial class Del : Web.UI.Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Fetch.getpost("id");
            if (fun.pnumeric(id) && new WebLogin.DAL.UserMenu().Delete(id))
            {
                new WebLogin.DAL.RankJurisdiction().DeleteOnMenuID(id);
                Ami.Message(1, "菜单已删除。", "<script type=\"text/javascript\">AjaxFun('User/Menu/Lists.aspx','',' ','.Rnr');</script>");
            }
            Ami.Message(0, "菜单删除出错。");
        }
    }
}
