/*
 * Business layer for special (topic) records, forwarding almost every call to one
 * DAL.Admin.Special instance created with the object. The wrappers pass arguments unchanged, so
 * condition strings, ids and domain values reach the DAL as the caller built them. A few methods
 * add logic: Update(model), Delete and Update_FieldValue turn the DAL's int result into a bool,
 * and ReadAllBasicList() passes an empty condition. ReadAllBasic parses the id as a long before
 * building a condition for the same DAL list query. Read_Depth and Read_ParentPath each have one
 * overload with CacheTime and one without, routed to matching DAL overloads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Special
    /// </summary>
    public class Special
    {
        /// <summary>
        /// Every method of this class goes through this one field; the class keeps no other state.
        /// </summary>
        private Web.DAL.Admin.Special SpecialDAL = new Web.DAL.Admin.Special();

        /// <summary>
        /// The parameters go to the DAL in the order they are declared: OrderID first, then
        /// SpecialId.
        /// </summary>
        public void SetOrder(string OrderID, string SpecialId)
        {
            SpecialDAL.SetOrder(OrderID, SpecialId);
        }

        /// <summary>
        /// SpecialIDs is passed whole as one string; this layer does not split it.
        /// </summary>
        public List<Web.Model.Admin.CategorySpecialClassID> ReadNoSpecialIDList(string SpecialIDs)
        {
            return SpecialDAL.ReadNoSpecialIDList(SpecialIDs);
        }

        public List<Web.Model.Admin.Special> ReadSpecialListOnConfig(string Type, string FieldID)
        {
            return SpecialDAL.ReadSpecialListOnConfig(Type, FieldID);
        }

        public List<Web.Model.Admin.Special> ReadSpecialList(string DepthNum, string ParentID, string ClassID, string ClassName, string InClass, string FieldClassID)
        {
            return SpecialDAL.ReadSpecialList(DepthNum, ParentID, ClassID, ClassName, InClass, FieldClassID);
        }

        /// <summary>
        /// TjSql is handed to the DAL as is; ReadAllBasic below builds one of the form "
        /// [SpecialID]=12".
        /// </summary>
        public List<Web.Model.Admin.Special> ReadAllBasicList(string TjSql)
        {
            return SpecialDAL.ReadAllBasicList(TjSql);
        }

        public int GetMaxDepth()
        {
            return SpecialDAL.GetMaxDepth();
        }

        public List<Web.Model.Admin.CategorySpecialClassID> ReadList_Depth(string ParentPath)
        {
            return SpecialDAL.ReadList_Depth(ParentPath);
        }

        /// <summary>
        /// CacheTime is passed through untouched; this layer does no caching of its own.
        /// </summary>
        public string Read_Content_Url(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_Content_Url(SpecialId, CacheTime);
        }

        /// <summary>
        /// Read_Depth and Read_ParentPath also exist lower down without CacheTime; those call the
        /// DAL overloads that take only the id.
        /// </summary>
        public string Read_Depth(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_Depth(SpecialId, CacheTime);
        }

        public string Read_WorkFlowID(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_WorkFlowID(SpecialId, CacheTime);
        }

        public string Read_ParentPath(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_ParentPath(SpecialId, CacheTime);
        }

        public string Read_SpecialName(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_SpecialName(SpecialId, CacheTime);
        }

        public string Read_ModelID(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_ModelID(SpecialId, CacheTime);
        }

        public string Read_IsPrivileges(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_IsPrivileges(SpecialId, CacheTime);
        }

        public string Read_Content_Tem(string SpecialId, int CacheTime)
        {
            return SpecialDAL.Read_Content_Tem(SpecialId, CacheTime);
        }

        /// <summary>
        /// Three URL-rewrite entry points share the TjSql condition. This one takes both the new
        /// and old domains, the next takes only the new one, and Update_UrlReplace takes only the
        /// old one.
        /// </summary>
        public void Update_Url(string TjSql, string NewWebDomain, string OldWebDomain)
        {
            SpecialDAL.Update_Url(TjSql, NewWebDomain, OldWebDomain);
        }

        public void Update_Url(string TjSql, string NewWebDomain)
        {
            SpecialDAL.Update_Url(TjSql, NewWebDomain);
        }

        public void Update_UrlReplace(string TjSql, string OldWebDomain)
        {
            SpecialDAL.Update_UrlReplace(TjSql, OldWebDomain);
        }

        public void Update_DoMainID(string SpecialID, string DoMainID)
        {
            SpecialDAL.Update_DoMainID(SpecialID, DoMainID);
        }

        /// <summary>
        /// Both domain ids go to the DAL in old-then-new order.
        /// </summary>
        public void Update_DoMainIDonDoMainID(string OldDoMainID, string NewDoMainID)
        {
            SpecialDAL.Update_DoMainIDonDoMainID(OldDoMainID, NewDoMainID);
        }

        public string Read_Depth(string SpecialID)
        {
            return SpecialDAL.Read_Depth(SpecialID);
        }

        public string Read_ParentPath(string SpecialID)
        {
            return SpecialDAL.Read_ParentPath(SpecialID);
        }

        public void Update_ChildNum(string SpecialID)
        {
            SpecialDAL.Update_ChildNum(SpecialID);
        }

        /// <summary>
        /// The returned model is whatever the DAL returns; this wrapper copies nothing back into
        /// SpecialModel. The ps list and both Sql strings travel with the model unchanged.
        /// </summary>
        public Web.Model.Admin.Special Insert(Web.Model.Admin.Special SpecialModel, List<DbParameter> ps, string SqlFieldName, string SqlFieldValue, bool IsOperate)
        {
            return SpecialDAL.Insert(SpecialModel, ps, SqlFieldName, SqlFieldValue, IsOperate);
        }

        public Web.Model.Admin.Special Read(string SpecialID)
        {
            return SpecialDAL.Read(SpecialID);
        }

        public bool Update(Web.Model.Admin.Special SpecialModel, List<DbParameter> ps, string SqlFieldName, bool IsOperate)
        {
            // The DAL's int becomes a bool: 0 gives false, and 1 or more gives true.
            return SpecialDAL.Update(SpecialModel, ps, SqlFieldName, IsOperate) > 0;
        }

        public bool Delete(string SpecialID)
        {
            // Same rule as Update: only a DAL result above 0 returns true.
            return SpecialDAL.Delete(SpecialID) > 0;
        }

        public DataTable Read_OtherFieldValue(string SpecialID, string OtherField)
        {
            return SpecialDAL.Read_OtherFieldValue(SpecialID, OtherField);
        }

        /// <summary>
        /// The old and new parent paths go to the DAL together with the special id; no path is
        /// built or checked here.
        /// </summary>
        public void Update_AllParentPath(string SpecialId, string OldParentPath, string NewParentPath)
        {
            SpecialDAL.Update_AllParentPath(SpecialId, OldParentPath, NewParentPath);
        }

        /// <summary>
        /// This Update overload returns nothing, unlike the model overload above, which returns a
        /// bool.
        /// </summary>
        public void Update(string SpecialID, string Depth, string Parentid, string ParentPath)
        {
            SpecialDAL.Update(SpecialID, Depth, Parentid, ParentPath);
        }

        /// <summary>
        /// newsmovedepth is an int passed to the DAL unchanged.
        /// </summary>
        public void Update_ChildAllDepth(string SpecialID, int newsmovedepth)
        {
            SpecialDAL.Update_ChildAllDepth(SpecialID, newsmovedepth);
        }

        /// <summary>
        /// dt is passed by ref, so a table the DAL assigns reaches the caller alongside the
        /// returned string.
        /// </summary>
        public string ReadList(int PageSize, bool IsAdmin, string RoleIDS, string ParentID, string ParentName, ref DataTable dt)
        {
            return SpecialDAL.ReadList(PageSize, IsAdmin, RoleIDS, ParentID, ParentName, ref dt);
        }

        public string Read_Special_Model(string SpecialID, int CacheTime)
        {
            return SpecialDAL.Read_Special_Model(SpecialID, CacheTime);
        }

        public string Read_FieldValue(string FieldName, string SpecialID)
        {
            return SpecialDAL.Read_FieldValue(FieldName, SpecialID);
        }

        public bool Update_FieldValue(string FieldName, string FieldValue, string SpecialID)
        {
            // Same bool rule as Update: any result above 0 counts as true.
            return SpecialDAL.Update_FieldValue(FieldName, FieldValue, SpecialID) > 0;
        }

        public List<Web.Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID)
        {
            return SpecialDAL.ReadList_Top10Desc(ParentID, NotSpecialID);
        }

        public List<Web.Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID)
        {
            return SpecialDAL.ReadList_Top10Asc(ParentID, NotSpecialID);
        }

        /// <summary>
        /// The Top10 overloads with RoleIDS call the three-argument DAL versions; the two-argument
        /// ones above call the two-argument versions.
        /// </summary>
        public List<Web.Model.Admin.Special> ReadList_Top10Desc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            return SpecialDAL.ReadList_Top10Desc(ParentID, NotSpecialID, RoleIDS);
        }

        public List<Web.Model.Admin.Special> ReadList_Top10Asc(string ParentID, string NotSpecialID, string RoleIDS)
        {
            return SpecialDAL.ReadList_Top10Asc(ParentID, NotSpecialID, RoleIDS);
        }

        public void Update_AllContentTemUrl(string Content_Tem, string Content_Url, string ClassID)
        {
            SpecialDAL.Update_AllContentTemUrl(Content_Tem, Content_Url, ClassID);
        }

        public List<Web.Model.Admin.ArtiFun.InfoSetupCategory> Read_InfoSetupCategory(string ParentPath, string FieldType)
        {
            return SpecialDAL.Read_InfoSetupCategory(ParentPath, FieldType);
        }

        /// <summary>
        /// 全部专题(不加条件)
        /// </summary>
        public List<Web.Model.Admin.Special> ReadAllBasicList()
        {
            return SpecialDAL.ReadAllBasicList("");
        }

        /// <summary>
        /// 按专题编号读取，编号不是数字或没有时为null
        /// </summary>
        public Web.Model.Admin.Special ReadAllBasic(string SpecialID)
        {
            long SpecialIDValue;
            // long.TryParse with default styles accepts surrounding spaces and a leading sign, so
            // " 007" parses to 7. For "abc" or null it fails, and null is returned before the DAL
            // is called.
            if (!long.TryParse(SpecialID, out SpecialIDValue))
            {
                return null;
            }
            // The parsed number, not the raw string, is appended, so the condition holds only a
            // formatted long: " 007" becomes " [SpecialID]=7".
            List<Web.Model.Admin.Special> list = SpecialDAL.ReadAllBasicList(" [SpecialID]=" + SpecialIDValue);
            // If several rows come back, only the first is returned; an empty list gives null.
            return list.Count > 0 ? list[0] : null;
        }
    }
}
