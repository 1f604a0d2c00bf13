/*
 * Keeps each user's quick-access shortcuts: a name, URL and parameter text under a user ID, plus
 * an order number. Insert stores a shortcut at order 30 and returns its new integer ID on the
 * model, and SetOrder changes that number afterwards. ShowPageLists and ReadList both sort by
 * ascending order number, then descending ID. Deletion works by a list of shortcut IDs or a list
 * of user IDs. Each call opens its own Database, and IDs placed in SQL text pass through
 * SafeNumber.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using Base.Fun;
using Base.Conn;
using System.Collections.Generic;
using Web.Model.Admin.Manager;

namespace Web.DAL.Admin.Manager
{
    public class FastBar
    {
        #region 操作
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="FBModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.FastBar Insert(Web.Model.Admin.Manager.FastBar FBModel)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DbParameter[] pmss = { dh.CreateParameter("@UserID", FBModel.UserID, DbType.Int32),
                dh.CreateParameter("@Name", FBModel.Name, DbType.String),
                dh.CreateParameter("@Url", FBModel.Url, DbType.String),
                dh.CreateParameter("@Parameter", FBModel.Parameter, DbType.String)
                                     };
                // New rows always get order 30. Lists sort by orderid ascending, then ID
                // descending, so a fresh shortcut comes first among those still at 30, and one
                // moved to 10 by SetOrder comes before all of them. int.Parse throws
                // FormatException if the text it receives is not an integer.
                FBModel.ID = int.Parse(Base.Fun.fun.IsZero(dh.GetNewID("insert into [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "]([UserID],[Name],[Url],[Parameter],[orderid]) values(@UserID,@Name,@Url,@Parameter,30)", pmss).ToString()));
            }
            return FBModel;
        }


        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int Delete(string ids)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // ids may name several shortcuts; for example, "4,9" deletes both.
                return dh.GetRowCount("delete from [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] where [id] in(" + SafeNumber(ids) + ")");
            }
        }

        /// <summary>
        /// 根据用户ID删除数据
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public int DeleteOnUser(string userID)
        {
            using (Database dh = new Database())
            {
                // Removes every shortcut of each listed user; the filtered user IDs fill the {0}
                // slot of the format string.
                return dh.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] Where [UserID] in({0})", SafeNumber(userID)));
            }
        }

        /// <summary>
        /// 只保留数字、逗号和单个负号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeNumber(string value)
        {
            if (value == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                // Same filter as the other classes' SafeNumber: "12,x3" becomes "12,3".
                if ((ch >= '0' && ch <= '9') || ch == ',' || (ch == '-' && (sb.Length == 0 || sb[sb.Length - 1] != '-')))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        #endregion

        #region 前台展示

        /// <summary>
        /// 列表展示
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public string ShowPageLists(int PageSize, string UserID)
        {
            global::System.Text.StringBuilder strTemp = new global::System.Text.StringBuilder();
            DataTable dt = new DataTable();
            Base.Page.Dividepage DP = new Base.Page.Dividepage();
            try
            {

                // Zero or negative sizes fall back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                DP.PageSize = PageSize;
                DP.TableName = "[" + TablePrefix.GetTableName("Manager_Fast_Bar") + "]";
                DP.OrderBy = "ORDER BY [orderid] asc,[ID] desc";
                DP.Index = "[ID]";
                DP.Field = "[ID],[orderid],[name],[url]";
                // Restricts the page to one user's shortcuts. The parameter column is not in
                // Field, so the JSON carries only ID, orderid, name and url.
                DP.Filter = "[userid]=" + SafeNumber(UserID);
                dt = DP.getrows();
                strTemp.Append(Base.Conn.Json.DataTable2Json(DP.Page, DP.TotalRow, dt));
            }
            catch (Exception err)
            {
                // On any exception the error is logged and an empty string is returned.
                Base.Error.Error.WriteError(err);
            }
            finally
            {
                dt.Dispose();
                DP.Dispose();
            }
            return strTemp.ToString();
        }

        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.FastBar> ReadList(string UserID)
        {
            List<Web.Model.Admin.Manager.FastBar> sM = new List<Web.Model.Admin.Manager.FastBar>();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Same sort as ShowPageLists, but unpaged, and it returns parameter and userID
                // instead of orderid.
                DataTable DT = dh.GetData("select [id], [userID], [name],[url], [parameter] from [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] where [userid]=" + SafeNumber(UserID) + " order by [orderid] asc,[ID] desc");
                foreach (DataRow DR in DT.Rows)
                {
                    sM.Add(DataRowToModel(DR));
                }
                DT.Dispose();
            }
            return sM;
        }



        /// <summary>
        /// 设置顺序
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ID"></param>
        public void SetOrder(string OrderID, string ID)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Writes the new order number for one shortcut. The row count from ExeSql is not
                // passed back to the caller.
                dh.ExeSql("UPDATE [" + TablePrefix.GetTableName("Manager_Fast_Bar") + "] SET [OrderID]=" + SafeNumber(OrderID) + " WHERE [id]=" + SafeNumber(ID));
            }
        }
        #endregion

        #region Model转化

        /// <summary>
        /// 转化成Model
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Web.Model.Admin.Manager.FastBar DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Manager.FastBar model = new Web.Model.Admin.Manager.FastBar();
            // int.Parse throws on text that is not an integer, so both ID columns must yield
            // integer text.
            model.ID = int.Parse(Base.Fun.fun.IsZero(dr["id"].ToString()));
            model.UserID = int.Parse(Base.Fun.fun.IsZero(dr["UserID"].ToString()));
            model.Name = dr["Name"].ToString();
            model.Url = dr["Url"].ToString();
            model.Parameter = dr["Parameter"].ToString();
            return model;
        }
        #endregion
    }
}
