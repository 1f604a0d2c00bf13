/*
 * Reads and writes admin role records in the table that TablePrefix.GetTableName gives for
 * "Manager_Roles", and copies a role's rows in the file permissions table to another role. Each
 * public method opens its own Database or Dividepage, runs one statement and disposes it before
 * returning, so no connection or state is shared between calls. Names and descriptions are passed
 * as parameters. Comma-separated id lists go through SafeIds before being put into IN clauses.
 * Rows come back as Web.Model.Admin.Manager.Roles objects, plain id strings, affected-row counts
 * or a paged JSON string.
 */
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Base.Fun;
using Base.Conn;
using Base.Page;
using Base.Error;
using Base.DataBase;

namespace Web.DAL.Admin.Manager
{
    public class Roles
    {
        #region 增加角色
        /// <summary>
        ///增加角色 
        /// </summary>
        /// <param name="RoleModel"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Roles Insert(Web.Model.Admin.Manager.Roles RoleModel)
        {
            Database db = new Database();
            #region 参数
            global::System.Data.Common.DbParameter[] parameters ={ 
											db.CreateParameter("@roleName", RoleModel.RoleName, global::System.Data.DbType.String),
											db.CreateParameter("@roleDescription", RoleModel.RoleDescription, global::System.Data.DbType.String)                                                                                   
											};
            #endregion

            string strSql = "INSERT INTO [" + TablePrefix.GetTableName("Manager_Roles") + @"]([roleName],[roleDescription])VALUES(@roleName,@roleDescription)";


            // The value GetNewID returns for this insert becomes the model's Id as a string, and
            // the same model instance the caller passed in is returned with it filled in.
            RoleModel.Id = db.GetNewID(strSql, parameters).ToString();
            db.Dispose();
            return RoleModel;
        }
        #endregion

        #region 修改角色
        /// <summary>
        /// 修改角色
        /// </summary>
        /// <param name="RoleModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Manager.Roles RoleModel)
        {
            Database db = new Database();
            #region 数据定义
            global::System.Data.Common.DbParameter[] parameters ={ 
											db.CreateParameter("@roleName", RoleModel.RoleName, global::System.Data.DbType.String),
											db.CreateParameter("@roleDescription", RoleModel.RoleDescription, global::System.Data.DbType.String),
                                            db.CreateParameter("@ID", fun.IsZero(RoleModel.Id), global::System.Data.DbType.Int32)
			};
            #endregion
            string strSql = "UPDATE [" + TablePrefix.GetTableName("Manager_Roles") + @"] SET [roleName]=@roleName,[roleDescription]=@roleDescription WHERE [ID]=@ID";

            // Returns the count that GetRowCount reports for the update; a caller can read zero as
            // no role having that ID.
            int intI = db.GetRowCount(strSql, parameters);
            db.Dispose();
            return intI; ;
        }
        #endregion

        #region 删除角色

        public int Delete(string ids)
        {

            Database db = new Database();
            // The extra condition keeps the role with id 1 out of every delete, so asking to
            // delete "1,4" can remove at most role 4.
            string sql = string.Format("DELETE FROM [" + TablePrefix.GetTableName("Manager_Roles") + @"] WHERE [ID] in({0}) and [id]<>1", SafeIds(ids));
            int intI = db.GetRowCount(sql);
            db.Dispose();
            return intI; ;
        }


        #endregion

