/*
 * Reads and updates the Category table, which stores sections as a tree. Each row keeps ParentId,
 * a comma-joined ParentPath of ancestor IDs, Depth and ChildNum, a global OrderId over the whole
 * tree, and InsideOrderId and InsideMaxOrderId among siblings. Whole subtrees are found by
 * wrapping ParentPath in commas through Difference.SplitJointString and matching ',ClassID,' with
 * LIKE, and the move and delete helpers shift OrderId ranges around such a subtree. Every method
 * that queries opens its own Database, runs its statements and disposes it, so a multi-step move
 * stays consistent only if the caller's sequence of calls does. Category_List alone keeps its
 * result in Base.Cache, under the key Category_List.
 */
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Web.Model.Admin;
using Web.Model.Admin.ArtiFun;
namespace Web.DAL.Admin
{
    /// <summary>
    /// 数据层 Category数据类     
    /// </summary>
    public class Category
    {
		/// <summary>
        /// 返回ClassID列表，在没有ClassIDs的栏目
        /// </summary>
		/// <param name="ClassIDs"></param>
        /// <returns></returns>
        public List<CategorySpecialClassID> ReadNoClassIDList(string ClassIDs)
        {
            Database db = new Database();
            // Returns every section whose ClassID is outside ClassIDs. ClassIDs is joined into the
            // NOT IN clause as given, so it must be a comma list of numbers such as '3,8'. Each
            // entry carries only ClassID.
            DataTable dt = db.GetData("Select [ClassID] From [" + TablePrefix.GetTableName("Category") + "] Where [ClassID] not in(" + ClassIDs + ")");
            db.Dispose();
            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dr in dt.Rows)
            {
                CategorySpecialClassID Model = new CategorySpecialClassID();
                Model.ClassID = dr["ClassID"].ToString();
                list.Add(Model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 读取ClassName列表（FieldID,不在Category_Config中）
        /// </summary>
		/// <param name="Type"></param>
		/// <param name="FieldID"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> ReadCategoryListOnConfig(string Type, string FieldID)
        {
            Database db = new Database();
            // A section is left out only when Category_Config holds a row for it with this FieldID
            // and Type and IsClose=1. Sections with no config row at all are returned. Both values
            // are joined as text. Rows are ordered by OrderId ascending, with ClassId descending
            // breaking ties.
            DataTable dt = db.GetData("Select [ClassID],[ClassName],[ParentId],[ParentPath],[Depth] From [" + TablePrefix.GetTableName("Category") + "] Where [ClassId] not in(Select [Classid] From [" + TablePrefix.GetTableName("Category_Config") + "] Where [FieldID] =" + FieldID + " and [Type]=" + Type + " and [IsClose]=1) order by [OrderId] asc,[ClassId] desc");
            db.Dispose();

            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
			foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Category Model = new Web.Model.Admin.Category();
                // Only the five selected columns are copied; the other model fields keep their
                // defaults.
                Model.ClassId = dr["ClassID"].ToString();
                Model.ClassName = dr["ClassName"].ToString();
                Model.ParentId = dr["ParentId"].ToString();
                Model.ParentPath = dr["ParentPath"].ToString();
                Model.Depth = dr["Depth"].ToString();
                list.Add(Model);
            }
            dt.Dispose();
            return list;
        }
		/// <summary>
        /// 读取ClassName列表
        /// </summary>
        /// <param name="DepthNum"></param>
        /// <param name="ParentID"></param>
        /// <param name="ClassID"></param>
		/// <param name="ClassName"></param>
		/// <param name="InClass"></param>
		/// <param name="FieldClassID"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> ReadCategoryList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
        {
            Database db = new Database();
            // Each filter below appends ' and <condition>' to strWhere, and ps collects the
            // parameters for the text filters. The leading ' and ' is cut off before the query
            // runs.
            List<DbParameter> ps = new List<DbParameter>();
            String strWhere = "";
            // Depth is filtered only when DepthNum passes fun.IsNumeric; otherwise it is ignored.
            if (fun.IsNumeric(DepthNum))
            {
                strWhere += " and [Depth]=" + DepthNum;
            }
            if (!String.IsNullOrEmpty(ParentID))
            {
                // ParentID is read two ways. Once commas are removed, a value that passes
                // fun.pnumeric is used as an ID list, so '3,8' gives [ParentID] in(3,8). Any other
                // text is treated as part of a parent name, and the children of every section
                // whose ClassName contains it are returned.
                if (fun.pnumeric(ParentID.Replace(",", "")))
                {
                    strWhere += " and [ParentID] in(" + ParentID + ")";
                }
                else
                {
                    ps.Add(db.CreateParameter("@PClassName", ParentID, DbType.String));
                    strWhere += " and [ParentID] in(select [ClassID] From [" + TablePrefix.GetTableName("Category") + "] Where [ClassName] like " + Difference.SplitJointString("'%'", "@PClassName", "'%'") + ")";
                }
            }
            // ClassID must not be null, because Replace is called on it. A value that passes
            // fun.pnumeric once commas are removed narrows the result to those sections; any other
            // value adds no filter.
            if (fun.pnumeric(ClassID.Replace(",", "")))
            {
                strWhere += " and [ClassID] in(" + ClassID + ")";
            }
            if (!String.IsNullOrEmpty(ClassName))
            {
                ps.Add(db.CreateParameter("@ClassName", ClassName, DbType.String));
                // The name filter is a contains match. The '%' wildcards are joined around
                // @ClassName by Difference.SplitJointString, so the typed value itself stays a
                // parameter.
                strWhere += " and [ClassName] Like " + Difference.SplitJointString("", "'%'", "@ClassName", "'%'");
            }
            // InClass chooses how FieldClassID applies: '0' excludes the listed sections, '2'
            // keeps only them, and any other value ignores FieldClassID. InClass must not be null.
            if (InClass.Equals("0"))
            {
                if (fun.pnumeric(FieldClassID.Replace(",", "")))
                {
                    strWhere += " and [ClassID] not in(" + FieldClassID + ")";
                }
            }
            else if (InClass.Equals("2"))
            {
                if (fun.pnumeric(FieldClassID.Replace(",", "")))
                {
                    strWhere += " and [ClassID] in(" + FieldClassID + ")";
                }
            }
            // Substring(5) drops the first ' and ', which is five characters. For example, ' and
            // [Depth]=2 and [ClassID] in(4)' becomes '[Depth]=2 and [ClassID] in(4)'. With no
            // filters the where clause is left out and every section is returned.
            DataTable dt = db.GetData_List("Select [ClassID],[ClassName],[ParentId],[ParentPath],[Depth] From [" + TablePrefix.GetTableName("Category") + "]" + (String.IsNullOrEmpty(strWhere) ? "" : " where " + strWhere.Substring(5)) + " order by [OrderID] asc,[ClassID] desc", ps);
            db.Dispose();

            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Category Model = new Web.Model.Admin.Category();
                Model.ClassId = dr["ClassID"].ToString();
                Model.ClassName = dr["ClassName"].ToString();
                Model.ParentId = dr["ParentId"].ToString();
                Model.ParentPath = dr["ParentPath"].ToString();
                Model.Depth = dr["Depth"].ToString();
                list.Add(Model);
            }
            dt.Dispose();
            return list;
        }
		/// <summary>
        /// 返回栏目基本列表(用于缓存)
        /// </summary>
		/// <param name="TjSql"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> ReadAllBasicList(string TjSql)
        {
            Database db = new Database();
            // TjSql is a raw condition placed after 'where'; an empty or null value selects every
            // section. Only the listed columns are read, so fields such as Content, Depth or
            // ParentPath stay at their defaults in the returned models.
            DataTable dt = db.GetData("Select [ClassID],[ClassName],[Type],[ClassUrl],[Index_Tem],[ListUrl],[List_Tem],[Content_Url],[Content_Tem],[ModelId],[ChildNum],[OrderId],[DoMainId],[ParentID] From [" + TablePrefix.GetTableName("Category") + "]"+ (String.IsNullOrEmpty(TjSql) ? "" : " where " + TjSql) + " order by [OrderId] asc,[ClassId] desc");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Category Model = new Web.Model.Admin.Category();
                Model.ClassId = dr["ClassID"].ToString();
                Model.ClassName = dr["ClassName"].ToString();
                Model.Type = dr["Type"].ToString();
                Model.ClassUrl = dr["ClassUrl"].ToString();
                Model.Index_Tem = dr["Index_Tem"].ToString();
                Model.ListUrl = dr["ListUrl"].ToString();
                Model.List_Tem = dr["List_Tem"].ToString();
                Model.Content_Url = dr["Content_Url"].ToString();
                Model.Content_Tem = dr["Content_Tem"].ToString();
                Model.ModelId = dr["ModelId"].ToString();
                Model.ChildNum = dr["ChildNum"].ToString();
                Model.OrderId = dr["OrderId"].ToString();
                Model.DoMainId = dr["DoMainId"].ToString();
                Model.ParentId = dr["ParentId"].ToString();
                list.Add(Model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 取得最大深度
        /// </summary>
        /// <returns>int</returns>
        public int GetMaxDepth()
        {
            Database db = new Database();
            // The top-1 query is passed through Difference.SelectTop before it runs. The single
            // value's text then goes through fun.IsZero before int.Parse, so it must come out as
            // integer text.
            int MaxDepthNum = int.Parse(fun.IsZero(db.GetValue(Difference.SelectTop("", "select top 1 [Depth] From [" + TablePrefix.GetTableName("Category") + "] Order by [Depth] desc")).ToString()));
            db.Dispose();
            return MaxDepthNum;
        }
        /// <summary>
        /// 根据ParentPath取类别列表，用于URL生成
        /// </summary>
        /// <returns>DataTable</returns>
        public List<CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            Database db = new Database();
            // ParentPath is used as an IN list of ClassIDs, so it must be comma-separated numbers.
            // Rows come back by Depth ascending, so the sections of a path are listed from the
            // shallowest down.
            DataTable dt = db.GetData("Select [ClassID],[Depth],[ClassName] From [" + TablePrefix.GetTableName("Category") + "] Where [ClassID] in (" + ParentPath + ") Order by [depth]");
            db.Dispose();
            List<CategorySpecialClassID> list = new List<CategorySpecialClassID>();
            foreach (DataRow dr in dt.Rows)
            {
                CategorySpecialClassID Model = new CategorySpecialClassID();
                Model.ClassID = dr["ClassID"].ToString();
                Model.Depth = dr["Depth"].ToString();
                Model.ClassName = dr["ClassName"].ToString();
                list.Add(Model);
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 更新类别的Url绝对地址（null）
        /// </summary>
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            Database db = new Database();
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ClassUrl]=" + Difference.SplitJointString("", "'http://" + NewWebDomain + "'", "replace([ClassUrl],'http://" + OldWebDomain + "','')") + " Where " + TjSql + " and [ClassUrl]<>'' and [ClassUrl] Like 'http://" + OldWebDomain + "%'");
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ListUrl]=" + Difference.SplitJointString("", "'http://" + NewWebDomain + "'", "replace([ListUrl],'http://" + OldWebDomain + "','')") + " Where " + TjSql + " and [ListUrl]<>'' and [ListUrl] Like 'http://" + OldWebDomain + "%'");
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Content_Url]=" + Difference.SplitJointString("", "'http://" + NewWebDomain + "'", "replace([Content_Url],'http://" + OldWebDomain + "','')") + " Where " + TjSql + " and [Content_Url]<>'' and [Content_Url] Like 'http://" + OldWebDomain + "%'");
            db.Dispose();

        }
        /// <summary>
        /// 更新类别的Url绝对地址
        /// </summary>
        public void Update_Url(string TjSql, string NewWebDomain)
        {
            Database db = new Database();
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ClassUrl]=" + Difference.SplitJointString("", "'http://" + NewWebDomain + "'", "[ClassUrl]") + " Where " + TjSql + " and [Index_Tem]<>'' and [ClassUrl]<>''");
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ListUrl]=" + Difference.SplitJointString("", "'http://" + NewWebDomain + "'", "[ListUrl]") + " Where " + TjSql + " and [List_Tem]<>'' and [ListUrl]<>''");
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Content_Url]=" + Difference.SplitJointString("", "'http://" + NewWebDomain + "'", "[Content_Url]") + " Where " + TjSql + " and [Content_Tem]<>'' and [Content_Url]<>''");
            db.Dispose();
        }
        /// <summary>
        /// 更新类别的Url相对地址
        /// </summary>
        public void Update_UrlReplace(string TjSql, string OldWebDomain)
        {
            Database db = new Database();
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ClassUrl]=replace([ClassUrl],'http://" + OldWebDomain + "','') Where " + TjSql + " and [ClassUrl]<>'' and [ClassUrl] Like 'http://" + OldWebDomain + "%'");
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ListUrl]=replace([ListUrl],'http://" + OldWebDomain + "','') Where " + TjSql + " and [ListUrl]<>'' and [ListUrl] Like 'http://" + OldWebDomain + "%'");
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Content_Url]=replace([Content_Url],'http://" + OldWebDomain + "','') Where " + TjSql + " and [Content_Url]<>'' and [Content_Url] Like 'http://" + OldWebDomain + "%'");
            db.Dispose();
        }
        /// <summary>
        /// 设置类别绑定域名(按ClassID)
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="DoMainID"></param>
        public void Update_DoMainIDOnClassID(string ClassID, string DoMainID)
        {
            Database db = new Database();
            // Binds only this one section; its descendants keep their own DoMainID. Both values
            // are joined as text and must be numeric.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [DoMainID]=" + DoMainID + " Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 设置类别绑定域名(按DoMainID)
        /// </summary>
        /// <param name="OldDoMainID"></param>
        /// <param name="NewDoMainID"></param>
        public void Update_DoMainIDOnDoMainID(string OldDoMainID, string NewDoMainID)
        {
            Database db = new Database();
            // Moves every section bound to OldDoMainID over to NewDoMainID in one statement,
            // whatever its place in the tree.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [DoMainID]=" + NewDoMainID + " Where [DoMainID]=" + OldDoMainID);
            db.Dispose();
        }
        /// <summary>
        /// 根据父ID读取子类的数量
        /// </summary>
        /// <returns>int</returns>
        public int ReadOnParentID_ChildNum(string ParentID)
        {
            Database db = new Database();
            // Counts direct children only, by ParentID. Read_ChildNum, by contrast, also counts
            // deeper levels.
            int ChildNum = int.Parse(fun.IsZero(db.GetValue("Select Count([ClassID]) From [" + TablePrefix.GetTableName("Category") + "] Where [ParentID]=" + ParentID).ToString()));
            db.Dispose();
            return ChildNum;
        }
        /// <summary>
        /// 读取ChildNum
        /// </summary>
        /// <returns>int</returns>
        public int Read_ChildNum(string ClassID)
        {
            Database db = new Database();
            // Counts the section itself plus every descendant at any depth. ParentPath is wrapped
            // in commas and matched against ',ClassID,', so for ClassID 3 the paths '3' and '3,8'
            // match while '13' does not. The 'or [classid]=' term adds the section's own row, so a
            // section with two children and one grandchild gives 4.
            int ChildNum = int.Parse(fun.IsZero(db.GetValue("select count([classid]) From [" + TablePrefix.GetTableName("Category") + "] where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID).ToString()));
            db.Dispose();
            return ChildNum;
        }
        /// <summary>
        /// 读取MaxOrderID(按ParentPath)
        /// </summary>
        /// <returns>string</returns>
        public string Read_MaxOrderID(string ClassID)
        {
            Database db = new Database();
            // Gives the largest OrderId in the subtree rooted at ClassID, the section itself
            // included. It uses the same comma-wrapped ParentPath match as Read_ChildNum, and the
            // value is returned as text from GetValue.
            string MaxOrderID = db.GetValue(Difference.SelectTop("", "select top 1 [OrderId] From [" + TablePrefix.GetTableName("Category") + "] where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID + " Order by [orderid] desc")).ToString();
            db.Dispose();
            return MaxOrderID;
        }
        /// <summary>
        /// 读取InsideMaxOrderId
        /// </summary>
        /// <returns>string</returns>
        public string Read_MaxInsideOrderId(string ParentID)
        {
            Database db = new Database();
            // Largest InsideOrderId among the direct children of ParentID, returned as text.
            String InsideMaxOrderId = db.GetValue(Difference.SelectTop("", "Select Top 1 [InsideOrderId] From [" + TablePrefix.GetTableName("Category") + "] where [Parentid]=" + ParentID + " order by [InsideOrderId] Desc")).ToString();
            db.Dispose();
            return InsideMaxOrderId;
        }
		/// <summary>
        /// 更新全局OrderID(OrderID>=)
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ClassID"></param>
        public void Update_AllOrderIDAddOne(string OrderID, string ClassID)
        {
            Database db = new Database();
            // Every other section with OrderId at or above OrderID moves down by one. For example,
            // sections at 5, 6 and 7 with OrderID 5 go to 6, 7 and 8, while ClassID keeps its own
            // value.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Orderid]=[orderid]+1 where [orderid]>=" + OrderID + " and [Classid]<>" + ClassID + "");
            db.Dispose();
        }
        /// <summary>
        /// 更新InsideOrderId(InsideOrderId<=)
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ClassID"></param>
        /// <param name="ParentID"></param>
        public void Update_AllInsideOrderIdAddOne(string OrderID, string ClassID, string ParentID)
        {
            Database db = new Database();
            // Adds one to InsideOrderId of the other children of ParentID. The range test uses the
            // global [orderid] column, so OrderID here is a global position, not an InsideOrderId.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [InsideOrderId]=[InsideOrderId]+1 where [orderid]>=" + OrderID + " and [Classid]<>" + ClassID + " and [parentid]=" + ParentID + "");
            db.Dispose();
        }
        /// <summary>
        /// 更新InsideMaxOrderid
        /// </summary>
        /// <param name="InsideMaxOrderId"></param>
        /// <param name="ParentID"></param>
        public void Update_AllInsideMaxOrderId(string InsideMaxOrderId, string ParentID)
        {
            Database db = new Database();
            // Every child of ParentID receives the same InsideMaxOrderId, so the value is stored
            // on each sibling rather than on the parent.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [insideMaxOrderid]=" + InsideMaxOrderId + " where [parentid]=" + ParentID + "");
            db.Dispose();
        }
        /// <summary>
        /// 更新子栏目的数量(Classid)
        /// </summary>
        /// <param name="ChildNum"></param>
        /// <param name="Classid"></param>
        public void Update_ChildNum(string ChildNum, string Classid)
        {
            Database db = new Database();
            // Sets ChildNum to the given value outright, unlike the one-step changes in
            // Update_ChildNumJianOne and Update_ChildNumAddOne.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] Set [Childnum]=" + ChildNum + " where [Classid]=" + Classid + "");
            db.Dispose();
        }
        /// <summary>
        /// 更新子栏目的数量减1
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_ChildNumJianOne(string ClassID)
        {
            Database db = new Database();
            // Lowers ChildNum by one with no lower bound in the SQL, so a section whose ChildNum
            // is 0 ends up with -1.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ChildNum]=[ChildNum]-1 where [Classid]=" + ClassID + "");
            db.Dispose();
        }
        /// <summary>
        /// 更新insideMaxOrderid减1
        /// </summary>
        /// <param name="ParentId"></param>
        public void Update_InsideMaxOrderIdJianOne(string ParentId)
        {
            Database db = new Database();
            // Lowers InsideMaxOrderId on every child of ParentId together, keeping the shared
            // value in step across the siblings.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [insideMaxOrderid]=[insideMaxOrderid]-1 Where [Parentid]=" + ParentId);
            db.Dispose();
        }
        /// <summary>
        /// 更新insideOrderid减1
        /// </summary>
        /// <param name="ParentID"></param>
        /// <param name="MaxOrderID"></param>
        public void Update_InsideOrderidJianOne(string ParentID, string MaxOrderID)
        {
            Database db = new Database();
            // Children of ParentID whose global OrderId is greater than MaxOrderID lose one from
            // InsideOrderId; siblings at or before MaxOrderID keep theirs. For example, with
            // siblings at InsideOrderId 1, 2 and 3 and MaxOrderID at the end of the first one's
            // subtree, the other two become 1 and 2.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [insideOrderid]=[insideOrderid]-1 Where [Parentid]=" + ParentID + " and [Orderid]>" + MaxOrderID + "");
            db.Dispose();
        }
        /// <summary>
        /// 更新insideOrderid加1
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_InsideOrderidAddOne(string ClassID)
        {
            Database db = new Database();
            // Changes only this section's InsideOrderId by one; no sibling is adjusted.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] Set [insideOrderid]=[insideOrderid]+1 Where [classid]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新insideOrderid减1
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_InsideOrderidJianOne(string ClassID)
        {
            Database db = new Database();
            // Counterpart of Update_InsideOrderidAddOne for a single section: same rule, one step
            // down, siblings untouched.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] Set [insideOrderid]=[insideOrderid]-1 Where [classid]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新OrderID
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="MaxOrderID"></param>
        public void Update_OrderIDJian(string Count, string MaxOrderID)
        {
            Database db = new Database();
            // Every section after MaxOrderID moves up by Count. For example, with a three-section
            // subtree ending at OrderId 10 removed, Count '3' turns 11 and 12 into 8 and 9. Count
            // is joined as text and must be numeric.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Orderid]=[Orderid]-" + Count.ToString() + " Where [Orderid]>" + MaxOrderID);
            db.Dispose();
        }
        /// <summary>
        /// 更新OrderID
        /// </summary>
        /// <param name="Count"></param>
        public void Update_OrderIDJianOnClassID(string Count, string ClassID)
        {
            Database db = new Database();
            // Subtracts Count from the OrderId of ClassID and all its descendants, matched by the
            // comma-wrapped ParentPath, so the whole subtree moves earlier in the global order as
            // one block.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] Set [Orderid]=[Orderid]-" + Count + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新OrderID
        /// </summary>
        /// <param name="Count"></param>
        /// <param name="MaxOrderID"></param>
        /// <param name="NotClassID"></param>
        public void Update_OrderIDAdd(string Count, string MaxOrderID, string NotClassID)
        {
            Database db = new Database();
            // Moves every section after MaxOrderID down by Count, except NotClassID and its
            // descendants; the NOT LIKE on the comma-wrapped ParentPath keeps the whole subtree
            // out. For example, with Count '3' and MaxOrderID 10, a section at 11 outside the
            // subtree goes to 14.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Orderid]=[Orderid]+" + Count + " Where [Orderid]>" + MaxOrderID + " and " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " not like '%," + NotClassID + ",%' and [classid]<>" + NotClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新OrderID
        /// </summary>
        /// <param name="Count"></param>
        public void Update_OrderIDAdd(string Count, string ClassID)
        {
            Database db = new Database();
            // Adds Count to the OrderId of ClassID and all its descendants: the block shift that
            // mirrors Update_OrderIDJianOnClassID.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] Set [Orderid]=[Orderid]+" + Count + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新父路径
        /// </summary>
        public void Update_ReplaceParentPathAndOrderID(string ClassID, string ParentPath, string NewClassID, string NewParentPath, string OrderidStr)
        {
            Database db = new Database();
            // For the subtree, replaces ParentPath+','+ClassID with
            // NewParentPath+NewClassID+','+ClassID, so NewParentPath must be empty or end with a
            // comma. It also applies OrderidStr, raw SQL such as '+4' or '-4', to OrderId. For
            // ClassID 8 with ParentPath '1,3', NewParentPath '1,' and NewClassID '5', a child path
            // '1,3,8,12' becomes '1,5,8,12'. The section's own path '1,3' lacks ',8', so only its
            // OrderId changes.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [ParentPath]=replace([ParentPath],'" + ParentPath + "," + ClassID + "','" + NewParentPath + NewClassID + "," + ClassID + "'),[Orderid]=[Orderid]" + OrderidStr + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID);
            db.Dispose();
        }

        /// <summary>
        /// 更新移动数据信息
        /// </summary>
        /// <param name="Depth"></param>
        /// <param name="ParentID"></param>
        /// <param name="InsideOrderid"></param>
        /// <param name="ParentPath"></param>
        /// <param name="ClassID"></param>
        public void Update_MoveMessage(string Depth, string ParentID, string InsideOrderid, string ParentPath, string ClassID)
        {
            Database db = new Database();
            // Writes the moved section's own Depth, ParentId, InsideOrderId and ParentPath;
            // descendants are not touched here. ParentPath is joined inside quotes, the other
            // values as bare numbers.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Depth]=" + Depth + ", [Parentid]=" + ParentID + ",[InsideOrderid]=" + InsideOrderid + ",[ParentPath]='" + ParentPath + "' where [Classid]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新移动时子栏目的深度
        /// </summary>
        /// <param name="newsmovedepth"></param>
        /// <param name="ClassID"></param>
        public void Update_ChildDepth(int newsmovedepth, string ClassID)
        {
            Database db = new Database();
            // Adds a signed depth change to descendants only, not to ClassID itself. The sign is
            // written out: 2 gives '[Depth]=[Depth]+2', -1 gives '[Depth]=[Depth]-1' because a
            // negative int already prints its minus sign, and 0 gives '+0'.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Depth]=[Depth]" + (newsmovedepth >= 0 ? "+" + newsmovedepth.ToString() : newsmovedepth.ToString()) + " where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%'");
            db.Dispose();
        }
        /// <summary>
        /// 更新父栏目的子栏目次数加1
        /// </summary>
        /// <param name="ClassID"></param>
        public void Update_ChildNumAddOne(string ClassID)
        {
            Database db = new Database();
            // Raises ChildNum of one section by one, the counterpart of Update_ChildNumJianOne.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Childnum]=[Childnum]+1 where [classid]=" + ClassID);
            db.Dispose();
        }

        /// <summary>
        /// 取前一个ClassID
        /// </summary>
        public string Read_PaveClassID(string MaxOrderID, string ParentID)
        {
            Database db = new Database();
            // Finds the sibling directly before the given global position: among children of
            // ParentID with a smaller OrderId, the one with the largest. The ID comes back as
            // text.
            string PaveClassID = db.GetValue(Difference.SelectTop("", "Select top 1 [ClassID] From [" + TablePrefix.GetTableName("Category") + "] where [Orderid]<" + MaxOrderID + " and [parentid]=" + ParentID + " Order by [orderid] desc")).ToString();
            db.Dispose();
            return PaveClassID;
        }
        /// <summary>
        /// 取后一个ClassID
        /// </summary>
        public string Read_NextClassID(string MaxOrderID, string ParentID)
        {
            Database db = new Database();
            // Mirror of Read_PaveClassID: the sibling with the smallest OrderId greater than
            // MaxOrderID.
            string NextClassID = db.GetValue(Difference.SelectTop("", "Select top 1 [Classid] From [" + TablePrefix.GetTableName("Category") + "] where [Orderid]>" + MaxOrderID + " and [parentid]=" + ParentID + " Order by [orderid] asc")).ToString();
            db.Dispose();
            return NextClassID;
        }
        /// <summary> 
        /// 读取栏目Read
        /// </summary>
        /// <param name="ClassID">栏目编号</param>
        public Web.Model.Admin.Category Read(String ClassID)
        {
            Web.Model.Admin.Category Model = null;
            Database db = new Database();
            DataTable dt = new DataTable();
            // ClassID is joined as text. When no row matches, Model stays null and null is
            // returned, so callers must test for it.
            dt = db.GetData("SELECT [ClassName],[ModelId],[Property],[Type],[ClassUrl],[ListUrl],[Content],[Summary],[PicUrl],[ClassPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Class_Model],[Parentid],[Depth],[OrderId],[insideorderid],[insidemaxorderid],[Childnum],[ParentPath],[DoMainid],[Hits],[IsPrivileges],[WorkFlowID] FROM [" + TablePrefix.GetTableName("Category") + "] Where [Classid]=" + ClassID);
            db.Dispose();
            if (dt.Rows.Count > 0)
            {
                Model = new Web.Model.Admin.Category();

                // ClassId is copied from the argument, since the query does not select that
                // column.
                Model.ClassId = ClassID;
                Model.ClassName = dt.Rows[0]["ClassName"].ToString();
                Model.ModelId = dt.Rows[0]["ModelId"].ToString();
                Model.Property = dt.Rows[0]["Property"].ToString();
                Model.Type = dt.Rows[0]["Type"].ToString();
                Model.ClassUrl = dt.Rows[0]["ClassUrl"].ToString();
                Model.ListUrl = dt.Rows[0]["ListUrl"].ToString();

                Model.Content = dt.Rows[0]["Content"].ToString();
                Model.Summary = dt.Rows[0]["Summary"].ToString();
                Model.PicUrl = dt.Rows[0]["PicUrl"].ToString();
                Model.ClassPic = dt.Rows[0]["ClassPic"].ToString();
                Model.IsNavi = dt.Rows[0]["IsNavi"].ToString();
                Model.PageTitle = dt.Rows[0]["PageTitle"].ToString();
                Model.PageKeyWord = dt.Rows[0]["PageKeyWord"].ToString();
                Model.PageDescription = dt.Rows[0]["PageDescription"].ToString();
                Model.Index_Tem = dt.Rows[0]["Index_Tem"].ToString();
                Model.List_Tem = dt.Rows[0]["List_Tem"].ToString();
                Model.Content_Tem = dt.Rows[0]["Content_Tem"].ToString();
                Model.Content_Url = dt.Rows[0]["Content_Url"].ToString();
                Model.Class_Model = dt.Rows[0]["Class_Model"].ToString();
                // Names such as 'ParentID' and 'OrderID' differ in case from the selected columns.
                // DataRow lookup by name falls back to a case-insensitive match, so these still
                // resolve.
                Model.ParentId = dt.Rows[0]["ParentID"].ToString();
                Model.Depth = dt.Rows[0]["Depth"].ToString();
                Model.OrderId = dt.Rows[0]["OrderID"].ToString();
                Model.InsideOrderId = dt.Rows[0]["insideorderid"].ToString();
                Model.InsideMaxOrderId = dt.Rows[0]["insidemaxorderid"].ToString();
                Model.ChildNum = dt.Rows[0]["Childnum"].ToString();
                Model.ParentPath = dt.Rows[0]["ParentPath"].ToString();
                Model.DoMainId = dt.Rows[0]["DoMainid"].ToString();
                Model.Hits = dt.Rows[0]["Hits"].ToString();
				Model.IsPrivileges = dt.Rows[0]["IsPrivileges"].ToString();
                Model.WorkFlowID = dt.Rows[0]["WorkFlowID"].ToString();
            }
            dt.Dispose();
            return Model;
        }

        /// <summary>
        /// 列出所有类别
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Category> Category_List(int CacheTime)
        {
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            DataTable dt = new DataTable();
            Base.Cache.Cache cache = new Base.Cache.Cache();
            // GetObject with a null value is used as the lookup, and a hit is returned without
            // touching the database. If the cached object is not a List<Category>, the 'as' cast
            // yields null and null is returned.
            Object objModel = cache.GetObject("Category_List", null, CacheTime);
            if (objModel != null)
            {
                list = objModel as List<Web.Model.Admin.Category>;
            }
            else
            {
                Database db = new Database();
                // On a miss the full tree is read with the shared column list, ordered by OrderId
                // and then ClassID descending, and passed to GetObject under the same key and
                // CacheTime. None of the update methods in this class touch this cache key.
                dt = db.GetData("Select " + DataRowToModelSqlField + " From [" + TablePrefix.GetTableName("Category") + "] Order by [orderid] asc,[ClassID] desc");
                db.Dispose();
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(DataRowToModel(dr));
                }
                dt.Dispose();
                cache.GetObject("Category_List", list, CacheTime);
            }
            return list;
        }
        //读取类别管理列表Type==0
        public List<Web.Model.Admin.Category> Category_ListOnTypeZero(string RoleIDS)
        {
            Database db = new Database();
            // Lists Type 0 sections for which any role in RoleIDS has a
            // Manager_CatagroyPermissions row of Type 0. RoleIDS is joined as an IN list and must
            // be comma-separated numbers. Order is by OrderId only.
            DataTable dt = db.GetData("Select " + DataRowToModelSqlField + " From [" + TablePrefix.GetTableName("Category") + "] Where [Type]=0 and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + ")) Order by [orderid]");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        //读取类别管理列表Type!=2
        public List<Web.Model.Admin.Category> Category_ListOnTypeNo2(string RoleIDS)
        {
            Database db = new Database();
            // Same permission filter as Category_ListOnTypeZero, but keeps every section whose
            // Type is anything other than 2.
            DataTable dt = db.GetData("Select " + DataRowToModelSqlField + " From [" + TablePrefix.GetTableName("Category") + "] Where [Type]<>2 and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + ")) Order by [orderid]");
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
		/// <summary>
        /// 读取栏目Read
        /// </summary>
        /// <param name="OrderID">栏目编号</param>
        public Web.Model.Admin.Category Read_OnOrderID(String OrderID)
        {
            Database db = new Database();
            // OrderID is a global position, not a section number. This returns the section just
            // before it in the global order, with only ClassId and Depth filled, read by column
            // index. Null comes back when nothing lies before it.
            DataTable dt = db.GetData(Difference.SelectTop("", "Select top 1 [ClassId],[Depth] From [" + TablePrefix.GetTableName("Category") + "] where [orderid]<" + OrderID + " order by [orderid] desc"));
            db.Dispose();
            Web.Model.Admin.Category Model = null;
            if (dt.Rows.Count > 0)
            {
                Model = new Web.Model.Admin.Category();
                Model.ClassId = dt.Rows[0][0].ToString();
                Model.Depth = dt.Rows[0][1].ToString();
            }
            return Model;
        }
		/// <summary>
        /// DataRow转化成Model
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>Category</returns>
        private Web.Model.Admin.Category DataRowToModel(DataRow dr)
        {
            // Expects the columns named in DataRowToModelSqlField. Model fields outside that list,
            // such as Content or PageTitle, keep their defaults.
            Web.Model.Admin.Category model = new Web.Model.Admin.Category();
            model.ClassId = dr["ClassId"].ToString();
            model.ParentId = dr["ParentId"].ToString();
            model.IsNavi = dr["IsNavi"].ToString();
            model.Depth = dr["Depth"].ToString();
            model.ClassName = dr["ClassName"].ToString();
            model.Type = dr["Type"].ToString();
            model.ModelId = dr["ModelId"].ToString();
            model.InsideOrderId = dr["InsideOrderId"].ToString();
            model.InsideMaxOrderId = dr["InsideMaxOrderId"].ToString();
            model.ChildNum = dr["ChildNum"].ToString();
            model.Hits = dr["Hits"].ToString();
            model.Index_Tem = dr["Index_Tem"].ToString();
            model.List_Tem = dr["List_Tem"].ToString();
            model.ClassUrl = dr["ClassUrl"].ToString();
            model.ListUrl = dr["ListUrl"].ToString();
            model.ParentPath = dr["ParentPath"].ToString();
            model.DoMainId = dr["DoMainId"].ToString();
            model.Content_Url = dr["Content_Url"].ToString();
            model.Content_Tem = dr["Content_Tem"].ToString();
            model.OrderId = dr["OrderId"].ToString();
            model.Class_Model = dr["Class_Model"].ToString();
            model.IsPrivileges = dr["IsPrivileges"].ToString();
            model.WorkFlowID = dr["WorkFlowID"].ToString();
            return model;
        }
        /// <summary>
        /// Column list shared by the queries that feed DataRowToModel. The two must stay in step: a
        /// name read there but missing here makes the DataRow indexer throw ArgumentException.
        /// </summary>
        private string DataRowToModelSqlField = "[ClassId],[ParentId],[IsNavi],[Depth],[ClassName],[Type],[ModelId],[insideorderid],[insidemaxorderid],[childnum],[Hits],[Index_Tem],[List_Tem],[ClassUrl],[ListUrl],[ParentPath],[DoMainID],[Content_Url],[Content_Tem],[OrderId],[Class_Model],[IsPrivileges],[WorkFlowID]";
        /// <summary>
        /// 写入栏目信息
        /// </summary>
        public void Insert(ref Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, String SqlFieldName, String SqlFieldValue)
        {
            Database db = new Database();
            // The 29 fixed parameters are inserted at the front of the caller's list, which is
            // changed in place. Any parameters already in ps serve the extra columns in
            // SqlFieldName and SqlFieldValue. Both strings are appended right after the fixed
            // names and values, so each must be empty or start with a comma, like ',[Extra]' and
            // ',@Extra'.
            ps.Insert(0, db.CreateParameter("@ClassName", CategoryModel.ClassName, DbType.String));
            ps.Insert(1, db.CreateParameter("@ModelId", CategoryModel.ModelId, DbType.Int32));
            ps.Insert(2, db.CreateParameter("@Property", CategoryModel.Property, DbType.String));
            ps.Insert(3, db.CreateParameter("@ChildNum", CategoryModel.ChildNum, DbType.Int32));
            ps.Insert(4, db.CreateParameter("@Depth", CategoryModel.Depth, DbType.Int32));
            ps.Insert(5, db.CreateParameter("@ParentId", CategoryModel.ParentId, DbType.Int32));
            ps.Insert(6, db.CreateParameter("@ParentPath", CategoryModel.ParentPath, DbType.String));
            ps.Insert(7, db.CreateParameter("@OrderId", CategoryModel.OrderId, DbType.Int32));
            ps.Insert(8, db.CreateParameter("@InsideOrderId", CategoryModel.InsideOrderId, DbType.Int32));
            ps.Insert(9, db.CreateParameter("@InsideMaxOrderId", CategoryModel.InsideMaxOrderId, DbType.Int32));
            ps.Insert(10, db.CreateParameter("@Type", CategoryModel.Type, DbType.Int32));
            ps.Insert(11, db.CreateParameter("@ClassUrl", CategoryModel.ClassUrl, DbType.String));
            ps.Insert(12, db.CreateParameter("@ListUrl", CategoryModel.ListUrl, DbType.String));
            ps.Insert(13, db.CreateParameter("@Content", CategoryModel.Content, DbType.String));
            ps.Insert(14, db.CreateParameter("@Summary", CategoryModel.Summary, DbType.String));
            ps.Insert(15, db.CreateParameter("@PicUrl", CategoryModel.PicUrl, DbType.String));
            ps.Insert(16, db.CreateParameter("@ClassPic", CategoryModel.ClassPic, DbType.String));
            ps.Insert(17, db.CreateParameter("@IsNavi", CategoryModel.IsNavi, DbType.Int32));
            ps.Insert(18, db.CreateParameter("@PageTitle", CategoryModel.PageTitle, DbType.String));
            ps.Insert(19, db.CreateParameter("@PageKeyWord", CategoryModel.PageKeyWord, DbType.String));
            ps.Insert(20, db.CreateParameter("@PageDescription", CategoryModel.PageDescription, DbType.String));
            ps.Insert(21, db.CreateParameter("@Index_Tem", CategoryModel.Index_Tem, DbType.String));
            ps.Insert(22, db.CreateParameter("@List_Tem", CategoryModel.List_Tem, DbType.String));
            ps.Insert(23, db.CreateParameter("@Content_Tem", CategoryModel.Content_Tem, DbType.String));
            ps.Insert(24, db.CreateParameter("@Content_Url", CategoryModel.Content_Url, DbType.String));
            ps.Insert(25, db.CreateParameter("@Class_Model", CategoryModel.Class_Model, DbType.String));
            ps.Insert(26, db.CreateParameter("@DoMainId", CategoryModel.DoMainId, DbType.Int32));
            // IsPrivileges and WorkFlowID go through fun.IsZero before being bound as Int32.
            ps.Insert(27, db.CreateParameter("@IsPrivileges", fun.IsZero(CategoryModel.IsPrivileges), DbType.Int32));
            ps.Insert(28, db.CreateParameter("@WorkFlowID", fun.IsZero(CategoryModel.WorkFlowID), DbType.Int32));
            String SqlStr = "INSERT INTO [" + TablePrefix.GetTableName("Category") + "]([ClassName],[ModelId],[Property],[ChildNum],[Depth],[ParentId],[ParentPath],[OrderId],[InsideOrderId],[InsideMaxOrderId],[Type],[ClassUrl],[ListUrl],[Content],[Summary],[PicUrl],[ClassPic],[IsNavi],[PageTitle],[PageKeyWord],[PageDescription],[Index_Tem],[List_Tem],[Content_Tem],[Content_Url],[Class_Model],[DoMainId],[IsPrivileges],[WorkFlowID]" + SqlFieldName + ") VALUES(@ClassName,@ModelId,@Property,@ChildNum,@Depth,@ParentId,@ParentPath,@OrderId,@InsideOrderId,@InsideMaxOrderId,@Type,@ClassUrl,@ListUrl,@Content,@Summary,@PicUrl,@ClassPic,@IsNavi,@PageTitle,@PageKeyWord,@PageDescription,@Index_Tem,@List_Tem,@Content_Tem,@Content_Url,@Class_Model,@DoMainId,@IsPrivileges,@WorkFlowID" + SqlFieldValue + ")";
            // GetNewID_List runs the insert and returns the new key, which is written back to the
            // model's ClassId for the caller.
            CategoryModel.ClassId = db.GetNewID_List(SqlStr, ps).ToString();
            db.Dispose();
        }
        /// <summary>
        /// 更新栏目信息
        /// </summary>
        public int Update(Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, String SqlFieldName, Boolean IsOperate)
        {
            Database db = new Database();
            // Nineteen fixed parameters go to the front of ps, changing the caller's list.
            // SqlFieldName adds further assignments and must be empty or start with a comma, like
            // ',[Extra]=@Extra'.
            ps.Insert(0, db.CreateParameter("@ClassName", CategoryModel.ClassName, DbType.String));
            ps.Insert(1, db.CreateParameter("@Property", CategoryModel.Property, DbType.String));
            ps.Insert(2, db.CreateParameter("@ClassUrl", CategoryModel.ClassUrl, DbType.String));
            ps.Insert(3, db.CreateParameter("@ListUrl", CategoryModel.ListUrl, DbType.String));
            ps.Insert(4, db.CreateParameter("@Content", CategoryModel.Content, DbType.String));
            ps.Insert(5, db.CreateParameter("@Summary", CategoryModel.Summary, DbType.String));
            ps.Insert(6, db.CreateParameter("@PicUrl", CategoryModel.PicUrl, DbType.String));
            ps.Insert(7, db.CreateParameter("@ClassPic", CategoryModel.ClassPic, DbType.String));
            ps.Insert(8, db.CreateParameter("@PageTitle", CategoryModel.PageTitle, DbType.String));
            ps.Insert(9, db.CreateParameter("@PageKeyWord", CategoryModel.PageKeyWord, DbType.String));
            ps.Insert(10, db.CreateParameter("@PageDescription", CategoryModel.PageDescription, DbType.String));
            ps.Insert(11, db.CreateParameter("@Index_Tem", CategoryModel.Index_Tem, DbType.String));
            ps.Insert(12, db.CreateParameter("@List_Tem", CategoryModel.List_Tem, DbType.String));
            ps.Insert(13, db.CreateParameter("@Content_Tem", CategoryModel.Content_Tem, DbType.String));
            ps.Insert(14, db.CreateParameter("@Content_Url", CategoryModel.Content_Url, DbType.String));
            ps.Insert(15, db.CreateParameter("@Class_Model", CategoryModel.Class_Model, DbType.String));
            ps.Insert(16, db.CreateParameter("@DoMainid", CategoryModel.DoMainId, DbType.Int32));
			ps.Insert(17, db.CreateParameter("@IsPrivileges", CategoryModel.IsPrivileges, DbType.Int32));
            ps.Insert(18, db.CreateParameter("@WorkFlowID", CategoryModel.WorkFlowID, DbType.Int32));
            // IsNavi is written only when IsOperate is true, and then as raw text rather than a
            // parameter. ClassId passes through fun.IsZero. Tree columns such as ParentId, Depth,
            // OrderId and Type are never changed here. The return value is the number of rows
            // updated.
            int ret = db.GetRowCount_List("UPDATE [" + TablePrefix.GetTableName("Category") + "] SET [ClassName] =@ClassName,[Property] = @Property,[ClassUrl] = @ClassUrl,[ListUrl] = @ListUrl,[Content] =@Content,[Summary] = @Summary,[PicUrl] = @PicUrl,[ClassPic] = @ClassPic" + (IsOperate ? ",[IsNavi] = " + CategoryModel.IsNavi + "" : "") + ",[PageTitle] = @PageTitle,[PageKeyWord] = @PageKeyWord,[PageDescription] = @PageDescription,[Index_Tem] = @Index_Tem,[List_Tem] = @List_Tem,[Content_Tem] = @Content_Tem,[Content_Url] = @Content_Url,[Class_Model] = @Class_Model,[DoMainid]=@DoMainid,[IsPrivileges]=@IsPrivileges,[WorkFlowID]=@WorkFlowID" + SqlFieldName + " WHERE Classid=" + fun.IsZero(CategoryModel.ClassId) + "", ps);
            db.Dispose();
            return ret;
        }
        /// <summary>
        /// 读取栏目其他点(FieldName)
        /// </summary>
        public DataTable ReadOtherField(string OtherField, string ClassID)
        {
            Database db = new Database();
            // OtherField is a raw column list placed after Select. The DataTable is returned
            // undisposed, so the caller owns it.
            DataTable dt = db.GetData("Select " + OtherField + " From [" + TablePrefix.GetTableName("Category") + "] Where [ClassID]=" + ClassID);
            db.Dispose();
            return dt;
        }
        /// <summary>
        /// 删除栏目所有数据
        /// </summary>
        public int Delete_All(String ClassID)
        {
            Database db = new Database();
            // Deletes the section and every descendant in one statement and returns the number of
            // rows removed. OrderId, InsideOrderId, InsideMaxOrderId and ChildNum of the sections
            // left behind are not adjusted here.
            int ret = db.GetRowCount("Delete From [" + TablePrefix.GetTableName("Category") + "] Where " + Difference.SplitJointString("", "','", "[parentpath]", "','") + " like '%," + ClassID + ",%' or [classid]=" + ClassID);
            db.Dispose();
            return ret;
        }
        /// <summary>
        /// 移动栏目读取数据
        /// </summary>
        /// <param name="Parentid"></param>
        /// <param name="insideorderid"></param>
        public string Read_Move_NextClassID(string Parentid, string insideorderid)
        {
            Database db = new Database();
            // Next sibling under Parentid by InsideOrderId. Read_NextClassID does the same by the
            // global OrderId.
            string OtheClassID = db.GetValue(Difference.SelectTop("", "Select Top 1 [Classid] From [" + TablePrefix.GetTableName("Category") + "] Where [Parentid]=" + Parentid + " and [insideorderid]>" + insideorderid + " order by [insideorderid]")).ToString();
            db.Dispose();
            return OtheClassID;
        }
        /// <summary>
        /// 移动栏目读取数据
        /// </summary>
        /// <param name="Parentid"></param>
        /// <param name="insideorderid"></param>
        public string Read_Move_PaveClassID(string Parentid, string insideorderid)
        {
            Database db = new Database();
            // Previous sibling: the one with the largest InsideOrderId below the given one.
            string OtheClassID = db.GetValue(Difference.SelectTop("", "Select Top 1 [Classid] From [" + TablePrefix.GetTableName("Category") + "] Where [Parentid]=" + Parentid + " and [insideorderid]<" + insideorderid + " order by [insideorderid] desc")).ToString();
            db.Dispose();
            return OtheClassID;
        }
        /// <summary>
        /// 读取栏目Read_OnParentIDonRoleIDSDesc
        /// </summary>
        public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSDesc(string ParentID, string OrderID, string RoleIDS)
        {
            Database db = new Database();
            // Returns at most ten leaf sections (Type 0, ChildNum 0) under ParentID that lie
            // before OrderID in the global order and are permitted to a role in RoleIDS, nearest
            // first.
            DataTable dt = db.GetData(Difference.SelectTop("","Select top 10 " + DataRowToModelSqlField + " From [" + TablePrefix.GetTableName("Category") + "] Where [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [OrderID]<" + OrderID + " and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + "))  order by [orderid] desc"));
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 读取栏目Read_OnParentIDonRoleIDSAsc
        /// </summary>
        public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSAsc(string ParentID, string OrderID, string RoleIDS)
        {
            Database db = new Database();
            // Same filter as Read_OnParentIDonRoleIDSDesc, but for sections after OrderID in
            // ascending order, so again the nearest come first.
            DataTable dt = db.GetData(Difference.SelectTop("","Select top 10 " + DataRowToModelSqlField + " From [" + TablePrefix.GetTableName("Category") + "] Where [ParentID]=" + ParentID + " and [Type]=0 and [ChildNum]=0 and [OrderID]>" + OrderID + " and [Classid] in (Select [Classid] From [" + TablePrefix.GetTableName("Manager_CatagroyPermissions") + "] Where [Type]=0 and [Roleid] in(" + RoleIDS + "))  order by [orderid] asc"));
            db.Dispose();
            List<Web.Model.Admin.Category> list = new List<Web.Model.Admin.Category>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }
        /// <summary>
        /// 读取FieldName
        /// </summary>
        public string Read_FieldValue(string ClassID, string FieldName)
        {
            Database db = new Database();
            // FieldName is placed inside brackets as a column name, and the single value comes
            // back as text.
            String FieldValue = db.GetValue("Select [" + FieldName + "] From [" + TablePrefix.GetTableName("Category") + "] Where [ClassID]=" + ClassID).ToString();
            db.Dispose();
            return FieldValue;
        }
        /// <summary>
        /// 更新FieldName
        /// </summary>
        public int Update_FieldValue(string ClassID, string FieldName, string FieldValue)
        {
            Database db = new Database();
            // FieldValue is joined as raw SQL, so text values need their own quotes, as in
            // "'abc'", while numbers go as '5'. The number of rows updated is returned.
            int ret = db.GetRowCount("Update [" + TablePrefix.GetTableName("Category") + "] set [" + FieldName + "]=" + FieldValue + " Where [ClassID]=" + ClassID);
            db.Dispose();
            return ret;
        }

        /// <summary>
        /// 更新类别Content_Tem
        /// </summary>
        public void Update_Content_Tem(string Content_Tem, string Content_Url, String ClassID)
        {
            Database db = new Database();
            List<DbParameter> ps = new List<DbParameter>();
            ps.Add(db.CreateParameter("@Content_Tem", Content_Tem, DbType.String));
            ps.Add(db.CreateParameter("@Content_Url", Content_Url, DbType.String));
            // Applies the content template and URL to every Type 0 descendant of ClassID. ClassID
            // itself is not matched, because only the comma-wrapped ParentPath is tested. Both
            // values go in as parameters.
            db.GetRowCount_List("Update [" + TablePrefix.GetTableName("Category") + "] Set [Content_Tem]=@Content_Tem,[Content_Url]=@Content_Url Where [Type]=0 and (" + Difference.SplitJointString("", "','", "[ParentPath]", "','") + ") like '%," + ClassID + ",%'", ps);
            db.Dispose();
        }

        /// <summary>
        /// 初始化类别采集Read_Info_Setup
        /// </summary>
        public List<InfoSetupCategory> Read_Info_Setup(string ParentPath, string FieldType)
        {
            Database db = new Database();
            // The left join keeps every section in the ParentPath list, even one without a
            // Sys_Arti_Info_Setup row of Type 0 for this FieldType. For such sections IsAlone and
            // IsExpand become empty strings, since a DBNull converts to empty text. Rows come back
            // from the shallowest depth down.
            DataTable dt = db.GetData("Select a.[ClassID],a.[ClassName],a.[depth],b.[IsAlone],b.[IsExpand] From [" + TablePrefix.GetTableName("Category") + "] as a left join " + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + " as b on (a.[ClassID]=b.[ClassID] and b.[Type]=0 and b.[FieldType]=@FieldType) Where a.[ClassID] in(" + ParentPath + ") order by a.[depth] asc", new DbParameter[] { db.CreateParameter("@FieldType", FieldType, DbType.String) });
            db.Dispose();

            List<InfoSetupCategory> list = new List<InfoSetupCategory>();
            foreach (DataRow dr in dt.Rows)
            {
                InfoSetupCategory Model = new InfoSetupCategory();
                Model.ClassID = dr["ClassID"].ToString();
                Model.ClassName = dr["ClassName"].ToString();
                Model.Depth = dr["depth"].ToString();
                Model.IsAlone = dr["IsAlone"].ToString();
                Model.IsExpand = dr["IsExpand"].ToString();
                list.Add(Model);
            }
            dt.Dispose();
            return list;
        }
		/// <summary>
        /// 更新ModiTypeType0
        /// </summary>
        public void Update_ModiTypeType0(string NewType, string NewModelID, string ClassID)
        {
            Database db = new Database();
            // Changes Type and ModelID only; every URL, template and content field is kept.
            // NewType is written as given.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Type]=" + NewType + ",[ModelID]=" + NewModelID + " Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新ModiTypeType1
        /// </summary>
        public void Update_ModiTypeType1(string NewType, string NewModelID, string ClassID)
        {
            Database db = new Database();
            // Besides Type and ModelID, clears ListUrl, List_Tem, Content_Url, Content_Tem and
            // Class_Model, and keeps ClassUrl, Index_Tem, Content and Summary.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Type]=" + NewType + ",[ModelID]=" + NewModelID + ",[ListUrl]='',[List_Tem]='',[Content_Url]='',[Content_Tem]='',[Class_Model]='' Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新ModiTypeType2
        /// </summary>
        public void Update_ModiTypeType2(string NewType, string NewModelID, string ClassID)
        {
            Database db = new Database();
            // Clears the same fields as Update_ModiTypeType1 plus Content, Summary and Index_Tem.
            // ClassUrl is the only URL column kept.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [Type]=" + NewType + ",[ModelID]=" + NewModelID + ",[Content]='',[Summary]='',[Index_Tem]='',[ListUrl]='',[List_Tem]='',[Content_Url]='',[Content_Tem]='',[Class_Model]='' Where [ClassID]=" + ClassID);
            db.Dispose();
        }
        /// <summary>
        /// 更新类别OrderID、InsideOrderId、InsideMaxOrderId
        /// </summary>
        public void Update_CateOrderMess(string OrderID, string InsideOrderId, string InsideMaxOrderId, string ClassID)
        {
            Database db = new Database();
            // Sets the three order values of one section directly. No other section is shifted, so
            // the values must already fit the sequence around it.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Category") + "] set [OrderID]=" + OrderID + ",[InsideOrderId]=" + InsideOrderId + ",[InsideMaxOrderId]=" + InsideMaxOrderId + " Where [ClassID]=" + ClassID);
            db.Dispose();
        }
    }
}
