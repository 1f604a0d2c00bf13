/*
 * Edits an administrator account. With action "save" it builds a user model from the posted form
 * and checks the role selection, an optional password change and name uniqueness. It then saves
 * through the UI-layer Users class, records password, lock and role changes, and returns a script
 * that reloads the grid row. Any other action loads the user with a numeric ID into the protected
 * fields. It also binds two repeaters with the roles the user lacks and holds, limited to
 * department roles unless the current user is a super administrator.
 */
using System;

using Base.Page;
using Base.Fun;

using Web.UI.Admin.Manager;
using Web.Model.Admin.Manager;

using VelbeVio.Window;

namespace VelbeVio.Admin.Manager.Users
{
    public class Modi : Web.UI.Permissions
    {
        protected string action = "";

        /// <summary>
        /// Comma-separated role IDs; this stays "0" until it is filled from the posted selection or
        /// from the stored user.
        /// </summary>
        protected string roleIds = "0";
        protected string id;
        protected string userName;
        protected string userPass;
        protected string ss;
        protected string userCPass;
        protected string groupId;
        protected string isLock;
        protected string loginTimes;
        protected string lastLoginTime;
        protected string lastLoginIP;
        protected string lastLoginOutTime;
        protected string loginErrorTimes;
        protected string sty;

        protected string email;
        protected string DepartmentID = "";
        protected string AdminDepartmentID = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            id = Fetch.getpost("id");