        /// <summary>
        /// 通过角色名称获出角色ID
        /// </summary>
        /// <param name="RoleName"></param>
        /// <returns></returns>
        public string GetRID(string RoleName)
        {
            Database db = new Database();
            // The name is bound as a parameter; the id of the matching row is turned into a string
            // for the caller.
            string sql = "Select [ID] FROM [" + TablePrefix.GetTableName("Manager_Roles") + "] WHERE [RoleName]=@RoleName";

            string id = db.GetValue(sql, db.CreateParameter("@RoleName", RoleName, DbType.String)).ToString();
            db.Dispose();
            return id;

        }
        /// <summary>
        /// 在不指定的条件下获出角色ID
        /// </summary>
        /// <param name="RoleName"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public string GetRID(string RoleName, string RoleID)
        {
            Database db = new Database();
            // Looks for a role with this name while leaving out the row whose ID is RoleID, so a
            // role keeps its own name without matching itself.
            string sql = "Select [ID] FROM [" + TablePrefix.GetTableName("Manager_Roles") + "] WHERE [ID]<>@RoleID and [RoleName]=@RoleName";

            string id = db.GetValue(sql
                , db.CreateParameter("@RoleID", RoleID, DbType.Int32)
            , db.CreateParameter("@RoleName", RoleName, DbType.String)
                ).ToString();
            db.Dispose();
            return id;

        }

