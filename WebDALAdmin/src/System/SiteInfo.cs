/*
 * Saves and loads the site-wide settings kept in the WebSiteInfo table, whose real name always
 * comes from TablePrefix.GetTableName except in UpdateVersion. Update writes every setting in one
 * parameterized statement. Read does not query the table itself: it asks Cache.getrows for the
 * FieldList query under the "WebSitePage" key, so its result is whatever table that cache call
 * supplies. Read then converts each column from its string form into the SiteInfo model, falls
 * back to defaults for PageSize and EditorStyle, and logs any failure instead of throwing.
 * SetIsAutoDel and UpdateVersion change single columns, and Read_DataTable returns chosen columns
 * as a raw DataTable.
 */
using System;
using System.Web;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using Base;
using Base.Conn;
using Base.Error;
using Base.Fun;
using Base.Cache;
using Base.DataBase;
using Base.PassKey;
namespace Web.DAL.Admin.System
{
    //SiteInfo 数据访问层
    public class SiteInfo
    {
        /// <summary>
        /// 更新网站信息
        /// </summary>
        /// <param name="SIModel">SiteInfo实体</param>
        /// <returns>更改项数</returns>
        public int Update(Model.Admin.System.SiteInfo SIModel)
        {
            // The StringBuilder only carries the finished Sql string into GetRowCount; nothing
            // else is appended to it.
            StringBuilder strSql = new StringBuilder();           
            Database Database = new Database();
            // The statement has no WHERE clause, so it rewrites these columns on every row of the
            // table. The SET list is split over several lines, and each later piece starts with a
            // comma so that the joined text stays one valid list.
            string Sql = "UPDATE [" + TablePrefix.GetTableName("WebSiteInfo") + "] SET WebName=@WebName,CacheName=@CacheName,IsAutoCreate=@IsAutoCreate,isCreateHtml=@isCreateHtml,IsZipHtml=@IsZipHtml,WebUrl=@WebUrl,HtmlExt=@HtmlExt,WebTitle=@WebTitle,WebKeywords=@WebKeywords";
                   Sql+=",WebDescription=@WebDescription,CopyRight=@CopyRight,ICPRecordNumber=@ICPRecordNumber,WebKey=@WebKey,AllowAdminIP=@AllowAdminIP";
                    Sql+=",AdminLoginErrorTimes=@AdminLoginErrorTimes,BadWords=@BadWords,CutPicPath=@CutPicPath,UpFilePath=@UpFilePath,UpFileExt=@UpFileExt,UpFileSize=@UpFileSize";
                    Sql+=",IsOpenWord=@IsOpenWord,PageSize=@PageSize,WaterMark=@WaterMark,WaterMark_WH=@WaterMark_WH,WaterMark_Word=@WaterMark_Word,WaterMark_Pic=@WaterMark_Pic";
                    Sql += ",EmailSmtp=@EmailSmtp,EmailFrom=@EmailFrom,EmailName=@EmailName,EmailCnName=@EmailCnName,EmailPass=@EmailPass";
                    Sql+=",IsOpenSecondDomain=@IsOpenSecondDomain,ModelDomainUrl=@ModelDomainUrl,PicDomainUrl=@PicDomainUrl,JsDomainUrl=@JsDomainUrl,IsConsole=@IsConsole,DefaultPageType=@DefaultPageType,EditorStyle=@EditorStyle";
            // Each placeholder in the SET list needs a matching entry here. A column added to the
            // SQL without its parameter, or the reverse, makes the statement fail.
            DbParameter[] cmdParms ={             
                    Database.CreateParameter("@WebName",SIModel.WebName,DbType.String),
                    Database.CreateParameter("@CacheName",SIModel.CacheName,DbType.String),
                    Database.CreateParameter("@IsAutoCreate",SIModel.IsAutoCreate,DbType.Int32),
                    Database.CreateParameter("@isCreateHtml",SIModel.IsCreateHtml,DbType.Int32),
                    Database.CreateParameter("@IsZipHtml",SIModel.IsZipHtml,DbType.Int32),                   
                    Database.CreateParameter("@WebUrl",SIModel.WebUrl,DbType.String),
                    Database.CreateParameter("@HtmlExt",SIModel.HtmlExt,DbType.String),
                    Database.CreateParameter("@WebTitle",SIModel.WebTitle,DbType.String),                               
                    Database.CreateParameter("@WebKeywords",SIModel.WebKeywords,DbType.String),                 
                    Database.CreateParameter("@WebDescription",SIModel.WebDescription,DbType.String),
                    Database.CreateParameter("@CopyRight",SIModel.CopyRight,DbType.String),
                    Database.CreateParameter("@ICPRecordNumber",SIModel.ICPRecordNumber,DbType.String),
                    Database.CreateParameter("@WebKey",SIModel.WebKey,DbType.String),
                    Database.CreateParameter("@AllowAdminIP",SIModel.AllowAdminIP,DbType.String),
                    Database.CreateParameter("@AdminLoginErrorTimes",SIModel.AdminLoginErrorTimes,DbType.Int32),
                    Database.CreateParameter("@BadWords",SIModel.BadWords,DbType.String),
                    Database.CreateParameter("@CutPicPath",SIModel.CutPicPath,DbType.String),
                    Database.CreateParameter("@UpFilePath",SIModel.UpFilePath,DbType.String),
                    Database.CreateParameter("@UpFileExt",SIModel.UpFileExt,DbType.String),
                    Database.CreateParameter("@UpFileSize",SIModel.UpFileSize,DbType.String),
                    Database.CreateParameter("@IsOpenWord",SIModel.IsOpenWord,DbType.Int32),
                    Database.CreateParameter("@PageSize",SIModel.PageSize,DbType.Int32),
                    Database.CreateParameter("@WaterMark",SIModel.WaterMark,DbType.Int32),
                    Database.CreateParameter("@WaterMark_WH",SIModel.WaterMark_WH,DbType.Int32),
                    Database.CreateParameter("@WaterMark_Word",SIModel.WaterMark_Word,DbType.String),
                    Database.CreateParameter("@WaterMark_Pic",SIModel.WaterMark_Pic,DbType.String),
                    Database.CreateParameter("@EmailSmtp",SIModel.EmailSmtp,DbType.String),
                    Database.CreateParameter("@EmailFrom",SIModel.EmailFrom,DbType.String),
                    Database.CreateParameter("@EmailName",SIModel.EmailName,DbType.String),
                    Database.CreateParameter("@EmailCnName",SIModel.EmailCnName,DbType.String),
                    Database.CreateParameter("@EmailPass",SIModel.EmailPass,DbType.String),
                    Database.CreateParameter("@IsOpenSecondDomain",SIModel.IsOpenSecondDomain,DbType.Int32),
                    Database.CreateParameter("@ModelDomainUrl",SIModel.ModelDomainUrl,DbType.String),
                    Database.CreateParameter("@PicDomainUrl",SIModel.PicDomainUrl,DbType.String),
                    Database.CreateParameter("@JsDomainUrl",SIModel.JsDomainUrl,DbType.String),
                    Database.CreateParameter("@IsConsole",SIModel.IsConsole,DbType.Int32),
                    Database.CreateParameter("@DefaultPageType",SIModel.DefaultPageType,DbType.Int32),
                    Database.CreateParameter("@EditorStyle",SIModel.EditorStyle,DbType.String),
            };
            strSql.Append(Sql);           
            // Returns the number of rows changed, which reflects every row in the table because
            // the statement has no filter.
            int retval = Database.GetRowCount(strSql.ToString(), cmdParms);
            Database.Dispose();
            return retval;
        }    

