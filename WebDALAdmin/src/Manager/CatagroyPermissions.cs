/*
 * Reads and writes rows of the per-role category permission table. Each row is keyed by role,
 * permission type and class ID, and holds two values, Pvalue and PArtiValue. Every method opens
 * its own Database and runs one SQL statement. The statement joins the table name from TablePrefix
 * with arguments filtered through SafeNumber, and the connection is disposed when the using block
 * ends. Write methods return the affected row count from GetRowCount, and read methods map each
 * DataRow through DataRowToModel or DataRowToModelAndRole. No state is kept between calls, so the
 * methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.Common;
using Base.Fun;
using Base.Conn;
using System.Collections.Generic;
using Web.Model.Admin.Manager;
namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// 分类权限
    /// 0首页 1站点设置 2管理员管理 3管理菜单 4修改分类管理员密码 5功能菜单 6文件管理
    /// 7功能管理员管理 8在线编辑 9留言管理 10模块配置 11内容 12数据维护备份
    /// </summary>
    public class CatagroyPermissions
    {

        #region 操作

        /// <summary>
        /// 删除权限值
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public int Delete(string Type, string ClassID)
        {
            // Removes the rows for this type and class across all roles. The result is the number
            // of rows deleted, zero when none matched.
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                return dh.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + SafeNumber(Type) + " and [Classid]=" + SafeNumber(ClassID));
            }
        }


        /// <summary>
        /// 删除权限值
        /// </summary>
        /// <param name="Type">0首页 1站点设置 2管理员管理 3管理菜单 4修改分类管理员密码 5功能菜单 6文件管理
        /// 7功能管理员管理 8在线编辑 9留言管理 10模块配置 11内容 12数据维护备份</param>
        /// <param name="ClassID"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public int Delete(string Type, string ClassID,string RoleID)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // RoleID lands inside IN(...), so a comma list such as "3,5" removes the rows of
                // both roles in one statement.
                return dh.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + SafeNumber(Type) + " and [Classid]=" + SafeNumber(ClassID) + " and [RoleID] in(" + SafeNumber(RoleID) + ")");
            }
        }


        /// <summary>
        /// 删除指定权限中角色的信息
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public int DeleteRole(string Type, string RoleID)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Clears one role's rows for a single type across every class. The same role's
                // rows under other types stay.
                return dh.GetRowCount("Delete From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + SafeNumber(Type) + " and [RoleId]=" + SafeNumber(RoleID));
            }
        }

        /// <summary>
        /// 复制权限
        /// </summary>
        /// <param name="SourceClassID">源操作者的ID</param>
        /// <param name="TargetClassID">目标操作者的ID</param>
        /// <param name="Type">权限类型</param>
        /// <returns></returns>
        public int CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // INSERT ... SELECT copies each row that has the source class and type. It keeps
                // RoleID, Pvalue and PArtiValue and replaces only ClassID with the target. Rows
                // already under the target are kept, so the copies are added beside them. For
                // example, two roles with rows on class 4 produce two new rows on class 9, and the
                // method returns 2.
                return dh.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "]([RoleID],[Type],[ClassID],[Pvalue],[PArtiValue]) SELECT [RoleID],[Type]," + SafeNumber(TargetClassID) + ",[Pvalue],[PArtiValue] FROM [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Classid]=" + SafeNumber(SourceClassID) + " and [Type]=" + SafeNumber(Type) + "");
            }
        }

        /// <summary>
        /// 读取权限的ClassID列表
        /// </summary>
        /// <param name="Type">0首页 1站点设置 2管理员管理 3管理菜单 4修改分类管理员密码 5功能菜单 6文件管理
        /// 7功能管理员管理 8在线编辑 9留言管理 10模块配置 11内容 12数据维护备份</param>
        /// <param name="RoleIDS"></param>
        /// <returns></returns>
        public List<UserPermissionsCatagroy> ReadListClassID(string Type, string RoleIDS)
        {
            List<UserPermissionsCatagroy> sM = new List<UserPermissionsCatagroy>();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Only Classid is read, and there is no DISTINCT. A class shared by several listed
                // roles therefore appears once per role: roles "2,3" both holding class 7 give two
                // entries for 7.
                DataTable DT = dh.GetData("Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + SafeNumber(Type) + " and [Roleid] in (" + SafeNumber(RoleIDS) + ")");
                UserPermissionsCatagroy UPCModel = null;
                foreach (DataRow Row in DT.Rows)
                {
                    UPCModel = new UserPermissionsCatagroy();
                    // DataRow lookup by column name ignores case, so "ClassID" finds the selected
                    // Classid column.
                    UPCModel.ClassID = Row["ClassID"].ToString();
                    sM.Add(UPCModel);
                }
                DT.Dispose();
            }
            return sM;
        }

        /// <summary>
        /// 添加权限
        /// </summary>
        /// <param name="CPModel"></param>
        /// <returns></returns>
        public int Insert(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Every model field, including both permission values, passes through SafeNumber
                // and is written as a bare number, so any non-numeric characters in them are
                // dropped before the insert.
                return dh.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "]([RoleID],[Type],[ClassID],[Pvalue],[PArtiValue]) VALUES(" + SafeNumber(CPModel.RoleID) + "," + SafeNumber(CPModel.Type) + " ," + SafeNumber(CPModel.ClassID) + "," + SafeNumber(CPModel.Pvalue) + "," + SafeNumber(CPModel.PArtiValue) + ")");
            }
        }

        /// <summary>
        /// 更新权限
        /// </summary>
        /// <param name="CPModel"></param>
        /// <returns></returns>
        public int Update(Web.Model.Admin.Manager.CatagroyPermissions CPModel)
        {
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // The row is found by the triple RoleID, Type and ClassID, and only the two values
                // change. A zero result means no such row exists; nothing is inserted here, so a
                // missing row needs Insert.
                return dh.GetRowCount("Update [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] set [Pvalue]=" + SafeNumber(CPModel.Pvalue) + ",[PArtiValue]=" + SafeNumber(CPModel.PArtiValue) + " Where [RoleID]=" + SafeNumber(CPModel.RoleID) + " and [Type]=" + SafeNumber(CPModel.Type) + " and [ClassID]=" + SafeNumber(CPModel.ClassID));
            }
        }

        /// <summary>
        /// 读取权限
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="RoleID"></param>
        /// <returns></returns>
        public Web.Model.Admin.Manager.CatagroyPermissions Read(string Type, string ClassID, string RoleID)
        {
            Web.Model.Admin.Manager.CatagroyPermissions sM = null;
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                DataTable DT = dh.GetData("select [Type],[Classid],[RoleID],[Pvalue],[PartiValue] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [RoleID]=" + SafeNumber(RoleID) + " and [Type]=" + SafeNumber(Type) + " and [ClassID]=" + SafeNumber(ClassID));
                // When no row matches, sM stays null and null is returned. Department.Read instead
                // returns an empty model.
                if (DT.Rows.Count > 0)
                {
                    sM = DataRowToModel(DT.Rows[0]);
                }
            }
            return sM;
        }

        /// <summary>
        /// 读取栏目列表
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="RoleIDs"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type, string ClassID, string RoleIDs)
        {
            List<Web.Model.Admin.Manager.CatagroyPermissions> sM = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Narrows the two-argument ReadList to one class, giving one model per listed role
                // that has a row for it.
                DataTable DT = dh.GetData("Select [Type],[Classid],[RoleID],[Pvalue],[PartiValue] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Classid]=" + SafeNumber(Base.Fun.fun.IsZero(ClassID)) + " and [Type]=" + SafeNumber(Type) + " and [Roleid] in (" + SafeNumber(RoleIDs) + ")");
                foreach (DataRow Row in DT.Rows)
                {
                    sM.Add(DataRowToModel(Row));
                }
                DT.Dispose();
            }
            return sM;
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="RoleIDs"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Manager.CatagroyPermissions> ReadList(string Type, string RoleIDs)
        {
            List<Web.Model.Admin.Manager.CatagroyPermissions> sM = new List<Web.Model.Admin.Manager.CatagroyPermissions>();
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Returns every class row of this type for any of the comma-separated roles, with
                // full values. ReadListClassID, by contrast, fills only ClassID.
                DataTable DT = dh.GetData("Select [Type],[Classid],[RoleID],[Pvalue],[PartiValue] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=" + SafeNumber(Type) + " and [Roleid] in (" + SafeNumber(RoleIDs) + ")");
                foreach (DataRow Row in DT.Rows)
                {
                    sM.Add(DataRowToModel(Row));
                }
                DT.Dispose();
            }
            return sM;
        }


        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="ClassID"></param>
        /// <param name="Url"></param>
        /// <returns></returns> 
        public List<CategoryPermissionsAndRoleName> ReadCate(string Type, string ClassID,string Url)
        {
            List<CategoryPermissionsAndRoleName> sM = new List<CategoryPermissionsAndRoleName>();
            // Single quotes are doubled because Url is placed inside a quoted SQL literal. A null
            // Url stays null and joins the SQL text as empty.
            string safeUrl = Url == null ? null : Url.Replace("'", "''");
            using (Base.Conn.Database dh = new Base.Conn.Database())
            {
                // Lists every role except ID 1 that has a file permission on the Url page or on
                // the fixed article-list view page. Each role is left-joined with its row for this
                // class and type, so roles without one still appear with empty permission columns.
                // Two correlated subqueries add, per role, the file-permission Pvalue for the Url
                // page (Fpvalue) and for the article-list page (FArtipvalue).
                DataTable DT = dh.GetData("SELECT a.[ID],a.[RoleName],b.[Classid],b.[Pvalue],b.[PArtiValue],a.[RoleDescription],(select [Pvalue] FROM [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] as c where c.[roleid]=a.[id] and [FileID] in(SELECT [ID] FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] where [AllUrl]='" + safeUrl + "')) as Fpvalue,(select [Pvalue] FROM [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] as c where c.[roleid]=a.[id] and [FileID] in(SELECT [ID] FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] where [AllUrl]='/Arti/Lists.aspx?action=view')) as FArtipvalue FROM [" + TablePrefix.GetTableName("Manager_Roles") + "] as a left join [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] as b on (b.[roleid]=a.[id] and b.[Classid]=" + SafeNumber(ClassID) + " and b.[Type]=" + SafeNumber(Type) + ") Where a.[id]<>1 and a.[id] in(SELECT [RoleID] FROM [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] where [FileID] in(SELECT [ID] FROM [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] where [AllUrl]='" + safeUrl + "' or [AllUrl]='/Arti/Lists.aspx?action=view'))");
                foreach (DataRow Row in DT.Rows)
                {
                    sM.Add(DataRowToModelAndRole(Row));
                }
                DT.Dispose();
            }
            return sM;
        }

        /// <summary>
        /// 只保留数字、逗号和单个负号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SafeNumber(string value)
        {
            // A null argument comes back as null, which string concatenation in the callers turns
            // into empty text.
            if (value == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                // Keeps digits and commas, plus a minus only when the text built so far is empty
                // or does not end in a minus; every other character is dropped. For example,
                // "1-a-2" becomes "1-2": the 'a' is dropped, so the builder still ends in '-' and
                // the second minus is rejected. Likewise "3, 5" becomes "3,5".
                if ((ch >= '0' && ch <= '9') || ch == ',' || (ch == '-' && (sb.Length == 0 || sb[sb.Length - 1] != '-')))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }


        #endregion

        #region Model转化

        /// <summary>
        /// 转化成Model
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private CategoryPermissionsAndRoleName DataRowToModelAndRole(DataRow dr)
        {
            // Maps a ReadCate row. For a role with no category row, the left join leaves Classid,
            // Pvalue and PartiValue as DBNull, and ToString turns them into empty strings. The
            // three base fields are assigned through a cast to CatagroyPermissions, so the base
            // type's members receive them.
            Web.Model.Admin.Manager.CategoryPermissionsAndRoleName model = new Web.Model.Admin.Manager.CategoryPermissionsAndRoleName();
            model.ID = dr["ID"].ToString();
            model.RoleName = dr["RoleName"].ToString();
            ((Web.Model.Admin.Manager.CatagroyPermissions)model).ClassID = dr["Classid"].ToString();
            ((Web.Model.Admin.Manager.CatagroyPermissions)model).Pvalue = dr["Pvalue"].ToString();
            ((Web.Model.Admin.Manager.CatagroyPermissions)model).PArtiValue = dr["PartiValue"].ToString();
            model.Fpvalue = dr["Fpvalue"].ToString();
            model.FArtipvalue = dr["FArtipvalue"].ToString();
            return model;
        }


        /// <summary>
        /// 转化成Model
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Web.Model.Admin.Manager.CatagroyPermissions DataRowToModel(DataRow dr)
        {
            // Column names match without regard to case, so "Classid" and "PartiValue" read the
            // selected columns whatever casing the SELECT used.
            Web.Model.Admin.Manager.CatagroyPermissions model = new Web.Model.Admin.Manager.CatagroyPermissions();
            model.Type = dr["Type"].ToString();
            model.ClassID = dr["Classid"].ToString();
            model.RoleID = dr["RoleID"].ToString();
            model.Pvalue = dr["Pvalue"].ToString();
            model.PArtiValue = dr["PartiValue"].ToString();
            return model;
        }


        #endregion
    }
}