            // Save path: the password-present and password-absent branches run the same role,
            // admin and duplicate-name checks and the same save. Only the first branch requires a
            // matching confirmation and calls UserPassApp.
            if (action.Equals("save"))
            {
                userName = fun.NoCon(Fetch.post("userName"));
                userPass = Fetch.post("uPass");
                userCPass = Fetch.post("userCPass");
                isLock = fun.IsZero(Fetch.post("isLock"));
                roleIds = fun.NoCon(Fetch.post("ObjSelect"));
                // Roles the user held when the form was rendered; they are used only to work out
                // which roles are newly added after the save.
                string oldroles = fun.NoCon(Fetch.post("oldroles"));
                email = fun.NoCon(Fetch.post("email"));


                DepartmentID = fun.IsZero(Fetch.post("DepartmentID"));
                AdminDepartmentID = Fetch.post("ObjDepartmentID");

                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Manager.Users u = new Web.UI.Admin.Manager.Users();
                    Web.Model.Admin.Manager.Users models = new Web.Model.Admin.Manager.Users();

                    models.UserID = Int32.Parse(id);
                    models.UserName = userName;
                    models.UserPass = userPass;
                    models.Email = email;
                    models.IsLock = Int32.Parse(isLock);

                    models.RoleIDS = roleIds;
                    models.DepartmentID = DepartmentID;
                    models.AdminDepartmentID = AdminDepartmentID;

                    // Removing the commas and testing for a number accepts lists such as "2,5"
                    // (tested as "25"). Anything that fails this test lands on the "select at
                    // least one role" message.
                    if (fun.IsNumeric(roleIds.Replace(",", "")))
                    {

                        // A non-empty new password needs a non-empty confirmation that equals it
                        // exactly, or the save stops with a message before anything is written.
                        if (!fun.isempty(userPass))
                        {
                            if (fun.isempty(userCPass))
                            {
                                Ami.Message(0, "请输入确认密码！");
                                return;
                            }
                            if (!userCPass.Equals(userPass))
                            {
                                Ami.Message(0, "两者密码不一致！");
                                return;
                            }

                            // The save goes ahead only if IsAdmin(id) is true or the new role list
                            // contains role 1. Any other case is reported as leaving no super
                            // administrator. Wrapping the list in commas makes "1" match only as a
                            // whole ID, so "11,21" does not count.
                            if (u.IsAdmin(id) || (("," + roleIds + ",").Contains(",1,")))
                            {
                                // A positive count for this name, checked against the user's own
                                // id, is reported as a duplicate user name and nothing is saved.
                                int id2 = Web.UI.Admin.Manager.Users.GetUserCount(userName, id);
                                if (id2 <= 0)
                                {
                                    // IsOperate is passed to Modi and also decides whether the
                                    // lock state is logged below.
                                    if (u.Modi(models, IsOperate))
                                    {
                                        Web.UI.Admin.Manager.Users.UserPassApp(0, id);
                                        if (IsOperate)
                                        {
                                            // The lock state is logged with code 0 when isLock is
                                            // "1" and with code 2 otherwise.
                                            if (isLock.Equals("1"))
                                            {
                                                Web.UI.Admin.Manager.Users.UserLookApp(0, id);
                                            }
                                            else
                                            {
                                                Web.UI.Admin.Manager.Users.UserLookApp(2, id);
                                            }

                                        }
                                        // Every old role is removed from the new list, so whatever
                                        // remains was added in this edit. Example: new "2,5" and
                                        // old "2" give ",2,5,", then ",5,", trimmed to "5", so
                                        // code 0 is logged. New "2" with old "2,5" leaves an empty
                                        // string, so code 2 is logged.
                                        string[] yoroles = oldroles.Split(',');
                                        roleIds = "," + roleIds + ",";
                                        for (int ii = 0; ii < yoroles.Length; ii++)
                                        {
                                            roleIds = roleIds.Replace("," + yoroles[ii].ToString() + ",", ",");
                                        }
                                        roleIds = roleIds.TrimEnd(',').TrimStart(',');
                                        if (roleIds != "")
                                        {
                                            Web.UI.Admin.Manager.Users.UserRolesApp(0, id);

                                        }
                                        else
                                        {
                                            Web.UI.Admin.Manager.Users.UserRolesApp(2, id);
                                        }
                                        // The success message carries a script that reloads the
                                        // grid flex1 for the saved user ID.
                                        Ami.Message(1, "用户修改成功！", "<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + models.UserID + "');</script>");
                                    }
                                    else
                                    {
                                        Ami.Message(0, "用户修改出错！");
                                    }
                                }
                                else
                                {
                                    Ami.Message(0, "用户名已经在！");
                                }
                            }
                            else
                            {
                                Ami.Message(0, "错误：修改之后就没有超级管理员了。");
                            }


                        }
                        else
                        {
                            // Same admin check, duplicate-name check and save as the password
                            // branch, but with no password confirmation and no UserPassApp call.
                            if (u.IsAdmin(id) || (("," + roleIds + ",").Contains(",1,")))
                            {
                                int id2 = Web.UI.Admin.Manager.Users.GetUserCount(userName, id);
                            
                                if (id2 <= 0)
                                {
                                    if (u.Modi(models, IsOperate))
                                    {
                                        if (IsOperate)
                                        {
                                            if (isLock.Equals("1"))
                                            {
                                                Web.UI.Admin.Manager.Users.UserLookApp(0, id);
                                            }
                                            else
                                            {
                                                Web.UI.Admin.Manager.Users.UserLookApp(2, id);
                                            }

                                        }
                                        string[] yoroles = oldroles.Split(',');
                                        roleIds = "," + roleIds + ",";
                                        for (int ii = 0; ii < yoroles.Length; ii++)
                                        {
                                            roleIds = roleIds.Replace("," + yoroles[ii].ToString() + ",", ",");
                                        }
                                        roleIds = roleIds.TrimEnd(',').TrimStart(',');
                                        if (roleIds != "")
                                        {
                                            Web.UI.Admin.Manager.Users.UserRolesApp(0, id);

                                        }
                                        else
                                        {
                                            Web.UI.Admin.Manager.Users.UserRolesApp(2, id);
                                        }
                                        Ami.Message(1, "用户修改成功！", "<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + models.UserID + "');</script>");
                                    }
                                    else
                                    {
                                        Ami.Message(0, "用户修改出错！");
                                    }
                                }
                                else
                                {
                                    Ami.Message(0, "用户名已存在！");
                                }
                            }
                            else
                            {
                                Ami.Message(0, "错误：修改之后就没有超级管理员了。");
                            }
                        }
                    }
                    else
                    {
                        Ami.Message(0, "请至少选择一个角色！");
                    }
                }
                else
                {
                    // On save, a non-numeric id is reported as a failed edit without touching any
                    // data.
                    Ami.Message(0, "用户修改出错！");
                }
            }
            else
            {

                // Load path: the fields filled here are rendered into the edit form by the page
                // markup.
                if (fun.pnumeric(id))
                {
                    Web.UI.Admin.Manager.Users user = new Web.UI.Admin.Manager.Users();
                    Web.Model.Admin.Manager.Users u = user.View(id);
                    if (u != null)
                    {
                        userName = u.UserName;
                        roleIds = u.RoleIDS;
                        isLock = u.IsLock.ToString();
                        loginTimes = u.LoginTimes.ToString();
                        lastLoginTime = u.LastLoginTime;
                        lastLoginIP = u.LastLoginIP;
                        lastLoginOutTime = u.LastLoginOutTime;
                        loginErrorTimes = u.LoginErrorTimes.ToString();
                        email = u.Email;
                        DepartmentID = u.DepartmentID;
                        AdminDepartmentID = u.AdminDepartmentID;
                        // Both repeaters are looked up by ID in the page markup. Repeater1
                        // receives the roles from GetNoRoleIds and Repeater2 the roles from
                        // GetRoleIds.
                        System.Web.UI.WebControls.Repeater rptNoRoleId = this.Page.FindControl("Repeater1") as System.Web.UI.WebControls.Repeater;
                        System.Web.UI.WebControls.Repeater rptRoleId = this.Page.FindControl("Repeater2") as System.Web.UI.WebControls.Repeater;


                        // Super administrators are offered every role. Other users see only the
                        // roles returned by ViewRoles for the department that
                        // GetDepartmentID(UserID) yields.
                        if (Web.UI.Admin.Manager.Users.UserSuperAdmin())
                        {
                            rptNoRoleId.DataSource = Web.UI.Admin.Manager.Roles.GetNoRoleIds(roleIds);
                            rptNoRoleId.DataBind();
                            rptRoleId.DataSource = Web.UI.Admin.Manager.Roles.GetRoleIds(roleIds);
                            rptRoleId.DataBind();
                        }
                        else
                        {
                            rptNoRoleId.DataSource = Web.UI.Admin.Manager.Roles.GetNoRoleIds(roleIds, Web.UI.Admin.Manager.Department.ViewRoles(Web.UI.Admin.Manager.Users.GetDepartmentID(UserID)));
                            rptNoRoleId.DataBind();
                            rptRoleId.DataSource = Web.UI.Admin.Manager.Roles.GetRoleIds(roleIds, Web.UI.Admin.Manager.Department.ViewRoles(Web.UI.Admin.Manager.Users.GetDepartmentID(UserID)));
                            rptRoleId.DataBind();
                        }
                    }
                    else
                    {
                        // An unknown user gets an alert and the response stops, so the form is
                        // never rendered with empty fields.
                        WindowsReturn.WindowsReturnAlert("用户修改调入出错！");
                        Response.End();
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("用户修改调入出错！");
                    Response.End();
                }
            }
        }

    }
}
