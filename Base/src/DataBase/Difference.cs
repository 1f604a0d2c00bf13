/*
 * Builds dialect-specific SQL fragments so the same calling code can run on SQL Server, Access,
 * SQLite, MySQL or Oracle. Every public helper takes a connection link string, resolves it through
 * GetDataBaseType, then switches on the resulting DataBaseType. Each helper starts from a default
 * fragment and overwrites it only for the dialects whose syntax differs. GetDataBaseType asks
 * Fun.fun.GetProviderName for a provider name and falls back to treating the link itself as one.
 * The class keeps no state, and field names and values are concatenated in verbatim, so quoting is
 * left to the caller except where FullText escapes its input.
 */
using System;
using System.Text;

namespace Base.DataBase
{
    /// 版本及差异化对象
    /// 对差异封装的对象
    public class Difference
    {
        /// <summary>
        /// Dialects recognised by GetDataBaseType. SQLite is an alias with the same value as
        /// SqLite, so switch cases written against SqLite also match it.
        /// </summary>
        public enum DataBaseType
        {
            SqlServer, //数据库为 SQL SERVER
            Access, //数据库为 Access
            SqLite, //数据库为 SqLite

            MySql, //数据库为 MySql
            Oracle, //数据库为 Oracle
            SQLite = SqLite, //SqLite 的另一种写法
        }

        //在DateDiff中指定要返回的日期差值的时间间隔部分
        public enum Time_DateDiffParameter
        {
            Year = 0, //返回指定开始日期和结束日期之间的年差值
            Month = 1, //返回指定开始日期和结束日期之间的月差值
            Week = 2, //返回指定开始日期和结束日期之间的周差值
            Day = 3, //返回指定开始日期和结束日期之间的天差值
            Hour = 4,//返回指定开始日期和结束日期之间的小时差值
            Minute = 5,	//返回指定开始日期和结束日期之间的分钟小时差值
            Second = 6,//返回指定开始日期和结束日期之间的秒钟差值
            /// <summary>
            /// dd and hh share the values of Day and Hour, so they fall into the same case labels
            /// in Time_GetDatediff and DateDiffParameter1 without needing their own.
            /// </summary>
            dd = Day, hh = Hour //Day、Hour 的 SQL Server 写法
        }

        /// <summary>
        /// Returns the prefix to put before a string literal. It is "N" on SQL Server, where N'...'
        /// marks a Unicode literal, and empty on every other dialect.
        /// </summary>
        public static string BigN(string SqlLink)
        {
            //SQLSERVER替换ASCII编码大于128的特殊字符
            string a = "";
            DataBaseType DbType = GetDataBaseType(SqlLink);
            if (DbType == DataBaseType.SqlServer)
                a = "N";
            return a;
        }

        /// <summary>
        /// Builds an expression for the position of str1 inside str2. The default instr form takes
        /// the searched string first, while SQL Server's CharIndex takes the sought string first,
        /// so the arguments swap places: str1 = 'a' and str2 = Name give instr(Name,'a') or
        /// CharIndex('a',Name).
        /// </summary>
        public static string CharIndex(string SqlLink, string str1, string str2)
        {
            //找出指定字符串，在另外一个字符串中的位置
            string a = "instr(" + str2 + "," + str1 + ")";
            DataBaseType DbType = GetDataBaseType(SqlLink);
            switch (DbType)
            {
                case DataBaseType.SqlServer:
                    a = "CharIndex(" + str1 + "," + str2 + ")";
                    break;
            }
            return a;
        }

