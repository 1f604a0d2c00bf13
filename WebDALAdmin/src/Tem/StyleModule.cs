/*
 * Stores and reads template style module rows in one table whose name comes from
 * TablePrefix.GetTableName. Each public method opens its own Database, runs one statement,
 * disposes it, and maps rows onto the StyleModule model, so no state is kept between calls. Full
 * rows are mapped by DataRowToModel. Comma-separated id lists pass through ToIdList before they go
 * into IN clauses, and other single values are bound as DbParameters. Count methods return numbers
 * a caller can test for duplicate titles or paths. Paged listing comes back as JSON text, and
 * ReadTableFileNameToModel builds models from an exported XML schema and data file instead of the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Base;
using Base.Conn;
using Base.Page;
using StyleModuleModel = Web.Model.Admin.Tem.StyleModule;
using System.Text;
using Base.Error;
using Base.Fun;
using System.Globalization;

namespace Web.DAL.Admin.Tem
{
    public class StyleModule
    {
        #region 模块 -- (扩展部分)模块操作

        /// <summary>
        /// 检测数据库是否存在相应记录(用于添加检测 - 包含ID的结果集排除)
        /// <param name="SMModel">模块数据模型对像</param>
        /// </summary>
        public int ExistID(StyleModuleModel SMModel)
        {
            // Counts rows in the same mdbid that have this title but a different id, so a row
            // never collides with its own title. The id passes through fun.IsZero before it is
            // bound, and a result above zero means another module already uses the title.
            Database db = new Database();
            DbParameter[] SMParameter = new DbParameter[] {
                db.CreateParameter("@title",        SMModel.Title,              DbType.String),
                db.CreateParameter("@id",           fun.IsZero(SMModel.Id),     DbType.Int32),
                db.CreateParameter("@mdbid",        SMModel.Mdbid,              DbType.Int32)
            };

            // GetValue returns an object; its text form is parsed with int.Parse, so a non-numeric
            // scalar would throw here.
            int intCount = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] where [title]=@title and [id]<>@id and [mdbid]=@mdbid", SMParameter).ToString());
            db.Dispose();
            return intCount;
        }

        /// <summary>
        /// 检测数据库是否存在相应记录(用于修改检测 - 只检测标题)
        /// <param name="SMModel">模块数据模型对像</param>
        /// </summary>
        public int Exist(StyleModuleModel SMModel)
        {
            // Counts every row in this mdbid with the same title, with no id excluded, so a row
            // that already exists counts itself.
            Database db = new Database();

            DbParameter[] SMParameter = new DbParameter[] {
                db.CreateParameter("@title",        SMModel.Title,              DbType.String),
                db.CreateParameter("@mdbid",        SMModel.Mdbid,              DbType.Int32)
            };

            int intCount = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] where [title]=@title and [mdbid]=@mdbid", SMParameter).ToString());
            db.Dispose();
            return intCount;
        }

        /// <summary>
        /// 插入模块数据
        /// <param name="SMModel">模块数据模型对像</param>
        /// </summary>
        public StyleModuleModel Insert(StyleModuleModel SMModel)
        {
            Database db = new Database();

            // CssModiTime gets the current time as yyyy-MM-dd HH:mm:ss text only when Css has
            // text; an empty Css binds null, so a module without styles starts with no style
            // change time.
            DbParameter[] SMParameter = new DbParameter[] {
				db.CreateParameter("@Title",			SMModel.Title,			DbType.String),
				db.CreateParameter("@Item",				SMModel.Item,			DbType.String),
				db.CreateParameter("@NoItem",			SMModel.NoItem,			DbType.String),
				db.CreateParameter("@HeaderItem",		SMModel.HeaderItem,		DbType.String),
				db.CreateParameter("@FooterItem",		SMModel.FooterItem,		DbType.String),
				db.CreateParameter("@SeparItem", 		SMModel.SeparItem,		DbType.String),
				db.CreateParameter("@AlterItem", 		SMModel.AlterItem,		DbType.String),
				db.CreateParameter("@IsSysId",			SMModel.IsSysid,		DbType.Int32),
				db.CreateParameter("@Css",              SMModel.Css,            DbType.String),
				db.CreateParameter("@mdbid",		    SMModel.Mdbid,		    DbType.Int32),
				db.CreateParameter("@IsTem",            SMModel.IsTem,          DbType.Int32),
                db.CreateParameter("@Path",             SMModel.Path,           DbType.String),
                db.CreateParameter("@isuser",           SMModel.IsUser,         DbType.Int32),
                db.CreateParameter("@PathFile",         SMModel.PathFile,       DbType.String),
                db.CreateParameter("@CssModiTime",      SMModel.Css.Length > 0 ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : null,       DbType.DateTime)
			};

            // IsSysId, Path, isuser and PathFile are written only here; neither Update nor the
            // Update_* methods change them later.
            string sql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]([Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[IsSysId],[Css],[mdbid],[IsTem],[Path],[isuser],[PathFile],[CssModiTime]) VALUES(@Title,@Item,@NoItem,@HeaderItem,@FooterItem,@SeparItem,@AlterItem,@IsSysId,@Css,@mdbid,@IsTem,@Path,@isuser,@PathFile,@CssModiTime)";
            // GetNewID's result is written back as a string into the same model object, which is
            // then returned, so the caller's instance now carries the new Id.
            SMModel.Id = db.GetNewID(sql, SMParameter).ToString();
            db.Dispose();
            return SMModel;
        }

        /// <summary>
        /// 更新模块数据
        /// <param name="SMModel">模块数据模型对像</param>
        /// </summary>
        public int Update(StyleModuleModel SMModel)
        {
            // Rewrites Title, the six template parts, Css, mdbid and IsTem for one ID. IsSysId,
            // Path, isuser, PathFile and CssModiTime keep their stored values, so a Css change
            // here does not move CssModiTime; SetCssModiTime does that.
            Database db = new Database();
            DbParameter[] SMParameter = new DbParameter[] {
				db.CreateParameter("@Title",			SMModel.Title,			DbType.String),
				db.CreateParameter("@Item",				SMModel.Item,			DbType.String),
				db.CreateParameter("@NoItem",			SMModel.NoItem,			DbType.String),
				db.CreateParameter("@HeaderItem",		SMModel.HeaderItem,		DbType.String),
				db.CreateParameter("@FooterItem",		SMModel.FooterItem,		DbType.String),
				db.CreateParameter("@SeparItem", 		SMModel.SeparItem,		DbType.String),
				db.CreateParameter("@AlterItem", 		SMModel.AlterItem,		DbType.String),
                db.CreateParameter("@Css",              SMModel.Css,            DbType.String),
				db.CreateParameter("@mdbid",		    SMModel.Mdbid,		    DbType.Int32),
				db.CreateParameter("@IsTem",            SMModel.IsTem,          DbType.Int32),
				db.CreateParameter("@ID",		        SMModel.Id,		        DbType.Int32)
			};

            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [Title] = @Title,[Item] =@Item,[NoItem] = @NoItem,[HeaderItem] = @HeaderItem,[FooterItem] = @FooterItem,[SeparItem] = @SeparItem,[AlterItem] = @AlterItem,[Css]=@Css,[mdbid]=@mdbid,[IsTem]=@IsTem WHERE [ID]=@ID";
            int intResult = db.GetRowCount(sql, SMParameter);
            db.Dispose();
            return intResult;
        }

        /// <summary>
        /// (小数据)通过mdbid字段读取数据(只含ID,Path字段的小数据)
        /// <param name="mdbid">数据库类别</param>
        /// </summary>
        public List<StyleModuleModel> Read_Mdb(string mdbid)
        {
            Database db = new Database();
            // mdbid may hold several ids; ToIdList normalizes them before they are formatted into
            // the IN clause, e.g. "2, 5" becomes "2,5". Only ID and Path are selected, so all
            // other model fields stay at their defaults.
            DataTable dt = db.GetData(string.Format("Select [ID],[Path]  From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid] in({0})", ToIdList(mdbid)));
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            StyleModuleModel SMModel;
            foreach (DataRow dr in dt.Rows)
            {
                SMModel = new StyleModuleModel();
                SMModel.Id = dr["ID"].ToString();
                SMModel.Path = dr["Path"].ToString();
                lists.Add(SMModel);
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// (小数据)通过ID获取数据(只含ID,Path字段的小数据)
        /// <param name="id">数据ID</param>
        /// </summary>
        public List<StyleModuleModel> ReadList(string id)
        {
            Database db = new Database();
            // Same light read as Read_Mdb, but the list is matched against id instead of Mdbid.
            DataTable dt = db.GetData(string.Format("Select [Id],[Path] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [id] in({0})", ToIdList(id)));
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            StyleModuleModel SMModel;
            foreach (DataRow dr in dt.Rows)
            {
                SMModel = new StyleModuleModel();
                // dr["ID"] finds the column selected as [Id] because DataRow column lookup falls
                // back to a case-insensitive match when no exact name exists.
                SMModel.Id = dr["ID"].ToString();
                SMModel.Path = dr["Path"].ToString();
                lists.Add(SMModel);
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// (小数据)只读取所有的ID,Title
        /// </summary>
        public List<StyleModuleModel> ReadList_IDTitle()
        {
            Database db = new Database();
            // Reads every row with no filter or order, filling only Id and Title.
            DataTable dt = db.GetData("select [Id],[Title] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]");
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            StyleModuleModel SMModel;
            foreach (DataRow dr in dt.Rows)
            {
                SMModel = new StyleModuleModel();
                SMModel.Id = dr["id"].ToString();
                SMModel.Title = dr["Title"].ToString();
                lists.Add(SMModel);
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// 判断该目录是否系统预装模块模板
        /// <param name="Path"> 模板名称 </param>
        /// </summary>
        public int WwwSelnorexStyleIsexit(string Path)
        {
            Database db = new Database();
            DbParameter[] paramDel = new DbParameter[]{
                  db.CreateParameter("@Path",  Path,  DbType.String)
            };
            // Counts rows whose IsSysID equals 1 and whose Path equals the given text exactly; a
            // nonzero result marks the directory as used by a preinstalled module.
            int iResult = int.Parse(db.GetValue("Select Count([id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [IsSysID]=1 and [Path]=@Path", paramDel).ToString());
            db.Dispose();
            return iResult;
        }

        /// <summary>
        /// 读取(小数据need)根据Mdbid,Istem读取(小数据need)
        /// <param name="mdbid">数据库类别</param>
        /// <param name="istem">是否为模板文件</param>
        /// </summary>
        public List<StyleModuleModel> ReadList_Mdb(string mdbid, string istem)
        {  
            Database db = new Database();
            // mdbid passes through fun.IsZero before binding, while istem is bound exactly as
            // given.
            DbParameter[] SMParameter = new DbParameter[] {
                db.CreateParameter("@mdbid",        fun.IsZero(mdbid),          DbType.Int32),
                db.CreateParameter("@istem",        istem,                      DbType.Int32)
            };
            // Because the filter fixes IsTem to one value, the IsTem ordering has no effect here
            // and rows come out with the highest ID first.
            DataTable dt = db.GetData("select [Id],[Title],[IsTem] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid]=@mdbid and [IsTem]=@istem Order by [IsTem] Desc,[ID] Desc", SMParameter);
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            foreach (DataRow dr in dt.Rows)
            {
                StyleModuleModel SMModel = new StyleModuleModel();
                SMModel.Id = dr["id"].ToString();
                SMModel.Title = dr["Title"].ToString();
                SMModel.IsTem = dr["IsTem"].ToString();
                lists.Add(SMModel);
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// 读取(小数据need)By mdbid
        /// <param name="mdbid">数据库类别</param> 
        /// </summary>
        public List<StyleModuleModel> ReadList_Mdb(string mdbid)
        {  
            Database db = new Database();
            DbParameter[] SMParameter = new DbParameter[] {
                db.CreateParameter("@mdbid",        fun.IsZero(mdbid),          DbType.Int32)
            };
            // Without the IsTem filter, the ordering matters: rows with the higher IsTem value
            // come first, and each group is sorted by descending ID.
            DataTable dt = db.GetData("select [Id],[Title],[IsTem] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid]=@mdbid Order by [IsTem] Desc,[ID] Desc", SMParameter);
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            foreach (DataRow dr in dt.Rows)
            {
                StyleModuleModel SMModel = new StyleModuleModel();
                SMModel.Id = dr["id"].ToString();
                SMModel.Title = dr["Title"].ToString();
                SMModel.IsTem = dr["IsTem"].ToString();
                lists.Add(SMModel);
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// 用于判断传入ID是否存在(返回ID,若不存在,则返回"")
        /// <param name="id">模块ID</param>
        /// </summary>
        public string ReadIDIsExist(string id)
        {
            Database db = new Database();
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@ID", id, DbType.Int32) };
            // The scalar is converted to text and returned in place of the argument. What comes
            // back when no row matches depends on what GetValue returns for an empty result.
            id = db.GetValue("Select [ID] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [ID]=@ID", SMParameter).ToString();
            db.Dispose();
            return id;
        }

        /// <summary> 
        /// 读取某行数据
        /// <param name="id">数据ID</param>
        /// </summary>
        public StyleModuleModel Read(string id)
        {
            StyleModuleModel SMModel = null;
            Database db = new Database();
            DataTable dt = new DataTable();
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@id", id, DbType.Int32) };
            // Selects all sixteen columns that DataRowToModel reads; dropping any of them would
            // make its column indexer throw.
            dt = db.GetData("select [ID],[Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem],[IsUser],[Path],[PathFile],[IsSysID],[CssModiTime] From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] where [id]=@id", SMParameter);
            db.Dispose();
            // Only the first row is used. When no row matches, the method returns null, so callers
            // must check before they use the result.
            if (dt.Rows.Count > 0)
            {
                SMModel = DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return SMModel;
        }

        /// <summary>
        /// 读取列表(根据mdbid,IsTem,Title)
        /// <param name="MdbID">数据库类别 </param>
        /// <param name="IsTem">是否为模板文件</param>
        /// <param name="Title">传标题</param>
        /// </summary>
        public List<StyleModuleModel> ReadList(string MdbID, string IsTem, string Title)
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            DbParameter[] paramDel = new DbParameter[]{
					    db.CreateParameter("@Title",Title,DbType.String),
					    db.CreateParameter("@IsTem",IsTem,DbType.Int32),
					    db.CreateParameter("@MdbID",MdbID,DbType.Int32)
			    };

            // All three values must match exactly; when nothing matches, the method returns an
            // empty list, not null.
            string sql = "SELECT [ID],[Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem],[IsUser],[Path],[PathFile],[IsSysID],[CssModiTime] FROM [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Title]=@Title and [IsTem]=@IsTem and [MdbID]=@MdbID";
            dt = db.GetData(sql, paramDel);
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    lists.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// 读取列表
        /// </summary>
        public List<StyleModuleModel> ReadList()
        {
            Database db = new Database();
            DataTable dt = new DataTable();
            // Loads every column of every row with no filter, mapping each row through
            // DataRowToModel.
            dt = db.GetData("SELECT [ID],[Title],[Item],[NoItem],[HeaderItem],[FooterItem],[SeparItem],[AlterItem],[Css],[mdbid],[IsTem],[IsUser],[Path],[PathFile],[IsSysID],[CssModiTime] FROM [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]");
            db.Dispose();
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    lists.Add(DataRowToModel(dr));
                }
            }
            dt.Dispose();
            return lists;
        }

        /// <summary>
        /// 批量删除模块数据(根据mdbid).
        /// <param name="mdbid">数据库</param>
        /// </summary>
        public int Delete_Mdb(string mdbid)
        {
            Database db = new Database();
            // Removes every row whose Mdbid is in the list in one statement. A non-numeric entry
            // makes ToIdList throw before any SQL runs.
            int i;
            try
            {
                i = db.GetRowCount(string.Format("delete From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [Mdbid] in({0})", ToIdList(mdbid)));
            }
            finally
            {
                db.Dispose();
            }
            return i;
        }

        /// <summary>
        /// 设置样式修改时间
        /// </summary>
        public int SetCssModiTime(string ID)
        {
            // Stamps CssModiTime with the current local time as yyyy-MM-dd HH:mm:ss text bound as
            // DbType.DateTime. Update leaves this column alone, so this call is what records a
            // style change after the insert.
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [CssModiTime]=@CssModiTime Where [ID]=@ID";
            DbParameter[] paramParameter = new DbParameter[]{
					    db.CreateParameter("@CssModiTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
					    db.CreateParameter("@ID", ID, DbType.Int32)
			    };

            int intResult = db.GetRowCount(sql, paramParameter);
            db.Dispose();
            return intResult;
        } 

        /// <summary>
        /// 删除模块数据.
        /// <param name="id">数据ID</param>
        /// </summary>
        public int Delete(string id)
        {
            Database db = new Database();
            // Same shape as Delete_Mdb, but the normalized list is matched against id.
            int i = db.GetRowCount(string.Format("delete From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [id] in({0})", ToIdList(id)));
            db.Dispose();
            return i;
        }


        /// <summary>
        /// 用于替换(检测模块路径是否存在 用于修改时选择)
        /// <param name="ID">模块ID</param>
        /// <param name="Path">路径</param>
        /// </summary>
        public int SelectPathNoID(string ID,string Path)
        {
            // Counts rows other than ID that already use this Path; zero means the path is free
            // for this module to take.
            Database db = new Database();
            DbParameter[] paramDel = new DbParameter[]{
                db.CreateParameter("@ID",   ID,     DbType.Int32),
                db.CreateParameter("@Path", Path,   DbType.String)
            };
            int iReuslt = int.Parse(db.GetValue("Select Count([id]) From [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] Where [ID]<>@ID and [Path]=@Path", paramDel).ToString());
            db.Dispose();
            return iReuslt;
        }

        /// <summary>
        /// 读取该目录下的所有模块信息(模块ID,Title,istem,path,IsSysID,isuser)
        /// <param name="MdbId">数据库ID 1○通过该列表读取需要的数据 2○可以返回一个mode </param>
        /// <param name="PageSize">每页显示条数</param>
        /// </summary>
        public string View(string MdbId,int PageSize)
        {
            // Paging is delegated to Dividepage. The method sets its table, order, index column,
            // field list and filter, then reads one page of rows and the totals.
            StringBuilder sb = new StringBuilder();
            DataTable dt = new DataTable();
            Dividepage dp = new Dividepage();
            try
            {
                // A zero or negative PageSize falls back to 15 rows per page.
                if (PageSize <= 0) PageSize = 15;
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "]";
                dp.OrderBy = "order by [id] desc";
                dp.Index = "[id]";
                dp.Field = "[Id],[Title],[isuser],[IsTem],[Path],[IsSysID]";
                // MdbId is trimmed, parsed and written back as an invariant integer before it goes
                // into the filter text, e.g. " 12 " gives " [MdbId]=12". Null or non-numeric input
                // throws here and lands in the catch block.
                dp.Filter = " [MdbId]=" + int.Parse(MdbId.Trim(), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                dt = dp.getrows();
                // The page number and total row count that dp reports are passed with the rows
                // into the JSON text.
                sb.Append(Json.DataTable2Json(dp.Page, dp.TotalRow, dt, null));
            }
            catch (Exception er)
            {
                // Any failure is logged and swallowed, so the caller then gets an empty string
                // instead of an exception.
                Error.WriteError(er);
            }
            finally
            {
                // dt and dp are disposed on every path, including after an error.
                dt.Dispose();
                dp.Dispose();
            }
            return sb.ToString();
        }

        /// <summary>
        /// 将导出的模块xml文件转换为数据
        /// </summary>
        /// <returns></returns>
        public List<StyleModuleModel> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            //将查询结果转换为列表
            List<StyleModuleModel> lists = new List<StyleModuleModel>();
            // The schema must be read before the data so the table already has its columns and
            // types; ReadXml then fills rows into them.
            DataTable dt = new DataTable();
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {
                // Only the lower-cased keys of this map are tested, so each field is copied only
                // when the file has that column, in any letter case. A file without a column
                // leaves that field at the model default. The later dr["ID"] style lookups then
                // find the column through DataRow's case-insensitive fallback.
                Dictionary<string, string> keys = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    keys.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    StyleModuleModel model = new StyleModuleModel();
                    if (keys.ContainsKey("id")) { model.Id = dr["ID"].ToString(); }
                    if (keys.ContainsKey("title")) { model.Title = dr["Title"].ToString(); }
                    if (keys.ContainsKey("item")) { model.Item = dr["Item"].ToString(); }
                    if (keys.ContainsKey("noitem")) { model.NoItem = dr["NoItem"].ToString(); }
                    if (keys.ContainsKey("headeritem")) { model.HeaderItem = dr["HeaderItem"].ToString(); }
                    if (keys.ContainsKey("footeritem")) { model.FooterItem = dr["FooterItem"].ToString(); }
                    if (keys.ContainsKey("separitem")) { model.SeparItem = dr["SeparItem"].ToString(); }
                    if (keys.ContainsKey("alteritem")) { model.AlterItem = dr["AlterItem"].ToString(); }
                    if (keys.ContainsKey("css")) { model.Css = dr["Css"].ToString(); }
                    if (keys.ContainsKey("mdbid")) { model.Mdbid = dr["mdbid"].ToString(); }
                    if (keys.ContainsKey("istem")) { model.IsTem = dr["IsTem"].ToString(); }
                    // IsUser is normalized the same way as in DataRowToModel: "true", "1" or "-1"
                    // in any case become "1", and anything else becomes "0".
                    if (keys.ContainsKey("isuser")) { model.IsUser = dr["IsUser"].ToString().ToLower().Equals("true") || dr["IsUser"].ToString().ToLower().Equals("1") || dr["IsUser"].ToString().ToLower().Equals("-1") ? "1" : "0"; }
                    if (keys.ContainsKey("path")) { model.Path = dr["Path"].ToString(); }
                    if (keys.ContainsKey("pathfile")) { model.PathFile = dr["PathFile"].ToString(); }
                    if (keys.ContainsKey("issysid")) { model.IsSysid = dr["IsSysID"].ToString(); }
                    if (keys.ContainsKey("cssmoditime")) { model.CssModiTime = dr["CssModiTime"].ToString(); }
                    lists.Add(model);
                }
            }
            dt.Dispose();
            return lists;
        }
         
        /// <summary>
        /// 更新某行数据:更新列表模版
        /// <param name="ID">数据ID</param>
        /// <param name="Content">列表模板内容</param>
        /// </summary>
        public void Update_Item(string ID, string Content)
        {
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [Item] = @Item WHERE [id]=@ID";
            // Content passes through fun.NoCon before it is stored. The ExeSql result is
            // discarded, so the caller cannot tell whether any row had this ID.
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@Item", fun.NoCon(Content), DbType.String), db.CreateParameter("@ID", ID, DbType.Int32) };
            db.ExeSql(sql, SMParameter);
            db.Dispose();
        }

        /// <summary>
        /// 更新某行数据:更新该分类只有一条信息的模版
        /// <param name="ID">数据ID</param>
        /// <param name="Content">只有一条信息模板内容</param>
        /// </summary>
        public void Update_NoItem(string ID, string Content)
        {
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [NoItem] = @NoItem WHERE [id]=@ID";
            // Same pattern as Update_Item, but only the NoItem column is written.
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@NoItem", fun.NoCon(Content), DbType.String), db.CreateParameter("@ID", ID, DbType.Int32) };
            db.ExeSql(sql, SMParameter);
            db.Dispose();
        }

        /// <summary>
        /// 更新某行数据:更新页面顶部模版
        /// <param name="ID">数据ID</param>
        /// <param name="Content">页面顶部内容模板内容</param>
        /// </summary>
        public void Update_HeaderItem(string ID, string Content)
        {
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [HeaderItem] = @HeaderItem WHERE [id]=@ID";
            // Same pattern as Update_Item, but only the HeaderItem column is written.
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@HeaderItem", fun.NoCon(Content), DbType.String), db.CreateParameter("@ID", ID, DbType.Int32) };
            db.ExeSql(sql, SMParameter);
            db.Dispose();
        }

        /// <summary>
        /// 更新某行数据:更新页面底部模版
        /// <param name="ID">数据ID</param>
        /// <param name="Content">页面底部模板内容</param>
        /// </summary>
        public void Update_FooterItem(string ID, string Content)
        {
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [FooterItem] = @FooterItem WHERE [id]=@ID";
            // Same pattern as Update_Item, but only the FooterItem column is written.
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@FooterItem", fun.NoCon(Content), DbType.String), db.CreateParameter("@ID", ID, DbType.Int32) };
            db.ExeSql(sql, SMParameter);
            db.Dispose();
        }

        /// <summary>
        /// 更新某行数据:间隔模板
        /// <param name="ID">数据ID</param>
        /// <param name="Content">间隔模板</param>
        /// </summary>
        public void Update_SeparItem(string ID, string Content)
        {
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [SeparItem] = @SeparItem WHERE [id]=@ID";
            // Same pattern as Update_Item, but only the SeparItem column is written.
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@SeparItem", fun.NoCon(Content), DbType.String), db.CreateParameter("@ID", ID, DbType.Int32) };
            db.ExeSql(sql, SMParameter);
            db.Dispose();
        }

        /// <summary>
        /// 更新某行数据:替换模板
        /// <param name="ID">数据ID</param>
        /// <param name="Content">替换模板</param>
        /// </summary>
        public void Update_AlterItem(string ID, string Content)
        {
            Database db = new Database();
            string sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_StyleModule") + "] SET [AlterItem] = @AlterItem WHERE [id]=@ID";
            // Same pattern as Update_Item, but only the AlterItem column is written.
            DbParameter[] SMParameter = new DbParameter[] { db.CreateParameter("@AlterItem", fun.NoCon(Content), DbType.String), db.CreateParameter("@ID", ID, DbType.Int32) };
            db.ExeSql(sql, SMParameter);
            db.Dispose();
        }

        /// <summary>
        /// 将逗号分隔的ID串转为整数列表
        /// <param name="ids">ID串</param>
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Null becomes an empty string, which is then split on commas. Each trimmed, non-empty
            // piece is parsed as an int and written back in invariant form, so only integer text
            // reaches the SQL. For example, " 3, 7,,12" gives "3,7,12". "3,a" throws
            // FormatException, a value beyond the int range throws OverflowException, and null or
            // empty input yields an empty string.
            List<string> list = new List<string>();
            foreach (string part in (ids ?? string.Empty).Split(','))
            {
                string s = part.Trim();
                if (s.Length > 0) list.Add(int.Parse(s, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary> 
        /// 将数据行转为数据模型对像
        /// <param name="dr">数据类</param>
        /// </summary>
        private StyleModuleModel DataRowToModel(DataRow dr)
        {
            // Every value is converted with ToString, so a DBNull becomes an empty string. The row
            // must contain all sixteen columns, or the indexer throws.
            StyleModuleModel SMModel = new StyleModuleModel();
            SMModel.Id = dr["ID"].ToString();
            SMModel.Title = dr["Title"].ToString();
            SMModel.Item = dr["Item"].ToString();
            SMModel.NoItem = dr["NoItem"].ToString();
            SMModel.HeaderItem = dr["HeaderItem"].ToString();
            SMModel.FooterItem = dr["FooterItem"].ToString();
            SMModel.SeparItem = dr["SeparItem"].ToString();
            SMModel.AlterItem = dr["AlterItem"].ToString();
            SMModel.Css = dr["Css"].ToString();
            SMModel.Mdbid = dr["mdbid"].ToString();
            SMModel.IsTem = dr["IsTem"].ToString();
            // Lower-cased "true", "1" or "-1" become "1", and anything else, including empty,
            // becomes "0". For example, a boolean True reads as "True", lower-cases to "true" and
            // yields "1".
            SMModel.IsUser = dr["IsUser"].ToString().ToLower().Equals("true") || dr["IsUser"].ToString().ToLower().Equals("1") || dr["IsUser"].ToString().ToLower().Equals("-1") ? "1" : "0";
            SMModel.Path = dr["Path"].ToString();
            SMModel.PathFile = dr["PathFile"].ToString();
            SMModel.IsSysid = dr["IsSysID"].ToString();
            SMModel.CssModiTime = dr["CssModiTime"].ToString();
            return SMModel;
        }

        #endregion
    }
}