        #region 详细信息
        /// <summary>
        /// 详细信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.Roles View(string id)
        {
            Web.Model.Admin.Manager.Roles RoleModel = null;
            Database db = new Database();
            DataTable dt = new DataTable();
            StringBuilder Sql = new StringBuilder();
            try
            {
                // The id is formatted into the SQL text after passing through fun.IsZero, unlike
                // the parameterised queries above.
                Sql.AppendFormat("SELECT [Id],[RoleName],[RoleDescription] FROM [" + TablePrefix.GetTableName("Manager_Roles") + @"] where [id]={0}", fun.IsZero(id));

                dt = db.GetData(Sql.ToString());
                // Only the first row is read; with no row the method returns null, and it also
                // returns null when an exception is logged by Error.WriteError.
                if (dt.Rows.Count > 0)
                {
                    RoleModel = new Web.Model.Admin.Manager.Roles();
                    RoleModel.Id = dt.Rows[0]["ID"].ToString();
                    RoleModel.RoleName = dt.Rows[0]["RoleName"].ToString();
                    RoleModel.RoleDescription = dt.Rows[0]["RoleDescription"].ToString();
                }
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { dt.Dispose(); db.Dispose(); }
            return RoleModel;

        }
        #endregion

        #region 列出所有角色
        /// <summary>
        /// 列出所有角色
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Roles> ReadList()
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            string sql = "select [id],[roleName] From [" + TablePrefix.GetTableName("Manager_Roles") + "] order by [id] asc";
            // The connection is released straight after the fill; the DataTable keeps its rows in
            // memory, so the loop below works without it.
            dt = db.GetData(sql);
            db.Dispose();
            List<Model.Admin.Manager.Roles> list = new List<Model.Admin.Manager.Roles>();
            Model.Admin.Manager.Roles model;
            foreach (DataRow dr in dt.Rows)
            {
                model = new Model.Admin.Manager.Roles();
                // Only id and roleName are selected, so RoleDescription stays at the model's
                // default in these list items. Column lookup by "ID" finds [id] because DataTable
                // column names match without regard to case.
                model.Id = dr["ID"].ToString();
                model.RoleName = dr["RoleName"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        #endregion

        #region 指定的身份列表
        /// <summary>
        /// 指定的身份列表
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Roles> ReadList(string Ids)
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            // The id list is cleaned by SafeIds first; for "3,x5" the query becomes "where [id] in
            // (3,5)".
            dt = db.GetData("select [id],[roleName] From [" + TablePrefix.GetTableName("Manager_Roles") + "] where [id] in (" + SafeIds(Ids) + ") order by [id] asc");
            db.Dispose();
            List<Model.Admin.Manager.Roles> list = new List<Model.Admin.Manager.Roles>();
            Model.Admin.Manager.Roles model;
            foreach (DataRow dr in dt.Rows)
            {
                model = new Model.Admin.Manager.Roles();
                model.Id = dr["ID"].ToString();
                model.RoleName = dr["RoleName"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        #endregion

        #region 不在指定的身份列表
        /// <summary>
        /// 不在指定的身份列表
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.Roles> ReadListNoIDS(string Ids)
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            // With a null or empty list SafeIds gives "0", so this returns every role whose id is
            // not 0.
            dt = db.GetData("select [id],[roleName] From [" + TablePrefix.GetTableName("Manager_Roles") + "] where [id] not in (" + SafeIds(Ids) + ") order by [id] asc");
            db.Dispose();
            List<Model.Admin.Manager.Roles> list = new List<Model.Admin.Manager.Roles>();
            Model.Admin.Manager.Roles model;
            foreach (DataRow dr in dt.Rows)
            {
                model = new Model.Admin.Manager.Roles();
                model.Id = dr["ID"].ToString();
                model.RoleName = dr["RoleName"].ToString();
                list.Add(model);
            }
            dt.Dispose();
            return list;
        }
        #endregion

        #region 角色分页列表

        /// <summary>
        /// 角色分页列表
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="roleName"></param>
        /// <returns></returns>
        public string View(int PageSize, string roleName)
        {
            StringBuilder json = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage ds = new Dividepage();
            try
            {
                ds.PageSize = PageSize;
                ds.TableName = "[" + TablePrefix.GetTableName("Manager_Roles") + "]";
                ds.OrderBy = "order by [id]";
                ds.Index = "[id]";
                ds.Field = "[Id],[RoleName],[RoleDescription]";

                // With an empty roleName no filter is set and every role is paged.
                if (roleName.Length > 0)
                {
                    ds.CreateParameter("@RoleName", roleName, DbType.String);
                    // The name is bound as the @RoleName parameter and joined with '%' on both
                    // sides, so the LIKE matches any role name that contains it.
                    ds.Filter = " [RoleName] like " + Difference.SplitJointString("", "'%'", "@RoleName", "'%'");
                }
                dt = ds.getrows();
                // The JSON is built from the current page number, the total row count and the rows
                // of this page; if anything throws, json stays empty and an empty string is
                // returned.
                json.Append(Json.DataTable2Json(ds.Page, ds.TotalRow, dt, null));
            }
            catch (Exception ex) { Error.WriteError(ex); }
            finally { dt.Dispose(); ds.Dispose(); }
            return json.ToString();
        }
        #endregion

        /// <summary>
        /// 复制文件权限
        /// </summary>
        /// <param name="FromID">源ID</param>
        /// <param name="ToID">目标ID</param>
        /// <returns></returns>
        public int CopyFilePermissions(string FromID, string ToID)
        {
            Database db = new Database();
            global::System.Data.Common.DbParameter[] parameters ={
                                            db.CreateParameter("@ToID", fun.IsZero(ToID), global::System.Data.DbType.Int32),
                                            db.CreateParameter("@FromID", fun.IsZero(FromID), global::System.Data.DbType.Int32)
            };
            // Each row held by FromID is inserted again with its Roleid set to ToID. For example,
            // if role 3 has five rows, copying to role 7 adds five rows for role 7. Nothing
            // belonging to ToID is deleted first, so each call adds the source rows again.
            int intI = db.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] ([Roleid],[FileID],[Pvalue]) select @ToID,[FileID],[Pvalue] from [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] where [Roleid]=@FromID", parameters);
            db.Dispose();
            return intI;
        }

        /// <summary>
        /// 只保留ID列表中的数字和逗号
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SafeIds(string ids)
        {
            if (ids == null)
            {
                // Returning early here is needed because Regex.Replace throws
                // ArgumentNullException on a null input.
                return "0";
            }
            // Keeps only digits and commas, so " 12, 7;--" becomes "12,7" and cannot add SQL to an
            // IN list. Empty entries are dropped, so "1,,2" becomes "1,2". A null or empty list
            // gives "0", which matches no role.
            string cleaned = string.Join(",", Regex.Replace(ids, "[^0-9,]", "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            // Input with no digits at all, such as "abc", also ends here as "0".
            return cleaned.Length > 0 ? cleaned : "0";
        }


    }

}
