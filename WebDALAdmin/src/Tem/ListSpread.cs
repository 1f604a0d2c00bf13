/*
 * Reads and writes per-list style entries (CSS class name, CSS text and linked style module) in
 * one prefixed table, and loads them from XML. Each method opens its own Database, runs one
 * statement and disposes it, so calls share no state and need no set order. Comma-separated id
 * arguments pass through SafeIds before they are placed into SQL text. ExistID and Exist count
 * clashing class names per list before an update or an insert. The read methods map rows onto the
 * ListSpread model or onto ListSpreadOnStyleModel, and View returns a JSON page built by
 * Dividepage.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Fun;
using Base.Error;
using Base.Conn;
using Base.Page;
using Web.Model.Admin.Tem;
using System.Collections.Generic;
namespace Web.DAL.Admin.Tem
{
    public class ListSpread
    {

        /// <summary>
        /// Rebuilds a comma-separated id list from only the parts that parse as a long, so only
        /// digits, signs and commas reach the SQL it is put into. For example, " 3, x,+5" becomes
        /// "3,5". Null or empty input is returned unchanged, and if no part parses the result is an
        /// empty string.
        /// </summary>
        private static String SafeIds(String ids)
        {
            if (String.IsNullOrEmpty(ids)) return ids;
            List<string> parts = new List<string>();
            foreach (string part in ids.Split(','))
            {
                long value;
                if (long.TryParse(part.Trim(), out value)) parts.Add(value.ToString());
            }
            return String.Join(",", parts);
        }

        /// <summary>
        /// Counts the other rows in the same list that already use this CssName, leaving out the
        /// row with the model's own id, so editing a record without renaming it does not count as a
        /// clash. A result above zero means the name is taken.
        /// </summary>
        public int ExistID(Web.Model.Admin.Tem.ListSpread LSModel)
        {
            Database db = new Database();
            DbParameter[] arrPar ={
									   db.CreateParameter("@CssName",LSModel.CssName,DbType.String),
                                       db.CreateParameter("@listid",LSModel.ListId,DbType.Int32),
                                       db.CreateParameter("@id",LSModel.Id.IsZero(),DbType.Int32),

								   };
            int result = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where ([CssName]=@CssName and [listid]=@listid and [id]<>@id)", arrPar).ToString());
            db.Dispose();
            return result;
        }

        /// <summary>
        /// Same duplicate count as ExistID but with no id to leave out, for checking a new record
        /// before Insert.
        /// </summary>
        public int Exist(Web.Model.Admin.Tem.ListSpread LSModel)
        {
            Database db = new Database();
            DbParameter[] arrPar ={
									   db.CreateParameter("@CssName",LSModel.CssName,DbType.String),
                                       db.CreateParameter("@listid",LSModel.ListId,DbType.Int32),
								   };
            int result = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where ([CssName]=@CssName and [listid]=@listid)", arrPar).ToString());
            db.Dispose();
            return result;
        }

        /// <summary>
        /// Adds a row under the model's list and returns the same model object with Id set to the
        /// new key.
        /// </summary>
        public Web.Model.Admin.Tem.ListSpread Insert(Web.Model.Admin.Tem.ListSpread SPModel)
        {
            Database db = new Database();
            DbParameter[] arrPar ={
									   db.CreateParameter("@CssName",SPModel.CssName,DbType.String),
									   db.CreateParameter("@Css",SPModel.Css,DbType.String),
                                       db.CreateParameter("@StyleModuleId",SPModel.StyleModuleId,DbType.Int32),
									   db.CreateParameter("@Listid",SPModel.ListId.IsZero(),DbType.Int32),
								   };
            String Sql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "]([CssName],[Css],[StyleModuleId],[Listid])VALUES(@CssName,@Css,@StyleModuleId,@Listid)";
            // GetNewID runs the insert and hands back the generated key, which is stored as a
            // string on the model.
            SPModel.Id = db.GetNewID(Sql, arrPar).ToString();
            db.Dispose();
            return SPModel;
        }

        /// <summary>
        /// Changes only CssName, Css and StyleModuleId; the row's Listid is left as it is. Returns
        /// the count that GetRowCount gives for the statement.
        /// </summary>
        public int Update(Web.Model.Admin.Tem.ListSpread LSModel)
        {
            Database db = new Database();
            DbParameter[] arrPar ={
									   db.CreateParameter("@CssName",LSModel.CssName,DbType.String),
									   db.CreateParameter("@Css",LSModel.Css,DbType.String),
                                       db.CreateParameter("@StyleModuleId",LSModel.StyleModuleId,DbType.Int32),
                                       db.CreateParameter("@ID",LSModel.Id,DbType.Int32),
								   };
            String Sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] SET [CssName] = @CssName,[Css]=@Css,[StyleModuleId]=@StyleModuleId WHERE [ID]=@ID";
            int result = db.GetRowCount(Sql, arrPar);
            db.Dispose();
            return result;
        }

        /// <summary>
        /// Deletes every entry whose ID is in the comma-separated list, for example "4,9" removes
        /// rows 4 and 9.
        /// </summary>
        public int Delete(String ids)
        {
            Database db = new Database();
            int result = db.GetRowCount(String.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [ID] in({0})", SafeIds(ids)));
            db.Dispose();
            return result;
        }

        /// <summary>
        /// Deletes all entries linked to any of the given style module ids, so entries do not keep
        /// pointing at a removed module.
        /// </summary>
        public int DeleteOnStyleModel(String stylemodelid)
        {
            Database db = new Database();
            int result = db.GetRowCount(String.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [StyleModuleID] in({0})", SafeIds(stylemodelid)));
            db.Dispose();
            return result;
        }

        /// <summary>
        /// Deletes all entries that belong to any of the given list ids.
        /// </summary>
        public int DeleteOnList(String listid)
        {
            Database db = new Database();
            string sql = String.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [listid] in({0})", SafeIds(listid));
            int result = db.GetRowCount(sql);
            db.Dispose();
            return result;
        }

        /// <summary>
        /// Stamps the row with the current local time, formatted to whole seconds, as its CSS
        /// change time.
        /// </summary>
        public void SetCssModiTime(string SpID)
        {
            Database db = new Database();
            DbParameter[] arrPar ={
									   db.CreateParameter("@CssModiTime",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime),
								   };
            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] SET [CssModiTime]=@CssModiTime Where [ID]=" + SafeIds(SpID), arrPar);
            db.Dispose();
        }

        /// <summary>
        /// Returns models with only Id filled, one for each entry that uses any of the given style
        /// modules; the other fields stay at their defaults.
        /// </summary>
        public List<Web.Model.Admin.Tem.ListSpread> ReadStyleModelList(String stylemoduleid)
        {
            Database db = new Database();
            DataTable dt = db.GetData(string.Format("Select [Id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [StyleModuleID] in({0})", SafeIds(stylemoduleid)));
            db.Dispose();
            List<Web.Model.Admin.Tem.ListSpread> arr = new List<Web.Model.Admin.Tem.ListSpread>();
            foreach (DataRow row in dt.Rows)
            {
                Web.Model.Admin.Tem.ListSpread d = new Web.Model.Admin.Tem.ListSpread();
                d.Id = row["ID"].ToString();
                arr.Add(d);
            }
            return arr;
        }

        /// <summary>
        /// Lists one list's entries together with the title of the style module each one uses. The
        /// left join keeps entries whose module row is missing, and their DBNull title becomes an
        /// empty string through ToString.
        /// </summary>
        public List<ListSpreadOnStyleModel> ReadList_StyleModelMessList(String ListID)
        {
            Database db = new Database();
            String sql = "SELECT a.[Id],a.[CssName],a.[Css],b.[Title] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as b on (a.[StyleModuleId]=b.[id]) Where a.[Listid]=" + "{0}";
            DataTable dt = db.GetData(string.Format(sql, SafeIds(ListID)));
            db.Dispose();
            List<ListSpreadOnStyleModel> list = new List<ListSpreadOnStyleModel>();
            foreach (DataRow row in dt.Rows)
            {
                ListSpreadOnStyleModel ls = new ListSpreadOnStyleModel();
                ls.Id = row["ID"].ToString();
                ls.CssName = row["CssName"].ToString();
                ls.Css = row["Css"].ToString();
                ls.Title = row["Title"].ToString();
                list.Add(ls);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// Like ReadStyleModelList, but it selects by list ids and fills only Id.
        /// </summary>
        public List<Web.Model.Admin.Tem.ListSpread> ReadListIDList(String listid)
        {
            Database db = new Database();
            DataTable dt = db.GetData(string.Format("Select [Id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [listid] in({0})", SafeIds(listid)));
            db.Dispose();
            List<Web.Model.Admin.Tem.ListSpread> arr = new List<Web.Model.Admin.Tem.ListSpread>();
            foreach (DataRow row in dt.Rows)
            {
                Web.Model.Admin.Tem.ListSpread d = new Web.Model.Admin.Tem.ListSpread();
                d.Id = row["ID"].ToString();
                arr.Add(d);
            }
            return arr;
        }

        /// <summary>
        /// Returns the Id column of the matching row as a string.
        /// </summary>
        public String ReadIDIsExist(String id)
        {
            Database db = new Database();
            id = db.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where [id]=" + id.IsZero()).ToString();
            db.Dispose();
            return id;
        }

        /// <summary>
        /// Loads one entry by id. Returns null when no row matches, and also when the query throws,
        /// because the exception is only logged. The finally block disposes the table and the
        /// connection in both cases.
        /// </summary>
        public Web.Model.Admin.Tem.ListSpread Read(string id)
        {
            Web.Model.Admin.Tem.ListSpread Model = null;
            Database db = new Database();
            #region sql查询语句
            DataTable dt = new DataTable();
            try
            {
                dt = db.GetData(String.Format("SELECT [Id],[CssName],[Css],[StyleModuleId],[Listid] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where [id]={0}", id.IsZero()));
                if (dt.Rows.Count > 0)
                {
                    Model = new Web.Model.Admin.Tem.ListSpread();
                    Model.Id = dt.Rows[0]["Id"].ToString();
                    Model.CssName = dt.Rows[0]["CssName"].ToString();
                    Model.Css = dt.Rows[0]["Css"].ToString();
                    Model.StyleModuleId = dt.Rows[0]["StyleModuleId"].ToString();
                    Model.ListId = dt.Rows[0]["Listid"].ToString();
                }
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                db.Dispose();
            }
            #endregion
            return Model;
        }

        /// <summary>
        /// Builds models from an XML data file, using a separate schema file for the table's
        /// structure. Returns an empty list when the file has no rows.
        /// </summary>
        public List<Web.Model.Admin.Tem.ListSpread> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.ListSpread> Arr = new List<Web.Model.Admin.Tem.ListSpread>();
            DataTable dt = new DataTable();
            // The schema is read first so the table has its columns and types before ReadXml fills
            // in rows.
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Maps lower-cased column names to their real names so each field is copied only
                // if the XML has that column under any casing. Two columns that differ only by
                // case would make Add throw.
                Dictionary<string, string> Model = new Dictionary<string, string>();
                foreach (DataColumn item in dt.Columns)
                {
                    Model.Add(item.ColumnName.ToLower(), item.ColumnName);
                }
                foreach (DataRow row in dt.Rows)
                {
                    Web.Model.Admin.Tem.ListSpread MyModel = new Web.Model.Admin.Tem.ListSpread();
                    // DataRow lookup by name ignores case when the match is unique, so the fixed
                    // names here find the column under whatever casing the XML uses.
                    if (Model.ContainsKey("id")) MyModel.Id = row["Id"].ToString();
                    if (Model.ContainsKey("cssname")) MyModel.CssName = row["CssName"].ToString();
                    if (Model.ContainsKey("css")) MyModel.Css = row["Css"].ToString();
                    if (Model.ContainsKey("stylemoduleid")) MyModel.StyleModuleId = row["StyleModuleId"].ToString();
                    if (Model.ContainsKey("listid")) MyModel.ListId = row["Listid"].ToString();
                    Arr.Add(MyModel);
                }
            }
            dt.Dispose();
            return Arr;
        }

        /// <summary>
        /// Returns one page of a list's entries as JSON, with the module title and a count column
        /// whose SQL expression the caller passes in NumSql. On an error the message is logged and
        /// an empty string is returned.
        /// </summary>
        public string View(int PageSize, string ListID, string NumSql)
        {
            global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
            DataTable dt = new DataTable();
            Dividepage DP = new Dividepage();
            try
            {
                DP.PageSize = PageSize;
                DP.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as b on (a.[StyleModuleId]=b.[id])";
                // Newest entries come first, and a.[id] is the paging key that Dividepage uses.
                DP.OrderBy = "order by a.[id] desc";
                DP.Index = "a.[id]";
                DP.Field = "a.[Id],a.[CssName],b.[title],(" + NumSql + ") as count";
                DP.Filter = "[Listid]=" + SafeIds(ListID);
                dt = DP.getrows();
                // The JSON carries the current page number and the total row count along with the
                // rows.
                sb.Append(Base.Conn.Json.DataTable2Json(DP.Page, DP.TotalRow, dt, null));
            }
            catch (Exception ex)
            {
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                DP.Dispose();
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the id back only when that entry belongs to the given list, which lets a caller
        /// check that a record is in a list before acting on it.
        /// </summary>
        public String ReadID(string ListID, string id)
        {
            Database db = new Database();
            id = db.GetValue("SELECT [id] FROM [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] Where [ListID]=" + SafeIds(ListID) + " and [id]=" + SafeIds(id)).ToString();
            db.Dispose();
            return id;
        }
    }
}
