/*
 * Stores, edits and reads content pages in the prefixed Manager_Page table, and converts them to
 * and from model objects. Each method opens its own Database, runs one statement and disposes it
 * before returning, so no connection or state is shared between calls. The table name always comes
 * from TablePrefix.GetTableName, and values go in as typed parameters except where View(string)
 * embeds a parsed integer. Export lists carry only ID and Title, while the XML import and the
 * single-page View also fill Content.
 */
using System.Collections.Generic;
using System.Text;
using Base.Conn;
using Base.Error;
using Base.Page;
using System.Data;
using System.Data.Common;
using Web.Model.Admin.Manager;
using System;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 数据访问类:Manager_Page
    /// </summary>
    public class Page
    {
        #region  INSERT UPDATE DELETE
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="PageModel">模型层实体类</param>
        /// <returns>返回PageModel</returns>
        public Web.Model.Admin.Manager.Page Insert(Web.Model.Admin.Manager.Page PageModel)
        {

            // A new Database per call means callers need no setup, and Insert, Update and Delete
            // can be called in any order.
            Database MyDatabase = new Database();
            try
            {

            string InsertSql = "INSERT INTO [" + TablePrefix.GetTableName("Manager_Page") + "]([Title],[Content]) VALUES (@Title,@Content)";

            DbParameter[] parameters = 
            {	
				MyDatabase.CreateParameter("@Title",PageModel.Title,DbType.String),
				MyDatabase.CreateParameter("@Content",PageModel.Content,DbType.String)
				};
            // The model's ID is taken from GetNewID's return value, turned into a string, and the
            // same object is handed back to the caller.
            PageModel.ID = MyDatabase.GetNewID(InsertSql, parameters).ToString();

            }
            finally
            {
                MyDatabase.Dispose();
            }
            return PageModel;
        }


        /// <summary>
        /// 修改实体类
        /// </summary>
        /// <returns>返回影响行数</returns>
        public int Update(Web.Model.Admin.Manager.Page PageModel)
        {
            Database MyDatabase = new Database();
            try
            {


            // Only Title and Content change; ModiCssTime is written separately by UpdateCssTime,
            // so saving text leaves the stylesheet time as it was.
            string UpDateSql = "UPDATE [" + TablePrefix.GetTableName("Manager_Page") + "] SET [Title] = @Title,[Content] = @Content WHERE [ID]=@ID";

            DbParameter[] parameters = 
            {	
				MyDatabase.CreateParameter("@Title",PageModel.Title,DbType.String),
				MyDatabase.CreateParameter("@Content",PageModel.Content,DbType.String),
				MyDatabase.CreateParameter("@ID",PageModel.ID,DbType.Int32)
				};
            // The caller gets the affected-row count, so 0 means no page had that ID.
            int RetVal = MyDatabase.GetRowCount(UpDateSql, parameters);
            return RetVal;
            }
            finally
            {
                MyDatabase.Dispose();
            }

        }

        /// <summary>
        /// 删除指定Id
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>返回影响行数</returns>
        public int Delete(string id)
        {
            Database MyDatabase = new Database();
            try
            {

            // The string id is sent as an Int32 parameter, so the text has to hold a whole number.
            string DeleteSql = "DELETE FROM [" + TablePrefix.GetTableName("Manager_Page") + "] WHERE [ID]=@ID";
            DbParameter[] parameters = 
            {
				MyDatabase.CreateParameter("@ID",id,DbType.Int32)
				};
            int RetVal = MyDatabase.GetRowCount(DeleteSql, parameters);
            return RetVal;
            }
            finally
            {
                MyDatabase.Dispose();
            }
        }
        #endregion

        #region updatecss
        public void UpdateCssTime(string id)
        {
            Database MyDatabase = new Database();
            try
            {
            // The server's local time is formatted to whole seconds and sent as a DateTime
            // parameter, so fractions of a second are dropped.
            MyDatabase.ExeSql("UPDATE [" + TablePrefix.GetTableName("Manager_Page") + "] SET [ModiCssTime]=@ModiCssTime Where [ID]=@ID",
                MyDatabase.CreateParameter("@ModiCssTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
                MyDatabase.CreateParameter("@ID", id, DbType.Int32)
                );
            }
            finally
            {
                MyDatabase.Dispose();
            }
        }
        #endregion

        #region view
        /// <summary>
        /// 页面信息列表
        /// </summary>
        /// <returns>json数据</returns>
        public string View(int PageSize)
        {
            StringBuilder Json = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage MyObj = new Dividepage();
            try
            {
                // A page size of zero or below falls back to 15; for example, View(0) and View(-3)
                // both ask Dividepage for 15 rows a page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                MyObj.PageSize = PageSize;
                MyObj.TableName = "[" + TablePrefix.GetTableName("Manager_Page") + "]";
                MyObj.OrderBy = "order by [ID]";
                MyObj.Index = "[ID]";
                // Only ID and Title are listed, so the JSON never carries page bodies.
                MyObj.Field = "[ID],[Title]";
                MyObj.Filter = "";
                // getrows must run before MyObj.Page and TotalRow are read on the next line,
                // because they are read alongside its result.
                dt = MyObj.getrows();
                Json.Append(Base.Conn.Json.DataTable2Json(MyObj.Page, MyObj.TotalRow, dt, null));
            }
            catch (Exception Ex)
            {
                // On any failure the error is logged and the builder stays empty, so the caller
                // gets an empty string instead of an exception.
                Error.WriteError(Ex);
            }
            finally
            {
                dt.Dispose();
                MyObj.Dispose();
            }
            return Json.ToString();
        }

        /// <summary>
        /// 页面导出列表
        /// </summary>
        /// <returns>model列表</returns>
        public List<Web.Model.Admin.Manager.Page> ReadList()
        {

            Database MyDatabase = new Database();
            DataTable dt;
            try
            {
            // Content is not selected, so exported models have Content left at its default.
            dt = MyDatabase.GetData("SELECT [ID],[Title] FROM [" + TablePrefix.GetTableName("Manager_Page") + "] Order by [Id]");
            }
            finally
            {
                MyDatabase.Dispose();
            }
            List<Web.Model.Admin.Manager.Page> list = new List<Web.Model.Admin.Manager.Page>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Manager.Page PageModel = new Web.Model.Admin.Manager.Page();
                PageModel.ID = dr["ID"].ToString();
                PageModel.Title = dr["Title"].ToString();
                list.Add(PageModel);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 导入表中的文件到model
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Page> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Manager.Page> list = new List<Web.Model.Admin.Manager.Page>();
            DataTable dt = new DataTable();
            // The schema is loaded before the data so the columns and their types are defined
            // before the XML rows fill them.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {

                Dictionary<string, string> ColumnNames = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Keys are lowercased so the checks below find a column whatever its case; two
                    // columns whose names differ only by case make Add throw.
                    ColumnNames.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }

                foreach (DataRow dr in dt.Rows)
                {
                    Web.Model.Admin.Manager.Page PageModel = new Web.Model.Admin.Manager.Page();
                    // A missing column leaves that property at its default instead of failing;
                    // DataRow lookup by name ignores case when there is no exact match, so "ID"
                    // also finds "id".
                    if (ColumnNames.ContainsKey("id"))
                    {
                        PageModel.ID = dr["ID"].ToString();
                    }
                    if (ColumnNames.ContainsKey("title"))
                    {
                        PageModel.Title = dr["Title"].ToString();
                    }
                    if (ColumnNames.ContainsKey("content"))
                    {
                        PageModel.Content = dr["Content"].ToString();
                    }
                    list.Add(PageModel);
                }
            }
            dt.Dispose();
            return list;
        }


        /// <summary>
        /// 页面model
        /// </summary>
        /// <returns>model</returns>
        public Web.Model.Admin.Manager.Page View(string id)
        {

            Web.Model.Admin.Manager.Page PageModel = new Web.Model.Admin.Manager.Page();
            Database MyDatabase = new Database();
            DataTable dt = new DataTable();
            try
            {
                // int.Parse throws on text that is not a number, and the catch logs it, so that
                // request returns an empty model.
                dt = MyDatabase.GetData("SELECT [ID],[Title],[Content] FROM [" + TablePrefix.GetTableName("Manager_Page") + "] Where [ID]=" + int.Parse(id));

                // When no row matches, the fresh model comes back with default fields, so callers
                // must tell a missing page apart by its empty ID.
                if (dt.Rows.Count > 0)
                {
                    PageModel.ID = dt.Rows[0]["ID"].ToString();
                    PageModel.Title = dt.Rows[0]["Title"].ToString();
                    PageModel.Content = dt.Rows[0]["Content"].ToString();
                }


            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                MyDatabase.Dispose();

            }

            return PageModel;
        }
        #endregion

    }
}
