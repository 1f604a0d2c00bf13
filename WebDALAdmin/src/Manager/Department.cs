/*
 * Stores departments, each a title plus a Roles text, and reads them back singly, by an ID list,
 * or all in ID order. Insert and Update bind values as parameters, and Insert returns the new ID
 * on the model. ID filters are spliced into the SQL after SafeNumber keeps only digits, commas and
 * minus signs. The GetDID overloads look a department up by title, the second skipping a given ID.
 * View returns a page of IDs and titles as JSON through Dividepage. Each method opens and disposes
 * its own Database, so there is no shared state.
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
    public class Department
    {
        #region 操作
        /// <summary>
        /// 增加数据
        /// </summary>
        /// <param name="DModel"></param>
        /// <returns>带主键的Model</returns>
        public Web.Model.Admin.Manager.Department Insert(Web.Model.Admin.Manager.Department DModel)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DbParameter[] pmss = {dh.CreateParameter("@Title", DModel.Title, DbType.String),
                        dh.CreateParameter("@Roles", DModel.Roles, DbType.String)
                                        };
                string CommandText = @"INSERT INTO [" + TablePrefix.GetTableName("Manager_Department") + "]([Title],[Roles])VALUES(@Title,@Roles)";
                // The ID from GetNewID is stored as text on the same model instance that was
                // passed in, and that instance is returned, so the caller's object also carries
                // the new key.
                DModel.ID = dh.GetNewID(CommandText, pmss).ToString();
            }
            return DModel;
        }


        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="DModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Manager.Department DModel)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DbParameter[] pmss = {dh.CreateParameter("@Title", DModel.Title, DbType.String),
                        dh.CreateParameter("@Roles", DModel.Roles, DbType.String),dh.CreateParameter("@ID", DModel.ID, DbType.Int32)
                                        };
                // Title and Roles are both overwritten. The result is the number of rows changed,
                // zero when no department has that ID.
                string CommandText = @"UPDATE [" + TablePrefix.GetTableName("Manager_Department") + "] SET [Title] = @Title,[Roles]=@Roles WHERE [ID]=@ID";
                return dh.GetRowCount(CommandText, pmss);
            }
        }

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Department Read(string ID)
        {
            // Starts with an empty model, so a missing ID returns a Department with default fields
            // rather than null.
            Web.Model.Admin.Manager.Department sM = new Web.Model.Admin.Manager.Department();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DataTable DT = dh.GetData("Select [id],[title],[Roles] from [" + TablePrefix.GetTableName("Manager_Department") + "] where [id]=" + SafeNumber(ID));
                if (DT.Rows.Count > 0)
                {
                    sM = DataRowToModel(DT.Rows[0]);
                }
                DT.Dispose();
            }
            return sM;
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="IDs">IN的搜索条件,例如1,2,3</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Department> ReadList(string IDs)
        {
            List<Web.Model.Admin.Manager.Department> sM = new List<Web.Model.Admin.Manager.Department>();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // IDs is an IN list such as "1,2,3". No ORDER BY is given here, unlike the
                // parameterless overload, which sorts by id.
                DataTable DT = dh.GetData("Select [id],[title],[Roles] from [" + TablePrefix.GetTableName("Manager_Department") + "] where [id] in(" + SafeNumber(IDs) + ")");
                foreach (DataRow DR in DT.Rows)
                {
                    sM.Add(DataRowToModel(DR));
                }
                DT.Dispose();
            }
            return sM;
        }

        /// <summary>
        /// 获得列表
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Department> ReadList()
        {
            List<Web.Model.Admin.Manager.Department> sM = new List<Web.Model.Admin.Manager.Department>();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DataTable DT = dh.GetData("Select [id],[title],[Roles] from [" + TablePrefix.GetTableName("Manager_Department") + "] order by [id]");
                foreach (DataRow DR in DT.Rows)
                {
                    sM.Add(DataRowToModel(DR));
                }
                DT.Dispose();
            }
            return sM;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Delete(string ID)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                return dh.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_Department") + "] Where [ID]=" + SafeNumber(ID));
            }
        }

        /// <summary>
        /// 获得对应部门的ID
        /// </summary>
        /// <param name="DName"></param>
        /// <returns></returns>
        public string GetDID(string DName)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DbParameter[] pmss = {dh.CreateParameter("@title", DName, DbType.String) };
                // Matches the title exactly through a bound parameter and returns the found ID as
                // text.
                return dh.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Manager_Department") + "] Where [title]=@title", pmss).ToString();
            }
        }

        /// <summary>
        /// 获得对应部门的ID
        /// </summary>
        /// <param name="DName"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string GetDID(string DName, string ID)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DbParameter[] pmss = { dh.CreateParameter("@id", ID, DbType.Int32), dh.CreateParameter("@title", DName, DbType.String) };
                // Excludes the department with the given ID. When department 7 keeps or is renamed
                // to its own title, that row is ignored, and only another department with the same
                // title produces a result.
                return dh.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Manager_Department") + "] Where [ID]<>@id and [title]=@title", pmss).ToString();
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
                // Same filter as in CatagroyPermissions: "4;x" becomes "4", and "--2" becomes
                // "-2".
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
        /// 获得部门列表JSON
        /// </summary>
        /// <returns></returns>
        public string View(int PageSize, string Title)
        {
            global::System.Text.StringBuilder strTemp = new global::System.Text.StringBuilder();
            DataTable dt = new DataTable();
            Base.Page.Dividepage DP = new Base.Page.Dividepage();
            try
            {
                // A zero or negative size falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }

                DP.PageSize = PageSize;
                DP.TableName = "[" + TablePrefix.GetTableName("Manager_Department") + "]";
                DP.OrderBy = "order by [id]";
                DP.Index = "[id]";
                DP.Field = "[id],[title]";
                // An empty Title sets no filter, so all departments are paged. Otherwise the title
                // is matched anywhere in [title], with the @Title parameter wrapped in '%'
                // wildcards by SplitJointString.
                if (Title.Length > 0)
                {
                    DP.CreateParameter("@Title", Title);
                    DP.Filter = " [title] Like " + Base.DataBase.Difference.SplitJointString("", "'%'", "@Title", "'%'");
                }
                dt = DP.getrows();
                // DataTable2Json receives the current page number and total row count from DP
                // along with the page's rows.
                strTemp.Append(Base.Conn.Json.DataTable2Json(DP.Page, DP.TotalRow, dt));

            }
            catch (Exception err)
            {
                // Any exception is logged and strTemp stays empty, so the caller receives an empty
                // string instead of JSON.
                Base.Error.Error.WriteError(err);
            }
            finally
            {
                // Runs on success and failure alike, releasing the table and the pager.
                dt.Dispose();
                DP.Dispose();
            }
            return strTemp.ToString();
        }


        #endregion

        #region Model转化

        /// <summary>
        /// 转化成Model
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Web.Model.Admin.Manager.Department DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Manager.Department model = new Web.Model.Admin.Manager.Department();
            // Lower-case "id" and mixed-case "Title" both resolve because DataRow name lookup
            // ignores case.
            model.ID = dr["id"].ToString();
            model.Title = dr["Title"].ToString();
            model.Roles = dr["Roles"].ToString();
            return model;
        }

        #endregion
    }
}
