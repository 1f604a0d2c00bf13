/*
 * Manages keyword replacement entries, each pairing a Title with a Url, Target, ReplaceCount,
 * ordering position and IsClose state. The table name is resolved once per instance in the
 * constructor and reused by every query. Plain entries are changed through Insert, Update and the
 * single-field setters. Entries with IsSys set are counted in Num: SetAddNum raises the count,
 * SetDeleteNum lowers it, and DeleteSysNumZero removes system entries whose count has fallen to
 * zero or below. ReadListNotClose returns the rows with IsClose 1 through a cache.
 */
using System;
using Base.Conn;
using System.Data;
using System.Collections.Generic;
using Base.Fun;
using Base.Cache;

namespace Web.DAL.Admin.System
{
    /// <summary>
    /// 关键字替换数据层
    /// </summary>
    public class ContentKeyword
    {
        #region 公共方法

        /// <summary>
        /// Holds the prefixed table name that every query of this instance uses.
        /// </summary>
        private string TableName = "";
        public ContentKeyword()
        {
            TableName = TablePrefix.GetTableName("System_ContentKeyword");
        }

        /// <summary>
        /// 检测关键字是否存在
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string ExistTitle(string Title, string ID)
        {

            // Looks for a row whose Title equals Title but whose ID differs from ID, so the entry
            // being edited does not count as its own duplicate. A found ID is returned as text.
            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Title", Title, global::System.Data.DbType.String),
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)};
            string rstr = Db.GetValue("Select [ID] From [" + TableName + "] Where [Title]=@Title and [ID]<>@ID", parameters).ToString(); Db.Dispose();
            return rstr;
        }
        /// <summary>
        /// 检测关键字是否存在
        /// </summary>
        /// <param name="Title"></param>
        /// <returns></returns>
        public string ExistTitle(string Title)
        {

            // This is the same title check without an exclusion, for an entry that has no ID yet.
            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Title", Title, global::System.Data.DbType.String)};
            string rstr = Db.GetValue("Select [ID] From [" + TableName + "] Where [Title]=@Title", parameters).ToString(); Db.Dispose();
            return rstr;
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="CKModel"></param>
        /// <returns></returns>
        public Model.Admin.System.ContentKeyword Insert(Model.Admin.System.ContentKeyword CKModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Title", CKModel.Title, global::System.Data.DbType.String),
					Db.CreateParameter("@Url", CKModel.Url, global::System.Data.DbType.String),
					Db.CreateParameter("@Target", CKModel.Target, global::System.Data.DbType.String),
					Db.CreateParameter("@ReplaceCount", CKModel.ReplaceCount, global::System.Data.DbType.String),
					Db.CreateParameter("@IsClose", CKModel.IsClose, global::System.Data.DbType.Int32),
					Db.CreateParameter("@IsSys", CKModel.IsSys, global::System.Data.DbType.Int32),
					Db.CreateParameter("@Num", CKModel.Num, global::System.Data.DbType.Int32),
					Db.CreateParameter("@OrderID", CKModel.OrderID, global::System.Data.DbType.Int32),
					Db.CreateParameter("@Type", CKModel.Type, global::System.Data.DbType.Int32)};
            // GetNewID yields the generated key, which is written into CKModel.ID so the caller
            // receives the saved entry with its ID. IsSys and Num are stored as given in the
            // model.
            CKModel.ID = Db.GetNewID("INSERT INTO [" + TableName + "] ([Title],[Url],[Target],[ReplaceCount],[IsClose],[IsSys],[Num],[OrderID],[Type])VALUES (@Title,@Url,@Target,@ReplaceCount,@IsClose,@IsSys,@Num,@OrderID,@Type)", parameters).ToString(); Db.Dispose();
            return CKModel;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="CKModel"></param>
        /// <returns></returns>
        public int Update(Model.Admin.System.ContentKeyword CKModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Title", CKModel.Title, global::System.Data.DbType.String),
					Db.CreateParameter("@Url", CKModel.Url, global::System.Data.DbType.String),
					Db.CreateParameter("@Target", CKModel.Target, global::System.Data.DbType.String),
					Db.CreateParameter("@ReplaceCount", CKModel.ReplaceCount, global::System.Data.DbType.String),
					Db.CreateParameter("@IsClose", CKModel.IsClose, global::System.Data.DbType.Int32),
					Db.CreateParameter("@OrderID", CKModel.OrderID, global::System.Data.DbType.Int32),
					Db.CreateParameter("@Type", CKModel.Type, global::System.Data.DbType.Int32),
					Db.CreateParameter("@ID", CKModel.ID, global::System.Data.DbType.Int32)};
            // IsSys and Num are left out, so editing never resets the usage count that SetAddNum
            // and SetDeleteNum maintain.
            int rint = Db.GetRowCount("UPDATE [" + TableName + "] SET [Title] = @Title,[Url] = @Url,[Target] = @Target,[ReplaceCount] = @ReplaceCount,[IsClose] = @IsClose,[OrderID] = @OrderID,[Type] = @Type WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="IDs"></param>
        /// <returns></returns>
        public int Delete(string IDs)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Every character except digits and commas is stripped before the list is placed
            // inside IN (...). For example, "3, 7;9" becomes "3,79", and null becomes an empty
            // string.
            IDs = global::System.Text.RegularExpressions.Regex.Replace(IDs ?? "", "[^0-9,]", "");
            int rint = Db.GetRowCount("DELETE FROM [" + TableName + "] WHERE [id] in (" + IDs + ")"); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 根据链接删除
        /// </summary>
        /// <param name="Url"></param>
        /// <returns></returns>
        public int DeleteUrl(string Url)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@Url", Url, global::System.Data.DbType.String)};
            // Removes every entry with this Url and returns how many were deleted.
            int rint = Db.GetRowCount("DELETE FROM [" + TableName + "] WHERE [Url]=@Url", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="Url"></param>
        /// <param name="IsClose"></param>
        /// <returns></returns>
        public int UpdateIsClose(string Url, string IsClose)
        {

            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@IsClose", IsClose, global::System.Data.DbType.Int32),
                    Db.CreateParameter("@Url", Url, global::System.Data.DbType.String),
                    Db.CreateParameter("@IsCloseFor", IsClose, global::System.Data.DbType.Int32)
					};
            // Only rows whose IsClose differs from the new value are touched, so the returned
            // count is the number of entries actually switched. The same value is bound under two
            // parameter names for the SET and the test.
            int rint = Db.GetRowCount("UPDATE [" + TableName + "] SET [IsClose] = @IsClose WHERE [Url]=@Url and [IsClose]<>@IsCloseFor", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="OrderID"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int SetOrder(string OrderID, string ID)
        {

            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@OrderID", OrderID, global::System.Data.DbType.Int32),
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)};
            // Sets the ordering position of one entry by ID; ReadListNotClose sorts by OrderID
            // descending.
            int rint = Db.GetRowCount("UPDATE [" + TableName + "] SET [OrderID] = @OrderID WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 设置使用数量
        /// </summary>
        /// <param name="IsSys"></param>
        /// <param name="IsClose"></param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int SetAddNum(string IsSys, string IsClose, string ID)
        {

            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("IsSys", fun.IsZero(IsSys), global::System.Data.DbType.Int32),
					Db.CreateParameter("IsClose", fun.IsZero(IsClose), global::System.Data.DbType.Int32),
					Db.CreateParameter("ID", fun.IsZero(ID), global::System.Data.DbType.Int32)};
            // Each call overwrites IsSys and IsClose and adds 1 to Num. All three values pass
            // through fun.IsZero before binding.
            int rint = Db.GetRowCount("UPDATE [" + TableName + "] SET [IsSys] = @IsSys,[IsClose]=@IsClose,[Num]=[Num]+1 Where [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 设置使用数量
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int SetDeleteNum(string ID)
        {

            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("ID", ID, global::System.Data.DbType.Int32)};
            // Num is lowered by 1 with no floor. DeleteSysNumZero then removes system entries at
            // zero or below.
            int rint = Db.GetRowCount("UPDATE [" + TableName + "] SET [Num]=[Num]-1 Where [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 删除系统数量为0的关键字(自动删除)
        /// </summary>
        public void DeleteSysNumZero()
        {

            Base.Conn.Database Db = new Base.Conn.Database();
            // Only system entries (IsSys 1) are removed; plain entries with Num 0 stay.
            Db.ExeSql("Delete From [" + TableName + "] Where [IsSys]=1 and [Num]<=0");
            Db.Dispose();
        }
        /// <summary>
        /// 读取一个实体
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public Model.Admin.System.ContentKeyword Read(string ID)
        {
            // Returns null when no row has this ID.
            Model.Admin.System.ContentKeyword CKModel = null;
            Database Db = new Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)};
            DataTable rs = Db.GetData("SELECT [ID],[Title],[Url],[Target],[ReplaceCount],[IsClose],[OrderID],[Type],[IsSys],[Num] FROM [" + TableName + "] Where [ID]=@ID", parameters); Db.Dispose();
            if (rs.Rows.Count > 0)
            {
                CKModel = DataRowToModel(rs.Rows[0]);
            }
            rs.Dispose();
            return CKModel;
        }
        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="IsClose"></param>
        /// <returns></returns>
        public int SetClose(string IsClose, string ID)
        {

            Base.Conn.Database Db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters = {
					Db.CreateParameter("@IsClose", IsClose, global::System.Data.DbType.Int32),
					Db.CreateParameter("@ID", ID, global::System.Data.DbType.Int32)
					};
            // Unlike UpdateIsClose, this addresses one entry by ID and writes even when the state
            // is unchanged.
            int rint = Db.GetRowCount("UPDATE [" + TableName + "] SET [IsClose] = @IsClose WHERE [ID]=@ID", parameters); Db.Dispose();
            return rint;
        }
        /// <summary>
        /// 读取列表
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.System.ContentKeyword> ReadListNotClose(int CacheTime)
        {
            List<Model.Admin.System.ContentKeyword> lists = new List<Model.Admin.System.ContentKeyword>();
            Cache Cache = new Cache();
            // Rows come from Cache.getrows under the fixed key ArtiContentKeyWords with CacheTime,
            // rather than straight from the database. Only rows with IsClose 1 are included,
            // ordered by OrderID and then ID, both descending.
            DataTable rs = Cache.getrows("ArtiContentKeyWords", "Select [ID],[Title],[Url],[Target],[ReplaceCount],[Type],[IsClose],[OrderID],[IsSys],[Num] From [" + TableName + "] Where [IsClose]=1 Order By [OrderID] desc,[ID] desc", CacheTime); Cache.Dispose();
            foreach (DataRow rsdr in rs.Rows)
            {
                lists.Add(DataRowToModel(rsdr));
            }
            rs.Dispose();
            return lists;
        }
        #endregion

        #region 私有方法
        private Model.Admin.System.ContentKeyword DataRowToModel(DataRow dr)
        {
            Model.Admin.System.ContentKeyword CKModel = new Model.Admin.System.ContentKeyword();
            CKModel.ID = dr["ID"].ToString();
            CKModel.Title = dr["Title"].ToString();
            CKModel.Url = dr["Url"].ToString();
            // Numeric columns go through fun.IsZero before int.Parse; a value that is still not an
            // integer makes int.Parse throw.
            CKModel.Target = int.Parse(fun.IsZero(dr["Target"].ToString()));
            CKModel.ReplaceCount = int.Parse(fun.IsZero(dr["ReplaceCount"].ToString()));
            CKModel.IsClose = int.Parse(fun.IsZero(dr["IsClose"].ToString()));
            CKModel.OrderID = int.Parse(fun.IsZero(dr["OrderID"].ToString()));
            CKModel.Type = int.Parse(fun.IsZero(dr["Type"].ToString()));
            CKModel.IsSys = int.Parse(fun.IsZero(dr["IsSys"].ToString()));
            CKModel.Num = int.Parse(fun.IsZero(dr["Num"].ToString()));
            return CKModel;
        }
        #endregion
    }
}
