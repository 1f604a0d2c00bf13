/*
 * Builds the back-office parts of the review workflow. It produces HTML option lists and a
 * checkbox grid of roles and users for each step, toggles a workflow's enabled flag, works out
 * which steps a user reviews or whether they skip review, and picks who receives a new review
 * notice. Workflow definitions are read through a cached list under the key "WorkFlow", and
 * Dispose clears that list, so after any change ReadWorkFlowModelMessage and ReadOptionList only
 * see it once Dispose has run. Reviewer assignments are Workflow_User rows, read separately for
 * roles and for users. IsAudit "0" rows tie a role or user to a numbered step, and IsAudit "1"
 * rows with Step "0" mark exemption. AddAuditMess turns these rows into recipient lists for
 * TaskMess.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// 工作流程管理
    /// </summary>
    public class Workflow
    {
        /// <summary>
        /// Instance business object used only by View; the static methods each create their own.
        /// </summary>
        Web.BLL.Admin.System.Workflow WFBLL = new Web.BLL.Admin.System.Workflow();


        /// <summary>
        /// 浏览
        /// </summary>
        /// <returns></returns>
        public string View()
        {
            // The page size comes from site settings, and the markup returned is whatever the
            // business layer's ReadList builds.
            return WFBLL.ReadList(SiteInfo.GetPageSize());
        }

        /// <summary>
        /// Static despite its name: it releases nothing of this object. It evicts the cached
        /// "WorkFlow" list so the next ReadList("WorkFlow", ...) reloads from storage, and
        /// SetIsOpen calls it after every toggle.
        /// </summary>
        public static void Dispose()
        {
            Base.Cache.Cache cache = new Base.Cache.Cache();
            cache.clear("WorkFlow");
            cache.Dispose();
        }

        /// <summary>
        /// 读取工作流程Model
        /// </summary>
        /// <param name="ID">工作流程ID</param>
        /// <returns></returns>
        public static Web.Model.Admin.System.Workflow ReadWorkFlowModelMessage(string ID)
        {
            Web.BLL.Admin.System.Workflow bll = new Web.BLL.Admin.System.Workflow();
            // Reads through the cache key "WorkFlow" for SiteInfo.CacheTime, so the result can lag
            // behind storage until Dispose clears it.
            List<Web.Model.Admin.System.Workflow> lists = bll.ReadList("WorkFlow", SiteInfo.CacheTime);
            // Find returns null when no workflow has this ID, so callers must handle null; IDs are
            // compared as exact strings.
            Web.Model.Admin.System.Workflow Workmodel = lists.Find(delegate(Web.Model.Admin.System.Workflow wf) { return wf.ID == ID; });
            return Workmodel;
        }

        /// <summary>
        /// 工作流程下拉列表
        /// </summary>
        /// <param name="SelectID">选中ID</param>
        /// <returns></returns>
        public static string ReadOptionList(string SelectID)
        {
            StringBuilder builder = new StringBuilder();

            Web.BLL.Admin.System.Workflow bll = new Web.BLL.Admin.System.Workflow();
            List<Web.Model.Admin.System.Workflow> lists = bll.ReadList("WorkFlow", SiteInfo.CacheTime);

            foreach (Web.Model.Admin.System.Workflow work in lists)
            {
                // SelectID must not be null because Equals is called on it; an empty string simply
                // leaves every option unselected.
                builder.Append("<option value=\"" + work.ID + "\"" + (SelectID.Equals(work.ID) ? " selected=\"selected\"" : "") + ">" + work.Title + "</option>");
            }

            return builder.ToString();
        }

        /// <summary>
        /// 阿拉伯转换为汉字
        /// </summary>
        /// <param name="i">数字</param>
        /// <returns></returns>
        private static string NumString(int i)
        {
            // Every value other than 2 to 9 keeps the default 一, so 1 and also out-of-range input
            // such as 0 or 10 all give 一.
            string outi = "一";
            switch (i)
            {
                case 2: outi = "二"; break;
                case 3: outi = "三"; break;
                case 4: outi = "四"; break;
                case 5: outi = "五"; break;
                case 6: outi = "六"; break;
                case 7: outi = "七"; break;
                case 8: outi = "八"; break;
                case 9: outi = "九"; break;
            }
            return outi;
        }

        /// <summary>
        /// 工作流程设置权限列表
        /// </summary>
        /// <param name="WFID">工作流程ID</param>
        /// <param name="AuditLevel">审核级数</param>
        /// <returns></returns>
        public static string ViewRoleUser(string WFID, int AuditLevel)
        {
            Web.BLL.Admin.Manager.Roles rolebll = new Web.BLL.Admin.Manager.Roles();
            // All roles and all users are loaded once and then filtered row by row inside the step
            // loop.
            List<Web.Model.Admin.Manager.Roles> rolemod = rolebll.ReadList();
            Web.BLL.Admin.Manager.Users userbll = new Web.BLL.Admin.Manager.Users();
            List<Web.Model.Admin.Manager.Users> usermod = userbll.Readlist();

            List<Web.Model.Admin.System.Workflow_User> rolemodel = new List<Web.Model.Admin.System.Workflow_User>();
            List<Web.Model.Admin.System.Workflow_User> usermodel = new List<Web.Model.Admin.System.Workflow_User>();
            // Saved assignments are read only when WFID is numeric; for an empty or non-numeric
            // WFID both lists stay empty and no box is checked.
            if (Base.Fun.fun.pnumeric(WFID))
            {
                Web.BLL.Admin.System.Workflow_User work = new Web.BLL.Admin.System.Workflow_User();
                rolemodel = work.ReadList_Role(WFID);
                usermodel = work.ReadList_User(WFID);
            }
            StringBuilder builder = new StringBuilder();
            // Nine step rows are always emitted, each with class audit_N; rows above AuditLevel
            // are still written but hidden with display:none. For example, AuditLevel 3 shows
            // audit_1 to audit_3 and hides audit_4 to audit_9.
            for (int i = 1; i <= 9; i++)
            {
                builder.Append("<tr class=\"audit_" + i.ToString() + "\"" + (i <= AuditLevel ? "" : " style=\"display:none;\"") + ">");
                builder.Append("<th align=\"right\">" + Workflow.NumString(i) + "级审核：</th>");
                builder.Append("<td align=\"left\">");
                builder.Append("    <fieldset>");
                builder.Append("        <legend>角色</legend>");
                builder.Append("        <ul>");
                foreach (Web.Model.Admin.Manager.Roles r in rolemod)
                {
                    // The role whose Id is "1" is never offered, neither here nor in the exemption
                    // row.
                    if (!r.Id.Equals("1"))
                    {
                        // A box is checked when a saved row has IsAudit "0", a Step equal to i as
                        // text and this role's Id. Every role box of one step shares the name
                        // RoleID_0_{i}, so one posted field carries all roles chosen for that
                        // step.
                        builder.Append("<li><input type=\"checkbox\" " + (rolemodel.Count > 0 && rolemodel.Find(delegate(Web.Model.Admin.System.Workflow_User u) { return u.IsAudit == "0" && u.Step == i.ToString() && u.UserID == r.Id; }) != null ? " checked=\"checked\"" : "") + " name=\"RoleID_0_" + i.ToString() + "\" value=\"" + r.Id + "\" id=\"RoleID_0_" + i.ToString() + "_" + r.Id + "\"><label for=\"RoleID_0_" + i.ToString() + "_" + r.Id + "\">" + r.RoleName + "</label></li>");
                    }
                }
                builder.Append("</ul>");
                builder.Append("    </fieldset>");
                builder.Append("    <fieldset>");
                builder.Append("        <legend>用户</legend>");
                builder.Append("        <ul>");
                foreach (Web.Model.Admin.Manager.Users user in usermod)
                {
                    // Users that GetSuperRole accepts are left off both user lists; AddAuditMess
                    // adds them to notices by itself.
                    if (!Web.UI.Admin.Manager.Roles.GetSuperRole(user.RoleIDS))
                    {
                        // The user's numeric UserID is turned into text to match the saved row's
                        // UserID; the field name is UsersID_0_{i}.
                        builder.Append("<li><input type=\"checkbox\" value=\"" + user.UserID + "\"" + (usermodel.Count > 0 && usermodel.Find(delegate(Web.Model.Admin.System.Workflow_User u) { return u.IsAudit == "0" && u.Step == i.ToString() && u.UserID == user.UserID.ToString(); }) != null ? " checked=\"checked\"" : "") + " name=\"UsersID_0_" + i.ToString() + "\" id=\"UsersID_0_" + i.ToString() + "_" + user.UserID + "\"><label for=\"UsersID_0_" + i.ToString() + "_" + user.UserID + "\">" + user.UserName + "</label></li>");
                    }
                }
                builder.Append("</ul>");
                builder.Append("</fieldset>");
                builder.Append("</td>");
                builder.Append("</tr>");
            }
            // The exemption row follows the nine step rows and is never hidden. It matches saved
            // rows with IsAudit "1" and Step "0" and posts as RoleID_1 and UsersID_1.
            builder.Append("<tr>");
            builder.Append("<th align=\"right\">免审：</th>");
            builder.Append("<td align=\"left\">");
            builder.Append("    <fieldset>");
            builder.Append("        <legend>角色</legend>");
            builder.Append("        <ul>");
            foreach (Web.Model.Admin.Manager.Roles r in rolemod)
            {
                if (!r.Id.Equals("1"))
                {
                    builder.Append("<li><input type=\"checkbox\" " + (rolemodel.Count > 0 && rolemodel.Find(delegate(Web.Model.Admin.System.Workflow_User u) { return u.IsAudit == "1" && u.Step == "0" && u.UserID == r.Id; }) != null ? " checked=\"checked\"" : "") + " name=\"RoleID_1\" value=\"" + r.Id + "\" id=\"RoleID_1_" + r.Id + "\"><label for=\"RoleID_1_" + r.Id + "\">" + r.RoleName + "</label></li>");
                }
            }
            builder.Append("</ul>");
            builder.Append("    </fieldset>");
            builder.Append("    <fieldset>");
            builder.Append("        <legend>用户</legend>");
            builder.Append("        <ul>");
            foreach (Web.Model.Admin.Manager.Users user in usermod)
            {
                if (!Web.UI.Admin.Manager.Roles.GetSuperRole(user.RoleIDS))
                {
                    builder.Append("<li><input type=\"checkbox\" value=\"" + user.UserID + "\"" + (usermodel.Count > 0 && usermodel.Find(delegate(Web.Model.Admin.System.Workflow_User u1) { return u1.IsAudit == "1" && u1.Step == "0" && u1.UserID == user.UserID.ToString(); }) != null ? " checked=\"checked\"" : "") + " name=\"UsersID_1\" id=\"UsersID_1_" + user.UserID + "\"><label for=\"UsersID_1_" + user.UserID + "\">" + user.UserName + "</label></li>");
                }
            }
            builder.Append("</ul>");
            builder.Append("</fieldset>");
            builder.Append("</td>");
            builder.Append("</tr>");
            return builder.ToString();
        }

        /// <summary>
        /// 设置是否启用
        /// </summary>
        /// <param name="id">工作流程ID</param>
        /// <returns></returns>
        public static string SetIsOpen(string id)
        {
            Web.BLL.Admin.System.Workflow bll = new Web.BLL.Admin.System.Workflow();

            Web.Model.Admin.System.Workflow model = bll.Read(id);

            string isopen = model.IsOpen;

            // Only "1" counts as on; any other value, empty included, is treated as off. So "1"
            // becomes "0" and "0" becomes "1".
            if (isopen == "1")
            {
                isopen = "0";
            }
            else
            {
                isopen = "1";
            }
            bll.SetIsOpen(id, isopen);
            // Clears the cached list so lookups and option lists see the new flag.
            Dispose();
            // Returns the new value, not the old one.
            return isopen;
        }

        /// <summary>
        /// 用户是否需要审核步数
        /// </summary>
        /// <param name="WFID">工作流程</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="UserRoles">用户角色集</param>
        /// <returns></returns>
        public static Dictionary<string, string> UserWorkFlowStep(string WFID, string UserID, string UserRoles)
        {
            Web.BLL.Admin.System.Workflow_User bll = new Web.BLL.Admin.System.Workflow_User();
            List<Web.Model.Admin.System.Workflow_User> rolemodel = bll.ReadList_Role(WFID);
            List<Web.Model.Admin.System.Workflow_User> usermodel = bll.ReadList_User(WFID);
            // Keys are step numbers as text and each value repeats its key, so the result works as
            // a set of the steps this user reviews.
            Dictionary<string, string> occupy = new Dictionary<string, string>();
            foreach (Web.Model.Admin.System.Workflow_User role in rolemodel)
            {
                // Roles are matched by wrapping both sides in commas. UserRoles "3,5" becomes
                // ",3,5,", which contains ",5," for a row with UserID "5", while role "1" does not
                // match inside "12". ContainsKey stops Add from throwing when two roles share a
                // step.
                if (role.IsAudit == "0" && ("," + UserRoles + ",").Contains("," + role.UserID + ",") && !occupy.ContainsKey(role.Step))
                {
                    occupy.Add(role.Step, role.Step);
                }
            }
            foreach (Web.Model.Admin.System.Workflow_User user in usermodel)
            {
                // Direct user assignments add any step not already reached through a role.
                if (user.IsAudit == "0" && user.UserID.Equals(UserID) && !occupy.ContainsKey(user.Step))
                {
                    occupy.Add(user.Step, user.Step);
                }
            }
            return occupy;
        }

        /// <summary>
        /// 用户是否更改为免审核
        /// </summary>
        /// <param name="WFID"></param>
        /// <param name="UserID"></param>
        /// <param name="UserRoles"></param>
        /// <param name="IsAudit"></param>
        public static void UserNoAudit(string WFID, string UserID, string UserRoles, ref string IsAudit)
        {
            // IsAudit is only ever set to "1", never reset: when nothing below matches, the
            // caller's value stays as it was. Users with a role that GetSuperRole accepts skip
            // review without any rows being read.
            if (Web.UI.Admin.Manager.Roles.GetSuperRole(UserRoles))
            {
                IsAudit = "1";
                return;
            }

            Web.BLL.Admin.System.Workflow_User bll = new Web.BLL.Admin.System.Workflow_User();
            List<Web.Model.Admin.System.Workflow_User> rolemodel = bll.ReadList_Role(WFID);
            List<Web.Model.Admin.System.Workflow_User> usermodel = bll.ReadList_User(WFID);
            // Only exemption rows (IsAudit "1") count here, whatever their Step; roles match with
            // the same comma wrapping as in UserWorkFlowStep.
            rolemodel = rolemodel.FindAll(delegate(Web.Model.Admin.System.Workflow_User u) { return u.IsAudit == "1" && ("," + UserRoles + ",").Contains("," + u.UserID + ","); });
            usermodel = usermodel.FindAll(delegate(Web.Model.Admin.System.Workflow_User u) { return u.IsAudit == "1" && u.UserID.Equals(UserID); });

            if (rolemodel.Count > 0 || usermodel.Count > 0)
            {
                IsAudit = "1";
            }

        }

        /// <summary>
        /// 添加文章审核消息
        /// </summary>
        /// <param name="Type">0:副栏目，1：专题</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">文章ID</param>
        /// <param name="ArtiTitle">文章标题</param>
        /// <param name="Step">审核层级</param>
        public static void AddAuditMess(string Type, string ClassID, string ArtiID, string ArtiTitle, int Step)
        {
            // No notice is sent unless ClassID is numeric, a numeric workflow ID is found for it,
            // and Read returns that workflow.
            if (Base.Fun.fun.pnumeric(ClassID))
            {
                string WorkFlowID = "";
                // Type "0" looks up the workflow through Category, and any other value through
                // Special.
                if (Type.Equals("0"))
                {
                    WorkFlowID = Category.GetWorkFlowID(ClassID);
                }
                else
                {
                    WorkFlowID = Special.GetWorkFlowID(ClassID);
                }

                if (Base.Fun.fun.pnumeric(WorkFlowID))
                {
                    Web.BLL.Admin.System.Workflow bll = new Web.BLL.Admin.System.Workflow();
                    Web.Model.Admin.System.Workflow model = bll.Read(WorkFlowID);

                    if (model != null)
                    {
                        Web.BLL.Admin.System.Workflow_User wfbll = new Web.BLL.Admin.System.Workflow_User();
                        List<Web.Model.Admin.System.Workflow_User> rolelist = wfbll.ReadList_Role(WorkFlowID);
                        List<Web.Model.Admin.System.Workflow_User> userlist = wfbll.ReadList_User(WorkFlowID);

                        List<string> UserID = new List<string>();
                        List<string> RoleID = new List<string>();
                        //审核步数及人员
                        if (model.AuditType.Equals("0"))
                        {
                            // With AuditType "0" the step is ignored: every role and user assigned
                            // to any step with IsAudit "0" is collected once.
                            foreach (Web.Model.Admin.System.Workflow_User wf in rolelist)
                            {
                                if (wf.IsAudit.Equals("0"))
                                {
                                    if (!RoleID.Contains(wf.UserID))
                                    {
                                        RoleID.Add(wf.UserID);
                                    }
                                }
                            }

                            foreach (Web.Model.Admin.System.Workflow_User wf in userlist)
                            {
                                if (wf.IsAudit.Equals("0"))
                                {
                                    if (!UserID.Contains(wf.UserID))
                                    {
                                        UserID.Add(wf.UserID);
                                    }
                                }
                            }

                            Web.BLL.Admin.Manager.Users userbll = new Web.BLL.Admin.Manager.Users();
                            List<Web.Model.Admin.Manager.Users> users = userbll.Readlist();
                            // Users that GetSuperRole accepts are added as well, because
                            // ViewRoleUser never offers them for assignment.
                            foreach (Web.Model.Admin.Manager.Users us in users)
                            {
                                if (Web.UI.Admin.Manager.Roles.GetSuperRole(us.RoleIDS))
                                {
                                    if (!UserID.Contains(us.UserID.ToString()))
                                    {
                                        UserID.Add(us.UserID.ToString());
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Otherwise only the step after Step is notified, and going past
                            // AuditLevel gives step 0. For example, with AuditLevel 3, Step 1
                            // notifies step 2; Step 3 gives 4, which is more than 3, so step
                            // becomes 0.
                            int step = Step + 1;

                            // AuditLevel must parse as an int, or int.Parse throws.
                            if (int.Parse(model.AuditLevel) < step)
                            {
                                step = 0;
                            }

                            foreach (Web.Model.Admin.System.Workflow_User wf in rolelist)
                            {
                                // Rows match only when their Step text equals step; with step 0
                                // only IsAudit "0" rows stored with Step "0" qualify.
                                if (wf.IsAudit.Equals("0") && step.ToString().Equals(wf.Step))
                                {
                                    if (!RoleID.Contains(wf.UserID))
                                    {
                                        RoleID.Add(wf.UserID);
                                    }
                                }
                            }

                            foreach (Web.Model.Admin.System.Workflow_User wf in userlist)
                            {
                                if (wf.IsAudit.Equals("0") && step.ToString().Equals(wf.Step))
                                {
                                    if (!UserID.Contains(wf.UserID))
                                    {
                                        UserID.Add(wf.UserID);
                                    }
                                }
                            }

                            Web.BLL.Admin.Manager.Users userbll = new Web.BLL.Admin.Manager.Users();
                            List<Web.Model.Admin.Manager.Users> users = userbll.Readlist();
                            foreach (Web.Model.Admin.Manager.Users us in users)
                            {
                                // Super-role users are added for every real step but not when step
                                // is 0.
                                if ((Web.UI.Admin.Manager.Roles.GetSuperRole(us.RoleIDS)) && (!step.Equals(0)))
                                {
                                    if (!UserID.Contains(us.UserID.ToString()))
                                    {
                                        UserID.Add(us.UserID.ToString());
                                    }
                                }
                            }
                        }

                        // Recipients go out as separate user ID and role ID lists, each without
                        // duplicates; empty lists are passed on too.
                        TaskMess.Add_ArtiAudit(Type, ClassID, ArtiID, ArtiTitle, UserID, RoleID);
                    }
                }
            }
        }
    }
}
