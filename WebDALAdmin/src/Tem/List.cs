/*
 * Reads and writes rows of one page-template table whose real name comes from
 * TablePrefix.GetTableName, and each method opens its own Database object and disposes it before
 * returning. Caller values go in as DbParameters. Comma-separated ID lists are first passed
 * through SafeIds, which keeps only digits and commas, and are then spliced into IN(...) or
 * equality clauses. Every list read goes through ReadListWhere_DataTable, and DataRowToModel maps
 * its rows into models. View instead pages a self-join through Dividepage and returns JSON, and
 * ReadTableFileNameToModel builds models from an XML schema and data file rather than the
 * database.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Fun;
using Base.Error;
using Base.Page;
using Web.Model.Admin.Tem;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Base.DataBase;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Holds no fields or state, so its methods are independent of each other and may be called in
    /// any order.
    /// </summary>
    public class List
    {
        /// <summary>
        /// 判断是否重复
        /// </summary>
        /// <param name="LModel"></param>
        /// <returns></returns>
        public int ExistID(Web.Model.Admin.Tem.List LModel)
        {
            // Counts rows in the same class whose title or whose path matches, leaving out the row
            // with the given id so an edited row does not clash with itself. A result above zero
            // means a duplicate: renaming row 7 to a title already used by row 3 of the same class
            // returns 1.
            Database DB = new Database();
            DbParameter[] arrParms = 
			{
				DB.CreateParameter("@Title", LModel.Title,DbType.String),                                                           
                DB.CreateParameter("@path", LModel.Path, DbType.String), 
                DB.CreateParameter("@classid", LModel.Classid.IsZero(), DbType.Int32), 
                DB.CreateParameter("@id", LModel.Id.IsZero(), DbType.Int32)
			};
            // The scalar from GetValue is turned into text and parsed back, so int.Parse throws if
            // that text is not an integer.
            int ExistNum = int.Parse(DB.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] where ([title]=@title or [path]=@path) and [classid]=@classid and [id]<>@id", arrParms).ToString());
            DB.Dispose();
            return ExistNum;
        }

        /// <summary>
        /// 判断是否重复
        /// </summary>
        /// <param name="LModel"></param>
        /// <returns></returns>
        public int Exist(Web.Model.Admin.Tem.List LModel)
        {
            // Same test as ExistID but no row is excluded, so it suits a row that does not exist
            // yet: any row in the class sharing either the title or the path counts.
            Database DB = new Database();
            DbParameter[] arrParms = 
			{
				DB.CreateParameter("@Title", LModel.Title,DbType.String),                                                           
                DB.CreateParameter("@path", LModel.Path, DbType.String), 
                DB.CreateParameter("@classid", LModel.Classid.IsZero(), DbType.Int32)
			};
            int ExistNum = int.Parse(DB.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] where ([title]=@title or [path]=@path) and [classid]=@classid", arrParms).ToString());
            DB.Dispose();
            return ExistNum;
        }

        /// <summary>
        /// Adds one row and writes the identity returned by GetNewID back into LModel.Id, returning
        /// the same object so the caller has the new key without a second query. IsNoClassCss and
        /// the two style times are not written by this statement.
        /// </summary>
        public Web.Model.Admin.Tem.List Insert(Web.Model.Admin.Tem.List LModel)
        {
            Database DB = new Database();
            DbParameter[] arrParms = 
			{
				DB.CreateParameter("@Title", LModel.Title,DbType.String),
                DB.CreateParameter("@IsSys", LModel.Issys, DbType.Int32),
                DB.CreateParameter("@Path", LModel.Path, DbType.String),
				DB.CreateParameter("@Classid", LModel.Classid.IsZero(), DbType.Int32),
				DB.CreateParameter("@ListID", LModel.ListID.IsZero(), DbType.Int32),                
                DB.CreateParameter("@FileName", LModel.FileName,DbType.String)
			};
            string strSql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_List") + "]([Title],[IsSys],[Path],[Classid],[ListID],[FileName])VALUES(@Title,@IsSys,@Path,@Classid,@ListID,@FileName)";
            LModel.Id = DB.GetNewID(strSql, arrParms).ToString();
            DB.Dispose();
            return LModel;
        }

        /// <summary>
        /// 修改模板路径
        /// </summary>
        /// <param name="path"></param>
        public void UpdatePath(string id, string path)
        {
            // Changes only the Path column of one row; both values are bound as parameters, with
            // id sent as Int32.
            Database DB = new Database();
            DbParameter[] arrParms =
            {       
                DB.CreateParameter("@Path",path,DbType.String),        
                DB.CreateParameter("@ID",id, DbType.Int32)
            };
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [Path]=@Path Where [Id]=@ID", arrParms);
            DB.Dispose();
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="LModel"></param>
        /// <returns></returns>
        public int UpdateClassID(Web.Model.Admin.Tem.List LModel)
        {
            // Overwrites the title, the linked template, the linked file name and the class of one
            // row. It returns the count from GetRowCount, so 0 means no row had that ID. Path,
            // IsSys and IsNoClassCss are left as they were.
            Database DB = new Database();
            DbParameter[] arrParms = 
			{
                DB.CreateParameter("@Title", LModel.Title, DbType.String), 
				DB.CreateParameter("@ListID", LModel.ListID.IsZero(),DbType.Int32), 
				DB.CreateParameter("@FileName", LModel.FileName,DbType.String), 
				DB.CreateParameter("@ClassID", LModel.Classid.IsZero(),DbType.Int32),         
				DB.CreateParameter("@ID", LModel.Id,DbType.Int32)
			};
            string SQL = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_List") + "] SET [Title] = @Title,[ListID]=@ListID,[FileName]=@FileName,[ClassID]=@ClassID WHERE [ID]=@ID";
            int RowNum = DB.GetRowCount(SQL, arrParms);
            DB.Dispose();
            return RowNum;
        }

        /// <summary>
        /// 更新(不修改所属类模板)
        /// </summary>
        /// <param name="LModel"></param>
        /// <returns></returns>
        public int UpdateNoClassID(Web.Model.Admin.Tem.List LModel)
        {
            // Same as UpdateClassID, but ClassID is not in the SET list, so the template stays in
            // its current class.
            Database DB = new Database();
            DbParameter[] arrParms = 
			{
                DB.CreateParameter("@Title", LModel.Title, DbType.String), 
				DB.CreateParameter("@ListID", LModel.ListID.IsZero(),DbType.Int32), 
				DB.CreateParameter("@FileName", LModel.FileName,DbType.String), 
				DB.CreateParameter("@ID", LModel.Id,DbType.Int32)
			};
            string SQL = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_List") + "] SET [Title] = @Title,[ListID]=@ListID,[FileName]=@FileName WHERE [ID]=@ID";
            int RowNum = DB.GetRowCount(SQL, arrParms);
            DB.Dispose();
            return RowNum;
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string ids)
        {
            // Removes every row whose ID is in the list after SafeIds has stripped all other
            // characters, and returns how many rows went. Rows in other templates that point here
            // through ListID are left as they are; UpdateListLink is the method that clears those
            // links.
            Database DB = new Database();
            int rowNum = DB.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_List") + "] WHERE [ID] in({0})", SafeIds(ids)));
            DB.Dispose();
            return rowNum;
        }

        /// <summary>
        /// 删除类模版下的所有页面
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public int DeleteOnClass(string ClassID)
        {
            // Removes all templates belonging to the listed classes; ClassID may hold several IDs
            // separated by commas.
            Database DB = new Database();
            int rowNum = DB.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_List") + "] WHERE [ClassID] in({0})", SafeIds(ClassID)));
            DB.Dispose();
            return rowNum;
        }


        /// <summary>
        /// 更新其他页面里对该页面的关联
        /// </summary>
        /// <param name="listid"></param>
        public void UpdateListLink(string listid)
        {
            // Clears the link on every row that points at one of the listed templates by setting
            // ListID to 0 and FileName to an empty string. Afterwards those rows match the
            // [ListID]=0 filter used by ReadList and ReadListNoID.
            Database DB = new Database();
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Set [Listid]=0,[FileName]='' Where [Listid] in(" + SafeIds(listid) + ")");
            DB.Dispose();
        }


        /// <summary>
        /// 更新类模板下的其他页面
        /// </summary>
        /// <returns></returns>
        public void UpdateListLinkOnClass(string ClassID)
        {
            // Same reset as UpdateListLink, but the targets are found by a subquery: every row
            // whose ListID points at any template belonging to the listed classes.
            Database DB = new Database();
            DB.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [Listid]=0,[FileName]='' Where [Listid] in(Select [Id] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ClassID] in(" + SafeIds(ClassID) + "))");
            DB.Dispose();
        }

        /// <summary>
        /// 设置系统页
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int SetIsSys(string ID, string IsSys)
        {
            // Sets the IsSys flag of every listed ID to one value, which is bound as an Int32
            // parameter, and returns the number of rows changed.
            Database DB = new Database();
            DbParameter[] arrParms =
            {
                DB.CreateParameter("@IsSys", IsSys, DbType.Int32)
            };
            int rowNum = DB.GetRowCount(string.Format("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [Issys]=@IsSys WHERE [ID] in({0})", SafeIds(ID)), arrParms);
            DB.Dispose();
            return rowNum;
        }

        /// <summary>
        /// 设置独立模板
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public int SetNoClassCss(string ID, string IsNoClassCss)
        {
            // Works like SetIsSys but writes the IsNoClassCss flag. ReadOnIsNoClssList leaves out
            // rows where this flag is 1.
            Database DB = new Database();
            DbParameter[] arrParms =
            {
                DB.CreateParameter("@IsNoClassCss", IsNoClassCss, DbType.Int32)
            };
            int rowNum = DB.GetRowCount(string.Format("Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [IsNoClassCss]=@IsNoClassCss WHERE [ID] in({0})", SafeIds(ID)), arrParms);
            DB.Dispose();
            return rowNum;
        }


        /// <summary>
        /// 设置模板的创建时间
        /// </summary>
        /// <param name="ID"></param>
        public void SetCssTime(string ID)
        {
            // Stamps CssCreateTime with the current local time. The time is formatted to whole
            // seconds before it is bound, so fractions of a second are dropped. The ID is spliced
            // into an equality test after SafeIds instead of being bound.
            Database DB = new Database();
            string SQL = "Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [CssCreateTime]=@CssCreateTime Where [ID]=" + SafeIds(ID);
            DbParameter[] DbPams ={
					            DB.CreateParameter("@CssCreateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime)
			                    };
            DB.ExeSql(SQL, DbPams);
            DB.Dispose();
        }

        /// <summary>
        /// 设置模板的修改时间
        /// </summary>
        /// <param name="ID"></param>
        public void SetCssModiTime(string ID)
        {
            // Same as SetCssTime but stamps CssModiTime, giving the time the style was last
            // changed.
            Database DB = new Database();
            string SQL = "Update [" + TablePrefix.GetTableName("Tem_Tem_List") + "] set [CssModiTime]=@CssModiTime Where [ID]=" + SafeIds(ID);
            DbParameter[] DbPams ={
					            DB.CreateParameter("@CssModiTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),DbType.DateTime)
			                    };
            DB.ExeSql(SQL, DbPams);
            DB.Dispose();
        }

        /// <summary>
        /// 读取模板的创建时间
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public string GetCssTime(String ID)
        {
            // Returns the CssCreateTime of one row as text produced by ToString on the scalar
            // GetValue returns.
            Database DB = new Database();
            string Time = DB.GetValue("Select [CssCreateTime] From [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [ID]=" + SafeIds(ID)).ToString();
            DB.Dispose();
            return Time;
        }

        /// <summary>
        /// 读取栏目模板
        /// </summary>
        /// <returns></returns>
        private List<Web.Model.Admin.Tem.List> ReadListWhere(int top, string Where, string OrderBy)
        {
            // Maps each row from ReadListWhere_DataTable into a model, keeping the query's order.
            // An empty result gives an empty list, never null.
            DataTable dt = ReadListWhere_DataTable(top, Where, OrderBy);
            List<Web.Model.Admin.Tem.List> modelList = new List<Web.Model.Admin.Tem.List>();
            foreach (DataRow dr in dt.Rows)
            {
                modelList.Add(DataRowToModel(dr));
            }

            dt.Dispose();
            return modelList;
        }

        private DataTable ReadListWhere_DataTable(int top, string Where, string OrderBy)
        {
            Database DB = new Database();
            // Selects exactly the columns DataRowToModel reads. {2} adds "top N" only when top is
            // positive, and {0} and {1} take the caller's WHERE and ORDER BY text as it is. For
            // example, top 1 with "WHERE [ClassID] in(5)" and "order by [id]" gives "select top 1
            // [ID],... from [table] WHERE [ClassID] in(5) order by [id]".
            string SelectSql = string.Format("select {2} [ID],[Title],[IsSys],[Path],[Classid],[ListID],[FileName],[IsNoClassCss],[CssModiTime],[CssCreateTime] from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] {0} {1}", Where, OrderBy, top > 0 ? "top " + top : "");
            // When a row limit is used, the built query is also passed through
            // Difference.SelectTop, and the text it returns is what runs.
            if (top > 0)
            {
                SelectSql = Difference.SelectTop("", SelectSql);
            }
            DataTable dt = DB.GetData(SelectSql);
            DB.Dispose();
            return dt;
        }

        /// <summary>
        /// 读取栏目模板
        /// </summary>
        /// <param name="ID">模板ID列表,用半角逗号隔开，如：1,2,3,4</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.List> ReadList(string id)
        {
            // Returns all templates whose ID is in the list. No ORDER BY is given, so the rows
            // come in whatever order the database returns them.
            return ReadListWhere(0, string.Format("WHERE [ID] in({0})", SafeIds(id)), "");
        }




        /// <summary>
        /// 读取栏目模板列表 只读取不是独立模版的
        /// </summary>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.List> ReadOnIsNoClssList(string Classid)
        {
            // Fills only Id in each model and leaves every other property at its default, so these
            // objects carry nothing but ids. Rows whose IsNoClassCss is 1 are left out, while NULL
            // or any other value is kept by the <> test only when it is non-null.
            Database DB = new Database();
            global::System.Data.DataTable dt = DB.GetData("select [ID] from [" + TablePrefix.GetTableName("Tem_Tem_List") + "] where [Classid]=" + SafeIds(Classid) + " and [IsNoClassCss]<>1");
            DB.Dispose();
            List<Web.Model.Admin.Tem.List> modelList = new List<Web.Model.Admin.Tem.List>();
            foreach (global::System.Data.DataRow dr in dt.Rows)
            {
                Web.Model.Admin.Tem.List mod = new Web.Model.Admin.Tem.List();
                mod.Id = dr["ID"].ToString();
                modelList.Add(mod);
            }
            dt.Dispose();
            return modelList;
        }

        /// <summary>
        /// 取得栏目集合
        /// </summary>
        /// <param name="ClassID">栏目ID,多个栏目ID用逗号分隔开</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.List> ReadClassList(string ClassID)
        {
            // Full models for every template in the listed classes, built through ReadListWhere.
            return ReadListWhere(0, string.Format("WHERE [ClassID] in({0})", SafeIds(ClassID)), "");
        }


        /// <summary>
        /// 取得栏目集合 
        /// </summary>
        /// <param name="ClassID">栏目Id,多个栏目ID用逗号分隔开</param>
        /// <returns></returns>
        public global::System.Data.DataTable ReadClassList_DataTable(string ClassID)
        {
            // Same rows as ReadClassList, but returned as the raw DataTable without mapping; the
            // caller owns it and should dispose it.
            return ReadListWhere_DataTable(0, string.Format("WHERE [ClassID] in({0})", SafeIds(ClassID)), "");
        }


        /// <summary>
        /// 读取某个栏目下排序第一的模板
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.List ReadListTopOne(string ClassID)
        {
            // Asks for at most one row ordered by id, so it returns the template with the lowest
            // id in the listed classes, or null when there is none.
            List<Web.Model.Admin.Tem.List> M = ReadListWhere(1, string.Format("WHERE [ClassID] in({0})", SafeIds(ClassID)), "order by [id]");
            Web.Model.Admin.Tem.List Model = null;
            if (M.Count > 0)
            {
                Model = M[0];
            }
            return Model;
        }


        /// <summary>
        /// 读取栏目模板
        /// </summary>
        /// <param name="ID">模板ID列表,用半角逗号隔开，如：1,2,3,4</param>
        /// <returns></returns>
        public Web.Model.Admin.Tem.List Read(string id)
        {
            // Returns the first model from ReadList, or null. If id names several IDs, only the
            // first in database order comes back.
            List<Web.Model.Admin.Tem.List> M = ReadList(id);
            if (M.Count > 0)
            {
                return M[0];
            }
            return null;
        }


        /// <summary>
        /// 读取目录及系统模版 
        /// </summary>
        /// <param name="ClassID">类模版ID</param>
        /// <param name="ListID">内容页ID</param>
        /// <param name="ID"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.List> ReadList(string ClassID, string ListID, string ID)
        {
            // Returns templates of one class that are system pages or are the given ID, highest id
            // first. When ListID is exactly "0", rows that link to another template are also
            // excluded. With IsZero giving 3 and 12 and ListID "0", the filter reads: where
            // [Classid]=3 and [ListID]=0 and ([issys]<>0 or [id]=12).
            return ReadListWhere(0, string.Format(" where [Classid]={0} " + (ListID.Equals("0") ? "and [ListID]=0 " : "") + " and ([issys]<>0 or [id]={1})", ClassID.IsZero(), ID.IsZero()), " order by [id] desc");
        }


        /// <summary>
        /// 读取某个类模板下的模板列表
        /// </summary>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.List> ReadListNoID(string ClassID, string ID)
        {
            // Templates of the class that link to no other template, excluding the given ID,
            // highest id first; the ID and class pass through IsZero and are spliced into the
            // text.
            return ReadListWhere(0, string.Format("where [Classid]={0} and [ListID]=0 and [id]<>{1}", ClassID.IsZero(), ID.IsZero()), " order by [id] desc");
        }


        /// <summary>
        /// 根据文章布局ID取得模板集合 
        /// </summary>
        /// <param name="ListID">内容页ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.Tem.List> ReadOnListID(string ListID)
        {
            // Every template whose ListID equals the given value, that is, the templates that link
            // to it.
            return ReadListWhere(0, "Where [Listid]=" + SafeIds(ListID), "");
        }


        /// <summary>
        /// 查看模板列表
        /// </summary>
        /// <param name="PageSize"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string View(int PageSize, string ClassID)
        {
            // Pages a left self-join: alias a is each template and b is the template it links to
            // through ListId. So b.[title] is the linked template's title, or null when there is
            // no link. Dividepage applies the page size, order, index column and class filter, and
            // the page number and total row count it reports go into the JSON.
            StringBuilder sbTopic = new StringBuilder();
            global::System.Data.DataTable diview = new global::System.Data.DataTable();
            Dividepage dlpage = new Dividepage();
            try
            {
                dlpage.PageSize = PageSize;
                dlpage.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_List") + "] a left join [" + TablePrefix.GetTableName("Tem_Tem_List") + "] as b on (a.[ListId]=b.[id])";
                dlpage.OrderBy = "order by a.[id]";
                dlpage.Index = "a.[id]";
                dlpage.Field = "a.[Id],a.[Classid],a.[Path],a.[Title],a.[isnoclasscss],a.[IsSys],b.[title]";
                dlpage.Filter = " a.[Classid]=" + ClassID.IsZero();
                diview = dlpage.getrows();
                sbTopic.Append(Base.Conn.Json.DataTable2Json(dlpage.Page, dlpage.TotalRow, diview, null));
            }
            catch (Exception ex)
            {
                // On any failure the exception is logged and sbTopic stays empty, so the method
                // returns an empty string instead of throwing.
                Error.WriteError(ex);
            }
            finally
            {
                // Runs on success and on failure. diview is created before the try block, so it is
                // never null here.
                diview.Dispose();
                dlpage.Dispose();
            }
            return sbTopic.ToString();
        }

        /// <summary>
        /// Reads the schema before the data so the columns exist with their declared types when
        /// ReadXml fills the rows. Each property is set only when the file has a column of that
        /// name in any letter case, and missing columns leave the model default. The style times
        /// are never read from the file.
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Web.Model.Admin.Tem.List> ListModel = new List<Web.Model.Admin.Tem.List>();
            DataTable dt = new DataTable();
            dt.ReadXmlSchema(FileNameSchema);
            dt.ReadXml(FileName);
            if (dt != null && dt.Rows.Count > 0)
            {
                Dictionary<string, string> ColNames = new Dictionary<string, string>();
                foreach (DataColumn col in dt.Columns)
                {
                    // Keys are lowercased for the case-insensitive checks below. Two columns whose
                    // names differ only in case would make Add throw on the duplicate key.
                    ColNames.Add(col.ColumnName.ToLower(), col.ColumnName);
                }

                foreach (DataRow dr in dt.Rows)
                {
                    Web.Model.Admin.Tem.List Model = new Web.Model.Admin.Tem.List();
                    if (ColNames.ContainsKey("id"))
                    {
                        Model.Id = dr["ID"].ToString();
                    }
                    if (ColNames.ContainsKey("title"))
                    {
                        Model.Title = dr["Title"].ToString();
                    }
                    if (ColNames.ContainsKey("issys"))
                    {
                        // Any letter case of "true", or the values "1" or "-1", becomes "1"; every
                        // other value, including empty, becomes "0".
                        Model.Issys = dr["IsSYS"].ToString().ToLower().Equals("true") || dr["IsSYS"].ToString().Equals("1") || dr["IsSYS"].ToString().Equals("-1") ? "1" : "0";
                    }
                    if (ColNames.ContainsKey("path"))
                    {
                        Model.Path = dr["Path"].ToString();
                    }
                    if (ColNames.ContainsKey("classid"))
                    {
                        Model.Classid = dr["ClassID"].ToString();
                    }
                    if (ColNames.ContainsKey("listid"))
                    {
                        Model.ListID = dr["ListID"].ToString();
                    }
                    if (ColNames.ContainsKey("filename"))
                    {
                        Model.FileName = dr["FileName"].ToString();
                    }
                    if (ColNames.ContainsKey("isnoclasscss"))
                    {
                        Model.IsNoClassCss = dr["IsNoClassCss"].ToString();
                    }
                    ListModel.Add(Model);
                }
            }
            dt.Dispose();
            return ListModel;
        }

        /// <summary>
        /// 根据模板路径和所属栏目类型栏目模板ID
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="ClassID"></param>
        /// <returns></returns>
        public string ReadID(string Path, string ClassID)
        {
            // Returns the Id of the row with this path in the class, as text. Path is bound as a
            // parameter, and ClassID is spliced in after SafeIds.
            Database DB = new Database();
            string SQL = "SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_List") + "] Where [Path]=@Path and [ClassID]=" + SafeIds(ClassID);
            DbParameter[] Pm ={
					            DB.CreateParameter("@Path", Path,DbType.String)
			                    };
            string id = DB.GetValue(SQL, Pm).ToString();
            DB.Dispose();
            return id;
        }

        /// <summary>
        /// dataRowToModel
        /// </summary>
        private Web.Model.Admin.Tem.List DataRowToModel(global::System.Data.DataRow dr)
        {
            // Expects every column that ReadListWhere_DataTable selects, and throws if one is
            // missing. All values are copied as text, so a NULL time column becomes an empty
            // string. IsSys is normalized the same way as in ReadTableFileNameToModel.
            Web.Model.Admin.Tem.List Model = new Web.Model.Admin.Tem.List();
            Model.Id = dr["ID"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Issys = dr["IsSYS"].ToString().ToLower().Equals("true") || dr["IsSYS"].ToString().Equals("1") || dr["IsSYS"].ToString().Equals("-1") ? "1" : "0";
            Model.Path = dr["Path"].ToString();
            Model.Classid = dr["ClassID"].ToString();
            Model.ListID = dr["ListID"].ToString();
            Model.FileName = dr["FileName"].ToString();
            Model.IsNoClassCss = dr["IsNoClassCss"].ToString();
            Model._CssModiTime = dr["CssModiTime"].ToString();
            Model._CssCreateTime = dr["CssCreateTime"].ToString();
            return Model;
        }

        /// <summary>
        /// 过滤ID列表，只保留数字和逗号
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string SafeIds(string ids)
        {
            // Null or empty input is returned unchanged. Otherwise every character that is not a
            // digit or a comma is dropped, so "a1,b2" becomes "1,2" and "1, 2;3" becomes "1,23".
            if (string.IsNullOrEmpty(ids))
            {
                return ids;
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in ids)
            {
                if ((ch >= '0' && ch <= '9') || ch == ',')
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
    }
}
