/*
 * Keeps the word-replacement list, where each row pairs an OldTitle with the NewTitle that
 * replaces it, plus an OrderID and a Num value. Insert and Update both recompute Num from OldTitle
 * through Fetch.FontSize, so Num always follows the stored OldTitle and never comes from the
 * caller. ReadList returns the whole list sorted by Num, then OrderID, then ID, all descending.
 * View returns one filtered page as JSON. Every method opens and disposes its own Database.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Base.Error;
using Web.Model.Admin.System;

namespace Web.DAL.Admin.System
{
    public class Acquisition_KeyWord
    {
        /// <summary>
        /// 添加关键字
        /// </summary>
        /// <param name="KeyWordModel">实体类</param>
        /// <returns></returns>
        public Model.Admin.System.Acquisition_KeyWord Insert(Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Database conn = new Database();
            // OrderID is passed through fun.IsZero before it is bound as an Int32.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@NewTitle",KeyWordModel.NewTitle,DbType.String),
				conn.CreateParameter("@OldTitle",KeyWordModel.OldTitle,DbType.String),
				conn.CreateParameter("@OrderID",fun.IsZero(KeyWordModel.OrderID),DbType.Int32),
                conn.CreateParameter("@Num",Fetch.FontSize  (KeyWordModel.OldTitle),DbType.Int32)
			 };
            // The text of GetNewID's result is stored as the model's ID, and the same object is
            // returned.
            KeyWordModel.ID = conn.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] ([NewTitle],[OldTitle],[OrderID],[Num])VALUES (@NewTitle,@OldTitle,@OrderID,@Num)", Parameters).ToString();
            conn.Dispose();
            return KeyWordModel;
        }

        /// <summary>
        /// 修改关键字
        /// </summary>
        /// <param name="KeyWordModel">实体类</param>
        /// <returns></returns>
        public int Update(Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Database conn = new Database();
            // Num is recomputed from the new OldTitle, so editing the old word also refreshes Num.
            // ID is bound as an Int32 from the model's text ID.
            DbParameter[] Parameters = { 
				conn.CreateParameter("@NewTitle",KeyWordModel.NewTitle,DbType.String),
				conn.CreateParameter("@OldTitle",KeyWordModel.OldTitle,DbType.String),
				conn.CreateParameter("@OrderID",fun.IsZero(KeyWordModel.OrderID),DbType.Int32),
                conn.CreateParameter("@Num",Fetch.FontSize  (KeyWordModel.OldTitle),DbType.Int32),
                conn.CreateParameter("@ID",KeyWordModel.ID,DbType.Int32)
			 };
            int count = conn.GetRowCount("Update [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] set [NewTitle]=@NewTitle,[OldTitle]=@OldTitle,[OrderID]=@OrderID,[Num]=@Num Where [ID]=@ID", Parameters);
            conn.Dispose();
            return count;
        }
        /// <summary>
        /// 判断是否有这个关键字
        /// </summary>
        /// <param name="KeyWordModel">实体类</param>
        /// <returns></returns>
        public string IsExist(Model.Admin.System.Acquisition_KeyWord KeyWordModel)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@NewTitle",KeyWordModel.NewTitle,DbType.String),
				conn.CreateParameter("@OldTitle",KeyWordModel.OldTitle,DbType.String)
			 };
            // Both words have to match exactly, so a row with the same OldTitle but a different
            // NewTitle is not found.
            string id = conn.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Where [NewTitle]=@NewTitle and [OldTitle]=@OldTitle", Parameters).ToString();
            conn.Dispose();
            return id;
        }

        /// <summary>
        /// 删除关键字
        /// </summary>
        /// <param name="Ids">IDS</param>
        /// <returns></returns>
        public int Delete(string Ids)
        {
            // Input that is not whole numbers separated by commas returns 0 without opening a
            // connection. For example "4, 9" deletes both rows and returns GetRowCount's result.
            if (!Regex.IsMatch(Ids ?? "", @"^\s*\d+(\s*,\s*\d+)*\s*$")) return 0;
            Database conn = new Database();
            int count=conn.GetRowCount("Delete From [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Where [ID] in(" + Ids + ")");
            conn.Dispose();
            return count;
        }

        /// <summary>
        /// 列表显示
        /// </summary>
        /// <param name="PageSize">每页显示的数量</param>
        /// <param name="oldtitle">原词语</param>
        /// <param name="newtitle">新词语</param>
        /// <returns></returns>
        public string View(int PageSize,string oldtitle,string newtitle)
        {
            StringBuilder Str = new StringBuilder();
            DataTable dt = new DataTable();
            Base.Page.Dividepage fpage = new Base.Page.Dividepage();
            try
            {
                // A size of zero or below falls back to 15 rows per page.
                if (PageSize <= 0) PageSize = 15;
                fpage.PageSize = PageSize;
                fpage.TableName = "[" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "]";
                // Pages are ordered by Num ascending, then by OrderID and id descending.
                fpage.OrderBy="order by [Num], [OrderID] desc,[id] desc";
                fpage.Index="[id]";
                fpage.Field = "[Id],[OldTitle],[NewTitle],[OrderID]";
                // The search word is wrapped in % for a contains match, and each single quote is
                // doubled so it stays inside the literal. For example it's becomes it''s. The
                // value Difference.BigN("") returns is placed in front of the quoted pattern.
                if (oldtitle.Length > 0)
                {
                    fpage.Filter = " [OldTitle] Like " + Difference.BigN("") + "'%" + oldtitle.Replace("'", "''") + "%'";
                }
                if (newtitle.Length > 0)
                {
                    // When both words are given, the two conditions are joined with and. For
                    // example oldtitle "ab" with newtitle "cd" matches rows that contain both.
                    // With only newtitle, its condition stands alone.
                    fpage.Filter = (fpage.Filter.Length > 0 ? fpage.Filter + " and " : "") + " [NewTitle] Like " + Difference.BigN("") + "'%" + newtitle.Replace("'", "''") + "%'";
                }
                dt = fpage.getrows();
                Str.Append(Json.DataTable2Json(fpage.Page, fpage.TotalRow, dt));
            }
            catch (Exception ex)
            {
                // Failures are logged, and the method returns an empty string.
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                fpage.Dispose();
            }
            return Str.ToString();
        }

        /// <summary>
        /// 读取关键字实体类
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public Model.Admin.System.Acquisition_KeyWord ReadOne(string ID)
        {
            Database conn = new Database();
            DbParameter[] Parameters = { 
				conn.CreateParameter("@ID",ID,DbType.Int32)
			 };
            // Num is not selected, so the returned model has only ID, OldTitle, NewTitle and
            // OrderID filled.
            DataTable dt = conn.GetData("SELECT [ID],[OldTitle],[NewTitle],[OrderID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Where ID=@ID", Parameters);
            conn.Dispose();

            Model.Admin.System.Acquisition_KeyWord _KeyWordModel = null;
            // The result stays null when no row has this ID.
            if (dt.Rows.Count > 0)
            {
                _KeyWordModel = new Model.Admin.System.Acquisition_KeyWord();
                _KeyWordModel.ID = dt.Rows[0]["ID"].ToString();
                _KeyWordModel.OldTitle = dt.Rows[0]["OldTitle"].ToString();
                _KeyWordModel.NewTitle = dt.Rows[0]["NewTitle"].ToString();
                _KeyWordModel.OrderID = dt.Rows[0]["OrderID"].ToString();
            }
            dt.Dispose();
            return _KeyWordModel;
        }

        /// <summary>
        /// 读取词库
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.System.Acquisition_KeyWord> ReadList()
        {
            Database conn = new Database();
            // Num descending comes first, and ties are broken by higher OrderID, then by higher
            // ID.
            DataTable dt = conn.GetData("SELECT [ID],[OldTitle],[NewTitle],[OrderID] FROM [" + TablePrefix.GetTableName("Sys_Acquisition_KeyWords") + "] Order by [Num] desc,[OrderID] desc,[ID] desc");
            conn.Dispose();
            List<Model.Admin.System.Acquisition_KeyWord> list = new List<Model.Admin.System.Acquisition_KeyWord>();
            Model.Admin.System.Acquisition_KeyWord _KeyWordModel;
            foreach (DataRow dr in dt.Rows)
            {
                _KeyWordModel = new Model.Admin.System.Acquisition_KeyWord();
                _KeyWordModel.ID = dr["ID"].ToString();
                _KeyWordModel.OldTitle = dr["OldTitle"].ToString();
                _KeyWordModel.NewTitle = dr["NewTitle"].ToString();
                _KeyWordModel.OrderID = dr["OrderID"].ToString();
                // Every row of the list is mapped, and a table with no rows yields an empty list
                // rather than null.
                list.Add(_KeyWordModel);
            }
            dt.Dispose();
            return list;
        }
    }

}
