/*
 * Tracks the source addresses collected for each plan, one row per address keyed by AcqID, with
 * IsDown and IsExport flags. Insert stamps each new row with the server time, and IsExist finds a
 * row by plan and address, which lets a caller avoid storing the same address twice. ReadNoDown
 * selects rows whose IsDown is 0. ReadDown selects rows whose IsDown is 1, and ReadNoExport also
 * needs IsExport to be 0. The flags written by SetIsDown, SetIsDownZero and SetIsExport therefore
 * decide which of these lists a row falls into. Every method opens and disposes its own Database.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.Common;
using Web.Model.Admin.System;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Error;

namespace Web.DAL.Admin.System
{
    public class Acquisition_Content
    {
        /// <summary>
        /// 添加采集内容
        /// </summary>
        /// <param name="ACModel">实体类</param>
        /// <returns>返回自增长的ID</returns>
        public Model.Admin.System.Acquisition_Content Insert(Model.Admin.System.Acquisition_Content ACModel)
        {
            Database conn = new Database();
            // AddTime is taken from the server clock at insert time, and any AddTime already on
            // the model is ignored. IsDown and IsExport come from the model and are bound as
            // Int32.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@AcqID",ACModel.AcqID,DbType.Int32),
				conn.CreateParameter("@AddTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
				conn.CreateParameter("@IsDown",ACModel.IsDown,DbType.Int32),
				conn.CreateParameter("@IsExport",ACModel.IsExport,DbType.Int32),
				conn.CreateParameter("@SourceUrl",ACModel.SourceUrl,DbType.String)
			 };
            // The text of GetNewID's result becomes the model's ID, and the same object is
            // returned.
            ACModel.ID = conn.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Acquisition_Content") +"] ([AcqID],[AddTime],[IsDown],[IsExport],[SourceUrl])VALUES (@AcqID,@AddTime,@IsDown,@IsExport,@SourceUrl)", Parameters).ToString();
            conn.Dispose();
            return ACModel;
        }

        /// <summary>
        /// 是否存在采集的数据在
        /// </summary>
        /// <param name="ACModel">实体类</param>
        /// <returns></returns>
        public string IsExist(Model.Admin.System.Acquisition_Content ACModel)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@AcqID",ACModel.AcqID,DbType.Int32),
				conn.CreateParameter("@SourceUrl",ACModel.SourceUrl,DbType.String)
			 };

            // Returns the ID text of the row whose plan and SourceUrl both match. The address has
            // to be equal, not just similar.
            string count = conn.GetValue("SELECT [ID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [SourceUrl]=@SourceUrl", Parameters).ToString ();
            conn.Dispose();
            return count;
        }
        /// <summary>
        /// 读取内容实体类
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public Model.Admin.System.Acquisition_Content ReadOne(string ID)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            DataTable dt = conn.GetData("SELECT [ID],[AcqID],[AddTime],[IsDown],[IsExport],[SourceUrl] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where ID=@ID", Parameters);
            // The connection is disposed before mapping because the DataTable already holds the
            // rows.
            conn.Dispose();

            Model.Admin.System.Acquisition_Content _ACModel = null;
            // All columns, the flags included, are copied as text. The result stays null when no
            // row has this ID.
            if (dt.Rows.Count > 0)
            {
                _ACModel = new Model.Admin.System.Acquisition_Content();
                _ACModel.ID = dt.Rows[0]["ID"].ToString();
                _ACModel.AcqID = dt.Rows[0]["AcqID"].ToString();
                _ACModel.AddTime = dt.Rows[0]["AddTime"].ToString();
                _ACModel.IsDown = dt.Rows[0]["IsDown"].ToString();
                _ACModel.IsExport = dt.Rows[0]["IsExport"].ToString();
                _ACModel.SourceUrl = dt.Rows[0]["SourceUrl"].ToString();
            }
            dt.Dispose();
            return _ACModel;
        }

        /// <summary>
        /// 修改是否下载状态
        /// </summary>
        /// <param name="ID">内容ID</param>
        /// <param name="Value">是否下载状态值</param>
        public void SetIsDown(string ID, string Value)
        {
            Database conn = new Database();
            // Value is bound as an Int32 parameter, so text such as "1" stores the flag as 1.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@Value",Value,DbType.Int32),
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            conn.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] set [IsDown]=@Value where [ID]=@ID", Parameters);
            conn.Dispose();
        }

        /// <summary>
        /// 修改是否下载状态
        /// </summary>
        /// <param name="IDs">内容IDS</param>
        public void SetIsDownZero(string IDs)
        {
            // Only whole numbers separated by commas, with optional spaces, pass. For example "3,
            // 7,12" goes on into the IN list, while null, "", "3,,7" or "3;7" return at once
            // without touching the database. This check is what lets IDs be placed straight into
            // the SQL text below.
            if (!Regex.IsMatch(IDs ?? "", @"^\s*\d+(\s*,\s*\d+)*\s*$")) return;
            Database conn = new Database();
            // Clears IsDown on every listed row in one statement, which puts those rows back into
            // what ReadNoDown selects.
            conn.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] set [IsDown]=0 where [ID] in(" + IDs + ")");
            conn.Dispose();
        }

        /// <summary>
        /// 修改是否导出
        /// </summary>
        /// <param name="ID">内容ID</param>
        /// <param name="Value">是否导出值</param>
        public void SetIsExport(string ID,string Value)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@Value",Value,DbType.Int32),
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            // Same pattern as SetIsDown, but it writes the IsExport flag.
            conn.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] set [IsExport]=@Value where [ID]=@ID", Parameters);
            conn.Dispose();
        }

        /// <summary>
        /// 读取未下载的数据
        /// </summary>
        /// <param name="AcqID">采集规则的ID</param>
        /// <returns></returns>
        public List<object> ReadNoDown(string AcqID)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@AcqID",AcqID,DbType.Int32),
			 };
            // Only this plan's rows still marked IsDown = 0 are read. There is no ORDER BY, so
            // rows come back in whatever order the database returns them.
            DataTable dt = conn.GetData("SELECT [ID],[SourceUrl] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [IsDown]=0", Parameters);
            conn.Dispose();

            List<object> list = new List<object>();
            foreach (DataRow dr in dt.Rows)
            {
                // Each entry is a two-element string array, ID first and SourceUrl second, so
                // callers have to cast each object back to string[].
                list.Add(new string[] { dr["ID"].ToString(), dr["SourceUrl"].ToString() });
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 根据规则ID删除具体数据
        /// </summary>
        /// <param name="AcqID"></param>
        public void DeleteOnAcqID(string AcqID)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@AcqID",AcqID,DbType.Int32),
			 };
            // Removes every collected address of the plan, whatever its flags are. The statement
            // goes through GetData, and its result is not used.
            conn.GetData("DELETE FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID", Parameters);
            conn.Dispose();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="IDs"></param>
        public void Delete(string IDs)
        {
            // Uses the same digits-and-commas rule as SetIsDownZero. Input that fails it returns
            // without deleting anything.
            if (!Regex.IsMatch(IDs ?? "", @"^\s*\d+(\s*,\s*\d+)*\s*$")) return;
            Database conn = new Database();
            conn.GetData("DELETE FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [ID] in (" + IDs + ")");
            conn.Dispose();
        }

        /// <summary>
        /// 读取已经下载的数据
        /// </summary>
        /// <param name="AcqID">采集规则的ID</param>
        /// <returns></returns>
        public List<string> ReadDown(string AcqID)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@AcqID",AcqID,DbType.Int32),
			 };
            // Lists the IDs of downloaded rows as text, in ascending id order.
            DataTable dt = conn.GetData("SELECT [ID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [IsDown]=1 order by [id]", Parameters);
            conn.Dispose();
            List<string> list = new List<string>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(dr["ID"].ToString());
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 读取未导出
        /// </summary>
        /// <param name="AcqID">采集规则的ID </param>
        /// <returns></returns>
        public List<Model.Admin.System.Acquisition_Content> ReadNoExport(string AcqID)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@AcqID",AcqID,DbType.Int32),
			 };
            // Needs both IsDown = 1 and IsExport = 0, so an address shows up here only after it
            // has been marked downloaded. Only ID and SourceUrl are filled on each model, and the
            // other fields keep their defaults.
            DataTable dt = conn.GetData("SELECT [ID],[SourceUrl] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] Where [AcqID]=@AcqID and [IsDown]=1 and [IsExport]=0 order by [id]", Parameters);
            conn.Dispose();
            List<Model.Admin.System.Acquisition_Content> list = new List<Model.Admin.System.Acquisition_Content>();
            Model.Admin.System.Acquisition_Content _ACModel;
            foreach (DataRow dr in dt.Rows)
            {
                _ACModel = new Model.Admin.System.Acquisition_Content();
                _ACModel.ID = dr["ID"].ToString();
                _ACModel.SourceUrl = dr["SourceUrl"].ToString();
                list.Add(_ACModel);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 列表显示
        /// </summary>
        /// <param name="PageSize">每页显示的数量</param>
        /// <param name="AcqID">AcqID</param>
        /// <returns></returns>
        public string View(int PageSize ,string AcqID)
        {
            StringBuilder Str = new StringBuilder();
            DataTable dt = new DataTable();
            Base.Page.Dividepage fpage = new Base.Page.Dividepage();
            try
            {
                // A size of zero or below falls back to 15 rows per page.
                if (PageSize <= 0) PageSize = 15;
                fpage.PageSize = PageSize;
                // A left join keeps content rows whose plan row no longer exists, and their Title
                // comes back empty.
                fpage.TableName = "[" + TablePrefix.GetTableName("Sys_Acquisition_Content") + "] as a Left join [" + TablePrefix.GetTableName("Sys_Acquisition") + "] as b on a.[AcqID]=b.[ID]";
                fpage.OrderBy="order by a.[id] desc";
                fpage.Index="a.[id]";
                // SourceUrl and AddTime are not qualified with a or b. If the plan table ever gets
                // a column with either name, the reference becomes ambiguous.
                fpage.Field = "a.[Id],[SourceUrl],b.[Title],a.[IsDown],a.[IsExport],[AddTime]";
                // The plan filter is added only when fun.pnumeric accepts AcqID, and otherwise
                // rows of every plan are listed. AcqID is written straight into the filter text,
                // so this check has to stay in front of it.
                if (fun.pnumeric(AcqID))
                {
                    fpage.Filter = " a.[AcqID]=" + AcqID;
                }
                dt = fpage.getrows();
                // The JSON is built from the page number, the total row count and the page rows.
                Str.Append(Json.DataTable2Json(fpage.Page, fpage.TotalRow, dt));
            }
            catch (Exception ex)
            {
                // Failures are logged, and the method then returns an empty string.
                Error.WriteError(ex);
            }
            finally
            {
                // dt starts as an empty DataTable, so it can be disposed here even when getrows
                // failed.
                dt.Dispose();
                fpage.Dispose();
            }
            return Str.ToString();
        }
    }
}
