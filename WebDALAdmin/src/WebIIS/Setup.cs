/*
 * Keeps the WebIIS_Setup settings: user name, password, domain, IsCreate flag and PostValue. Read
 * takes the first row returned and Update rewrites every row, so both treat the table as one
 * settings row, which only Insert can create.
 */
using System;

using DM=Web.Model.Admin.WebIIS;
using DataBase=Base.Conn.Database;
using System.Data;
using Base.Fun;
using Base.Conn;
using Web.DAL;

namespace Web.DAL.Admin.WebIIS
{
    /// <summary>
    /// Admin.WebIIS.Setup 的摘要说明
    /// </summary>
    public class Setup
    {
        /// <summary>
        /// No WHERE clause: every row gets these values. The return value is the affected count, so
        /// 0 means the table is still empty and Insert is needed to create the row.
        /// </summary>
        public int Update(DM.Setup SetupModel)
        {
            using (DataBase dataBase = new DataBase())
            {
                global::System.Data.Common.DbParameter[] p ={
				   dataBase.CreateParameter("@UserName",SetupModel.UserName, DbType.String),
				   dataBase.CreateParameter("@UserPassWord",SetupModel.UserPassWord, DbType.String),
				   dataBase.CreateParameter("@Domain",SetupModel.DoMain, DbType.String),
				   dataBase.CreateParameter("@IsCreate",SetupModel.IsCreate, DbType.Int32),
                    dataBase.CreateParameter("@PostValue",SetupModel.PostValue, DbType.String)
								 };
                string sqlStr = "UPDATE ["+TablePrefix.GetTableName("WebIIS_Setup") + "] SET [UserName] = @UserName,[UserPassWord] =@UserPassWord,[Domain] =@Domain,[IsCreate] = @IsCreate,[PostValue]=@PostValue";
                int ret = dataBase.GetRowCount(sqlStr, p);
                return ret;
            }
        }
        /// <summary>
        /// Adds a row unconditionally; calling it when a row already exists leaves two, and Read
        /// uses whichever comes back first.
        /// </summary>
        public void Insert(DM.Setup SetupModel)
        {
            using (DataBase dataBase = new DataBase())
            {
                global::System.Data.Common.DbParameter[] p ={
				   dataBase.CreateParameter("@UserName",SetupModel.UserName, DbType.String),
				   dataBase.CreateParameter("@UserPassWord",SetupModel.UserPassWord, DbType.String),
				   dataBase.CreateParameter("@Domain",SetupModel.DoMain, DbType.String),
				   dataBase.CreateParameter("@IsCreate",SetupModel.IsCreate, DbType.Int32),
                    dataBase.CreateParameter("@PostValue",SetupModel.PostValue, DbType.String)};
                dataBase.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("WebIIS_Setup") + "]([UserName],[UserPassWord],[Domain],[IsCreate],[PostValue]) VALUES(@UserName,@UserPassWord,@Domain,@IsCreate,@PostValue)", p);
            }
        }
		/// <summary>
		/// Values are taken by position, matching the select list order. With no row the model
		/// keeps its defaults; any exception is logged and the partly filled model is still
		/// returned.
		/// </summary>
		public DM.Setup Read()
		{
            DM.Setup setupM = new DM.Setup();
            using (DataBase dataBase = new DataBase())
            {
                DataTable oddr = new DataTable();
                try
                {
                    oddr = dataBase.GetData("Select [UserName],[UserPassWord],[DoMain],[IsCreate],[PostValue] From [" + TablePrefix.GetTableName("WebIIS_Setup") + "]");
                    if (oddr.Rows.Count > 0)
                    {
                        setupM.UserName = oddr.Rows[0][0].ToString();
                        setupM.UserPassWord = oddr.Rows[0][1].ToString();
                        setupM.DoMain = oddr.Rows[0][2].ToString();
                        setupM.IsCreate = oddr.Rows[0][3].ToString();
                        setupM.PostValue = oddr.Rows[0][4].ToString();
                        // A PostValue that fails fun.pnumeric is replaced by "80"; this check runs
                        // only when a row was found.
                        if (!fun.pnumeric(setupM.PostValue))
                        {
                            setupM.PostValue = "80";
                        }
                    }
                }
                catch (Exception ex) { Base.Error.Error.WriteError(ex); }
                finally { oddr.Dispose(); }
                return setupM;
            }
		}
    }
}
