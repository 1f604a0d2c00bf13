/*
 * Reads and writes rows of the model field table whose name comes from TablePrefix.GetTableName,
 * and each method opens its own Database connection and disposes it before returning. Free text in
 * inserts and edits is bound as DbParameter values. IDs, ID lists, flags and order numbers are
 * spliced into the SQL only after SafeIDList has turned anything that is not a comma-separated
 * list of integers into 0. Reads for a whole model go through GetInfoDataTable, which prefers
 * cached schema and data files and otherwise runs a cached query. The SELECT statements share one
 * column list and one ordering, so every row they return can be converted by DataRowToModel.
 */
using System;
using System.Data;
using Base.Error;
using Base.Fun;
using Base.Conn;
using Base.DataBase;
using Base.IO;
using Base.Cache;
using Web.Model.Admin.Content;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// Model_Field
    /// </summary>
    public class Model_Field
    {
        /// <summary>
        ///增加添加一条数据
        /// </summary>
        public string AddDataTableData(DataTable dt, int DataRow_i, global::System.Collections.Hashtable ht)
        {
            // Builds the INSERT text from row DataRow_i of dt and the hashtable with a DataBase
            // helper, then runs it on a separate Database connection; the GetNewID result is
            // passed through fun.IsZero and returned as a string.
            DataBase mydb = new DataBase();
            string SqlString = mydb.DataTable2SQLOne(dt, TablePrefix.GetTableName("Content_Model_Field"), DataRow_i, ht);
            mydb.Dispose();
            Database db;
            db = new Database();
            string newid = fun.IsZero(db.GetNewID(SqlString).ToString());
            db.Dispose();
            return newid;
        }

        /// <summary>
        /// 添加字段
        /// </summary>
        public Web.Model.Admin.Content.Model_Field Install(Web.Model.Admin.Content.Model_Field FieldModel)
        {
            Database mydb = new Database();

            // Each column comes from the model; the parameter named @RegularValue feeds the
            // [Regular] column, and Update uses the same pairing.
            DbParameter[] parameters = {
				mydb.CreateParameter("@ModelID",FieldModel.ModelID, DbType.Int32),
				mydb.CreateParameter("@FieldName",FieldModel.FieldName, DbType.String),
				mydb.CreateParameter("@description",FieldModel.Description, DbType.String),
				mydb.CreateParameter("@Tips",FieldModel.Tips, DbType.String),
				mydb.CreateParameter("@FieldType",FieldModel.FieldType, DbType.String),
				mydb.CreateParameter("@Parameters",FieldModel.Parameters, DbType.String),
				mydb.CreateParameter("@LongRange",FieldModel.LongRange, DbType.String),
				mydb.CreateParameter("@RegularValue",FieldModel.Regular, DbType.String),
				mydb.CreateParameter("@RegularTips",FieldModel.RegularTips, DbType.String),
				mydb.CreateParameter("@IsBaseInfo",FieldModel.IsBaseInfo, DbType.Int32),
				mydb.CreateParameter("@IsSearchCondition",FieldModel.IsSearchCondition, DbType.Int32),
				mydb.CreateParameter("@OrderID",FieldModel.OrderID, DbType.Int32),
				mydb.CreateParameter("@IsSys",FieldModel.IsSys, DbType.Int32),
				mydb.CreateParameter("@IsAuto",FieldModel.IsAuto, DbType.Int32),
				mydb.CreateParameter("@IsList",FieldModel.IsList, DbType.Int32),
				mydb.CreateParameter("@ParentID",FieldModel.ParentID, DbType.Int32),
                mydb.CreateParameter("@LikeSearch",FieldModel.LikeSearch, DbType.String)
			};
            // The value GetNewID returns for the insert is written into FieldID, so the caller
            // gets the same instance back with its new ID set.
            FieldModel.FieldID = fun.IsZero(mydb.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Field") + "] ([ModelID],[FieldName],[description],[Tips],[FieldType],[Parameters],[LongRange],[Regular],[RegularTips] " +
           ",[IsBaseInfo],[IsSearchCondition],[OrderID],[IsSys],[IsAuto],[IsList],[ParentID],[LikeSearch]) " +
     "VALUES(@ModelID,@FieldName,@description,@Tips,@FieldType,@Parameters,@LongRange,@RegularValue,@RegularTips" +
      ",@IsBaseInfo,@IsSearchCondition,@OrderID,@IsSys,@IsAuto,@IsList,@ParentID,@LikeSearch)", parameters).ToString());
            mydb.Dispose();
            return FieldModel;
        }

        /// <summary>
        /// 设置Mdb默认值
        /// </summary>
        public void CreateMdbFieldSetDefaultValue(string tableName, string fieldName, Model_FieldTypeAndValue arr)
        {
            // The UPDATE has no WHERE clause, so the chosen value is written into every row
            // already in the table, not only new ones.
            Database mydb = new Database();
            // Any "]" in a name is doubled so it cannot end the bracketed identifier, and a null
            // name becomes empty. A date default (the database's current time, e.g. NOW()) is sent
            // as the current time. Another default with no single quote is sent as Int32. With a
            // quote, the surrounding quotes are trimmed and it is sent as a string: "5" goes as 5,
            // "'abc'" goes as abc. A null FieldDefaultValue throws at Contains.
            mydb.ExeSql("Update [" + (tableName ?? "").Replace("]", "]]") + "] set [" + (fieldName ?? "").Replace("]", "]]") + "]=@fieldName", new DbParameter[1] {
                arr.Type == Model_FieldTypeAndValue.FormGetType.FormDateTime ? mydb.CreateParameter("@fieldName", DateTime.Now, DbType.DateTime) :
                (!arr.FieldDefaultValue.Contains("'")?
                 mydb.CreateParameter("@fieldName",arr.FieldDefaultValue, DbType.Int32):
                    mydb.CreateParameter("@fieldName",arr.FieldDefaultValue.Trim('\''), DbType.String))});
            mydb.Dispose();
        }

        /// <summary>
        /// 得到数据
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field> GetInfo(string fieldID)
        {
            Database mydb = new Database();
            // An invalid fieldID list becomes in(0), which matches only a row whose FieldID is 0.
            // Base-info fields come first, then lower OrderID, then lower FieldID: a field with
            // IsBaseInfo 1 and OrderID 5 is listed before one with IsBaseInfo 0 and OrderID 1.
            DataTable Dt_Tree = mydb.GetData(string.Format("Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC"
                , "[" + TablePrefix.GetTableName("Content_Model_Field") + "]", "[FieldID] in(" + SafeIDList(fieldID) + ")"));
            mydb.Dispose();
            List<Web.Model.Admin.Content.Model_Field> mw = new List<Web.Model.Admin.Content.Model_Field>();
            foreach (DataRow dr in Dt_Tree.Rows)
            {
                mw.Add(DataRowToModel(dr));
            }
            Dt_Tree.Dispose();
            return mw;
        }

        /// <summary>
        /// 得到数据
        /// </summary>
        public string GetInfo_ModelID(string fieldID)
        {
            Database mydb = new Database();
            // Only the first row's ModelID is read; when no row matches, the empty string set
            // below is returned.
            DataTable Dt_Tree = mydb.GetData(string.Format("Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC"
                , "[" + TablePrefix.GetTableName("Content_Model_Field") + "]", "[FieldID]=" + SafeIDList(fieldID)));
            mydb.Dispose();
            string modelid = "";
            if (Dt_Tree.Rows.Count > 0)
            {
                modelid = Dt_Tree.Rows[0]["ModelID"].ToString();
            }
            Dt_Tree.Dispose();
            return modelid;
        }

        /// <summary>
        /// 删除字段
        /// </summary>
        public int Del(string fieldIDs)
        {
            Database mydb = new Database();
            // Rows whose ParentID is in the list are removed first by a separate statement; the
            // count returned comes only from the second DELETE, so those child rows are not
            // counted.
            mydb.ExeSql(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Field") + "] WHERE [ParentID] in({0})", SafeIDList(fieldIDs)));
            int RowCount = mydb.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_Field") + "] WHERE [FieldID] in({0})", SafeIDList(fieldIDs)));
            mydb.Dispose();
            return RowCount;
        }

        /// <summary>
        /// 不使用
        /// </summary>
        public int SetDisable(string isDisable, string fieldID)
        {
            Database mydb = new Database();
            // The flag also goes through SafeIDList, so a non-numeric isDisable such as "yes" is
            // written as 0; the result is the number of rows changed.
            int RowCount = mydb.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsDisable]=" + SafeIDList(isDisable) + " where [FieldID] in(" + SafeIDList(fieldID) + ")");
            mydb.Dispose();
            return RowCount;

        }
        /// <summary>
        /// 内容内容里面增加发布内容是否列表显示
        /// </summary>
        public int SetList(string isList, string fieldID)
        {
            Database mydb = new Database();
            // Unlike SetDisable, this targets a single FieldID compared with = rather than an IN
            // list.
            int RowCount = mydb.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsList]=" + SafeIDList(isList) + " where [FieldID]=" + SafeIDList(fieldID));
            mydb.Dispose();
            return RowCount;
        }

        /// <summary>
        /// 设置是否基本信息 删除了设置不使用
        /// </summary>
        public int SetBaseInfo(string isBaseInfo, string fieldID)
        {
            Database mydb = new Database();
            // A non-numeric isBaseInfo is stored as 0, which clears the base-info flag for that
            // field.
            int RowCount = mydb.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsBaseInfo]=" + SafeIDList(isBaseInfo) + " where [FieldID]=" + SafeIDList(fieldID));
            mydb.Dispose();
            return RowCount;
        }
        /// <summary>
        /// 设置是否基本信息15以前为1的
        /// </summary>
        public int SetBaseInfo()
        {
            Database mydb = new Database();
            // Folds every non-zero IsBaseInfo into 1: a field stored with 2 becomes 1, while a
            // field with 0 is left alone.
            int RowCount = mydb.GetRowCount("Update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsBaseInfo]=1 Where [IsBaseInfo]<>0");
            mydb.Dispose();
            return RowCount;
        }
        /// <summary>
        /// 设置是否基本信息，删除不使用，添加为基本显示没有添加不显示
        /// </summary>
        public int SetBaseInfoOnNoDisable(string isBaseInfo, string fieldID)
        {
            Database mydb = new Database();
            // The same statement clears IsDisable, so every listed field ends up enabled whatever
            // base-info value is passed.
            int RowCount = mydb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [IsBaseInfo] = " + SafeIDList(isBaseInfo) + ",[IsDisable]=0 WHERE [FieldID] in(" + SafeIDList(fieldID) + ")");
            mydb.Dispose();
            return RowCount;
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        public int SetOrder(string OrderID, string FieldID)
        {
            Database mydb = new Database();
            // Returns the number of rows changed; 0 when FieldID is invalid or not found.
            int RowCount = mydb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [OrderID]=" + SafeIDList(OrderID) + " WHERE [FieldID] = " + SafeIDList(FieldID));
            mydb.Dispose();
            return RowCount;
        }

        /// <summary>
        /// 设置//设置不是基本信息
        /// </summary>
        public int SetOrderAndBaseInfo(string ModelID, string idStr, string OrderID, string IsBaseInfo)
        {
            Database mydb = new Database();
            // Gives one OrderID to every field of the model that has the given IsBaseInfo value,
            // except those listed in idStr. An invalid idStr becomes 0, so the exclusion then
            // skips only FieldID 0.
            int RowCount = mydb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [OrderID]=" + SafeIDList(OrderID) + " WHERE [ModelID]=" + SafeIDList(ModelID) + " and [IsBaseInfo]=" + SafeIDList(IsBaseInfo) + " and [FieldID] not in(" + SafeIDList(idStr) + ")");
            mydb.Dispose();
            return RowCount;
        }

        /// <summary>
        ///设置模型为高级查询的全部设置为false
        /// </summary>
        public int SetLikeSearchKong(string ModelID)
        {
            Database mydb = new Database();
            // Resets search settings for every field of the model: IsSearchCondition becomes 0 and
            // LikeSearch an empty string, with ModelID bound as Int32 rather than spliced in.
            int Id = mydb.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsSearchCondition]=0,[LikeSearch]=@LikeSearch Where [ModelID]=@ModelID", new DbParameter[] {
                mydb.CreateParameter("@LikeSearch", "",DbType.String),
                mydb.CreateParameter("@ModelID",ModelID, DbType.Int32)
            });
            mydb.Dispose();
            return Id;
        }
        /// <summary>
        ///设置高表查询
        /// </summary>
        public int SetSearch(string Modelid, string Fieldid, string LikeSearch, string IsSearchCondition)
        {
            Database mydb = new Database();
            // All four values are bound; the row must match both ModelID and fieldID, so a field
            // ID from another model changes nothing and the count is 0.
            int Id = mydb.GetRowCount("update [" + TablePrefix.GetTableName("Content_Model_Field") + "] set [IsSearchCondition]=@IsSearchCondition,[LikeSearch]=@LikeSearch Where [ModelID]=@ModelID and [fieldID]=@fieldID", new DbParameter[] {
            mydb.CreateParameter("@IsSearchCondition",IsSearchCondition, DbType.Int32),
                mydb.CreateParameter("@LikeSearch", LikeSearch,DbType.String),
                mydb.CreateParameter("@ModelID",Modelid, DbType.Int32),
                mydb.CreateParameter("@fieldID",Fieldid, DbType.Int32)
            });
            mydb.Dispose();
            return Id;
        }

        /// <summary>
        /// 保存修改
        /// </summary>
        public int Update(Web.Model.Admin.Content.Model_Field ModelFieldModel)
        {
            Database mydb = new Database();
            // Only the descriptive columns are rewritten; ModelID, OrderID, ParentID, LikeSearch
            // and the Is* flags keep their stored values. A null or empty Regular is stored as an
            // empty string.
            int ReInt = mydb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Field") + "] SET [FieldName] = @FieldName,[description] = @description,[Tips] = @Tips,[FieldType] = @FieldType,[Parameters] =@Parameters,[LongRange] = @LongRange,[Regular] = @RegularValue,[RegularTips] = @RegularTips WHERE [FieldID]=@FieldID"
                , new DbParameter[] {
				        mydb.CreateParameter("@FieldName",ModelFieldModel.FieldName, DbType.String),
				        mydb.CreateParameter("@description",ModelFieldModel.Description, DbType.String),
				        mydb.CreateParameter("@Tips",ModelFieldModel.Tips, DbType.String),
				        mydb.CreateParameter("@FieldType",ModelFieldModel.FieldType, DbType.String),
				        mydb.CreateParameter("@Parameters",ModelFieldModel.Parameters, DbType.String),
				        mydb.CreateParameter("@LongRange",ModelFieldModel.LongRange, DbType.String),
				        mydb.CreateParameter("@RegularValue",string.IsNullOrEmpty(ModelFieldModel.Regular)==true?"":ModelFieldModel.Regular, DbType.String),
				        mydb.CreateParameter("@RegularTips",ModelFieldModel.RegularTips, DbType.String),
                        mydb.CreateParameter("@FieldID",ModelFieldModel.FieldID, DbType.Int32)});
            mydb.Dispose();
            return ReInt;
        }


        /// <summary>
        /// 得到全部字段的数据表
        /// </summary>
        private DataTable GetAllModel_FieldDataTable(string CacheName, string filenameJG, string filename)
        {
            // Hands the cache key and both file paths to Cache.GetFile and returns its table after
            // disposing the cache object.
            Cache myCache = new Cache();
            DataTable tb = myCache.GetFile(CacheName, filenameJG, filename);
            myCache.Dispose();
            return tb;
        }

        /// <summary>
        /// 前台读取所有字段数据
        /// </summary>
        public DataTable GetInfoDataTable(string ModelID, int CacheTime, string Path)
        {
            // Both branches below pass this same key, whether the table comes from files or from
            // the database.
            string CacheName = "VelbeVio_Model_" + ModelID;
            string filenameJGtxt = "";
            string filenametxt = "";

            // Example: Path "site" and ModelID "7" give
            // site/Template/System/Model/Field_7_Schema.yq and
            // site/Template/System/Model/Field_7.yq.
            filenameJGtxt = Path + "/Template/System/Model/" + "Field_" + ModelID + "_Schema.yq";
            filenametxt = Path + "/Template/System/Model/" + "Field_" + ModelID + ".yq";

            DataTable Dt_Tree=new DataTable();

            // Only the schema file is tested; when it exists, the data file path is passed on
            // without its own check and the database is not queried.
            if (File.isexist(filenameJGtxt))
            {
                Dt_Tree = GetAllModel_FieldDataTable("VelbeVio_Model_" + ModelID, filenameJGtxt, filenametxt);
            }
            else
            {
                Cache myCache = new Cache();
                // Without the schema file the model's fields are queried with the shared column
                // list and ordering and held by Cache.getrows for CacheTime; an invalid ModelID
                // becomes 0.
                Dt_Tree = myCache.getrows(CacheName, string.Format("Select [FieldID],[OrderID],[FieldName],[Description],[FieldType],[LongRange],[IsSys],[IsSearchCondition],[IsBaseInfo],[IsAuto],[IsList],[IsDisable],[ModelID],[Tips],[Parameters],[Regular],[RegularTips],[LikeSearch],[ParentID] From {0} Where {1} ORDER BY [IsBaseInfo] desc,[OrderID] ASC, [FieldID] ASC"
                    , "[" + TablePrefix.GetTableName("Content_Model_Field") + "]", "[ModelID]=" + SafeIDList(ModelID)), CacheTime);
                myCache.Dispose();
            }

            return Dt_Tree;
        }

        /// <summary>
        /// 得到全部字段的数据表
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field> GetAllModel_Field(string ModelID, string Path, int CacheTime)
        {
            List<Web.Model.Admin.Content.Model_Field> ListModel_Field = new List<Web.Model.Admin.Content.Model_Field>();
            // Any exception from loading or converting is logged through Error.WriteError and
            // swallowed; the caller then gets the rows converted before the failure, possibly
            // none.
            try
            {
                DataTable Dt_Tree = GetInfoDataTable(ModelID, CacheTime, Path);

                foreach (DataRow dr in Dt_Tree.Rows)
                {
                    ListModel_Field.Add(DataRowToModel(dr));
                }
                Dt_Tree.Dispose();

            }
            catch (Exception e)
            {
                Error.WriteError(e);
            }
            return ListModel_Field;
        }

        /// <summary>
        /// 读取数据表中的文件(模型复制)
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Content.Model_Field> ListM = new List<Web.Model.Admin.Content.Model_Field>();
            DataTable Dt_Tree = new DataTable();
            // Reading the schema first fixes the columns and types that ReadXml then fills with
            // rows.
            Dt_Tree.ReadXmlSchema(FileNameSchema);
            Dt_Tree.ReadXml(FileName);
            if (Dt_Tree != null && Dt_Tree.Rows.Count > 0)
            {
                Dictionary<string, string> PropertyData = new Dictionary<string, string>();

                foreach (DataColumn dr in Dt_Tree.Columns)
                {
                    // Names are keyed in lower case so each property below is set only when the
                    // file has that column in any letter case; two columns that differ only in
                    // case would make Add throw.
                    PropertyData.Add(dr.ColumnName.ToLower(), dr.ColumnName);
                }
                Web.Model.Admin.Content.Model_Field ModelFieldModel;
                foreach (DataRow dr in Dt_Tree.Rows)
                {
                    ModelFieldModel = new Web.Model.Admin.Content.Model_Field();
                    // A missing column leaves the model's default; the indexer's literal name may
                    // differ in case from the file's column, since DataRow lookups fall back to a
                    // case-insensitive match.
                    if (PropertyData.ContainsKey("fieldid")) ModelFieldModel.FieldID = dr["FieldID"].ToString();
                    if (PropertyData.ContainsKey("modelid")) ModelFieldModel.ModelID = dr["modelid"].ToString();
                    if (PropertyData.ContainsKey("fieldname")) ModelFieldModel.FieldName = dr["fieldname"].ToString();
                    if (PropertyData.ContainsKey("description")) ModelFieldModel.Description = dr["description"].ToString();
                    if (PropertyData.ContainsKey("tips")) ModelFieldModel.Tips = dr["tips"].ToString();
                    if (PropertyData.ContainsKey("fieldtype")) ModelFieldModel.FieldType = dr["fieldtype"].ToString();
                    if (PropertyData.ContainsKey("parameters")) ModelFieldModel.Parameters = dr["Parameters"].ToString();
                    if (PropertyData.ContainsKey("longrange")) ModelFieldModel.LongRange = dr["LongRange"].ToString();
                    if (PropertyData.ContainsKey("regular")) ModelFieldModel.Regular = dr["Regular"].ToString();
                    if (PropertyData.ContainsKey("regulartips")) ModelFieldModel.RegularTips = dr["RegularTips"].ToString();
                    // IsBaseInfo, IsSearchCondition, IsSys and IsAuto are parsed directly, so an
                    // empty value in any of them throws FormatException and ends the whole read.
                    if (PropertyData.ContainsKey("isbaseinfo")) ModelFieldModel.IsBaseInfo = int.Parse(dr["IsBaseInfo"].ToString());
                    if (PropertyData.ContainsKey("issearchcondition")) ModelFieldModel.IsSearchCondition = int.Parse(dr["IsSearchCondition"].ToString());
                    if (PropertyData.ContainsKey("likesearch")) ModelFieldModel.LikeSearch = dr["LikeSearch"].ToString();
                    if (PropertyData.ContainsKey("issys")) ModelFieldModel.IsSys = int.Parse(dr["IsSys"].ToString());
                    if (PropertyData.ContainsKey("isauto")) ModelFieldModel.IsAuto = int.Parse(dr["IsAuto"].ToString());
                    // ParentID and IsList pass through fun.IsZero before parsing, unlike the flags
                    // above.
                    if (PropertyData.ContainsKey("parentid")) ModelFieldModel.ParentID = int.Parse(fun.IsZero(dr["ParentID"].ToString()));
                    if (PropertyData.ContainsKey("islist")) ModelFieldModel.IsList = int.Parse(fun.IsZero(dr["IsList"].ToString()));
                    ListM.Add(ModelFieldModel);
                }
            }
            Dt_Tree.Dispose();
            return ListM;
        }

        /// <summary>
        /// 检查ID或ID列表,不合法时返回0
        /// </summary>
        private static string SafeIDList(string ids)
        {
            // Accepts one integer or a comma-separated list, with optional minus signs and spaces:
            // " 3, -4 ,5" is returned unchanged, while null, an empty string or "3;x" all give
            // "0".
            if (ids != null && Regex.IsMatch(ids, @"^\s*-?\d+(\s*,\s*-?\d+)*\s*$"))
            {
                return ids;
            }
            return "0";
        }

        #region 主要用到属性
        /// <summary>
        /// 转化实体类
        /// </summary>
        private Web.Model.Admin.Content.Model_Field DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Field ModelFieldModel = new Web.Model.Admin.Content.Model_Field();
            ModelFieldModel.FieldID = dr["FieldID"].ToString();
            ModelFieldModel.OrderID = int.Parse(fun.IsZero(dr["OrderID"].ToString()));
            ModelFieldModel.FieldName = dr["fieldname"].ToString();
            ModelFieldModel.Description = dr["description"].ToString();
            // FieldType is lower-cased here, whereas ReadTableFileNameToModel keeps the case found
            // in the file.
            ModelFieldModel.FieldType = dr["fieldtype"].ToString().ToLower();
            ModelFieldModel.LongRange = dr["LongRange"].ToString();
            // IsSys, IsSearchCondition, IsBaseInfo and IsAuto are parsed directly and throw on an
            // empty or null column; OrderID, IsList, IsDisable and ParentID go through fun.IsZero
            // first.
            ModelFieldModel.IsSys = int.Parse(dr["IsSys"].ToString());
            ModelFieldModel.IsSearchCondition = int.Parse(dr["IsSearchCondition"].ToString());
            ModelFieldModel.IsBaseInfo = int.Parse(dr["IsBaseInfo"].ToString());
            ModelFieldModel.IsAuto = int.Parse(dr["IsAuto"].ToString());
            ModelFieldModel.IsList = int.Parse(fun.IsZero(dr["IsList"].ToString()));
            ModelFieldModel.IsDisable = int.Parse(fun.IsZero(dr["IsDisable"].ToString()));
            ModelFieldModel.ModelID = dr["modelid"].ToString();
            ModelFieldModel.Tips = dr["tips"].ToString();
            ModelFieldModel.Parameters = dr["Parameters"].ToString();
            ModelFieldModel.Regular = dr["Regular"].ToString();
            ModelFieldModel.RegularTips = dr["RegularTips"].ToString();
            ModelFieldModel.LikeSearch = dr["LikeSearch"].ToString();
            ModelFieldModel.ParentID = int.Parse(fun.IsZero(dr["ParentID"].ToString()));
            return ModelFieldModel;
        }
        #endregion

    }
}
