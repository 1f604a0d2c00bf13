/*
 * Reads and writes the prefixed Special table, a tree of categories in which each row carries
 * ParentId, a comma-separated ParentPath and a Depth, along with URL and template fields. Many
 * numeric arguments that go into SQL text pass through SqlInt or SqlIntList, which throw
 * FormatException on anything that does not parse as a 64-bit integer. Subtree work in Delete,
 * Update_AllParentPath, Update_ChildAllDepth and Update_AllContentTemUrl finds descendants by
 * wrapping ParentPath in commas and matching ",id,". The Read_* methods that take a CacheTime go
 * through Cache.GetValue with keys like Spe_Depth_12, and they log any error and return an empty
 * string. The other methods open a Database, run their statements and dispose it with no catch, so
 * their errors reach the caller.
 */
using Base.Cache;
using Base.Conn;
using Base.DataBase;
using Base.Error;
using Base.Fun;
using Base.Page;
using Web.Model.Admin;
using Web.Model.Admin.ArtiFun;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Web.DAL.Admin
{
    public class Special
    {
        /// <summary>
        /// Parses value as a signed 64-bit integer with the invariant culture and returns its plain
        /// digits, so " 007" becomes "7" and "-3" stays "-3". Null, empty text, decimals such as
        /// "1.5", and numbers beyond the long range all throw FormatException while the SQL text is
        /// being built, before the statement is sent.
        /// </summary>
        private static string SqlInt(string value)
        {
            long number;
            if (!long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                throw new FormatException("Not an integer: " + value);
            }
            return number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Splits on commas and normalises each item with SqlInt, so "3, 12" becomes "3,12". A null
        /// input becomes "" and splits into one empty item. That item throws, as does any empty
        /// item from "3,,4" or a trailing comma, so an empty list never reaches an IN clause.
        /// </summary>
        private static string SqlIntList(string values)
        {
            string[] items = (values ?? "").Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = SqlInt(items[i]);
            }
            return String.Join(",", items);
        }

        /// <summary>
        /// 修改排序
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="SpecialId"></param>
        public void SetOrder(string OrderID, string SpecialId)
        {
            Database datebase = new Database();
            // Sets OrderID on the row with this SpecialId. An unknown id changes nothing, and no
            // count is returned to show it.
            datebase.ExeSql("UPDATE [" + TablePrefix.GetTableName("Special") + "] SET [OrderID]=" + SqlInt(OrderID) + " WHERE [SpecialId]=" + SqlInt(SpecialId) + "");
            datebase.Dispose();
        }
        /// <summary>
        /// 读取未被引用的栏目ID
        /// </summary>
        /// <returns></returns>
        public List<CategorySpecialClassID> ReadNoSpecialIDList(string SpecialIDs)
        {
            Database database = new Database();
            // Returns every category whose SpecialID is not in the list, each as a
            // CategorySpecialClassID with only ClassID filled. SpecialIDs must hold at least one
            // integer, because an empty list throws in SqlIntList.
            DataTable dr = database.GetData("Select [SpecialID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID] not in(" + SqlIntList(SpecialIDs) + ")");

            // The Database is disposed before the loop because the DataTable already holds every
            // row. The same order is used throughout this class.
            database.Dispose();

            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dataRow in dr.Rows)
            {
                CategorySpecialClassID model = new CategorySpecialClassID();
                model.ClassID = dataRow["SpecialID"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 读取未被关闭配置的栏目列表
        /// </summary>
        /// <param name="Type">类型 1：内容中心 2：审核中心</param>
        /// <param name="FieldID">0为主表 否则为字段表</param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadSpecialListOnConfig(string Type, string FieldID)
        {
            Database database = new Database();
            // Leaves out categories that Category_Config marks closed (IsClose=1) for this FieldID
            // and Type. Both are checked with SqlInt, so non-integer text throws. Rows come
            // shallowest first, then by OrderId, then newest SpecialId.
            DataTable dr = database.GetData("Select [SpecialID],[SpecialName],[ParentId],[ParentPath],[Depth] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialId] not in(Select [Classid] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [FieldID] =" + SqlInt(FieldID) + " and [Type]=" + SqlInt(Type) + " and [IsClose]=1) order by [Depth] asc,[OrderId] asc,[SpecialId] desc");
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["SpecialID"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                model.ParentId = dataRow["ParentId"].ToString();
                model.ParentPath = dataRow["ParentPath"].ToString();
                model.Depth = dataRow["Depth"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="DepthNum">深度</param>
        /// <param name="ParentID">父级ID，为数字时主要匹配ID，不是数字时匹配父级名称，为多模式匹配时用英文逗号分开</param>
        /// <param name="ClassID">匹配ID，为多模式匹配时用英文逗号分开</param>
        /// <param name="ClassName">匹配栏目名称</param>
        /// <param name="InClass">0不含在指定栏目内 1不限制(忽略指定栏目参数) 2含在指定栏目内</param>
        /// <param name="FieldClassID">指定栏目ID，为多模式匹配时用英文逗号分开</param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadSpecialList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
        {
            // Each condition is appended with a leading " and ", and the first one is cut off with
            // Substring(5) when the WHERE clause is built.
            string TjSql = "";
            Database database = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            // fun.IsNumeric decides whether DepthNum is used at all, so any other value leaves
            // depth unfiltered.
            if (fun.IsNumeric(DepthNum))
            {
                TjSql += " and [Depth]=" + DepthNum + "";
            }
            if (!String.IsNullOrEmpty(ParentID))
            {
                // Commas are removed only for the fun.pnumeric test, so a list like "3,8" counts
                // as numeric and goes into the IN clause as written. Otherwise ParentID is taken
                // as a parent name and matched against SpecialName with LIKE through a bound
                // parameter.
                if (fun.pnumeric(ParentID.Replace(",", "")))
                {
                    TjSql += " and [ParentID] in(" + ParentID + ")";
                }
                else
                {
                    ps.Add(database.CreateParameter("@PSpecialName", ParentID, global::System.Data.DbType.String));
                    // Difference.SplitJointString joins '%', the parameter and '%' into the LIKE
                    // pattern, so a parent whose name contains the text anywhere matches.
                    TjSql += " and [ParentID] in(select [SpecialID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialName] like " + Difference.SplitJointString("", "'%'", "@PSpecialName", "'%'") + ")";
                }

            }
            // ClassID must not be null, since Replace is called on it without a check, unlike
            // ParentID above.
            if (fun.pnumeric(ClassID.Replace(",", "")))
            {
                TjSql += " and [SpecialID] in(" + ClassID + ")";
            }
            if (!String.IsNullOrEmpty(ClassName))
            {
                ps.Add(database.CreateParameter("@SpecialName", ClassName, global::System.Data.DbType.String));
                TjSql += " and [SpecialName] Like " + Difference.SplitJointString("", "'%'", "@SpecialName", "'%'") + "";
            }
            // InClass "0" excludes the FieldClassID list and "2" restricts to it. Any other value,
            // including "1", adds nothing. FieldClassID is read only in cases 0 and 2, and there
            // it must not be null.
            switch (InClass)
            {
                case "0":
                    if (fun.pnumeric(FieldClassID.Replace(",", "")))
                    {
                        TjSql += " and [SpecialID] not in(" + FieldClassID + ")";
                    }
                    break;
                case "2":
                    if (fun.pnumeric(FieldClassID.Replace(",", "")))
                    {
                        TjSql += " and [SpecialID] in(" + FieldClassID + ")";
                    }
                    break;
            }
            // With DepthNum "2" and ClassName "news", TjSql starts " and [Depth]=2 and
            // [SpecialName] Like ...". Substring(5) drops the first " and " so the clause reads
            // "where [Depth]=2 and ...". With no conditions, every row is returned. GetData_List
            // binds the collected parameters.
            DataTable dr = database.GetData_List("Select [SpecialID],[SpecialName],[ParentId],[ParentPath],[Depth] From [" + TablePrefix.GetTableName("Special") + "]" + (String.IsNullOrEmpty(TjSql) ? "" : " where " + TjSql.Substring(5)) + " order by [Depth] asc,[orderid] asc,[specialID] desc", ps);
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["SpecialID"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                model.ParentId = dataRow["ParentId"].ToString();
                model.ParentPath = dataRow["ParentPath"].ToString();
                model.Depth = dataRow["Depth"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 读取
        /// </summary>
        /// <param name="TjSql"></param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadAllBasicList(string TjSql)
        {
            Database database = new Database();
            // TjSql is inserted as the whole WHERE condition, with no leading "and". When it is
            // null or empty, every row comes back, ordered by Depth, then OrderId, then SpecialId
            // descending.
            DataTable dr = database.GetData("Select [SpecialID],[SpecialName],[Type],[SpecialUrl],[Index_Tem],[ListUrl],[List_Tem],[Content_Url],[Content_Tem],[ModelId],[Depth],[ChildNum],[OrderId],[DoMainID],[Parentid],[ParentPath] From [" + TablePrefix.GetTableName("Special") + "]" + (String.IsNullOrEmpty(TjSql) ? "" : " where " + TjSql) + " order by [Depth] asc,[OrderId] asc,[SpecialId] desc");
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["SpecialID"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                model.Type = dataRow["Type"].ToString();
                model.SpecialUrl = dataRow["SpecialUrl"].ToString();
                model.Index_Tem = dataRow["Index_Tem"].ToString();
                model.ListUrl = dataRow["ListUrl"].ToString();
                model.List_Tem = dataRow["List_Tem"].ToString();
                model.Content_Url = dataRow["Content_Url"].ToString();
                model.Content_Tem = dataRow["Content_Tem"].ToString();
                model.ModelId = dataRow["ModelId"].ToString();
                model.Depth = dataRow["Depth"].ToString();
                model.ChildNum = dataRow["ChildNum"].ToString();
                model.OrderId = dataRow["OrderId"].ToString();
                model.DoMainId = dataRow["DoMainID"].ToString();
                model.ParentId = dataRow["Parentid"].ToString();
                model.ParentPath = dataRow["ParentPath"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 读取这些生成列最大的深度
        /// </summary>
        /// <returns></returns>
        public int GetMaxDepth()
        {
            Database database = new Database();
            // Takes the Depth of the first row when ordered by Depth descending, which is the
            // largest depth. The "top 1" query is passed through Difference.SelectTop, and the
            // value goes through fun.IsZero before int.Parse.
            int MaxDepth = int.Parse(fun.IsZero(database.GetValue(Difference.SelectTop("", "select top 1 [Depth] From [" + TablePrefix.GetTableName("Special") + "] Order by [Depth] desc")).ToString()));
            database.Dispose();
            return MaxDepth;
        }
        /// <summary>
        /// 读取匹配的指定父级云路径列表
        /// </summary>
        /// <param name="ParentPath"></param>
        /// <returns></returns>
        public List<CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            Database database = new Database();
            // ParentPath is a comma-separated id list such as "3,8,12". Each listed id that has a
            // row is returned with its id, depth and name, shallowest first. Listed ids with no
            // row are simply absent, and an empty list throws in SqlIntList.
            DataTable dr = database.GetData("Select [SpecialID],[Depth],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID] in (" + SqlIntList(ParentPath) + ") Order by [depth]");
            database.Dispose();

            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dataRow in dr.Rows)
            {
                CategorySpecialClassID model = new CategorySpecialClassID();
                model.ClassID = dataRow["SpecialID"].ToString();
                model.Depth = dataRow["Depth"].ToString();
                model.ClassName = dataRow["SpecialName"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 缓存Content_Url
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <returns></returns>
        public string Read_Content_Url(string SpecialId, int CacheTime)
        {
            string Content_Url = "";
            Cache cache = new Cache();
            try
            {
                // For SpecialId "12" the key is Spe_Content_Url_12, and CacheTime passes through
                // unchanged. The key uses the raw argument, so " 12" and "12" get separate entries
                // even though SqlInt turns both into the same query. A non-integer id throws
                // inside the try, is logged by Error.WriteError, and leaves the empty string.
                Content_Url = cache.GetValue("Spe_Content_Url" + "_" + SpecialId + "", "Select [Content_Url] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return Content_Url;
        }
        /// <summary>
        /// 缓存Depth
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Depth(string SpecialId, int CacheTime)
        {
            string Depth = "";
            Cache cache = new Cache();
            try
            {
                // Same pattern keyed Spe_Depth_<id>. The overload without CacheTime further down
                // reads Depth straight from the database, with no cache and no catch.
                Depth = cache.GetValue("Spe_Depth" + "_" + SpecialId + "", "Select [Depth] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return Depth;
        }
        /// <summary>
        /// 缓存WorkFlowID
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_WorkFlowID(string SpecialId, int CacheTime)
        {
            string WorkFlowID = "";
            Cache cache = new Cache();
            try
            {
                // Same cached pattern for WorkFlowID. Failures are logged and return "".
                WorkFlowID = cache.GetValue("Spe_WorkFlowID" + "_" + SpecialId + "", "Select [WorkFlowID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return WorkFlowID;
        }
        /// <summary>
        /// 缓存ParentPath
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_ParentPath(string SpecialId, int CacheTime)
        {
            string ParentPath = "";
            Cache cache = new Cache();
            try
            {
                // Same cached pattern keyed Spe_ParentPath_<id>. The uncached overload below
                // shares the name but not the error handling.
                ParentPath = cache.GetValue("Spe_ParentPath" + "_" + SpecialId + "", "Select [ParentPath] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return ParentPath;
        }
        /// <summary>
        /// 缓存SpecialName
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_SpecialName(string SpecialId, int CacheTime)
        {
            string SpecialName = "";
            Cache cache = new Cache();
            try
            {
                // Same cached pattern for SpecialName.
                SpecialName = cache.GetValue("Spe_SpecialName" + "_" + SpecialId + "", "Select [SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return SpecialName;
        }
        /// <summary>
        /// 缓存ModelId
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_ModelID(string SpecialId, int CacheTime)
        {
            string ModelId = "";
            Cache cache = new Cache();
            try
            {
                // Same cached pattern for ModelID.
                ModelId = cache.GetValue("Spe_ModelID" + "_" + SpecialId + "", "Select [ModelID] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return ModelId;
        }
        /// <summary>
        /// 缓存IsPrivileges
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_IsPrivileges(string SpecialId, int CacheTime)
        {
            string IsPrivileges = "";
            Cache cache = new Cache();
            try
            {
                // Same cached pattern for IsPrivileges.
                IsPrivileges = cache.GetValue("Spe_IsPrivileges" + "_" + SpecialId + "", "Select [IsPrivileges] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return IsPrivileges;
        }
        /// <summary>
        /// 缓存模板
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Content_Tem(string SpecialId, int CacheTime)
        {
            string Content_Tem = "";
            Cache cache = new Cache();
            try
            {
                // Same cached pattern for Content_Tem.
                Content_Tem = cache.GetValue("Spe_Content_Tem" + "_" + SpecialId + "", "Select [Content_Tem] From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialId) + "", CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return Content_Tem;
        }
        /// <summary>
        /// 更新Url
        /// </summary>
        /// <param name="TjSql"></param>
        /// <param name="NewWebDomain"></param>
        /// <param name="OldWebDomain"></param>
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            Database database = new Database();
            // Handles the three URL columns in turn, one UPDATE each with its own parameter list.
            // TjSql is placed directly after Where, so it must be a non-empty condition.
            foreach (string UrlField in new string[] { "SpecialUrl", "ListUrl", "Content_Url" })
            {
                List<DbParameter> ps = new List<DbParameter>();
                ps.Add(database.CreateParameter("@NewUrl", "http://" + NewWebDomain, DbType.String));
                ps.Add(database.CreateParameter("@OldUrl", "http://" + OldWebDomain, DbType.String));
                ps.Add(database.CreateParameter("@OldUrlLike", "http://" + OldWebDomain + "%", DbType.String));
                database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [" + UrlField + "]=" + Difference.SplitJointString("", "@NewUrl", "replace([" + UrlField + "],@OldUrl,'')") + " Where " + TjSql + " and [" + UrlField + "] Like @OldUrlLike", ps);
            }
            database.Dispose();
        }
        /// <summary>
        /// 更新Url
        /// </summary>
        /// <param name="TjSql"></param>
        /// <param name="NewWebDomain"></param>
        public void Update_Url(string TjSql, string NewWebDomain)
        {
            Database database = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            ps.Add(database.CreateParameter("@NewUrl", "http://" + NewWebDomain, DbType.String));
            // SpecialUrl changes only on rows where both it and Index_Tem are non-empty.
            database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [SpecialUrl]=" + Difference.SplitJointString("", "@NewUrl", "[SpecialUrl]") + " Where " + TjSql + " and [Index_Tem]<>'' and [SpecialUrl]<>''", ps);
            ps = new List<DbParameter>();
            ps.Add(database.CreateParameter("@NewUrl", "http://" + NewWebDomain, DbType.String));
            // ListUrl changes only where both it and List_Tem are non-empty.
            database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [ListUrl]=" + Difference.SplitJointString("", "@NewUrl", "[ListUrl]") + " Where " + TjSql + " and [List_Tem]<>'' and [ListUrl]<>''", ps);
            ps = new List<DbParameter>();
            ps.Add(database.CreateParameter("@NewUrl", "http://" + NewWebDomain, DbType.String));
            // Content_Url changes only where both it and Content_Tem are non-empty.
            database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [Content_Url]=" + Difference.SplitJointString("", "@NewUrl", "[Content_Url]") + " Where " + TjSql + " and [Content_Tem]<>'' and [Content_Url]<>''", ps);
            database.Dispose();
        }
        /// <summary>
        /// 更新Url
        /// </summary>
        /// <param name="TjSql"></param>
        /// <param name="OldWebDomain"></param>
        public void Update_UrlReplace(string TjSql, string OldWebDomain)
        {
            Database database = new Database();
            // Each pair names the column to set and the column to read, and here both halves are
            // always the same.
            string[,] UrlFields = new string[,] { { "SpecialUrl", "SpecialUrl" }, { "ListUrl", "ListUrl" }, { "Content_Url", "Content_Url" } };
            for (int i = 0; i < UrlFields.GetLength(0); i++)
            {
                List<DbParameter> ps = new List<DbParameter>();
                ps.Add(database.CreateParameter("@OldUrl", "http://" + OldWebDomain, DbType.String));
                ps.Add(database.CreateParameter("@OldUrlLike", "http://" + OldWebDomain + "%", DbType.String));
                database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [" + UrlFields[i, 0] + "]=replace([" + UrlFields[i, 1] + "],@OldUrl,'') Where " + TjSql + " and [" + UrlFields[i, 1] + "] Like @OldUrlLike", ps);
            }
            database.Dispose();
        }
        /// <summary>
        /// 修改栏目对应站点
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <param name="DoMainID"></param>
        public void Update_DoMainID(string SpecialID, string DoMainID)
        {
            Database database = new Database();
            // Changes DoMainID for this one category only. Its children keep their own values.
            database.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [DoMainID]=" + SqlInt(DoMainID) + " Where [specialid]=" + SqlInt(SpecialID));
            database.Dispose();
        }
        /// <summary>
        /// 修改某一父域名列表下的所有栏目
        /// </summary>
        /// <param name="OldDoMainID"></param>
        /// <param name="NewDoMainID"></param>
        public void Update_DoMainIDonDoMainID(string OldDoMainID, string NewDoMainID)
        {
            Database database = new Database();
            // Moves every category with the old DoMainID to the new one in one statement, whatever
            // their place in the tree.
            database.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [DoMainID]=" + SqlInt(NewDoMainID) + " Where [DoMainId]=" + SqlInt(OldDoMainID) + "");
            database.Dispose();
        }
        public string Read_Depth(string SpecialID)
        {
            Database database = new Database();
            // Uncached read. There is no catch, so a non-integer id or a query error reaches the
            // caller.
            string Depth = database.GetValue("Select [Depth] From [" + TablePrefix.GetTableName("Special") + "] where [Specialid]=" + SqlInt(SpecialID)).ToString();
            database.Dispose();
            return Depth;
        }
        public string Read_ParentPath(string SpecialID)
        {
            Database database = new Database();
            // Uncached ParentPath read with the same rules as the uncached Read_Depth.
            string ParentPath = database.GetValue("Select [parentpath] From [" + TablePrefix.GetTableName("Special") + "] where [Specialid]=" + SqlInt(SpecialID)).ToString();
            database.Dispose();
            return ParentPath;
        }
        public void Update_ChildNum(string SpecialID)
        {
            Database database = new Database();
            // Recounts direct children, the rows whose Parentid is this id, and stores the count
            // in Childnum. Deeper descendants are not counted. The stored value matters to the
            // ReadList_Top10 methods, which only offer rows with ChildNum=0.
            database.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] Set [Childnum]=(Select count([Specialid]) From [" + TablePrefix.GetTableName("Special") + "] Where [Parentid]=" + SqlInt(SpecialID) + ") where [Specialid]=" + SqlInt(SpecialID) + "");
            database.Dispose();
        }
        /// <summary>
        /// 添加新栏目
        /// </summary>
        /// <param name="SpecialModel">栏目实体类</param>
        /// <param name="ps">参数集合类</param>
        /// <param name="SqlFieldName">自定义栏目字段参数</param>
        /// <param name="SqlFieldValue">自定义栏目字段值</param>
        /// <param name="IsOperate">是否是管理员管理这个栏目(开通是否是栏目管理员的情况 不是管理员导航栏目强制为否)</param>
        /// <returns></returns>
        public Model.Admin.Special Insert(Model.Admin.Special SpecialModel, List<DbParameter> ps, string SqlFieldName, string SqlFieldValue, bool IsOperate)
        {
            Database database = new Database();
            // The 27 fixed parameters go into positions 0 to 26 ahead of whatever ps already
            // holds. The caller's list is changed in place, so reusing it for a second call would
            // insert them again.
            ps.Insert(0, database.CreateParameter("@SpecialName", SpecialModel.SpecialName, DbType.String));
            ps.Insert(1, database.CreateParameter("@ModelId", SpecialModel.ModelId, DbType.Int32));
            ps.Insert(2, database.CreateParameter("@Property", SpecialModel.Property, DbType.String));
            ps.Insert(3, database.CreateParameter("@ChildNum", SpecialModel.ChildNum, DbType.Int32));
            ps.Insert(4, database.CreateParameter("@Depth", SpecialModel.Depth, DbType.Int32));
            ps.Insert(5, database.CreateParameter("@ParentId", SpecialModel.ParentId, DbType.Int32));
            ps.Insert(6, database.CreateParameter("@ParentPath", SpecialModel.ParentPath, DbType.String));
            ps.Insert(7, database.CreateParameter("@OrderId", SpecialModel.OrderId, DbType.Int32));
            ps.Insert(8, database.CreateParameter("@Type", SpecialModel.Type, DbType.Int32));
            ps.Insert(9, database.CreateParameter("@SpecialUrl", SpecialModel.SpecialUrl, DbType.String));
            ps.Insert(10, database.CreateParameter("@ListUrl", SpecialModel.ListUrl, DbType.String));
            ps.Insert(11, database.CreateParameter("@Content", SpecialModel.Content, DbType.String));
            ps.Insert(12, database.CreateParameter("@Summary", SpecialModel.Summary, DbType.String));
            ps.Insert(13, database.CreateParameter("@PicUrl", SpecialModel.PicUrl, DbType.String));
            ps.Insert(14, database.CreateParameter("@SpecialPic", SpecialModel.SpecialPic, DbType.String));
            // When IsOperate is false, IsNavi is stored as 0 whatever the model holds.
            ps.Insert(15, database.CreateParameter("@IsNavi", IsOperate ? SpecialModel.IsNavi : "0", DbType.Int32));
            ps.Insert(16, database.CreateParameter("@PageTitle", SpecialModel.PageTitle, DbType.String));
            ps.Insert(17, database.CreateParameter("@PageKeyWord", SpecialModel.PageKeyWord, DbType.String));
            ps.Insert(18, database.CreateParameter("@PageDescription", SpecialModel.PageDescription, DbType.String));
            ps.Insert(19, database.CreateParameter("@Index_Tem", SpecialModel.Index_Tem, DbType.String));
            ps.Insert(20, database.CreateParameter("@List_Tem", SpecialModel.List_Tem, DbType.String));
            ps.Insert(21, database.CreateParameter("@Content_Tem", SpecialModel.Content_Tem, DbType.String));
            ps.Insert(22, database.CreateParameter("@Content_Url", SpecialModel.Content_Url, DbType.String));
            ps.Insert(23, database.CreateParameter("@Special_Model", SpecialModel.Special_Model, DbType.String));
            ps.Insert(24, database.CreateParameter("@DoMainId", SpecialModel.DoMainId, DbType.Int32));
            // IsPrivileges and WorkFlowID go through fun.IsZero before binding, while the other
            // Int32 fields are bound as given.
            ps.Insert(25, database.CreateParameter("@IsPrivileges", fun.IsZero(SpecialModel.IsPrivileges), DbType.Int32));
            ps.Insert(26, database.CreateParameter("@WorkFlowID", fun.IsZero(SpecialModel.WorkFlowID), DbType.Int32));
            // SqlFieldName and SqlFieldValue are appended as raw text after the fixed column and
            // value lists. When used, each must start with a comma, such as ",[Extra]" and
            // ",@Extra", and must match parameters already in ps.
            String SQL = "INSERT INTO [" + TablePrefix.GetTableName("Special") + "]([SpecialName],[ModelId],[Property],[ChildNum],[Depth],[ParentId],[ParentPath],[OrderId],[Type],[SpecialUrl],[ListUrl],[Content],[Summary],[PicUrl],[SpecialPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Special_Model],[DoMainId],[IsPrivileges],[WorkFlowID]" + SqlFieldName + ") VALUES(@SpecialName,@ModelId,@Property,@ChildNum,@Depth,@ParentId,@ParentPath,@OrderId,@Type,@SpecialUrl,@ListUrl,@Content,@Summary,@PicUrl,@SpecialPic,@IsNavi,@PageTitle,@PageKeyWord,@PageDescription,@Index_Tem,@List_Tem,@Content_Tem,@Content_Url,@Special_Model,@DoMainId,@IsPrivileges,@WorkFlowID" + SqlFieldValue + ")";
            // The new id, passed through fun.IsZero, is written back into the same model object
            // that is returned.
            SpecialModel.SpecialId = fun.IsZero(database.GetNewID_List(SQL, ps).ToString());
            database.Dispose();
            return SpecialModel;
        }
        /// <summary>
        /// 读取一个栏目
        /// </summary>
        /// <param name="SpecialID">栏目ID</param>
        /// <returns></returns>
        public Model.Admin.Special Read(string SpecialID)
        {
            Model.Admin.Special model = null;
            Database database = new Database();
            DataTable dr = new DataTable();
            // Columns are read by position 0 to 25 below, so this select list must keep its order.
            // WorkFlowID, the last column, is read by name.
            dr = database.GetData("SELECT [SpecialName],[ModelId],[Property],[Type],[SpecialUrl],[ListUrl],[Content],[Summary],[PicUrl],[SpecialPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Special_Model],[Parentid],[Depth],[OrderId],[Childnum],[ParentPath],[DoMainid],[IsPrivileges],[WorkFlowID] FROM [" + TablePrefix.GetTableName("Special") + "] Where Specialid=" + SqlInt(SpecialID) + "");
            database.Dispose();
            // model stays null when no row matches, so callers must check for null.
            if (dr.Rows.Count > 0)
            {
                model = new Model.Admin.Special();
                // SpecialId is copied from the argument, not from the row.
                model.SpecialId = SpecialID;
                model.SpecialName = dr.Rows[0][0].ToString();
                model.ModelId = dr.Rows[0][1].ToString();
                model.Property = dr.Rows[0][2].ToString();
                model.Type = dr.Rows[0][3].ToString();
                model.SpecialUrl = dr.Rows[0][4].ToString();
                model.ListUrl = dr.Rows[0][5].ToString();
                model.Content = dr.Rows[0][6].ToString();
                model.Summary = dr.Rows[0][7].ToString();
                model.PicUrl = dr.Rows[0][8].ToString();
                model.SpecialPic = dr.Rows[0][9].ToString();
                model.IsNavi = dr.Rows[0][10].ToString();
                model.PageTitle = dr.Rows[0][11].ToString();
                model.PageKeyWord = dr.Rows[0][12].ToString();
                model.PageDescription = dr.Rows[0][13].ToString();
                model.Index_Tem = dr.Rows[0][14].ToString();
                model.List_Tem = dr.Rows[0][15].ToString();
                model.Content_Tem = dr.Rows[0][16].ToString();
                model.Content_Url = dr.Rows[0][17].ToString();
                model.Special_Model = dr.Rows[0][18].ToString();
                model.ParentId = dr.Rows[0][19].ToString();
                model.Depth = dr.Rows[0][20].ToString();
                model.OrderId = dr.Rows[0][21].ToString();
                model.ChildNum = dr.Rows[0][22].ToString();
                model.ParentPath = dr.Rows[0][23].ToString();
                model.DoMainId = dr.Rows[0][24].ToString();
                model.IsPrivileges = dr.Rows[0][25].ToString();
                model.WorkFlowID = dr.Rows[0]["WorkFlowID"].ToString();
            }
            dr.Dispose();
            return model;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="SpecialModel">栏目实体类</param>
        /// <param name="ps">参数集合类</param>
        /// <param name="SqlFieldName">自定义栏目字段参数</param>
        /// <param name="IsOperate">是否是管理员管理这个栏目(开通是否是栏目管理员的情况 不是管理员导航栏目强制为否)</param>
        /// <returns></returns>
        public int Update(Model.Admin.Special SpecialModel, List<DbParameter> ps, string SqlFieldName, bool IsOperate)
        {
            Database database = new Database();
            // 19 fixed parameters go into positions 0 to 18 ahead of the caller's custom ones, and
            // ps is changed in place. ModelId, Type, ChildNum, Depth, ParentId, ParentPath and
            // OrderId are not in SET and keep their stored values.
            ps.Insert(0, database.CreateParameter("@SpecialName", SpecialModel.SpecialName, DbType.String));
            ps.Insert(1, database.CreateParameter("@Property", SpecialModel.Property, DbType.String));
            ps.Insert(2, database.CreateParameter("@SpecialUrl", SpecialModel.SpecialUrl, DbType.String));
            ps.Insert(3, database.CreateParameter("@ListUrl", SpecialModel.ListUrl, DbType.String));
            ps.Insert(4, database.CreateParameter("@Content", SpecialModel.Content, DbType.String));
            ps.Insert(5, database.CreateParameter("@Summary", SpecialModel.Summary, DbType.String));
            ps.Insert(6, database.CreateParameter("@PicUrl", SpecialModel.PicUrl, DbType.String));
            ps.Insert(7, database.CreateParameter("@SpecialPic", SpecialModel.SpecialPic, DbType.String));
            ps.Insert(8, database.CreateParameter("@PageTitle", SpecialModel.PageTitle, DbType.String));
            ps.Insert(9, database.CreateParameter("@PageKeyWord", SpecialModel.PageKeyWord, DbType.String));
            ps.Insert(10, database.CreateParameter("@PageDescription", SpecialModel.PageDescription, DbType.String));
            ps.Insert(11, database.CreateParameter("@Index_Tem", SpecialModel.Index_Tem, DbType.String));
            ps.Insert(12, database.CreateParameter("@List_Tem", SpecialModel.List_Tem, DbType.String));
            ps.Insert(13, database.CreateParameter("@Content_Tem", SpecialModel.Content_Tem, DbType.String));
            ps.Insert(14, database.CreateParameter("@Content_Url", SpecialModel.Content_Url, DbType.String));
            ps.Insert(15, database.CreateParameter("@Special_Model", SpecialModel.Special_Model, DbType.String));
            ps.Insert(16, database.CreateParameter("@DoMainId", SpecialModel.DoMainId, DbType.Int32));
            ps.Insert(17, database.CreateParameter("@IsPrivileges", SpecialModel.IsPrivileges, DbType.Int32));
            ps.Insert(18, database.CreateParameter("@WorkFlowID", SpecialModel.WorkFlowID, DbType.Int32));
            // IsNavi is written as a SqlInt literal only when IsOperate is true. Otherwise the
            // stored value stays. SqlFieldName is raw SET text and must start with a comma, such
            // as ",[Extra]=@Extra". The id goes through fun.IsZero and then SqlInt. The count is
            // the number of rows changed, and 0 means none matched.
            int Result = database.GetRowCount_List("UPDATE [" + TablePrefix.GetTableName("Special") + "] SET [SpecialName] = @SpecialName,[Property] =@Property,[SpecialUrl] = @SpecialUrl,[ListUrl] = @ListUrl,[Content] =@Content,[Summary] =@Summary,[PicUrl] = @PicUrl,[SpecialPic] = @SpecialPic" + (IsOperate ? ",[IsNavi] = " + SqlInt(SpecialModel.IsNavi) + "" : "") + ",[PageTitle] = @PageTitle,[PageKeyWord] = @PageKeyWord,[PageDescription] = @PageDescription,[Index_Tem] =@Index_Tem,[List_Tem] = @List_Tem,[Content_Tem] = @Content_Tem,[Content_Url] = @Content_Url,[Special_Model] = @Special_Model,[DoMainId]=@DoMainId,[IsPrivileges]=@IsPrivileges,[WorkFlowID]=@WorkFlowID" + SqlFieldName + " WHERE Specialid=" + SqlInt(fun.IsZero(SpecialModel.SpecialId)) + "", ps);
            database.Dispose();
            return Result;
        }
        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="SpecialID">栏目ID</param>
        /// <returns></returns>
        public int Delete(string SpecialID)
        {
            Database database = new Database();
            // Wrapping ParentPath in commas lets a descendant match ",id," at any position. For id
            // 3, the path "0,3,8" becomes ",0,3,8,", which contains ",3,", while ",0,13," does
            // not. The category itself is matched by specialid, so the count covers the whole
            // subtree.
            int count = database.GetRowCount("Delete From [" + TablePrefix.GetTableName("Special") + "] Where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + SqlInt(SpecialID) + ",%' or [specialid]=" + SqlInt(SpecialID) + "");
            database.Dispose();
            return count;
        }
        /// <summary>
        /// 读取其他子段
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <param name="OtherField"></param>
        /// <returns></returns>
        public DataTable Read_OtherFieldValue(string SpecialID, string OtherField)
        {
            Database database = new Database();
            // OtherField is used as the raw select list, such as "[Hits],[IsRec]". The DataTable
            // goes back to the caller, who must dispose it.
            DataTable dr = database.GetData("Select " + OtherField + " From [" + TablePrefix.GetTableName("Special") + "] Where [SpecialID]=" + SqlInt(SpecialID));
            database.Dispose();
            return dr;
        }
        /// <summary>
        /// 更新所有父ID里含有SpecialId的路径
        /// </summary>
        /// <param name="SpecialId"></param>
        /// <param name="OldParentPath"></param>
        /// <param name="NewParentPath"></param>
        public void Update_AllParentPath(string SpecialId, string OldParentPath, string NewParentPath)
        {
            Database database = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            // Null paths are bound as empty strings.
            ps.Add(database.CreateParameter("@OldParentPath", OldParentPath ?? "", DbType.String));
            ps.Add(database.CreateParameter("@NewParentPath", NewParentPath ?? "", DbType.String));
            // Rewrites ParentPath for the category and all its descendants, found as in Delete.
            // replace changes every occurrence, so old "0,3" and new "0,5,3" turn "0,3,8" into
            // "0,5,3,8".
            database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [ParentPath]=replace([ParentPath],@OldParentPath,@NewParentPath) where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + SqlInt(SpecialId) + ",%' or [specialid]=" + SqlInt(SpecialId) + "", ps);
            database.Dispose();
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="SpecialID">栏目ID</param>
        /// <param name="Depth">深度</param>
        /// <param name="Parentid">父级栏目ID</param>
        /// <param name="ParentPath">父级路径</param>
        public void Update(string SpecialID, string Depth, string Parentid, string ParentPath)
        {
            Database database = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            ps.Add(database.CreateParameter("@ParentPath", ParentPath ?? "", DbType.String));
            // Sets Depth, Parentid and ParentPath on this one row only. Descendant rows are
            // changed by Update_AllParentPath and Update_ChildAllDepth.
            database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] set [Depth]=" + SqlInt(Depth) + ", [Parentid]=" + SqlInt(Parentid) + ",[ParentPath]=@ParentPath where [Specialid]=" + SqlInt(SpecialID), ps);
            database.Dispose();
        }
        /// <summary>
        /// 更新下级所有栏目的深度
        /// </summary>
        /// <param name="SpecialID">栏目ID</param>
        /// <param name="newsmovedepth">+ -</param>
        public void Update_ChildAllDepth(string SpecialID, int newsmovedepth)
        {
            Database database = new Database();
            // Adds newsmovedepth to every descendant's Depth, but not to the category itself,
            // because there is no specialid condition. A value of 2 gives "[Depth]+2". A value of
            // -1 gives "[Depth]-1", since the sign comes from the number.
            database.ExeSql("Update [" + TablePrefix.GetTableName("Special") + "] set [Depth]=[Depth]" + (newsmovedepth >= 0 ? "+" : "") + "" + newsmovedepth + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + SqlInt(SpecialID) + ",%'");
            database.Dispose();
        }
        /// <summary>
        /// 读取平铺栏目列表
        /// </summary>
        /// <param name="PageSize">每页数量</param>
        /// <param name="IsAdmin">是否是栏目管理员</param>
        /// <param name="RoleIDS">角色ID</param>
        /// <param name="ParentID">父级ID</param>
        /// <param name="ParentName">栏目名称</param>
        /// <param name="dt">输出表</param>
        /// <returns></returns>
        public string ReadList(int PageSize, bool IsAdmin, string RoleIDS, string ParentID, string ParentName, ref DataTable dt)
        {
            // Returns one page of categories as JSON from Dividepage, and also hands the raw rows
            // back through dt.
            Dividepage newsdivide = new Dividepage();
            newsdivide.PageSize = PageSize;
            newsdivide.TableName = "[" + TablePrefix.GetTableName("Special") + "]";
            newsdivide.OrderBy = "order by [OrderId],[Specialid] desc";
            newsdivide.Index = "[Specialid]";
            // The last column is built by Difference.SplitJointString from 'M', the SpecialID
            // converted by Difference.ToString, and 'M'.
            newsdivide.Field = "[Specialid],[OrderId],[SpecialName],[Hits],[IsNavi],[IsRec],[Type],[ModelId],[childnum]," + Difference.SplitJointString("", "'M'", Difference.ToString("", "[SpecialID]"), "'M'") + "";
            // An admin sees the direct children of ParentID. A non-admin sees children granted to
            // RoleIDS in Manager_CatagroyPermissions with Type 1. A non-admin whose RoleIDS fails
            // the check gets neither filter.
            if (IsAdmin)
            {
                newsdivide.FilterList.Add(" [Parentid]=" + SqlInt(fun.IsZero(ParentID)));
            }
            else if (fun.pnumeric(RoleIDS.Replace(",", "")))
            {
                // Commas are stripped only for the fun.pnumeric test, and RoleIDS goes into the IN
                // clause as given.
                newsdivide.FilterList.Add(" [Parentid]=" + SqlInt(fun.IsZero(ParentID)) + " and [SpecialId] in(Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=1 and [Roleid] in (" + RoleIDS + "))");
            }
            // ParentName must not be null. A non-empty value adds a LIKE match on SpecialName
            // through a parameter held by the Dividepage.
            if (ParentName.Length > 0)
            {
                newsdivide.CreateParameter("@SpecialName", ParentName, DbType.String);
                newsdivide.FilterList.Add(" [SpecialName] Like " + Difference.SplitJointString("", "'%'", "@SpecialName", "'%'") + "");
            }
            // getrows must run before Page and TotalRow are read for the JSON.
            dt = newsdivide.getrows();
            newsdivide.Dispose();
            return Json.DataTable2Json(newsdivide.Page, newsdivide.TotalRow, dt, null);
        }
        /// <summary>
        /// 缓存模型
        /// </summary>
        /// <param name="SpecialID"></param>
        /// <param name="CacheTime"></param>
        /// <returns></returns>
        public string Read_Special_Model(string SpecialID, int CacheTime)
        {
            string Special_Model = "";
            Cache cache = new Cache();
            try
            {
                // Same caching pattern as the other Read_* methods, keyed Spe_Special_Model_<id>,
                // with the "top 1" query passed through Difference.SelectTop.
                Special_Model = cache.GetValue("Spe_Special_Model" + "_" + SpecialID + "", Difference.SelectTop("", "Select top 1 [Special_Model] From [" + TablePrefix.GetTableName("Special") + "] where [Specialid]=" + SqlInt(SpecialID) + ""), CacheTime);
            }
            catch (Exception er) { Error.WriteError(er); }
            finally { cache.Dispose(); }
            return Special_Model;
        }
        /// <summary>
        /// 读取一个字段值
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="SpecialID"></param>
        /// <returns></returns>
        public string Read_FieldValue(string FieldName, string SpecialID)
        {
            Database database = new Database();
            // FieldName goes unbracketed into the select list, so it can be any column expression.
            // Only SpecialID is checked with SqlInt.
            string FieldValue = database.GetValue("Select " + FieldName + " From [" + TablePrefix.GetTableName("Special") + "] Where [Specialid]=" + SqlInt(SpecialID) + "").ToString();
            database.Dispose();
            return FieldValue;
        }
        /// <summary>
        /// 更新一个字段值
        /// </summary>
        /// <param name="FieldName"></param>
        /// <param name="FieldValue"></param>
        /// <param name="SpecialID"></param>
        /// <returns></returns>
        public int Update_FieldValue(string FieldName, string FieldValue, string SpecialID)
        {
            Database database = new Database();
            // FieldName is bracketed, but FieldValue is inserted as raw SQL text. A string must
            // arrive already quoted, such as "'abc'", while a number like 5 can pass as is.
            // Returns the count of rows changed.
            int Result = database.GetRowCount("Update [" + TablePrefix.GetTableName("Special") + "] set [" + FieldName + "]=" + FieldValue + " Where [Specialid]=" + SqlInt(SpecialID) + "");
            database.Dispose();
            return Result;
        }
        /// <summary>
        /// 栏目移动，指定栏目倒序提取，且含有子栏目的无法指定
        /// </summary>
        /// <param name="ParentID">父ID</param>
        /// <param name="NotSpecialID">排除这个ID</param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID)
        {
            Database database = new Database();
            // Returns up to 10 siblings under ParentID that have Type 0 and no children and whose
            // id is below NotSpecialID, nearest first. Only SpecialId and SpecialName are filled.
            DataTable dr = database.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + SqlInt(ParentID) + " and [Type]=0 and [ChildNum]=0 and [SpecialID]<" + SqlInt(NotSpecialID) + " order by [Specialid] Desc"));
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["Specialid"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 栏目移动，指定栏目正序提取，且含有子栏目的无法指定
        /// </summary>
        /// <param name="ParentID">父ID</param>
        /// <param name="NotSpecialID">排除这个ID</param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID)
        {
            Database database = new Database();
            // Mirror of the descending version: ids above NotSpecialID, smallest first.
            DataTable dr = database.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + SqlInt(ParentID) + " and [Type]=0 and [ChildNum]=0 and [SpecialID]>" + SqlInt(NotSpecialID) + " order by [Specialid]"));
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["Specialid"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 栏目移动，指定栏目倒序提取，且含有子栏目的无法指定
        /// </summary>
        /// <param name="ParentID">父ID</param>
        /// <param name="NotSpecialID">排除这个ID</param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            Database database = new Database();
            // Adds a role filter, so only categories granted to one of RoleIDS in
            // Manager_CatagroyPermissions with Type 1 qualify. RoleIDS must hold at least one
            // integer, or SqlIntList throws.
            DataTable dr = database.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + SqlInt(ParentID) + " and [Type]=0 and [ChildNum]=0 and [SpecialID]<" + SqlInt(NotSpecialID) + " and [Specialid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=1 and [Roleid] in(" + SqlIntList(RoleIDS) + "))  order by [Specialid] Desc"));
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["Specialid"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 栏目移动，指定栏目正序提取，且含有子栏目的无法指定
        /// </summary>
        /// <param name="ParentID">父ID</param>
        /// <param name="NotSpecialID">排除这个ID</param>
        /// <returns></returns>
        public List<Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            Database database = new Database();
            // Ascending counterpart with the same role filter and the same RoleIDS rule.
            DataTable dr = database.GetData(Difference.SelectTop("", "Select top 10 [Specialid],[SpecialName] From [" + TablePrefix.GetTableName("Special") + "] Where [ParentID]=" + SqlInt(ParentID) + " and [Type]=0 and [ChildNum]=0 and [SpecialID]>" + SqlInt(NotSpecialID) + " and [Specialid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=1 and [Roleid] in(" + SqlIntList(RoleIDS) + "))  order by [Specialid]"));
            database.Dispose();

            List<Model.Admin.Special> list = new List<Model.Admin.Special>();
            foreach (DataRow dataRow in dr.Rows)
            {
                Model.Admin.Special model = new Model.Admin.Special();
                model.SpecialId = dataRow["Specialid"].ToString();
                model.SpecialName = dataRow["SpecialName"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
        /// <summary>
        /// 更新所有栏目的模板与url(仅含有内容的栏目)
        /// </summary>
        /// <param name="Content_Tem"></param>
        /// <param name="Content_Url"></param>
        /// <param name="ClassID">目标ID</param>
        public void Update_AllContentTemUrl(string Content_Tem, string Content_Url, string ClassID)
        {
            Database database = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            // Null template or URL values are bound as empty strings.
            ps.Add(database.CreateParameter("@Content_Tem", Content_Tem ?? "", DbType.String));
            ps.Add(database.CreateParameter("@Content_Url", Content_Url ?? "", DbType.String));
            // Sets the content template and URL on every Type 0 row whose comma-wrapped ParentPath
            // contains ClassID. There is no condition on SpecialID, so the category named by
            // ClassID changes only if its own path holds that id.
            database.GetRowCount_List("Update [" + TablePrefix.GetTableName("Special") + "] Set [Content_Tem]=@Content_Tem,[Content_Url]=@Content_Url Where [Type]=0 and (" + Difference.SplitJointString("", "','", "[ParentPath]", "','") + ") like '%," + SqlInt(ClassID) + ",%'", ps);
            database.Dispose();
        }
        /// <summary>
        /// 读取栏目列表包括本栏目独立权限
        /// </summary>
        /// <param name="ParentPath"></param>
        /// <param name="FieldType"></param>
        /// <returns></returns>
        public List<InfoSetupCategory> Read_InfoSetupCategory(string ParentPath, string FieldType)
        {
            Database database = new Database();
            // The left join keeps every listed category even when it has no Sys_Arti_Info_Setup
            // row for Type 1 and this FieldType. In that case IsAlone and IsExpand come back
            // DBNull and become empty strings below. An empty id list throws in SqlIntList.
            DataTable dr = database.GetData("Select a.[SpecialID],a.[SpecialName],a.[depth],b.[IsAlone],b.[IsExpand] From [" + TablePrefix.GetTableName("Special") + "] as a left join " + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + " as b on (a.[SpecialID]=b.[ClassID] and b.[Type]=1 and b.[FieldType]=@FieldType) Where a.[SpecialID] in(" + SqlIntList(ParentPath) + ") order by a.[depth] asc", database.CreateParameter("@FieldType", FieldType, DbType.String));
            database.Dispose();

            List<InfoSetupCategory> list = new List<InfoSetupCategory>();
            foreach (DataRow dataRow in dr.Rows)
            {
                InfoSetupCategory model = new InfoSetupCategory();
                model.ClassID = dataRow["SpecialID"].ToString();
                model.ClassName = dataRow["SpecialName"].ToString();
                model.Depth = dataRow["depth"].ToString();
                model.IsAlone = dataRow["IsAlone"].ToString();
                model.IsExpand = dataRow["IsExpand"].ToString();
                list.Add(model);
            }
            dr.Dispose();
            return list;
        }
    }
}