        /// <summary>
        /// 读取网站设置
        /// </summary>
        /// <param name="CacheTime">缓存时间</param>
        /// <returns>SiteInfo 实体</returns>
        public Model.Admin.System.SiteInfo Read(int CacheTime)
        {
            DataTable Dt = new DataTable();
            // siModel is created as the first step of the try, so the method returns an empty
            // model rather than null when loading fails.
            Model.Admin.System.SiteInfo siModel = null;
            try
            {
                siModel = new Model.Admin.System.SiteInfo();
                Cache Cache = new Cache();
                // FieldList is an instance field built when this object is constructed, and it is
                // used as the query behind the "WebSitePage" cache key. CacheTime is passed
                // through to the cache call unchanged.
                Dt = Cache.getrows("WebSitePage", FieldList,CacheTime);
                if (Dt.Rows.Count > 0)
                {
                    siModel.WebName = Dt.Rows[0]["webName"].ToString();
                    siModel.CacheName = Dt.Rows[0]["cacheName"].ToString();
                    siModel.WebUrl = Dt.Rows[0]["webUrl"].ToString();
                    // Numeric columns go through fun.IsZero before int.Parse, but IsZipHtml on the
                    // next line keeps the IsZero result without parsing it.
                    siModel.IsCreateHtml = int.Parse(fun.IsZero(Dt.Rows[0]["IsCreateHtml"].ToString()));
                    siModel.IsZipHtml = fun.IsZero(Dt.Rows[0]["IsZipHtml"].ToString());
                    siModel.HtmlExt = Dt.Rows[0]["htmlExt"].ToString();
                    siModel.WebTitle = Dt.Rows[0]["webTitle"].ToString();
                    siModel.WebKeywords = Dt.Rows[0]["webKeywords"].ToString();
                    siModel.WebDescription = Dt.Rows[0]["webDescription"].ToString();                 
                    siModel.CopyRight = Dt.Rows[0]["copyRight"].ToString();                 
                    siModel.ICPRecordNumber = Dt.Rows[0]["icpRecordNumber"].ToString();
                    // WebKey is not read from the row; it comes from Key.ViewVelbeVioKey each time
                    // the settings are loaded.
                    siModel.WebKey = Key.ViewVelbeVioKey();
                    siModel.AllowAdminIP = Dt.Rows[0]["allowAdminIP"].ToString();
                    // This column and waterMark go straight to int.Parse without fun.IsZero. A
                    // NULL turns into "" through ToString and throws FormatException, which the
                    // outer catch logs, leaving the fields after this point unset.
                    siModel.AdminLoginErrorTimes = int.Parse(Dt.Rows[0]["adminLoginErrorTimes"].ToString());
                    siModel.BadWords = Dt.Rows[0]["badwords"].ToString();
                    siModel.CutPicPath = Dt.Rows[0]["cutPicPath"].ToString();
                    siModel.UpFilePath = Dt.Rows[0]["upFilePath"].ToString();
                    siModel.UpFileExt = Dt.Rows[0]["upFileExt"].ToString();
                    siModel.UpFileSize = Dt.Rows[0]["upFileSize"].ToString();
                    siModel.WaterMark = int.Parse(Dt.Rows[0]["waterMark"].ToString());
                    siModel.WaterMark_WH = int.Parse(fun.IsZero(Dt.Rows[0]["waterMark_WH"].ToString()));
                    siModel.WaterMark_Word = Dt.Rows[0]["waterMark_Word"].ToString();
                    siModel.WaterMark_Pic = Dt.Rows[0]["waterMark_Pic"].ToString();
                    siModel.EmailSmtp = Dt.Rows[0]["emailSmtp"].ToString();
                    siModel.EmailFrom = Dt.Rows[0]["emailFrom"].ToString();
                    siModel.EmailName = Dt.Rows[0]["emailName"].ToString();
                    siModel.EmailCnName = Dt.Rows[0]["EmailCnName"].ToString();
                    siModel.EmailPass = Dt.Rows[0]["emailPass"].ToString();
                    siModel.IsOpenSecondDomain = int.Parse(fun.IsZero(Dt.Rows[0]["isOpenSecondDomain"].ToString()));
                    siModel.ModelDomainUrl = Dt.Rows[0]["ModelDomainUrl"].ToString();
                    siModel.PicDomainUrl = Dt.Rows[0]["PicDomainUrl"].ToString();
                    siModel.JsDomainUrl = Dt.Rows[0]["JsDomainUrl"].ToString();
                    siModel.VerSion = Dt.Rows[0]["VerSion"].ToString();
                    // These settings are kept as their raw strings. Callers that need numbers must
                    // parse them.
                    siModel.IsConsole = Dt.Rows[0]["IsConsole"].ToString();  //控制台显示状态
                    siModel.IsAutoCreate = Dt.Rows[0]["IsAutoCreate"].ToString();  //IP是否实时生成
                    siModel.DefaultPageType = Dt.Rows[0]["DefaultPageType"].ToString();  //列表默认显示方式
                    siModel.IsOpenWord = Dt.Rows[0]["IsOpenWord"].ToString();
                    siModel.PageSize = Dt.Rows[0]["PageSize"].ToString();  //分页大小
                    // A stored page size that fun.pnumeric rejects is replaced by "15", the same
                    // default View in Custom_Item uses.
                    if (!fun.pnumeric(siModel.PageSize))
                    {
                        siModel.PageSize = "15";
                    }
                    siModel.IsAutoDel = Dt.Rows[0]["IsAutoDel"].ToString();  //是否定时删除已受理信息
                    // The DataRow indexer throws when a column is missing, and this empty catch
                    // lets such a table load anyway; the empty-value check below then supplies the
                    // default.
                    try
                    {
                        siModel.EditorStyle = Dt.Rows[0]["EditorStyle"].ToString();  //编辑器样式
                    }
                    catch (Exception)
                    {
                    }
                    // A missing, NULL or empty EditorStyle all end up as "v2".
                    if (string.IsNullOrEmpty(siModel.EditorStyle))
                    {
                        siModel.EditorStyle = "v2";
                    }
                }

            }
            catch (Exception ex)
            {
                // Any parse or cache failure is logged and not rethrown, so callers get a partly
                // filled model and cannot tell it failed.
                Error.WriteError(ex);
            }
            finally
            {
                // Dt is replaced by the cached table inside the try, and this disposes whichever
                // table it holds at that point.
                Dt.Dispose();
            }
            return siModel;
        }
        /// <summary>
        /// 置已处理记录删除状态
        /// </summary>
        /// <param name="IsAutoDel">大于0时为设置自动删除记录天数，等于0时设置为关闭自动删除</param>
        public void SetIsAutoDel(string IsAutoDel)
        {
            Database Database = new Database();
            // No WHERE clause, so every row's IsAutoDel is set. The value is bound as Int32 from a
            // string; per the parameter note, 0 turns auto-delete off and a larger number gives
            // the day count.
            string Sql = "Update [" + TablePrefix.GetTableName("WebSiteInfo") + "] Set [IsAutoDel]=@IsAutoDel";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@IsAutoDel",IsAutoDel,DbType.Int32)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
        /// <summary>
        /// 获取系统设置值
        /// </summary>
        /// <param name="FieldName">字段名称</param>
        /// <returns>DataTable</returns>
        public DataTable Read_DataTable(string FieldName)
        {
            Database Database = new Database();
            // FieldName is placed into the SELECT as written, so callers pass a column list such
            // as "[WebName],[PageSize]", and all rows of the table come back.
            DataTable Dt = Database.GetData("Select " + FieldName + " From [" + TablePrefix.GetTableName("WebSiteInfo") + "]");
            Database.Dispose();
            return Dt;
        }
        /// <summary>
        /// 更新程序版本号
        /// </summary>
        public void UpdateVersion(string newstring, string oldstring)
        {
            Database Database = new Database();
            // Writes the new and previous version strings together on every row of WebSiteInfo,
            // using that name as written rather than through TablePrefix.
            string Sql = "update WebSiteInfo set Version=@Version,Old_Version=@OldVersion";
            DbParameter[] cmdParms ={
                    Database.CreateParameter("@Version",newstring,DbType.String),
                    Database.CreateParameter("@OldVersion",oldstring,DbType.String)
            };
            Database.ExeSql(Sql, cmdParms);
            Database.Dispose();
        }
        /// <summary>
        /// 查询sql
        /// </summary>
        public string FieldList = Difference.SelectTop("", "SELECT Top 1 [ID],[WebName],[CacheName],[WebUrl],[IsCreateHtml],[IsZipHtml],[HtmlExt],[WebTitle],[WebKeywords],[WebDescription],[CopyRight],[ICPRecordNumber],[IsOpenSecondDomain],[ModelDomainUrl],[PicDomainUrl],[JsDomainUrl],[WebKey],[AllowAdminIP],[AdminLoginErrorTimes],[BadWords],[CutPicPath],[UpFilePath],[UpFileExt],[UpFileSize],[WaterMark],[WaterMark_WH],[WaterMark_Word],[WaterMark_Pic],[EmailSmtp],[EmailFrom],[EmailName],[EmailCnName],[EmailPass],[Version],[Old_Version],[IsConsole],[IsAutoCreate],[DefaultPageType],[IsOpenWord],[PageSize],[IsAutoDel],[EditorStyle] FROM " + TablePrefix.GetTableName("WebSiteInfo"));
    }
}
