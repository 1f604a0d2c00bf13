/*
 * Reads and writes rows of the All_UserMenu table, opening a new Database for each call and
 * disposing it as soon as its statements have run. Rows are turned into Model.UserMenu by ToModel,
 * with every column as a string. Insert and Update bind the same six values through Parms. Insert
 * runs two statements in order: first the insert that returns the new key, then an update that
 * copies that key into MenuID.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;

namespace WebLogin.DAL
{
    /// <summary>
    /// 会员中心菜单
    /// </summary>
    public class UserMenu
    {
        /// <summary>
        /// 读取某一层的菜单
        /// </summary>
        public List<Model.UserMenu> ReadList(string Depth)
        {
            List<Model.UserMenu> list = new List<Model.UserMenu>();
            Database db = new Database();
            // Depth is bound as Int32, so callers pass its text form, such as "0", "1" or "2".
            // Rows come back in ID order, and RankJurisdiction builds its menus in that same
            // order.
            DataTable dt = db.GetData("SELECT [ID],[ParentID],[Depth],[Title],[Url],[IsFrame],[UserType] FROM [All_UserMenu] Where [Depth]=@Depth order by [ID]", db.CreateParameter("@Depth", Depth, DbType.Int32));
            // The Database is released before the loop; after this point only the returned
            // DataTable is read.
            db.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(ToModel(dr));
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 读取一项，没有时各字段为空
        /// </summary>
        public Model.UserMenu Read(string ID)
        {
            Database db = new Database();
            DataTable dt = db.GetData("SELECT [ID],[ParentID],[Depth],[Title],[Url],[IsFrame],[UserType] FROM [All_UserMenu] Where [ID]=@ID", db.CreateParameter("@ID", ID, DbType.Int32));
            db.Dispose();
            // An unknown ID gives a model whose fields are all empty strings, never null, so
            // callers can test id for emptiness.
            Model.UserMenu um = dt.Rows.Count > 0 ? ToModel(dt.Rows[0]) : new Model.UserMenu();
            dt.Dispose();
            return um;
        }

        public string Insert(Model.UserMenu um)
        {
            Database db = new Database();
            // GetNewID returns the generated key, which is stored back on um as text, so the
            // caller's object carries its new ID.
            um.id = db.GetNewID("INSERT INTO [All_UserMenu]([ParentID],[Depth],[Title],[Url],[IsFrame],[UserType])VALUES(@ParentID,@Depth,@Title,@Url,@IsFrame,@UserType)", Parms(db, um)).ToString();
            // 等级权限以MenuID指菜单项，与初始数据一样MenuID=ID
            db.ExeSql("UPDATE [All_UserMenu] SET [MenuID]=[ID] Where [ID]=@ID", db.CreateParameter("@ID", um.id, DbType.Int32));
            db.Dispose();
            return um.id;
        }

        public bool Update(Model.UserMenu um)
        {
            Database db = new Database();
            // The list starts from a copy of the shared parameters and then gets @ID, because
            // Parms does not bind the key.
            List<DbParameter> ps = new List<DbParameter>(Parms(db, um));
            ps.Add(db.CreateParameter("@ID", um.id, DbType.Int32));
            // True only when at least one row matched the ID.
            bool ok = db.GetRowCount("UPDATE [All_UserMenu] SET [ParentID]=@ParentID,[Depth]=@Depth,[Title]=@Title,[Url]=@Url,[IsFrame]=@IsFrame,[UserType]=@UserType Where [ID]=@ID", ps.ToArray()) > 0;
            db.Dispose();
            return ok;
        }

        public bool Delete(string ID)
        {
            Database db = new Database();
            // Returns false when no row has that ID.
            bool ok = db.GetRowCount("DELETE FROM [All_UserMenu] Where [ID]=@ID", db.CreateParameter("@ID", ID, DbType.Int32)) > 0;
            db.Dispose();
            return ok;
        }

        /// <summary>
        /// Builds the parameters shared by Insert and Update. The numeric fields pass through
        /// fun.IsZero before being bound as Int32.
        /// </summary>
        private static DbParameter[] Parms(Database db, Model.UserMenu um)
        {
            return new DbParameter[] {
                db.CreateParameter("@ParentID", Base.Fun.fun.IsZero(um.parentID), DbType.Int32),
                db.CreateParameter("@Depth", Base.Fun.fun.IsZero(um.depth), DbType.Int32),
                db.CreateParameter("@Title", um.title, DbType.String),
                db.CreateParameter("@Url", um.url, DbType.String),
                db.CreateParameter("@IsFrame", Base.Fun.fun.IsZero(um.isframe), DbType.Int32),
                db.CreateParameter("@UserType", um.UserType, DbType.String)
            };
        }

        /// <summary>
        /// Each column goes through ToString, so a DBNull becomes an empty string rather than null.
        /// </summary>
        private static Model.UserMenu ToModel(DataRow dr)
        {
            return new Model.UserMenu
            {
                id = dr["ID"].ToString(),
                parentID = dr["ParentID"].ToString(),
                depth = dr["Depth"].ToString(),
                title = dr["Title"].ToString(),
                url = dr["Url"].ToString(),
                isframe = dr["IsFrame"].ToString(),
                UserType = dr["UserType"].ToString()
            };
        }
    }
}
