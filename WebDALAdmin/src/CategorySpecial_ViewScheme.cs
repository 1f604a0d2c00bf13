/*
 * Stores one management view per category (Type 0) or topic (Type 1), keyed by Type and ClassID,
 * with a title, a Depth string and a parent. Writes go through parameterized statements. The list
 * query instead builds its WHERE clause from integers parsed by ToIdList and int.Parse and from a
 * quote-doubled Depth, and it joins either the Category or the Special table depending on Type.
 * DataRowToModel maps the rows from both read paths, and every method opens and disposes its own
 * connection.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Web.Model.Admin;
using System.Data.Common;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 管理方案
    /// </summary>
    public class CategorySpecial_ViewScheme
    {
        /// <summary>
        /// 专题删除管理方案,栏目删除管理方案,栏目进行管理方案复制前要,先删除存储的信息
        /// </summary>
        /// <param name="Type">0：栏目 1：专题</param>
        /// <param name="ClassID">栏目ID或专题ID</param>
        public void Delete(string Type, string ClassID)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters ={
            sdb.CreateParameter("@Type",Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",ClassID,DbType.Int32)
            };
            // Every row for the Type and ClassID pair is removed, so an Insert that follows leaves
            // exactly one row for that pair.
            sdb.ExeSql("Delete From [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] Where [Type]=@Type and [ClassID]=@ClassID", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 修改管理方案
        /// </summary>
        /// <param name="vsModel"></param>
        /// <returns>返回影响的行数</returns>
        public int Update(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters ={
			sdb.CreateParameter("@Title",vsModel.Title,DbType.String),
			sdb.CreateParameter("@Depth",vsModel.Depth,DbType.String),
			sdb.CreateParameter("@ParentID",vsModel.ParentID,DbType.Int32),
            sdb.CreateParameter("@Default",vsModel.Default,DbType.Int32),
            sdb.CreateParameter("@Type",vsModel.Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",vsModel.ClassID,DbType.Int32)
			};
            // The WHERE uses only Type and ClassID, so any duplicate rows for a class are all
            // overwritten; a return of 0 means no row matched and nothing was written.
            int i = sdb.GetRowCount("UPDATE [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] SET [Title] = @Title,[Depth] = @Depth,[ParentID] = @ParentID,[Default] = @Default WHERE [Type]=@Type and [ClassID]=@ClassID", parameters);
            sdb.Dispose();
            return i;
        }

        /// <summary>
        /// 添加管理方案
        /// </summary>
        /// <param name="vsModel"></param>
        public void Insert(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters ={
			sdb.CreateParameter("@Type",vsModel.Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",vsModel.ClassID,DbType.Int32),
            sdb.CreateParameter("@Title",vsModel.Title,DbType.String),
			sdb.CreateParameter("@Depth",vsModel.Depth,DbType.String),
			sdb.CreateParameter("@ParentID",vsModel.ParentID,DbType.Int32),
            sdb.CreateParameter("@Default",vsModel.Default,DbType.Int32)
			};
            // No check for an existing row is made, so calling Insert twice for the same Type and
            // ClassID stores two rows, and Read then maps only the first one returned.
            sdb.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "]([Type],[ClassID],[Title],[Depth],[ParentID],[Default])VALUES (@Type,@ClassID,@Title,@Depth,@ParentID,@Default)", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="Type">0：栏目 1：专题</param>
        /// <param name="CateType">栏目 正常0 导航 1 外连 2</param>
        /// <param name="ParentPath">根据父路径查询</param>
        /// <param name="Depth">当Type=0时采用栏目编号Depth作为查询,否则是作为专题ID进行查询</param>
        /// <returns></returns>
        public List<Model.Admin.CategorySpecial_ViewScheme> ReadList(string Type, string CateType, string ParentPath, string Depth)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DataTable dt = new DataTable();
            // Type and CateType are reduced to plain integers and ParentPath to an integer list
            // before they are pasted into the query; any non-numeric part throws FormatException
            // here.
            string cateTypeValue = int.Parse(CateType).ToString();
            string typeValue = int.Parse(Type).ToString();
            string parentList = ToIdList(ParentPath);
            // Depth goes into a quoted LIKE literal, so each single quote is doubled to keep the
            // value inside that literal.
            string depthValue = Depth.Replace("'", "''");
            // Only the exact string "0" takes the category branch; any other Type value, including
            // "1", joins the Special table on SpecialID.
            if (Type.Equals("0"))
            {
                // The join keeps only classes whose category Type equals CateType. The LIKE
                // pattern is wrapped in commas, so Depth "5" matches an item ,5, but not ,15,. The
                // highest ClassIDs come first.
                dt = sdb.GetData("Select" +
                    " a.[Type],a.[ClassID],a.[Title],a.[Depth],a.[ParentID],a.[Default]" +
                    " From [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] as a inner join [" + TablePrefix.GetTableName("Category") +
                    "] as b on (a.[ClassID]=b.[ClassID] and b.[Type]=" + cateTypeValue + ") Where a.[Type]=" + typeValue + " and a.[ParentID] in (" + parentList +
                    ") and " + Base.DataBase.Difference.SplitJointString("", "','", "a.[Depth]", "','") +
                    " Like '%," + depthValue + ",%' Order by a.[ClassID] desc");
            }
            else
            {
                dt = sdb.GetData("Select" +
                    " a.[Type],a.[ClassID],a.[Title],a.[Depth],a.[ParentID],a.[Default]" +
                    " From [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] as a inner join [" + TablePrefix.GetTableName("Special") +
                    "] as b on (a.[ClassID]=b.[SpecialID] and b.[Type]=" + cateTypeValue + ") Where a.[Type]=" + typeValue + " and a.[ParentID] in (" + parentList +
                    ") and " + Base.DataBase.Difference.SplitJointString("", "','", "a.[Depth]", "','") +
                    " Like '%," + depthValue + ",%' Order by a.[ClassID] desc");
            }
            sdb.Dispose();

            List<Model.Admin.CategorySpecial_ViewScheme> List = new List<Model.Admin.CategorySpecial_ViewScheme>();
            foreach (DataRow dr in dt.Rows)
            {
                List.Add(DataRowToModel(dr));
            }
            dt.Dispose();

            return List;
        }

        /// <summary>
        /// 返回管理方案值
        /// </summary>
        /// <param name="Type">0：栏目 1：专题</param>
        /// <param name="ClassID">栏目ID或专题ID</param>
        /// <returns></returns>
        public Model.Admin.CategorySpecial_ViewScheme Read(string Type, string ClassID)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            // Both keys are parsed to int before concatenation; when several rows match, only the
            // first one returned is mapped.
            DataTable dt = sdb.GetData("SELECT [Type],[ClassID],[Title],[Depth],[ParentID],[Default] FROM [" + TablePrefix.GetTableName("CategorySpecial_ViewScheme") + "] Where [Type]=" + int.Parse(Type).ToString() + " and [ClassID]=" + int.Parse(ClassID).ToString());
            sdb.Dispose();
            Model.Admin.CategorySpecial_ViewScheme csvsmodel = null;
            if (dt.Rows.Count > 0)
            {
                csvsmodel = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            // Returns null when the class has no scheme row.
            return csvsmodel;
        }

        /// <summary>
        /// Parses each comma-separated item to int and rejoins them, so "0, 3" becomes "0,3"; an
        /// empty item throws FormatException.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] items = ids.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = int.Parse(items[i].Trim()).ToString();
            }
            return string.Join(",", items);
        }

        private Model.Admin.CategorySpecial_ViewScheme DataRowToModel(DataRow dr)
        {
            Model.Admin.CategorySpecial_ViewScheme csvsmodel = new Model.Admin.CategorySpecial_ViewScheme();
            // Every column is read with ToString, so a DBNull becomes an empty string rather than
            // null.
            csvsmodel.Type = dr["Type"].ToString();
            csvsmodel.ClassID = dr["ClassID"].ToString();
            csvsmodel.Title = dr["Title"].ToString();
            csvsmodel.Depth = dr["Depth"].ToString();
            csvsmodel.ParentID = dr["ParentID"].ToString();
            csvsmodel.Default = dr["Default"].ToString();
            return csvsmodel;
        }
    }
}
