/*
 * Manages tagged info records in the prefixed Sys_Arti_Info table. Each record is keyed by
 * FieldType, Title, Type and ClassID and carries a URL, an Orders value and a Num usage count.
 * Callers insert and edit records, look up same-title duplicates, raise or lower Num as a record
 * gains or loses a use, and rename or purge every record of one FieldType. Two queries join
 * Sys_Arti_Info_Setup to the Category or Special tree to find which FieldType values are set up
 * for a node. Each method opens its own Database; ID text passes through FilterIDs before it
 * enters SQL, and rows become models through DataRowToModel.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using Base.DataBase;
using Base.Fun;
using Base.Conn;
using System.Data.SqlTypes;
using Web.Model.Admin.ArtiFun;

namespace Web.DAL.Admin.ArtiFun
{
    public class Info
    {
        #region 添加信息
        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="info">信息实体类</param>
        /// <returns>返回信息实例</returns>
        public Web.Model.Admin.ArtiFun.Info Insert(Web.Model.Admin.ArtiFun.Info info)
        {
            Database db = new Database();
            DbParameter[] para ={
								   db.CreateParameter("@Title",info.Title,DbType.String),
                                   db.CreateParameter("@Url",info.Url,DbType.String), 
                                   
                                   db.CreateParameter("@FieldType",info.FieldType,DbType.String),
                                   db.CreateParameter("@Type",fun.IsZero(info.Type),DbType.Int32),
                                   db.CreateParameter("@ClassID",fun.IsZero(info.ClassID),DbType.Int32)
                               };
            // Only Title, Url, FieldType, Type and ClassID are written, and Orders and Num are
            // left to the table. The value GetNewID returns becomes info.Id, and the same instance
            // is handed back.
            info.Id = db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Sys_Arti_Info") + "]([Title],[Url],[FieldType],[Type],[ClassID])"
                + "VALUES(@Title,@Url,@FieldType,@Type,@ClassID)", para).ToString();
            db.Dispose();
            return info;
        }
        #endregion

        #region 修改信息
        /// <summary>
        /// 修改信息
        /// </summary>
        /// <param name="info">信息实体类</param>
        /// <returns>返回影响行数</returns>
        public int Update(Web.Model.Admin.ArtiFun.Info info)
        {
            Database db = new Database();
            DbParameter[] para ={
								   db.CreateParameter("@Title",info.Title,DbType.String),
                                   db.CreateParameter("@Url",info.Url,DbType.String), 
                                   db.CreateParameter("@id",fun.IsZero(info.Id),DbType.Int32) 
                               };
            // Only Title and Url can change here. FieldType changes through ModiOnFieldType, Num
            // through the SetAdd and SetReduction methods, and Orders through SetOrder.
            int result = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] SET [Title] = @Title,[url]=@Url WHERE [ID]=@id", para);
            db.Dispose();
            return result;
        }
        #endregion
         
        #region 根据字段类型批量删除
        /// <summary>
        /// 根据字段类型批量删除
        /// </summary>
        /// <param name="FieldType">字段类型</param>
        /// <returns>返回影响行数</returns>
        public int DeleteOnFieldType(string FieldType)
        {
            int result = 0;
            Database db = new Database();
            string dataSql="DELETE FROM [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] WHERE [FieldType]=@FieldType";
            DbParameter[] para ={
									 db.CreateParameter("@FieldType",FieldType,DbType.String)
								 };
            // Removes every record whose FieldType matches exactly, whatever its Type or ClassID.
            // It returns how many rows were removed.
            result = db.GetRowCount(dataSql,para);
            db.Dispose();
            return result;
        }
        #endregion

        #region 根据字段类型修改FieldType
        /// <summary>
        /// 修改FieldType
        /// </summary>
        /// <param name="OldFieldType">原字段名</param>
        /// <param name="NewFieldType">新字段名</param>
        /// <returns>返回影响行数</returns>
        public int ModiOnFieldType(string OldFieldType,string NewFieldType)
        {
            int result = 0;
            Database db = new Database();
            // Retags every record of one field type at once, leaving Title, Num and the other
            // columns alone. For example, with OldFieldType "Color" and NewFieldType "Shade", all
            // "Color" rows become "Shade" rows.
            string dataSql = "UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] SET [FieldType]=@NewFieldType WHERE [FieldType]=@OldFieldType";
            DbParameter[] para ={
									 db.CreateParameter("@NewFieldType",NewFieldType,DbType.String),
                                     db.CreateParameter("@OldFieldType",OldFieldType,DbType.String)
								 };
            result = db.GetRowCount(dataSql, para);
            db.Dispose();
            return result;
        }
        #endregion



        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ID">信息ID</param>
        /// <returns>返回影响行数</returns>
        public int Delete(string ID)
        {
            Database db = new Database();
            // The ID text is filtered before it is placed into the format string. For example, "4,
            // 9,x" becomes in(4,9).
            ID = FilterIDs(ID);
            int result = db.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] WHERE [ID] in({0})",ID));
            db.Dispose();
            return result;
        }
        #endregion

        #region 设置排序
        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="Order">排序ID</param>
        /// <param name="ID">信息ID</param>
        /// <returns>返回影响行数</returns>
        public int SetOrder(string Order, string ID)
        {
            Database db = new Database();
            ID = FilterIDs(ID);
            // The ID is compared with "=", so one record is expected. The Order value is passed
            // through fun.IsZero and spliced in as text.
            int result = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] SET [Orders]=" + fun.IsZero(Order) + " WHERE [ID]=" + ID);
            db.Dispose();
            return result;
        }
        #endregion

        #region 获取信息列表ID
        /// <summary>
        /// 获取信息列表ID
        /// </summary>
        /// <param name="info">信息实体类</param>
        /// <returns>返回信息列表</returns>
        public List< Web.Model.Admin.ArtiFun.Info > ReadListID(Web.Model.Admin.ArtiFun.Info info)
        {
            Database db = new Database();

            DbParameter[] para ={
                                    db.CreateParameter("@Title",info.Title,DbType.String),
								    db.CreateParameter("@id",fun.IsZero(info.Id),DbType.Int32),
                                    db.CreateParameter("@Type",fun.IsZero(info.Type),DbType.Int32),
                                    db.CreateParameter("@ClassID",fun.IsZero(info.ClassID),DbType.Int32),
                                    db.CreateParameter("@FieldType",info.FieldType,DbType.String)
                               };
            // Finds other records with the same Title, Type, ClassID and FieldType. Excluding the
            // record's own id means a record that is being saved is not counted as its own
            // duplicate.
            DataTable dt = db.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID] From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [Title]=@Title and [id]<>@id and [Type]=@Type and [ClassID]=@ClassID and [FieldType]=@FieldType",para);
            
            db.Dispose();
            // The result stays null, not an empty list, when nothing matches. Callers must check
            // for null before using it.
            List<Web.Model.Admin.ArtiFun.Info> List=null;
            if (dt.Rows.Count > 0)
            {
                List =new List<Web.Model.Admin.ArtiFun.Info>();
                foreach (DataRow dr in dt.Rows)
                {
                    List.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return List;
        }
        #endregion

        #region 设置引用数
        /// <summary>
        /// 设置引用数
        /// </summary>
        /// <param name="FieldType">字段类型</param>
        /// <param name="Title">标题</param>
        /// <returns>返回影响行数</returns>
        public int SetAddNum(string FieldType,string Title)
        {
            Database db = new Database();
            // Adds one to Num on every row with this FieldType and Title, across all Types and
            // ClassIDs. It returns how many rows changed.
            string dataSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]+1 Where [FieldType]=@FieldType and [Title]=@Title";
            DbParameter[] para ={
                                    db.CreateParameter("@FieldType", FieldType, DbType.String),
                                    db.CreateParameter("@Title", Title, DbType.String)
                                 };
            int result = db.GetRowCount(dataSql, para);
            db.Dispose();
            return result;
        }
        #endregion

        #region 设置引用数
        /// <summary>
        /// 设置引用数
        /// </summary>
        /// <param name="FieldType">字段类型</param>
        /// <param name="ID">ID</param>
        /// <returns>返回影响行数</returns>
        public int SetAddNumOnID(string FieldType, string ID)
        {
            Database db = new Database();
            ID = FilterIDs(ID);
            // Both conditions must hold, so a listed ID whose FieldType differs is left unchanged.
            // For example, with ID "3,5" and FieldType "Tag", only rows 3 and 5 that are tagged
            // "Tag" go up by one.
            string dataSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]+1 Where [FieldType]=@FieldType and [ID] in(" + ID + ")";
            DbParameter[] para ={
                                    db.CreateParameter("@FieldType", FieldType, DbType.String)
                                 };
            int result = db.GetRowCount(dataSql, para);
            db.Dispose();
            return result;
        }
        #endregion

        #region 设置引用数
        /// <summary>
        /// 设置引用数
        /// </summary>
        /// <param name="FieldType">字段类型</param>
        /// <param name="Title">标题</param>
        /// <returns>返回影响行数</returns>
        public int SetReductionNum(string FieldType, string Title)
        {
            Database db = new Database();
            // The Num>0 condition keeps this statement from taking Num below zero. A row at 1
            // drops to 0; a second call matches no row and returns 0.
            string dataSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]-1 Where [Num]>0 and [FieldType]=@FieldType and [Title]=@Title";
            DbParameter[] para ={
                                    db.CreateParameter("@FieldType", FieldType, DbType.String),
                                    db.CreateParameter("@Title", Title, DbType.String)
                                 };
            int result = db.GetRowCount(dataSql, para);
            db.Dispose();
            return result;
        }
        #endregion

        #region 设置引用数
        /// <summary>
        /// 设置引用数
        /// </summary>
        /// <param name="FieldType">字段类型</param>
        /// <param name="ID">ID</param>
        /// <returns>返回影响行数</returns>
        public int SetReductionNumOnID(string FieldType, string ID)
        {
            Database db = new Database();
            ID = FilterIDs(ID);
            // This is the ID-list form of SetReductionNum, with the same zero floor. FieldType
            // must match as well, as in SetAddNumOnID.
            string dataSql = "Update [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] set [Num]=[Num]-1 Where [Num]>0 and [FieldType]=@FieldType and [ID] in(" + ID + ")";
            DbParameter[] para ={
                                    db.CreateParameter("@FieldType", FieldType, DbType.String)
                                 };
            int result = db.GetRowCount(dataSql, para);
            db.Dispose();
            return result;
        }
        #endregion

        #region 获取信息列表
        /// <summary>
        /// 获取信息列表
        /// </summary>
        /// <param name="info">信息实体类</param>
        /// <returns>信息列表实例</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(Web.Model.Admin.ArtiFun.Info info)
        {
            Database db = new Database();
            DbParameter[] para ={
                                    db.CreateParameter("@Title",info.Title,DbType.String),
								    db.CreateParameter("@Type",fun.IsZero(info.Type),DbType.Int32),
                                    db.CreateParameter("@ClassID",fun.IsZero(info.ClassID),DbType.Int32),
                                    db.CreateParameter("@FieldType",info.FieldType,DbType.String)
                               };
            // Uses the same match as ReadListID but without excluding any id, so it returns every
            // record with this Title, Type, ClassID and FieldType.
            DataTable dt = db.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID] From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [Title]=@Title and [Type]=@Type and [ClassID]=@ClassID and [FieldType]=@FieldType",para);

            db.Dispose();
            // As in ReadListID, the result is null when no row matches.
            List<Web.Model.Admin.ArtiFun.Info> List = null;
            if (dt.Rows.Count > 0)
            {
                List = new List<Web.Model.Admin.ArtiFun.Info>();
                foreach (DataRow dr in dt.Rows)
                {
                    List.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return List;
        }
        #endregion

        #region 获取信息列表
        /// <summary>
        /// 获取信息列表
        /// </summary>
        /// <param name="IDs">信息ID</param>
        /// <returns>返回信息列表</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(string IDs)
        {
            Database db = new Database();
            IDs = FilterIDs(IDs);
            // Unlike the model-based overload, this one returns an empty list when nothing
            // matches. No ORDER BY is given, so rows come in whatever order the database returns.
            DataTable dt = db.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID]  From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [id] in (" + IDs + ")");
            db.Dispose();
            List<Web.Model.Admin.ArtiFun.Info> List = new List<Web.Model.Admin.ArtiFun.Info>();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    List.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return List;
        }
        #endregion

        #region 信息实体类
        /// <summary>
        /// 信息实体类
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns>返回信息实体类</returns>
        public Web.Model.Admin.ArtiFun.Info Read(string ID)
        {
            Database db = new Database();
            ID = FilterIDs(ID);
            // The filtered ID is compared with "=", and only the first returned row is used.
            DataTable dt = db.GetData("Select [Id],[FieldType],[Title],[Url],[Orders],[Num],[Type],[ClassID]  From [" + TablePrefix.GetTableName("Sys_Arti_Info") + "] Where [id]=" + ID);
            db.Dispose();
            // The result is null when no record has this ID.
            Web.Model.Admin.ArtiFun.Info Model = null;
            if (dt.Rows.Count > 0)
            {
                Model = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return Model;
        }
        #endregion

        #region 通过栏目ID查找当前栏目及父栏目有设置的附件类型
        /// <summary>
        /// 通过栏目ID查找当前栏目及父栏目有设置的附件类型
        /// </summary>
        public DataTable Link_ClassOnCategory(string ClassID)
        {
            Database db=new Database();
            ClassID = FilterIDs(ClassID);
            DataTable dt = new DataTable();
            // Returns a ClassID and FieldType pair for each setup row whose category either has
            // this ID or has a ParentPath expression, built from a.[ParentPath] and a comma
            // literal, containing the ID between commas. For ID 7 the pattern is '%,7,%', which
            // matches ",3,7," but not ",17," or ",70,". Setup rows with no matching category get
            // null category columns and fail both tests, so they never appear.
            dt = db.GetData("Select a.[ClassID],b.[FieldType] From [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] as b left join [" + TablePrefix.GetTableName("Category") + "] as a on (a.[ClassId]=b.[ClassID]) Where " + Difference.SplitJointString("", new string[] { "a.[ParentPath]", "','" }) + " like '%," + ClassID + ",%' or a.[classid]=" + ClassID);
            db.Dispose();
            return dt;
        }
        /// <summary>
        /// Works like Link_ClassOnCategory, but walks the Special tree. The setup row's ClassID is
        /// joined to SpecialID, and the result has SpecialID and FieldType columns.
        /// </summary>
        public DataTable Link_ClassOnSpecial(string ClassID)
        {
            Database db = new Database();
            ClassID = FilterIDs(ClassID);
            DataTable dt = new DataTable();
            dt = db.GetData("Select a.[SpecialID],b.[FieldType] From [" + TablePrefix.GetTableName("Sys_Arti_Info_Setup") + "] as b left join [" + TablePrefix.GetTableName("Special") + "] as a on (a.[SpecialID]=b.[ClassID]) Where " + Difference.SplitJointString("", new string[] { "a.[ParentPath]", "','" }) + " like '%," + ClassID + ",%' or a.[SpecialID]=" + ClassID);
            db.Dispose();
            return dt;
        }
        #endregion
        /// <summary>
        /// datarow 转换成 实体类
        /// </summary>
        private Web.Model.Admin.ArtiFun.Info DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.ArtiFun.Info Model = new Web.Model.Admin.ArtiFun.Info();
            // The query selects [Id] while this reads "ID", which works because DataRow name
            // lookup falls back to a case-insensitive match. Every column is kept as a string, and
            // a DBNull value becomes an empty string.
            Model.Id = dr["ID"].ToString();
            Model.FieldType = dr["FieldType"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Url = dr["Url"].ToString();
            Model.Orders = dr["Orders"].ToString();
            Model.Num = dr["Num"].ToString();
            Model.Type = dr["Type"].ToString();
            Model.ClassID = dr["ClassID"].ToString();
            return Model;
        }

        /// <summary>
        /// 只保留逗号分隔的数字ID
        /// </summary>
        private static string FilterIDs(string ids)
        {
            // Same filter as in the attachment data class: entries that do not parse as a long are
            // dropped and the rest are rejoined. For example, "2,a, 5" gives "2,5", and null or
            // empty input gives an empty string.
            List<string> list = new List<string>();
            foreach (string s in (ids ?? "").Split(','))
            {
                long n;
                if (long.TryParse(s.Trim(), out n)) list.Add(n.ToString());
            }
            return string.Join(",", list.ToArray());
        }
    }
}
