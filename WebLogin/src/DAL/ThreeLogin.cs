/*
 * Data access for the All_UserThreeLogin table of third-party login settings, built on the
 * Database, Cache and Dividepage helpers. Every write opens its own Database, runs one
 * parameterized statement, disposes the connection and then calls ClearCache, which drops the
 * cached copy of the table under the same key that ReadList reads through. ReadList serves rows
 * from that cache, while both View overloads query the database directly. Rows are turned into
 * models only by DataRowToModel.
 */
using System;
using System.Collections.Generic;
using Base.Conn;
using System.Data.Common;
using System.Data;
using WebLogin.Model;
using Base.Cache;
using Base.Page;
using Base.Log;
using Base.Error;
using Base.Fun;

namespace WebLogin.DAL
{
    /// <summary>
    /// 第三方登录
    /// </summary>
    public  class ThreeLogin
    {
        /// <summary>
        /// 清空缓存
        /// </summary>
        private void ClearCache()
        {
            // Clears the entry stored under the same key that ReadList passes to getrows. Without
            // this, ReadList could keep returning the old rows after a write until CacheTime runs
            // out.
            Cache cache = new Cache();
            cache.clear("All_UserThreeLogin");
            cache.Dispose();
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="tlModel"></param>
        /// <returns>新建ID</returns>
        public string Insert(WebLogin.Model.ThreeLogin tlModel)
        {
            // The connection is used by one statement and is disposed straight after it, so
            // nothing is shared between calls.
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                           DataBaseConn.CreateParameter("@title",tlModel.Title,DbType.String),
                                           DataBaseConn.CreateParameter("@code",tlModel.Code,DbType.String),
                                           DataBaseConn.CreateParameter("@isopen",tlModel.IsOpen,DbType.Int32),
                                           DataBaseConn.CreateParameter("@openid",tlModel.OpenID,DbType.String),
                                           DataBaseConn.CreateParameter("@openkey",tlModel.OpenKey,DbType.String)
                                       };
            // The new ID from GetNewID is written back onto the passed model as well as returned,
            // so the caller's object ends up holding its own key.
            tlModel.ID = DataBaseConn.GetNewID("INSERT INTO [All_UserThreeLogin] ([title],[code],[isopen],[openid],[openkey])VALUES (@title,@code,@isopen,@openid,@openkey)", parameters).ToString();
            DataBaseConn.Dispose();
            // The cache is cleared only after the insert has run.
            ClearCache();
            return tlModel.ID;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="tlModel"></param>
        /// <returns></returns>
        public int Update(WebLogin.Model.ThreeLogin tlModel)
        {
            // Only title, openid and openkey are written. Code and isopen are left as they are,
            // and the row is matched by the model's ID.
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                           DataBaseConn.CreateParameter("@title",tlModel.Title,DbType.String),
                                           DataBaseConn.CreateParameter("@openid",tlModel.OpenID,DbType.String),
                                           DataBaseConn.CreateParameter("@openkey",tlModel.OpenKey,DbType.String),
                                           DataBaseConn.CreateParameter("@ID",tlModel.ID,DbType.Int32)
                                       };
            // Returns the affected row count, which is 0 when no row has that ID.
            int count = DataBaseConn.GetRowCount("UPDATE [All_UserThreeLogin] SET [title] = @title,[openid] = @openid,[openkey] = @openkey WHERE [ID]=@ID", parameters);
            DataBaseConn.Dispose();
            ClearCache();
            return count;
        }

        /// <summary>
        /// 根据ID，修改配置项的Access_Token等值
        /// </summary>
        /// <param name="ID">ID</param>
        /// <param name="access_token">access_token</param>
        /// <param name="expires_in">expires_in</param>
        /// <param name="refresh_token">refresh_token</param>
        /// <returns>影响行数</returns>
        public int Update(string ID, string access_token, string expires_in, string refresh_token)
        {
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                           DataBaseConn.CreateParameter("@access_token", access_token, DbType.String),
                                           DataBaseConn.CreateParameter("@expires_in", DateTime.Now.AddSeconds(double.Parse(fun.IsZero(expires_in))), DbType.DateTime),
                                           DataBaseConn.CreateParameter("@refresh_token", refresh_token, DbType.String),
                                           DataBaseConn.CreateParameter("@ID", ID, DbType.Int32)
                                       };
            // Saves the token fields for one row. The other columns are left unchanged.
            int count = DataBaseConn.GetRowCount("UPDATE [All_UserThreeLogin] SET [access_token] = @access_token,[expires_in] = @expires_in,[refresh_token] = @refresh_token WHERE [ID]=@ID", parameters);
            DataBaseConn.Dispose();
            ClearCache();
            return count;
        }

