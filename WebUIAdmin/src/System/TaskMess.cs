/*
 * Stores task messages for the admin pages. Each message ID is built from the message kind and its
 * subject, and Add deletes any row with that ID before inserting, so re-adding a message replaces
 * it. JS-regeneration messages have user and role "0" and reach everyone. Audit messages go one to
 * each user and one to each role. A rebut message goes to the user who added the article. View
 * filters all stored messages for one user, sorts them newest first, takes one page and returns it
 * as JSON.
 */
using System.Collections.Generic;

namespace Web.UI.Admin.System
{
    /// <summary>
    /// 任务消息：MessType 0 前台JS已更新，1 待审核，2 退稿
    /// </summary>
    public class TaskMess
    {
        static void Add(string ID, string MessType, string UserID, string RoleID, string Type, string ClassID, string ArtiID, string Content)
        {
            Web.DAL.Admin.System.TaskMess dal = new Web.DAL.Admin.System.TaskMess();
            Web.Model.Admin.System.TaskMess m = new Web.Model.Admin.System.TaskMess();
            m.ID = ID;
            m.MessType = MessType;
            m.UserID = Base.Fun.fun.IsZero(UserID);
            m.RoleID = Base.Fun.fun.IsZero(RoleID);
            m.Type = Base.Fun.fun.IsZero(Type);
            m.ClassID = Base.Fun.fun.IsZero(ClassID);
            m.ArtiID = Base.Fun.fun.IsZero(ArtiID);
            m.Content = Content;
            // Deleting first keeps one row per ID, so a repeated notice replaces the older row
            // instead of adding a duplicate.
            dal.Delete(ID);
            dal.Insert(m);
        }

        /// <summary>
        /// 前台JS文件已重新生成
        /// </summary>
        public static void Add_Js(string JsPath)
        {
            // Hashing the path gives one message per JS file, so each regeneration of the same
            // file replaces its previous message.
            Add("Js_" + Base.Fun.Md5.MD5(JsPath), "0", "0", "0", "0", "0", "0", JsPath);
        }

        /// <summary>
        /// 通知审核人（用户与角色）
        /// </summary>
        public static void Add_ArtiAudit(string Type, string ClassID, string ArtiID, string Title, List<string> UserID, List<string> RoleID)
        {
            foreach (string u in UserID)
            {
                // For Type 0, ClassID 5, ArtiID 12 and user 3, the ID is "A_0_5_12_U3". The _U and
                // _R markers keep user and role IDs with the same number apart.
                Add("A_" + Type + "_" + ClassID + "_" + ArtiID + "_U" + u, "1", u, "0", Type, ClassID, ArtiID, Title);
            }
            foreach (string r in RoleID)
            {
                Add("A_" + Type + "_" + ClassID + "_" + ArtiID + "_R" + r, "1", "0", r, Type, ClassID, ArtiID, Title);
            }
        }

        /// <summary>
        /// 退稿通知录入人
        /// </summary>
        public static void Add_ArtiRebut(string Type, string ClassID, string ArtiID, string Title, string AddUser)
        {
            string UserID = AddUser;
            // A non-numeric AddUser is treated as a user name and resolved to its UserID in
            // Manager_Users.
            if (!Base.Fun.fun.pnumeric(UserID))
            {
                Base.Conn.Database db = new Base.Conn.Database();
                UserID = Base.Fun.fun.IsZero(global::System.Convert.ToString(db.GetValue("Select [UserID] From [Manager_Users] Where [UserName]=@UserName", db.CreateParameter("@UserName", AddUser, global::System.Data.DbType.String))));
                db.Dispose();
            }
            // The ID carries no user part, so an article has at most one rebut message.
            Add("R_" + Type + "_" + ClassID + "_" + ArtiID, "2", UserID, "0", Type, ClassID, ArtiID, Title);
        }

        public static void Delete(string Type, string ClassID, string ArtiID)
        {
            new Web.DAL.Admin.System.TaskMess().Delete(Type, ClassID, ArtiID);
        }

        /// <summary>
        /// 当前用户的任务消息（发给本人、本人的角色或所有人），新的在前，列表 JSON
        /// </summary>
        public static string View(string UserID, string UserRoles, int Page, int PageSize)
        {
            bool isCache = false;
            List<Web.Model.Admin.System.TaskMess> list = new Web.DAL.Admin.System.TaskMess().ReadList("Sys_TaskMess", 0, ref isCache);
            // Wrapping the roles in commas matches whole IDs only. Roles "1,12" become ",1,12,",
            // which contains ",12," but not ",2,".
            list = list.FindAll(m => m.UserID == UserID || (m.RoleID != "0" && ("," + UserRoles + ",").Contains("," + m.RoleID + ",")) || (m.UserID == "0" && m.RoleID == "0"));
            list.Sort((a, b) => b.AddTime.CompareTo(a.AddTime));
            global::System.Data.DataTable dt = new global::System.Data.DataTable();
            foreach (string c in new string[] { "ID", "MessType", "Content", "ClassID", "AddTime" }) dt.Columns.Add(c);
            string[] types = { "前台JS已更新", "待审核", "退稿" };
            int i = 0;
            // For 15 messages, Page 2 and PageSize 10, the range starts at 10 and takes min(10, 5)
            // = 5 items. A page past the end starts at the list count and takes 0 items.
            foreach (Web.Model.Admin.System.TaskMess m in list.GetRange(global::System.Math.Min((Page - 1) * PageSize, list.Count), global::System.Math.Max(0, global::System.Math.Min(PageSize, list.Count - (Page - 1) * PageSize))))
            {
                bool arti = m.MessType != "0";
                // A MessType outside the types array is shown as its raw text.
                i = int.Parse(Base.Fun.fun.IsZero(m.MessType));
                // Article messages link to ArtiViewList with ClassID and Type. Their banner comes
                // from Special when Type is "1" and from Category otherwise.
                dt.Rows.Add(m.ID, i < types.Length ? types[i] : m.MessType,
                    arti ? "<a href=\"#\" onclick=\"ArtiViewList(" + m.ClassID + "," + m.Type + ");return false;\">" + global::System.Web.HttpUtility.HtmlEncode(m.Content) + "</a>" : global::System.Web.HttpUtility.HtmlEncode(m.Content),
                    arti ? (m.Type == "1" ? Special.GetSpecialBannerNoa(m.ClassID) : Category.GetClassBanner(m.ClassID)) : "", m.AddTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            // The total passed is the full filtered count, not the number of rows on this page.
            return Base.Conn.Json.DataTable2Json(Page, list.Count, dt);
        }
    }
}
