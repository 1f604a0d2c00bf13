/*
 * Stores and reads links between template data tables and their fields, where each link pairs a
 * table and field on one side with a table and field on the other, plus an IsJoin value and an
 * IsBeing flag. Each method opens its own Database, runs one SQL statement and disposes it, so no
 * state is shared between calls. Caller strings go through SqlNumber or SqlNumberList before being
 * spliced into the SQL text. The IsBeing flag supports a mark-and-sweep pass: SetIsBeing marks
 * every link of a table, then Insert and Update write IsBeing=0 for the links that are kept, and
 * DeleteIsBeingTrue removes the links still marked.
 */
namespace Web.DAL.Admin.Tem
{
    using Base.Conn;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Globalization;
    using global::System.Xml;
    using Web.Model.Admin.Tem;

    public class Relation
    {
        /// <summary>
        /// Deletes a table/field pair wherever it appears, on the MdbId/MdbWordId side or on the
        /// RelationId/RelationWordId side. Returns the number of rows removed.
        /// </summary>
        public int Delete_MdbID_FieldID(string MdbID, string FieldID)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] WHERE ([MdbId]=" + SqlNumber(MdbID) + " and [MdbWordId]=" + SqlNumber(FieldID) + ") or ([RelationId]=" + SqlNumber(MdbID) + " and [RelationWordId]=" + SqlNumber(FieldID) + ")");
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Returns how many rows match all four link columns exactly, so 0 means the link is not
        /// stored yet. The count comes back as a database value and is parsed through its string
        /// form.
        /// </summary>
        public int Exit(Web.Model.Admin.Tem.Relation ReModel)
        {
            Database database = new Database();
            int num = int.Parse(database.GetValue("SELECT Count([Id]) FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbID]=" + SqlNumber(ReModel.Mdbid) + " and [RelationId]=" + SqlNumber(ReModel.Relationid) + " and [MdbWordId]=" + SqlNumber(ReModel.MdbWordid) + " and [RelationWordId]=" + SqlNumber(ReModel.RelationWordid)).ToString());
            database.Dispose();
            return num;
        }

