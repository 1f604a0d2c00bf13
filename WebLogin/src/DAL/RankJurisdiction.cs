/*
 * Stores and reads the links between a user rank and the menus it may open, kept in
 * All_RankJurisdiction. Insert and Update bind the rank and menu IDs as parameters. The two
 * readers join each link to All_UserMenu and return models: ReadList carries the menu's user type
 * and ReadUserList the menu URL. The delete methods remove links by link ID, by menu ID or by
 * rank; the ID-list deletes pass their comma-separated input through NumberList, so only integers
 * reach the IN clause. Every method opens its own Database and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Base.Conn;
using WebLogin.Model;

namespace WebLogin.DAL
{
    public class RankJurisdiction
    {
        #region 增删改查操作

        /// <summary>
        /// 增加一个对象
        /// </summary>
        public string Insert(Model.RankJurisdiction rjModel)
        {
            Database db = new Database();
            DbParameter[] myParms = {
                            db.CreateParameter("@UserRankID", rjModel.userRankID, DbType.Int32),
                            db.CreateParameter("@MenuID", rjModel.menuID, DbType.Int32)
                        };
            // GetNewID runs the insert and returns the new row's ID, which is written back into
            // the passed model as well as returned.
            rjModel.id = db.GetNewID("INSERT INTO [All_RankJurisdiction]"
                    + "([UserRankID],[MenuID])VALUES"
                    + "(@UserRankID,@MenuID)", myParms).ToString();
            db.Dispose();
            return rjModel.id;
        }

        /// <summary>
        /// 更新一个对象
        /// </summary>
        public bool Update(Model.RankJurisdiction rjModel)
        {
            Database db = new Database();
            DbParameter[] myParms = {
                            db.CreateParameter("@UserRankID", rjModel.userRankID, DbType.Int32),
                            db.CreateParameter("@MenuID", rjModel.menuID, DbType.Int32),
                            db.CreateParameter("@ID", rjModel.id, DbType.Int32)
                        };
            bool isupdate = db.ExeSql("Update [All_RankJurisdiction] set "
                + "[UserRankID]=@UserRankID,[MenuID]=@MenuID "
                + "Where [ID]=@ID", myParms);
            db.Dispose();
            return isupdate;
        }

        /// <summary>
        /// 得到权限列表
        /// </summary>
        public List<Model.RankJurisdiction> ReadList(string UserRankID)
        {
            List<Model.RankJurisdiction> ListRank = new List<Model.RankJurisdiction>();
            int rankID;
            // A rank ID that is not an integer yields an empty list without touching the database;
            // after parsing, only the integer value is put into the SQL text.
            if (!int.TryParse(UserRankID, out rankID))
            {
                return ListRank;
            }
            Database db = new Database();
            // Links are joined to menus through the menu table's ID column; ReadUserList joins
            // through its MenuID column instead.
            DataTable RankTable = db.GetData("SELECT a.[ID],a.[UserRankID],a.[MenuID],b.[UserType] FROM [All_RankJurisdiction] as a inner join [All_UserMenu] as b on a.[MenuID]=b.[ID] Where a.[UserRankID]=" + rankID);
            db.Dispose();
            Model.RankJurisdiction rjModel;
            foreach (DataRow RankRow in RankTable.Rows)
            {
                rjModel = new Model.RankJurisdiction();
                rjModel.id = RankRow["ID"].ToString();
                rjModel.userRankID = RankRow["UserRankID"].ToString();
                rjModel.menuID = RankRow["MenuID"].ToString();
                rjModel.UserType = RankRow["UserType"].ToString();
                ListRank.Add(rjModel);
            }
            RankTable.Dispose();
            return ListRank;
        }

        /// <summary>
        /// 删除一个对象
        /// </summary>
        public bool Delete(string ids)
        {
            // Example: "3, x,5" becomes "3,5"; if nothing survives, false is returned and no
            // DELETE runs.
            string idList = NumberList(ids);
            if (idList.Length == 0)
            {
                return false;
            }
            Database db = new Database();
            bool isdelete = db.ExeSql("DELETE FROM [All_RankJurisdiction] WHERE [Id] in(" + idList + ")");
            db.Dispose();
            return isdelete;
        }

        /// <summary>
        /// 删除一个对象
        /// </summary>
        public bool DeleteOnMenuID(string MenuIDs)
        {
            // Same filtering as Delete, applied to menu IDs, so one statement drops every rank's
            // links to the listed menus.
            string idList = NumberList(MenuIDs);
            if (idList.Length == 0)
            {
                return false;
            }
            Database db = new Database();
            bool isdelete = db.ExeSql("DELETE FROM [All_RankJurisdiction] WHERE [MenuID] in(" + idList + ")");
            db.Dispose();
            return isdelete;
        }

        /// <summary>
        /// 删除一个对象
        /// </summary>
        public bool DeleteOnRank(string UserRankID)
        {
            Database db = new Database();
            DbParameter[] myParms = { 
                        db.CreateParameter("@UserRankID",UserRankID,DbType.String)
                        };
            // Clears all menu links of one rank in a single statement.
            bool isdelete = db.ExeSql("DELETE FROM [All_RankJurisdiction] WHERE [UserRankID]=@UserRankID", myParms);
            db.Dispose();
            return isdelete;
        }

        /// <summary>
        /// Like ReadList, but each model carries the menu URL instead of the user type, and menus
        /// are matched through their MenuID column.
        /// </summary>
        public List<Model.RankJurisdiction> ReadUserList(string UserRankID)
        {
            List<Model.RankJurisdiction> ListRank = new List<Model.RankJurisdiction>();
            int rankID;
            if (!int.TryParse(UserRankID, out rankID))
            {
                return ListRank;
            }
            Database db = new Database();
            DataTable RankTable = db.GetData("SELECT a.[ID],a.[UserRankID],a.[MenuID],b.[Url] FROM [All_RankJurisdiction] as a inner join [All_UserMenu] as b on a.[MenuID]=b.[MenuID] Where a.[UserRankID]=" + rankID);
            db.Dispose();
            Model.RankJurisdiction rjModel;
            foreach (DataRow RankRow in RankTable.Rows)
            {
                rjModel = new Model.RankJurisdiction();
                rjModel.id = RankRow["ID"].ToString();
                rjModel.userRankID = RankRow["UserRankID"].ToString();
                rjModel.menuID = RankRow["MenuID"].ToString();
                rjModel.url = RankRow["Url"].ToString();
                ListRank.Add(rjModel);
            }
            RankTable.Dispose();
            return ListRank;
        }

        /// <summary>
        /// 只保留数字编号的列表
        /// </summary>
        private static string NumberList(string ids)
        {
            List<string> list = new List<string>();
            if (ids != null)
            {
                // Each comma-separated piece is trimmed and kept only if it parses as an int;
                // re-formatting the number drops a plus sign and leading zeros, e.g. " 007"
                // becomes "7".
                foreach (string s in ids.Split(','))
                {
                    int n;
                    if (int.TryParse(s.Trim(), out n))
                    {
                        list.Add(n.ToString());
                    }
                }
            }
            // Null, empty or all-invalid input gives an empty string, which the delete methods
            // treat as nothing to delete.
            return string.Join(",", list.ToArray());
        }
        #endregion
    }
}
