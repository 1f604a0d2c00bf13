/*
 * Manages per-category and per-special-topic role permissions for the admin UI. It deletes, copies
 * and saves role permission rows posted from the permission form, pushes them down to descendant
 * categories, renders the role checkbox form, and checks whether the current user's roles hold the
 * values a page needs. Saving reads the posted UserRolePerm role list and each role's
 * UserRolePerm_Pvalue_ and UserRolePerm_PArtiValue_ fields. UserRolePermPvalue sums each role's
 * values, and the result is written through Add1 (update, else insert) or Add2 (insert only).
 * Non-super admins may only save roles found in their department roles or their own roles.
 * AddContent merges the permission values of all the user's roles for one class into one mask and
 * compares it with the values Users.GetPermissionsValue gives for each action and for the current
 * URL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using Web.BLL.Admin.Manager;
using Web.Model.Admin.Manager;
using Base.Conn;
using Base.Fun;
using Base.Error;
using Base.DataBase;
using Web.BLL;

namespace Web.UI.Admin.Manager
{
    /// <summary>
    /// The only instance state is the BLL object; static members create their own BLL instances.
    /// Add and ParentAdd create a CatagroyPermissions UI object so they can reach Del, Add1 and
    /// Add2, which use that field.
    /// </summary>
    public class CatagroyPermissions
    {
        private Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
        #region 栏目用户权限删除
        /// <summary>
        /// Removes the permission rows of one class for the given type. A super admin calls the
        /// plain BLL delete; anyone else also passes the role list of their department, so the
        /// delete is given those roles. Add relies on this call before it re-adds the posted roles.
        /// </summary>
        public void Del(string type, string classid)
        {
            if (Users.UserSuperAdmin())
            {
                //为超级管理员
                CPBLL.Delete(type, classid);
            }
            else
            {
                //不是超级管理员
                CPBLL.Delete(type, classid, Department.ViewRoles(Users.GetDepartmentID(Users.GetUserInfo().UserID)));
            }
        }
        public void RoleDel(string type, string roleid)
        {
            // Deletes by role rather than by class, with no super-admin check in this method.
            CPBLL.DeleteRole(type, roleid);
        }
        /// <summary>
        /// 复制权限
        /// </summary>
        /// <param name="SourceClassID"></param>
        /// <param name="TargetClassID"></param>
        /// <param name="Type"></param>
        public static void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();

            // The copy is done entirely by the BLL; this wrapper adds no role filtering of its
            // own.
            CPBLL.CopyAdd(SourceClassID, TargetClassID, Type);
        }
        /// <summary>
        /// 当前用户所属角色拥有权限的栏目
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static List<Model.Admin.Manager.UserPermissionsCatagroy> UserCateSpeClassID(string Type)
        {
            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
            List<Model.Admin.Manager.UserPermissionsCatagroy> CateList = new List<Model.Admin.Manager.UserPermissionsCatagroy>();
            string RoleStr = Users.GetUserRoleIds(Users.GetUserInfo().UserID.IsZero());
            // The role list is queried only when the comma-stripped string passes pnumeric.
            // Otherwise the empty list is returned, so a user without valid role IDs gets no
            // classes rather than an error.
            if (RoleStr.Replace(",", "").pnumeric())
            {
                CateList = CPBLL.ReadListClassID(Type, RoleStr);
            }
            return CateList;
        }
        #region 栏目权限添加个人角色组添加
        /// <summary>
        /// 添加用户所属角色 循环添加 防止添加重复
        /// </summary>
        /// <param name="Classid"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static bool Add(string Classid, string Type)
        {
            bool flag = true;
            // Comma-separated role IDs taken from the posted UserRolePerm checkboxes.
            string RoleStr = Fetch.post("UserRolePerm");
            CatagroyPermissions UserCate = new CatagroyPermissions();
            //先删除栏目对应权限、在添加
            UserCate.Del(Type, Classid);
            // Del has already run at this point, so posting no roles clears the class's
            // permissions and adds nothing. For non-super admins the delete is limited by their
            // department roles.
            if (RoleStr.Length > 0)
            {
                bool IsSuperAdministrator = Users.UserSuperAdmin();
                string DRIDs = "";
                // DRIDs is wrapped in commas so that Contains(",5,") only matches whole IDs. With
                // department roles "3,5" and own roles "7" it is ",3,5,7,", which matches 5 but
                // not 55.
                if (!IsSuperAdministrator)
                {
                    //声明用户所属部门角色组 运用于是否为非超级管理员并经过个性权限判定
                    DRIDs = "," + Department.ViewRoles(Users.GetDepartmentID(Users.GetUserInfo().UserID)) + "," + Users.GetUserInfo().RoleIDS + ",";
                }
                string[] str = RoleStr.Split(',');
                Dictionary<string, string> list = new Dictionary<string, string>();
                // One model object is reused for every role. Only Pvalue, PArtiValue and RoleID
                // change per iteration, and Add1 receives the same instance each time.
                Model.Admin.Manager.CatagroyPermissions CPModel = new Model.Admin.Manager.CatagroyPermissions();
                CPModel.ClassID = Classid;
                CPModel.Type = Type;
                for (int i = 0; i < str.Length; i++)
                {
                    if (str[i].pnumeric())
                    {
                        //用户所属角色及部门角色验证
                        if (IsSuperAdministrator || DRIDs.Contains("," + str[i] + ","))
                        {
                            //用于判定添加栏目时、快速添加相同角色组问题
                            if (!list.ContainsKey(str[i]))
                            {
                                // The dictionary skips a role ID that is posted more than once;
                                // for example, "4,4,6" saves role 4 a single time.
                                list.Add(str[i], "");
                                // Each role's values come from its own posted fields, e.g.
                                // UserRolePerm_Pvalue_4 and UserRolePerm_PArtiValue_4 for role 4.
                                CPModel.Pvalue = UserRolePermPvalue(str[i], "UserRolePerm_Pvalue_");
                                CPModel.PArtiValue = UserRolePermPvalue(str[i], "UserRolePerm_PArtiValue_");
                                CPModel.RoleID = str[i];
                                // flag ends up holding the result of the last Add1 call. Add1
                                // returns true on every path shown, so Add returns true.
                                flag = UserCate.Add1(CPModel);
                            }
                        }
                    }
                }
                list.Clear();
            }
            return flag;
        }
        /// <summary>
        /// 读取用户需要操作的权限值汇总
        /// </summary>
        /// <param name="InputValue"></param>
        /// <returns></returns>
        public static string UserRolePermPvalue(string RoleID, string InputValue)
        {
            int PValue = 0;
            // Reads the field named by the prefix plus the role ID and treats its value as a
            // comma-separated list of numbers.
            string pvalues = Fetch.post(InputValue + RoleID);
            // An empty or missing field yields "0", as does any value whose comma-stripped form
            // fails pnumeric.
            if (!string.IsNullOrEmpty(pvalues) && pvalues.Replace(",", "").pnumeric())
            {
                string[] vals = pvalues.Split(',');
                for (int j = 0; j < vals.Length; j++)
                {
                    if (vals[j].pnumeric())
                    {
                        // Values are added, not ORed: "1,2,8" gives "11". The sum equals the
                        // bitwise union only when the parts share no bits. A part outside int
                        // range makes int.Parse throw.
                        PValue += int.Parse(vals[j]);
                    }
                }
            }
            return PValue.ToString();
        }
        #endregion

        #region 栏目权限添加所有下级栏目角色组添加
        /// <summary>
        /// 添加所有下级栏目对应权限
        /// </summary>
        /// <param name="ClassID">父级栏目</param>
        /// <param name="Type">文件类型</param>
        /// <param name="ClassCompetence">添加父级栏目操作0、继承当前栏目操作 1</param>
        /// <param name="IsPrivileges">是否修改权限</param>
        public static void ParentAdd(string ClassID, string Type, string ClassCompetence, string IsPrivileges)
        {
            // Read once, so the same posted role list and per-role fields are applied to every
            // descendant.
            string RoleStr = Fetch.post("UserRolePerm");
            bool IsSuperAdministrator = Users.UserSuperAdmin();
            string DRIDs = "";
            if (!IsSuperAdministrator)
            {
                //声明用户所属部门角色组 运用于是否为非超级管理员并经过个性权限判定
                DRIDs = "," + Department.ViewRoles(Users.GetDepartmentID(Users.GetUserInfo().UserID)) + "," + Users.GetUserInfo().RoleIDS + ",";
            }

            // dt and db are disposed in the finally block whether the loop succeeds or fails.
            DataTable dt = new DataTable();
            //数据库操作 查询子栏目信息
            Database db = new Database();
            try
            {
                // Type "0" works on the Category table keyed by ClassID; any other value uses the
                // Special table keyed by SpecialID.
                if (Type.Equals("0"))
                {
                    // The LIKE pattern '%,ID,%' needs the ID to be enclosed by commas inside the
                    // ParentPath expression. So ID 5 matches a path item 5, but not 15 or 50.
                    dt = db.GetData("Select [ClassID] From [" + TablePrefix.GetTableName("Category") + "] Where " + Difference.SplitJointString("", new string[] { "[ParentPath]", "','" }) + " like '%," + ClassID.IsZero() + ",%'");
                }
                else
                {
                    dt = db.GetData("Select [SpecialID] From [" + TablePrefix.GetTableName("Special") + "] Where " + Difference.SplitJointString("", new string[] { "[ParentPath]", "','" }) + " like '%," + ClassID.IsZero() + ",%'");
                }
                string[] str = RoleStr.Split(',');
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (Type.Equals("0"))
                    {
                        // Each descendant's IsPrivileges column is overwritten with the posted
                        // value before its role rows are rewritten.
                        db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [IsPrivileges]=" + IsPrivileges.IsZero() + " Where [ClassID]=" + dt.Rows[j][0].ToString());
                    }
                    else
                    {
                        db.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [IsPrivileges]=" + IsPrivileges.IsZero() + " Where [SpecialID]=" + dt.Rows[j][0].ToString());
                    }
                    // A fresh model and a fresh UI object are created for each descendant. This
                    // CPBLL is the UI class, not the BLL field, so its Del applies the super-admin
                    // and department filtering.
                    Model.Admin.Manager.CatagroyPermissions CPModel = new Model.Admin.Manager.CatagroyPermissions();
                    CatagroyPermissions CPBLL = new CatagroyPermissions();
                    CPModel.ClassID = dt.Rows[j][0].ToString();
                    CPModel.Type = Type;
                    // ClassCompetence "1" updates or inserts each posted role through Add1 and
                    // leaves the child's other existing rows in place. Any other value first
                    // deletes the child's rows, then inserts through Add2, so the posted roles
                    // replace the child's set.
                    if (ClassCompetence.Equals("1"))
                    {
                        for (int i = 0; i < str.Length; i++)
                        {
                            // Same role filter as Add: a super admin may write any numeric role,
                            // and anyone else only roles contained in DRIDs.
                            if (str[i].pnumeric() && (IsSuperAdministrator || DRIDs.Contains("," + str[i] + ",")))
                            {
                                CPModel.Pvalue = UserRolePermPvalue(str[i], "UserRolePerm_Pvalue_");
                                CPModel.PArtiValue = UserRolePermPvalue(str[i], "UserRolePerm_PArtiValue_");
                                CPModel.RoleID = str[i];
                                //判读为更新当前栏目权限
                                CPBLL.Add1(CPModel);
                            }
                        }
                    }
                    else
                    {
                        CPBLL.Del(CPModel.Type, CPModel.ClassID);
                        for (int i = 0; i < str.Length; i++)
                        {
                            if (str[i].pnumeric() && (IsSuperAdministrator || DRIDs.Contains("," + str[i] + ",")))
                            {
                                CPModel.Pvalue = UserRolePermPvalue(str[i], "UserRolePerm_Pvalue_");
                                CPModel.PArtiValue = UserRolePermPvalue(str[i], "UserRolePerm_PArtiValue_");
                                CPModel.RoleID = str[i];
                                CPBLL.Add2(CPModel);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
                // The error is logged and rethrown. Descendants processed before the failure keep
                // their updated rows.
                throw;
            }
            finally
            {
                dt.Dispose();
                db.Dispose();
            }
        }
        //添加修改用的
        public bool Add1(Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            // Update is tried first; only when it returns false is a new row inserted. The return
            // value is true whatever Update or Insert do.
            Boolean isSuccess = true;
            //判断是否存在，有则更新，失败再添加
            if (!this.CPBLL.Update(CPModel))
            {
                CPBLL.Insert(CPModel);
            }
            return isSuccess;
        }
        //添加用的
        public bool Add2(Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            // Inserts with no existence check, so callers delete the class's rows first, as
            // ParentAdd does.
            Boolean isSuccess = true;
            CPBLL.Insert(CPModel);
            return isSuccess;
        }
        #endregion
        #endregion
        #region 栏目权限列表
        /// <summary>
        /// 用户列表 创建栏目列表
        /// </summary>
        /// <param name="Classid"></param>
        /// <param name="Type"></param>
        /// <returns></returns>
        public static string ViewList(string Classid, string Type)
        {
            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
            StringBuilder strHTML = new StringBuilder();
            bool IsSuperAdministrator = Users.UserSuperAdmin();
            string DRIDs = "";
            string RIDs = "";
            string disabledHTML = "";
            // For non-super admins, DRIDs holds the roles of the departments they administer and
            // RIDs holds their own roles, both comma-wrapped for whole-ID matching. For super
            // admins both stay empty.
            if (!IsSuperAdministrator)
            {
                string UserID = Users.GetUserInfo().UserID;
                DRIDs = "," + Department.ViewRoles(Users.GetAdminDepartmentID(UserID)) + ",";
                RIDs = "," + Users.GetUserRoleIds(UserID) + ",";
            }
            try
            {
                // The list URL passed depends on Type: "1" uses the Special list page, and any
                // other value uses the Category list page.
                List<Model.Admin.Manager.CategoryPermissionsAndRoleName> UserCateAll = CPBLL.ReadCate(Type, Classid, Type.Equals("1") ? "/Special/Lists.aspx?action=view" : "/Category/Lists.aspx?action=view");
                int j = UserCateAll.Count;
                if (j > 0)
                {
                    strHTML.Append("<ul>");
                    int i = 0;
                    foreach (Model.Admin.Manager.CategoryPermissionsAndRoleName model in UserCateAll)
                    {
                        // Every checkbox starts disabled. It is enabled for a super admin, or when
                        // the row's role is among the administered departments' roles.
                        disabledHTML = " disabled=\"disabled\"";
                        if (!IsSuperAdministrator)
                        {
                            if (DRIDs.Contains("," + model.ID + ","))
                                disabledHTML = "";
                        }
                        else
                            disabledHTML = "";
                        // Rows whose Fpvalue fails IsNumeric are skipped, but i still increments
                        // at the end of the loop, so element ids can have gaps such as
                        // UserRolePerm_0 followed by UserRolePerm_2.
                        if (model.Fpvalue.IsNumeric())
                        {
                            strHTML.Append("<li style=\"text-align:left;padding-bottom:5px;\">");
                            // A role is checked when the row's ClassID equals Classid. It is also
                            // checked when Classid fails pnumeric and the current user is a
                            // non-super admin whose own roles include it.
                            strHTML.Append("<fieldset>" +
                            "<legend>" +
                            "<input type=\"checkbox\" onmousedown=\"Cateondblclick(this,'UserRolePerm')\" value=\"" + model.ID + "\"" + (Classid.Equals(((Model.Admin.Manager.CatagroyPermissions)model).ClassID) || (!Classid.pnumeric() && !IsSuperAdministrator && (RIDs.Contains("," + model.ID + ",")))?" checked":"") + disabledHTML + " name=\"UserRolePerm\" id=\"UserRolePerm_" + i + "\">" +
                            "<label for=\"UserRolePerm_" + i + "\">" + model.RoleName + (string.IsNullOrEmpty(model.RoleDescription) ? "" : "&nbsp;[" + model.RoleDescription.StripHtml() + "]") + "</label>" +
                            "</legend>");
                            if (model.Fpvalue.pnumeric())
                            {
                                // The divider border is drawn only when the content-permission
                                // section below will also be rendered.
                                strHTML.Append("<div style=\"clear:both;" + (model.Fpvalue.IsNumeric() && model.FArtipvalue.pnumeric() ? "border-bottom:1px solid #c0c0c0;" : "") + "padding-bottom:5px;\"><span style=\"color:red;\">栏目移除权限：</span>");
                                //栏目权限
                                //判定权限查询父权限组      节约空间
                                int FuserValue = int.Parse(model.Fpvalue);
                                int userValue = int.Parse(((Model.Admin.Manager.CatagroyPermissions)model).Pvalue.IsZero());
                                AdminFileType adminFileType = new AdminFileType();

                                // The parent limit (Fpvalue) and the row's current Pvalue go to
                                // CategorySpecailRoles together with the index, role ID, field
                                // prefix and disabled attribute. An empty result adds no span.
                                string st = adminFileType.CategorySpecailRoles(FuserValue, userValue, i, model.ID, "UserRolePerm_Pvalue_", disabledHTML, " onmousedown=\"Cateondblclick(this,'UserRolePerm_Pvalue_" + model.ID + "')\"");
                                if (st.Length > 0)
                                {
                                    strHTML.Append("<span style=\"float:right;\">");
                                    strHTML.Append(st);
                                    strHTML.Append("&nbsp;</span>");
                                }
                                strHTML.Append("</div>");
                            }
                            // The content section repeats the class section using FArtipvalue as
                            // the limit and PArtiValue as the current value.
                            if (model.Fpvalue.IsNumeric() && model.FArtipvalue.pnumeric())
                            {
                                strHTML.Append("<div style=\"clear:both;padding-bottom:5px;\"><span style=\"color:red;\">内容移除权限：</span>");
                                //Artionp权限
                                int FuserValue = int.Parse(model.FArtipvalue);
                                int userValue = int.Parse(((Model.Admin.Manager.CatagroyPermissions)model).PArtiValue.IsZero());
                                AdminFileType adminFileType = new AdminFileType();

                                string st = adminFileType.CategorySpecailRoles(FuserValue, userValue, i, model.ID, "UserRolePerm_PArtivalue_", disabledHTML, " onmousedown=\"Cateondblclick(this,'UserRolePerm_PArtivalue_" + model.ID + "')\"");
                                if (st.Length > 0)
                                {
                                    strHTML.Append("<span style=\"float:right;\">");
                                    strHTML.Append(st);
                                    strHTML.Append("&nbsp;</span>");
                                }
                                strHTML.Append("</div>");
                            }
                            strHTML.Append("</fieldset>");
                            strHTML.Append("</li>");
                        }
                        i++;
                    }
                    strHTML.Append("</ul>");
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the HTML built so far is returned.
                Base.Error.Error.WriteError(ex);
            }
            return strHTML.ToString();
        }
        #endregion
        #region 权限验证
        /// <summary>
        /// 权限验证
        /// </summary>
        /// <param name="ClassId">栏目ID</param>
        /// <param name="Type">类型 0为栏目信息 1为专题</param>
        /// <param name="List">是否为列表类页面</param>
        /// <returns></returns>
        public static bool AddContent(string ClassId, string Type, bool List)
        {
            // Each shorter overload fills the missing ref flags with local false values and calls
            // the next overload, ending in the ten-argument one. A false flag is never changed
            // there, so callers only get answers for the flags they pass in as true.
            bool flag = false;
            return AddContent(ClassId, Type, List, ref flag);
        }
        //操作权限
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate)
        {
            bool flag = false;

            bool d = false;
            bool m = false;
            bool n = false;
            bool a = false;

            return AddContent(ClassId, Type, List, ref IsOperate, ref flag, ref d, ref m, ref n, ref a);
        }
        //添加权限
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel)
        {
            bool s = false, u = false;
            return AddContent(ClassId, Type, List, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref s, ref u);
        }
        //审核权限
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel, ref bool IsAudit)
        {
            bool f = false;
            return AddContent(ClassId, Type, List, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref f);
        }
        //排序权限
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel, ref bool IsAudit, ref bool IsOrder)
        {
            bool p = false;
            return AddContent(ClassId, Type, List, ref IsOperate, ref IsAdd, ref IsModi, ref IsDel, ref IsAudit, ref IsOrder, ref p);
        }
        //推送权限
        public static bool AddContent(string ClassId, string Type, bool List, ref bool IsOperate, ref bool IsAdd, ref bool IsModi, ref bool IsDel, ref bool IsAudit, ref bool IsOrder, ref bool IsPush)
        {
            bool flag = false;
            // flag becomes true at once when Roles.GetRolePer() is true or ClassId fails pnumeric.
            // It stays false when the user's role string fails pnumeric or when no rows are found
            // for those roles.
            if (!Roles.GetRolePer())
            {
                if (ClassId.pnumeric())
                {
                    Database db = new Database();
                    try
                    {
                        string RoleStr = Users.GetUserInfo().RoleIDS;
                        if (RoleStr.Replace(",", "").pnumeric())
                        {
                            Web.BLL.Admin.Manager.CatagroyPermissions CPBLL = new Web.BLL.Admin.Manager.CatagroyPermissions();
                            // Rows for this type and class, limited to the comma-separated roles
                            // of the current user.
                            List<Model.Admin.Manager.CatagroyPermissions> CPModelList = CPBLL.ReadList(Type, ClassId, RoleStr);
                            if (CPModelList.Count > 0)
                            {
                                string cValue = "";
                                int operate = Users.GetPermissionsValue("operate");
                                int add = Users.GetPermissionsValue("add");
                                int modi = Users.GetPermissionsValue("modi");
                                int del = Users.GetPermissionsValue("del");
                                int audit = Users.GetPermissionsValue("audit");
                                int order = Users.GetPermissionsValue("order");
                                int push = Users.GetPermissionsValue("push");
                                // pageVal is the value registered for the lowercased RawUrl, which
                                // includes the query string, so the same page with a different
                                // query can map to a different value.
                                int pageVal = Users.GetPermissionsValue(HttpContext.Current.Request.RawUrl.ToString().ToLower());
                                int ss = 0;
                                int Os = 0;
                                // Each action has one barrier, so its value is added to Os at most
                                // once even when several roles grant it. This keeps Os the union
                                // of granted actions without double counting.
                                bool barrier = true, barriera = true, barrierm = true, barrierd = true, barriero = true, barriero1 = true, barrierp = true;
                                foreach (Model.Admin.Manager.CatagroyPermissions model in CPModelList)
                                {
                                    // List pages test the content value (PArtiValue); other pages
                                    // test the class value (Pvalue).
                                    cValue = model.Pvalue;
                                    if (List)
                                    {
                                        cValue = model.PArtiValue;
                                    }
                                    // Empty or "0" values are skipped. A non-numeric value makes
                                    // int.Parse throw, which the catch logs, leaving flag false
                                    // and the ref flags unchanged.
                                    if ((!string.IsNullOrEmpty(cValue)) && (!cValue.Equals("0")))
                                    {
                                        ss = int.Parse(cValue);
                                        // ss == (ss | x) holds when every bit of x is set in ss.
                                        // Example with operate 1 and add 2: role A with value 1
                                        // adds 1 to Os, then role B with value 3 adds only 2,
                                        // giving Os 3.
                                        if (barrier && ((ss == (ss | operate))))
                                        {
                                            Os += operate;
                                            barrier = false;
                                        }
                                        if (barriera && ((ss == (ss | add))))
                                        {
                                            Os += add;
                                            barriera = false;
                                        }
                                        if (barrierm && ((ss == (ss | modi))))
                                        {
                                            Os += modi;
                                            barrierm = false;
                                        }
                                        if (barrierd && ((ss == (ss | del))))
                                        {
                                            Os += del;
                                            barrierd = false;
                                        }
                                        if (barriero && ((ss == (ss | audit))))
                                        {
                                            Os += audit;
                                            barriero = false;
                                        }
                                        if (barriero1 && ((ss == (ss | order))))
                                        {
                                            Os += order;
                                            barriero1 = false;
                                        }
                                        if (barrierp && ((ss == (ss | push))))
                                        {
                                            Os += push;
                                            barrierp = false;
                                        }
                                        // Once all seven actions are found, later roles cannot
                                        // change Os, so the loop stops.
                                        if (!barrier && !barriera && !barrierm && !barrierd && !barriero && !barriero1 && !barrierp)
                                        {
                                            break;
                                        }
                                    }
                                }
                                //判定是否有权限操作
                                if (Os == 0)
                                {
                                    // Os 0 means no role grants any of the listed actions, and
                                    // flag is set true.
                                    flag = true;
                                }
                                else
                                {
                                    // flag is true when pageVal is 0 or when Os lacks any bit of
                                    // pageVal. For example, pageVal 6 with Os 3 gives 3&6=2, not
                                    // 6, so flag is true; with Os 7 it stays false.
                                    if (((Os & pageVal) != pageVal) || (pageVal == 0))
                                    {
                                        flag = true;
                                    }
                                    // Each ref flag passed in as true is cleared when Os holds
                                    // every bit of that action's value. This only happens on the
                                    // branch where Os is nonzero.
                                    if (IsOperate && (Os & operate) == operate)
                                    {
                                        IsOperate = false;
                                    }
                                    if (IsAdd && (Os & add) == add)
                                    {
                                        IsAdd = false;
                                    }
                                    if (IsModi && (Os & modi) == modi)
                                    {
                                        IsModi = false;
                                    }
                                    if (IsDel && (Os & del) == del)
                                    {
                                        IsDel = false;
                                    }
                                    if (IsAudit && (Os & audit) == audit)
                                    {
                                        IsAudit = false;
                                    }
                                    if (IsOrder && (Os & order) == order)
                                    {
                                        IsOrder = false;
                                    }
                                    if (IsPush && (Os & push) == push)
                                    {
                                        IsPush = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Error.WriteError(ex);
                    }
                    finally
                    {
                        db.Dispose();
                    }
                }
                else
                {
                    flag = true;
                }
            }
            else
            {
                flag = true;
            }
            return flag;
        }
        #endregion
    }
}
