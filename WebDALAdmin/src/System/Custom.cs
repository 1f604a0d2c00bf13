/*
 * Reads and writes custom admin menu entries in Sys_Custom, each holding a Title, an IsClose state
 * and the UserroleID of its role. Insert, Update, SetIsClose, Delete, Read and ReadList use the
 * literal table name. View resolves the name through TablePrefix.GetTableName and limits its paged
 * JSON list to the caller's roles unless role 1 is among them.
 */
using System;
using Base.Conn;
using System.Data;
using Base.Page;
using Base.Error;
using System.Collections.Generic;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 自定义菜单
    /// </summary>
    public class Custom
    {
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="cModel"></param>
        /// <returns></returns>
        public string Insert(Model.Admin.System.Custom cModel)
        {
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Title", cModel.title, global::System.Data.DbType.String),
					Db.CreateParameter("@IsClose", cModel.isclose, global::System.Data.DbType.Int32),
                    Db.CreateParameter("@UserroleID", cModel.userroleid, global::System.Data.DbType.Int32)
				};
            // Returns the generated ID as text.
            string rtrr = Db.GetNewID("INSERT INTO [Sys_Custom] ([Title],[IsClose],[UserroleID])VALUES (@Title,@IsClose,@UserroleID)", parameters).ToString(); Db.Dispose();
            return rtrr;
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="cModel"></param>
        /// <returns></returns>
        public int Update(Model.Admin.System.Custom cModel)
        {
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Title", cModel.title, global::System.Data.DbType.String),
                    Db.CreateParameter("@UserroleID", cModel.userroleid, global::System.Data.DbType.Int32),
					Db.CreateParameter("@ID", cModel.id, global::System.Data.DbType.Int32)
				};
            // IsClose is not changed here; SetIsClose sets it separately.
            int rint = Db.GetRowCount("UPDATE [Sys_Custom] SET [Title] = @Title ,[UserroleID] = @UserroleID WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="IsClose"></param>
        /// <returns></returns>
        public int SetIsClose(string ID, string IsClose)
        {
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@IsClose", IsClose, global::System.Data.DbType.Int32),
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)
				};
            // Returns the rows changed, 0 when no entry has that ID.
            int rint = Db.GetRowCount("UPDATE [Sys_Custom] SET [IsClose] = @IsClose  WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int Delete(string ID)
        {
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)};
            int rint = Db.GetRowCount("DELETE FROM [Sys_Custom] WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 读取一个菜单分类
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Model.Admin.System.Custom Read(string ID)
        {
            // The model starts empty, so a missing ID yields an object with default fields rather
            // than null. The loop copies each row read, so the last one would win.
            Model.Admin.System.Custom mxrmodel = new Model.Admin.System.Custom();
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)};
            DataTable rs = Db.GetData("Select [ID],[Title],[IsClose],[UserroleID] From [Sys_Custom] Where [ID]=@ID", parameters);
            Db.Dispose();
            foreach (DataRow rsdr in rs.Rows)
            {
                mxrmodel.id = rsdr["ID"].ToString();
                mxrmodel.title = rsdr["Title"].ToString();
                mxrmodel.isclose = rsdr["IsClose"].ToString();
                mxrmodel.userroleid = rsdr["UserroleID"].ToString();
            }
            rs.Dispose();
            return mxrmodel;
        }
        /// <summary>
        /// 读取菜单列表
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.System.Custom> ReadList()
        {
            List<Model.Admin.System.Custom> list = new List<Model.Admin.System.Custom>();
            Database Db = new Database();
            // Lists every entry, highest ID first, with no role filtering.
            DataTable rs = Db.GetData("Select [ID],[Title],[IsClose],[UserroleID] From [Sys_Custom] Order by [ID] desc"); Db.Dispose();
            foreach (DataRow rsdr in rs.Rows)
            {
                Model.Admin.System.Custom mxrmodel = new Model.Admin.System.Custom();
                mxrmodel.id = rsdr["ID"].ToString();
                mxrmodel.title = rsdr["Title"].ToString();
                mxrmodel.isclose = rsdr["isclose"].ToString();
                mxrmodel.userroleid = rsdr["UserroleID"].ToString();
                list.Add(mxrmodel);
            }
            rs.Dispose();
            return list;
        }
        /// <summary>
        /// 自定义菜单管理数据_JSON
        /// </summary>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public string View(int PageSize, string UserRoleID)
        {
            string rval = "";
            global::System.Data.DataTable rs = new global::System.Data.DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                // A PageSize of zero or below falls back to 15 rows per page.
                if (PageSize <= 0) PageSize = 15;
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Sys_Custom") + "]";
                dp.OrderBy = "order by [id]";
                dp.Index = "[id]";
                dp.Field = "[Id],[Title],[IsClose]";
                // UserRoleID is a comma list; wrapping it in commas lets the check match role 1
                // exactly. "1,3" contains ",1," and gets no filter, so all menus show. "3,5" and
                // "11" do not, so they become [UserroleID] in (3,5) and in (11) after non-digits
                // other than commas are stripped.
                if (!("," + UserRoleID + ",").Contains(",1,")) dp.Filter = "[UserroleID] in (" + global::System.Text.RegularExpressions.Regex.Replace(UserRoleID ?? "", "[^0-9,]", "") + ")";

                rs = dp.getrows();
                // Any failure is logged by the catch, and an empty string is returned.
                rval = Json.DataTable2Json(dp.Page, dp.TotalRow, rs, null);
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { rs.Dispose(); dp.Dispose(); }
            return rval;
        }
    }
}
