/*
 * Admin menu classes in Manager_MenuClass: Pid 0 is a top class, DirectoryName the folder under the
 * admin directory, Key the model/plugin mark.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.Conn;
using Base.Fun;

namespace Web.DAL.Admin.Manager
{
    /// <summary>
    /// Each method opens its own Database and binds every value as a parameter. The only text
    /// spliced into SQL is the fixed Where fragments that this class passes to GetID.
    /// </summary>
    public class MenuClass
    {
        private static string Table { get { return TablePrefix.GetTableName("Manager_MenuClass"); } }

        /// <summary>
        /// 插件菜单(顶级，目录Plus)的ID，没有为空
        /// </summary>
        public string GetPlusID()
        {
            // Looks only at top-level classes, so a nested class with directory "Plus" is not
            // returned.
            return GetID("[Pid]=0 and [DirectoryName]=@Value", "Plus");
        }

        /// <summary>
        /// Matches Key at any level of the menu.
        /// </summary>
        public string GetKeyID(string Key)
        {
            return GetID("[Key]=@Value", Key);
        }

        public string GetDirectoryNameID(string DirectoryName)
        {
            return GetID("[DirectoryName]=@Value", DirectoryName);
        }

        private string GetID(string Where, string Value)
        {
            using (Database db = new Database())
            {
                object id = db.GetValue("Select [Id] From [" + Table + "] Where " + Where + " order by [Id]", db.CreateParameter("@Value", Value ?? "", DbType.String));
                return id == null ? "" : id.ToString();
            }
        }

        /// <summary>
        /// 读取，没有为null
        /// </summary>
        public Web.Model.Admin.Manager.MenuClass View(string Id)
        {
            // Text that pnumeric rejects returns null without querying.
            if (!fun.pnumeric(Id)) return null;
            Web.Model.Admin.Manager.MenuClass model = null;
            using (Database db = new Database())
            {
                DataTable dt = db.GetData("Select [Id],[Pid],[Name],[DirectoryName],[Ishow],[Issys],[Key] From [" + Table + "] Where [Id]=@Id", db.CreateParameter("@Id", int.Parse(Id), DbType.Int32));
                // Unlike Department.Read, a missing row yields null rather than an empty model.
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    model = new Web.Model.Admin.Manager.MenuClass();
                    model.Id = dr["Id"].ToString();
                    model.Pid = dr["Pid"].ToString();
                    model.Name = dr["Name"].ToString();
                    model.DirectoryName = dr["DirectoryName"].ToString();
                    model.Ishow = dr["Ishow"].ToString();
                    model.Issys = dr["Issys"].ToString();
                    model.Key = dr["Key"].ToString();
                }
                dt.Dispose();
            }
            return model;
        }

        /// <summary>
        /// 添加，返回带Id的实体(失败时Id为空)
        /// </summary>
        public Web.Model.Admin.Manager.MenuClass Insert(Web.Model.Admin.Manager.MenuClass model)
        {
            using (Database db = new Database())
            {
                // Pid, Ishow and Issys go through fun.IsZero before int.Parse. Null Name,
                // DirectoryName and Key are stored as "".
                object id = db.GetNewID("Insert into [" + Table + "]([Pid],[Name],[DirectoryName],[Ishow],[Issys],[Key]) values(@Pid,@Name,@DirectoryName,@Ishow,@Issys,@Key)",
                    db.CreateParameter("@Pid", int.Parse(fun.IsZero(model.Pid)), DbType.Int32), db.CreateParameter("@Name", model.Name ?? "", DbType.String),
                    db.CreateParameter("@DirectoryName", model.DirectoryName ?? "", DbType.String), db.CreateParameter("@Ishow", int.Parse(fun.IsZero(model.Ishow)), DbType.Int32),
                    db.CreateParameter("@Issys", int.Parse(fun.IsZero(model.Issys)), DbType.Int32), db.CreateParameter("@Key", model.Key ?? "", DbType.String));
                // Id stays "" unless GetNewID returns a value that pnumeric accepts.
                model.Id = id != null && fun.pnumeric(id.ToString()) ? id.ToString() : "";
            }
            return model;
        }

        /// <summary>
        /// 改名：Key相同的分类与菜单文件，返回分类的影响行数
        /// </summary>
        public int UpdateNameOnKey(string Name, string Key)
        {
            using (Database db = new Database())
            {
                int rows = db.GetRowCount("Update [" + Table + "] Set [Name]=@Name Where [Key]=@Key", db.CreateParameter("@Name", Name ?? "", DbType.String), db.CreateParameter("@Key", Key ?? "", DbType.String));
                // Menu files sharing the Key get the same name. This statement's row count is
                // discarded, so the result covers classes only.
                db.ExeSql("Update [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] Set [FileName]=@Name Where [Key]=@Key", db.CreateParameter("@Name", Name ?? "", DbType.String), db.CreateParameter("@Key", Key ?? "", DbType.String));
                return rows;
            }
        }

        /// <summary>
        /// 删除Key或目录为KeyOrPath的分类，连同下级分类、其菜单文件与文件权限；返回删除的分类数
        /// </summary>
        public int DeleteOnKeyOrPath(string KeyOrPath)
        {
            List<int> ids = new List<int>();
            using (Database db = new Database())
            {
                DataTable dt = db.GetData("Select [Id] From [" + Table + "] Where [Key]=@Value or [DirectoryName]=@Value", db.CreateParameter("@Value", KeyOrPath ?? "", DbType.String));
                foreach (DataRow dr in dt.Rows) ids.Add(int.Parse(dr["Id"].ToString()));
                dt.Dispose();
                // ids.Count is re-read on every pass, so children appended during the loop are
                // visited too, and the whole subtree is collected. Example: class 5 matches, its
                // children are 8 and 9, and 9 has child 12. That gives [5,8,9,12], and the method
                // returns 4.
                for (int i = 0; i < ids.Count; i++)
                {
                    dt = db.GetData("Select [Id] From [" + Table + "] Where [Pid]=@Id", db.CreateParameter("@Id", ids[i], DbType.Int32));
                    foreach (DataRow dr in dt.Rows) ids.Add(int.Parse(dr["Id"].ToString()));
                    dt.Dispose();
                }
                string files = TablePrefix.GetTableName("Manager_MenuFiles");
                foreach (int id in ids)
                {
                    // Permissions are deleted first because the subquery finds them through the
                    // class's file rows, which the next statement removes.
                    db.ExeSql("Delete From [" + TablePrefix.GetTableName("Manager_FilePermissions") + "] Where [FileID] in(Select [ID] From [" + files + "] Where [Mcid]=@Id)", db.CreateParameter("@Id", id, DbType.Int32));
                    db.ExeSql("Delete From [" + files + "] Where [Mcid]=@Id", db.CreateParameter("@Id", id, DbType.Int32));
                    db.ExeSql("Delete From [" + Table + "] Where [Id]=@Id", db.CreateParameter("@Id", id, DbType.Int32));
                }
            }
            return ids.Count;
        }

        /// <summary>
        /// 显示的分类(Ishow=1)及其显示的菜单文件：[Id],[Pid],[Name],[FileID],[FileName],[AllUrl]
        /// </summary>
        public DataTable ReadMenuList()
        {
            using (Database db = new Database())
            {
                // Both the class and the file must have Ishow=1, and a shown class with no shown
                // files produces no row. Each row is one file, with its class columns repeated.
                return db.GetData("Select c.[Id],c.[Pid],c.[Name],f.[ID] as [FileID],f.[FileName],f.[AllUrl] From [" + Table + "] c inner join [" + TablePrefix.GetTableName("Manager_MenuFiles") + "] f on f.[Mcid]=c.[Id] Where c.[Ishow]=1 and f.[Ishow]=1 order by c.[Id],f.[ID]");
            }
        }

        /// <summary>
        /// 显示的顶级分类：[Id],[Name]
        /// </summary>
        public DataTable ReadTopList()
        {
            using (Database db = new Database())
            {
                // Child classes are not included. Callers match them to a top class through Pid in
                // ReadMenuList.
                return db.GetData("Select [Id],[Name] From [" + Table + "] Where [Pid]=0 and [Ishow]=1 order by [Id]");
            }
        }
    }
}
