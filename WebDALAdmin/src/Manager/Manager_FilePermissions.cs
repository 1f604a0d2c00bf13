/*
 * Page permissions of roles in Manager_FilePermissions: RoleID, FileID (Manager_MenuFiles.ID) and
 * Pvalue, the granted permission bits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// Each method opens and disposes its own Database, and role IDs reach the SQL only as bound
    /// parameters built by RoleParameters.
    /// </summary>
    public class Manager_FilePermissions
    {
        /// <summary>
        /// The table name is looked up through TablePrefix on every read of this property.
        /// </summary>
        private static string Table { get { return TablePrefix.GetTableName("Manager_FilePermissions"); } }

        /// <summary>
        /// 角色ID(逗号分隔，只取数字)的参数名列表
        /// </summary>
        private static string RoleParameters(Database db, string RoleIDs, List<DbParameter> ps)
        {
            // The names go into the caller's IN list, and the matching parameters are added to ps.
            // A null RoleIDs is treated as empty text.
            List<string> names = new List<string>();
            foreach (string id in (RoleIDs ?? "").Split(','))
            {
                // Only pieces that fun.pnumeric accepts are kept. If it accepts "3" and "5" but
                // not "x", then "3,x,5" yields "@R0,@R1" bound to 3 and 5. The suffix counts kept
                // pieces, not positions.
                if (fun.pnumeric(id))
                {
                    names.Add("@R" + names.Count);
                    ps.Add(db.CreateParameter(names[names.Count - 1], int.Parse(id), DbType.Int32));
                }
            }
            return String.Join(",", names.ToArray());
        }

        /// <summary>
        /// 这些角色的文件权限：[FileID],[AllUrl],[Pvalue]
        /// </summary>
        public DataTable ReadRoleFiles(string RoleIDs)
        {
            using (Database db = new Database())
            {
                List<DbParameter> ps = new List<DbParameter>();
                string list = RoleParameters(db, RoleIDs, ps);
                // When no role ID survives, an empty DataTable is returned and the query never
                // runs. The inner join drops permission rows whose file no longer exists. A file
                // granted to two roles appears once per role.
                return ps.Count == 0 ? new DataTable() : db.GetData_List("Select p.[FileID],f.[AllUrl],p.[Pvalue] From [" + Table + "] p inner join [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] f on f.[ID]=p.[FileID] Where p.[RoleID] in(" + list + ")", ps);
            }
        }

        /// <summary>
        /// 全部菜单文件与所属分类：[ID],[FileName],[Name]
        /// </summary>
        public DataTable ReadFileList()
        {
            using (Database db = new Database())
            {
                // The inner join leaves out files whose Mcid matches no class. The sort groups
                // files under their class, with classes ordered by parent.
                return db.GetData("Select f.[ID],f.[FileName],c.[Name] From [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] f inner join [" + TablePrefix.GetTableName("Manager_MenuClass") + "] c on c.[Id]=f.[Mcid] order by c.[Pid],c.[Id],f.[ID]");
            }
        }

        /// <summary>
        /// 在一个事务中用FileValues(文件ID→权限值)替换角色的全部文件权限，成功为true
        /// </summary>
        public bool Update(string RoleID, Dictionary<int, int> FileValues)
        {
            int role = int.Parse(fun.IsZero(RoleID));
            Database db = new Database(true);
            // Deleting first makes FileValues the complete new set. An empty dictionary leaves the
            // role with no file permissions and returns the delete's result.
            bool ok = db.ExeSql("Delete From [" + Table + "] Where [RoleID]=@RoleID", db.CreateParameter("@RoleID", role, DbType.Int32));
            foreach (KeyValuePair<int, int> v in FileValues)
            {
                // Once any statement fails, ok stays false and the remaining inserts are skipped.
                // With {4:1, 9:3}, a failed first insert means the second never runs.
                if (!ok) break;
                ok = db.ExeSql("Insert into [" + Table + "]([RoleID],[FileID],[Pvalue]) values(@RoleID,@FileID,@Pvalue)", db.CreateParameter("@RoleID", role, DbType.Int32), db.CreateParameter("@FileID", v.Key, DbType.Int32), db.CreateParameter("@Pvalue", v.Value, DbType.Int32));
            }
            db.Dispose();
            return ok;
        }

        /// <summary>
        /// 删除这些角色的文件权限
        /// </summary>
        public int DeleteRoles(string RoleIDs)
        {
            using (Database db = new Database())
            {
                List<DbParameter> ps = new List<DbParameter>();
                string list = RoleParameters(db, RoleIDs, ps);
                // With no usable role IDs, this returns 0 without running a query.
                return ps.Count == 0 ? 0 : db.GetRowCount_List("Delete From [" + Table + "] Where [RoleID] in(" + list + ")", ps);
            }
        }
    }
}
