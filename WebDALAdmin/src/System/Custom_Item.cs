/*
 * Reads and writes rows of the Sys_Custom_Item table, where each custom menu item records its menu
 * (CustomID), its parent item (ParentID), its Depth and its OrderID among siblings, so a menu
 * forms a tree. Every method creates its own Database, runs one query or a loop of updates, and
 * disposes it before returning, so no connection state is shared between calls. Write methods pass
 * values as typed parameters. The read methods first turn ids into integers with int.TryParse and
 * then splice those integers into the SQL text. Rows are turned into models through
 * DataRowToModel, and View hands one level of a menu to the Dividepage pager and returns that page
 * as JSON.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base;
using Base.Error;
using Base.DataBase;
using Base.Cache;
using Base.Conn;
using Base.Page;
using Base.Fun;
namespace Web.DAL.Admin.System
{
    //Custom_Item 数据访问层
    public class Custom_Item
    {
        /// <summary>
        /// 增加自定义菜单项
        /// </summary>
        /// <param name="ciModel">Custom_Item实体</param>
        /// <returns>增加项的ID</returns>
        public string Insert(Model.Admin.System.Custom_Item ciModel)
        {
            Database Database = new Database();
            string Sql = "INSERT INTO [Sys_Custom_Item] ([CustomID],[Title],[ParentID],[Depth],[OrderID])VALUES (@CustomID,@Title,@ParentID,@Depth,@OrderID)";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@CustomID",ciModel.customid,DbType.Int32),
                    Database.CreateParameter("@Title",ciModel.title,DbType.String),
                    Database.CreateParameter("@ParentID",ciModel.parentid,DbType.Int32),
                    Database.CreateParameter("@Depth",ciModel.depth,DbType.Int32),
                    Database.CreateParameter("@OrderID",ciModel.orderid,DbType.Int32)
            };
            // The new row's id comes back from GetNewID and is returned as a string, so callers
            // can use it straight away as a ParentID for child items.
            string id = Database.GetNewID(Sql, cmdParms).ToString();
            Database.Dispose();
            return id;
        }

        /// <summary>
        /// 更新自定义菜单项
        /// </summary>
        /// <param name="ciModel">Custom_Item实体</param>
        /// <returns>更改项数</returns>
        public int Update(Model.Admin.System.Custom_Item ciModel)
        {
            Database Database = new Database();
            int retval;
            // Only Title and OrderID change; CustomID, ParentID and Depth keep their stored
            // values, so this method never moves an item to another parent or level.
            string Sql = "UPDATE [Sys_Custom_Item] SET [Title] = @Title,[OrderID]=@OrderID WHERE [ID]=@ID";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@Title",ciModel.title,DbType.String),
                    Database.CreateParameter("@OrderID",ciModel.orderid,DbType.Int32),
                    Database.CreateParameter("@ID",ciModel.id,DbType.Int32)
            };
            retval = Database.GetRowCount(Sql, cmdParms);
            Database.Dispose();
            return retval;
        }

        /// <summary>
        /// 获取指定菜单项的ID
        /// </summary>
        /// <param name="Title">菜单标题</param>
        /// <param name="ParentID">父菜单编号</param>
        public string SelectTitle(string Title, string ParentID)
        {
            Database Database = new Database();
            string retval;
            // With top 1 and no ORDER BY, two siblings with the same title under one parent give
            // back just one of their ids, and which one is not fixed by this query.
            string Sql = "Select top 1 [ID] From [Sys_Custom_Item] Where [ParentID]=@ParentID and [Title] = @Title";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@ParentID",ParentID,DbType.Int32),
                    Database.CreateParameter("@Title",Title,DbType.String)
            };
            // ToString is called directly on the query result, so a null result from GetValue
            // would throw here instead of returning an empty id.
            retval = Database.GetValue(Sql, cmdParms).ToString();
            Database.Dispose();
            return retval;
        }

        /// <summary>
        /// 获取最深菜单级别
        /// </summary>
        /// <param name="CustomID">菜单项ID</param>
        /// <returns>最深级别</returns>
        public string GetMaxDepth(string CustomID)
        {
            Database Database = new Database();
            string retval;
            // Sorting Depth descending and taking the first row yields the deepest level in the
            // menu; for items at depths 1, 2 and 3 the result is "3".
            string Sql = "Select top 1 [Depth] From [Sys_Custom_Item] Where [CustomID]=@CustomID order by [Depth] desc";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@CustomID",CustomID,DbType.Int32)
            };
            retval = Database.GetValue(Sql, cmdParms).ToString();
            Database.Dispose();
            return retval;
        }

        /// <summary>
        /// 删除自定义菜单
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>删除数</returns>
        public int Delete(string id)
        {
            Database Database = new Database();
            int retval;
            // Only the row with this ID is removed; rows whose ParentID points at it are not
            // touched by this statement.
            string Sql = "DELETE FROM [Sys_Custom_Item] WHERE [ID]=@ID";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@ID",id,DbType.Int32)
            };

            retval = Database.GetRowCount(Sql, cmdParms);
            Database.Dispose();
            return retval;
        }

        /// <summary>
        /// 删除自定义菜单
        /// </summary>
        /// <param name="CustomID">菜单ID</param>
        /// <returns>删除数</returns>
        public int DeleteOnCustom(string CustomID)
        {
            Database Database = new Database();
            int retval;
            // Removes every item of one menu in a single statement, whatever its parent or depth,
            // and returns how many rows went.
            string Sql = "DELETE FROM [Sys_Custom_Item] WHERE [CustomID]=@CustomID";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@CustomID",CustomID,DbType.Int32)
            };

            retval = Database.GetRowCount(Sql, cmdParms);
            Database.Dispose();
            return retval;
        }

        /// <summary>
        /// 获取菜单项
        /// </summary>
        /// <param name="CustomID">菜单ID</param>
        /// <returns>菜单集合</returns>
        public List<Web.Model.Admin.System.Custom_Item> ReadList(string CustomID)
        {
            Database Database = new Database();
            int customId;
            // If CustomID is not an integer, TryParse leaves customId at 0, so the query asks for
            // CustomID=0 instead of failing.
            int.TryParse(CustomID, out customId);
            // Splicing the parsed int means the SQL text only ever gets digits here. Ordering by
            // Depth first lists every shallower item before any deeper one, then siblings by
            // OrderID, with ID as the tie-break. For example, (Depth 1, Order 2), (Depth 1, Order
            // 1) and (Depth 2, Order 0) come back as 1/1, 1/2, 2/0.
            string Sql = "SELECT [ID],[CustomID],[Title],[ParentID],[Depth],[OrderID] FROM [Sys_Custom_Item] Where [CustomID]=" + customId + " Order by [Depth] asc,[OrderID] asc,[ID] asc";
            DataTable Dt = Database.GetData(Sql);
            Database.Dispose();
            List<Web.Model.Admin.System.Custom_Item> ciList = new List<Web.Model.Admin.System.Custom_Item>();
            foreach (DataRow Dr in Dt.Rows)
            {
                ciList.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return ciList;
        }   

        /// <summary>
        /// 输出菜单项为json
        /// </summary>
        /// <param name="CustomID">菜单编号</param>
        /// <param name="ParentID">上级ID</param>
        /// <param name="PageSize">分页大小</param>
        /// <returns>Json文本</returns>
        public string View(string CustomID, string ParentID, int PageSize)
        {
            string jsonstring = "";
            DataTable Dt = new DataTable();
            Dividepage Dp = new Dividepage();
            try
            {
                // A zero or negative page size falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                int customId, parentId;
                int.TryParse(CustomID, out customId);
                int.TryParse(ParentID, out parentId);
                Dp.PageSize = PageSize;
                // The pager gets the table name through TablePrefix, unlike the other queries in
                // this class, which name [Sys_Custom_Item] directly.
                Dp.TableName = "[" + TablePrefix.GetTableName("Sys_Custom_Item") + "]";
                Dp.OrderBy = "order by [OrderID] asc,[id] asc";
                Dp.Index = "[id]";
                Dp.Field = "[Id],[OrderID],[Title]";
                // The filter limits the page to the direct children of one parent in one menu.
                // Both ids went through TryParse, so non-numeric input becomes 0 in the filter, as
                // in "[CustomID]=3 and [ParentID]=0".
                Dp.Filter = "[CustomID]=" + customId + " and [ParentID]=" + parentId;
                Dt = Dp.getrows();
                // The JSON is built from the pager's current page number, its total row count and
                // the rows of this page, which carry only Id, OrderID and Title.
                jsonstring = Json.DataTable2Json(Dp.Page, Dp.TotalRow, Dt, null);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failure returns the empty string set at
                // the start instead of throwing.
                Error.WriteError(ex);
            }
            finally
            {
                // Dt starts as an empty table, so disposing it is valid even when getrows threw
                // before replacing it.
                Dt.Dispose();
                Dp.Dispose();
            }
            return jsonstring;
        }

        /// <summary>
        /// 获取菜单项
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>菜单实体</returns>
        public Model.Admin.System.Custom_Item Read(string ID)
        {
            Database Database = new Database();
            int id;
            // A non-numeric ID parses to 0, so the query looks for ID 0.
            int.TryParse(ID, out id);
            string Sql = "SELECT [ID],[CustomID],[Title],[ParentID],[Depth],[OrderID] FROM [Sys_Custom_Item] Where [ID]=" + id;
            DataTable Dt = Database.GetData(Sql);
            Database.Dispose();
            Model.Admin.System.Custom_Item ciModel = new Web.Model.Admin.System.Custom_Item();

            // When no row matches, the method returns a new, unfilled model rather than null, so
            // callers must check its fields to tell that nothing was found.
            if (Dt.Rows.Count > 0)
            {
                ciModel = this.DataRowToModel(Dt.Rows[0]);
            }
            Dt.Dispose();           
            return ciModel;
        }      

        /// <summary>
        /// 递归菜单
        /// </summary>
        /// <param name="ParentID">父级ID</param>
        /// <param name="CustomID">菜单ID</param>
        /// <returns>菜单集合</returns>
        public List<Web.Model.Admin.System.Custom_Item> ReadOnParent(string ParentID, string CustomID)
        {
            Database Database = new Database();
            int parentId, customId;
            int.TryParse(ParentID, out parentId);
            int.TryParse(CustomID, out customId);
            // When fun.pnumeric accepts ParentID, only ParentID filters the rows and CustomID is
            // ignored. Otherwise both columns filter. In either branch, a value that int.TryParse
            // cannot read becomes 0. For example, ParentID "5" gives "[ParentID]=5", and a
            // rejected ParentID with CustomID "3" gives "[CustomID]=3 and [ParentID]=0".
            string Sql = "SELECT [ID],[CustomID],[Title],[ParentID],[Depth],[OrderID] FROM [Sys_Custom_Item] Where " + (fun.pnumeric(ParentID) ? "[ParentID]=" + parentId : "[CustomID]=" + customId + " and [ParentID]=" + parentId);
            DataTable Dt = Database.GetData(Sql);
            Database.Dispose();
            List<Web.Model.Admin.System.Custom_Item> ciList = new List<Web.Model.Admin.System.Custom_Item>();
            foreach (DataRow Dr in Dt.Rows)
            {
                ciList.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return ciList;
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="ciList">菜单类</param>
        public void SetOrderID(List<Web.Model.Admin.System.Custom_Item> ciList)
        {
            Database Database = new Database();
            string Sql = "UPDATE [Sys_Custom_Item] SET [OrderID] = @OrderID WHERE [ID]=@ID";
            // One Database serves the whole loop. Each item's new OrderID is a separate statement,
            // and no transaction is opened here.
            foreach (Model.Admin.System.Custom_Item ciModel in ciList)
            {
                DbParameter[] cmdParms ={
                    Database.CreateParameter("OrderID",ciModel.orderid,DbType.Int32),
                    Database.CreateParameter("ID",ciModel.id,DbType.Int32)
                };            

                Database.ExeSql(Sql, cmdParms);
            }
            Database.Dispose();
        }

        /// <summary>
        /// DataRow转Model
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>实体</returns>
        private Model.Admin.System.Custom_Item DataRowToModel(DataRow dr)
        {
            Model.Admin.System.Custom_Item ciModel = new Web.Model.Admin.System.Custom_Item();
            // Every column is read through ToString, so a database NULL becomes an empty string in
            // the model rather than null.
            ciModel.id = dr["ID"].ToString();
            ciModel.customid = dr["CustomID"].ToString();
            ciModel.title = dr["Title"].ToString();
            ciModel.parentid = dr["ParentID"].ToString();
            ciModel.depth = dr["Depth"].ToString();
            ciModel.orderid = dr["OrderID"].ToString();
            return ciModel;
        }
   
    }
}
