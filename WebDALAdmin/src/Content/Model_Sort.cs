/*
 * Stores and reads the attribute rows of content models in the prefixed Content_Model_Sort table,
 * each row holding a name, two text columns and its model ID. Every method opens its own Database,
 * runs one statement and disposes it, so no connection or state is shared between calls. Any ID
 * that is spliced straight into SQL text passes through SafeIDList first, while Insert and Update
 * bind their values as parameters. Reads come back as a list of models, a DataTable or a JSON
 * string, and an attribute list can also be loaded from an XML schema file plus a data file.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml;
using Base.Conn;
using Base.Error;
using Model_SortModel = Web.Model.Admin.Content.Model_Sort;

namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 模型-栏目属性数据访问层
    /// </summary>
    public class Model_Sort
    {
        #region 增、删、改

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="SortModel"></param>
        /// <returns></returns>
        public Model_SortModel Insert(Model_SortModel SortModel)
        {
            // Name, Column1 and Column2 are bound as parameters rather than concatenated, so
            // quotes in them need no escaping; only the table name, resolved through TablePrefix,
            // is spliced into the SQL.
            Database DB = new Database();
            DbParameter[] p = new DbParameter[]{
				   DB.CreateParameter("@ModelID",SortModel.ModelID,DbType.Int32),
				   DB.CreateParameter("@Name",SortModel.Name,DbType.String),
                   DB.CreateParameter("@Column1",SortModel.Column1,DbType.String),
                   DB.CreateParameter("@Column2",SortModel.Column2,DbType.String)
                };
            // The value GetNewID returns is stored as a string in SortModel.ID, and the same
            // object the caller passed in is returned carrying it.
            SortModel.ID = DB.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Sort") + "]([ModelID],[Name],[Column1],[Column2]) VALUES(@ModelID,@Name,@Column1,@Column2)", p).ToString();

            DB.Dispose();
            return SortModel;
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="SortModel"></param>
        /// <returns></returns>
        public int Update(Model_SortModel SortModel)
        {
            Database DB = new Database();
            DbParameter[] p = new DbParameter[]{
				   DB.CreateParameter("@Name",SortModel.Name,DbType.String),
                   DB.CreateParameter("@Column1",SortModel.Column1,DbType.String),
                   DB.CreateParameter("@Column2",SortModel.Column2,DbType.String),
                   DB.CreateParameter("@id",SortModel.ID,DbType.Int32)
                };
            // Matches one row by the id bound as Int32, and the count GetRowCount returns is
            // passed back unchanged.
            int Is = DB.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Sort") + "] SET [Name] = @Name,[Column1] = @Column1,[Column2] = @Column2 WHERE [id]=@id", p);
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID">ID列表</param>
        /// <returns></returns>
        public int Delete(string ID)
        {
            Database DB = new Database();
            // ID may be a comma-separated list; SafeIDList reduces it to its numeric items, so "4,
            // 9,x" becomes "4,9" and deletes rows 4 and 9.
            int Is = DB.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Sort") + "] WHERE [id] in (" + SafeIDList(ID) + ")");
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 按模型ID删除相关属性
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <returns></returns>
        public int DeleteModel(string ModelID)
        {
            Database DB = new Database();
            // Compares with '=' rather than IN, so only a single model ID fits here; every
            // attribute row of that model is removed.
            int Is = DB.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Sort") + "] WHERE [ModelID]=" + SafeIDList(ModelID));
            DB.Dispose();
            return Is;
        }
        #endregion

        #region 查
        /// <summary>
        /// 按ID读取实体模型对象
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Model_SortModel ReadOne(string ID)
        {
            Model_SortModel SortModel = null;
            // ReadList accepts an ID list and has no ORDER BY, so the row kept is whichever the
            // query returns first; with no match, or after a logged failure, null is returned.
            List<Model_SortModel> List = ReadList(ID);
            if (List != null && List.Count > 0)
            {
                SortModel = List[0];
            }
            return SortModel;
        }
        /// <summary>
        /// 按ID列表读取数据
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public List<Model_SortModel> ReadList(string ID)
        {
            List<Model_SortModel> List = new List<Model_SortModel>();
            Database DB = new Database();
            // Any exception is logged through Error.WriteError and swallowed, so callers never see
            // it and get the rows added before the failure, which is an empty list if the query
            // itself failed.
            try
            {
                DataTable dt = DB.GetData("SELECT [ID],[Name],[Column1],[Column2],[ModelID] FROM [" + TablePrefix.GetTableName("Content_Model_Sort") + "] Where [ID] in(" + SafeIDList(ID) + ")");
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        List.Add(DataRowToModel(dr));
                    }
                }
                dt.Dispose();
            }
            catch (global::System.Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                // Runs in finally so the connection is released on both the success path and the
                // logged-failure path.
                DB.Dispose();
            }
            return List;
        }
        /// <summary>
        /// 按模型ID读取数据
        /// </summary>
        /// <param name="ModelID">模型ID</param>
        /// <returns></returns>
        public DataTable ReadDataTable(string ModelID)
        {
            // Starts as an empty table so a failed query, which is only logged, still returns a
            // table with no rows instead of null.
            DataTable dt = new DataTable();
            Database DB = new Database();
            try
            {
                dt = DB.GetData("SELECT [ID],[Name],[Column1],[Column2] FROM [" + TablePrefix.GetTableName("Content_Model_Sort") + "] Where [ModelID]=" + SafeIDList(ModelID));
            }
            catch (global::System.Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                DB.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// 按模型Id读取属性数据
        /// </summary>
        /// <param name="ModelID">模型id</param>
        /// <returns></returns>
        public List<Model_SortModel> ReadData(string ModelID)
        {
            List<Model_SortModel> List = new List<Model_SortModel>();
            // Each row of ReadDataTable is turned into a model by DataRowToModel, and the table is
            // disposed once it has been copied.
            DataTable dt = ReadDataTable(ModelID);
            // ReadDataTable leaves ModelID out, as a model export writes its columns to Sort.xml,
            // so the model ID the rows were read for is added for DataRowToModel.
            dt.Columns.Add("ModelID", typeof(string), "'" + SafeIDList(ModelID) + "'");
            foreach (DataRow dr in dt.Rows)
            {
                List.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 读取到列表json字符串
        /// </summary>
        /// <param name="ModelID">模型Id</param>
        /// <returns></returns>
        public string View(string ModelID)
        {
            global::System.Text.StringBuilder Str = new global::System.Text.StringBuilder();
            DataTable dt = ReadDataTable(ModelID);
            try
            {
                // Hands the whole table to Json.DataTable2Json with 1 and the row count as its
                // first two arguments; if that throws, the error is logged and an empty string is
                // returned.
                Str.Append(Json.DataTable2Json(1, dt.Rows.Count, dt, null));
            }
            catch (global::System.Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
            }
            return Str.ToString();
        }
        /// <summary>
        /// Loads attribute rows from XML: FileNameSchema supplies the DataTable columns and
        /// FileName the rows, and the schema is read first so ReadXml fills the columns it defines.
        /// </summary>
        public List<Model_SortModel> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Model_SortModel> List = new List<Model_SortModel>();
            DataTable dt = new DataTable();
            XmlReaderSettings Settings = new XmlReaderSettings();
            // Prohibiting DTDs and clearing the resolver stop either file from pulling in document
            // type definitions or external resources; a file that contains a DTD makes XmlReader
            // throw instead.
            Settings.DtdProcessing = DtdProcessing.Prohibit;
            Settings.XmlResolver = null;
            using (XmlReader Reader = XmlReader.Create(FileNameSchema, Settings))
            {
                dt.ReadXmlSchema(Reader);
            }
            using (XmlReader Reader = XmlReader.Create(FileName, Settings))
            {
                dt.ReadXml(Reader);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                // Maps each lower-cased column name to its real name so a field is copied only
                // when the file defines it in any case; two columns differing only in case would
                // make Add throw.
                Dictionary<string, string> Column = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    Column.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                Model_SortModel Model = null;
                foreach (DataRow dr in dt.Rows)
                {
                    Model = new Model_SortModel();
                    if (Column.ContainsKey("id"))
                    {
                        // dr["ID"] still resolves if the file spells the column "id", because
                        // DataRow lookup falls back to a case-insensitive match; properties whose
                        // columns are absent keep their default.
                        Model.ID = dr["ID"].ToString();
                    }
                    if (Column.ContainsKey("name"))
                    {
                        Model.Name = dr["Name"].ToString();
                    }
                    if (Column.ContainsKey("column1"))
                    {
                        Model.Column1 = dr["Column1"].ToString();
                    }
                    if (Column.ContainsKey("column2"))
                    {
                        Model.Column2 = dr["Column2"].ToString();
                    }
                    if (Column.ContainsKey("modelid"))
                    {
                        Model.ModelID = dr["ModelID"].ToString();
                    }
                    List.Add(Model);
                }
            }
            dt.Dispose();
            return List;
        }
        #endregion
        /// <summary>
        /// 将一行数据返回模型
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Model_SortModel DataRowToModel(DataRow dr)
        {
            // Requires all five columns ID, Name, Column1, Column2 and ModelID in the row; each
            // value goes through ToString, so a DBNull becomes an empty string.
            Model_SortModel Model = new Model_SortModel();
            Model.ID = dr["ID"].ToString();
            Model.Name = dr["Name"].ToString();
            Model.Column1 = dr["Column1"].ToString();
            Model.Column2 = dr["Column2"].ToString();
            Model.ModelID = dr["ModelID"].ToString();
            return Model;
        }
        /// <summary>
        /// 只保留以逗号分隔的数字ID
        /// </summary>
        /// <param name="Value">ID列表</param>
        /// <returns></returns>
        private static string SafeIDList(string Value)
        {
            // Null or empty input is returned as it is, without splitting.
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            List<string> IDs = new List<string>();
            foreach (string Item in Value.Split(','))
            {
                long ID;
                // Each trimmed item must parse as a long; others are dropped and the rest are
                // reformatted, e.g. " 12, abc,007,-3" becomes "12,7,-3", and input with no numeric
                // item yields an empty string.
                if (long.TryParse(Item.Trim(), out ID))
                {
                    IDs.Add(ID.ToString());
                }
            }
            return string.Join(",", IDs);
        }
	}
}
