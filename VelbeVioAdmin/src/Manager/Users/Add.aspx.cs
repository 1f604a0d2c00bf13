/*
 * Creates an admin user. On action save it reads the form and rejects a user name that already
 * exists, role ids that are not digits once commas are removed, or passwords whose MD5 hashes
 * differ. Otherwise it adds the user and reloads grid flex1 at the new UserID, and every save
 * outcome ends the request. Without save it fills Repeater1 with the roles the current user may
 * assign.
 */
using System;

using Base.Page;
using Base.Fun;


using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;

using Web.UI.Admin.System;

using VelbeVio.Window;
using VelbeVio.Window.List.Form;
using VelbeVio.Window.List.Grid;

namespace VelbeVio.Admin.Manager.Users
{
    public class Add : Web.UI.Permissions
    {
        protected string action = "";
        protected string roleIds;
        protected void Page_Load(object sender, EventArgs e)
        {

            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string userName = fun.NoSql(Fetch.post("userName"));
                // Both password fields are hashed before the mismatch check, so that check
                // compares hashes; equal inputs give equal hashes.
                string userPass = Md5.MD5(Fetch.post("uPass"));
                string userCPass = Md5.MD5(Fetch.post("userCPass"));
                string isLock = fun.IsZero(Fetch.post("isLock"));
                roleIds = fun.NoSql(Fetch.post("ObjSelect"));
                string email = fun.NoCon(Fetch.post("Email"));


                string DepartmentID = fun.IsZero(Fetch.post("DepartmentID"));
                string AdminDepartmentID = Fetch.post("ObjDepartmentID");

                // A count above zero means the name is taken; only zero or less lets creation go
                // on.
                int id = Web.UI.Admin.Manager.Users.GetUserCount(userName);
                if (id <= 0)
                {
                    // Commas are stripped before the digit test, so "3,7" becomes "37" and passes,
                    // while "3,a" fails.
                    if (!fun.IsNumeric(roleIds.Replace(",", "")))
                    {
                        WindowsReturn.WindowsReturnAlert("请至少选择一个角色！");
                    }
                    else if (!userPass.Equals(userCPass))
                    {
                        WindowsReturn.WindowsReturnAlert("两者密码不一致！");
                    }
                    else
                    {
                        Web.UI.Admin.Manager.Users user = new Web.UI.Admin.Manager.Users();
                        // A new user starts with id 0 and the posted lock flag parsed to int. The
                        // current time is passed twice, along with the client IP.
                        Web.Model.Admin.Manager.Users userinfo = new Web.Model.Admin.Manager.Users(0,DepartmentID,AdminDepartmentID,userName, userPass,email, roleIds, int.Parse(isLock), 0, DateTime.Now.ToString(), Fetch.UserIp, DateTime.Now.ToString(), 0);

                        // Add takes the model by ref, and its UserID is read afterwards to target
                        // the grid reload.
                        if (user.Add(ref userinfo))
                        {
                            WindowsReturn.WindowsReturnAlert(true, "添加成功！");
                            Response.Write(GridReload.flexReload("flex1", userinfo.UserID.ToString(), SiteInfo.MaxPage, true));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("用户添加出错！");
                        }
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("用户名已存在！");
                }

                Response.End();
            }
            else
            {
                BindList();
            }
        }
        public void BindList()
        {
            System.Collections.Generic.List<Web.Model.Admin.Manager.Roles> lists = new System.Collections.Generic.List<Web.Model.Admin.Manager.Roles>();
            // A super admin may assign every role; anyone else may assign only the roles of the
            // department that UserID belongs to.
            if (Web.UI.Admin.Manager.Users.UserSuperAdmin())
            {
                lists = Web.UI.Admin.Manager.Roles.GetRoleLists();
            }
            else
            {
                lists = Web.UI.Admin.Manager.Roles.GetRoleIds(Web.UI.Admin.Manager.Department.ViewRoles(Web.UI.Admin.Manager.Users.GetDepartmentID(UserID)));
            }
            // The page must contain a Repeater with ID Repeater1; otherwise the as cast gives null
            // and setting DataSource throws.
            System.Web.UI.WebControls.Repeater rptRoles = this.Page.FindControl("Repeater1") as System.Web.UI.WebControls.Repeater;
            rptRoles.DataSource = lists;
            rptRoles.DataBind();

        }
    }
}