        /// <summary>
        /// Builds a full-text predicate on FieldName for SQL Server (CONTAINS) and MySQL (MATCH ...
        /// AGAINST in boolean mode); other dialects get an empty string. IsNot negates the result.
        /// WordValue is split on commas or spaces into OR terms, otherwise on '+' into AND terms.
        /// The comma/space test runs first, so "a+b c" is treated as OR.
        /// </summary>
        public static string FullText(string SqlLink, string FieldName, string WordValue, bool IsNot)
        {
            //全文索引语法
            string retVal = "";
            StringBuilder s = new StringBuilder();
            switch (GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlServer:
                    if (WordValue.Contains(",")||WordValue.Contains(" "))//or
                    {

                        // Each term is passed through the three Fun.fun helpers, stripped of
                        // spaces and wrapped in double quotes, so "red,blue" builds ` "red" or
                        // "blue" or`.
                        string[] v1 = WordValue.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < v1.Length; n++)
                        {
                            s.Append(" \"" + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(v1[n]))).Replace(" ", "") + "\" or");
                        }
                        if (s.Length > 0)
                        {
                            // Dropping the last three characters removes the trailing " or",
                            // giving ` "red" or "blue"`. The guard skips this when no term
                            // survived the split, which leaves retVal empty.
                            s = s.Remove(s.Length - 3, 3);
                            retVal = (IsNot == true ? " not" : "") + " contains(" + FieldName + ",N'" + s + "')";
                        }
                    }
                    else if (WordValue.Contains("+"))//and
                    {
                        string[] v1 = WordValue.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < v1.Length; n++)
                        {
                            s.Append(" \"" + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(v1[n]))).Replace(" ", "") + "\" and");
                        }
                        if (s.Length > 0)
                        {
                            s = s.Remove(s.Length - 3, 3);
                            retVal = (IsNot == true ? " not" : "") + " contains(" + FieldName + ",N'" + s + "')";
                        }
                    }
                    else
                    {
                        // A single term skips the Fun.fun helpers; only its single quotes are
                        // doubled so it stays inside the N'...' literal.
                        retVal = (IsNot == true ? " not" : "") + " contains(" + FieldName + ",N'" + WordValue.Replace("'", "''") + "')";
                    }
                    break;
                case DataBaseType.MySql:
                    if (WordValue.Contains(",") || WordValue.Contains(" "))//or
                    {
                        string[] v1 = WordValue.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < v1.Length; n++)
                        {
                            // In boolean mode a leading '-' excludes a word and no prefix makes it
                            // optional, so "red,blue" gives ' red blue'. Backslashes are doubled
                            // after cleaning because MySQL treats a backslash as an escape inside
                            // quoted strings.
                            s.Append((IsNot == true ? " -" : " ") + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(v1[n]))).Replace("\\", "\\\\"));
                        }
                        if (s.Length>0)
                        {
                            retVal = " MATCH (" + FieldName + ") AGAINST ('" + s.ToString() + "' IN BOOLEAN MODE)";
                        }
                        
                    }
                    else if (WordValue.Contains("+")&&!WordValue.Contains("-"))//and
                    {

                        string[] v1 = WordValue.Split(new char[] { '+' }, StringSplitOptions.RemoveEmptyEntries);
                        for (int n = 0; n < v1.Length; n++)
                        {
                            // A '+' prefix makes each word required, so "red+blue" becomes ' +red
                            // +blue'. With IsNot, every word gets '-' instead.
                            s.Append((IsNot == true ? " -" : " +") + Fun.fun.NoCon(Fun.fun.ClearluceneStr(Fun.fun.FNoSql(v1[n]))).Replace("\\", "\\\\"));
                        }
                        if (s.Length > 0)
                        {
                            retVal = " MATCH (" + FieldName + ") AGAINST ('" + s + "' IN BOOLEAN MODE)";
                        }
                        
                    }
                    else
                    {
                        // The raw value is used with backslashes and quotes escaped. The '-'
                        // exclusion prefix is added only when IsNot is set and the value holds no
                        // '-' of its own.
                        retVal=" MATCH (" + FieldName + ") AGAINST ('"+(IsNot==true&&!WordValue.Contains("-")?" -":" ")+ WordValue.Replace("\\", "\\\\").Replace("'", "''") + "' IN BOOLEAN MODE)";
                    }
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Rewrites a SQL Server style "select top N ..." into a LIMIT clause for SQLite and MySQL;
        /// other dialects get the string back unchanged. For example, "select top 10 * from t"
        /// becomes "Select * from t limit 10" on MySQL and "Select * from t limit 0,10" on SQLite.
        /// </summary>
        public static string SelectTop(string SqlLink, string SqlString)
        {
            //SELECT TOP 语法
            DataBaseType DataBaseType = GetDataBaseType(SqlLink);
            switch (DataBaseType)
            {
                case DataBaseType.SqLite:
                case DataBaseType.MySql:
                      
                      if (SqlString.StartsWith("select", StringComparison.CurrentCultureIgnoreCase))
                      {
                          // Six is the length of "select". The match ignores case.
                          SqlString = SqlString.Substring(6);
                      }
                      SqlString = SqlString.Trim();
                      string topValue = "";
                      if (SqlString.StartsWith("top", StringComparison.CurrentCultureIgnoreCase))
                      {
                          SqlString = SqlString.Substring(3).Trim();
                          // Collects the characters after "top" one at a time while
                          // Fun.fun.IsNumeric accepts them, stopping at the first rejected one, so
                          // "10 * from t" yields "10".
                          foreach (char item in SqlString)
                          {
                              if (!Fun.fun.IsNumeric(item.ToString()))
                                  break;
                              topValue += item.ToString();
                          }
                          // Cuts the count off so the remaining text starts at the column list,
                          // ready to be prefixed with "Select ".
                          SqlString = SqlString.Substring(topValue.Length).Trim();
                      }
                      if (DataBaseType.Equals(DataBaseType.MySql))
                          SqlString = "Select " + SqlString + " limit " + topValue;
                      else
                          SqlString = "Select " + SqlString + " limit 0," + topValue;
                    break;
            }
            return SqlString;
        }

        /// <summary>
        /// Maps a connection link to a dialect. It uses the provider name when one is returned and
        /// otherwise compares the link itself, so callers may pass a provider invariant name such
        /// as "System.Data.SQLite" directly. Matching is exact and case-sensitive, and anything
        /// unmatched yields SqlServer.
        /// </summary>
        public static DataBaseType GetDataBaseType(string SqlLink)
        {
            DataBaseType DataBaseType = DataBaseType.SqlServer;
            string ProviderName = GetProviderName(SqlLink);
            if (string.IsNullOrEmpty(ProviderName))
                ProviderName = SqlLink;
            switch (ProviderName)
            {
                case "System.Data.OleDb":
                    DataBaseType = DataBaseType.Access;
                    break;
                case "System.Data.OracleClient": case "Oracle.DataAccess.Client":
                    DataBaseType = DataBaseType.Oracle;
                    break;
                case "System.Data.SQLite":
                    DataBaseType = DataBaseType.SqLite;
                    break;
                case "MySql.Data.MySqlClient": case "System.Data.MySqlClient":
                    DataBaseType = DataBaseType.MySql;
                    break;

            }
            return DataBaseType;
        }

        //ntext\text 函数差异化设置
        public static string Ntext_IsNull(string SqlLink, string FieldName, bool IsNull)
        {
            //返回该字段是否等于,不等于长度为空
            //返回True或者False
            string Retval = "";
            // On SQL Server, datalength wrapped in isnull counts both NULL and zero-length values
            // as empty, and it works on text/ntext columns, which do not support = comparison.
            // SQLite and MySQL map NULL to '' and compare. Access and Oracle keep the plain "is
            // null" test.
            if (IsNull == true)
            {
                Retval = " " + FieldName + " is null ";
                switch (GetDataBaseType(SqlLink))
                {
                    case DataBaseType.SqlServer:
                        Retval = " isnull(datalength(" + FieldName + "),0)=0 ";
                        break;
                    case DataBaseType.Access: break;
                    case DataBaseType.SqLite:
                        Retval = " ifnull(" + FieldName + ",'')==''";
                        break;
                    case DataBaseType.MySql:
                        // The MySQL fragments carry no surrounding spaces, unlike the others, so
                        // callers concatenating them must supply their own separators.
                        Retval = "ifnull(" + FieldName + ",'')=''";
                        break;
                    case DataBaseType.Oracle: break;
                }
            }
            else
            {
                Retval = " " + FieldName + " is not null ";
                switch (GetDataBaseType(SqlLink))
                {
                    case DataBaseType.SqlServer:
                        Retval = " isnull(datalength(" + FieldName + "),0)<>0 ";
                        break;
                    case DataBaseType.Access: break;
                    case DataBaseType.SqLite:
                        Retval = " ifnull(" + FieldName + ",'')<>''";
                        break;
                    case DataBaseType.MySql:
                        Retval = "ifnull(" + FieldName + ",'')<>''";
                        break;
                    case DataBaseType.Oracle: break;
                }
            }
            return Retval;
        }

        //随机选定数据
        public static string RanDowID(string SqlLink, string IdName)
        {
            //随机ID差异化
            string Retval = "newid()";
            // The default newid() is kept for SQL Server and Oracle. IdName is used only in the
            // Access form, where Rnd takes the id column as its argument.
            switch (GetDataBaseType(SqlLink))
            {
                case DataBaseType.Access:
                    Retval = "Rnd(" + IdName + ")";
                    break;
                case DataBaseType.SqLite:
                    Retval = "random()";
                    break;
                case DataBaseType.MySql:
                    Retval = "Rand()";
                    break;
            }
            return Retval;
        }

        #region 时间函数
        //获取当前服务器时间
        public static string Time_GetTimeFormat(string SqlLink)
        {
            // Defaults to the full date and time.
            return Time_GetTimeFormat(SqlLink, true);
        }

        public static string Time_GetTimeFormat(string SqlLink, bool IsTime)
        {
            return Time_GetTimeFormat(GetDataBaseType(SqlLink), IsTime);
        }
        /// <summary>
        /// Returns the SQL expression for the server's current time, or just the current date when
        /// IsTime is false. Access and Oracle keep NOW() in both cases.
        /// </summary>
        public static string Time_GetTimeFormat(DataBaseType DbType, bool IsTime)
        {
            string Retval = "NOW()";
            switch (DbType)
            {
                case DataBaseType.SqlServer:
                    if (IsTime == true)
                    {
                        Retval = "GetDate()";
                    }
                    else
                    {
                        // Style 120 renders yyyy-mm-dd hh:mi:ss, and varchar(10) keeps only the
                        // leading yyyy-mm-dd part.
                        Retval = "convert(varchar(10),getdate(),120)";
                    }
                    break;
                case DataBaseType.Access: break;
                case DataBaseType.SqLite:
                    if (IsTime == true)
                    {
                        // 'localtime' shifts SQLite's UTC value to the server's local clock.
                        Retval = "strftime('%Y-%m-%d %H:%M:%S',datetime('now', 'localtime'))";
                    }
                    else
                    {
                        Retval = "strftime('%Y-%m-%d',datetime('now', 'localtime'))";
                    }
                    break;
                case DataBaseType.MySql:
                    if (IsTime == true)
                    {
                        Retval = "NOW()";
                    }
                    else
                    {
                        Retval = "CURDATE()";
                    }
                    break;
                case DataBaseType.Oracle: break;
            }
            return Retval;
        }

        /// <summary>
        /// Renders FieldName as a yyyy-mm-dd string. The Access format() default also applies to
        /// Oracle.
        /// </summary>
        public static string Time_Format(string SqlLink, string FieldName)
        {
            //格式化时间
            string Retval = "format(" + FieldName + ",\"yyyy-mm-dd\")";
            switch (GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlServer: Retval = "convert(varchar(10)," + FieldName + ",120)"; break;
                case DataBaseType.Access: break;
                case DataBaseType.SqLite:
                    Retval = "strftime('%Y-%m-%d'," + FieldName + ")";
                    break;
                case DataBaseType.MySql:
                    Retval = "DATE_FORMAT(" + FieldName + ",'%Y-%m-%d')";
                    break;
                case DataBaseType.Oracle: break;
            }
            return Retval;
        }

        /// <summary>
        /// Builds the difference from the start Parameter2 to the end Parameter3 in the unit given
        /// by Parameter1, positive when the end is later. Both arguments are SQL text. The default
        /// Datediff form quotes the unit token from DateDiffParameter1, while SQL Server leaves it
        /// bare. SQLite works from julianday, and MySQL uses TIMESTAMPDIFF.
        /// </summary>
        public static string Time_GetDatediff(string SqlLink, Time_DateDiffParameter Parameter1, string Parameter2, string Parameter3)
        {
            //时间函数差异化
            DataBaseType dbt = GetDataBaseType(SqlLink);
            string Retval = "Datediff('" + DateDiffParameter1(dbt, Parameter1) + "'," + Parameter2 + "," + Parameter3 + ")";
            switch (dbt)
            {
                case DataBaseType.SqlServer:
                    Retval = "Datediff(" + DateDiffParameter1(dbt, Parameter1) + "," + Parameter2 + "," + Parameter3 + ")";
                    break;
                case DataBaseType.Access: break;
                case DataBaseType.SqLite:
                    // When Fun.fun.IsDate accepts an argument, it is wrapped in strftime before
                    // use. Otherwise, such as for a column name, it is passed through as is.
                    if (Fun.fun.IsDate(Parameter2))
                    {
                        Parameter2 = ("strftime('%Y-%m-%d %H:%M:%S'," + Parameter2 + ")");
                    }
                    if (Fun.fun.IsDate(Parameter3))
                    {
                        Parameter3 = ("strftime('%Y-%m-%d %H:%M:%S'," + Parameter3 + ")");
                    }
                    // julianday differences are in days, so each unit scales them: times 24, 1440
                    // or 86400 for hours, minutes or seconds, and divided by 7, 30 or 365 for
                    // weeks, months or years. Subtracting 0.5 before rounding truncates positive
                    // results: 10.75 days gives round(10.25,0) = 10, and 400 days in years gives
                    // 400/365 - 0.5, about 0.60, which rounds to 1.
                    switch (Parameter1)
                    {
                        case Time_DateDiffParameter.Year:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))/365-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Week:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))/7-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Second:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))*86400-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Month:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))/30-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Minute:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))*1440-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Hour:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))*24-0.5,0)";
                            break;
                        case Time_DateDiffParameter.Day:
                            Retval = "round((julianday(" + Parameter3 + ")-julianday(" + Parameter2 + "))-0.5,0)";
                            break;
                        default:
                            break;
                    }



                    break;
                case DataBaseType.MySql:
                    // Same date detection as the SQLite branch, using MySQL format tokens, where
                    // %i means minutes.
                    if (Fun.fun.IsDate(Parameter2))
                    {
                        Parameter2 = ("DATE_FORMAT(" + Parameter2 + ",'%Y-%m-%d %H:%i:%S')");
                    }
                    if (Fun.fun.IsDate(Parameter3))
                    {
                        Parameter3 = ("DATE_FORMAT(" + Parameter3 + ",'%Y-%m-%d %H:%i:%S')");
                    }
                    // TIMESTAMPDIFF(unit, start, end) counts whole units from Parameter2 to
                    // Parameter3, so the argument order matches the Datediff forms.
                    switch (Parameter1)
                    {
                        case Time_DateDiffParameter.Year:
                            Retval = "TIMESTAMPDIFF(YEAR," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Week:
                            Retval = "TIMESTAMPDIFF(WEEK," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Second:
                            Retval = "TIMESTAMPDIFF(SECOND," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Month:
                            Retval = "TIMESTAMPDIFF(MONTH," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Minute:
                            Retval = "TIMESTAMPDIFF(MINUTE," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Hour:
                            Retval = "TIMESTAMPDIFF(HOUR," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        case Time_DateDiffParameter.Day:
                            Retval = "TIMESTAMPDIFF(DAY," + Parameter2 + "," + Parameter3 + ")";
                            break;
                        default:
                            break;
                    }
                    break;
                case DataBaseType.Oracle: break;
            }
            return Retval;
        }


        #endregion

        #region 数据类型相关函数
        //数据类型转换为CHAR类型
        public static string ToString(string SqlLink, string FieldName)
        {
            // Access and Oracle keep cstr. SQLite gets the bare field name with no conversion.
            string Retval = "cstr(" + FieldName + ")";
            switch (GetDataBaseType(SqlLink))
            {
                case DataBaseType.SqlServer:
                    Retval = "CONVERT(nvarchar," + FieldName + ")";
                    break;
                case DataBaseType.Access: break;
                case DataBaseType.SqLite:
                    Retval = FieldName;
                    break;
                case DataBaseType.MySql:
                    Retval = "CONVERT(" + FieldName + ",CHAR)";
                    break;
                case DataBaseType.Oracle: break;
            }
            return Retval;
        }

        /// <summary>
        /// 拼凑字符串
        /// </summary>
        public static string SplitJointString(string SqlLink, params string[] Str)
        {
            // Joins SQL fragments with the dialect's concatenation operator: + for SQL Server,
            // Access and Oracle, || for SQLite, and commas inside concat() for MySQL. The
            // fragments are inserted verbatim.
            DataBaseType dbt = GetDataBaseType(SqlLink);
            //SQLSERVER,ACCESS 连接去的方式
            string ZJFh = " +";
            switch (dbt)
            {
                case DataBaseType.SqLite:
                    //SQLLITE 的连接符
                    ZJFh = "||";
                    break;
                case DataBaseType.MySql:
                    //MYSQL的连接符
                    ZJFh = " ,";
                    break;
            }

            StringBuilder retval = new StringBuilder();
            foreach (string i in Str)
            {
                // Every separator is exactly two characters, which the later two-character Remove
                // relies on. With SQL Server, "a" and "b" build "a +b +", which is trimmed to "a
                // +b".
                retval.Append(i + ZJFh);
            }

            if (retval.Length > 0)
            {
                retval.Remove(retval.Length - 2, 2);
            }
            // With no arguments the result is empty, or concat() on MySQL.
            if (dbt.Equals(DataBaseType.MySql))
                return "concat(" + retval.ToString() + ")";
            else
                return retval.ToString();
        }
        #endregion

        /// <summary>
        /// A null or empty link is replaced with a fixed non-empty string before the lookup.
        /// GetDataBaseType falls back to the link itself when the returned name is empty.
        /// </summary>
        private static string GetProviderName(string SqlLink)
        {
            SqlLink = string.IsNullOrEmpty(SqlLink) ? ("VelbeVio") : SqlLink;
            return Fun.fun.GetProviderName(SqlLink);
        }



        /// <summary>
        /// Maps a unit to the interval token used in Time_GetDatediff's Datediff forms. Year and
        /// any unlisted value fall to the default case. SQLite and Oracle get an empty token.
        /// </summary>
        private static string DateDiffParameter1(DataBaseType dbt, Time_DateDiffParameter Parameter)
        {
            string Retval = "";
            switch (dbt)
            {
                case DataBaseType.SqlServer:
                    switch (Parameter)
                    {
                        case Time_DateDiffParameter.Month:
                            Retval = "M";
                            break;
                        case Time_DateDiffParameter.Week: Retval = "ww";
                            break;
                        case Time_DateDiffParameter.Day: Retval = "D";
                            break;
                        case Time_DateDiffParameter.Hour: Retval = "hh";
                            break;
                        case Time_DateDiffParameter.Minute:
                            Retval = "mi";
                            break;
                        case Time_DateDiffParameter.Second:
                            Retval = "s";
                            break;
                        default:
                            Retval = "YY";
                            break;
                    }
                    break;
                // Access DateDiff interval codes, where n means minutes and m means months.
                case DataBaseType.Access:
                    switch (Parameter)
                    {
                        case Time_DateDiffParameter.Month:
                            Retval = "m";
                            break;
                        case Time_DateDiffParameter.Week: Retval = "ww";
                            break;
                        case Time_DateDiffParameter.Day: Retval = "d";
                            break;
                        case Time_DateDiffParameter.Hour: Retval = "h";
                            break;
                        case Time_DateDiffParameter.Minute:
                            Retval = "n";
                            break;
                        case Time_DateDiffParameter.Second:
                            Retval = "s";
                            break;
                        default:
                            Retval = "yyyy";
                            break;
                    }
                    break;
                // Time_GetDatediff replaces the Datediff form with TIMESTAMPDIFF for every defined
                // unit, so these tokens reach its output only for values outside the enum.
                case DataBaseType.MySql:
                    switch (Parameter)
                    {
                        case Time_DateDiffParameter.Month:
                            Retval = "MM";
                            break;
                        case Time_DateDiffParameter.Week: Retval = "ww";
                            break;
                        case Time_DateDiffParameter.Day: Retval = "DD";
                            break;
                        case Time_DateDiffParameter.Hour: Retval = "hh";
                            break;
                        case Time_DateDiffParameter.Minute:
                            Retval = "MM";
                            break;
                        case Time_DateDiffParameter.Second:
                            Retval = "SS";
                            break;
                        default:
                            Retval = "YYYY";
                            break;
                    }
                    break;
                case DataBaseType.Oracle: break;
            }
            return Retval;
        }
    }
}