        /// <summary>
        /// IsBeing is always written as 0, so a new row is never swept by DeleteIsBeingTrue. The id
        /// from GetNewID is stored on the passed model, and that same instance is returned.
        /// </summary>
        public Web.Model.Admin.Tem.Relation Insert(Web.Model.Admin.Tem.Relation ReModel)
        {
            Database database = new Database();
            ReModel.Id = database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "]([MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsBeing],[IsJoin])VALUES(" + SqlNumber(ReModel.Mdbid) + "," + SqlNumber(ReModel.Relationid) + "," + SqlNumber(ReModel.MdbWordid) + "," + SqlNumber(ReModel.RelationWordid) + ",0," + SqlNumber(ReModel.IsJoin) + ")").ToString();
            database.Dispose();
            return ReModel;
        }

        /// <summary>
        /// Removes only the links of this table whose IsBeing is non-zero, meaning links still
        /// marked by SetIsBeing that no Insert or Update has cleared.
        /// </summary>
        public void DeleteIsBeingTrue(string mdbid)
        {
            Database database = new Database();
            database.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [IsBeing]<>0 and [Mdbid]={0}", SqlNumber(mdbid)));
            database.Dispose();
        }

        /// <summary>
        /// Takes a comma-separated id list. For example, "3, 5" becomes "3,5", and the statement
        /// deletes every link that has either id on either side.
        /// </summary>
        public void DeleteMdbID(string mdbid)
        {
            Database database = new Database();
            database.ExeSql(string.Format("Delete From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbId] in ({0}) or [RelationId] in ({0})", SqlNumberList(mdbid)));
            database.Dispose();
        }

        /// <summary>
        /// Clears IsBeing as well as rewriting the four link columns and IsJoin, which keeps the
        /// edited row from being swept. The format placeholders are out of order on purpose: {4} is
        /// the row id and {5} is IsJoin, which matches the array positions.
        /// </summary>
        public int Update(Web.Model.Admin.Tem.Relation ReModel)
        {
            Database database = new Database();
            int rowCount = database.GetRowCount(string.Format("UPDATE [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] SET [IsBeing]=0, [MdbId] = {0},[RelationId] = {1},[MdbWordId] = {2},[RelationWordId] = {3},[IsJoin]={5} WHERE [id]={4}", new object[] { SqlNumber(ReModel.Mdbid), SqlNumber(ReModel.Relationid), SqlNumber(ReModel.MdbWordid), SqlNumber(ReModel.RelationWordid), SqlNumber(ReModel.Id), SqlNumber(ReModel.IsJoin) }));
            database.Dispose();
            return rowCount;
        }

        /// <summary>
        /// Expects the columns ID, MdbId, RelationId, MdbWordId, RelationWordId and IsJoin. DataRow
        /// name lookup falls back to a case-insensitive match, so a column named "Id" satisfies
        /// "ID". A DBNull value becomes an empty string.
        /// </summary>
        public Web.Model.Admin.Tem.Relation DataRowToModel(DataRow dr)
        {
            return new Web.Model.Admin.Tem.Relation { Id = dr["ID"].ToString(), Mdbid = dr["MdbId"].ToString(), Relationid = dr["RelationId"].ToString(), MdbWordid = dr["MdbWordId"].ToString(), RelationWordid = dr["RelationWordId"].ToString(), IsJoin = dr["IsJoin"].ToString() };
        }

        /// <summary>
        /// Returns the id of one link row of the table whose IsBeing is non-zero.
        /// </summary>
        public string ReadIsBeingTrueValue(string mdbid)
        {
            Database database = new Database();
            string str = database.GetValue(string.Format("select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [Mdbid]={0} and [IsBeing]<>0", SqlNumber(mdbid))).ToString();
            database.Dispose();
            return str;
        }

        /// <summary>
        /// Matches only links where the table is on the MdbId side. ReadListAll(string) also
        /// matches the RelationId side.
        /// </summary>
        public List<Web.Model.Admin.Tem.Relation> ReadList(string mdbid)
        {
            Database database = new Database();
            DataTable data = database.GetData(string.Format("select [ID],[MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsJoin] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [mdbid]={0}", SqlNumber(mdbid)));
            database.Dispose();
            List<Web.Model.Admin.Tem.Relation> list = new List<Web.Model.Admin.Tem.Relation>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(this.DataRowToModel(row));
            }
            return list;
        }

        /// <summary>
        /// Returns the raw rows where the table is on either side of the link. The caller owns and
        /// disposes the DataTable.
        /// </summary>
        public DataTable ReadListAll_DataTable(string MdbId)
        {
            Database database = new Database();
            DataTable data = database.GetData("SELECT [Id],[MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsJoin] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] Where [MdbId]=" + SqlNumber(MdbId) + " or [RelationId]=" + SqlNumber(MdbId));
            database.Dispose();
            return data;
        }

        /// <summary>
        /// Lists every link in the table, with no filter.
        /// </summary>
        public List<Web.Model.Admin.Tem.Relation> ReadListAll()
        {
            Database database = new Database();
            DataTable data = database.GetData("SELECT [Id],[MdbId],[RelationId],[MdbWordId],[RelationWordId],[IsJoin] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "]");
            database.Dispose();
            List<Web.Model.Admin.Tem.Relation> list = new List<Web.Model.Admin.Tem.Relation>();
            foreach (DataRow row in data.Rows)
            {
                list.Add(this.DataRowToModel(row));
            }
            data.Dispose();
            return list;
        }

        /// <summary>
        /// Builds on ReadListAll_DataTable, so links where the table is on either side are
        /// included.
        /// </summary>
        public List<Web.Model.Admin.Tem.Relation> ReadListAll(string MdbId)
        {
            DataTable table = this.ReadListAll_DataTable(MdbId);
            List<Web.Model.Admin.Tem.Relation> list = new List<Web.Model.Admin.Tem.Relation>();
            foreach (DataRow row in table.Rows)
            {
                list.Add(this.DataRowToModel(row));
            }
            table.Dispose();
            return list;
        }

        /// <summary>
        /// The left join keeps a link even when its RelationId has no row in Tem_Mdb_List. In that
        /// case MdbName and SqlLink come back as empty strings, because DBNull converts to "".
        /// </summary>
        public List<RelationMdb> ReadRelationListNameWord(string mdbid)
        {
            Database database = new Database();
            DataTable data = database.GetData(string.Format("select b.[MdbName],a.[MdbWordId],a.[RelationWordId],b.[SqlLink] From [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] as a left join [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] as b on (a.[RelationId]=b.[id]) where a.[mdbid]={0}", SqlNumber(mdbid)));
            database.Dispose();
            List<RelationMdb> list = new List<RelationMdb>();
            foreach (DataRow row in data.Rows)
            {
                RelationMdb item = new RelationMdb();
                item.MdbName = row["MdbName"].ToString();
                item.MdbWordID = row["MdbWordId"].ToString();
                item.RelationWordId = row["RelationWordId"].ToString();
                item.SqlLink = row["SqlLink"].ToString();
                list.Add(item);
            }
            data.Dispose();
            return list;
        }

        public List<Web.Model.Admin.Tem.Relation> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.Relation> list = new List<Web.Model.Admin.Tem.Relation>();
            DataTable table = new DataTable();
            // DTDs are ignored and the resolver is null, so no external entity or schema reference
            // is fetched while reading either file.
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
            {
                // The schema must be loaded first so the table has its columns before ReadXml
                // fills rows into it.
                table.ReadXmlSchema(schemaReader);
            }
            using (XmlReader dataReader = XmlReader.Create(FileName, settings))
            {
                table.ReadXml(dataReader);
            }
            if ((table != null) && (table.Rows.Count > 0))
            {
                // Maps lower-cased column names to actual names, so each property is read only
                // when the file has that column under any casing. A missing column leaves the
                // property at its default.
                Dictionary<string, string> dictionary = new Dictionary<string, string>();
                foreach (DataColumn column in table.Columns)
                {
                    dictionary.Add(column.ColumnName.ToLower(), column.ColumnName);
                }
                foreach (DataRow row in table.Rows)
                {
                    Web.Model.Admin.Tem.Relation item = new Web.Model.Admin.Tem.Relation();
                    if (dictionary.ContainsKey("id"))
                    {
                        item.Id = row["ID"].ToString();
                    }
                    if (dictionary.ContainsKey("mdbid"))
                    {
                        item.Mdbid = row["MdbId"].ToString();
                    }
                    if (dictionary.ContainsKey("relationid"))
                    {
                        item.Relationid = row["RelationId"].ToString();
                    }
                    if (dictionary.ContainsKey("mdbwordid"))
                    {
                        item.MdbWordid = row["MdbWordId"].ToString();
                    }
                    if (dictionary.ContainsKey("relationwordid"))
                    {
                        item.RelationWordid = row["RelationWordId"].ToString();
                    }
                    if (dictionary.ContainsKey("isjoin"))
                    {
                        item.IsJoin = row["IsJoin"].ToString();
                    }
                    list.Add(item);
                }
            }
            table.Dispose();
            return list;
        }

        public void SetIsBeing(string mdbid, string IsBeing)
        {
            Database database = new Database();
            database.ExeSql(string.Format("Update [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] set [IsBeing]=" + SqlNumber(IsBeing) + " where [mdbid]={0}", SqlNumber(mdbid)));
            database.Dispose();
        }

        /// <summary>
        /// Turns one caller string into a SQL literal. Null and text that is not an integer give
        /// "NULL", "true"/"False" in any case are returned trimmed as they are, and integers are
        /// re-rendered in invariant form. For example, " 007 " gives "7", "-3" gives "-3", and
        /// "1.5" gives "NULL".
        /// </summary>
        private static string SqlNumber(string value)
        {
            if (value == null)
            {
                return "NULL";
            }
            string trimmed = value.Trim();
            if (string.Equals(trimmed, "True", StringComparison.OrdinalIgnoreCase) || string.Equals(trimmed, "False", StringComparison.OrdinalIgnoreCase))
            {
                return trimmed;
            }
            long number;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, but no
            // thousands separators or decimals. A value outside the long range fails to parse and
            // becomes "NULL".
            if (long.TryParse(trimmed, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return number.ToString(CultureInfo.InvariantCulture);
            }
            return "NULL";
        }

        /// <summary>
        /// Converts each comma-separated item separately. For example, "1, 2,x" becomes "1,2,NULL",
        /// and a null input yields "NULL", which makes the IN list a single NULL.
        /// </summary>
        private static string SqlNumberList(string values)
        {
            if (values == null)
            {
                return "NULL";
            }
            string[] parts = values.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = SqlNumber(parts[i]);
            }
            return string.Join(",", parts);
        }
    }
}
