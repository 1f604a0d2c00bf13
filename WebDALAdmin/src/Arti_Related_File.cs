/*
 * Keeps one row per stored file, holding its URL and a usage count in Num, and reads those rows
 * together with the link rows in Arti_Related_File_Log that tie a file to an article. Counts go up
 * through Insert or SetNumAdd and down through SetNumRemove or SetNumAero. A row whose count has
 * fallen to zero or below can be found by GetZeroFileID and given a new URL by Update. Every
 * method opens its own Database, runs one statement and disposes it, so a series of calls is never
 * one transaction. Numeric IDs pass through NumList before they are joined into the SQL, while
 * URLs and table names go in as parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using Base;
using Base.Conn;
using Base.Page;
using Base.Error;
using Base.Log;
using Base.DataBase;
using Base.Fun;
using Web.Model.Admin;

namespace Web.DAL.Admin
{
    public class Arti_Related_File
    {
        /// <summary>
        /// Finds the URL only while its count is above zero. A file whose count has dropped to zero
        /// or below counts as absent here, though ReadFileID still finds it.
        /// </summary>
        public string IsExist(string FileName)
        {
            Database Database = new Database();
            string FileID = Database.GetValue("SELECT [FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileUrl]=@FileUrl And [Num]>0", Database.CreateParameter("@FileUrl", FileName, DbType.String)).ToString();
            Database.Dispose();
            return FileID;
        }
        public int FileUrlNum(string FileName)
        {
            Database Database = new Database();
            // Reads the count whatever its value. The text goes through fun.IsZero, and int.Parse
            // throws if the result is not a whole number.
            string Num = Database.GetValue("SELECT [Num] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileUrl]=@FileUrl", Database.CreateParameter("@FileUrl", FileName, DbType.String)).ToString();
            Database.Dispose();
            return int.Parse(fun.IsZero(Num));
        }
        /// <summary>
        /// 获取为0的FileID
        /// </summary>
        /// <returns></returns>
        public string GetZeroFileID()
        {
            // Picks any one row with a count of zero or below, in no set order, as a row that
            // Update can reuse.
            Database Database = new Database();
            string FileID = Database.GetValue(Difference.SelectTop("", "SELECT TOP 1 [FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [Num]<=0")).ToString();
            Database.Dispose();
            return FileID;
        }
        /// <summary>
        /// 修改文件FileID
        /// </summary>
        /// <param name="FileUrl"></param>
        public int Update(string FileID, string FileUrl)
        {
            Database Database = new Database();
            // Resets the count to exactly 1 rather than adding to it, and replaces the URL, which
            // fits a FileID from GetZeroFileID. It returns 0 when no row has that FileID, which
            // must be a single integer because it follows "=".
            int Num = Database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = 1,[FileUrl]=@FileUrl WHERE [FileID]=" + NumList(FileID), Database.CreateParameter("@FileUrl", FileUrl, DbType.String));
            Database.Dispose();
            return Num;
        }
        public int UpdateFileUrl(string FileID, string FileUrl)
        {
            Database Database = new Database();
            // Unlike Update, leaves the count as it is.
            int Num = Database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [FileUrl]=@FileUrl WHERE [FileID]=" + NumList(FileID), Database.CreateParameter("@FileUrl", FileUrl, DbType.String));
            Database.Dispose();
            return Num;
        }
        /// <summary>
        /// 添加新文件
        /// </summary>
        /// <param name="FileUrl"></param>
        public string Insert(string FileUrl)
        {
            Database Database = new Database();
            // Starts the count at 1, so a new file counts as used once, and stores an empty
            // FileMd5. GetNewID gives back the new row's ID as text.
            string FileID = Database.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Arti_Related_File") + "]([FileUrl],[Num],[FileMd5])VALUES (@FileUrl,1,'')", Database.CreateParameter("@FileUrl", FileUrl, DbType.String)).ToString();
            Database.Dispose();
            return FileID;
        }
        public void SetNumAdd(string FileID)
        {
            Database Database = new Database();
            Database.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = [Num]+1 WHERE [FileID]=" + NumList(FileID));
            Database.Dispose();
        }
        public void SetNumRemove(string FileID)
        {
            Database Database = new Database();
            // The count may go below zero here. GetZeroFileID's Num<=0 test still picks such a
            // row.
            Database.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = [Num]-1 WHERE [FileID]=" + NumList(FileID));
            Database.Dispose();
        }
        public void SetNumRemove(string TableName,string ClassID,string ArtiID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Takes one use off each file linked to this article. Through the IN subquery, a file
            // linked twice loses only one: log rows for FileIDs 4, 4 and 9 take 4 from 3 to 2 and
            // 9 from 1 to 0. Run this before the article's log rows are deleted, or the subquery
            // finds nothing and no count changes.
            Database.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = [Num]-1 WHERE [FileID] in(SELECT [FileID] From [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID]=" + NumList(ArtiID) + ")", TableNamePar);
            Database.Dispose();
        }
        public void SetNumAero(string FileID)
        {
            Database Database = new Database();
            // Drops the count straight to zero whatever uses remain, which makes the row a
            // GetZeroFileID candidate.
            Database.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File") + "] SET [Num] = 0 WHERE [FileID]=" + NumList(FileID));
            Database.Dispose();
        }
        /// <summary>
        /// 读取FileID根据FileUrl
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public string ReadFileID(string FileName)
        {
            Database Database = new Database();
            // Applies no count filter, unlike IsExist, so a file with zero uses is still found.
            string FileID = Database.GetNewID("SELECT [FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileUrl]=@FileUrl", Database.CreateParameter("@FileUrl", FileName, DbType.String)).ToString();            
            Database.Dispose();
            return FileID;
        }
        /// <summary>
        /// 清除文件关系表
        /// </summary>
        public void Del(string FileID)
        {
            Database Database = new Database();
            // Takes a comma list such as "3,8". Log rows are left in place;
            // Arti_Related_File_Log.DelFileID removes those.
            Database.ExeSql("Delete From [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileID] in(" + NumList(FileID) + ")");
            Database.Dispose();
        }
        /// <summary>
        /// 读取文件列表
        /// </summary>
        /// <param name="FileID"></param>
        /// <returns></returns>
        public List<Model.Admin.Arti_Related_File> ReadList(string FileID)
        {
            List<Model.Admin.Arti_Related_File> TableModel = new List<Model.Admin.Arti_Related_File>();
            Database Database = new Database();
            DataTable Dt =Database.GetData("SELECT [FileID],[FileUrl],[Num] FROM [" + TablePrefix.GetTableName("Arti_Related_File") + "] Where [FileID] in(" + NumList(FileID) + ")");
            Database.Dispose();
            foreach (DataRow Dr in Dt.Rows)
            {
                TableModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return TableModel;
        }
        /// <summary>
        /// 读取附件（根据文章ID）只读标签内部的附件，读关联文件需用这个方法
        /// </summary>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        /// <returns></returns>
        public List<Model.Admin.Arti_Related_File> ReadList_If(string TableName, string ClassID, string ArtiID)
        {
            List<Model.Admin.Arti_Related_File> TableModel = new List<Model.Admin.Arti_Related_File>();
            Database Database = new Database();
            // Reads only log rows with IsOper=1, and ArtiID must be a single ID. Through the left
            // join, a log row whose file row is gone still comes back, with empty FileUrl, Num and
            // FileID.
            DataTable Dt =Database.GetData("SELECT b.[FileUrl],b.[Num],b.[FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] as a Left Join [" + TablePrefix.GetTableName("Arti_Related_File") + "] as b on (a.[FileID]=b.[FileID]) WHere a.[IsOper]=1 and a.[TableName]=@TableName and a.[ClassID]=" + NumList(ClassID) + " and a.[ArtiID]=" + NumList(ArtiID), Database.CreateParameter("@TableName", TableName, DbType.String));
            Database.Dispose();
            foreach (DataRow Dr in Dt.Rows)
            {
                TableModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return TableModel;
        }
        public List<Model.Admin.Arti_Related_File> ReadList(string TableName, string ClassID, string ArtiID)
        {
            List<Model.Admin.Arti_Related_File> TableModel = new List<Model.Admin.Arti_Related_File>();
            Database Database = new Database();
            // Ignores IsOper, and ArtiID may be a comma list. For example, "5,6" reads the files
            // of both articles, and a file linked to both appears twice.
            DataTable Dt =Database.GetData("SELECT b.[FileUrl],b.[Num],b.[FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] as a Left Join [" + TablePrefix.GetTableName("Arti_Related_File") + "] as b on (a.[FileID]=b.[FileID]) WHere a.[TableName]=@TableName and a.[ClassID]=" + NumList(ClassID) + " and a.[ArtiID] in (" + NumList(ArtiID) + ")", Database.CreateParameter("@TableName", TableName, DbType.String));
            Database.Dispose();
            foreach (DataRow Dr in Dt.Rows)
            {
                TableModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return TableModel;
        }
        /// <summary>
        /// 读取附件（根据频道ID）
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public List<Model.Admin.Arti_Related_File> ReadList(string TableName, string ClassID)
        {
            List<Model.Admin.Arti_Related_File> TableModel = new List<Model.Admin.Arti_Related_File>();
            Database Database = new Database();
            // Covers every article in the section, with the same left join and repeated rows.
            DataTable Dt =Database.GetData("SELECT b.[FileUrl],b.[Num],b.[FileID] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] as a Left Join [" + TablePrefix.GetTableName("Arti_Related_File") + "] as b on (a.[FileID]=b.[FileID]) WHere a.[TableName]=@TableName and a.[ClassID]=" + NumList(ClassID), Database.CreateParameter("@TableName", TableName, DbType.String));
            Database.Dispose();
            foreach (DataRow Dr in Dt.Rows)
            {
                TableModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return TableModel;
        }
        /// <summary>
        /// Parses each comma-separated item as a long and writes it back in invariant form, so only
        /// plain integers reach the SQL: " 007,-3" becomes "7,-3". An item that is not an integer,
        /// including the empty item in "3,,8", makes long.Parse throw before the statement runs. A
        /// null argument throws at Split.
        /// </summary>
        private static string NumList(string IDs)
        {
            string[] Items = IDs.Split(',');
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i] = long.Parse(Items[i], NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", Items);
        }
        private Model.Admin.Arti_Related_File DataRowToModel(DataRow dr)
        {
            Model.Admin.Arti_Related_File TableModel = new Model.Admin.Arti_Related_File();
            // Keeps every column as text. A null column from the left joins becomes an empty
            // string.
            TableModel.FileID = dr["FileID"].ToString();
            TableModel.FileUrl = dr["FileUrl"].ToString();
            TableModel.Num = dr["Num"].ToString();
            return TableModel;
        }
        /// <summary>
        /// 文件管理
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="FileUrl"></param>
        /// <returns></returns>
        public string View(int PageSize,string FileUrl)
        {
            StringBuilder strJson = new StringBuilder();
            // Starts Dt as an empty table so that the finally block can dispose it even when
            // getrows throws.
            DataTable Dt = new DataTable();
            Dividepage Dividepage = new Dividepage();
            try
            {
                Dividepage.PageSize = PageSize;
                Dividepage.TableName = "[" + TablePrefix.GetTableName("Arti_Related_File") + "]";
                // Lists the lowest counts first, so unused files lead the list, and among equal
                // counts the highest FileID comes first.
                Dividepage.OrderBy = "order by [Num],[FileID] desc";
                Dividepage.Index = "[FileID]";
                Dividepage.Field = "[FileID],[FileUrl],[Num]";
                // An empty FileUrl lists all files. Otherwise the value, after fun.NoCon, is
                // matched anywhere in the URL by a LIKE pattern joined from '%', the parameter and
                // '%'.
                if (FileUrl.Length > 0)
                {
                    Dividepage.CreateParameter("@FileUrl", fun.NoCon(FileUrl), DbType.String);
                    Dividepage.Filter = " [FileUrl] Like " + Difference.SplitJointString("", "'%'", "@FileUrl", "'%'") + "";
                }
                Dt = Dividepage.getrows();
                strJson.Append(Json.DataTable2Json(Dividepage.Page, Dividepage.TotalRow, Dt, null));
            }
            catch (Exception ex)
            {
                // On any failure the error is logged and an empty string is returned, because
                // nothing was appended.
                Error.WriteError(ex);
            }
            finally
            {
                Dt.Dispose();
                Dividepage.Dispose();
            }
            return strJson.ToString();
        }
    }
}