        /// <summary>
        /// 根据ID，修改是否开启
        /// </summary>
        /// <param name="IsOpen">开启为1，关闭0</param>
        /// <param name="ID">ID</param>
        /// <returns>影响行数</returns>
        public int setIsOpen(string IsOpen, string ID)
        {
            // Both arguments arrive as strings and are bound as Int32 parameters.
            Database DataBaseConn = new Database();
            DbParameter[] parameters = {
                                           DataBaseConn.CreateParameter("@isopen", IsOpen, DbType.Int32),
                                           DataBaseConn.CreateParameter("@ID", ID, DbType.Int32)
                                       };
            // Changes only the isopen flag, which the parameter doc gives as 1 for on and 0 for
            // off.
            int count = DataBaseConn.GetRowCount("UPDATE [All_UserThreeLogin] SET [isopen] = @isopen WHERE [ID]=@ID", parameters);
            DataBaseConn.Dispose();
            ClearCache();
            return count;
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        /// <param name="CacheTime">缓存时间，秒为单位</param>
        /// <returns></returns>
        public List<WebLogin.Model.ThreeLogin> ReadList(int CacheTime)
        {
            // CacheTime is in seconds, as the parameter doc says. Rows come from the cache under
            // the key "All_UserThreeLogin" until it expires or a write clears it.
            Cache cache = new Cache(); //声明cache类
            DataTable dtResult = cache.getrows("All_UserThreeLogin", "SELECT [id],[title],[code],[isopen],[openid],[openkey],[access_token],[expires_in],[refresh_token] FROM [All_UserThreeLogin]", CacheTime);
            cache.Dispose();
            // An empty table yields an empty list, not null.
            List<WebLogin.Model.ThreeLogin> result = new List<WebLogin.Model.ThreeLogin>();
            if (dtResult.Rows.Count > 0)
            {
                foreach (DataRow dr in dtResult.Rows)
                {
                    result.Add(DataRowToModel(dr));
                }
            }
            dtResult.Dispose();
            return result;
        }

        /// <summary>
        /// 读取单条数据
        /// </summary>
        /// <param name="ID">ID</param>
        /// <returns></returns>
        public WebLogin.Model.ThreeLogin View(string ID)
        {
            // Reads straight from the database, without the cache, so it reflects writes at once.
            Database DataBaseConn = new Database();
            DataTable dtResult = DataBaseConn.GetData("SELECT [id],[title],[code],[isopen],[openid],[openkey],[access_token],[expires_in],[refresh_token] FROM [All_UserThreeLogin] Where [ID]=@ID", DataBaseConn.CreateParameter("@ID", ID, DbType.Int32));
            DataBaseConn.Dispose();
            // When no row matches, a new, empty model is returned rather than null.
            WebLogin.Model.ThreeLogin result = new WebLogin.Model.ThreeLogin();
            if (dtResult.Rows.Count > 0)
            {
                result = DataRowToModel(dtResult.Rows[0]);
            }
            dtResult.Dispose();
            return result;
        }

        /// <summary>
        /// 列表, json
        /// </summary>
        /// <param name="PageSize">单页容量</param>
        /// <returns>json</returns>
        public string View(int PageSize)
        {
            // The method returns an empty string if anything in the try block throws.
            string result = "";
            DataTable dtResult = new DataTable();
            Dividepage DividepageConn = new Dividepage();
            try
            {
                // Zero or negative page sizes fall back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                DividepageConn.PageSize = PageSize;
                DividepageConn.TableName = "[All_UserThreeLogin]";
                // Newest rows come first, since the order is by descending ID.
                DividepageConn.OrderBy = "order by [ID] Desc";
                DividepageConn.Index = "[ID]";
                // Only ID, title and isopen are listed, so the JSON does not include the key or
                // token columns.
                DividepageConn.Field = "[ID],[title],[isopen]";
                dtResult = DividepageConn.getrows();
                // The current page number and total row count from the pager are passed into the
                // JSON together with the rows.
                result = Json.DataTable2Json(DividepageConn.Page, DividepageConn.TotalRow, dtResult, null);
            }
            catch (Exception ex)
            {
               // The error is logged and swallowed, so callers see "" instead of an exception.
               Error.WriteError(ex);
            }
            finally
            {
                // The pager and table are disposed whether or not the query succeeded.
                dtResult.Dispose();
                DividepageConn.Dispose();
            }
            return result;
        }

        /// <summary>
        /// 将DataRow传换为model
        /// </summary>
        /// <param name="dr">DataRow</param>
        /// <returns>model</returns>
        private WebLogin.Model.ThreeLogin DataRowToModel(DataRow dr)
        {
            WebLogin.Model.ThreeLogin Model = new WebLogin.Model.ThreeLogin();
            // Column lookups by name fall back to case-insensitive matching, so "ID" finds the
            // selected [id] column. Database nulls turn into empty strings through ToString.
            Model.ID = dr["ID"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Code = dr["Code"].ToString();
            Model.IsOpen = dr["IsOpen"].ToString();
            Model.OpenID = dr["OpenID"].ToString();
            Model.OpenKey = dr["OpenKey"].ToString();
            Model.access_token = dr["access_token"].ToString();
            // expires_in holds the absolute expiry time saved by the token Update, rendered as
            // text, not a count of seconds.
            Model.expires_in = dr["expires_in"].ToString();
            Model.refresh_token = dr["refresh_token"].ToString();
            return Model;
        }
    }
}
