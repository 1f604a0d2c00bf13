/*
 * Settings of tagged info fields per category (Type 0) or special (Type 1) in Sys_Arti_Info_Setup:
 * FieldType, Type, ClassID (0 = all classes), IsAlone, IsExpand.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Web.Model.Admin.ArtiFun;

namespace Web.DAL.Admin.ArtiFun
{
    /// <summary>
    /// Reads and writes setting rows keyed by FieldType, Type and ClassID. Each method opens its
    /// own Database and runs one statement, so a series of calls is never one transaction. Type and
    /// ClassID go through fun.IsZero as Int32 parameters, while ID lists pass through IDList before
    /// they are joined into the SQL.
    /// </summary>
    public class Info_Setup
    {
        private static string Table { get { return TablePrefix.GetTableName("Sys_Arti_Info_Setup"); } }

        public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType)
        {
            // Type and ClassID are passed as "0" only because the shared reader always builds all
            // three parameters. The WHERE here names only @FieldType, so rows of every type and
            // class come back.
            return ReadList("[FieldType]=@FieldType", FieldType, "0", "0");
        }

        public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType, string Type, string ClassID)
        {
            return ReadList("[FieldType]=@FieldType and [Type]=@Type and [ClassID]=@ClassID", FieldType, Type, ClassID);
        }

        private List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string Where, string FieldType, string Type, string ClassID)
        {
            List<Web.Model.Admin.ArtiFun.Info_Setup> list = new List<Web.Model.Admin.ArtiFun.Info_Setup>();
            using (Database db = new Database())
            {
                DataTable dt = db.GetData("Select [FieldType],[Type],[ClassID],[IsAlone],[IsExpand] From [" + Table + "] Where " + Where + " order by [Type],[ClassID]", Params(db, FieldType, Type, ClassID));
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(new Web.Model.Admin.ArtiFun.Info_Setup(dr["FieldType"].ToString(), dr["Type"].ToString(), dr["ClassID"].ToString(), dr["IsAlone"].ToString(), dr["IsExpand"].ToString()));
                }
                dt.Dispose();
            }
            return list;
        }

        /// <summary>
        /// 在ParentPath(逗号分隔的栏目ID，含0表示全部栏目)中取最深的有设置的栏目，没有为null
        /// </summary>
        public Web.Model.Admin.ArtiFun.Info_Setup GetReadCategoryClassID(string FieldType, string Type, string ParentPath)
        {
            return GetReadClassID(FieldType, Type, ParentPath, "Category", "ClassID");
        }

        public Web.Model.Admin.ArtiFun.Info_Setup GetReadSpecialClassID(string FieldType, string Type, string ParentPath)
        {
            return GetReadClassID(FieldType, Type, ParentPath, "Special", "SpecialID");
        }

        /// <summary>
        /// Picks the deepest class on the path that has a setting. For ParentPath "0,3,12" with
        /// rows for 3 and 12, the IN list is 0,3,12, and the row for 12 wins if its joined Depth is
        /// greater. A ClassID with no row in the class table gets a null Depth, and where that
        /// sorts depends on the database's null ordering.
        /// </summary>
        private Web.Model.Admin.ArtiFun.Info_Setup GetReadClassID(string FieldType, string Type, string ParentPath, string ClassTable, string ClassKey)
        {
            Web.Model.Admin.ArtiFun.Info_Setup model = null;
            using (Database db = new Database())
            {
                // "0" fills the @ClassID parameter, which this query does not use. The path IDs
                // reach the SQL through the IN list instead.
                DataTable dt = db.GetData(Difference.SelectTop("", "Select top 1 b.[FieldType],b.[Type],b.[ClassID],b.[IsAlone],b.[IsExpand] From [" + Table + "] as b left join [" + TablePrefix.GetTableName(ClassTable) + "] as a on (a.[" + ClassKey + "]=b.[ClassID]) Where b.[FieldType]=@FieldType and b.[Type]=@Type and b.[ClassID] in(" + IDList(ParentPath) + ") order by a.[Depth] desc"), Params(db, FieldType, Type, "0"));
                if (dt.Rows.Count > 0)
                {
                    DataRow dr = dt.Rows[0];
                    model = new Web.Model.Admin.ArtiFun.Info_Setup(dr["FieldType"].ToString(), dr["Type"].ToString(), dr["ClassID"].ToString(), dr["IsAlone"].ToString(), dr["IsExpand"].ToString());
                }
                dt.Dispose();
            }
            return model;
        }

        public int Delete(string FieldType)
        {
            using (Database db = new Database())
            {
                // Removes the tag's rows across all types and classes and returns the number of
                // rows removed.
                return db.GetRowCount("Delete From [" + Table + "] Where [FieldType]=@FieldType", db.CreateParameter("@FieldType", FieldType, DbType.String));
            }
        }

        public int ModiFieldType(string OldFieldType, string NewFieldType)
        {
            using (Database db = new Database())
            {
                // Moves every row of the old tag name to the new one, so the settings follow a
                // renamed tag.
                return db.GetRowCount("Update [" + Table + "] Set [FieldType]=@NewFieldType Where [FieldType]=@FieldType", db.CreateParameter("@NewFieldType", NewFieldType, DbType.String), db.CreateParameter("@FieldType", OldFieldType, DbType.String));
            }
        }

        /// <summary>
        /// 删除置标与类型下ClassID(可为逗号分隔的多个)的设置
        /// </summary>
        public int DeleteClassID(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            using (Database db = new Database())
            {
                // ClassID may be a list such as "4,9". If IDList keeps no item, the list becomes
                // "0", and only the ClassID 0 rows of this tag and type are deleted. The "0"
                // passed to Params is unused, because the SQL uses the IN list.
                return db.GetRowCount("Delete From [" + Table + "] Where [FieldType]=@FieldType and [Type]=@Type and [ClassID] in(" + IDList(InfoSetupModel.ClassID) + ")", Params(db, InfoSetupModel.FieldType, InfoSetupModel.Type, "0"));
            }
        }

        public int Update(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            using (Database db = new Database())
            {
                // Takes a single ClassID through Params. IsAlone and IsExpand go through
                // fun.IsZero and are sent as Int32. Returns 0 when no row has this FieldType, Type
                // and ClassID.
                List<DbParameter> ps = new List<DbParameter>(Params(db, InfoSetupModel.FieldType, InfoSetupModel.Type, InfoSetupModel.ClassID));
                ps.Add(db.CreateParameter("@IsAlone", fun.IsZero(InfoSetupModel.IsAlone), DbType.Int32));
                ps.Add(db.CreateParameter("@IsExpand", fun.IsZero(InfoSetupModel.IsExpand), DbType.Int32));
                return db.GetRowCount_List("Update [" + Table + "] Set [IsAlone]=@IsAlone,[IsExpand]=@IsExpand Where [FieldType]=@FieldType and [Type]=@Type and [ClassID]=@ClassID", ps);
            }
        }

        public int Insert(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            using (Database db = new Database())
            {
                List<DbParameter> ps = new List<DbParameter>(Params(db, InfoSetupModel.FieldType, InfoSetupModel.Type, InfoSetupModel.ClassID));
                ps.Add(db.CreateParameter("@IsAlone", fun.IsZero(InfoSetupModel.IsAlone), DbType.Int32));
                ps.Add(db.CreateParameter("@IsExpand", fun.IsZero(InfoSetupModel.IsExpand), DbType.Int32));
                return db.GetRowCount_List("Insert into [" + Table + "]([FieldType],[Type],[ClassID],[IsAlone],[IsExpand]) values(@FieldType,@Type,@ClassID,@IsAlone,@IsExpand)", ps);
            }
        }

        /// <summary>
        /// 附加字段信息(Sys_Arti_Info)带栏目名称：ReturnType为0时取InfoSetupModel所设栏目的信息，否则取该置标(为null时全部)的信息
        /// </summary>
        public List<InfoCategory> ReadWriteSetup(string ReturnType, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            List<InfoCategory> list = new List<InfoCategory>();
            // ReturnType "0" needs the model to choose a class. Without a model it returns an
            // empty list before opening a database.
            if (ReturnType == "0" && InfoSetupModel == null)
            {
                return list;
            }
            using (Database db = new Database())
            {
                // There are three cases: a null model gives no WHERE and all info rows, ReturnType
                // "0" filters by tag, type and class, and any other value filters by tag alone.
                string where = InfoSetupModel == null ? "" : (ReturnType == "0" ? " Where i.[FieldType]=@FieldType and i.[Type]=@Type and i.[ClassID]=@ClassID" : " Where i.[FieldType]=@FieldType");
                // All three parameters are built whenever a model is given, even though the
                // tag-only filter refers only to @FieldType. Results are ordered by Orders and
                // then ID.
                DataTable dt = db.GetData("Select i.[ID],i.[FieldType],i.[Title],i.[Url],i.[Orders],i.[Num],i.[Type],i.[ClassID]," + ClassNameSql() + " as ClassName From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] as i" + ClassJoinSql("i") + where + " order by i.[Orders] asc,i.[ID] asc",
                    InfoSetupModel == null ? new DbParameter[0] : Params(db, InfoSetupModel.FieldType, InfoSetupModel.Type, InfoSetupModel.ClassID));
                foreach (DataRow dr in dt.Rows)
                {
                    InfoCategory model = new InfoCategory();
                    model.Id = dr["ID"].ToString();
                    model.FieldType = dr["FieldType"].ToString();
                    model.Title = dr["Title"].ToString();
                    model.Url = dr["Url"].ToString();
                    model.Orders = dr["Orders"].ToString();
                    model.Num = dr["Num"].ToString();
                    model.Type = dr["Type"].ToString();
                    model.ClassID = dr["ClassID"].ToString();
                    model.ClassName = dr["ClassName"].ToString();
                    list.Add(model);
                }
                dt.Dispose();
            }
            return list;
        }

        /// <summary>
        /// 栏目(Type 0)或专题(Type 1)及其对该置标的设置，分页JSON：ReturnType为0时列出全部栏目，否则只列出有设置的；Title按名称模糊查找
        /// </summary>
        public string ReadWriteSetupDataTable(string ReturnType, string Title, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel, int PageSize)
        {
            // Any Type other than "1" is treated as a section (Category).
            bool special = InfoSetupModel.Type == "1";
            string table = special ? "Special" : "Category", key = special ? "SpecialID" : "ClassID", name = special ? "SpecialName" : "ClassName";
            string str = "";
            Base.Page.Dividepage DP = new Base.Page.Dividepage();
            DataTable dt = null;
            try
            {
                // A page size of zero or less falls back to 15.
                DP.PageSize = PageSize > 0 ? PageSize : 15;
                // The Type and FieldType tests sit in the ON clause, so with ReturnType "0" the
                // left join lists every class and shows null IsAlone and IsExpand where no setting
                // exists. Any other ReturnType uses an inner join, which keeps only classes that
                // have a row.
                DP.TableName = "[" + TablePrefix.GetTableName(table) + "] as a " + (ReturnType == "0" ? "left" : "inner") + " join [" + Table + "] as b on (b.[ClassID]=a.[" + key + "] and b.[Type]=" + (special ? "1" : "0") + " and b.[FieldType]=@FieldType)";
                DP.CreateParameter("@FieldType", InfoSetupModel.FieldType);
                DP.OrderBy = "order by a.[Depth] asc,a.[OrderID] asc,a.[" + key + "] asc";
                DP.Index = "a.[" + key + "]";
                DP.Field = "a.[" + key + "] as ClassID,a.[" + name + "] as ClassName,a.[Depth],b.[IsAlone],b.[IsExpand]";
                if (!String.IsNullOrEmpty(Title))
                {
                    DP.CreateParameter("@Title", Title);
                    // Matches Title anywhere in the name through a LIKE pattern joined from '%',
                    // the parameter and '%'.
                    DP.Filter = " a.[" + name + "] like " + Difference.SplitJointString("", "'%'", "@Title", "'%'");
                }
                dt = DP.getrows();
                str = Base.Conn.Json.DataTable2Json(DP.Page, DP.TotalRow, dt);
            }
            catch (Exception err)
            {
                // On any failure the error is logged and str stays empty, so the caller gets an
                // empty string.
                Base.Error.Error.WriteError(err);
            }
            finally
            {
                // dt is still null here if getrows never returned.
                if (dt != null) dt.Dispose();
                DP.Dispose();
            }
            return str;
        }

        private static string ClassNameSql()
        {
            // Only one join can match a row, the section join for Type 0 or the special join for
            // Type 1. That join supplies the name, and the name is null when neither matches.
            return "(case when c.[ClassName] is null then s.[SpecialName] else c.[ClassName] end)";
        }

        private static string ClassJoinSql(string alias)
        {
            // Putting the Type test in each ON clause keeps the info row even when no class row
            // matches it.
            return " left join [" + TablePrefix.GetTableName("Category") + "] as c on (" + alias + ".[Type]=0 and c.[ClassID]=" + alias + ".[ClassID]) left join [" + TablePrefix.GetTableName("Special") + "] as s on (" + alias + ".[Type]=1 and s.[SpecialID]=" + alias + ".[ClassID])";
        }

        private static DbParameter[] Params(Database db, string FieldType, string Type, string ClassID)
        {
            // A null FieldType is sent as an empty string.
            return new DbParameter[] { db.CreateParameter("@FieldType", FieldType ?? "", DbType.String), db.CreateParameter("@Type", fun.IsZero(Type), DbType.Int32), db.CreateParameter("@ClassID", fun.IsZero(ClassID), DbType.Int32) };
        }

        /// <summary>
        /// 逗号分隔的数字ID，非数字项舍去，空为0
        /// </summary>
        private static string IDList(string ids)
        {
            List<string> list = new List<string>();
            long n;
            foreach (string s in (ids ?? "").Split(','))
            {
                // Items that do not parse are dropped, and parsed items are written back as plain
                // numbers. For example, "5, a, 07" becomes "5,7".
                if (long.TryParse(s.Trim(), out n)) list.Add(n.ToString());
            }
            return list.Count > 0 ? String.Join(",", list.ToArray()) : "0";
        }
    }
}
