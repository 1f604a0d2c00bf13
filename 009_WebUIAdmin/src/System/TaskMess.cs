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
            dal.Delete(ID);
            dal.Insert(m);
        }

        /// <summary>
        /// 前台JS文件已重新生成
        /// </summary>
        public static void Add_Js(string JsPath)
        {
            Add("Js_" + Base.Fun.Md5.MD5(JsPath), "0", "0", "0", "0", "0", "0", JsPath);
        }

        /// <summary>
        /// 通知审核人（用户与角色）
        /// </summary>
        public static void Add_ArtiAudit(string Type, string ClassID, string ArtiID, string Title, List<string> UserID, List<string> RoleID)
        {
            foreach (string u in UserID)
            {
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
            if (!Base.Fun.fun.pnumeric(UserID))
            {
                Base.Conn.Database db = new Base.Conn.Database();
                UserID = Base.Fun.fun.IsZero(global::System.Convert.ToString(db.GetValue("Select [UserID] From [Manager_Users] Where [UserName]=@UserName", db.CreateParameter("@UserName", AddUser, global::System.Data.DbType.String))));
                db.Dispose();
            }
            Add("R_" + Type + "_" + ClassID + "_" + ArtiID, "2", UserID, "0", Type, ClassID, ArtiID, Title);
        }

        public static void Delete(string Type, string ClassID, string ArtiID)
        {
            new Web.DAL.Admin.System.TaskMess().Delete(Type, ClassID, ArtiID);
        }
    }
}
