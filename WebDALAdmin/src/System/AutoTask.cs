/*
 * Stores and reads scheduled-task rows in the System_AutoTak table, whose real name each query
 * resolves through TablePrefix.GetTableName. A task is found either by ID or by the pair Type and
 * ClassID: types 0, 1, 4 and 5 are looked up with ClassID 0, while any other type is bound to a
 * class and its ClassID must pass fun.pnumeric. ReadRun picks the tasks that are due, SetRun marks
 * one as running or idle, and UpdateRunTime records when it last ran, so these three together move
 * a task through its schedule. View returns a paged JSON listing for the admin screen.
 */
using System;
using Base.Page;
using Base.Fun;
using Base.Error;
using Base.Cache;
using Base.Conn;
using Web.Model.Admin.System;
using Base.DataBase;

namespace Web.DAL.Admin.System
{

    /// <summary>
    /// 自动化管理
    /// </summary>
    public class AutoTask
    {
        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public int Insert(Model.Admin.System.AutoTask ATModel)
        {
            global::Base.Conn.Database Db = new global::Base.Conn.Database();
            // A new task starts with Run 0 and a null RunTime. ClassID goes through fun.IsZero
            // before it is bound as an integer.
            global::System.Data.Common.DbParameter[] parameters = {
				Db.CreateParameter("@Type", ATModel.Type, global::System.Data.DbType.Int32),
				Db.CreateParameter("@ClassID",fun.IsZero(ATModel.ClassID), global::System.Data.DbType.Int32),
				Db.CreateParameter("@Content", ATModel.Content, global::System.Data.DbType.String),
				Db.CreateParameter("@AutoTime", ATModel.AutoTime, global::System.Data.DbType.String),
				Db.CreateParameter("@Run", 0, global::System.Data.DbType.Int32),
				Db.CreateParameter("@RunTime", null, global::System.Data.DbType.DateTime)
			};
            // Types 0, 1, 4 and 5 need no class. For any other type, a ClassID that fails
            // fun.pnumeric makes the method return 0 without writing a row.
            switch (ATModel.Type)
            {
                case "0":
                case "1":
                case "4":
                case "5":

                    break;
                default:
                    if (!fun.pnumeric(ATModel.ClassID)) return 0;
                    break;
            }
            // Returns the number of inserted rows, 1 when the row is written.
            int rint = Db.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("System_AutoTak") + "] ([Type],[ClassID],[Content],[AutoTime],[Run],[RunTime])VALUES (@Type,@ClassID,@Content,@AutoTime,@Run,@RunTime)", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 编辑任务
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public int Update(Model.Admin.System.AutoTask ATModel)
        {
            Database Db = new Database();
            int rint = 0;
            global::System.Data.Common.DbParameter[] parameters;
            // With an ID that passes fun.pnumeric, the row is updated by ID; otherwise it is found
            // by Type and ClassID. Both branches change only Content and AutoTime, so Type,
            // ClassID, Run and RunTime are never edited here.
            if (fun.pnumeric(ATModel.ID))
            {
                parameters = new global::System.Data.Common.DbParameter[]{
					Db.CreateParameter("@Content", ATModel.Content, global::System.Data.DbType.String),
					Db.CreateParameter("@AutoTime", ATModel.AutoTime, global::System.Data.DbType.String),
					Db.CreateParameter("@ID", ATModel.ID, global::System.Data.DbType.Int32)
				};
                rint = Db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Content] = @Content,[AutoTime] = @AutoTime WHERE [ID]=@ID", parameters); 
            }
            else
            {
                parameters = new global::System.Data.Common.DbParameter[]{
					Db.CreateParameter("@Content", ATModel.Content, global::System.Data.DbType.String),
					Db.CreateParameter("@AutoTime", ATModel.AutoTime, global::System.Data.DbType.String),
					Db.CreateParameter("@Type", ATModel.Type, global::System.Data.DbType.Int32),
					Db.CreateParameter("@ClassID", fun.IsZero(ATModel.ClassID), global::System.Data.DbType.Int32)
				};
                // This is the same type rule as Insert: a class-bound type with a ClassID that
                // fails fun.pnumeric returns 0 and updates nothing.
                switch (ATModel.Type)
                {
                    case "0":
                    case "1":
                    case "4":
                    case "5":
                        break;
                    default:
                        if (!fun.pnumeric(ATModel.ClassID)) return 0;
                        break;
                } 
                // Every row sharing this Type and ClassID is updated, and the returned count
                // includes all of them.
                rint = Db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Content] = @Content,[AutoTime] = @AutoTime WHERE [Type]=@Type and [ClassID]=@ClassID", parameters);
            }
            Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 写入最后执行时间
        /// </summary>
        /// <param name="ATModel"></param>
        /// <param name="saved"></param>
        public void UpdateRunTime(Model.Admin.System.AutoTask ATModel, string saved)
        {
            string Cond = "";
            // The WHERE clause is built as text. It matches by ID, or by Type with ClassID 0 for
            // the class-free types, or by Type and ClassID otherwise. For example, Type "3" with
            // ClassID "12" gives Where [Type]=3 and [ClassID]=12.
            if (fun.pnumeric(ATModel.ID))
            {
                Cond = "where id=" + ATModel.ID;
            }
            else
            {
                switch (ATModel.Type)
                {
                    case "0":
                    case "1":
                    case "4":
                    case "5":
                        Cond = "Where [Type]=" + ATModel.Type + " and [ClassID]=0";
                        break;
                    default:
                        Cond = "Where [Type]=" + ATModel.Type + " and [ClassID]=" + ATModel.ClassID;
                        // For class-bound types, the method returns without writing when ClassID
                        // or Type fails fun.pnumeric, even though Cond was already assigned.
                        if (!fun.pnumeric(ATModel.ClassID)) return;
                        if (string.IsNullOrEmpty(ATModel.Type) || !fun.pnumeric(ATModel.Type)) return;
                        break;
                }
            }
            if (!string.IsNullOrEmpty(Cond))
            {
                Database Db = new Database();
                // saved becomes the new RunTime only when it is non-empty and passes fun.IsDate.
                // Any other value sets RunTime to null.
                if (!string.IsNullOrEmpty(saved) && fun.IsDate(saved))
                { 
                    Db.ExeSql("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [RunTime] = @RunTime " + Cond,
                        Db.CreateParameter("@RunTime", saved, global::System.Data.DbType.DateTime));
                }
                else
                { 
                    Db.ExeSql("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [RunTime] = @RunTime " + Cond,
                        Db.CreateParameter("@RunTime", null, global::System.Data.DbType.DateTime));
                }
                Db.Dispose();
            }
        }
        /// <summary>
        /// 读取当前实体
        /// </summary>
        /// <param name="ATModel"></param>
        /// <returns></returns>
        public Model.Admin.System.AutoTask Read(Model.Admin.System.AutoTask ATModel)
        {
            Database Db = new Database();
            string Cond = "";
            // Read uses the same lookup as UpdateRunTime. When validation fails or no row matches,
            // the caller's own model object comes back unchanged rather than null.
            if (fun.pnumeric(ATModel.ID))
            {
                Cond = "where id=" + ATModel.ID;
            }
            else
            {
                switch (ATModel.Type)
                {
                    case "0":
                    case "1":
                    case "4":
                    case "5":
                        Cond = "Where [Type]=" + ATModel.Type + " and [ClassID]=0";
                        break;
                    default:
                        Cond = "Where [Type]=" + ATModel.Type + " and [ClassID]=" + ATModel.ClassID;
                        if (!fun.pnumeric(ATModel.ClassID)) return ATModel;
                        if (string.IsNullOrEmpty(ATModel.Type) || !fun.pnumeric(ATModel.Type)) return ATModel;
                        break;
                }
            }
            if (!string.IsNullOrEmpty(Cond))
            {
                global::System.Data.DataTable rs = Db.GetData("SELECT [ID],[Type],[ClassID],[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] " + Cond);
                if (rs.Rows.Count > 0)
                {
                    // Only the first matching row is used. It produces a fresh model object, and
                    // the passed one is not filled in.
                    ATModel = DataRowToModel(rs.Rows[0]);
                }
                rs.Dispose();
            }
            Db.Dispose();
            return ATModel;
        }
        /// <summary>
        /// 读取需要执行的任务列表
        /// </summary>
        /// <returns></returns>
        public global::System.Collections.Generic.List<Model.Admin.System.AutoTask> ReadRun()
        {
            Database Db = new Database();
            // Two kinds of task are selected. Idle tasks (Run 0) qualify when RunTime passes the
            // null test built by Difference.Ntext_IsNull and its day difference to the current
            // time is above 0. Tasks still marked running (Run 1) qualify when the hour difference
            // exceeds 12, so a run left stuck is picked up again. For example, Run 1 with RunTime
            // 13 hours ago is returned; Run 1 at 5 hours ago is not.
            global::System.Data.DataTable rs = Db.GetData("SELECT [ID],[Type],[ClassID],[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] where ([RUN]=0 and " + Difference.Ntext_IsNull("VelbeVio", "[RunTime]", false) + " and " + Difference.Time_GetDatediff("VelbeVio", Difference.Time_DateDiffParameter.dd, "[RunTime]", "@RunTime") + ">0) or ([Run]=1 and " + Difference.Ntext_IsNull("VelbeVio", "[RunTime]", false) + " and " + Difference.Time_GetDatediff("VelbeVio", Difference.Time_DateDiffParameter.hh, "[RunTime]", "@RunTime") + ">12)",
                Db.CreateParameter("@RunTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), global::System.Data.DbType.DateTime));
            // The DataTable is already filled, so the connection can be released before the rows
            // are read.
            Db.Dispose();
            global::System.Collections.Generic.List<Model.Admin.System.AutoTask> lists = new global::System.Collections.Generic.List<Model.Admin.System.AutoTask>();
            foreach (global::System.Data.DataRow rsdr in rs.Rows)
            {
                lists.Add(DataRowToModel(rsdr));
            }
            rs.Dispose();
            return lists;
        }
        /// <summary>
        /// 设置任务是否在执行
        /// </summary>
        /// <param name="ID">任务ID</param>
        /// <param name="Run">状态：0未执行 1执行中</param>
        /// <returns></returns>
        public int SetRun(string ID, string Run)
        {
            // Run (0 idle, 1 running) and ID arrive as strings and are bound as Int32. Returns the
            // rows changed, 0 when no task has that ID.
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
				Db.CreateParameter("@Run", Run, global::System.Data.DbType.Int32),
				Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)
			};
            int rint = Db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("System_AutoTak") + "] SET [Run] = @Run WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public int Delete(int Type, string ClassID)
        {
            Database Db = new Database();
            // The stored type is the given Type plus 2, so Delete(1, "7") removes rows with Type 3
            // and ClassID 7.
            global::System.Data.Common.DbParameter[] parameters = {
				Db.CreateParameter("@Type", Type + 2, global::System.Data.DbType.Int32),
				Db.CreateParameter("@ClassID", ClassID, global::System.Data.DbType.Int32)
			};
            int rint = Db.GetRowCount("Delete From [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [Type]=@Type and [ClassID]=@ClassID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 删除任务
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Delete(string ID)
        {
            // Removes one task by ID and returns the number of deleted rows.
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
				Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)
			};
            int rint = Db.GetRowCount("Delete From [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 拷贝栏目任务到目标栏目
        /// </summary>
        /// <param name="Type">任务类型</param>
        /// <param name="ClassID">原栏目ID</param>
        /// <param name="ToClassID">目标栏目ID</param>
        /// <returns></returns>
        public void CopyCategorySpecialAutoTask(int Type, string ClassID, string ToClassID)
        {
            Database Db = new Database();
            // This uses the same Type plus 2 offset as Delete. Each matching row is duplicated
            // under ToClassID with its Content, AutoTime, Run and RunTime, so a copy of a task
            // marked running is marked running too.
            global::System.Data.Common.DbParameter[] parameters = {
				Db.CreateParameter("@ToClassID", ToClassID, global::System.Data.DbType.Int32),
				Db.CreateParameter("@Type", Type + 2, global::System.Data.DbType.Int32),
				Db.CreateParameter("@ClassID", ClassID, global::System.Data.DbType.Int32)
			};
            Db.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("System_AutoTak") + "]([Type],[ClassID],[Content],[AutoTime],[Run],[RunTime]) SELECT [Type],@ToClassID,[Content],[AutoTime],[Run],[RunTime] FROM [" + TablePrefix.GetTableName("System_AutoTak") + "] Where [Type]=@Type and [ClassID]=@ClassID", parameters);
            Db.Dispose();
        }
        /// <summary>
        /// 自动任务管理数据_JSON
        /// </summary>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public string View(int PageSize, string ClassName, Json.ColumnsType ShowPageListsColumns)
        {
            string rval = "";
            global::System.Data.DataTable rs = new global::System.Data.DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                // A PageSize of zero or below falls back to 15 rows per page.
                if (PageSize <= 0) PageSize = 15;
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("System_AutoTak") + "]";
                dp.OrderBy = "order by [Type],[id] desc";
                dp.Index = "[id]";
                dp.Field = "[Id],[Type],[ClassID],[Run],[RunTime]";
                // An empty ClassName lists every task. Otherwise only tasks whose ClassID belongs
                // to a Category, or a Special, whose name contains the text are listed, with
                // single quotes doubled before they go into the LIKE pattern. A null ClassName
                // throws here; the catch logs it and the result stays empty.
                if (ClassName.Length > 0) dp.Filter = "[ClassID] in(select [ClassID] From [Category] Where [ClassName] like '%" + ClassName.Replace("'", "''") + "%') or [ClassID] in(select [SpecialID] From [Special] Where [SpecialName] like '%" + ClassName.Replace("'", "''") + "%')";
                rs = dp.getrows();
                rval = Json.DataTable2Json(dp.Page, dp.TotalRow, rs, ShowPageListsColumns);
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { rs.Dispose(); dp.Dispose(); }
            // Returns an empty string when paging or JSON conversion fails, since the exception is
            // only logged.
            return rval;
        }
        /// <summary>
        /// Copies every column as a string; a database null becomes an empty string through
        /// DBNull.ToString.
        /// </summary>
        private Model.Admin.System.AutoTask DataRowToModel(global::System.Data.DataRow dr)
        {
            Web.Model.Admin.System.AutoTask AutoTaskModel = new Model.Admin.System.AutoTask();
            AutoTaskModel.ID = dr["ID"].ToString();
            AutoTaskModel.Type = dr["Type"].ToString();
            AutoTaskModel.ClassID = dr["ClassID"].ToString();
            AutoTaskModel.Content = dr["Content"].ToString();
            AutoTaskModel.AutoTime = dr["AutoTime"].ToString();
            AutoTaskModel.Run = dr["Run"].ToString();
            AutoTaskModel.RunTime = dr["RunTime"].ToString();
            return AutoTaskModel;
        }
    }
}
