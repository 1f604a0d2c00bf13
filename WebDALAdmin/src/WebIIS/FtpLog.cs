/*
 * Writes, reads and removes FTP transfer log rows in Sys_WebIIS_FtpLog, with every field carried
 * as text in the model. Insert returns the new id, and Update can later fill in the outcome of
 * that entry by id, changing only ErrorMess, FtpContent and addTime. Each method opens and
 * disposes its own Database, so calls share no state. View returns one page of the log as JSON for
 * listing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Base.Conn;
using Base.Fun;
using DM=Web.Model.Admin.WebIIS;

namespace Web.DAL.Admin.WebIIS
{
    /// <summary>
    /// Admin.WebIIS.FtpLog 的摘要说明
    /// </summary>
    public class FtpLog
    {
        /// <summary>
        /// The new row's id comes back as text from GetNewID; that value is what Update expects in
        /// flModel.id.
        /// </summary>
        public string Insert(DM.FtpLog flModel)
        {
            using (Database dataBase = new Database())
            {
                global::System.Data.Common.DbParameter[] p ={
                   dataBase.CreateParameter("@IsDir",flModel.IsDir, DbType.Int32),
				   dataBase.CreateParameter("@IsCreate",flModel.IsCreate, DbType.Int32),
				   dataBase.CreateParameter("@Name",flModel.Name, DbType.String),
				   dataBase.CreateParameter("@ErrorMess",flModel.ErrorMess, DbType.String),
				   dataBase.CreateParameter("@FtpContent",flModel.FtpContent, DbType.String),
				   dataBase.CreateParameter("@addTime",flModel.addTime, DbType.DateTime)};
                return dataBase.GetNewID("INSERT INTO [Sys_WebIIS_FtpLog] ([IsDir],[IsCreate],[Name],[ErrorMess],[FtpContent],[addTime])VALUES (@IsDir,@IsCreate,@Name,@ErrorMess,@FtpContent,@addTime)", p).ToString();
            }
        }
        /// <summary>
        /// IsDir, IsCreate and Name stay as inserted. When the id matches no row, the statement
        /// changes nothing.
        /// </summary>
        public void Update(DM.FtpLog flModel)
        {
            using (Database dataBase = new Database())
            {
                global::System.Data.Common.DbParameter[] p ={
				   dataBase.CreateParameter("@ErrorMess",flModel.ErrorMess, DbType.String),
				   dataBase.CreateParameter("@FtpContent",flModel.FtpContent, DbType.String),
				   dataBase.CreateParameter("@addTime",flModel.addTime, DbType.DateTime),
				   dataBase.CreateParameter("@ID",flModel.id, DbType.Int32)};
                dataBase.ExeSql("Update [Sys_WebIIS_FtpLog] set [ErrorMess]=@ErrorMess,[FtpContent]=@FtpContent,[addTime]=@addTime Where [ID]=@ID", p).ToString();
            }
        }
        /// <summary>
        /// Returns an empty model rather than null both for a non-numeric ID and for a missing row,
        /// so callers cannot tell those cases apart; the id field is left unset either way.
        /// </summary>
        public DM.FtpLog Read(string ID)
        {
            // ID is spliced into the SQL, so only text passing fun.pnumeric goes on to the query.
            if (!fun.pnumeric(ID))
            {
                return new DM.FtpLog();
            }
            using (Database dataBase = new Database())
            {

                DataTable rdr = dataBase.GetData("Select [IsDir],[IsCreate],[Name],[ErrorMess],[FtpContent],[addTime] From [Sys_WebIIS_FtpLog] Where [ID]=" + ID);

                DM.FtpLog flM = new DM.FtpLog();
                if (rdr.Rows.Count > 0)
                {
                    flM.IsDir = rdr.Rows[0]["IsDir"].ToString();
                    flM.IsCreate = rdr.Rows[0]["IsCreate"].ToString();
                    flM.Name = rdr.Rows[0]["Name"].ToString();
                    flM.ErrorMess = rdr.Rows[0]["ErrorMess"].ToString();
                    flM.FtpContent = rdr.Rows[0]["FtpContent"].ToString();
                    flM.addTime = rdr.Rows[0]["addTime"].ToString();
                }
                return flM;
            }
        }
        /// <summary>
        /// Returns all rows, in no set order, with each column converted to text.
        /// </summary>
        public List<DM.FtpLog> ReadList()
        {
            using (Database dataBase = new Database())
            {
                DataTable dt = dataBase.GetData("Select [ID],[IsDir],[IsCreate],[Name],[ErrorMess],[FtpContent],[addTime] From [Sys_WebIIS_FtpLog]");
                List<DM.FtpLog> flMs = new List<DM.FtpLog>();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DM.FtpLog flM = new DM.FtpLog();
                    flM.id = dt.Rows[i]["ID"].ToString();
                    flM.IsDir = dt.Rows[i]["IsDir"].ToString();
                    flM.IsCreate = dt.Rows[i]["IsCreate"].ToString();
                    flM.Name = dt.Rows[i]["Name"].ToString();
                    flM.ErrorMess = dt.Rows[i]["ErrorMess"].ToString();
                    flM.FtpContent = dt.Rows[i]["FtpContent"].ToString();
                    flM.addTime = dt.Rows[i]["addTime"].ToString();
                    flMs.Add(flM);
                }
                return flMs;
            }
        }
        /// <summary>
        /// A single numeric ID is deleted directly. Otherwise ID must be a comma list whose every
        /// trimmed part passes fun.pnumeric, e.g. "3, 7" deletes two rows while "3,x" returns false
        /// without touching the table. The result is true only if at least one row was removed.
        /// </summary>
        public bool Delete(string ID)
        {
            using (Database dataBase = new Database())
            {
                int ret = 0;
                if (fun.pnumeric(ID))
                {
                    ret = dataBase.GetRowCount("DELETE FROM [Sys_WebIIS_FtpLog] WHERE [ID]=" + ID);
                }
                else
                {
                    foreach (string part in (ID ?? "").Split(','))
                    {
                        if (!fun.pnumeric(part.Trim()))
                        {
                            return false;
                        }
                    }
                    ret = dataBase.GetRowCount("DELETE FROM [Sys_WebIIS_FtpLog] WHERE [ID] in(" + ID + ")");
                }
                return ret > 0;
            }
        }
        /// <summary>
        /// Pages through the log newest first and returns Json.DataTable2Json output. An empty Name
        /// adds no filter; otherwise it matches anywhere in [Name] through a '%'-wrapped parameter.
        /// Name must not be null: the resulting exception, like any other, is logged and the method
        /// returns an empty string.
        /// </summary>
        public string View(int PageSize, string Name)
        {
            StringBuilder sJson = new StringBuilder();
            // Starts as an empty table so the Dispose in finally has an object even when getrows
            // never runs.
            DataTable dt = new DataTable();
            using (Base.Page.Dividepage DividepageM = new Base.Page.Dividepage())
            {
                try
                {
                    DividepageM.PageSize = PageSize;
                    DividepageM.TableName = "[" + TablePrefix.GetTableName("Sys_WebIIS_FtpLog") + "]";
                    DividepageM.OrderBy = "order by [id] desc";
                    DividepageM.Index = "[id]";
                    DividepageM.Field = "[Id],[IsDir],[IsCreate],[Name],[AddTime]";
                    if (Name.Length > 0)
                    {
                        DividepageM.CreateParameter("@Name", Name, DbType.String);
                        DividepageM.Filter = "[Name] like " + Base.DataBase.Difference.SplitJointString("", "'%'", "@Name", "'%'");
                    }
                    dt = DividepageM.getrows();
                    sJson.Append(Json.DataTable2Json(DividepageM.Page, DividepageM.TotalRow, dt));
                }
                catch(Exception ex) { Base.Error.Error.WriteError(ex); }
                finally { dt.Dispose(); }
            }
            return sJson.ToString();
        }
    }
}
