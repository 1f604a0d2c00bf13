/*
 * Stores, finds and removes installed plug-in records in the prefixed Plus_Management table. Every
 * method opens its own Database and disposes it before returning. Add, UpdateVerSion, both View
 * overloads, isexist and Del catch exceptions, pass them to Error.WriteError and fall back to a
 * default result. ExistPlusID, GetFileCall and ReadList have no catch, so their database errors
 * reach the caller. Add and Del write a log entry only after the database reports a new ID or an
 * affected row.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Error;
using Base.Page;
using Base.Log;
using Web.Model.Admin.Plus;
namespace Web.DAL.Admin.Plus
{
    /// <summary>
    /// 数据访问类:Management
    /// </summary>
    public class Management
    {
        /// <summary>
        /// 增加管理记录
        /// </summary>
        public void Add(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            Database data = new Database();
            // AddTime comes from the local clock at call time, not from the model. JsAuto is
            // passed through fun.IsZero before it is bound as an Int32.
            DbParameter[] param ={
                data.CreateParameter("@Title",PlusModel.Title,DbType.String),
				data.CreateParameter("@Content",PlusModel.Content,DbType.String),
					data.CreateParameter("@PlusID",PlusModel.PlusID,DbType.String),
					data.CreateParameter("@Path",PlusModel.Path,DbType.String),
					data.CreateParameter("@Version",PlusModel.Version,DbType.String),
                    data.CreateParameter("@AddTime",(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
                      data.CreateParameter("@jsAuto",fun.IsZero(PlusModel.JsAuto),DbType.Int32),data.CreateParameter("@FieldCall",PlusModel.FieldCall,DbType.String)

					        };
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("Plus_Management") + "]([Title],[Content],[PlusID],[Path],[Version],[AddTime],[jsAuto],[FieldCall]) VALUES(@Title,@Content,@PlusID,@Path,@Version,@AddTime,@jsAuto,@FieldCall)";
            try
            {
                //添加记录
                PlusModel.ID = data.GetNewID(sql, param).ToString();
                // The model is passed by ref, so the caller sees the new ID. Logging happens only
                // when fun.pnumeric accepts that ID.
                if (fun.pnumeric(PlusModel.ID))
                {
                    //记入日志
                    Log.Add(1, TablePrefix.GetTableName("Plus_Management"));
                }
            }
            catch (Exception ex)
            {
                // The exception is recorded and not rethrown. If GetNewID throws, the model's ID
                // keeps its old value, and that is the caller's only sign of failure.
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
        }

        /// <summary>
        /// 更改版本
        /// </summary>
        public void UpdateVerSion(Web.Model.Admin.Plus.Management PlusModel)
        {
            Database data = new Database();
            DbParameter[] param ={
                 data.CreateParameter("@Title",PlusModel.Title,DbType.String),
				 data.CreateParameter("@Content",PlusModel.Content,DbType.String),
				 data.CreateParameter("@JsAuto",fun.IsZero(PlusModel.JsAuto),DbType.Int32),
				 data.CreateParameter("@Version",PlusModel.Version,DbType.String),data.CreateParameter("@FieldCall",PlusModel.FieldCall,DbType.String),
			 data.CreateParameter("@ID",PlusModel.ID,DbType.Int32)};
            // Path, PlusID and AddTime are left as they are. An ID that matches no row changes
            // nothing.
            string sql = "UPDATE [" + TablePrefix.GetTableName("Plus_Management") + "] SET [Title] = @Title,[Content] = @Content,[JsAuto] = @JsAuto,[Version] = @Version,[FieldCall]=@FieldCall WHERE id=@ID";
            try
            {
                //修改记录
                data.ExeSql(sql, param);
            }
            catch (Exception ex)
            {
                // The error is swallowed, so the caller cannot tell a failed update from a
                // successful one.
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
        }
        /// <summary>
        /// 分页查看
        /// </summary>
        public string View(int PageSize, string Title)
        {
            // Returns the JSON text from Json.DataTable2Json. If anything throws, the
            // StringBuilder stays empty and an empty string is returned.
            StringBuilder str = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage fenye = new Dividepage();
            try
            {
                fenye.PageSize = PageSize;
                fenye.TableName = "[" + TablePrefix.GetTableName("Plus_Management") + "]";
                // Rows come newest first by id.
                fenye.OrderBy = "order by [id] desc";
                fenye.Index = "[id]";
                fenye.Field = "[Id],[Title],[Content],[Version],[AddTime]";
                // A null Title throws here inside the try, and the method then returns an empty
                // string.
                if (Title.Length > 0)
                {
                    // Each single quote is doubled, so it's becomes it''s and stays inside the
                    // quoted pattern.
                    string safeTitle = Title.Replace("'", "''");
                    // A row matches when its Content or its Title contains the text. The
                    // Difference.BigN prefix is placed directly before each quoted pattern.
                    fenye.Filter = fenye.Filter + "[Content] Like " + Difference.BigN("") + "'%" + safeTitle + "%' or [Title] Like " + Difference.BigN("") + "'%" + safeTitle + "%'";
                }
                // fenye.Page and fenye.TotalRow are read only after getrows has run, so this call
                // must come first.
                dt = fenye.getrows();
                str.Append(Json.DataTable2Json(fenye.Page, fenye.TotalRow, dt));
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                fenye.Dispose();
            }
            return str.ToString();
        }
        /// <summary>
        /// 判断记录是否已存在
        /// </summary>
        public bool isexist(ref Web.Model.Admin.Plus.Management PlusModel)
        {
            // Returns true only when PlusID is non-empty and the lookup yields an ID that
            // fun.pnumeric accepts. As a side effect, the model's ID is overwritten with the
            // looked-up value.
            bool x = false;
            Database data = new Database();
            try
            {
                if (PlusModel.PlusID.Length > 0)
                {
                    PlusModel.ID = data.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Plus_Management") + "] Where [PlusID]=@PlusID", data.CreateParameter("@PlusID", PlusModel.PlusID, DbType.String)).ToString();
                    if (fun.pnumeric(PlusModel.ID))
                        x = true;
                }
                else
                {
                    x = false;
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
            return x;
        }
        /// <summary>
        /// 读取一条记录
        /// </summary>
        public Web.Model.Admin.Plus.Management View(string ID)
        {
            // Stays null when no row matches or the query fails, so callers must check for null.
            Web.Model.Admin.Plus.Management PlusModel = null;
            Database data = new Database();
            DataTable dt = new DataTable();
            try
            {
                // The fields below are read by position, so this select list must keep its order
                // of indexes 0 to 6.
                dt = data.GetData("SELECT [Title],[Content],[Path],[Version],[AddTime],[PlusID],[FieldCall] FROM [" + TablePrefix.GetTableName("Plus_Management") + "] Where [ID]=" + fun.IsZero(ID));
                if (dt.Rows.Count > 0)
                {
                    PlusModel = new Web.Model.Admin.Plus.Management();
                    // ID is copied from the argument, not from the row. JsAuto is not selected, so
                    // it keeps the model's default.
                    PlusModel.ID = ID;
                    PlusModel.Title = dt.Rows[0][0].ToString();
                    PlusModel.Content = dt.Rows[0][1].ToString();
                    PlusModel.Path = dt.Rows[0][2].ToString();
                    PlusModel.Version = dt.Rows[0][3].ToString();
                    PlusModel.Addtime = dt.Rows[0][4].ToString();
                    PlusModel.PlusID = dt.Rows[0][5].ToString();
                    PlusModel.FieldCall = dt.Rows[0][6].ToString();
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                data.Dispose();
            }
            return PlusModel;
        }
        /// <summary>
        /// 统计该插件标识的记录数
        /// </summary>
        public int ExistPlusID(string PlusID)
        {
            Database data = new Database();
            try
            {
                // Returns how many rows carry this PlusID, 0 when none. Unlike isexist, an error here
                // reaches the caller.
                int x = int.Parse(data.GetValue("SELECT count([Id]) FROM [" + TablePrefix.GetTableName("Plus_Management") + "] Where [PlusID]=@PlusID", data.CreateParameter("@PlusID", PlusID, DbType.String)).ToString());
                return x;
            }
            finally
            {
                data.Dispose();
            }
        }

        /// <summary>
        /// 读取应用的回调字符串
        /// </summary>
        /// <param name="id">要读取的插件的ID</param>
        /// <returns>返回该插件应用的回调</returns>
        public string GetFileCall(string id)
        {
            Database data = new Database();
            try
            {
                // Returns the FieldCall text for the given ID. There is no catch, so conversion or
                // query errors reach the caller.
                string x = data.GetValue("Select [FieldCall] From [" + TablePrefix.GetTableName("Plus_Management") + "] Where [ID]=@ID", data.CreateParameter("@ID", id, DbType.Int32)).ToString();
                return x;
            }
            finally
            {
                data.Dispose();
            }
        }

        /// <summary>
        /// 读取集合
        /// </summary>
        public List<Web.Model.Admin.Plus.Management> ReadList()
        {
            Database data = new Database();
            // All rows load at once, newest id first. The Database can be disposed before mapping
            // because the DataTable already holds the rows.
            DataTable dt;
            try
            {
                dt = data.GetData("SELECT [ID],[Title],[Content],[Path],[Version],[AddTime],[PlusID],[FieldCall],[JsAuto] FROM [" + TablePrefix.GetTableName("Plus_Management") + "] order by [id] desc");
            }
            finally
            {
                data.Dispose();
            }
            List<Web.Model.Admin.Plus.Management> list = new List<Web.Model.Admin.Plus.Management>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Plus.Management PlusModel = new Web.Model.Admin.Plus.Management();
                PlusModel.ID = dr["ID"].ToString();
                PlusModel.Title = dr["Title"].ToString();
                PlusModel.Content = dr["Content"].ToString();
                PlusModel.Path = dr["Path"].ToString();
                PlusModel.Version = dr["Version"].ToString();
                PlusModel.Addtime = dr["AddTime"].ToString();
                PlusModel.PlusID = dr["PlusID"].ToString();
                PlusModel.FieldCall = dr["FieldCall"].ToString();
                // Unlike the single-record View, each model here gets its ID and JsAuto from the
                // row itself.
                PlusModel.JsAuto = dr["JsAuto"].ToString();
                list.Add(PlusModel);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 删除记录
        /// </summary>
        public void Del(string ID)
        {
            Database data = new Database();
            try
            {
                // The affected-row count decides whether to log, so deleting an ID that does not
                // exist writes no log entry.
                int x = data.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Plus_Management") + "] WHERE [ID]=@ID", data.CreateParameter("@ID", ID, DbType.Int32));
                if (x > 0)
                {
                    Log.Add(3, TablePrefix.GetTableName("Plus_Management"));
                }
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                data.Dispose();
            }
        }
    }
}
