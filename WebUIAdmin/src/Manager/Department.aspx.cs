/*
 * Admin-side operations on departments: create, modify, delete and look up, plus HTML option lists
 * and role lookups that the permission code uses. Add and Modi write a log entry only on success,
 * while Del always writes one. Non-super admins see lists narrowed to the departments returned by
 * Users.GetAdminDepartmentID. ViewRoles merges the roles of a set of departments into one
 * de-duplicated comma list and returns "0" when none remain.
 */
using System;
using System.Collections.Generic;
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
using Base.Log;

namespace Web.UI.Admin.Manager
{
    public class Department
    {
        Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
        #region 添加部门
        /// <summary>
        /// 添加部门
        /// </summary>
        /// <param name="DModel"></param>
        /// <returns></returns>
        public bool Add(Model.Admin.Manager.Department DModel)
        {
            bool flag = false;
            DModel = DBLL.Insert(DModel);
            // Success is judged by the ID on the model the BLL returns; only then is a log entry
            // of kind 1 written.
            if ((DModel.ID).pnumeric())
            {
                flag = true;
                Log.Add(1, Web.BLL.TablePrefix.GetTableName("Manager_Department"));
            }
            return flag;
        }
        /// <summary>
        /// 获取ID
        /// </summary>
        /// <param name="DName"></param>
        /// <returns></returns>
        public bool GetDID(string DName)
        {
            // True when the ID returned for this name passes pnumeric, meaning a department with
            // that name was found.
            return ((DBLL.GetDID(DName)).pnumeric());
        }
        #endregion
        #region 修改部门
        /// <summary>
        /// 修改部门
        /// </summary>
        /// <param name="DModel"></param>
        /// <returns></returns>
        public bool Modi(Model.Admin.Manager.Department DModel)
        {
            bool flag = false;
            // An ID that fails pnumeric returns false without touching the database. Only an
            // update that affects at least one row is logged.
            if ((DModel.ID).pnumeric())
            {
                int i = DBLL.Update(DModel);
                if (i > 0)
                {
                    flag = true;
                    Log.Add(2, Web.BLL.TablePrefix.GetTableName("Manager_Department"));
                }
            }
            return flag;
        }
        /// <summary>
        /// 获取ID
        /// </summary>
        /// <param name="DName"></param>
        /// <returns></returns>
        public bool GetDID(string DName, string ID)
        {
            // Variant of the name lookup that also passes an ID to the BLL; the result is again
            // whether the returned ID passes pnumeric.
            return ((DBLL.GetDID(DName, ID)).pnumeric());
        }
        #endregion
        #region 部门名称
        /// <summary>
        /// 部门名称
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetName(string id)
        {
            string name = "";
            // An ID that fails pnumeric gives an empty name without a database call.
            if (id.pnumeric())
            {
                Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
                name = DBLL.Read(id).Title;
            }
            return name;
        }
        #endregion
        public static string ViewSelect(string ID)
        {
            StringBuilder strHTML = new StringBuilder();
            Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
            List<Model.Admin.Manager.Department> DepartmentList = DBLL.ReadList();
            string UserDepartmentID = "";
            // Super admins get no marker. For other users, UserDepartmentID lists their
            // administered departments, and those options get the [你的部门] suffix.
            if (!Users.UserSuperAdmin())
            {
                UserDepartmentID = Users.GetAdminDepartmentID(Users.GetUserInfo().UserID);
            }
            if (DepartmentList != null)
            {
                foreach (Model.Admin.Manager.Department DModel in DepartmentList)
                {
                    // Both tests wrap the lists in commas so that only whole IDs match: ID "2,13"
                    // selects departments 2 and 13, but not 1 or 3.
                    strHTML.Append("<option value=\"" + DModel.ID + "\"" + (("," + ID + ",").Contains("," + DModel.ID + ",") ? " selected=\"selected\"" : "") + ">" + DModel.Title + (("," + UserDepartmentID + ",").Contains("," + DModel.ID + ",") ? "[你的部门]" : "") + "</option>");
                }
            }
            return strHTML.ToString();
        }
        public static string ViewSelectList(string ID)
        {
            StringBuilder strHTML = new StringBuilder();
            // Nothing is rendered unless ID passes pnumeric with its commas removed.
            if (ID.Replace(",", "").pnumeric())
            {
                Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
                List<Model.Admin.Manager.Department> DepartmentList = DBLL.ReadList();
                if (Users.UserSuperAdmin())
                {
                    // A super admin sees every department listed in ID. Other users see only
                    // departments found both in ID and in their administered list; an administered
                    // list that fails pnumeric is replaced by "0".
                    DepartmentList = DepartmentList.FindAll(new Predicate<Model.Admin.Manager.Department>(delegate(Model.Admin.Manager.Department d) { return ("," + ID + ",").Contains("," + d.ID + ","); }));
                }
                else
                {
                    string IDList = Users.GetAdminDepartmentID(Users.GetUserInfo().UserID);
                    if (!IDList.Replace(",", "").pnumeric())
                        IDList = "0";
                    DepartmentList = DepartmentList.FindAll(new Predicate<Model.Admin.Manager.Department>(delegate(Model.Admin.Manager.Department d) { return ("," + ID + ",").Contains("," + d.ID + ",") && ("," + IDList + ",").Contains("," + d.ID + ","); }));
                }
                foreach (Model.Admin.Manager.Department DModel in DepartmentList)
                {
                    strHTML.Append("<option value=\"" + DModel.ID + "\"" + (("," + ID + ",").Contains("," + DModel.ID + ",") ? " selected=\"selected\"" : "") + ">" + DModel.Title + "</option>");
                }
            }
            return strHTML.ToString();
        }
        public static string ViewNoSelectList(string ID)
        {
            StringBuilder strHTML = new StringBuilder();
            // The complement of ViewSelectList: departments not in ID, again limited to
            // administered departments for non-super admins. An ID that fails the check becomes
            // "0", so only a department with ID 0 would be excluded by it.
            if (!ID.Replace(",", "").pnumeric())
                ID = "0";
            Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
            List<Model.Admin.Manager.Department> DepartmentList = DBLL.ReadList();
            if (Users.UserSuperAdmin())
            {
                DepartmentList = DepartmentList.FindAll(new Predicate<Model.Admin.Manager.Department>(delegate(Model.Admin.Manager.Department d) { return !("," + ID + ",").Contains("," + d.ID + ","); }));
            }
            else
            {
                string IDList = Users.GetAdminDepartmentID(Users.GetUserInfo().UserID);
                if (!IDList.Replace(",", "").pnumeric())
                    IDList = "0";
                DepartmentList = DepartmentList.FindAll(new Predicate<Model.Admin.Manager.Department>(delegate(Model.Admin.Manager.Department d) { return !("," + ID + ",").Contains("," + d.ID + ",") && ("," + IDList + ",").Contains("," + d.ID + ","); }));
            }
            foreach (Model.Admin.Manager.Department DModel in DepartmentList)
            {
                strHTML.Append("<option value=\"" + DModel.ID + "\"" + (("," + ID + ",").Contains("," + DModel.ID + ",") ? " selected=\"selected\"" : "") + ">" + DModel.Title + "</option>");
            }
            return strHTML.ToString();
        }

