/*
 * Stores and queries site records in the WebIIS_DoMain table: web name, domain name, physical
 * path, status, FTP settings and an IsDoMain flag. Each method creates its own Database, runs one
 * statement and disposes it, so calls share no state. Exist and ExistID count clashes on name,
 * path or domain name, Insert, Update, SetStatus and Delete write rows, and the read methods map
 * rows to DoMain models. The two assignment lists fill only four columns, while Read and ReadList
 * map every column through DataRowToModel. View returns one filtered page of records as JSON, and
 * ids placed into SQL text go through SafeInt or SafeIntList.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;

/**
* 文件名     	：    DoMain.cs
* 功能描述     	：    表[WebIIS_DoMain]的数据访问类
**/
namespace Web.DAL.Admin.WebIIS
{
    public class DoMain
    {
        /// <summary>
        /// 判断是否存在，用于修改
        /// </summary>
        public int ExistID(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            Database data = new Database();
            // The model's ID passes through Base.Fun.fun.IsZero before it is bound as an Int32.
            DbParameter[] _DbParameters={data.CreateParameter("@webname", DModel.WebName,DbType.String),
										 data.CreateParameter("@path", DModel.Path,DbType.String),
                                         data.CreateParameter("@domainname",DModel.DoMainName,DbType.String), 
										 data.CreateParameter("@id",Base.Fun.fun.IsZero(DModel.ID),DbType.Int32)};
            // Counts other rows that share the web name, path or domain name, leaving out the row
            // with the model's own id. For example, editing id 5 to web name "a" while id 7
            // already uses "a" gives 1, and keeping id 5's own values gives 0.
            int reVal = int.Parse(data.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] where ([webname]=@webname or [path]=@path or [domainname]=@domainname) and [id]<>@id", _DbParameters).ToString());
            data.Dispose();
            return reVal;
        }
        /// <summary>
        /// 判断域名站点物理路径是否存在
        /// </summary>
        public int Exist(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            Database data = new Database();
            DbParameter[] _DbParameters={data.CreateParameter("@webname", DModel.WebName,DbType.String),
										 data.CreateParameter("@path", DModel.Path,DbType.String),
										 data.CreateParameter("@domainname",DModel.DoMainName,DbType.String)};
            // Counts clashes the same way but excludes no id, so it suits a record not yet stored.
            // A row matching on several fields is still counted once.
            int reVal = int.Parse(data.GetValue("select Count(Id) From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] where ([webname]=@webname or [path]=@path or [domainname]=@domainname)", _DbParameters).ToString());
            data.Dispose();
            return reVal;
        }
        /// <summary>
        /// 修改 DoMain
        /// </summary>
        /// <param name="DoMain_Model">DoMain实体</param>
        /// <returns>结果</returns>
        public int Update(Web.Model.Admin.WebIIS.DoMain DModel)
        {
            Database data = new Database();
            DbParameter[] _DbParameters = {
											data.CreateParameter("@WebName", DModel.WebName, DbType.String),
											data.CreateParameter("@DomainName", DModel.DoMainName, DbType.String),
											data.CreateParameter("@FtpIP", DModel.FtpIP, DbType.String),
											data.CreateParameter("@FtpUName", DModel.FtpUName, DbType.String),
											data.CreateParameter("@FtpUPass", DModel.FtpUPass, DbType.String),
											data.CreateParameter("@FtpPost", DModel.FtpPort, DbType.Int32),
											data.CreateParameter("@FtpPassive", DModel.FtpPassive, DbType.Int32),
											data.CreateParameter("@FtpPath", DModel.FtpPath, DbType.String),
											data.CreateParameter("@DelSourceFile", DModel.DelSourceFile, DbType.Int32),
                                            data.CreateParameter("@IsDoMain", DModel.IsDoMain, DbType.Int32),
                                            data.CreateParameter("@id", DModel.ID, DbType.Int32)
                                          };
            // Path and Status are not in the SET list, so an update never changes them; Status
            // changes only through SetStatus. The model's FtpPort is written to the column spelled
            // FtpPost, and the id is bound as a parameter. Returns the number of rows changed.
            int _Result = data.GetRowCount("UPDATE [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] SET [WebName] = @WebName,[DomainName] = @DomainName,[FtpIP] = @FtpIP,[FtpUName] = @FtpUName,[FtpUPass] = @FtpUPass,[FtpPost] = @FtpPost,[FtpPassive] = @FtpPassive,[FtpPath] = @FtpPath,[DelSourceFile] = @DelSourceFile,[IsDoMain]=@IsDoMain WHERE [id]=@id", _DbParameters);
            data.Dispose();
            return _Result;
        }
        /// <summary>
        /// 新增 DoMain
        /// </summary>
        public Web.Model.Admin.WebIIS.DoMain Insert(Web.Model.Admin.WebIIS.DoMain DoMainModel)
        {
            Database data = new Database();
            DbParameter[] _DbParameters = {	data.CreateParameter("@WebName", DoMainModel.WebName,DbType.String),
											data.CreateParameter("@DomainName", DoMainModel.DoMainName,DbType.String),
											data.CreateParameter("@Path", DoMainModel.Path,DbType.String),
											data.CreateParameter("@Status", DoMainModel.Status,DbType.Int32), 
                                            data.CreateParameter("@FtpIP", DoMainModel.FtpIP,DbType.String),
											data.CreateParameter("@FtpUName", DoMainModel.FtpUName,DbType.String),
											data.CreateParameter("@FtpUPass", DoMainModel.FtpUPass,DbType.String),
											data.CreateParameter("@FtpPost", DoMainModel.FtpPort,DbType.Int32),
											data.CreateParameter("@FtpPassive", DoMainModel.FtpPassive,DbType.Int32),
											data.CreateParameter("@FtpPath", DoMainModel.FtpPath,DbType.String),
											data.CreateParameter("@DelSourceFile", DoMainModel.DelSourceFile, DbType.Int32),
                                            data.CreateParameter("@IsDoMain", DoMainModel.IsDoMain,DbType.Int32) };
            string sqlString = "INSERT INTO [" + TablePrefix.GetTableName("WebIIS_DoMain") + "]([WebName],[DomainName],[Path],[Status],[FtpIP],[FtpUName],[FtpUPass],[FtpPost],[FtpPassive],[FtpPath],[DelSourceFile],[IsDoMain])VALUES (@WebName,@DomainName,@Path,@Status,@FtpIP,@FtpUName,@FtpUPass,@FtpPost,@FtpPassive,@FtpPath,@DelSourceFile,@IsDoMain)";
            // Path and Status are written only here. The new id from GetNewID is stored on the
            // same model, which is then returned.
            DoMainModel.ID = data.GetNewID(sqlString, _DbParameters).ToString();
            data.Dispose();
            return DoMainModel;
        }
        /// <summary>
        /// 删除 DoMain
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>结果</returns>
        public int Delete(string id)
        {
            Database data = new Database();
            // Takes one id or a comma list: "3,5" deletes both rows, "3,abc" deletes only 3, and
            // text with no number becomes in(0). Returns the number of deleted rows.
            int reVal = data.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] WHERE [ID] in({0})", SafeIntList(id)));
            data.Dispose();
            return reVal;
        }
        public void SetStatus(string status, string id)
        {
            Database data = new Database();
            // Status comes first in the argument list. A non-numeric status writes 0, and a
            // non-numeric id targets id 0.
            data.ExeSql("Update [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] set [status]=" + SafeInt(status) + " Where [id]=" + SafeInt(id));
            data.Dispose();
        }
        /// <summary>
        /// 获取 DoMain ID
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>DoMain_Model</returns>
        public Web.Model.Admin.WebIIS.DoMain Read(string id)
        {
            Web.Model.Admin.WebIIS.DoMain reVal = null;
            Database data = new Database();
            DataTable table = new DataTable();
            table = data.GetData("SELECT [Id],[WebName],[DomainName],[Path],[Status],[FtpIP],[FtpUName],[FtpUPass],[FtpPost],[FtpPassive],[FtpPath],[DelSourceFile],[IsDoMain] FROM [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] Where id=" + SafeInt(id));
            data.Dispose();
            // Returns null when no row has the id.
            if (table.Rows.Count > 0)
            {
                reVal = DataRowToModel(table.Rows[0]);
            }
            table.Dispose();
            return reVal;
        }
        /// <summary>
        /// 栏目获取域名(特殊页面专用) 
        /// </summary>
        /// <param name="ClassId">栏目编号</param>
        /// <param name="ID">当前域名编号</param>
        /// <returns></returns>
        public List<Web.Model.Admin.WebIIS.DoMain> ReadList_Special(string ClassId, string id)
        {
            Database data = new Database();
            // Lists domains with IsDoMain=0 that are either the current domain id, or not used by
            // any category and not used by a special other than ClassId. For example, if domain 4
            // belongs to special 9 and domain 6 to a category, a call with ClassId 9 lists 4 but
            // not 6, unless id is 6.
            DataTable table = data.GetData("Select [id],[WebName],[DomainName],[Status] From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] Where [IsDoMain]=0 and ([id]=" + SafeInt(id) + " or ( [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Category") + "] Where [DoMainid]<>0) and [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Special") + "] Where [DoMainid]<>0 and [Specialid]<>" + SafeInt(ClassId) + "))) order by [id] desc");
            data.Dispose();
            List<Web.Model.Admin.WebIIS.DoMain> reVal = new List<Web.Model.Admin.WebIIS.DoMain>();
            foreach (DataRow dr in table.Rows)
            {
                // Only id, web name, domain name and status are filled, so the path and FTP fields
                // keep the model's defaults.
                Web.Model.Admin.WebIIS.DoMain model = new Model.Admin.WebIIS.DoMain();
                model.ID = dr["id"].ToString();
                model.WebName = dr["WebName"].ToString();
                model.DoMainName = dr["DomainName"].ToString();
                model.Status = dr["Status"].ToString();
                reVal.Add(model);
            }
            table.Dispose();
            return reVal;
        }
        /// <summary>
        /// 栏目获取域名(栏目页面专用) 
        /// </summary>
        /// <param name="ClassId">栏目编号</param>
        /// <param name="ID">当前域名编号</param>
        /// <returns></returns>
        public List<Web.Model.Admin.WebIIS.DoMain> ReadList_Category(string ClassId, string id)
        {
            Database data = new Database();
            // Mirrors ReadList_Special with the roles swapped. A domain used by a category other
            // than ClassId is excluded, and so is a domain used by any special, unless it is the
            // current id.
            DataTable table = data.GetData("Select [id],[WebName],[DomainName],[Status] From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] Where [IsDoMain]=0 and ([id]=" + SafeInt(id) + " or( [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Category") + "] Where [DoMainid]<>0 and [Classid]<>" + SafeInt(ClassId) + ") and  [id] not in(select [DoMainId] From [" + TablePrefix.GetTableName("Special") + "] Where [DoMainid]<>0))) order by [id] desc");
            data.Dispose();
            List<Web.Model.Admin.WebIIS.DoMain> reVal = new List<Web.Model.Admin.WebIIS.DoMain>();
            foreach (DataRow dr in table.Rows)
            {
                Web.Model.Admin.WebIIS.DoMain model = new Model.Admin.WebIIS.DoMain();
                model.ID = dr["id"].ToString();
                model.WebName = dr["WebName"].ToString();
                model.DoMainName = dr["DomainName"].ToString();
                model.Status = dr["Status"].ToString();
                reVal.Add(model);
            }
            table.Dispose();
            return reVal;
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns>DoMain 列表</returns>
        public List<Web.Model.Admin.WebIIS.DoMain> ReadList()
        {
            Database data = new Database();
            // Returns all records, highest id first, fully mapped.
            DataTable table = data.GetData("Select [Id],[WebName],[DomainName],[Path],[Status],[FtpIP],[FtpUName],[FtpUPass],[FtpPost],[FtpPassive],[FtpPath],[DelSourceFile],[IsDoMain] From [" + TablePrefix.GetTableName("WebIIS_DoMain") + "] order by [id] desc");
            data.Dispose();
            List<Web.Model.Admin.WebIIS.DoMain> reVal = new List<Web.Model.Admin.WebIIS.DoMain>();
            foreach (DataRow dr in table.Rows)
            {
                reVal.Add(DataRowToModel(dr));
            }
            table.Dispose();
            return reVal;
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns>DoMain 列表</returns>
        public string View(int PageSize, string webname, string domainname, string path)
        {
            global::System.Text.StringBuilder reVal = new global::System.Text.StringBuilder();
            DataTable table = new DataTable();
            // Builds one page through Dividepage in ascending id order and returns it as JSON,
            // together with the page number and total row count that divide reports.
            Base.Page.Dividepage divide=new Base.Page.Dividepage();
            try
            {
                divide.PageSize = PageSize;
                divide.TableName = "[" + TablePrefix.GetTableName("WebIIS_DoMain") + "]";
                divide.OrderBy = "order by [id]";
                divide.Index="[id]";
                divide.Field = "[Id],[WebName],[DomainName],[IsDoMain],[Path],'',[Status]";
                // Each non-empty filter adds a bound parameter and a LIKE condition, with '%'
                // pieces passed on both sides of the parameter.
                if (webname.Length > 0)
                {
                    divide.CreateParameter("@WebName", webname, DbType.String);
                    divide.FilterList.Add(" [WebName] like " + Difference.SplitJointString("", "'%'", "@WebName", "'%'"));
                }
                if (domainname.Length > 0)
                {
                    divide.CreateParameter("@DoMainName", domainname, DbType.String);
                    divide.FilterList.Add(" [DoMainName] like " + Difference.SplitJointString("", "'%'", "@DoMainName", "'%'"));
                }
                if (path.Length > 0)
                {
                    divide.CreateParameter("@Path", path, DbType.String);
                    divide.FilterList.Add(" [Path] like " + Difference.SplitJointString("", "'%'", "@Path", "'%'"));
                }
                table = divide.getrows();
                reVal.Append(Json.DataTable2Json(divide.Page, divide.TotalRow, table, null));
            }
            catch (Exception ex)
            {
                // Any failure is logged through WriteError, including a null filter argument
                // reaching .Length. The method then returns whatever was appended, which is an
                // empty string if the JSON step was not reached.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                // Disposal runs on both paths. Because table starts as an empty DataTable, it can
                // be disposed even when getrows never ran.
                table.Dispose();
                divide.Dispose();
            }
            return reVal.ToString();
        }
        /// <summary>
        /// 把DataRow转化为Model
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>DoMain_Model</returns>
        private Web.Model.Admin.WebIIS.DoMain DataRowToModel(DataRow dr)
        {
            // Column names are given in mixed case, and DataRow lookup falls back to
            // case-insensitive matching, so "domainname" finds DomainName. The row must contain
            // all thirteen columns, which Read and ReadList select.
            Web.Model.Admin.WebIIS.DoMain reVal = new Web.Model.Admin.WebIIS.DoMain();
            reVal.ID = dr["ID"].ToString();
            reVal.WebName = dr["WebName"].ToString();
            reVal.DoMainName = dr["domainname"].ToString();
            reVal.Path = dr["path"].ToString();
            reVal.Status = dr["status"].ToString();
            reVal.FtpIP = dr["ftpip"].ToString();
            reVal.FtpUName = dr["ftpuname"].ToString();
            reVal.FtpUPass = dr["ftpupass"].ToString();
            // The model's FtpPort is read from the column named FtpPost, matching what Insert and
            // Update write.
            reVal.FtpPort = dr["FtpPost"].ToString();
            reVal.FtpPassive = dr["ftppassive"].ToString();
            reVal.FtpPath = dr["ftppath"].ToString();
            reVal.DelSourceFile = dr["delsourcefile"].ToString();
            reVal.IsDoMain = dr["IsDoMain"].ToString();
            return reVal;
        }
        /// <summary>
        /// 转为整数字符串，无效时为0
        /// </summary>
        private static string SafeInt(string value)
        {
            int number;
            // For example, "12" gives "12", while "12a" or null gives "0", so invalid input
            // produces a statement that targets id 0.
            return int.TryParse(value, out number) ? number.ToString() : "0";
        }
        /// <summary>
        /// 转为逗号分隔的整数列表，无效项忽略
        /// </summary>
        private static string SafeIntList(string value)
        {
            List<string> reVal = new List<string>();
            // Entries are trimmed before parsing, so "1, 2" gives "1,2". Null is treated as an
            // empty string.
            foreach (string item in (value ?? "").Split(','))
            {
                int number;
                if (int.TryParse(item.Trim(), out number)) { reVal.Add(number.ToString()); }
            }
            // Returns "0" when no entry parses, so DELETE ... in(...) never receives an empty
            // list.
            return reVal.Count > 0 ? string.Join(",", reVal.ToArray()) : "0";
        }
    }
}
