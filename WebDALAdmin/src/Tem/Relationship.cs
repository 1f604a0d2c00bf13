/*
 * Reads and writes Tem_Tem_Relationship rows, each tying a list (ListID) to an item by ID. Type 0
 * is a template in Tem_Tem_Tem, Type 1 a Tem_Tem_ListSpread style, and Type 2 a style module. Each
 * row also carries a comma-separated Page field, an IsRead flag and an AddTime. Every method opens
 * its own Database, runs one statement and disposes it, so calls share no state. Links can be
 * refreshed by calling SetIsRead with 1, then Update or Insert (both leave IsRead at 0) for links
 * still wanted, then DeleteIsReadTrue to drop the rest. The CreateListData queries compare a
 * list's CssCreateTime with later modification times to find lists whose stylesheet is out of
 * date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Base.Conn;
using Web.Model.Admin.Tem;
using Base.Fun;
using Base.DataBase;


namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Every id string the methods splice into SQL text goes through IdList first; single values
    /// that stay separate are passed as typed parameters instead.
    /// </summary>
    public class Relationship
    {
        /// <summary>
        /// Normalises a comma-separated id string so only integer text is concatenated into the IN
        /// (...) and = clauses below. For example, " 3, 07,12" becomes "3,7,12".
        /// </summary>
        private static String IdList(String ids)
        {
            // Int32.Parse throws a FormatException for an empty or non-numeric part ("1,,2", "" or
            // "a"). It throws an OverflowException for values outside Int32, so one bad id aborts
            // the whole call before any SQL runs.
            String[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = Int32.Parse(parts[i].Trim()).ToString();
            return String.Join(",", parts);
        }
        //标记检查关系是否过滤
        public void SetIsRead(String listid, String IsRead)
        {
            Database Conn = new Database();
            // Sets the flag on every link of every listed ListID, whatever its Type. IsRead is
            // passed as an Int32 parameter, so a non-numeric value fails when the parameter is
            // converted.
            Conn.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Set [IsRead]=@IsRead Where [ListID] in(" + IdList(listid) + ")", Conn.CreateParameter("@IsRead", IsRead, DbType.Int32));
            Conn.Dispose();
        }

        //删除检查关系后是标记为true的记录
        public void DeleteIsReadTrue(String listid)
        {
            listid = IdList(listid);
            Database Conn = new Database();
            // Removes only links still flagged 1, so rows that Update, Update_IsRead, Update_Page
            // or Insert reset to 0 since the last SetIsRead survive.
            Conn.ExeSql("Delete From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where [ListID] in(" + listid + ") and [IsRead]=1");
            Conn.Dispose();
        }

        //删除记录
        public void Delete(String id, String Type)
        {
            id = IdList(id);
            Database Conn = new Database();
            // Type is required, so passing template ids with Type 1 would delete style links that
            // happen to share those numbers. Ids are only unique within one Type.
            Conn.ExeSql(String.Format(@"Delete From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where [id] in ({0}) and [Type]=@Type", id), Conn.CreateParameter("@Type", Type, DbType.Int32)); 
            Conn.Dispose();
        }

        public void DeleteStyleModule(String StyleModuleID)
        {
            StyleModuleID = IdList(StyleModuleID);
            //删除关系表信息
            Database Conn = new Database();
            // The same id list fills both {0} slots. Type 1 links are removed when their
            // ListSpread belongs to one of the style modules, and Type 2 links when they point at
            // the module directly.
            Conn.ExeSql(String.Format(@"Delete From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where ([id] in (select [id] from [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] where [StyleModuleID] in({0})) and [Type]=1) or ([Type]=2 and [Id] in({0}))", StyleModuleID));
            Conn.Dispose();
        }

        /// <summary>
        /// Matches on the full (ListID, ID, Type) triple, replaces Page and clears IsRead so
        /// DeleteIsReadTrue keeps the row. The returned count is zero when no such link exists.
        /// </summary>
        public Int32 Update(Web.Model.Admin.Tem.Relationship RsModel)
        {
            Database Conn = new Database();
            Int32 s = Conn.GetRowCount("update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] set [IsRead]=0,[Page]=@Page where [ListID]=@ListID and [ID]=@ID and [Type]=@Type", Conn.CreateParameter("@Page", RsModel.Page, DbType.String)
                , Conn.CreateParameter("@ListID", RsModel.ListID, DbType.Int32), Conn.CreateParameter("@ID", RsModel.ID, DbType.Int32), Conn.CreateParameter("@Type", RsModel.Type, DbType.Int32));
            Conn.Dispose();
            return s;
        }

        /// <summary>
        /// Same match as Update but leaves Page untouched, only marking the link as still in use.
        /// </summary>
        public Int32 Update_IsRead(String ListID, String ID, String Type)
        {
            Database Conn = new Database();
            Int32 s = Conn.GetRowCount("update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] set [IsRead]=0 where [ListID]=@ListID and [ID]=@ID and [Type]=@Type", Conn.CreateParameter("@ListID", ListID, DbType.Int32)
                , Conn.CreateParameter("@ID", ID, DbType.Int32), Conn.CreateParameter("@Type", Type, DbType.Int32));
            Conn.Dispose();
            return s;
        }


        /// <summary>
        /// Matches by template ID alone with Type fixed at 0, so every list linked to that template
        /// receives the same Page value.
        /// </summary>
        public Int32 Update_Page(String ID,String Page)
        {
            Database Conn = new Database();
            Int32 s = Conn.GetRowCount("update [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] set [IsRead]=0,[Page]=@Page where [ID]=@ID and [Type]=0", Conn.CreateParameter("@Page", Page, DbType.String), Conn.CreateParameter("@ID", ID, DbType.Int32));
            Conn.Dispose();
            return s;
        }


        /// <summary>
        /// ID is compared with =, so it must hold one id. A list such as "3,4" passes IdList but
        /// does not form a single comparison.
        /// </summary>
        public String Read_Page(String ID)
        {
            ID = IdList(ID);
            Database Conn = new Database();
            String s = Conn.GetValue("Select [Page] From [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where [ID]=" + ID + " and [Type]=0").ToString();
            Conn.Dispose();
            return s;
        }


        /// <summary>
        /// New links always start with IsRead 0. AddTime is later compared with a list's
        /// CssCreateTime, so a link added after the stylesheet was built marks that list as stale.
        /// </summary>
        public void Insert(Web.Model.Admin.Tem.Relationship RsModel)
        {
            Database Conn = new Database();
            // AddTime is sent as a text timestamp (e.g. "2024-01-05 09:30:00" style) under
            // DbType.DateTime, relying on the provider to convert it.
            Conn.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] ([ListID],[ID],[Type],[AddTime],[Page],[IsRead]) VALUES (@ListID,@ID,@Type,@AddTime,@Page,0)", Conn.CreateParameter("@ListID", RsModel.ListID, DbType.Int32)
                , Conn.CreateParameter("@ID", RsModel.ID, DbType.Int32), Conn.CreateParameter("@Type", fun.IsZero(RsModel.Type), DbType.Int32)
                , Conn.CreateParameter("@AddTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime)
                , Conn.CreateParameter("@Page", RsModel.Page, DbType.String));
            Conn.Dispose();
        }

        //关联地图
        public List<RelationshipListModel> ReadList_Class(String ClassID)
        {
            ClassID = IdList(ClassID);
            Database Conn = new Database();
            // Finds template links that cross the class boundary. Here c.ID is a template owned by
            // a list inside the given classes (e, g), but the using list (a, b) lies outside them.
            // Because the WHERE tests c and its subqueries, rows without a link are dropped
            // despite the left joins.
            DataTable Dt = Conn.GetData(String.Format("select g.[title] as ClassName,e.[title] as ListName,d.[Title] as TemName,b.[title] as MbClassName,a.[title] as MbListName from ((((["
                + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id])) left join ["
                + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on (a.[Id]=c.[ListID])) left join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as d on (d.[Id]=c.[ID])) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on (e.[id]=d.[listId])) left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as g on (g.[id]=e.[classid]) where c.[ListID] not in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0})) and c.[Type]=0 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] Where [Listid] in (select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0}))) order by e.[id],d.[id]", ClassID));
            // GetData has already filled a disconnected DataTable, so the connection can be
            // disposed before the rows are read.
            Conn.Dispose();
            List<Web.Model.Admin.Tem.RelationshipListModel> ListModel = new List<Web.Model.Admin.Tem.RelationshipListModel>();
            // The owning side fills ClassName/ListName and the using side fills
            // MbClassName/MbListName. Rows come ordered by owning list, then template.
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.RelationshipListModel M = new Web.Model.Admin.Tem.RelationshipListModel();
                M.ClassName = Dr["ClassName"].ToString();
                M.ListName = Dr["ListName"].ToString();
                M.TemName = Dr["TemName"].ToString();
                M.MbClassName = Dr["MbClassName"].ToString();
                M.MbListName = Dr["MbListName"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }

        //关联地图列表
        public List<RelationshipListModelPr> ReadList_Class_Pe(String ClassID)
        {
            ClassID = IdList(ClassID);
            Database Conn = new Database();
            // Style counterpart of ReadList_Class. It follows Type 1 links to a ListSpread (d),
            // takes CssName from it and StyleName from its style module (f), and keeps only using
            // lists outside the given classes.
            DataTable Dt = Conn.GetData(String.Format("select g.[title] as ClassName,e.[title] as ListName,d.[CssName] as CssName,f.[title] as StyleName,b.[title] as MbClassName,a.[title] as MbListName from ((((([" 
                + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join ["
                + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on d.[Id]=c.[ID]) left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as f on f.[id]=d.[StyleModuleId]) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on e.[Id]=d.[ListId]) left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as g on g.[id]=e.[classid] where c.[ListID] not in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0})) and c.[Type]=1 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] Where [Listid] in (select [id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassId] in({0}))) order by e.[id],d.[id]", ClassID));
            Conn.Dispose();
            List<Web.Model.Admin.Tem.RelationshipListModelPr> ListModel = new List<Web.Model.Admin.Tem.RelationshipListModelPr>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.RelationshipListModelPr M = new Web.Model.Admin.Tem.RelationshipListModelPr();
                M.ClassName = Dr["ClassName"].ToString();
                M.ListName = Dr["ListName"].ToString();
                M.CssName = Dr["CssName"].ToString();
                M.StyleName = Dr["StyleName"].ToString();
                M.MbClassName = Dr["MbClassName"].ToString();
                M.MbListName = Dr["MbListName"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }


        //关联地图
        public List<RelationshipListModel> ReadList_List(String ListID)
        {
            ListID = IdList(ListID);
            Database Conn = new Database();
            // Same cross-boundary search as ReadList_Class but scoped by list ids. A template
            // counts when its own list is in ListID, and the using list must not be in ListID. No
            // class title is selected for the owning side.
            DataTable Dt = Conn.GetData(String.Format("select e.[title] as ListName,d.[Title] as TemName,b.[title] as MbClassName,a.[title] as MbListName from (((["
                + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join ["
                + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as d on d.[Id]=c.[ID]) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on e.[Id]=d.[ListId] where c.[ListID] not in({0}) and c.[Type]=0 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] Where [Listid] in ({0})) order by e.[id],d.[id]", ListID));
            Conn.Dispose();
            List<Web.Model.Admin.Tem.RelationshipListModel> ListModel = new List<Web.Model.Admin.Tem.RelationshipListModel>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.RelationshipListModel M = new Web.Model.Admin.Tem.RelationshipListModel();
                // ClassName is not filled here because the query does not return it.
                M.ListName = Dr["ListName"].ToString();
                M.TemName = Dr["TemName"].ToString();
                M.MbClassName = Dr["MbClassName"].ToString();
                M.MbListName = Dr["MbListName"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }


        //关联地图列表
        public List<RelationshipListModelPr> ReadList_List_Pe(String ListID)
        {
            ListID = IdList(ListID);
            Database Conn = new Database();
            // List-scoped style version: Type 1 links to ListSpread rows owned by the given lists,
            // used by lists outside them.
            DataTable Dt = Conn.GetData(String.Format("select e.[title] as ListName,d.[CssName] as CssName,f.[title] as StyleName,b.[title] as MbClassName,a.[title] as MbListName from (((([" 
                + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join ["
                + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on d.[Id]=c.[ID]) left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as f on f.[id]=d.[StyleModuleId]) left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as e on e.[Id]=d.[ListId] where c.[ListID] not in({0}) and c.[Type]=1 and c.[ID] in(select [id] From [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] Where [Listid] in ({0})) order by e.[id],d.[id]", ListID));
            Conn.Dispose();
            List<Web.Model.Admin.Tem.RelationshipListModelPr> ListModel = new List<Web.Model.Admin.Tem.RelationshipListModelPr>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.RelationshipListModelPr M = new Web.Model.Admin.Tem.RelationshipListModelPr();
                M.ListName = Dr["ListName"].ToString();
                M.CssName = Dr["CssName"].ToString();
                M.StyleName = Dr["StyleName"].ToString();
                M.MbClassName = Dr["MbClassName"].ToString();
                M.MbListName = Dr["MbListName"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }








        //删除模板时生产的
        public List<RelationshipLinkList> TemCreateListData(String TemID)
        {
            // Returns the lists linked to the given templates whose stylesheet must be rebuilt.
            // DISTINCT collapses a list that links several of the templates into one row.
            TemID = IdList(TemID);
            Database Conn = new Database();
            // A list qualifies by the Ntext_IsNull check on its CssCreateTime, or if its
            // CssCreateTime is older than the template's CssModiTime, the link's AddTime, or its
            // class's ModiCssTime when that is set. It also qualifies when that time is older than
            // the newest ModiCssTime among Manager_Page rows named in the link's page field. The
            // SplitJointString pieces build the comma-wrapped LIKE match that ReadPageValue writes
            // literally. Example: CSS built at 10:00 and page edited at 10:05 returns the list.
            DataTable Dt = Conn.GetData(String.Format(@"select distinct a.[id] as ListID from (([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join ["
                + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as d on c.[ID]=d.[Id] where c.[Type]=0 and c.[id] in({0}) and (" + Difference.Ntext_IsNull("", "a.[CssCreateTime]", true)
                    + " or a.[CssCreateTime]<d.[CssModiTime] or a.[CssCreateTime]<c.[AddTime] or (" + Difference.Ntext_IsNull("", "b.[ModiCssTime]", false) + " and a.[CssCreateTime]<b.[ModiCssTime]) or (a.[CssCreateTime]<(SELECT top 1 [ModiCssTime] FROM [" + TablePrefix.GetTableName("Manager_Page") + "] Where " + Difference.SplitJointString("", "','", "c.[page]", "','") + " like " + Difference.SplitJointString("", "'%,'", Difference.ToString("", "ID"), "',%'") + @" order by [ModiCssTime] desc)))", TemID));
            Conn.Dispose();
            List<RelationshipLinkList> ListModel = new List<RelationshipLinkList>();
            foreach (DataRow Dr in Dt.Rows)
            {
                RelationshipLinkList M = new RelationshipLinkList();
                M.ListID = Dr["ListID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }


        //查看模板关联
        public List<RelationshipLinkList> TemViewData(String TemID)
        {
            TemID = IdList(TemID);
            Database Conn = new Database();
            // Lists every list that links any of the given templates, with its class title, and
            // applies no staleness test. A list linking several of the templates appears once,
            // because the filter is an IN subquery.
            DataTable Dt = Conn.GetData(String.Format(@"select b.[title] as ClassName,a.[title] as ListName,a.[id] as ListID from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id]) where a.[id] in(SELECT [listid] from [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where [id] in({0}) and [Type]=0)", TemID));
            Conn.Dispose();
            List<RelationshipLinkList> ListModel = new List<RelationshipLinkList>();
            foreach (DataRow Dr in Dt.Rows)
            {
                RelationshipLinkList M = new RelationshipLinkList();
                M.ClassName = Dr["ClassName"].ToString();
                M.ListName = Dr["ListName"].ToString();
                M.ListID = Dr["ListID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }



        //删除样式时生成的
        public List<RelationshipLinkList> ListSpreadCreateListData(String SpreadID)
        {
            SpreadID = IdList(SpreadID);
            Database Conn = new Database();
            // Style version of TemCreateListData for Type 1 links. It applies the same tests
            // against the ListSpread's CssModiTime, link AddTime and class ModiCssTime, with no
            // Manager_Page check.
            DataTable Dt = Conn.GetData(String.Format(@"select distinct a.[id] as ListID from (([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join ["
                + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on c.[ID]=d.[id] where c.[Type]=1 and c.[id] in({0}) and (" + Difference.Ntext_IsNull("", "a.[CssCreateTime]", true)
                    + " or a.[CssCreateTime]<d.[CssModiTime] or a.[CssCreateTime]<c.[AddTime] or (" + Difference.Ntext_IsNull("", "b.[ModiCssTime]", false) + " and a.[CssCreateTime]<b.[ModiCssTime]))", SpreadID));
            Conn.Dispose();
            List<RelationshipLinkList> ListModel = new List<RelationshipLinkList>();
            foreach (DataRow Dr in Dt.Rows)
            {
                RelationshipLinkList M = new RelationshipLinkList();
                M.ListID = Dr["ListID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }


        //查看模板关联
        public List<RelationshipLinkList> ListSpreadViewData(String SpreadID)
        {
            SpreadID = IdList(SpreadID);
            Database Conn = new Database();
            // Lists every list linking any of the given ListSpread styles through Type 1 rows,
            // without a staleness test.
            DataTable Dt = Conn.GetData(String.Format(@"select b.[title] as ClassName,a.[title] as ListName,a.[id] as ListID from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id]) where a.[id] in(SELECT [listid] from [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where [id] in({0}) and [Type]=1)", SpreadID));
            Conn.Dispose();
            List<RelationshipLinkList> ListModel = new List<RelationshipLinkList>();
            foreach (DataRow Dr in Dt.Rows)
            {
                RelationshipLinkList M = new RelationshipLinkList();
                M.ClassName = Dr["ClassName"].ToString();
                M.ListName = Dr["ListName"].ToString();
                M.ListID = Dr["ListID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }




        //删除整体风格样式时生成的
        public List<RelationshipLinkList> StyleModuleCreateListData(String StyleModuleID)
        {
            StyleModuleID = IdList(StyleModuleID);
            Database Conn = new Database();
            // The join to the style module (e) accepts the module of the linked ListSpread for Type
            // 1 links, or c.id itself for Type 2. The WHERE then keeps Type 1 rows reached through a spread in the set
            // and Type 2 rows whose id is in the set. Staleness is measured against the module's
            // CssModiTime, the link's AddTime and the class's ModiCssTime.
            DataTable Dt = Conn.GetData(String.Format(@"select distinct a.[id] as ListID from ((([" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on a.[Classid]=b.[id]) left join ["
                + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as c on a.[Id]=c.[ListID]) left join [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] as d on c.[ID]=d.[id]) left join [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] as e on (c.[Type]=1 and d.[StyleModuleID]=e.[id]) or (c.[Type]=2 and c.[id]=e.[id]) where ((e.[id] in({0}) and c.[Type]=1) or (c.[Type]=2 and c.[id] in({0}))) and (" + Difference.Ntext_IsNull("", "a.[CssCreateTime]", true)
                    + " or a.[CssCreateTime]<e.[CssModiTime] or a.[CssCreateTime]<c.[AddTime] or (" + Difference.Ntext_IsNull("", "b.[ModiCssTime]", false) + " and a.[CssCreateTime]<b.[ModiCssTime]))", StyleModuleID));
            Conn.Dispose();
            List<RelationshipLinkList> ListModel = new List<RelationshipLinkList>();
            foreach (DataRow Dr in Dt.Rows)
            {
                RelationshipLinkList M = new RelationshipLinkList();
                // DISTINCT in the query means each ListID appears once even if it reaches a module
                // through several spreads.
                M.ListID = Dr["ListID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }

        //查看模板关联
        public List<RelationshipLinkList> StyleModuleViewData(String StyleModuleID)
        {
            StyleModuleID = IdList(StyleModuleID);
            Database Conn = new Database();
            // Same two paths as DeleteStyleModule: Type 1 links through ListSpread rows of the
            // modules, or Type 2 links naming a module directly. The result is the lists those
            // deletions would affect.
            DataTable Dt = Conn.GetData(String.Format(@"select b.[title] as ClassName,a.[title] as ListName,a.[id] as ListID from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as a left join [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as b on (a.[Classid]=b.[id]) where a.[id] in(SELECT [listid] from [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] where ([id] in(select [id] from [" + TablePrefix.GetTableName("Tem_Tem_ListSpread") + "] WHERE [StyleModuleID] in({0})) and [Type]=1) or ([Type]=2 and [ID] in({0})))", StyleModuleID));
            Conn.Dispose();
            List<RelationshipLinkList> ListModel = new List<RelationshipLinkList>();
            foreach (DataRow Dr in Dt.Rows)
            {
                RelationshipLinkList M = new RelationshipLinkList();
                M.ClassName = Dr["ClassName"].ToString();
                M.ListName = Dr["ListName"].ToString();
                M.ListID = Dr["ListID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }



        //查询内容模型关联的标签长度
        public List<Web.Model.Admin.Tem.Tem> ModelTemList(String ListID)
        {
            ListID = IdList(ListID);
            Database Conn = new Database();
            // ListId is compared with =, so it must be a single id. Each linked template
            // contributes one entry with its title and TemMessage.
            DataTable Dt = Conn.GetData("SELECT b.[title],b.[TemMessage] FROM [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] as a inner join [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] as b on a.[ID]=b.[Id] Where a.ListId=" + ListID + " and Type=0");
            Conn.Dispose();
            List<Web.Model.Admin.Tem.Tem> ListModel = new List<Web.Model.Admin.Tem.Tem>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.Tem M = new Web.Model.Admin.Tem.Tem();
                M.Title = Dr["title"].ToString();
                M.TemMessage = Dr["TemMessage"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }



        //查看页面里包含那些模板
        public List<Web.Model.Admin.Tem.Relationship> ReadPageValue(String PageID)
        {
            PageID = IdList(PageID);
            Database Conn = new Database();
            // Wrapping Page in commas makes the LIKE match whole ids only. For page 3, ",12,3,5,"
            // matches "%,3,%", but ",13," does not. A multi-id input such as "3,5" matches only
            // where those ids appear adjacent in that order.
            DataTable Dt = Conn.GetData("SELECT distinct [ListID] FROM [" + TablePrefix.GetTableName("Tem_Tem_Relationship") + "] Where " + Difference.Ntext_IsNull("", "[Page]", false) + " and (','+[Page]+',') Like '%," + PageID + ",%'");
            Conn.Dispose();
            List<Web.Model.Admin.Tem.Relationship> ListModel = new List<Web.Model.Admin.Tem.Relationship>();
            foreach (DataRow Dr in Dt.Rows)
            {
                Web.Model.Admin.Tem.Relationship M = new Web.Model.Admin.Tem.Relationship();
                // DataRow column lookup ignores case, so "listID" reads the ListID column.
                M.ListID = Dr["listID"].ToString();
                ListModel.Add(M);
            }
            Dt.Dispose();
            return ListModel;
        }



    }
}
