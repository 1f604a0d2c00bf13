/*
 * Converts between the portable column-type codes stored in field definitions and the type names
 * of SQL Server, MySQL, SQLite and Access. It also moves table structure and rows through XML.
 * XmlToDataBase reads the existing tables through the DataBase facade and, for each table not yet
 * present, builds column definitions with ReadWord, ColumnText, TypeText and DefaultText. It then
 * creates the table and its indexes and enables full-text search where requested.
 * XmlToDataBaseValue inserts each XML row with parameters and collects the new identity values.
 * DataBaseToXml reads columns and indexes back, normalizing them to SQL Server names and defaults,
 * so its output can be fed to XmlToDataBase. Each static XML entry point takes one
 * Base.Conn.Database and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Xml;
using Base.DataBase.Model;
using static Base.DataBase.Difference;

namespace Base.DataBase
{
    /// <summary>
    /// 字段类型：与数据库无关的类型代码（WordType，存于模板字段表）与各数据库类型之间的转换；
    /// 按 XML 定义建表（XmlToDataBase）、写入行（XmlToDataBaseValue），把表结构导出为同一格式（DataBaseToXml）。
    /// 表定义：&lt;DataBase&gt;&lt;Table Name&gt;&lt;Word ColName TypeName Length Xscale ColStat IsNullable DefaultValue DefaultKeyName IsFulltextindexed/&gt;
    /// &lt;Index Name&gt;&lt;IndexWord Name Descending IsIncluded/&gt;&lt;/Index&gt;&lt;/Table&gt;&lt;/DataBase&gt;，TypeName 为 SQL Server 类型名，nvarchar 的 Length 为字符数（0 或 -1 为 max）。
    /// 行：&lt;DataBase&gt;&lt;Value Table&gt;&lt;Row&gt;&lt;Field Name&gt;值&lt;/Field&gt;&lt;/Row&gt;&lt;/Value&gt;&lt;/DataBase&gt;。
    /// </summary>
    public class DataWordType
    {
        /// <summary>
        /// 字段类型代码（数值存入数据库，勿改）；BigInt 为“数字”（有小数位时为 decimal）
        /// </summary>
        public enum WordType
        {
            /// <summary>
            /// The numeric values are indexes into WordTypeNames and SqlServerNames, so both arrays
            /// must keep this order.
            /// </summary>
            @int = 0,
            bigint = 1,
            BigInt = 2,
            nvarchar_string = 3,
            ntext = 4,
            datetime = 5,
            bit = 6,
            image = 7,
            @float = 8
        }

        /// <summary>
        /// Display names indexed by WordType value.
        /// </summary>
        private static readonly string[] WordTypeNames = { "整数", "长整数", "数字", "文本", "备注", "日期时间", "是否", "二进制", "浮点数" };
        /// <summary>
        /// SQL Server type names indexed by WordType value; TypeText converts them for other
        /// databases.
        /// </summary>
        private static readonly string[] SqlServerNames = { "int", "bigint", "decimal", "nvarchar", "ntext", "datetime", "bit", "image", "float" };

        /// <summary>
        /// Fixed at construction; decides which database's type text GetDataWordType produces.
        /// </summary>
        private DataBaseType dbType;

        //连接名，"" 为默认连接
        public DataWordType(string SqlLink)
        {
            dbType = GetDataBaseType(SqlLink);
        }

        public DataWordType(DataBaseType DbType)
        {
            dbType = DbType;
        }

        public string GetDataWordType(WordType Type)
        {
            return GetDataWordType(Type, 0, 0);
        }

        public string GetDataWordType(WordType Type, int Length)
        {
            return GetDataWordType(Type, Length, 0);
        }

        /// <summary>
        /// 当前数据库的字段类型定义；nvarchar_string 的 Length 按字节（字符数×2），BigInt 的 Xscale 为小数位
        /// </summary>
        public string GetDataWordType(WordType Type, int Length, int Xscale)
        {
            // A "number" with no decimals is emitted as bigint, e.g. BigInt with Xscale 0 gives
            // bigint, while Xscale 2 gives decimal(18,2) when Length is 0.
            if (Type == WordType.BigInt && Xscale <= 0)
                Type = WordType.bigint;
            // Text lengths arrive in bytes and are halved into characters, e.g. nvarchar_string
            // with Length 100 becomes nvarchar(50) on SQL Server or varchar(50) on MySQL.
            return TypeText(dbType, SqlServerNames[(int)Type], Type == WordType.nvarchar_string ? Length / 2 : Length, Xscale);
        }

        /// <summary>
        /// 数据库中的类型名（各数据库）对应的类型代码
        /// </summary>
        public WordType SqlType(string TypeName, int Xscale)
        {
            return Kind(TypeName, Xscale);
        }

        internal static WordType Kind(string TypeName, int Xscale)
        {
            // Matching ignores case and accepts type names from any supported database; null is
            // treated as "".
            switch ((TypeName ?? "").ToLower())
            {
                case "int": case "integer": case "smallint": case "tinyint": case "mediumint": case "long": case "short": case "byte": case "counter":
                    return WordType.@int;
                case "bigint":
                    return WordType.bigint;
                case "decimal": case "numeric":
                    // decimal(10,2) maps to BigInt (number), while decimal(10,0) maps to bigint.
                    return Xscale > 0 ? WordType.BigInt : WordType.bigint;
                case "money": case "smallmoney": case "currency":
                    return WordType.BigInt;
                case "float": case "real": case "double": case "single":
                    return WordType.@float;
                case "ntext": case "text": case "tinytext": case "mediumtext": case "longtext": case "memo": case "xml":
                    return WordType.ntext;
                case "datetime": case "smalldatetime": case "datetime2": case "date": case "time": case "timestamp":
                    return WordType.datetime;
                case "bit": case "boolean": case "yesno":
                    return WordType.bit;
                case "image": case "binary": case "varbinary": case "blob": case "mediumblob": case "longblob": case "longbinary":
                    return WordType.image;
                default:
                    // Every unknown name, including varchar, nvarchar, char and uniqueidentifier,
                    // counts as text.
                    return WordType.nvarchar_string;
            }
        }

        /// <summary>
        /// 存储的类型代码 → 显示名
        /// </summary>
        public static string GetDataWordTypeName(string Type)
        {
            int i;
            // Non-numeric or out-of-range input is returned unchanged, e.g. "9" stays "9".
            return int.TryParse(Type, out i) && i >= 0 && i < WordTypeNames.Length ? WordTypeNames[i] : Type;
        }

        /// <summary>
        /// SQL Server 类型名（及长度、小数位）→ 指定数据库的类型定义
        /// </summary>
        private static string TypeText(DataBaseType t, string name, int length, int scale)
        {
            name = (name ?? "").ToLower();
            // Only character types take a length; all other types ignore it except decimal and
            // numeric.
            bool chars = name == "nvarchar" || name == "varchar" || name == "nchar" || name == "char";
            // A text length of 0, -1 or over 4000 means unlimited, e.g. nvarchar with length 0
            // becomes nvarchar(max) on SQL Server and longtext on MySQL.
            bool max = chars && (length <= 0 || length > 4000);
            switch (t)
            {
                case DataBaseType.MySql:
                    switch (name)
                    {
                        // MySQL has no nvarchar, so character columns become varchar or char, e.g.
                        // nvarchar 50 gives varchar(50).
                        case "nvarchar": case "varchar": return max ? "longtext" : "varchar(" + length + ")";
                        case "nchar": case "char": return max ? "longtext" : "char(" + length + ")";
                        case "ntext": case "text": case "xml": return "longtext";
                        case "bit": return "tinyint(1)";
                        case "tinyint": return "tinyint unsigned";
                        case "smalldatetime": case "datetime2": return "datetime";
                        case "float": return "double";
                        case "real": return "float";
                        case "money": case "smallmoney": return "decimal(19,4)";
                        case "image": case "binary": case "varbinary": return "longblob";
                        case "uniqueidentifier": return "char(36)";
                    }
                    break;
                case DataBaseType.Access:
                    switch (name)
                    {
                        // Access text holds at most 255 characters, so nvarchar 300 or an
                        // unlimited length becomes memo.
                        case "nvarchar": case "varchar": case "nchar": case "char": return length > 0 && length <= 255 ? "varchar(" + length + ")" : "memo";
                        case "ntext": case "text": return "memo";
                        case "bigint": case "int": return "long";
                        case "smallint": return "short";
                        case "tinyint": return "byte";
                        case "float": return "double";
                        case "money": return "currency";
                        case "image": return "longbinary";
                    }
                    break;
                case DataBaseType.SqLite:
                    // SQLite only needs the unlimited case rewritten; other names fall through to
                    // the SQL Server form below.
                    if (max)
                        return "ntext";
                    break;
            }
            // A missing precision defaults to 18, e.g. decimal with length 0 and scale 2 gives
            // decimal(18,2).
            if (name == "decimal" || name == "numeric")
                return name + "(" + (length > 0 ? length : 18) + "," + scale + ")";
            // Reached by SQL Server and SQLite, and by MySQL or Access names not handled above.
            if (chars)
                return name + "(" + (max ? "max" : length.ToString()) + ")";
            // Unlisted names pass through unchanged, e.g. int, bigint or datetime on every
            // database.
            return name;
        }

        #region XML

        public static bool XmlToDataBase(string SqlLink, string Xml)
        {
            return XmlToDataBase(new Base.Conn.Database(SqlLink), Xml);
        }

        public static bool XmlToDataBase(string SqlLinkStr, string ProviderName, string Xml)
        {
            return XmlToDataBase(new Base.Conn.Database(SqlLinkStr, ProviderName), Xml);
        }

        /// <summary>
        /// 建立 XML 中不存在的表（含索引与全文检索字段）；已有的表不动；失败返回 false
        /// </summary>
        private static bool XmlToDataBase(Base.Conn.Database db, string Xml)
        {
            // Each statement's result is ANDed in, so one failed create makes the whole call
            // return false while later tables are still attempted.
            bool ok = true;
            try
            {
                DataBaseType t = db.GetSQL();
                // The facade shares db, so the full-text and create statements below run on the
                // same connection.
                DataBase f = new DataBase(db);
                // A null list from an unsupported implementation counts as no existing tables, so
                // every table in the XML is created.
                List<Table> have = f.ReadDataBase() ?? new List<Table>();
                foreach (XmlElement te in Load(Xml).SelectNodes("//Table"))
                {
                    string table = te.GetAttribute("Name");
                    // Existing tables are skipped by case-insensitive name, never altered, so
                    // running the same XML twice is harmless.
                    if (have.Exists(x => x.Name.Equals(table, StringComparison.OrdinalIgnoreCase)))
                        continue;
                    List<string> cols = new List<string>();
                    List<string> fulltext = new List<string>();
                    foreach (XmlElement we in te.SelectNodes("Word"))
                    {
                        Word w = ReadWord(we);
                        cols.Add(ColumnText(t, w));
                        if (w.IsFulltextindexed)
                            fulltext.Add(w.ColName);
                    }
                    // MySQL tables are created as InnoDB with utf8mb4 so they store full Unicode
                    // text.
                    ok &= db.ExeSql("create table " + Name(table) + " (" + string.Join(", ", cols) + ")" + (t == DataBaseType.MySql ? " ENGINE=InnoDB DEFAULT CHARSET=utf8mb4" : ""));
                    foreach (XmlElement ie in te.SelectNodes("Index"))
                    {
                        List<string> keys = new List<string>(), include = new List<string>();
                        foreach (XmlElement iw in ie.SelectNodes("IndexWord"))
                        {
                            // Included columns are not index keys; they are only collected for the
                            // SQL Server include clause.
                            if (Bool(iw, "IsIncluded"))
                                include.Add(Name(iw.GetAttribute("Name")));
                            else
                                keys.Add(Name(iw.GetAttribute("Name")) + (iw.GetAttribute("Descending").Equals("DESC", StringComparison.OrdinalIgnoreCase) ? " DESC" : " ASC"));
                        }
                        // An index with no key columns is skipped; include columns are used only
                        // on SQL Server, the only target that supports them.
                        if (keys.Count > 0)
                            ok &= db.ExeSql("create index " + Name(ie.GetAttribute("Name")) + " on " + Name(table) + " (" + string.Join(", ", keys) + ")" + (t == DataBaseType.SqlServer && include.Count > 0 ? " include (" + string.Join(", ", include) + ")" : ""));
                    }
                    // Full-text setup only runs when some column asks for it and IsOpen reports
                    // true.
                    FullText ft = new FullText(db);
                    ft.TableName = table;
                    // The calls below run in a fixed order: the catalog and table are prepared
                    // first, then columns added, then the index is activated and fully populated.
                    if (fulltext.Count > 0 && ft.IsOpen())
                    {
                        ft.Enable();
                        ft.Create();
                        ft.TableCreate();
                        foreach (string c in fulltext)
                        {
                            ft.ColumnName = c;
                            ft.TableAddColumn();
                        }
                        ft.TableActivate();
                        ft.Start_Full();
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops processing, is logged and turns the result into false;
                // tables already created stay.
                Base.Error.Error.WriteError(e);
                ok = false;
            }
            finally
            {
                // The connection is owned by this method and closed even on failure, so callers
                // must not reuse it.
                db.Dispose();
            }
            return ok;
        }

        public static Dictionary<string, List<string>> XmlToDataBaseValue(string SqlLink, string Xml)
        {
            return XmlToDataBaseValue(new Base.Conn.Database(SqlLink), Xml);
        }

        public static Dictionary<string, List<string>> XmlToDataBaseValue(string SqlLinkStr, string ProviderName, string Xml)
        {
            return XmlToDataBaseValue(new Base.Conn.Database(SqlLinkStr, ProviderName), Xml);
        }

        /// <summary>
        /// 每个 Row 插入一行（参数化）；返回 小写表名 → 各新行的标识值。给出标识列的值时按给出的值插入
        /// </summary>
        private static Dictionary<string, List<string>> XmlToDataBaseValue(Base.Conn.Database db, string Xml)
        {
            Dictionary<string, List<string>> ids = new Dictionary<string, List<string>>();
            try
            {
                DataBaseType t = db.GetSQL();
                DataBase f = new DataBase(db);
                foreach (XmlElement ve in Load(Xml).SelectNodes("//Value"))
                {
                    string table = ve.GetAttribute("Table");
                    // The identity column is looked up once per Value element, so a row that
                    // supplies it can be recognized.
                    string identity = IdentityColumn(f, t, table);
                    // Keys are lower-case table names, so Value elements whose names differ only
                    // in case share one list.
                    if (!ids.ContainsKey(table.ToLower()))
                        ids.Add(table.ToLower(), new List<string>());
                    foreach (XmlElement re in ve.SelectNodes("Row"))
                    {
                        List<string> names = new List<string>();
                        List<DbParameter> ps = new List<DbParameter>();
                        string given = null;
                        foreach (XmlElement fe in re.SelectNodes("Field"))
                        {
                            // A row that supplies the identity column keeps that value as its id
                            // instead of the generated one.
                            if (fe.GetAttribute("Name").Equals(identity, StringComparison.OrdinalIgnoreCase))
                                given = fe.InnerText;
                            names.Add(Name(fe.GetAttribute("Name")));
                            // Parameters are named @p0, @p1 and so on in field order, and every
                            // value is sent as a string for the database to convert.
                            ps.Add(db.CreateParameter("@p" + ps.Count, fe.InnerText, DbType.String));
                        }
                        string sql = "insert into " + Name(table) + " (" + string.Join(",", names) + ") values (" + string.Join(",", ps.ConvertAll(p => p.ParameterName)) + ")";
                        // SQL Server refuses explicit identity values unless IDENTITY_INSERT is
                        // on, so the insert is wrapped in ON and OFF for that one statement.
                        if (given != null && t == DataBaseType.SqlServer)
                            sql = "SET IDENTITY_INSERT " + Name(table) + " ON;" + sql + ";SET IDENTITY_INSERT " + Name(table) + " OFF";
                        // Cleared before each insert so an earlier row's error does not mark this
                        // one as failed.
                        db.ErrMessage = "";
                        object id = db.GetNewID(sql, ps.ToArray());
                        // Only rows that inserted without an error are recorded, so a list can be
                        // shorter than its Row count.
                        if (db.ErrMessage.Length == 0)
                            ids[table.ToLower()].Add(given ?? id.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // The error is logged and the ids collected so far are still returned.
                Base.Error.Error.WriteError(e);
            }
            finally
            {
                // The connection passed in is consumed here, as in XmlToDataBase.
                db.Dispose();
            }
            return ids;
        }

        /// <summary>
        /// 表结构 → 表定义 XML（XmlToDataBase 可再读入）；表不存在时返回 ""
        /// </summary>
        public static string DataBaseToXml(string SqlLink, string TableName)
        {
            Base.Conn.Database db = new Base.Conn.Database(SqlLink);
            DataBase f = new DataBase(db);
            try
            {
                DataBaseType t = db.GetSQL();
                List<Word> words = f.ReadDataBase(TableName);
                // A missing table, or an implementation without ReadDataBase, yields "".
                if (words == null || words.Count == 0)
                    return "";
                string identity = IdentityColumn(f, t, TableName);
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement te = Add(doc.AppendChild(doc.CreateElement("DataBase")), "Table");
                te.SetAttribute("Name", TableName);
                foreach (Word w in words)
                {
                    string type = w.TypeName.ToLower();
                    int length = w.Length;
                    // Types are normalized to SQL Server names so the XML has one vocabulary for
                    // every source database.
                    if (t == DataBaseType.MySql)
                        type = MySqlToSqlServer(type, length);
                    else if (t == DataBaseType.SqlServer && (type == "nvarchar" || type == "nchar") && length > 0)
                        length /= 2;
                    // Kind runs on the normalized name, so MySQL tinyint(1), already turned into
                    // bit, counts as bit.
                    WordType kind = Kind(type, w.Xscale);
                    string def = PlainDefault(w.DefaultValue);
                    XmlElement we = Add(te, "Word");
                    we.SetAttribute("ColName", w.ColName);
                    we.SetAttribute("TypeName", type);
                    // Length is only written where it carries meaning, for text and decimal types.
                    if (kind == WordType.nvarchar_string || type == "decimal" || type == "numeric")
                        we.SetAttribute("Length", length.ToString());
                    if (w.Xscale > 0)
                        we.SetAttribute("Xscale", w.Xscale.ToString());
                    // For MySQL and SQLite, the identity flag comes from the identity column
                    // lookup; for the others it comes from the column's own flag.
                    we.SetAttribute("ColStat", (t == DataBaseType.MySql || t == DataBaseType.SqLite ? w.ColName.Equals(identity, StringComparison.OrdinalIgnoreCase) : w.ColStat) ? "true" : "false");
                    we.SetAttribute("IsNullable", w.IsNullable ? "true" : "false");
                    // Current-time defaults from any database are written as getdate(), which
                    // DefaultText turns back into each database's form.
                    we.SetAttribute("DefaultValue", IsNow(def) ? "getdate()" : def);
                    if (w.IsFulltextindexed)
                        we.SetAttribute("IsFulltextindexed", "true");
                }
                // ReadIndex never returns null, so an implementation without index support just
                // adds no Index elements.
                foreach (TableIndex ti in f.ReadIndex(TableName))
                {
                    List<IndexWord> iws = f.ReadIndexRow(TableName, ti.Name);
                    // Primary keys are recreated from ColStat and full-text indexes from
                    // IsFulltextindexed, so they are not exported as plain indexes; indexes
                    // without columns are dropped too.
                    if (ti.Name.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase) || ti.Name.StartsWith(FullText.IndexPrefix) || iws.Count == 0)
                        continue;
                    XmlElement ie = Add(te, "Index");
                    ie.SetAttribute("Name", ti.Name);
                    foreach (IndexWord iw in iws)
                    {
                        XmlElement x = Add(ie, "IndexWord");
                        x.SetAttribute("Name", iw.Name);
                        // Both "1" and "DESC" mean descending, covering the different ways
                        // implementations report sort order.
                        x.SetAttribute("Descending", iw.Descending == "1" || iw.Descending.Equals("DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC");
                        if (t == DataBaseType.SqlServer && iw.IsIncluded == "0")
                            x.SetAttribute("IsIncluded", "true");
                    }
                }
                return doc.OuterXml;
            }
            finally
            {
                // Disposing the facade also closes db.
                f.Dispose();
            }
        }

        //MySQL 类型名 → XML 中的 SQL Server 类型名
        private static string MySqlToSqlServer(string type, int length)
        {
            // The inverse of TypeText's MySQL mapping, so an exported MySQL table recreates with
            // equivalent types.
            switch (type)
            {
                case "varchar": return "nvarchar";
                case "char": return "nchar";
                case "tinytext": case "text": case "mediumtext": case "longtext": return "ntext";
                // tinyint with length 1 is the form TypeText writes for bit, e.g. tinyint(1)
                // becomes bit again.
                case "tinyint": return length == 1 ? "bit" : "tinyint";
                case "double": return "float";
                case "float": return "real";
                case "tinyblob": case "blob": case "mediumblob": case "longblob": case "binary": case "varbinary": return "image";
                case "date": case "timestamp": return "datetime";
                default: return type;
            }
        }

        private static string IdentityColumn(DataBase f, DataBaseType t, string table)
        {
            // MySQL's identity column is taken from MdbIndex; a null result becomes "".
            if (t == DataBaseType.MySql)
                return f.MdbIndex(table) ?? "";
            // For other databases, the first column flagged as identity is used, and "" when none
            // is flagged.
            Word w = (f.ReadDataBase(table) ?? new List<Word>()).Find(x => x.ColStat);
            return w == null ? "" : w.ColName;
        }

        private static string ColumnText(DataBaseType t, Word w)
        {
            // Computed before the identity check because MySQL and SQL Server identity columns
            // keep their declared type.
            string type = TypeText(t, w.TypeName, w.Length, w.Xscale);
            if (w.ColStat)
            {
                switch (t)
                {
                    case DataBaseType.MySql: return Name(w.ColName) + " " + type + " NOT NULL AUTO_INCREMENT PRIMARY KEY";
                    // SQLite allows AUTOINCREMENT only on an INTEGER PRIMARY KEY, so the declared
                    // type is replaced.
                    case DataBaseType.SqLite: return Name(w.ColName) + " integer PRIMARY KEY AUTOINCREMENT";
                    case DataBaseType.Access: return Name(w.ColName) + " counter PRIMARY KEY";
                    default: return Name(w.ColName) + " " + type + " IDENTITY(1,1) NOT NULL PRIMARY KEY";
                }
            }
            // An empty result means no DEFAULT clause at all.
            string def = DefaultText(t, w, type);
            return Name(w.ColName) + " " + type + (w.IsNullable ? " NULL" : " NOT NULL") + (def.Length > 0 ? " DEFAULT " + def : "");
        }

        //默认值（空为无默认值）：数值类型只接受数字，getdate()/now() 为当前时间，其余为字符串常量
        private static string DefaultText(DataBaseType t, Word w, string type)
        {
            // Normalizing first lets values read back from a database, such as ((0)) or (N'x'), be
            // reused as XML defaults.
            string v = PlainDefault(w.DefaultValue);
            if (v.Length == 0)
                return "";
            // Any current-time spelling becomes CURRENT_TIMESTAMP on MySQL and the parenthesized
            // current-time expression from Time_GetTimeFormat elsewhere.
            if (IsNow(v))
                return t == DataBaseType.MySql ? "CURRENT_TIMESTAMP" : "(" + Time_GetTimeFormat(t, true) + ")";
            WordType kind = Kind(w.TypeName, w.Xscale);
            // Numeric, date, bit and binary columns accept only numeric literals, e.g. "abc" on an
            // int column gives no default.
            if (kind != WordType.nvarchar_string && kind != WordType.ntext)
            {
                double d;
                // bit columns also accept true or false, e.g. "true" becomes 1.
                if (kind == WordType.bit && bool.TryParse(v, out bool b))
                    return b ? "1" : "0";
                // The invariant culture keeps "1.5" numeric regardless of server locale.
                return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? v : "";
            }
            // Quotes are doubled for all databases, and MySQL also needs backslashes doubled, e.g.
            // it's becomes 'it''s'.
            string lit = "'" + (t == DataBaseType.MySql ? v.Replace("\\", "\\\\") : v).Replace("'", "''") + "'";
            if (t == DataBaseType.SqlServer)
                return "N" + lit;
            // Wrapping in parentheses makes it an expression default, the form MySQL accepts for
            // longtext columns.
            return t == DataBaseType.MySql && type.StartsWith("long") ? "(" + lit + ")" : lit;
        }

        //去掉数据库读出的默认值外层的括号、N 前缀与引号（MariaDB 的 column_default 带引号）：((0)) → 0，(N'a') → a，'a' → a，NULL → 空
        internal static string PlainDefault(string v)
        {
            // Null becomes "", so callers can test Length directly.
            v = (v ?? "").Trim();
            // Strips every layer of matched outer parentheses, e.g. ((0)) becomes (0), then 0.
            while (v.Length > 1 && v[0] == '(' && v[v.Length - 1] == ')')
                v = v.Substring(1, v.Length - 2).Trim();
            // Drops the N of a Unicode literal so the quote test below sees 'a' rather than N'a'.
            if (v.StartsWith("N'"))
                v = v.Substring(1);
            // Unquotes and undoubles quotes, e.g. 'a''b' becomes a'b.
            if (v.Length > 1 && v[0] == '\'' && v[v.Length - 1] == '\'')
                return v.Substring(1, v.Length - 2).Replace("''", "'");
            // A NULL default means no default, so it becomes "".
            return v.Equals("NULL", StringComparison.OrdinalIgnoreCase) ? "" : v;
        }

        private static bool IsNow(string v)
        {
            // Case-insensitive, so NOW() and GETDATE() match too.
            switch (v.ToLower())
            {
                case "getdate()": case "now()": case "current_timestamp": case "current_timestamp()":
                    return true;
            }
            return false;
        }

        private static Word ReadWord(XmlElement e)
        {
            // GetAttribute returns "" for a missing attribute, so absent strings stay "" and
            // absent numbers and flags become 0 or false.
            Word w = new Word();
            w.ColName = e.GetAttribute("ColName");
            w.TypeName = e.GetAttribute("TypeName");
            w.Length = Int(e, "Length");
            w.Xscale = Int(e, "Xscale");
            w.ColStat = Bool(e, "ColStat");
            w.IsNullable = Bool(e, "IsNullable");
            w.DefaultValue = e.GetAttribute("DefaultValue");
            w.DefaultKeyName = e.GetAttribute("DefaultKeyName");
            w.IsFulltextindexed = Bool(e, "IsFulltextindexed");
            return w;
        }

        private static int Int(XmlElement e, string name)
        {
            int i;
            // Non-numeric or missing values become 0, which TypeText treats as unlimited text or
            // default precision.
            return int.TryParse(e.GetAttribute(name), out i) ? i : 0;
        }

        private static bool Bool(XmlElement e, string name)
        {
            string v = e.GetAttribute(name);
            // Accepts "true" in any case or "1"; anything else, including a missing attribute, is
            // false.
            return v.Equals("true", StringComparison.OrdinalIgnoreCase) || v == "1";
        }

        private static XmlElement Add(XmlNode parent, string name)
        {
            // Appends the new element to parent and returns it, so nested elements can be built in
            // one expression.
            return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
        }

        private static string Name(string name)
        {
            // Every table, column and index name is wrapped in square brackets; the name is not
            // escaped.
            return "[" + name + "]";
        }

        private static XmlDocument Load(string Xml)
        {
            XmlDocument doc = new XmlDocument();
            // A byte order mark or whitespace before the XML declaration makes LoadXml fail, so
            // they are trimmed; null becomes "".
            doc.LoadXml((Xml ?? "").TrimStart('\uFEFF', ' ', '\t', '\r', '\n'));
            return doc;
        }

        #endregion
    }
}
