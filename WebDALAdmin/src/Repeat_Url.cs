/*
 * Keeps the prefixed Repeat_Url table, where each row ties a Url to a Type, a ClassID and an
 * optional TemID, so that a page address already in use can be found. Install inserts a row.
 * Update rewrites the Url of matching rows and returns how many changed, so zero means no row
 * matched. Delete removes every row for a Type and ClassID. ReadList finds rows already using a
 * given Url. No method catches errors, and each one opens and disposes its own Database.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;
using Base.DataBase;
using System.Collections.Generic;
using Web.Model.Admin;
namespace Web.DAL.Admin
{
    public class Repeat_Url
    {
        /// <summary>
        /// 检查文件名是否重复增加
        /// </summary>
        public int Update(Web.Model.Admin.Repeat_Url UrlModel)
        {
            string sql = "";
            // When fun.pnumeric accepts TemID, rows with exactly that TemID are matched. Otherwise
            // the clause matches rows that pass the Difference.Ntext_IsNull test on TemID or whose
            // TemID is 0.
            if(fun.pnumeric(UrlModel.TemID))
            {
                sql = " and [TemID]=" + UrlModel.TemID;
            }
            else
            {
                sql = " and("+Difference.Ntext_IsNull("","[TemID]",true)+" or [TemID]=0)";
            }
            Database data = new Database();
            DbParameter[] param ={
				data.CreateParameter("@Url",UrlModel.Url,DbType.String),
            data.CreateParameter("@Type",UrlModel.Type,DbType.Int32),
            data.CreateParameter("@ClassID",UrlModel.ClassID,DbType.Int32)};
            // The TemID clause is appended after the ClassID condition. The returned count comes
            // from GetRowCount.
            int returnint;
            try
            {
                returnint = data.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Repeat_Url") + "] SET [Url] = @Url WHERE [Type]=@Type and [ClassID]=@ClassID"+sql,param);
            }
            finally
            {
                data.Dispose();
            }
            return returnint;
        }

        /// <summary>
        /// 写入
        /// </summary>
        public void Install(Web.Model.Admin.Repeat_Url UrlModel)
        {
            // TemID passes through fun.IsZero before it is bound as an Int32.
            Database data = new Database();
            DbParameter[] param ={
            data.CreateParameter("@Type",UrlModel.Type,DbType.Int32),
            data.CreateParameter("@ClassID",UrlModel.ClassID,DbType.Int32),
				data.CreateParameter("@Url",UrlModel.Url,DbType.String),
            data.CreateParameter("@TemID",fun.IsZero(UrlModel.TemID),DbType.Int32)
            };
            try
            {
                data.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("Repeat_Url") + "] ([Type],[ClassID],[Url],[TemID]) VALUES(@Type,@ClassID,@Url,@TemID)", param);
            }
            finally
            {
                data.Dispose();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void Delete(Web.Model.Admin.Repeat_Url UrlModel)
        {
            Database data = new Database();
            DbParameter[] param ={
            data.CreateParameter("@Type",UrlModel.Type,DbType.Int32),
            data.CreateParameter("@ClassID",UrlModel.ClassID,DbType.Int32)};
            // TemID and Url are ignored here, so every row for this Type and ClassID is removed.
            try
            {
                data.ExeSql("DELETE FROM [" + TablePrefix.GetTableName("Repeat_Url") + "] WHERE [Type]=@Type and [ClassID]=@ClassID", param);
            }
            finally
            {
                data.Dispose();
            }
        }

         /// <summary>
        /// 读取集合
        /// </summary>
        public List<Web.Model.Admin.Repeat_Url> ReadList(string ClassID, string Url)
        {
            Database data = new Database();
            DataTable dt=new DataTable();
            // With a ClassID that fun.pnumeric accepts, rows of that same class are left out. For
            // example, ClassID 5 with Url about returns only other classes that already use about.
            // Without one, every row with the Url is returned.
            try
            {
                if(fun.pnumeric(ClassID))
                {
                    dt = data.GetData("SELECT [Type],[ClassID],[TemID],[Url] FROM [" + TablePrefix.GetTableName("Repeat_Url") + "] Where [ClassID]<>" + ClassID + " and [Url]=@Url", data.CreateParameter("@Url", Url, DbType.String));
                }
                else
                {
                    dt = data.GetData("SELECT [Type],[ClassID],[TemID],[Url] FROM [" + TablePrefix.GetTableName("Repeat_Url") + "] Where [Url]=@Url", data.CreateParameter("@Url", Url, DbType.String));
                }
            }
            finally
            {
                data.Dispose();
            }
            List<Web.Model.Admin.Repeat_Url> list = new List<Web.Model.Admin.Repeat_Url>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        private Web.Model.Admin.Repeat_Url DataRowToModel(DataRow dr)
        {
            // Every field is converted with ToString, so a DBNull column becomes an empty string.
            Web.Model.Admin.Repeat_Url UrlModel = new Web.Model.Admin.Repeat_Url();
            UrlModel.Type=dr["Type"].ToString();
            UrlModel.ClassID=dr["ClassID"].ToString();
            UrlModel.TemID=dr["TemID"].ToString();
            UrlModel.Url=dr["Url"].ToString();
            return UrlModel;
        }
    }
}
