/*
 * Stores and reads layout rows in the Content_Model_Layout table. Each row is keyed by model,
 * category type, class, role and layout type, and carries a content body plus window height, width
 * and move values. Every method opens its own Database, runs one statement and disposes it, so
 * calls share no connection or state except the table name built per instance. Writes bind typed
 * parameters, while most reads splice IDs into the SQL after passing them through SafeNumber. Rows
 * become models through DataRow2Model, View pages a role-joined listing as JSON, and
 * ReadTableFileNameToModel builds models from an XML schema and data file pair.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.Cache;
using Base.Page;
using Base.Fun;
using Web.Model.Admin.Content;
using Base;
using Base.Error;
namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 数据访问类:Model_Layout
    /// </summary>
    public class Model_Layout
    {
        /// <summary>
        /// Resolved through TablePrefix when the instance is created and wrapped in square
        /// brackets, then concatenated into every statement in this class.
        /// </summary>
        private string TableName = "[" + TablePrefix.GetTableName("Content_Model_Layout") + "]";
        public Model_Layout()
        { }
        #region  BasicMethod

        /// <summary>
        /// Overwrites every column of the row whose ID matches ModelLayoutModel.ID and returns the
        /// count GetRowCount reports, so 0 means no row had that ID.
        /// </summary>
        public int Update(Web.Model.Admin.Content.Model_Layout ModelLayoutModel)
        {

            Database database = new Database();
            try
            {
            // RoleID goes through fun.IsZero before binding, exactly as in Insert, so both write
            // paths store the role value the same way.
            DbParameter[] sqlpar = {
                database.CreateParameter("@RoleID", fun.IsZero(ModelLayoutModel.RoleID), DbType.Int32),
                database.CreateParameter("@Content",ModelLayoutModel.Content, DbType.String),
                database.CreateParameter("@ModelID",ModelLayoutModel.ModelID, DbType.Int32),
                database.CreateParameter("@Type",(int)ModelLayoutModel.Type, DbType.Int32),
                database.CreateParameter("@CateType",ModelLayoutModel.CateType, DbType.Int32),
                database.CreateParameter("@ClassID",ModelLayoutModel.ClassID, DbType.Int32),
                database.CreateParameter("@WinHeight",ModelLayoutModel.WinHeight, DbType.Int32),
                database.CreateParameter("@WinWidth",ModelLayoutModel.WinWidth, DbType.Int32),
                database.CreateParameter("@WinMove",ModelLayoutModel.WinMove, DbType.Int32),
                database.CreateParameter("@ID",ModelLayoutModel.ID, DbType.Int32) 
            };

            int result = database.GetRowCount("UPDATE " + TableName + " SET [RoleID]=@RoleID,[Content] = @Content,[ModelID] = @ModelID, [Type] = @Type, [CateType] = @CateType, [ClassID] = @ClassID,[WinHeight]=@WinHeight,[WinWidth]=@WinWidth,[WinMove]=@WinMove Where [ID]=@ID", sqlpar);
            return result;
            }
            finally
            {
                database.Dispose();
            }
        }
        /// <summary>
        /// 判断ModelID下是否存在列表模型
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public bool Select(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            Database database = new Database();
            DbParameter[] sqlpar = {
                database.CreateParameter("@ModelID",ModelID, DbType.Int32),
                database.CreateParameter("@Type",(int)Type, DbType.Int32)
            };

            // Counts rows for the model and layout type; the count comes back as text and is
            // handed to fun.pnumeric for the boolean result.
            string result = database.GetValue("Select count([ID]) From " + TableName + " WHERE [ModelID] = @ModelID and [Type] = @Type", sqlpar).ToString();
            database.Dispose();
            return fun.pnumeric(result);
        }
        /// <summary>
        /// 获取指定栏目、模型、角色下的布局ID
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public string SelectID(string CateType, string ClassID, string ModelID, string RoleID, Web.Model.Admin.Content.Model_Layout.TypeLayout Type)
        {
            Database database = new Database();
            DbParameter[] sqlpar = {
                database.CreateParameter("@CateType",CateType, DbType.Int32),
                database.CreateParameter("@ClassID",ClassID, DbType.Int32),
                database.CreateParameter("@ModelID",ModelID, DbType.Int32),
                database.CreateParameter("@RoleID",RoleID, DbType.Int32),
                database.CreateParameter("@Type",(int)Type, DbType.Int32)
            };

            // All five keys must match exactly, with none of the class 0 or role 0 fallback that
            // ReadList uses; the returned ID is converted to a string.
            string result = database.GetValue("Select [ID] From " + TableName + " WHERE [CateType] = @CateType and [ClassID] = @ClassID and [ModelID] = @ModelID and [RoleID]=@RoleID and [Type] = @Type", sqlpar).ToString();
            database.Dispose();
            return result;
        }

        /// <summary>
        /// Adds a layout row and writes the new ID back into ModelLayoutModel.ID as a string before
        /// returning it, so the caller's object changes as well as the table.
        /// </summary>
        public string Insert(Web.Model.Admin.Content.Model_Layout ModelLayoutModel)
        {

            Database database = new Database();
            DbParameter[] sqlpar = {
				database.CreateParameter("@RoleID",fun.IsZero(ModelLayoutModel.RoleID), DbType.Int32),
                database.CreateParameter("@ModelID",ModelLayoutModel.ModelID, DbType.Int32),
                database.CreateParameter("@Type",(int)ModelLayoutModel.Type, DbType.Int32),
                database.CreateParameter("@CateType",ModelLayoutModel.CateType, DbType.Int32),
                database.CreateParameter("@ClassID",ModelLayoutModel.ClassID, DbType.Int32),
                database.CreateParameter("@WinHeight",ModelLayoutModel.WinHeight, DbType.Int32),
                database.CreateParameter("@WinWidth",ModelLayoutModel.WinWidth, DbType.Int32),
                database.CreateParameter("@WinMove",ModelLayoutModel.WinMove, DbType.Int32),
				database.CreateParameter("@Content", ModelLayoutModel.Content, DbType.String)
            };

            // The column list and the VALUES list must stay in the same order; the parameters
            // themselves are matched by name, so their order in the array does not matter.
            ModelLayoutModel.ID = (database.GetNewID("INSERT INTO " + TableName + 
                "([RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content])VALUES(@RoleID,@ModelID,@Type,@CateType,@ClassID,@WinHeight,@WinWidth,@WinMove,@Content)", sqlpar)).ToString();
            database.Dispose();
            return ModelLayoutModel.ID;
        }
        /// <summary>
        /// 根据栏目类型和模型ID删除数据
        /// </summary>
        /// <param name="CateType">栏目类型</param>
        /// <param name="ModelID">模型ID</param>
        /// <returns>int</returns>
        public int Delete_Class(string CateType, string ModelID)
        {
            int result;
            Database database = new Database();
            // Removes every layout for the category type and model at once, across all classes,
            // roles and layout types.
            result = database.GetRowCount("DELETE FROM " + TableName + " WHERE [CateType]=@CateType and [ModelID]=@ModelID", new DbParameter[] { database.CreateParameter("@CateType", CateType, DbType.Int32), database.CreateParameter("@ModelID", ModelID, DbType.Int32) });
            database.Dispose();
            return result;
        }
        /// <summary>
        /// 根据ID删除数据
        /// </summary>
        /// <param name="ID">数据ID</param>
        /// <returns>int</returns>
        public int Delete(string ID)
        {
            int result;
            Database database = new Database();
            // The affected count is returned, which is 0 when no row has that ID.
            result = database.GetRowCount("DELETE FROM " + TableName + " WHERE [ID]=@ID", new DbParameter[] { database.CreateParameter("@ID", ID, DbType.Int32) });
            database.Dispose();
            return result;
        }
        /// <summary>
        /// 根据模型ID删除数据
        /// </summary>
        public int Delete_ModelID(string ModelID)
        {
            int result;
            Database database = new Database();
            // Removes all layouts of the model regardless of category, class, role or type; the
            // overload below narrows this to one layout type.
            result = database.GetRowCount("DELETE FROM " + TableName + " WHERE [ModelID]=@ModelID", new DbParameter[] { database.CreateParameter("@ModelID", ModelID, DbType.Int32) });
            database.Dispose();
            return result;
        }

        public int Delete_ModelID(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            int result;
            Database database = new Database();
            // Unlike the overload above, layouts of other types for the same model are kept.
            result = database.GetRowCount("DELETE FROM " + TableName + " WHERE [ModelID]=@ModelID and [Type]=@Type", new DbParameter[]{database.CreateParameter("@ModelID",ModelID, DbType.Int32),
            database.CreateParameter("@Type",(int)lType, DbType.Int32)});
            database.Dispose();
            return result;
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 根据模型ID获取数据列表
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable Read(string ModelID)
        {
            Database database = new Database();
            // The ID is spliced in after SafeNumber, so a non-numeric ModelID becomes 0 and the
            // query matches rows with ModelID 0 instead of failing.
            DataTable result = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ModelID]=" + SafeNumber(ModelID));
            database.Dispose();
            return result;
        }

        public Web.Model.Admin.Content.Model_Layout ReadID(string id)
        {
            Database database = new Database();
            DataTable result = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [id]=" + SafeNumber(id));
            database.Dispose();
            // When no row matches, the caller gets a fresh, empty model rather than null, so
            // callers must check its fields rather than test for null.
            Web.Model.Admin.Content.Model_Layout m = new Web.Model.Admin.Content.Model_Layout();
            if (result.Rows.Count > 0)
            {
                m = DataRow2Model(result.Rows[0]);
            }
            result.Dispose();
            return m;
        }
        /// <summary>
        /// 根据ID获取数据列表
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable Read_ID(string ID)
        {
            Database database = new Database();
            // Returns the raw DataTable, which the caller is left to dispose.
            DataTable result = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ID]=" + SafeNumber(ID));
            database.Dispose();
            return result;
        }
        /// <summary>
        /// 根据ModelID、CateType、ClassID、RoleID获取数据列表
        /// </summary>
        /// <returns>List</returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, string Type, string ClassID, string RoleID)
        {
            Database database = new Database();
            // Picks the layouts that apply to one model, category type, class and role, including
            // generic rows stored with RoleID 0 or ClassID 0; the Type argument filters CateType.
            // When fun.pnumeric(ClassID) is false only class 0 rows qualify. The descending sort
            // puts the most specific row first: for ClassID 5 and RoleID 3, class 5 role 3 comes
            // before class 5 role 0, then class 0 role 3, then class 0 role 0; ties fall to the
            // higher Type, then the higher id.
            DataTable objTab = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ModelID]=" + SafeNumber(ModelID) + " and ([RoleID]=" + SafeNumber(RoleID) + " or [RoleID]=0) and [CateType]=" + SafeNumber(fun.IsZero(Type)) + " and " + (fun.pnumeric(ClassID) ? "([ClassID]=" + SafeNumber(ClassID) + " or [ClassID]=0)" : "[ClassID]=0") + " order by [ClassID] desc,[RoleID] desc,[Type] desc,[id] desc");
            database.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> mList = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in objTab.Rows)
            {
                mList.Add(DataRow2Model(dr));
            }
            objTab.Dispose();
            return mList;
        }
        /// <summary>
        /// 根据CateType、ClassID获取数据列表
        /// </summary>
        /// <returns>List</returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string CateType, string ClassID)
        {
            Database database = new Database();
            // Exact match on category type and class only, without the 0 fallbacks of the
            // four-argument overload, so generic rows appear only when ClassID itself is 0.
            DataTable objTab = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [CateType]=" + SafeNumber(CateType) + " and [ClassID]=" + SafeNumber(ClassID));
            database.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> mList = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in objTab.Rows)
            {
                mList.Add(DataRow2Model(dr));
            }
            objTab.Dispose();
            return mList;
        }
        /// <summary>
        /// 根据模型ID获取数据列表
        /// </summary>
        /// <returns>List</returns>
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID)
        {
            Database database = new Database();
            // Same rows as Read(ModelID), returned as models instead of a DataTable.
            DataTable objTab = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ModelID]=" + SafeNumber(ModelID));
            database.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> mList = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in objTab.Rows)
            {
                mList.Add(DataRow2Model(dr));
            }
            objTab.Dispose();
            return mList;
        }
        public List<Web.Model.Admin.Content.Model_Layout> ReadList(string ModelID, Web.Model.Admin.Content.Model_Layout.TypeLayout lType)
        {
            Database database = new Database();
            // The layout type enum is written as its integer value directly; only ModelID goes
            // through SafeNumber.
            DataTable objTab = database.GetData("Select [ID],[RoleID],[ModelID],[Type],[CateType],[ClassID],[WinHeight],[WinWidth],[WinMove],[Content] From " + TableName + " Where [ModelID]=" + SafeNumber(ModelID) + " and [Type]=" + ((int)lType).ToString());
            database.Dispose();
            List<Web.Model.Admin.Content.Model_Layout> mList = new List<Web.Model.Admin.Content.Model_Layout>();
            foreach (DataRow dr in objTab.Rows)
            {
                mList.Add(DataRow2Model(dr));
            }
            objTab.Dispose();
            return mList;
        }

        /// <summary>
        /// DataRow到模型实体
        /// </summary>
        private Web.Model.Admin.Content.Model_Layout DataRow2Model(DataRow dr)
        {
            // Every value is turned into text with ToString, so a database NULL becomes an empty
            // string; only Type is parsed, and int.Parse throws if that column is not an integer.
            Web.Model.Admin.Content.Model_Layout Model = new Web.Model.Admin.Content.Model_Layout();
            // Looking up "id" finds the [ID] column because DataRow column names fall back to a
            // case-insensitive match.
            Model.ID = dr["id"].ToString();
            Model.RoleID = dr["RoleID"].ToString();
            Model.ModelID = dr["ModelID"].ToString();
            Model.Type = (Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(dr["Type"].ToString());
            Model.CateType = dr["CateType"].ToString();
            Model.ClassID = dr["ClassID"].ToString();
            Model.WinHeight = dr["WinHeight"].ToString();
            Model.WinWidth = dr["WinWidth"].ToString();
            Model.WinMove = dr["WinMove"].ToString();
            Model.Content = dr["Content"].ToString();
            return Model;
        }

        /// <summary>
        /// 转换为数字字符串,非数字返回0
        /// </summary>
        private static string SafeNumber(string value)
        {
            // long.TryParse with the default integer style accepts an optional sign and
            // surrounding whitespace, so " 42 " yields "42" and "-5" yields "-5"; null, text such
            // as "12a", or a value beyond the long range yields "0". Only digits with an optional
            // minus sign ever reach the concatenated SQL.
            long number;
            return long.TryParse(value, out number) ? number.ToString() : "0";
        }

        /// <summary>
        /// 列表
        /// </summary>
        public string View(int PageSize, string modelID, string CateType, string ClassID)
        {
            StringBuilder sb = new StringBuilder();
            // Created before the try so the finally block can always dispose it, even when getrows
            // throws.
            DataTable dt = new DataTable();
            Dividepage Page = new Dividepage();
            try
            {
                Page.PageSize = PageSize;
                // The left join against Manager_Roles supplies RoleName and keeps layouts whose
                // RoleID has no role row, such as 0, with a null RoleName.
                Page.TableName = TableName + " as a left join [" + TablePrefix.GetTableName("Manager_Roles") + "] as b on a.[RoleID]=b.[ID]";
                Page.OrderBy = "order by a.[id] desc";
                Page.Index = "a.[id]";
                Page.Field = "a.[Id],b.[RoleName],a.[Type],a.[WinHeight],a.[WinWidth],a.[WinMove]";
                Page.Filter = "a.[modelID]=" + SafeNumber(modelID) + " and [CateType]=" + SafeNumber(CateType) + " and [ClassID]=" + SafeNumber(ClassID);
                dt = Page.getrows();
                // The JSON combines the pager's current page number and total row count with the
                // fetched rows.
                sb.Append(Json.DataTable2Json(Page.Page, Page.TotalRow, dt, null));
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed; the method then returns whatever was appended,
                // which is an empty string if the failure came before Append.
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                Page.Dispose();
            }
            return sb.ToString();
        }
        /// <summary>
        /// 从XML文件读取设计模型
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Layout> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Content.Model_Layout> result = new List<Web.Model.Admin.Content.Model_Layout>();
            DataTable dt = new DataTable();
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is prohibited and no resolver is set, so a file containing a DOCTYPE
            // is rejected and no external resources are fetched while reading either file.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
            {
                // The schema is loaded first so the table's columns and types are fixed before
                // ReadXml fills rows from the data file.
                dt.ReadXmlSchema(schemaReader);
            }
            using (XmlReader dataReader = XmlReader.Create(FileName, settings))
            {
                dt.ReadXml(dataReader);
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                Dictionary<string, string> cls = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    // Maps lower-case column names to their real names to test presence
                    // case-insensitively; two columns differing only in case would make Add throw.
                    cls.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    // Only model, role, type and content are taken from the file; category type,
                    // class and window settings keep the new model's defaults. A type value that
                    // is not an integer makes int.Parse throw and aborts the whole import.
                    Web.Model.Admin.Content.Model_Layout Model = new Web.Model.Admin.Content.Model_Layout();
                    if (cls.ContainsKey("modelid")) { Model.ModelID = dr["modelid"].ToString(); }
                    if (cls.ContainsKey("roleid")) { Model.RoleID = fun.IsZero(dr["roleid"].ToString()); }
                    if (cls.ContainsKey("type")) { Model.Type = (Web.Model.Admin.Content.Model_Layout.TypeLayout)int.Parse(dr["type"].ToString()); }
                    if (cls.ContainsKey("content")) { Model.Content = dr["content"].ToString(); }
                    result.Add(Model);
                }
            }
            dt.Dispose();
            return result;
        }
        #endregion  ExtensionMethod
    }
}
