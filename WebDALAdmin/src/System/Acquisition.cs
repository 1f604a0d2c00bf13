/*
 * Reads and writes collection plans in the prefixed Sys_Acquisition table. Each public method
 * opens its own Database, runs one statement and disposes the connection before returning, so
 * calls share no connection or state. Insert and Update write the plan's descriptive fields. The
 * Export rule text and the LastTime stamp change only through SetExport and SetLastTime. ReadOne
 * and GetExport read a plan back by its numeric ID, Delete removes the plan row, and View returns
 * a paged JSON list joined with the task table.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Error;
using Web.Model.Admin.System;

namespace Web.DAL.Admin.System
{
    public class Acquisition
    {
        /// <summary>
        /// 添加采集计划
        /// </summary>
        /// <param name="AcModel">实体类</param>
        /// <returns></returns>
        public Model.Admin.System.Acquisition Insert(Model.Admin.System.Acquisition AcModel)
        {
            Database conn = new Database();
            try
            {

            // LastTime is sent as null, so a new plan starts with no recorded time until
            // SetLastTime fills it in.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@Title",AcModel.Title,DbType.String),
				conn.CreateParameter("@DoMainCode",AcModel.DoMainCode,DbType.String),
				conn.CreateParameter("@Url",AcModel.Url,DbType.String),
				conn.CreateParameter("@IsDirectLink",AcModel.IsDirectLink,DbType.Int32),
				conn.CreateParameter("@LinkUrl",AcModel.LinkUrl,DbType.String),
                conn.CreateParameter("@Content",AcModel.Content,DbType.String),
                conn.CreateParameter("@OrderBy",AcModel.OrderBy,DbType.Int32),
                conn.CreateParameter("@LastTime",null,DbType.DateTime)
			 };

            string sql = "INSERT INTO [" + TablePrefix.GetTableName("Sys_Acquisition") + "]([Title],[DoMainCode],[Url],[IsDirectLink],[LinkUrl],[Content],[OrderBy],[LastTime])VALUES (@Title,@DoMainCode,@Url,@IsDirectLink,@LinkUrl,@Content,@OrderBy,@LastTime)";

            // GetNewID runs the insert, and its result, turned into text, becomes the model's ID.
            // The same object is returned carrying its new key.
            AcModel.ID = conn.GetNewID(sql, Parameters).ToString ();
            }
            finally
            {
                conn.Dispose();
            }

            return AcModel;
        }
        /// <summary>
        /// 更新采集计划
        /// </summary>
        /// <param name="AcModel">实体类</param>
        /// <returns></returns>
        public int Update(Model.Admin.System.Acquisition AcModel)
        {
            Database conn = new Database();
            try
            {

            // ID is bound as an Int32 from the model's text ID. Export and LastTime are left out
            // of the SET list, so an update keeps the stored rule text and time.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@Title",AcModel.Title,DbType.String),
				conn.CreateParameter("@DoMainCode",AcModel.DoMainCode,DbType.String),
				conn.CreateParameter("@Url",AcModel.Url,DbType.String),
				conn.CreateParameter("@IsDirectLink",AcModel.IsDirectLink,DbType.Int32),
				conn.CreateParameter("@LinkUrl",AcModel.LinkUrl,DbType.String),
                conn.CreateParameter("@Content",AcModel.Content,DbType.String),
                conn.CreateParameter("@OrderBy",AcModel.OrderBy,DbType.Int32),
                conn.CreateParameter("@ID",AcModel.ID,DbType.Int32)
			 };

            int count = conn.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Acquisition") + "] SET [Title] = @Title,[DoMainCode] = @DoMainCode,[Url] = @Url,[IsDirectLink] = @IsDirectLink,[LinkUrl] = @LinkUrl,[Content] = @Content,[OrderBy]=@OrderBy WHERE [ID]=@ID", Parameters);

            return count;
            }
            finally
            {
                conn.Dispose();
            }
        }

        /// <summary>
        /// 读取采集计划实体类
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public Model.Admin.System.Acquisition ReadOne(string ID)
        {
            Model.Admin.System.Acquisition _AcModel = null;

            Database conn = new Database();
            try
            {
            DbParameter[] Parameters = { 
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };

            DataTable dt = conn.GetData("SELECT [ID],[Title],[DoMainCode],[Url],[IsDirectLink],[LinkUrl],[Content],[Export],[OrderBy],[LastTime] FROM [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Where [ID]=@ID", Parameters);
            // When no row matches, the result stays null, and callers have to check for that
            // before use.
            if (dt.Rows.Count > 0)
            {
                _AcModel = new Model.Admin.System.Acquisition();

                _AcModel.ID = dt.Rows[0]["ID"].ToString();
                _AcModel.Title = dt.Rows[0]["Title"].ToString();
                _AcModel.DoMainCode=dt.Rows[0]["DoMainCode"].ToString();
                _AcModel.Url = dt.Rows[0]["Url"].ToString();
                // IsDirectLink and OrderBy are passed through fun.IsZero on their text form. Every
                // other column is kept as plain text, so a NULL LastTime or Export becomes an
                // empty string through DBNull.ToString.
                _AcModel.IsDirectLink = fun.IsZero(dt.Rows[0]["IsDirectLink"].ToString());
                _AcModel.LinkUrl = dt.Rows[0]["LinkUrl"].ToString();
                _AcModel.Content = dt.Rows[0]["Content"].ToString();
                _AcModel.Export = dt.Rows[0]["Export"].ToString();
                _AcModel.OrderBy = fun.IsZero(dt.Rows[0]["OrderBy"].ToString());
                _AcModel.LastTime = dt.Rows[0]["LastTime"].ToString();
            }
            }
            finally
            {
                conn.Dispose();
            }
            return _AcModel;
        }

        /// <summary>
        /// 修改采集规则
        /// </summary>
        /// <param name="ID">需要修改的采集规则ID</param>
        /// <param name="Export">导出规则</param>
        public void SetExport(string ID, string Export)
        {
            Database conn = new Database();
            try
            {
            DbParameter[] Parameters = { 
				conn.CreateParameter("@Export",Export,DbType.String),
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            // Writes only the Export column of the one plan and leaves its other fields as they
            // are.
            conn.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Set [Export]=@Export Where [ID]=@ID",Parameters);
            }
            finally
            {
                conn.Dispose();
            }
        }

        /// <summary>
        /// 获取采集规则的正则表达式
        /// </summary>
        /// <param name="ID">获取的ID</param>
        /// <returns></returns>
        public string GetExport(string ID)
        {
            Database conn = new Database();
            try
            {
            DbParameter[] Parameters = { 
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            // Reads the single Export value for the plan and returns it as text.
            string _Export=conn.GetValue("Select [Export] From [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Where [ID]=@ID", Parameters).ToString();
            return _Export;
            }
            finally
            {
                conn.Dispose();
            }
        }

        /// <summary>
        /// 删除采集计划
        /// </summary>
        /// <param name="id">需要删除的ID</param>
        /// <returns>返回值大于0表示删除成功,0表示删除失败</returns>
        public int Delete(string id)
        {
            Database conn = new Database();
            try
            {
            DbParameter[] Parameters = { 
				conn.CreateParameter("@ID",id,DbType.Int32)
			 };
            // Removes only the plan row. Collected addresses that point to it through AcqID are
            // deleted separately with Acquisition_Content.DeleteOnAcqID.
            int count = conn.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Sys_Acquisition") + "] WHERE [ID]=@ID", Parameters);
            return count;
            }
            finally
            {
                conn.Dispose();
            }
        }

        /// <summary>
        /// 设置规则的最后修改时间
        /// </summary>
        /// <param name="ID">修改的ID</param>
        public void SetLastTime(string ID)
        {
            Database conn = new Database();
            try
            {
            // The current local time is formatted to whole seconds before it is bound as a
            // DateTime, so fractions of a second are dropped.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@LastTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            conn.ExeSql("Update [" + TablePrefix.GetTableName("Sys_Acquisition") + "] Set [LastTime]=@LastTime Where [ID]=@ID", Parameters);
            }
            finally
            {
                conn.Dispose();
            }
        }

        /// <summary>
        /// 列表查询
        /// </summary>
        /// <param name="PageSize">每页数量</param>
        /// <returns></returns>
        public string View(int PageSize)
        {
            string Str = "";
            DataTable dt = new DataTable();
            Base.Page.Dividepage fpage = new Base.Page.Dividepage();
            try
            {
                // A size of zero or below falls back to 15, so View(0) or View(-3) lists 15 plans
                // per page.
                if (PageSize <= 0) PageSize = 15;
                fpage.PageSize = PageSize;
                // The Type = 10 test sits in the ON clause, so a plan with no matching task row is
                // still listed, with RunTime empty. Moving the test into a WHERE would drop such
                // plans.
                fpage.TableName = "[" + TablePrefix.GetTableName("Sys_Acquisition") + "] as a Left join [" + TablePrefix.GetTableName("System_AutoTak") + "] as b on (b.[Type]=10 and a.[ID]=b.[ClassID])";
                fpage.OrderBy = "order by a.[id] desc";
                fpage.Index = "a.[id]";
                fpage.Field = "a.[Id],a.[Title],a.[Url],a.[OrderBy],a.[DoMainCode],a.[LastTime],b.[RunTime],a.[Content]";
                dt = fpage.getrows();
                // The JSON is built from the current page number, the total row count and this
                // page's rows.
                Str = Json.DataTable2Json(fpage.Page, fpage.TotalRow, dt);
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the method returns an empty string instead of
                // throwing.
                Error.WriteError(ex);
            }
            finally
            {
                // dt starts as an empty DataTable, so disposing it here still works when getrows
                // threw before assigning it.
                dt.Dispose();
                fpage.Dispose();
            }
            return Str;
        }

    }

}
