/*
 * Keeps site records in the Tem_Tem_WebSiteInfo table, where the IsBeing column marks the site
 * currently served. Insert and Update always write IsBeing as 0, SetIsBeingValue sets it to 1,
 * ReadIsBeing_ID reads one flagged id and Delete_IsBeing removes the flagged rows. Each method
 * opens and disposes its own Database, so the flag stored in the table is the only state these
 * calls share.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Web.DAL.Admin.Tem
{
    public class WebSiteInfo
    {
        /// <summary>
        /// 设置目前服务的网站
        /// </summary>
        public void SetIsBeingValue()
        {
            Base.Conn.Database db = new Base.Conn.Database();
            // Has no WHERE clause, so every row in the table is marked, including rows added
            // earlier.
            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] set [IsBeing]=1");
            db.Dispose();
        }

        /// <summary>
        /// 获取当前的网站标识ID
        /// </summary>
        /// <returns>返回网站标识ID</returns>
        public string ReadIsBeing_ID()
        {
            Base.Conn.Database db = new Base.Conn.Database();
            // top 1 returns a single id even when several rows are flagged; with no ORDER BY, the
            // query does not fix which one.
            String _value = db.GetValue(Base.DataBase.Difference.SelectTop("", "select top 1 [id] From [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] where [IsBeing]=1")).ToString();

            db.Dispose();
            return _value;

        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <returns>返回影响的行数</returns>
        public int Update(Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
                   db.CreateParameter("@WordName",WSIModel.WordName),
                   db.CreateParameter("@Title",WSIModel.Title),
                   db.CreateParameter("@id",Base.Fun.fun.IsZero(WSIModel.Id),DbType.Int32)
			    };
            // Saving a record clears its IsBeing flag, so ReadIsBeing_ID stops finding the edited
            // row until SetIsBeingValue runs again.
            int i = db.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] SET [WordName] = @WordName,[Title] = @Title,[IsBeing]=0 WHERE [id]=@id", parameters);
            db.Dispose();
            return i;
        }

        /// <summary>
        /// 新增记录
        /// </summary>
        /// <param name="WSIModel">网站信息</param>
        /// <returns>返回新增的记录</returns>
        public Model.Admin.Tem.WebSiteInfo Insert(Model.Admin.Tem.WebSiteInfo WSIModel)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
                db.CreateParameter("@WordName",WSIModel.WordName),
                db.CreateParameter("@Title",WSIModel.Title)
			};
            // New rows always start unflagged, with IsBeing set to 0.
            WSIModel.Id = db.GetNewID("INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "]([WordName],[Title],[IsBeing]) VALUES(@WordName,@Title,0)", parameters).ToString();
            db.Dispose();
            return WSIModel;
        }

        /// <summary>
        /// 删除当前记录
        /// </summary>
        public void Delete_IsBeing()
        {
            Base.Conn.Database db = new Base.Conn.Database();
            // Removes every flagged row at once; after SetIsBeingValue, that is every row in the
            // table.
            db.ExeSql("Delete From [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "] where [IsBeing]=1");
            db.Dispose();
        }

        /// <summary>
        /// 获取记录列表
        /// </summary>
        /// <returns>返回记录列表</returns>
        public List<Model.Admin.Tem.WebSiteInfo> ReadList()
        {
            Base.Conn.Database db = new Base.Conn.Database();
            // Only WordName and Title are read, so the returned models have no Id set.
            DataTable dt = db.GetData("Select [WordName],[Title] From [" + TablePrefix.GetTableName("Tem_Tem_WebSiteInfo") + "]");
            db.Dispose();

            List<Model.Admin.Tem.WebSiteInfo> ListModel = new List<Model.Admin.Tem.WebSiteInfo>();
            Model.Admin.Tem.WebSiteInfo model;
            foreach (DataRow dr in dt.Rows)
            {
                model = new Model.Admin.Tem.WebSiteInfo();
                model.WordName = dr["WordName"].ToString();
                model.Title = dr["Title"].ToString();
                ListModel.Add(model);
            }
            dt.Dispose();
            return ListModel;
        }
    }

}