        /// <summary>
        /// 部门所属角色
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static string ViewRoles(string ID)
        {
            StringBuilder strHTML = new StringBuilder();
            // Reads the departments named in the comma list ID and appends each one's Roles value
            // followed by a comma.
            if (ID.Replace(",", "").pnumeric())
            {
                Web.BLL.Admin.Manager.Department DBLL = new Web.BLL.Admin.Manager.Department();
                List<Model.Admin.Manager.Department> DepartmentList = DBLL.ReadList(ID);
                foreach (Model.Admin.Manager.Department DModel in DepartmentList)
                {
                    strHTML.Append(DModel.Roles + ",");
                }
            }
            // When the comma-stripped text fails pnumeric, "0" is returned; callers wrap it as
            // ",0," in their role checks.
            if (!strHTML.ToString().Replace(",", "").pnumeric())
            {
                return "0";
            }
            List<string> lStr = new List<string>();
            // Empty items are dropped and duplicates removed in first-seen order, so roles "1,2"
            // and "2,3" give "1,2,3".
            string[] Roless = strHTML.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in Roless)
            {
                if (lStr.Find(new Predicate<string>(delegate(string s1) { return s1 == s; })) == null)
                    lStr.Add(s);
            }
            return string.Join(",", lStr.ToArray());
        }
        #region 查看
        /// <summary>
        /// 查看单个部门信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Model.Admin.Manager.Department View(string id)
        {
            Model.Admin.Manager.Department Model = null;
            // Returns null for an ID that fails pnumeric.
            if (id.pnumeric())
            {
                Model = DBLL.Read(id);
            }
            return Model;
        }
        #endregion
        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public bool Del(string ID)
        {
            // The department row is deleted first, then users are updated through
            // Update_DepartmentID with the same ID. The log uses kind 2, and the method returns
            // true without checking either call.
            DBLL.Delete(ID);
            //修改原部门下用户信息
            Web.BLL.Admin.Manager.Users UserBLL = new Web.BLL.Admin.Manager.Users();
            UserBLL.Update_DepartmentID(ID);

            Log.Add(2, Web.BLL.TablePrefix.GetTableName("Manager_Department"));
            return true;
        }
        #endregion
        #region 获取列表
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public string ViewList(string Title)
        {
            // The list markup is built by the BLL, using SiteInfo.CacheTime and filtered by Title.
            return DBLL.View(Web.UI.Admin.System.SiteInfo.CacheTime,Title);
        }
        #endregion
    }
}
