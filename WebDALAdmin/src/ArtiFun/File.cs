/*
 * Stores and maintains file attachment rows in the prefixed Arti_File table. Each row is tied to a
 * Type, ClassID, ArtiID and fieldId, and carries a URL, name, size, extension, message, a hit
 * counter and an order value. Every public method opens its own Database, runs one statement and
 * disposes it, so calls share no state; SetOrderID is the exception and runs one statement per ID.
 * ID text from callers passes through FilterIDs before it is spliced into SQL, while single model
 * fields go in as typed parameters. Reads build models through DataRowToModel and come back sorted
 * by OrderID then ID, which is the order SetOrderID writes.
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
    public class File
	{
		/// <summary>
		/// 更新已有文件信息
		/// </summary>
		/// <param name="FileModel">文件实体类</param>
		/// <returns>返回影响行数</returns>
        public int Update(Web.Model.Admin.ArtiFun.File FileModel)
        {
            Database db = new Database();
            int result;
            DbParameter[] para ={
								   db.CreateParameter("@FileType",FileModel.FileType,DbType.Int32),
                                   db.CreateParameter("@FileUrl",FileModel.FileUrl,DbType.String),
                                   db.CreateParameter("@FileName",FileModel.FileName,DbType.String), 
                                   db.CreateParameter("@FileSize",FileModel.FileSize,DbType.String), 
                                   db.CreateParameter("@FileExt",FileModel.FileExt,DbType.String),
                                   db.CreateParameter("@FileMess",FileModel.FileMess,DbType.String),
                                   db.CreateParameter("@ID",FileModel.ID,DbType.Int32)
                               };
            // Only the file's own descriptive columns change here. Type, ClassID, ArtiID and
            // fieldId change through UpdateCategory, Hits through SetHits and OrderID through
            // SetOrderID, so this call leaves the link and the counters alone. It returns the
            // number of rows the UPDATE touched.
            result = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_File") + "] SET [FileType] = @FileType ,[FileUrl] = @FileUrl,[FileName] = @FileName,[FileSize] = @FileSize,[FileExt] = @FileExt,[FileMess] = @FileMess WHERE [ID]=@ID", para);
            db.Dispose();
            return result;
        }
        /// <summary>
        /// 更新已有文件的栏目id
        /// </summary>
        public int UpdateCategory(Web.Model.Admin.ArtiFun.File FileModel,string ID)
        {
            Database db = new Database();
            // The list is cut down to numeric entries before use, so an input of "3, 8,x" becomes
            // "3,8" and the WHERE reads in(3,8).
            ID = FilterIDs(ID);
            // ClassID, Type and ArtiID are spliced in as text, so each is also reduced by
            // FilterIDs to its numeric form first. Every listed file is moved to the same link in
            // one statement.
            int result = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_File") + "] SET [ClassID] ="+FilterIDs(FileModel.ClassID)+",[Type]="+FilterIDs(FileModel.Type)+",[ArtiID]="+FilterIDs(FileModel.ArtiID)+" WHERE [id] in("+ID+")");
            db.Dispose();
            return result;
        }
        /// <summary>
        /// 重复附件
        /// </summary>
        public string UpdateCategorySelect(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            string result = "";
            Database db = new Database();
            ID = FilterIDs(ID);
            // Copies one existing row into a new row. The new row keeps the file columns
            // (FileType, FileUrl, FileName, FileSize, FileExt, FileMess) but takes Type, ClassID,
            // ArtiID and fieldId from the model. Hits and OrderID are not in the column list, so
            // they are not copied. The value GetNewID returns comes back as a string.
            result = db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Arti_File") + "]([FileType],[Type],[ClassID],[ArtiID],[fieldId],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess]) Select [FileType],"+FilterIDs(FileModel.Type)+","+FilterIDs(FileModel.ClassID)+","+FilterIDs(FileModel.ArtiID)+","+FilterIDs(FileModel.FieldID)+",[FileUrl],[FileName],[FileSize],[FileExt],[FileMess] From ["+TablePrefix.GetTableName("Arti_File")+"] Where [id]="+ID+"").ToString();
            db.Dispose();
            return result;
        }
		/// <summary>
		/// 添加上传文件到数据库
		/// </summary>
		/// <param name="FileModel">文件实体类</param>
		/// <returns>返回文件实例</returns>
        public Web.Model.Admin.ArtiFun.File Insert(Web.Model.Admin.ArtiFun.File FileModel)
        {
            Database db = new Database();
            DbParameter[] para ={
								   db.CreateParameter("@Type",FileModel.Type,DbType.Int32),
                                   db.CreateParameter("@FileType",FileModel.FileType,DbType.Int32),
                                   db.CreateParameter("@ClassID",FileModel.ClassID,DbType.Int32),
                                   db.CreateParameter("@fieldId",FileModel.FieldID,DbType.Int32),
                                   db.CreateParameter("@ArtiID",FileModel.ArtiID,DbType.Int32),
                                   db.CreateParameter("@FileUrl",FileModel.FileUrl,DbType.String),
                                   db.CreateParameter("@FileName",FileModel.FileName,DbType.String), 
                                   db.CreateParameter("@FileSize",FileModel.FileSize,DbType.String), 
                                   db.CreateParameter("@FileExt",FileModel.FileExt,DbType.String),
                                   db.CreateParameter("@FileMess",FileModel.FileMess,DbType.String)
                               };
            // Hits always starts at 0 for a new upload, and OrderID is left to the table. The
            // value GetNewID returns is stored as the model's ID, and the same model instance is
            // returned.
            FileModel.ID = db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Arti_File") + "]([Type],[FileType],[ClassID],[fieldId],[ArtiID],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess],[Hits]) VALUES (@Type,@FileType,@ClassID,@fieldId,@ArtiID,@FileUrl,@FileName,@FileSize,@FileExt,@FileMess,0)", para).ToString();
            db.Dispose();
            return FileModel;
        }
		/// <summary>
		/// 删除文件信息
		/// </summary>
        /// <param name="Id">文件Id</param>
		/// <returns>返回影响行数</returns>
        public int Del(string Id)
        {
            Database db = new Database();
            // Null or non-numeric input filters to an empty list, and each numeric entry stays as
            // its own ID.
            Id = FilterIDs(Id);
            if (Id.Length == 0)
            {
                db.Dispose();
                return 0;
            }
            int result = db.GetRowCount("Delete From [" + TablePrefix.GetTableName("Arti_File") + "] Where [id] in(" + Id + ")");
            db.Dispose();
            return result;
        }
		/// <summary>
		/// 读取文件
		/// </summary>
		/// <param name="Id">文件ID</param>
		/// <returns>返回文件列表</returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Id)
        {
            List<Web.Model.Admin.ArtiFun.File> List = new List<Web.Model.Admin.ArtiFun.File>();
            Database db = new Database();
            Id = FilterIDs(Id);
            // The choice between the two forms depends on whether fun.pnumeric accepts the
            // filtered text. For example, "5" gives [id]=5 and "5,8" gives [id] in(5,8). Sorting
            // by OrderID then ID keeps the order set by SetOrderID, and ties fall back to ID.
            DataTable dt = db.GetData("Select [Id],[Type],[FileType],[ClassID],[ArtiID],[FieldId],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess],[Hits],[OrderID] From [" + TablePrefix.GetTableName("Arti_File") + "] Where " + (fun.pnumeric(Id) ? "[id]=" + Id : "[id] in(" + Id + ")") + " order by [OrderID],[ID] asc");
            db.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                List.Add(DataRowToModel(dr));
            }
            return List;
        }
		/// <summary>
		/// 读取附件列表
		/// </summary>
		/// <param name="Type">文档类型 0:文章,1:图片,2:附件</param>
        /// <param name="ClassID">文档栏目ID</param>
		/// <param name="ArtiID">文档ID</param>
		/// <param name="FieldId">字段ID</param>
		/// <returns>返回信息列表</returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Type,string ClassID,string ArtiID,string FieldId)
        {
            List<Web.Model.Admin.ArtiFun.File> List = new List<Web.Model.Admin.ArtiFun.File>();
            Database db = new Database();
            DbParameter[] para ={
								   db.CreateParameter("@Type",Type,DbType.Int32),
                                   db.CreateParameter("@ClassID",ClassID,DbType.Int32),
                                   db.CreateParameter("@ArtiID",ArtiID,DbType.Int32), 
                                   db.CreateParameter("@FieldId",FieldId,DbType.Int32)
                               };

            // All four values must match exactly, so this returns the files attached to one field
            // of one document in one category. The order is the same as in the ID-based overload.
            DataTable dt = db.GetData("Select [Id],[Type],[FileType],[ClassID],[ArtiID],[FieldId],[FileUrl],[FileName],[FileSize],[FileExt],[FileMess],[Hits],[OrderID] From [" + TablePrefix.GetTableName("Arti_File") + "] Where [Type]=@Type and [ClassID]=@ClassID and [ArtiID]=@ArtiID and [FieldId]=@FieldId order by [OrderID],[ID] asc", para);
            db.Dispose();
            foreach (DataRow dr in dt.Rows)
            {
                List.Add(DataRowToModel(dr));
            }
            return List;
        }
        /// <summary>
        /// 设置点击数
        /// </summary>
        /// <param name="ID">文件ID</param>
        /// <returns>返回影响行数</returns>
        public int SetHits(string ID)
        {
            Database db = new Database();
            ID = FilterIDs(ID);
            // Adds one to Hits on every listed row in a single statement. The return value is how
            // many rows were counted.
            int result = db.GetRowCount("Update [" + TablePrefix.GetTableName("Arti_File") + "] Set [Hits]=[hits]+1 Where " + (fun.pnumeric(ID) ? "[ID]=" + ID : "[ID] in(" + ID + ")"));
            db.Dispose();
            return result;
        }
		/// <summary>
		/// 设置排序
		/// </summary>
		/// <param name="IDs">文件ID</param>
        public void SetOrderID(string IDs)
        {
            Database db = new Database();
            // The position of each ID in the comma list becomes its OrderID. For "9,4,7", ID 9
            // gets 0, ID 4 gets 1 and ID 7 gets 2. Empty entries are dropped, so ",9,,4" gives 9→0
            // and 4→1.
            string[] orderID = IDs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int id = 0;
            foreach (string i in orderID)
            {
                // Each ID gets its own UPDATE on the same open Database, and the counter moves on
                // after every entry.
                db.ExeSql("Update [" + TablePrefix.GetTableName("Arti_File") + "] Set [OrderID]=" + id + " Where [ID]=" + FilterIDs(i));
                id++;
            }
            db.Dispose();
        }

        /// <summary>
        /// datarow 转换成 实体类
        /// </summary>
        private Web.Model.Admin.ArtiFun.File DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.ArtiFun.File Model = new Web.Model.Admin.ArtiFun.File();
            // The query selects [Id] while this reads "ID". DataRow lookup by column name falls
            // back to a case-insensitive match when no exact match exists, so the read still finds
            // the column.
            Model.ID = dr["ID"].ToString();
            Model.Type = fun.IsZero(dr["Type"].ToString());
            Model.FileType = fun.IsZero(dr["FileType"].ToString());
            Model.ClassID = fun.IsZero(dr["ClassID"].ToString());
            Model.ArtiID = fun.IsZero(dr["ArtiID"].ToString());
            Model.FieldID = fun.IsZero(dr["FieldId"].ToString());
            // String columns use ToString, so a DBNull value becomes an empty string rather than
            // null.
            Model.FileUrl = dr["FileUrl"].ToString();
            Model.FileName = dr["FileName"].ToString();
            Model.FileSize = dr["FileSize"].ToString();
            Model.FileExt = dr["FileExt"].ToString();
            Model.FileMess = dr["FileMess"].ToString();
            Model.Hits = fun.IsZero(dr["Hits"].ToString());
            Model.OrderID = fun.IsZero(dr["OrderID"].ToString());
            return Model;
        }

        /// <summary>
        /// 只保留逗号分隔的数字ID
        /// </summary>
        private static string FilterIDs(string ids)
        {
            // Keeps only the entries that parse as a long and rejoins them with commas. For
            // example, " 12, abc,3 ,,007" gives "12,3,7".
            List<string> list = new List<string>();
            foreach (string s in (ids ?? "").Split(','))
            {
                long n;
                // Parsing trims spaces, drops leading zeros and "+" signs, keeps a "-" sign, and
                // drops values too large for a long. Rebuilding each entry from the parsed number
                // means only digits and an optional minus sign reach the SQL.
                if (long.TryParse(s.Trim(), out n)) list.Add(n.ToString());
            }
            return string.Join(",", list.ToArray());
        }
    }
}
