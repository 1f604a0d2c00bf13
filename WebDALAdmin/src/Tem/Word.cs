/*
 * Reads and writes rows of the Tem_Mdb_Word table, where each row describes one field of an Mdb,
 * with its title, type, display, search, sort and default settings. Every method creates its own
 * Database, runs one statement and disposes it, so calls share no state. Ids placed into SQL text
 * are normalised by SafeInt or SafeIntList, while names and flags travel as bound parameters. Rows
 * are mapped to Word models through DataRowToModel. The IsBeing column links several methods:
 * SetIsBeing(mdbid) marks every word of an Mdb, and Insert and Update clear the mark on the rows
 * they write, so a following Delete_IsBeing removes only the words of that Mdb left untouched.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;

/**
* 文件名     	：    Word.cs
* 功能描述     	：    表[Tem_Mdb_Word]的数据访问类
**/
namespace Web.DAL.Admin.Tem
{
    public class Word
    {
        /// <summary>
        /// 获取 Word ID
        /// </summary>
        public string Read_ID(string MdbID, string WordName)
        {
            // Matches on both MdbID and WordName without checking IsBeing, so a word is found
            // whether or not it is currently marked; the id from the top-1 query is returned as
            // text.
            Database data = new Database();
            DbParameter[] _DbParameters={data.CreateParameter("@MdbID", MdbID,DbType.Int32),
											data.CreateParameter("@WordName", WordName,DbType.String)};
            string _Result = data.GetValue(Difference.SelectTop("", "select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [MdbID]=@MdbID and [WordName]=@WordName"), _DbParameters).ToString();
            data.Dispose();
            return _Result;
        }
        /// <summary>
        ///  获取 Word 根据不同的条件获取Word
        /// </summary>
        public Web.Model.Admin.Tem.Word Read(Web.Model.Admin.Tem.Word WordModel)
        {
            Database data = new Database();
            DbParameter[] _DbParameters = {
											data.CreateParameter("@WordName", WordModel.Wordname,DbType.String),
											data.CreateParameter("@MdbID", WordModel.Mdbid,DbType.Int32)};
            // Unlike Read_ID, this matches only rows still marked IsBeing=1, so after
            // SetIsBeing(mdbid) it finds existing words not yet rewritten. The id is written into
            // the model passed in, and that same instance is returned.
            WordModel.Id = data.GetValue(Difference.SelectTop("", "select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Mdb_Word")+ "] where [Mdbid]=@MdbID and [IsBeing]=1 and [WordName]=@WordName"), _DbParameters).ToString();
            data.Dispose();
            return WordModel;
        }
        /// <summary>
        /// 修改 Word
        /// </summary>
        public int Update(Web.Model.Admin.Tem.Word WordModel)
        {
            Database data = new Database();
            DbParameter[] _DbParameters = {
											data.CreateParameter("@Title", WordModel.Title,DbType.String),
											data.CreateParameter("@WordName", WordModel.Wordname,DbType.String),
											data.CreateParameter("@Type", WordModel.Type,DbType.Int32),
											data.CreateParameter("@Show", WordModel.Show,DbType.Int32),
											data.CreateParameter("@Search", WordModel.Search,DbType.Int32),
											data.CreateParameter("@Sort", WordModel.Sort,DbType.Int32),
											data.CreateParameter("@Get", WordModel.Get,DbType.Int32),
											data.CreateParameter("@MdbId", WordModel.Mdbid,DbType.Int32),
											data.CreateParameter("@Iscolstat", WordModel.Iscolstat,DbType.Int32),
											data.CreateParameter("@IsProperty", WordModel.IsProperty,DbType.Int32),
											data.CreateParameter("@IsFullSearch", WordModel.IsFullSearch,DbType.Int32),
											data.CreateParameter("@IsDefault", WordModel.IsDefault,DbType.Int32),
											data.CreateParameter("@DefaultValue", WordModel.DefaultValue,DbType.String)};
            // Writing IsBeing=0 clears the mark, which keeps the row out of a later
            // Delete_IsBeing. The id goes into the SQL text through SafeInt, so a non-numeric Id
            // such as "x" becomes 0 and the statement targets id 0. MdbId is rewritten too, so a
            // word can move to another Mdb. Returns the affected row count, 0 when nothing
            // matched.
            int _Result = data.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Tem_Mdb_Word")+ "] SET [IsBeing]=0, [Title] = @Title,[WordName] = @WordName,[Type] = @Type,[Show] = @Show,[Search] = @Search,[Sort] = @Sort,[Get] = @Get,[MdbId] = @MdbId,[Iscolstat]=@Iscolstat,[IsProperty]=@IsProperty,[IsFullSearch]=@IsFullSearch,[IsDefault]=@IsDefault,[DefaultValue]=@DefaultValue WHERE [id]=" + SafeInt(WordModel.Id), _DbParameters);
            data.Dispose();
            return _Result;
        }
        /// <summary>
        /// 新增 Word
        /// </summary>
        public Web.Model.Admin.Tem.Word Insert(Web.Model.Admin.Tem.Word WordModel)
        {
            Database data = new Database();
            DbParameter[] _DbParameters = {
											data.CreateParameter("@Title", WordModel.Title,DbType.String),
											data.CreateParameter("@WordName", WordModel.Wordname,DbType.String),
											data.CreateParameter("@Type", WordModel.Type,DbType.Int32),
											data.CreateParameter("@Show", WordModel.Show,DbType.Int32),
											data.CreateParameter("@Search", WordModel.Search,DbType.Int32),
											data.CreateParameter("@Sort", WordModel.Sort,DbType.Int32),
											data.CreateParameter("@Get", WordModel.Get,DbType.Int32),
											data.CreateParameter("@MdbId", WordModel.Mdbid,DbType.Int32),
											data.CreateParameter("@Iscolstat", WordModel.Iscolstat,DbType.Int32),
											data.CreateParameter("@IsProperty", WordModel.IsProperty,DbType.Int32),
											data.CreateParameter("@IsFullSearch", WordModel.IsFullSearch,DbType.Int32),
											data.CreateParameter("@IsDefault", WordModel.IsDefault,DbType.Int32),
											data.CreateParameter("@DefaultValue", WordModel.DefaultValue,DbType.String)};
            // New rows start with IsBeing=0, so they also survive Delete_IsBeing. The id returned
            // by GetNewID is stored as text on the model passed in.
            WordModel.Id = data.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "]([Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue])VALUES(@Title,@WordName,@Type,@Show,@Search,@Sort,@Get,@MdbId,0,@Iscolstat,@IsProperty,@IsFullSearch,@IsDefault,@DefaultValue)", _DbParameters).ToString();
            data.Dispose();
            return WordModel;
        }
        /// <summary>
        /// 删除 Word
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>结果</returns>
        public int Delete(string id)
        {
            Database data = new Database();
            // Deletes by a single id and returns the deleted row count, which is 0 when the id is
            // missing or not numeric.
            int reVal = data.GetRowCount("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [ID]=" + SafeInt(id));
            data.Dispose();
            return reVal;
        }
        public void DeleteMdb(string mdbid)
        {
            Database data = new Database();
            // Accepts a comma-separated id list. For example, "3, 4,x" becomes in (3,4) and
            // removes every word of Mdbs 3 and 4, while input with no valid number becomes in (0).
            data.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [MdbId] in ({0})",SafeIntList(mdbid)));
            data.Dispose();
        }
        /// <summary>
        /// 删除 Word IsBeing
        /// </summary>
        public void Delete_IsBeing(string mdbid)
        { 
            Database data = new Database();
            // Removes only the words of one Mdb that still carry IsBeing=1, meaning words neither
            // inserted nor updated since the Mdb was marked.
            data.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [IsBeing]=1 and [Mdbid]={0}",SafeInt(mdbid)));
            data.Dispose();
        }
        /// <summary>
        /// 设置 IsBeing
        /// </summary>
        public void SetIsBeing(string id,string IsBeing)
        {
            Database data = new Database();
            // Both the flag and the id pass through SafeInt. "1" sets the mark, and a non-numeric
            // flag writes 0.
            data.ExeSql(string.Format("Update [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] set [IsBeing]="+SafeInt(IsBeing)+" where [id]={0}", SafeInt(id)));
            data.Dispose();
        }
        public void SetIsBeing(string mdbid)
        {
            Database data = new Database();
            // Marks every word of the Mdb. Words later written by Insert or Update lose the mark,
            // and the rest are the ones Delete_IsBeing removes.
            data.ExeSql(string.Format("Update [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] set [IsBeing]=1 where [Mdbid]={0}", SafeInt(mdbid)));
            data.Dispose();
        }
        /// <summary>
        /// 获取 Word ID
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>Word_Model</returns>
        public Web.Model.Admin.Tem.Word Read(string id)
        {
            Web.Model.Admin.Tem.Word reVal = null;
            Database data = new Database();
            DataTable table = data.GetData("Select [ID],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [ID]=" + SafeInt(id));
            data.Dispose();
            // Returns null when no row has the id. The Database is disposed before mapping because
            // the returned DataTable already holds the rows in memory.
            if (table.Rows.Count > 0)
            {
                reVal = DataRowToModel(table.Rows[0]);
            }
            table.Dispose();
            return reVal;
        }
        /// <summary>
        /// 获取列表 ALL
        /// </summary>
        /// <returns>Word 列表</returns>
        public DataTable ReadListALL_DataTable(string MdbId)
        {
            Database data = new Database();
            // Returns the words of this Mdb plus the words of every Mdb listed as a RelationId for
            // it in Tem_Mdb_Relation. For example, with a relation row (MdbId 5, RelationId 8), a
            // call for 5 returns the words of 5 and 8. IsBeing is not selected, and DataRowToModel
            // does not read it.
            DataTable table = data.GetData("SELECT [Id],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[Iscolstat],[IsProperty],[MdbId],[IsFullSearch],[IsDefault],[DefaultValue] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] Where [MdbId] =" + SafeInt(MdbId) +" or [MdbId] in(select [RelationId] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbId]="+ SafeInt(MdbId) +")");
            data.Dispose();
            return table;
        }
        public List<Web.Model.Admin.Tem.Word> ReadListALL(string MdbId)
        {
            // Maps each row of the combined list to a model, then disposes the table.
            DataTable table = ReadListALL_DataTable(MdbId);
            List<Web.Model.Admin.Tem.Word> reVal = new List<Web.Model.Admin.Tem.Word>();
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
        /// <returns>Word 列表</returns>
        public List<Web.Model.Admin.Tem.Word> ReadList(string mdbid)
        {
            Database data = new Database();
            // Returns only the words whose MdbId equals the given id, in ascending id order.
            // Unlike ReadListALL, words of related Mdbs are not included.
            DataTable table =data.GetData(string.Format("Select [ID],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] where [mdbid]={0} order by [id]", SafeInt(mdbid)));
            data.Dispose();
            List<Web.Model.Admin.Tem.Word> reVal = new List<Web.Model.Admin.Tem.Word>();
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
        /// <returns>Word 列表</returns>
        public List<Web.Model.Admin.Tem.Word> ReadList()
        {
            Database data = new Database();
            // Returns every word of every Mdb, in ascending id order.
            DataTable table = data.GetData("Select [ID],[Title],[WordName],[Type],[Show],[Search],[Sort],[Get],[MdbId],[IsBeing],[Iscolstat],[IsProperty],[IsFullSearch],[IsDefault],[DefaultValue] From [" + TablePrefix.GetTableName("Tem_Mdb_Word") + "] order by [id]");
            data.Dispose();
            List<Web.Model.Admin.Tem.Word> reVal = new List<Web.Model.Admin.Tem.Word>();
            foreach (DataRow dr in table.Rows)
            {
                reVal.Add(DataRowToModel(dr));
            }
            table.Dispose();
            return reVal;
        }

        /// <summary>
        /// Builds Word models from an XML data file described by a separate XML schema file,
        /// without touching the database.
        /// </summary>
        public List<Web.Model.Admin.Tem.Word> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.Word> reVal = new List<Model.Admin.Tem.Word>();
            DataTable Table = new DataTable();
            // The schema is loaded first so that ReadXml fills the columns and types it defines.
            Table.ReadXmlSchema(FileNameSchema);
            Table.ReadXml(FileName);
            if (Table != null && Table.Rows.Count > 0)
            {
                // Keys are lower-cased column names, so a column spelled "WORDNAME" or "wordname"
                // is recognised. The row indexer below still finds it because DataRow column
                // lookup falls back to a case-insensitive match.
                Dictionary<string, string> ColName = new Dictionary<string, string>();
                foreach (DataColumn item in Table.Columns)
                {
                    ColName.Add(item.ColumnName.ToLower(), item.ColumnName);
                }
                foreach (DataRow dr in Table.Rows)
                {
                    Web.Model.Admin.Tem.Word WordModel = new Model.Admin.Tem.Word();
                    // Each property is set only when its column exists, so a file without a
                    // DefaultValue column yields models whose DefaultValue keeps the model's
                    // default.
                    if (ColName.ContainsKey("id")) { WordModel.Id = dr["ID"].ToString(); }
                    if (ColName.ContainsKey("title")) { WordModel.Title = dr["Title"].ToString(); }
                    if (ColName.ContainsKey("wordname")) { WordModel.Wordname = dr["Wordname"].ToString(); }
                    if (ColName.ContainsKey("type")) { WordModel.Type = dr["Type"].ToString(); }
                    if (ColName.ContainsKey("show")) { WordModel.Show = dr["Show"].ToString(); }
                    if (ColName.ContainsKey("search")) { WordModel.Search = dr["Search"].ToString(); }
                    if (ColName.ContainsKey("sort")) { WordModel.Sort = dr["Sort"].ToString(); }
                    if (ColName.ContainsKey("get")) { WordModel.Get = dr["Get"].ToString(); }
                    if (ColName.ContainsKey("mdbid")) { WordModel.Mdbid = dr["Mdbid"].ToString(); }
                    if (ColName.ContainsKey("iscolstat")) { WordModel.Iscolstat = dr["Iscolstat"].ToString(); }
                    if (ColName.ContainsKey("isproperty")) { WordModel.IsProperty = dr["IsProperty"].ToString(); }
                    if (ColName.ContainsKey("isfullsearch")) { WordModel.IsFullSearch = dr["IsFullSearch"].ToString(); }
                    if (ColName.ContainsKey("isdefault")) { WordModel.IsDefault = dr["IsDefault"].ToString(); }
                    if (ColName.ContainsKey("defaultvalue")) { WordModel.DefaultValue = dr["DefaultValue"].ToString(); }
                    reVal.Add(WordModel);
                }
            }
            // Returns an empty list when the file holds no rows.
            Table.Dispose();
            return reVal;
        }
        /// <summary>
        /// 把DataRow转化为Model
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>Word_Model</returns>
        public Web.Model.Admin.Tem.Word DataRowToModel(DataRow dr)
        {
            // The row must contain every column read below, or the indexer throws. This is why
            // each query feeding this method selects all of them; IsBeing is not among them.
            Web.Model.Admin.Tem.Word reVal = new Web.Model.Admin.Tem.Word();
            reVal.Id = dr["ID"].ToString();
            reVal.Title = dr["Title"].ToString();
            reVal.Wordname = dr["Wordname"].ToString();
            reVal.Type = dr["Type"].ToString();
            reVal.Show = dr["Show"].ToString();
            reVal.Search = dr["Search"].ToString();
            reVal.Sort = dr["Sort"].ToString();
            reVal.Get = dr["Get"].ToString();
            reVal.Mdbid = dr["Mdbid"].ToString();
            reVal.Iscolstat = dr["Iscolstat"].ToString();
            reVal.IsProperty = dr["IsProperty"].ToString();
            reVal.IsFullSearch = dr["IsFullSearch"].ToString();
            // IsDefault alone goes through Base.Fun.fun.IsZero instead of a plain ToString.
            reVal.IsDefault=Base.Fun.fun.IsZero(dr["IsDefault"].ToString());
            reVal.DefaultValue = dr["DefaultValue"].ToString();
            return reVal;
        }
        /// <summary>
        /// 转为整数字符串，无效时为0
        /// </summary>
        private static string SafeInt(string value)
        {
            int number;
            // Uses int.TryParse with default styles, so " 42 " gives "42" and "-3" gives "-3".
            // Null, "", "4.5" and "9999999999" all give "0".
            return int.TryParse(value, out number) ? number.ToString() : "0";
        }
        /// <summary>
        /// 转为逗号分隔的整数列表，无效项忽略
        /// </summary>
        private static string SafeIntList(string value)
        {
            List<string> reVal = new List<string>();
            // Null becomes an empty string so that Split still runs. Duplicates are kept, so "2,2"
            // stays "2,2".
            foreach (string item in (value ?? "").Split(','))
            {
                int number;
                if (int.TryParse(item.Trim(), out number)) { reVal.Add(number.ToString()); }
            }
            // When nothing parses, "0" is returned so the in(...) clause never ends up empty.
            return reVal.Count > 0 ? string.Join(",", reVal.ToArray()) : "0";
        }
    }
}
