/*
 * Keeps the user-system settings, covering registration, email, IP interval, login code and user
 * type switches, as a row in All_UserSetup with a cached read path. Update writes every setting
 * and inserts a row when none is there. It then clears the cache entry so that the next View
 * reloads from the database. View reads through the cache under the same key for CacheTime, so the
 * key string in both methods must stay identical.
 */
using System;
using Base.Conn;
using System.Data.Common;
using System.Data;
using Base.Cache;

namespace WebLogin.DAL
{
    public class Setup
    {
        /// <summary>
        /// 修改配置表数据
        /// </summary>
        /// <param name="SetupModel">配置表数据实体</param>
        /// <returns>修改结果true成功</returns>
        public bool Update(WebLogin.Model.Setup SetupModel)
        {
            bool IsSuccess = true;
            Database DataBaseConn = new Database();
            try
            {
            DbParameter[] parameters = { 
                                          DataBaseConn.CreateParameter("@IsReg",SetupModel.IsReg,DbType.Int32),
                                          DataBaseConn.CreateParameter("@StopReg",SetupModel.StopReg,DbType.String),
                                          DataBaseConn.CreateParameter("@RegMessage",SetupModel.RegMessage,DbType.String),
                                          DataBaseConn.CreateParameter("@IsEmail",SetupModel.IsEmail,DbType.Int32),
                                          DataBaseConn.CreateParameter("@EmailTime",SetupModel.EmailTime,DbType.Int32),
                                          DataBaseConn.CreateParameter("@EmailContent",SetupModel.EmailContent,DbType.String),
                                          DataBaseConn.CreateParameter("@PassContent",SetupModel.PassContent,DbType.String),
                                          DataBaseConn.CreateParameter("@IpTime",SetupModel.IpTime,DbType.Int32),
                                          DataBaseConn.CreateParameter("@IsOpenLoginCode",SetupModel.IsOpenLoginCode,DbType.Int32),
                                          DataBaseConn.CreateParameter("@IsUserType",SetupModel.IsUserType,DbType.Int32)
                                      };
            // The UPDATE has no WHERE clause, so it rewrites every row; only when it affects none
            // is a row inserted, which gives the table one row when it starts empty.
            if (DataBaseConn.GetRowCount("UPDATE [All_UserSetup] SET [IsReg] = @IsReg,[StopReg] = @StopReg,[RegMessage] = @RegMessage,[IsEmail] =@IsEmail,[EmailTime] =@EmailTime,[EmailContent] = @EmailContent,[PassContent] = @PassContent,[IpTime] = @IpTime,[IsOpenLoginCode]=@IsOpenLoginCode,[IsUserType]=@IsUserType", parameters) <= 0)
            {
                //插入
                DataBaseConn.ExeSql("INSERT INTO [All_UserSetup]([IsReg],[StopReg],[RegMessage],[IsEmail],[EmailTime],[EmailContent],[PassContent],[IpTime],[IsOpenLoginCode],[IsUserType]) VALUES(@IsReg,@StopReg,@RegMessage,@IsEmail,@EmailTime,@EmailContent,@PassContent,@IpTime,@IsOpenLoginCode,@IsUserType)", parameters);
            }
            }
            finally
            {
                // Disposed in finally so the connection is released even if either statement
                // throws; the exception still propagates, and the cache is then left as it was.
                DataBaseConn.Dispose();
            }
            Cache cache = new Cache();
            // Without clearing, View would keep serving the old settings until the cache time ran
            // out.
            cache.clear("VelbeVio_All_UserSetup");
            cache.Dispose();
            // IsSuccess is never changed, so the method returns true whenever no exception
            // escapes.
            return IsSuccess;
        }

        /// <summary>
        /// 读取默认配置表数据
        /// </summary>
        /// <returns>读取到的数据</returns>
        public WebLogin.Model.Setup View(int CacheTime)
        {
            WebLogin.Model.Setup result = new WebLogin.Model.Setup();
            Cache cache = new Cache(); //声明cache类
            DataTable dtResult = new DataTable();
            // Served from the cache when present; otherwise the query result is cached for
            // CacheTime.
            dtResult = cache.getrows("VelbeVio_All_UserSetup", "SELECT [IsReg],[StopReg],[RegMessage],[IsEmail],[EmailTime],[EmailContent],[PassContent],[IpTime],[IsOpenLoginCode],[IsUserType] FROM [All_UserSetup]", CacheTime);
            cache.Dispose();
            // With no settings row the default-constructed model is returned; only the first row
            // is ever read.
            if (dtResult.Rows.Count > 0)
            {
                result.IsReg = dtResult.Rows[0]["IsReg"].ToString();
                result.StopReg = dtResult.Rows[0]["StopReg"].ToString();
                result.RegMessage = dtResult.Rows[0]["RegMessage"].ToString();
                result.IsEmail = dtResult.Rows[0]["IsEmail"].ToString();
                result.EmailTime = dtResult.Rows[0]["EmailTime"].ToString();
                result.EmailContent = dtResult.Rows[0]["EmailContent"].ToString();
                result.PassContent = dtResult.Rows[0]["PassContent"].ToString();
                result.IpTime = dtResult.Rows[0]["IpTime"].ToString();
                result.IsOpenLoginCode = dtResult.Rows[0]["IsOpenLoginCode"].ToString();
                result.IsUserType = dtResult.Rows[0]["IsUserType"].ToString();
            }
            dtResult.Dispose();
            return result;
        }
    }
}
