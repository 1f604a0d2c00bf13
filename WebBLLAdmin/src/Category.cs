using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin
{
   public class Category
    {
        /// <summary>
        /// Each Category object builds its own data-layer object. The cached Read_* lookups below
        /// all go through Category_List, so how fresh they are depends on the CacheTime passed, in
        /// seconds.
        /// </summary>
        private Web.DAL.Admin.Category CategoryDAL = new Web.DAL.Admin.Category();

        /// <summary>
        /// 读首栏
        /// </summary>
        /// <param name="ClassIDs">栏目编号集合</param>
        /// <returns>首栏实体</returns>
        public List<Web.Model.Admin.CategorySpecialClassID> ReadNoClassIDList(string ClassIDs)
        {
           // ClassIDs holds several section numbers in one string and is forwarded as is.
           return CategoryDAL.ReadNoClassIDList(ClassIDs);
        }

        /// <summary>
        /// 按用于自动生成标签的附加类型读栏目
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="FieldID">附加字段编号</param>
        /// <returns></returns>
       public List<Web.Model.Admin.Category> ReadCategoryListOnConfig(string Type, string FieldID)
       {
           // FieldID is the number of an extra field. Type is forwarded without checking.
           return CategoryDAL.ReadCategoryListOnConfig(Type, FieldID);
       }

       /// <summary>
       /// 读栏目
       /// </summary>
       /// <param name="DepthNum">栏目深度</param>
       /// <param name="ParentID">父编号</param>
       /// <param name="ClassID">栏目编号</param>
       /// <param name="ClassName">栏目名稱</param>
       /// <param name="InClass">包含栏目</param>
       /// <param name="FieldClassID">选择栏目</param>
       /// <returns>栏目集</returns>
       public List<Web.Model.Admin.Category> ReadCategoryList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
       {
           // All six filters are strings forwarded unchanged. None is parsed or checked here.
           return CategoryDAL.ReadCategoryList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
       }

       /// <summary>
       /// 按条件查出所有栏目
       /// </summary>
       /// <param name="TjSql">条件</param>
       /// <returns>栏目集</returns>
       public List<Web.Model.Admin.Category> ReadAllBasicList(string TjSql)
       {
           // TjSql is condition text handed straight to the data layer. ReadAllBasic below builds
           // one of the form " [ClassID]=42", with a leading space and a bracketed column name.
           return CategoryDAL.ReadAllBasicList(TjSql);
       }

       /// <summary>
       /// 读取栏目表所有栏目，特别是缓存可以使用该方法。
       /// </summary>
       /// <param name="CacheTime">缓存秒数</param>
       /// <returns>栏目集</returns>
       public List<Web.Model.Admin.Category> ReadAllBasicList(int CacheTime)
       {
           // Makes the same data-layer call as Category_List, so the two overloads return the same
           // cached list for a given CacheTime.
           return CategoryDAL.Category_List(CacheTime);
       }

       /// <summary>
       /// 查找栏目
       /// </summary>
       /// <param name="ClassID">栏目编号</param>
       /// <returns>栏目实体</returns>
       public Web.Model.Admin.Category ReadAllBasic(string ClassID)
       {
           // Parsing to long first means only a formatted number is written into the condition
           // text, never the raw input.
           long ClassIDValue;
           // Fails for null, empty, non-numeric or out-of-range input such as
           // "99999999999999999999", and then returns null without a query. Default integer
           // parsing allows surrounding spaces and a leading sign, so " 42 " becomes 42.
           if (!long.TryParse(ClassID, out ClassIDValue))
           {
               return null;
           }
           // For ClassID "42" the condition is " [ClassID]=42". This read is not cached, unlike
           // the Read_* lookups below.
           List<Web.Model.Admin.Category> lc = CategoryDAL.ReadAllBasicList(" [ClassID]=" + ClassIDValue);
           // Only the first match is used. No match gives null, the same result as an unparsable
           // ID.
           if (lc.Count > 0)
           {
               return lc[0];
           }
           return null;
       }

       /// <summary>
       /// 获得栏目表的最大层级深度
       /// </summary>
       /// <returns>栏目最大深度</returns>
       public int GetMaxDepth()
       {
           // Returns the deepest level found in the section table as an int.
           return CategoryDAL.GetMaxDepth();
       }

       /// <summary>
       /// 按父栏目搜索栏目编号
       /// </summary>
       /// <param name="ParentPath">父栏目</param>
       /// <returns>运结果</returns>
       public List<Web.Model.Admin.CategorySpecialClassID> ReadList_Depth(string ParentPath)
       {
           // Returns section numbers under ParentPath, not full section entities.
           return CategoryDAL.ReadList_Depth(ParentPath);
       }

       /// <summary>
       /// 读取栏目URL
       /// </summary>
       /// <param name="ClassId">栏目编号</param>
       /// <param name="CacheTime"></param>
       /// <extends>如果找不到栏目URL，则返回空串</extends>
       /// <returns>栏目URL</returns>
       public string Read_Content_Url(string ClassId, int CacheTime)
        {
            // Loads the whole cached list and scans it in order. ClassId must match exactly
            // because string equality is ordinal and case-sensitive, so " 42" does not match "42".
            List<Web.Model.Admin.Category> list= CategoryDAL.Category_List(CacheTime);
            // Find returns the first match, or null when none matches.
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassId; });
            // An empty string comes back only when no section matches. A matching section returns
            // Content_Url as stored, which may itself be null or empty.
            if (CategoryModel != null)
                return CategoryModel.Content_Url;
            return "";
        }

        /// <summary>
        /// 读栏目名称
        /// </summary>
        /// <param name="ClassId">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>栏目名称</returns>
        public string Read_ClassName(string ClassId, int CacheTime)
        {
            // Each Read_* method calls Category_List and scans again, so reading several fields of
            // one section repeats the lookup.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassId; });
            if (CategoryModel != null)
                return CategoryModel.ClassName;
            return "";
        }

        /// <summary>
        ///  读栏目类型
        /// </summary>
        /// <param name="ClassId">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>栏目类型</returns>
        public string Read_Class_Model(string ClassId, int CacheTime)
        {
            // An empty string means no matching section, not an empty type.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassId; });
            if (CategoryModel != null)
                return CategoryModel.Class_Model;
            return "";
        }

        /// <summary>
        ///  读模型类型
        /// </summary>
        /// <param name="ClassId">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>模型编号</returns>
        public string Read_ModelID(string ClassId, int CacheTime)
        {
            // Returns the model ID stored on the section. An empty string means the section was
            // not found.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassId; });
            if (CategoryModel != null)
                return CategoryModel.ModelId;
            return "";
        }

        /// <summary>
        ///  读栏目是否设置查看与访问权限
        /// </summary>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>是否设置查看与访问权限</returns>
        public string Read_IsPrivileges(string ClassID,int CacheTime)
        {
            // IsPrivileges is returned as a string. An empty string means no matching section, not
            // that no privileges are set.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassID; });
            if (CategoryModel != null)
                return CategoryModel.IsPrivileges;
            return "";
        }

        /// <summary>
        ///  读栏目模板
        /// </summary>
        /// <param name="ClassId">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>栏目模板</returns>
        public string Read_Content_Tem(string ClassId, int CacheTime)
        {
            // Returns the template path stored on the section, or an empty string when the section
            // is not found.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassId; });
            if (CategoryModel != null)
                return CategoryModel.Content_Tem;
            return "";
        }

        /// <summary>
        ///  读父栏目路径
        /// </summary>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>父栏目路径</returns>
        public string Read_ParentPath(string ClassID, int CacheTime)
        {
            // The match is by ClassID, not by path. An empty string means no matching section.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassID; });
            if (CategoryModel != null)
                return CategoryModel.ParentPath;
            return "";
        }

        /// <summary>
        ///  读栏目深度
        /// </summary>
        /// <param name="ClassID">栏目编号</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>栏目深度</returns>
        public string Read_Depth(string ClassID, int CacheTime)
        {
            // Depth comes back as a string. An empty string for a missing section will not parse
            // as an int, so callers that parse it must allow for that.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassID; });
            if (CategoryModel != null)
                return CategoryModel.Depth;
            return "";
        }

        /// <summary>
        /// 读栏目对应的工作流程编码
        /// </summary>
        /// <param name="ClassID">栏目编码</param>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>工作流程编码</returns>
        public string Read_WorkFlowID(string ClassID, int CacheTime)
        {
            // An empty string for a missing section cannot be told apart from a section whose
            // stored WorkFlowID is empty.
            List<Web.Model.Admin.Category> list = CategoryDAL.Category_List(CacheTime);
            Web.Model.Admin.Category CategoryModel = list.Find(delegate(Web.Model.Admin.Category CategoryModel2) { return CategoryModel2.ClassId == ClassID; });
            if (CategoryModel != null)
                return CategoryModel.WorkFlowID;
            return "";
        }

        /// <summary>
        /// 读首栏
        /// </summary>
        /// <param name="RoleIDS"></param>
        /// <returns></returns>
       public List<Web.Model.Admin.Category> Category_ListOnTypeZero(string RoleIDS)
       {
           // RoleIDS is forwarded unchanged. This layer applies no role filtering of its own.
           return CategoryDAL.Category_ListOnTypeZero(RoleIDS);
       }

        /// <summary>
        /// 读栏目
        /// </summary>
        /// <returns>栏目集</returns>
        public List<Web.Model.Admin.Category> Category_ListOnTypeNo2(string RoleIDS)
       {
           // Like Category_ListOnTypeZero, the role list is passed through untouched.
           return CategoryDAL.Category_ListOnTypeNo2(RoleIDS);
       }

        /// <summary>
        /// 根据栏目次序ID返回栏目实体
        /// </summary>
        /// <param name="OrderID">栏目次序ID</param>
        /// <returns>栏目实体</returns>
       public Web.Model.Admin.Category Read_OnOrderID(string OrderID)
       {
           // Looks up by order ID rather than section number. The data layer decides what comes
           // back when nothing matches.
           return CategoryDAL.Read_OnOrderID(OrderID);
       }

       /// <summary>
       /// 更新栏目URL
       /// </summary>
       /// <param name="TjSql">条件</param>
       /// <param name="NewWebDomain">新域名</param>
       /// <param name="OldWebDomain">旧域名</param>
       public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
       {
           // Takes the old domain as well. The two-argument overload below passes only the new
           // domain.
           CategoryDAL.Update_Url(TjSql, NewWebDomain, OldWebDomain);
       }

       /// <summary>
       /// 更新栏目URL
       /// </summary>
       /// <param name="TjSql">条件</param>
       /// <param name="NewWebDomain">新域名</param>
       public void Update_Url(string TjSql, string NewWebDomain)
       {
           // TjSql selects which sections are updated, and it is forwarded as given.
           CategoryDAL.Update_Url(TjSql, NewWebDomain);
       }

       /// <summary>
       /// 清除栏目Content_Url字段里的域名
       /// </summary>
       /// <param name="TjSql">条件</param>
       /// <param name="OldWebDomain">需要替换的域名</param>
       public void Update_UrlReplace(string TjSql, string OldWebDomain)
       {
           // Removes OldWebDomain from Content_Url on the sections that TjSql selects.
           CategoryDAL.Update_UrlReplace(TjSql, OldWebDomain);
       }

       /// <summary>
       /// 按栏目编号更新域名编号
       /// </summary>
       /// <param name="ClassID">栏目编号</param>
       /// <param name="DoMainID">域名编号</param>
       public void Update_DoMainIDOnClassID(string ClassID, string DoMainID)
       {
           // Changes one section. Update_DoMainIDOnDoMainID changes every section carrying the old
           // domain number.
           CategoryDAL.Update_DoMainIDOnClassID(ClassID, DoMainID);
       }

       /// <summary>
       /// 按域名编号更新域名编号
       /// </summary>
       /// <param name="OldDoMainID">原域名编号</param>
       /// <param name="NewDoMainID">新域名编号</param>
       public void Update_DoMainIDOnDoMainID(string OldDoMainID, string NewDoMainID)
       {
           CategoryDAL.Update_DoMainIDOnDoMainID(OldDoMainID, NewDoMainID);
       }

       ///<summary>
       /// 读子栏目数量
       ///</summary>
       ///<param name="ParentID">父编号</param>
       ///<returns>子栏目数量</returns>
       public int ReadOnParentID_ChildNum(string ParentID)
       {
           // Counts by parent ID. Read_ChildNum below takes the section's own ID instead.
           return CategoryDAL.ReadOnParentID_ChildNum(ParentID);
       }

       ///<summary>
       /// 读子栏目数量
       ///</summary>
       ///<param name="ClassID">栏目编号</param>
       ///<returns>子栏目数量</returns>
       public int Read_ChildNum(string ClassID)
       {
           // Returns an int count from the data layer for the section's own ID.
           return CategoryDAL.Read_ChildNum(ClassID);
       }

       /// <summary>
       /// 插入栏目
       /// </summary>
       /// <param name="CategoryModel">栏目实体</param>
       /// <param name="ps">参数</param>
       /// <param name="SqlFieldName">字段名</param>
       /// <param name="SqlFieldValue">字段值</param>
       public void Insert(ref Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, string SqlFieldName, string SqlFieldValue)
       {
           // Because the entity is passed by ref, the caller's variable may point to a different
           // object after the call. The parameter list and field name and value strings are
           // forwarded untouched.
           CategoryDAL.Insert(ref CategoryModel, ps, SqlFieldName, SqlFieldValue);
       }

       ///<summary>
       /// 读最大栏目次序ID
       ///</summary>
       ///<param name="ClassID">栏目编号</param>
       ///<returns>结果</returns>
       public string Read_MaxOrderID(string ClassID)
       {
           // Order IDs are strings at this layer. Callers doing arithmetic on them parse them
           // themselves.
           return CategoryDAL.Read_MaxOrderID(ClassID);
       }

       ///<summary>
       ///读最大同级目录次序ID
       ///</summary>
       ///<param name="ParentID"></param>
       ///<returns></returns>
       public string Read_MaxInsideOrderId(string ParentID)
       {
           // Per sibling group: ParentID picks the group whose highest inside order is read.
           return CategoryDAL.Read_MaxInsideOrderId(ParentID);
       }

       /// <summary>
       /// 按栏目编号修改栏目次序ID，+1
       /// </summary>
       /// <param name="OrderID">栏目次序ID</param>
       /// <param name="ClassID">栏目编号</param>
       public void Update_AllOrderIDAddOne(string OrderID, string ClassID)
       {
           // The ordering methods below each make a separate data-layer call with no transaction
           // here. A sequence such as reading the maximum, shifting, then inserting is not atomic
           // at this layer.
           CategoryDAL.Update_AllOrderIDAddOne(OrderID, ClassID);
       }

       ///<summary>
       /// 按栏目编号修改同级目录次序ID，+1
       ///</summary>
       ///<param name="OrderID">栏目次序ID</param>
       ///<param name="ClassID">栏目编号</param>
       ///<param name="ParentID">父编号</param>
       public void Update_AllInsideOrderIdAddOne(string OrderID, string ClassID, string ParentID)
       {
           // ClassID and ParentID together limit the shift to the siblings of one parent.
           CategoryDAL.Update_AllInsideOrderIdAddOne(OrderID, ClassID, ParentID);
       }

       ///<summary>
       ///按父栏目修改同级目录次序ID，+1
       ///</summary>
       ///<param name="InsideMaxOrderId">同栏目的最大次序</param>
       ///<param name="ParentID">父编号</param>
       public void Update_AllInsideMaxOrderId(string InsideMaxOrderId, string ParentID)
       {
           // InsideMaxOrderId is the sibling group's highest order, passed as a string.
           CategoryDAL.Update_AllInsideMaxOrderId(InsideMaxOrderId, ParentID);
       }

       /// <summary>
       /// 按栏目编号修改子栏目数
       /// </summary>
       /// <param name="ChildNum">子栏目数</param>
       /// <param name="Classid">栏目编号</param>
       public void Update_ChildNum(string ChildNum, string Classid)
       {
           // Sets the child count to the given value. Update_ChildNumJianOne and
           // Update_ChildNumAddOne step it by one instead.
           CategoryDAL.Update_ChildNum(ChildNum, Classid);
       }

       ///<summary>
       /// 按栏目编号修改子栏目数-1
       ///</summary>
       ///<param name="ClassID">栏目编号</param>
       public void Update_ChildNumJianOne(string ClassID)
       {
           // Steps the child count down by one. Nothing here checks that the count is above zero.
           CategoryDAL.Update_ChildNumJianOne(ClassID);
       }

       ///<summary>
       /// 按父栏目修改同栏目的最大次序-1
       ///</summary>
       ///<param name="ParentId">父栏目</param>
       public void Update_InsideMaxOrderIdJianOne(string ParentId)
       {
           // Lowers the stored highest sibling order of a parent by one.
           CategoryDAL.Update_InsideMaxOrderIdJianOne(ParentId);
       }

       ///<summary>
       /// 按父栏目修改父栏目最大次序-1
       ///</summary>
       ///<param name="ParentID">父编号</param>
       ///<param name="MaxOrderID">栏目最大次序ID</param>
       public void Update_InsideOrderidJianOne(string ParentID, string MaxOrderID)
       {
           // Uses the same -1 step as Update_InsideOrderidJianOne below, but is keyed by parent
           // and maximum order instead of one section.
           CategoryDAL.Update_InsideOrderidJianOne(ParentID, MaxOrderID);
       }

       /// <summary>
       /// 按栏目编号修改自己栏目次序+1
       /// </summary>
       /// <param name="ClassID">栏目编号</param>
       public void Update_InsideOrderidAddOne(string ClassID)
       {
           // Moves one section's sibling order up by one. It is paired with
           // Update_InsideOrderidJianOne for the neighbour it swaps with.
           CategoryDAL.Update_InsideOrderidAddOne(ClassID);
       }

       ///<summary>
       /// 按栏目编号修改自己栏目次序-1
       ///</summary>
       ///<param name="ClassID">栏目编号</param>
       public void Update_InsideOrderidJianOne(string ClassID)
       {
           // Counterpart of Update_InsideOrderidAddOne.
           CategoryDAL.Update_InsideOrderidJianOne(ClassID);
       }

       /// <summary>
       /// 大于最大次序ID的修改次序-Count
       /// </summary>
       /// <param name="Count">要减去的数量</param>
       /// <param name="MaxOrderID">栏目最大次序ID</param>
       public void Update_OrderIDJian(string Count, string MaxOrderID)
       {
           // Count is a string such as "3" and is not parsed here. Orders above MaxOrderID drop by
           // that amount.
           CategoryDAL.Update_OrderIDJian(Count, MaxOrderID);
       }

       ///<summary>
       /// 读父栏目编号
       ///</summary>
       ///<param name="MaxOrderID">栏目最大次序ID</param>
       ///<param name="ParentID">父编号</param>
       public string Read_PaveClassID(string MaxOrderID, string ParentID)
       {
          // Returns the section before the one at MaxOrderID under ParentID, as a string ID.
          return CategoryDAL.Read_PaveClassID(MaxOrderID, ParentID);
       }

       /// <summary>
       /// 小于最大次序ID的修改次序+Count
       /// </summary>
       /// <param name="Count">要加上的数量</param>
       /// <param name="MaxOrderID">栏目最大次序ID</param>
       /// <param name="NotClassID">不要的栏目编号</param>
       public void Update_OrderIDAdd(string Count, string MaxOrderID, string NotClassID)
       {
           // NotClassID keeps one section out of the shift, so the section being moved is not
           // shifted with the others.
           CategoryDAL.Update_OrderIDAdd(Count, MaxOrderID, NotClassID);
       }

       ///<summary>
       ///按栏目编号修改次序-Count
       ///</summary>
       ///<param name="Count">要减去的数量</param>
       ///<param name="ClassID">栏目编号</param>
       public void Update_OrderIDJianOnClassID(string Count, string ClassID)
       {
           // Applies the shift to one section by ID rather than to a range of order IDs.
           CategoryDAL.Update_OrderIDJianOnClassID(Count, ClassID);
       }

       ///<summary>
       ///按栏目编号修改次序+Count
       ///</summary>
       ///<param name="Count">要加上的数量</param>
       ///<param name="ClassID">栏目编号</param>
       public void Update_OrderIDAdd(string Count, string ClassID)
       {
           // Adds Count to one section by ID. It shares the name Update_OrderIDAdd with the
           // range-based overload above, which takes three arguments.
           CategoryDAL.Update_OrderIDAdd(Count, ClassID);
       }

       ///<summary>
       ///按栏目编号修改栏目目录,栏目次序字符串
       ///</summary>
       ///<param name="ClassID">栏目编号</param>
       ///<param name="ParentPath">父栏目路径</param>
       ///<param name="NewClassID">新栏目编号</param>
       ///<param name="NewParentPath">新父栏目路径</param>
       ///<param name="OrderidStr">栏目次序字符串</param>
       public void Update_ReplaceParentPathAndOrderID(string ClassID, string ParentPath, string NewClassID, string NewParentPath, string OrderidStr)
       {
           // Replaces ClassID and ParentPath with NewClassID and NewParentPath, and writes
           // OrderidStr, in one call.
           CategoryDAL.Update_ReplaceParentPathAndOrderID(ClassID, ParentPath, NewClassID, NewParentPath, OrderidStr);
       }

       /// <summary>
       /// 按栏目编号更新移动栏目相关信息
       /// </summary>
       /// <param name="Depth">深度</param>
       /// <param name="ParentID">父编号</param>
       /// <param name="InsideOrderid">同级目录次序</param>
       /// <param name="ParentPath">父栏目路径</param>
       /// <param name="ClassID">栏目编码</param>
       public void Update_MoveMessage(string Depth, string ParentID, string InsideOrderid, string ParentPath, string ClassID)
       {
           // Writes depth, parent, sibling order and path together for the moved section only.
           // Child depths change through Update_ChildDepth.
           CategoryDAL.Update_MoveMessage(Depth, ParentID, InsideOrderid, ParentPath, ClassID);
       }

       /// <summary>
       /// 按栏目编号修改子栏目深度值
       /// </summary>
       /// <param name="newsmovedepth">移动的深度值</param>
       /// <param name="ClassID">栏目编码</param>
       public void Update_ChildDepth(int newsmovedepth, string ClassID)
       {
           // Unlike the string counts elsewhere, newsmovedepth is an int.
           CategoryDAL.Update_ChildDepth(newsmovedepth, ClassID);
       }

       ///<summary>
       /// 按栏目编号修改子栏目数-加1
       ///</summary>
       /// <param name="ClassID">栏目编码</param>
       public void Update_ChildNumAddOne(string ClassID)
       {
           // Counterpart of Update_ChildNumJianOne.
           CategoryDAL.Update_ChildNumAddOne(ClassID);
       }

       /// <summary>
       /// 下一栏目编号ID
       /// </summary>
       /// <param name="MaxOrderID"></param>
       /// <param name="ParentID">父栏目编码</param>
       public string Read_NextClassID(string MaxOrderID, string ParentID)
       {
          // Returns the section after the one at MaxOrderID under ParentID.
          return CategoryDAL.Read_NextClassID(MaxOrderID, ParentID);
       }
       
       /// <summary>
       /// 修改栏目
       /// </summary>
       /// <param name="CategoryModel">栏目实体</param>
       /// <param name="ps">参数</param>
       /// <param name="SqlFieldName">字段名</param>
       /// <param name="IsOperate">修改或删除对应附加表数据</param>
       /// <returns>影响行数</returns>
       public bool Update(Web.Model.Admin.Category CategoryModel, List<DbParameter> ps, string SqlFieldName, bool IsOperate)
       {
            // Turns the row count into a bool: any positive count gives true, zero or less gives
            // false. IsOperate also applies the change to the matching attachment-table data.
            return CategoryDAL.Update(CategoryModel, ps, SqlFieldName, IsOperate)>0;
       }

       ///<summary>
       ///读取ls_category表某字段
       ///</summary>
       ///<param name="OtherField">字段</param>
       ///<param name="ClassID">栏目编号</param>
       ///<returns>运行结果</returns>
       public DataTable ReadOtherField(string OtherField, string ClassID)
       {
           // OtherField is a column name forwarded as given. The result is a raw DataTable, not an
           // entity.
           return CategoryDAL.ReadOtherField(OtherField, ClassID);
       }

       /// <summary>
       /// 删除栏目
       /// </summary>
       /// <param name="ClassID">栏目编号</param>
       /// <returns>影响行数</returns>
       public int Delete_All(string ClassID)
       {
           // Returns the data layer's count unchanged.
           return CategoryDAL.Delete_All(ClassID);
       }


       /// <summary>
       ///读取栏目表所有栏目
       /// </summary>
       /// <param name="CacheTime"></param>
       /// <returns>得到所有栏目</returns>
       public List<Web.Model.Admin.Category> Category_List(int CacheTime)
       {
           // Same data-layer call as ReadAllBasicList(int).
           return CategoryDAL.Category_List(CacheTime);
       }

       /// <summary>
       /// 查找栏目
       /// </summary>
       /// <param name="ClassID">栏目编号</param>
       /// <returns>栏目实体</returns>
       public Web.Model.Admin.Category Read(string ClassID)
       {
           // This read is not cached, and ClassID is not parsed here, unlike ReadAllBasic.
           return CategoryDAL.Read(ClassID);
       }

       /// <summary>
       /// 按父栏目编号查找下个栏目编号ClassID.
       /// </summary>
       /// <param name="Parentid">父栏目编号</param>
       /// <param name="insideorderid">同栏目次序</param>
       /// <returns>运结果</returns>
       public string Read_Move_NextClassID(string Parentid, string insideorderid)
       {
           // Finds the next sibling after insideorderid under Parentid.
           return CategoryDAL.Read_Move_NextClassID(Parentid, insideorderid);
       }

       /// <summary>
       /// 按父栏目编号查找上一个栏目编号ClassID.
       /// </summary>
       /// <param name="Parentid">父栏目编号</param>
       /// <param name="insideorderid">同栏目次序</param>
       /// <returns>运结果</returns>
       public string Read_Move_PaveClassID(string Parentid, string insideorderid)
       {
           // Finds the previous sibling, the counterpart of Read_Move_NextClassID.
           return CategoryDAL.Read_Move_PaveClassID(Parentid, insideorderid);
       }

       /// <summary>
       /// 按父栏目编号查找同栏目次序大于当前的栏目编号集合,排序方式倒序
       /// </summary>
       /// <param name="ParentID">父编号</param>
       /// <param name="OrderID">栏目次序ID</param>
       /// <param name="RoleIDS">角色栏目管理权限</param>
       /// <returns>栏目编号集合</returns>
       public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSDesc(string ParentID, string OrderID, string RoleIDS)
       {
           // Covers siblings with a greater order, newest first. RoleIDS limits the result to
           // sections the role may manage.
           return CategoryDAL.Read_OnParentIDonRoleIDSDesc(ParentID, OrderID,RoleIDS);
       }


       /// <summary>
       /// 按栏目编号父栏目编号找小于当前的栏目编号集合,排序方式正序
       /// </summary>
       /// <param name="ParentID">父编号</param>
       /// <param name="OrderID">栏目次序ID</param>
       /// <param name="RoleIDS">角色栏目管理权限</param>
       /// <returns>栏目编号集合</returns>
       public List<Web.Model.Admin.Category> Read_OnParentIDonRoleIDSAsc(string ParentID, string OrderID, string RoleIDS)
       {
           // Covers siblings with a smaller order, in ascending order. It mirrors the descending
           // read above.
           return CategoryDAL.Read_OnParentIDonRoleIDSAsc(ParentID,OrderID,RoleIDS);
       }

       /// <summary>
       /// 得到栏目表某字段的字段值
       /// </summary>
       /// <param name="ClassID">栏目编码</param>
       /// <param name="FieldName">字段名</param>
       /// <returns>得到栏目表某字段的字段值</returns>
       public string Read_FieldValue(string ClassID,string FieldName)
       {
           // FieldName is a column name passed through as given. The value comes back as a string.
           return CategoryDAL.Read_FieldValue(ClassID, FieldName);
       }

       /// <summary>
       /// 更新栏目表某字段的字段值
       /// </summary>
       /// <param name="ClassID">栏目编码</param>
       /// <param name="FieldName">字段名</param>
       /// <param name="FieldValue">字段值</param>
       /// <returns>更新栏目表某字段的字段值</returns>
       public bool Update_FieldValue(string ClassID, string FieldName, string FieldValue)
       {
           // Like Update, turns the row count into a bool, so zero rows gives false.
           return CategoryDAL.Update_FieldValue(ClassID, FieldName, FieldValue)>0;
       }

       /// <summary>
       /// 按栏目ID更新栏目模板
       /// </summary>
       /// <param name="Content_Tem">模板路径</param>
       /// <param name="Content_Url">栏目URL</param>
       /// <param name="ClassID">栏目ID</param>
       public void Update_Content_Tem(string Content_Tem, string Content_Url, string ClassID)
       {
           // Writes the template path and the URL together for one section.
           CategoryDAL.Update_Content_Tem(Content_Tem, Content_Url, ClassID);
       }

       /// <summary>
       /// 获得父栏目里附加字段设置的字段
       /// </summary>
       /// <param name="ParentPath">父栏目</param>
       /// <param name="FieldType">置标</param>
       /// <returns>附加字段设置集合</returns>
       public List<Web.Model.Admin.ArtiFun.InfoSetupCategory> Read_Info_Setup(string ParentPath, string FieldType)
       {
           // Reads the extra-field settings found along ParentPath for this tag.
           return CategoryDAL.Read_Info_Setup(ParentPath, FieldType);
       }

       /// <summary>
       /// 更新栏目，当原来栏目为类别0时
       /// </summary>
       /// <param name="NewType">新栏目类型</param>
       /// <param name="NewModelID">新模型ID</param>
       /// <param name="ClassID">栏目编号</param>
       public void Update_ModiTypeType0(string NewType, string NewModelID, string ClassID)
       {
           // There are three Update_ModiType methods, and the caller picks one by the section's
           // original type (0, 1 or 2). This layer does not check that the choice matches.
           CategoryDAL.Update_ModiTypeType0(NewType, NewModelID, ClassID);
       }

       /// <summary>
       /// 更新栏目
       /// </summary>
       /// <param name="NewType">新栏目类型</param>
       /// <param name="NewModelID">新模型ID</param>
       /// <param name="ClassID">栏目编号</param>
       public void Update_ModiTypeType1(string NewType, string NewModelID, string ClassID)
       {
           // For sections whose original type is 1.
           CategoryDAL.Update_ModiTypeType1(NewType, NewModelID, ClassID);
       }


       /// <summary>
       /// 更新栏目，当原来栏目类型为2时
       /// </summary>
       /// <param name="NewType">新栏目类型</param>
       /// <param name="NewModelID">新模型ID</param>
       /// <param name="ClassID">栏目编号</param>
       public void Update_ModiTypeType2(string NewType, string NewModelID, string ClassID)
       {
           // For sections whose original type is 2.
           CategoryDAL.Update_ModiTypeType2(NewType, NewModelID, ClassID);
       }

       ///<summary>
       /// 按栏目编号修改栏目次序信息
       ///</summary>
       /// <param name="OrderID">栏目次序</param>
       /// <param name="InsideOrderId">同栏目次序</param>
       /// <param name="InsideMaxOrderId">同栏目最大次序</param>
       /// <param name="ClassID">栏目编号</param>
       public void Update_CateOrderMess(string OrderID, string InsideOrderId, string InsideMaxOrderId, string ClassID)
       {
           // Writes all three order values for one section in a single call.
           CategoryDAL.Update_CateOrderMess(OrderID, InsideOrderId, InsideMaxOrderId, ClassID);
       }
    }
}
