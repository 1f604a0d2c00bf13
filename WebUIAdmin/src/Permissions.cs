/*
 * Base page for admin pages. OnPreLoad checks the referrer, the license key, and the login plus
 * page permission, ending the response at the first failure. It then copies the current user and
 * the user's page permission flags into public fields for the page code.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using Web.UI.Admin.Manager;

namespace Web.UI
{
    /// <summary>
    /// 后台页面基类：来源、授权、登录、页面权限检查后才进入Page_Load
    /// </summary>
    public class Permissions : System.Web.UI.Page
    {
        public bool IsOperate = false, IsAdd = false, IsModi = false, IsDel = false, IsAudit = false, IsOrder = false, IsPush = false, IsLayout = false, IsRecycle = false;
        public bool SuperAdmin = false;
        public string UserID = "", UserName = "", UserRoles = "", function = "";

        protected override void OnPreLoad(EventArgs e)
        {
            if (!fun.IsSelfRefer())
            {
                Response.End();
                return;
            }
            if (!Base.PassKey.Key.ContinuePage())
            {
                WindowsReturn.WindowsReturnAlert("错误：授权密钥无效。");
                Response.End();
                return;
            }
            if (!Users.CheckPage())
            {
                Response.End();
                return;
            }
            Web.Model.Admin.Manager.UserLogin user = Users.GetUserInfo();
            UserID = user.UserID;
            UserName = user.UserName;
            UserRoles = user.RoleIDS;
            SuperAdmin = Users.UserSuperAdmin();
            // A super admin gets -1, which has every bit set, in place of the page value lookup.
            int value = SuperAdmin ? -1 : Users.GetPageValue(Request.RawUrl);
            IsOperate = AdminFileType.Has(value, "operate");
            IsAdd = AdminFileType.Has(value, "add");
            IsModi = AdminFileType.Has(value, "modi");
            IsDel = AdminFileType.Has(value, "del");
            IsAudit = AdminFileType.Has(value, "audit");
            IsOrder = AdminFileType.Has(value, "order");
            IsPush = AdminFileType.Has(value, "push");
            IsLayout = AdminFileType.Has(value, "layout");
            IsRecycle = AdminFileType.Has(value, "recycle");
            // The base OnPreLoad runs only after every check passes and the fields are filled, so
            // later page events see them.
            base.OnPreLoad(e);
        }
    }
}
