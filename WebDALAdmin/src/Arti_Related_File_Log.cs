/*
 * Stores the link rows that tie a file, by FileID, to an article named by a table name, a section
 * ClassID and an ArtiID, each row carrying an IsOper flag. SetIsOper, SetIsOperZero and
 * DeleteIsOper work together: they let a caller flag all of an article's links, clear the flag on
 * the links still in use, and delete the rest. File counts live in Arti_Related_File, so removing
 * links here leaves those counts unchanged. Each method opens and disposes its own Database.
 * Numeric IDs go through NumList before they are joined into the SQL.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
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
    public class Arti_Related_File_Log
    {
        /// <summary>
        /// 读取文件对应栏目及文章ID
        /// </summary>
        /// <param name="FileID"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Arti_Related_File_Log> ReadFieldList(string FileID)
        {
            List<Web.Model.Admin.Arti_Related_File_Log> TableModel = new List<Web.Model.Admin.Arti_Related_File_Log>();
            Database Database = new Database();
            // Takes a single FileID. Links come back sorted by TableName in descending order;
            // within one TableName the order is not set.
            DataTable Dt = Database.GetData("SELECT [TableName],[ClassID],[ArtiID],[FileID],[IsOper] FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [FileID]=" + NumList(FileID) + " Order by [TableName] Desc");
            Database.Dispose();
            foreach (DataRow Dr in Dt.Rows)
            {
                TableModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return TableModel;
        }

        /// <summary>
        /// 修改时清除附件关系表
        /// </summary>
        public void Delete(string TableName, string ClassID, string ArtiID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Removes links whatever their IsOper value, and ArtiID may be a comma list. Counts
            // are not changed, so Arti_Related_File.SetNumRemove for the article must run first,
            // while these rows still exist.
            Database.ExeSql("Delete FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID] in(" + NumList(ArtiID) + ")", TableNamePar);
            Database.Dispose();
        }
        /// <summary>
        /// 清空内部相关文件
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        public void SetIsOper(string TableName, string ClassID, string ArtiID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Flags every link of one article with IsOper=1, the state that DeleteIsOper removes
            // and SetIsOperZero clears.
            Database.ExeSql("UPDATE [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] SET [IsOper] = 1 WHERE [TableName] = @TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID] = " + NumList(ArtiID), TableNamePar);
            Database.Dispose();
        }
        public void DeleteIsOper(string TableName, string ClassID, string ArtiID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Deletes only links that are still flagged, so links cleared by SetIsOperZero
            // survive.
            Database.ExeSql("Delete FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where IsOper=1 and [TableName]=@TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID]=" + NumList(ArtiID), TableNamePar);
            Database.Dispose();
        }
        /// <summary>
        /// 取消文章与附件关系
        /// </summary>
        /// <param name="FileID"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        /// <returns></returns>
        public int SetIsOperZero(string TableName, string FileID, string ClassID, string ArtiID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Clears the flag only where it is set and returns how many rows changed. For example,
            // the result is 0 when the link does not exist or is already cleared.
            int Num = Database.GetRowCount("Update [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Set [IsOper] = 0 Where [IsOper] = 1 and [FileID]=" + NumList(FileID) + " and [TableName]=@TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID]=" + NumList(ArtiID), TableNamePar);
            Database.Dispose();
            return Num;
        }
        /// <summary>
        /// 转移栏目
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FileIDList"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        /// <param name="NewClassID"></param>
        /// <returns></returns>
        public int SetMoveClassID(string TableName, string FileIDList, string ClassID, string ArtiID, string NewClassID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Moves the listed files' links of one article from ClassID to NewClassID. FileIDList
            // may be a comma list like "3,8", and files not listed stay in the old section.
            // Returns the number of links moved.
            int Num = Database.GetRowCount("Update [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Set [ClassID] = " + NumList(NewClassID) + " Where [FileID] in(" + NumList(FileIDList) + ") and [TableName]=@TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID]=" + NumList(ArtiID), TableNamePar);
            Database.Dispose();
            return Num;
        }
        /// <summary>
        /// 删除栏目
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="ClassID"></param>
        public void Delete(string TableName, string ClassID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Removes every link of this table in the section, across all of its articles.
            Database.ExeSql("Delete FROM [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [TableName]=@TableName and [ClassID]=" + NumList(ClassID), TableNamePar);
            Database.Dispose();
        }
        /// <summary>
        /// 添加关系表
        /// </summary>
        /// <param name="LogModel"></param>
        public void Insert(Model.Admin.Arti_Related_File_Log LogModel)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", LogModel.TableName, DbType.String);
            // IsOper also passes through NumList, so the model must hold it as integer text such
            // as "0" or "1", and each ID must be a single integer. No check is made for an
            // existing identical link.
            Database.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] ([TableName],[ClassID],[ArtiID],[FileID],[IsOper]) VALUES (@TableName," + NumList(LogModel.ClassID) + "," + NumList(LogModel.ArtiID) + "," + NumList(LogModel.FileID) + "," + NumList(LogModel.IsOper) + ")", TableNamePar);
            Database.Dispose();
        }
        /// <summary>
        /// 删除文件与附件关联
        /// </summary>
        /// <param name="FileID"></param>
        public void DelFileID(string FileID)
        {
            Database Database = new Database();
            // Removes all links of the listed files, for example "3,8", in every table and
            // section. The file rows themselves are removed by Arti_Related_File.Del.
            Database.ExeSql("Delete From [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [FileID] in(" + NumList(FileID) + ")");
            Database.Dispose();
        }
        /// <summary>
        /// 读取文章与附件关系的附件编号
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FileID"></param>
        /// <param name="ClassID"></param>
        /// <param name="ArtiID"></param>
        /// <returns></returns>
        public string ReadFileID(string TableName, string FileID, string ClassID, string ArtiID)
        {
            Database Database = new Database();
            DbParameter TableNamePar = Database.CreateParameter("@TableName", TableName, DbType.String);
            // Returns the given FileID only when the file is linked to this article, so the result
            // serves as an existence test.
            FileID = Database.GetValue("Select [FileID] From [" + TablePrefix.GetTableName("Arti_Related_File_Log") + "] Where [FileID]=" + NumList(FileID) + " and [TableName]=@TableName and [ClassID]=" + NumList(ClassID) + " and [ArtiID]=" + NumList(ArtiID), TableNamePar).ToString();
            Database.Dispose();
            return FileID;
        }
        /// <summary>
        /// Parses each item as a long, as in Arti_Related_File: "12, 5" yields "12,5", and any item
        /// that is not an integer throws before the SQL runs.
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
        private Web.Model.Admin.Arti_Related_File_Log DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Arti_Related_File_Log TableModel = new Web.Model.Admin.Arti_Related_File_Log();
            TableModel.TableName = dr["TableName"].ToString();
            TableModel.ClassID = dr["ClassID"].ToString();
            TableModel.ArtiID = dr["ArtiID"].ToString();
            TableModel.FileID = dr["FileID"].ToString();
            // Keeps every column, IsOper included, as its text form.
            TableModel.IsOper = dr["IsOper"].ToString();
            return TableModel;
        }
    }
}
