/*
 * Reads and writes the model-definition table named by TablePrefix.GetTableName("Tem_Mdb_List"),
 * plus one sample row from any table that a model points to. Every method opens its own Database,
 * runs one statement and disposes the connection before it builds its result, so no state is
 * shared between calls. The list and read methods map rows through DataRowToModel, and the XML
 * import fills the same model type from file rows without touching the database. Typical write
 * order is Exist or ExistID first, then Insert or Udate, because neither write checks for
 * conflicts itself.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Web.Model.Admin.Tem;
using Base.Conn;
using System.Data.Common;
using System.Data;
using Base.DataBase;
using Base.Page;
using Base.Error;
using Base.Fun;

namespace Web.DAL.Admin.Tem
{
    public class Mdb
    {
        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public int ExistID(Model.Admin.Tem.Mdb MdbModel)
        {
            // Used when editing a row: counts conflicting rows while ignoring the row being
            // edited, so saving an unchanged record does not report itself as a duplicate.
            Database d = new Database();
            DbParameter[] par ={
                                   d.CreateParameter("@title",MdbModel.Title,DbType.String),
                                   d.CreateParameter("@mdbname",MdbModel.Mdbname,DbType.String),
                                   d.CreateParameter("@SqlLink",MdbModel.SqlLink,DbType.String),
                                   d.CreateParameter("@shortname",MdbModel.Shortname,DbType.String),                                 
                                   d.CreateParameter("@id",fun.IsZero(MdbModel.Id),DbType.Int32)
                               };
            // A row conflicts when its title matches, or its shortname matches, or both mdbname
            // and SqlLink match together. Example: row 5 titled "News"; a check with title "News"
            // and id 5 returns 0, and with id 6 it returns 1. The whole condition is grouped in
            // brackets so the id exclusion applies to every branch.
            var Count = int.Parse(d.GetValue("select count([Id]) From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where ([title]=@title or ([mdbname]=@mdbname and [SqlLink]=@SqlLink) or [shortname]=@shortname) and [id]<>@id", par).ToString());
            d.Dispose();
            return
                Count;
        }

        /// <summary>
        /// 检查记录是否存在
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public int Exist(Model.Admin.Tem.Mdb MdbModel)
        {
            // Same conflict test as ExistID but with no row excluded, for use before Insert; any
            // result above 0 means the title, shortname or mdbname and SqlLink pair is already
            // taken.
            Database d = new Database();
            DbParameter[] par ={
                                   d.CreateParameter("@title",MdbModel.Title,DbType.String),
                                    d.CreateParameter("@mdbname",MdbModel.Mdbname,DbType.String),
                                   d.CreateParameter("@SqlLink",MdbModel.SqlLink,DbType.String),
                                  d.CreateParameter("@shortname",MdbModel.Shortname,DbType.String)
                               };
            var Count = int.Parse(d.GetValue("select count([Id]) From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where ([title]=@title or ([mdbname]=@mdbname and [SqlLink]=@SqlLink) or [shortname]=@shortname)", par).ToString());
            d.Dispose();
            return Count;
        }


        /// <summary>
        /// 插入模型信息
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public Model.Admin.Tem.Mdb Insert(Model.Admin.Tem.Mdb MdbModel)
        {
            // Writes all seven columns except Id. No duplicate check is made here, so callers run
            // Exist first.
            Database d = new Database();
            DbParameter[] par =
            {
            d.CreateParameter("@Title",MdbModel.Title,DbType.String),
            d.CreateParameter("@SqlLink",MdbModel.SqlLink,DbType.String),
            d.CreateParameter("@MdbName",MdbModel.Mdbname,DbType.String),
            d.CreateParameter("@ShortName",MdbModel.Shortname,DbType.String),
            d.CreateParameter("@IsSetup",MdbModel.IsSetup,DbType.Int32),
            d.CreateParameter("@IsView",MdbModel.IsView,DbType.Int32),
            d.CreateParameter("@IsSys",MdbModel.IsSys,DbType.Int32)
            };
            var tsql =
            @"INSERT INTO [" + TablePrefix.GetTableName("Tem_Mdb_List") + "]([Title],[SqlLink],[MdbName],[ShortName],[IsSetup],[IsView],[IsSys])" +
            @"VALUES(@Title,@SqlLink,@MdbName,@ShortName,@IsSetup,@IsView,@IsSys)";
            // The value returned by GetNewID is stored as the model's Id, and the same instance
            // passed in is returned to the caller.
            MdbModel.Id = d.GetNewID(tsql, par).ToString();
            d.Dispose();
            return MdbModel;
        }
    
        /// <summary>
        /// 更新模型信息
        /// </summary>
        /// <param name="MdbModel"></param>
        /// <returns></returns>
        public int Udate(Model.Admin.Tem.Mdb MdbModel)
        {
            // Changes only Title and IsSetup; SqlLink, MdbName, ShortName, IsView and IsSys keep
            // their stored values. Returns the affected row count, so 0 means no row had that ID.
            Database d = new Database();
            DbParameter[] par =
            {
            d.CreateParameter("@Title",MdbModel.Title,DbType.String),
             d.CreateParameter("@IsSetup",MdbModel.IsSetup,DbType.Int32),
            d.CreateParameter("@ID",fun.IsZero(MdbModel.Id),DbType.Int32)
            };
            var tsql = "UPDATE [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] SET [Title] = @Title,[IsSetup]=@IsSetup WHERE [ID]=@ID";
            int Count = d.GetRowCount(tsql, par);
            d.Dispose();
            return Count;
        }

        /// <summary>
        /// 修改表名
        /// </summary>
        /// <param name="OldName"></param>
        /// <param name="Title"></param>
        /// <param name="NewName"></param>
        /// <returns></returns>
        public int UpdateTableName(string OldName, string Title, string NewName)
        {
            Database d = new Database();
            DbParameter[] par ={
                                   d.CreateParameter("@NewName",NewName,DbType.String),
                                   d.CreateParameter("@Title",Title,DbType.String),
                                   d.CreateParameter("@OldName",OldName,DbType.String)
                               };
            // Renames by matching the old MdbName rather than the ID, and only rows that also pass
            // the SqlLink condition are changed, so rows with other SqlLink values and the same
            // MdbName are left alone. Title is rewritten in the same statement.
            var Count = d.GetRowCount("Update [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Set [MdbName]=@NewName,[Title]=@Title Where [MdbName]=@OldName and (" + Difference.Ntext_IsNull("", "[SqlLink]", true) + " or [SqlLink]='Velbevio')", par);
            d.Dispose();
            return Count;            
        }

        /// <summary>
        /// 修改标题
        /// </summary>
        /// <param name="ID"></param>
        /// <param name="Title"></param>
        /// <returns></returns>
        public int UpdateTitle(string ID, string Title)
        {
            Database d = new Database();
            DbParameter[] par ={
                                   d.CreateParameter("@Title",Title,DbType.String),
                                   d.CreateParameter("@ID",ID,DbType.Int32)
                               };
            // Applies the same SqlLink restriction as UpdateTableName, so a matching ID whose
            // SqlLink fails the condition is left unchanged and 0 is returned.
            var Count = d.GetRowCount("Update [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Set [Title]=@Title Where [ID]=@ID and (" + Difference.Ntext_IsNull("", "[SqlLink]", true) + " or [SqlLink]='Velbevio')", par);
            d.Dispose();
            return Count;
        }


        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public int Delete(string ids)
        {
            // Keeps only entries that parse as integers, and rebuilds each one from the parsed
            // number, so the text joined into the IN list is always plain integers. Example: " 3,
            // x,007" becomes "3,7".
            var idList = new List<string>();
            foreach (var item in (ids ?? "").Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // A null, empty or all-invalid list returns 0 before any connection is opened, which
            // also avoids sending an empty IN () clause.
            if (idList.Count == 0)
            {
                return 0;
            }
            Database d=new Database();
             int Count= d.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] WHERE [ID] in({0})", string.Join(",", idList)));
             d.Dispose();
            return Count;
        }

        /// <summary>
        /// 获取模型信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Model.Admin.Tem.Mdb Read(string id)
        {
            Model.Admin.Tem.Mdb model = null;
            Database d = new Database();
            DataTable dt = new DataTable();
            // The id is formatted straight into the SQL after passing through fun.IsZero, rather
            // than as a parameter like the other lookups.
            dt = d.GetData(string.Format("SELECT [Id],[Title],[SqlLink],[MdbName],[ShortName],[IsSetup],[IsSys],[IsView] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [id]={0}", fun.IsZero(id)));           
            d.Dispose();
            // Returns null when no row has that id, so callers must check before using the result.
            if (dt.Rows.Count > 0)
            {
                 model =DataRowToModel(dt.Rows[0]);
            }
            dt.Dispose();
            return
                model;
        }

        /// <summary>
        /// 获取没有建立关系的模型信息列表
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sqllink"></param>
        /// <returns></returns>
        public List<Model.Admin.Tem.Mdb> ReadList_NotRelation(string id,string sqllink)
        {
            var d = new Database();
            DbParameter[] par ={
                                   d.CreateParameter("@mdbid",id,DbType.Int32),
                                   d.CreateParameter("@SqlLink",sqllink,DbType.String)
                               };
            // Returns models of the same SqlLink whose id does not yet appear as a RelationId for
            // the given mdbid in the relation table. Only Id and Title are filled; the other
            // properties stay at their defaults.
            var dt =
                d.GetData("select [id],[title] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [id] not in(select [RelationId] FROM [" + TablePrefix.GetTableName("Tem_Mdb_Relation") + "] where [mdbid]=@mdbid) and [SqlLink]=@SqlLink", par);
            d.Dispose();
            var list = new List<Model.Admin.Tem.Mdb>();
            foreach (DataRow dr in dt.Rows)
            {
                var tmpModel =new Model.Admin.Tem.Mdb();
                tmpModel.Id = dr["Id"].ToString();
                tmpModel.Title = dr["Title"].ToString();
                list.Add(tmpModel);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 获取显示在后台左侧菜单栏目的模型信息列表
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.Tem.Mdb> ReadList_IsView()
        {
            var d = new Database();
            // Selects rows with IsSetup 0 and IsView 1; like ReadList_NotRelation it fills only Id
            // and Title.
            var dt =
                d.GetData("select [id],[title] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Where [IsSetup]=0 and [IsView]=1");
            d.Dispose();
            var list = new List<Model.Admin.Tem.Mdb>();
            foreach (DataRow dr in dt.Rows)
            {
                var m = new Model.Admin.Tem.Mdb
                            {
                                Id = dr["Id"].ToString(),
                                Title = dr["Title"].ToString()
                            };
                list.Add(m);
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 获取所有创建的数据表信息
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.Tem.Mdb> Readlist_IsSetup()
        {
            var d = new Database();
            // Selects the IsSetup 0 rows with all eight columns, so each row can go through
            // DataRowToModel.
            var dt =
                d.GetData("select [ID],[Title],[SqlLink],[ShortName],[MdbName],[IsSetup],[IsSys],[IsView] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Where [IsSetup]=0");
            d.Dispose();
            var list = new List<Model.Admin.Tem.Mdb>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 获取所有模型信息列表
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.Tem.Mdb> ReadlistAll()
        {
            var d = new Database();
            var dt =
                d.GetData("select [ID],[Title],[SqlLink],[ShortName],[MdbName],[IsSetup],[IsSys],[IsView] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "]");
            d.Dispose();
            var list = new List<Model.Admin.Tem.Mdb>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }

        /// <summary>
        /// 获取所有开发配置的模型信息列表
        /// </summary>
        /// <returns></returns>
        public List<Model.Admin.Tem.Mdb> Readlist_IsSetupOne()
        {
            var d = new Database();
            // The counterpart of Readlist_IsSetup, selecting IsSetup 1 rows.
            var dt =
                d.GetData("select [ID],[Title],[SqlLink],[ShortName],[MdbName],[IsSetup],[IsSys],[IsView] From [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] Where [IsSetup]=1");
            d.Dispose();
            var list = new List<Model.Admin.Tem.Mdb>();
            foreach (DataRow dr in dt.Rows)
            {
                list.Add(DataRowToModel(dr));
            }
            dt.Dispose();
            return list;
        }   

        /// <summary>
        /// 获取指定数据表的第一行记录信息
        /// </summary>
        /// <param name="Mdbname"></param>
        /// <param name="ShortName"></param>
        /// <returns></returns>
        public string ReadMdbMessage(string Mdbname,string ShortName)
        {
             // Builds script-style key and value pairs from the first row of the named table, one
             // pair per column, for use inside an object literal.
             StringBuilder s = new StringBuilder();
             Database d = new Database();
            // The table name is wrapped in brackets with each ']' doubled, so a name cannot close
            // the bracket early; a null name becomes an empty name. The query text goes through
            // Difference.SelectTop before it is run.
            DataTable dt = d.GetData(Difference.SelectTop("", string.Format("Select top 1 * From [" + (Mdbname ?? "").Replace("]", "]]") + "]")));
            d.Dispose();
             // An empty table yields an empty string. Example: ShortName "art" and columns Id and
             // Title give 'art_Id':'…','art_Title':'…', with a trailing comma left for the caller
             // to handle.
             if (dt.Rows.Count > 0)
             {
                 for (var i = 0; i < dt.Columns.Count; i++)
                 {
                     // Each cell value is passed through fun.FNoSql and then
                     // JScript.htmltojavascript before it is placed between single quotes.
                     s.Append("'" + ShortName + "_" + dt.Columns[i] + "':'" + JScript.htmltojavascript(fun.FNoSql(dt.Rows[0][i].ToString())) + "',");
                 }
             }
            dt.Dispose();
            return s.ToString();
        }


        /// <summary>
        /// 获取指定表名的模型ID
        /// </summary>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string GetMdbID(string TableName)
        {
            var id = "";
            Database d = new Database();
           DbParameter[] par ={
                                  d.CreateParameter("@MdbName",TableName,DbType.String)
                              } ;
           // Looks up by MdbName under the same SqlLink condition as UpdateTableName, and returns
           // the first column of the result as text.
           id = d.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [MdbName]=@MdbName and (" + Difference.Ntext_IsNull("", "[SqlLink]", true) + " or [SqlLink]='Velbevio')",par).ToString();
           d.Dispose();
            return
                id;
        }

        /// <summary>
        /// 根据模型ID获取前台调用别名
        /// </summary>
        /// <param name="MdbID"></param>
        /// <returns></returns>
        public string GetShortName(string MdbID)
        {
            var shortname = "";
            Database d=new Database();
            DbParameter[] par ={
                                  d.CreateParameter("@MdbID",MdbID,DbType.Int32)
                              } ;
            // Unlike the name lookups, this matches on the ID alone with no SqlLink filter.
            shortname = d.GetValue("SELECT [ShortName] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [ID]=@MdbID",par).ToString();
            d.Dispose();
            return
                shortname;
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        /// <param name="ModelID"></param>
        /// <returns></returns>
        public string GetTableName(string ModelID)
        {
            var tablename = "";
            Database d=new Database();
            DbParameter[] par ={
                                  d.CreateParameter("@Id",fun.IsZero(ModelID),DbType.Int32)
                              } ;
             // The model id passes through fun.IsZero before it is bound as an Int32 parameter, as
             // in ExistID and Udate.
             tablename = d.GetValue("SELECT [MdbName] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [Id]=@Id", par).ToString();
             d.Dispose();
            return
                tablename;
        }

        /// <summary>
        /// 获取模型ID
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="SqlLink"></param>
        /// <returns></returns>
        public string GetMdbID(string TableName,string SqlLink)
         {
             string mdbid = "";
            Database d=new Database();
             DbParameter[] par ={
                                   d.CreateParameter("@MdbName",TableName,DbType.String),
                                   d.CreateParameter("@SqlLink",SqlLink,DbType.String)
                               };
             // This overload needs an exact SqlLink match, where the single-argument GetMdbID uses
             // the SqlLink condition instead.
             mdbid = d.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] where [MdbName]=@MdbName and [SqlLink]=@SqlLink",par).ToString();
             d.Dispose();
             return
                 mdbid;
         }

        /// <summary>
        /// 设置后台左侧菜单栏显示隐藏
        /// </summary>
        /// <param name="id"></param>
        /// <param name="IsView"></param>
        /// <returns></returns>
        public int SetIsView(string id, string IsView)
        {
            Database d=new Database();
            DbParameter[] par ={
                                   d.CreateParameter("@IsView",fun.IsZero(IsView),DbType.Int32),
                                   d.CreateParameter("@id",fun.IsZero(id),DbType.Int32)
                               };
            int Count= d.GetRowCount("Update [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] set [IsView]=@IsView where [id]=@id", par);
            d.Dispose();
            return
                Count;
        }

        /// <summary>
        /// 从XML文件中读取信息
        /// </summary>
        /// <param name="FileNameSchema"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public List<Model.Admin.Tem.Mdb> DataTableFileToModel(string FileNameSchema,string FileName)
         {
             List<Web.Model.Admin.Tem.Mdb> list = new List<Model.Admin.Tem.Mdb>();
             DataTable dt = new DataTable();
             XmlReaderSettings settings = new XmlReaderSettings();
             // DTD processing is refused and no resolver is set, so the readers neither expand
             // DTDs nor fetch outside resources that the XML files name.
             settings.DtdProcessing = DtdProcessing.Prohibit;
             settings.XmlResolver = null;
             // The schema is loaded before the data so that the table's columns and types exist
             // when ReadXml fills the rows.
             using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
             {
                 dt.ReadXmlSchema(schemaReader);
             }
             using (XmlReader dataReader = XmlReader.Create(FileName, settings))
             {
                 dt.ReadXml(dataReader);
             }
             if (dt != null && dt.Rows.Count > 0)
             {
                 // Maps lower-cased column names to their real names so each field below is set
                 // only if the file has that column in any letter case; absent columns leave the
                 // property at its default.
                 Dictionary<string, string> dc =new Dictionary<string, string>();
                 foreach(DataColumn dcol in dt.Columns)
                 {
                     dc.Add(dcol.ColumnName.ToLower(),dcol.ColumnName);
                 }
                 foreach (DataRow dr in dt.Rows)
                 {
                     Model.Admin.Tem.Mdb model =new Model.Admin.Tem.Mdb();
                     if(dc.ContainsKey("id"))
                     {
                         // The fixed-case names used to read the values still resolve here,
                         // because a DataRow lookup by column name falls back to a
                         // case-insensitive match when only one column fits.
                         model.Id = dr["ID"].ToString();
                     }
                     if (dc.ContainsKey("title"))
                     {
                         model.Title = dr["Title"].ToString();
                     }
                     if (dc.ContainsKey("sqllink"))
                     {
                         model.SqlLink = dr["SqlLink"].ToString();
                     }
                     if (dc.ContainsKey("mdbname"))
                     {
                         model.Mdbname = dr["MdbName"].ToString();
                     }
                     if (dc.ContainsKey("shortname"))
                     {
                         model.Shortname = dr["ShortName"].ToString();
                     }
                     if (dc.ContainsKey("issetup"))
                     {
                         model.IsSetup = dr["IsSetup"].ToString();
                     }
                     if (dc.ContainsKey("issys"))
                     {
                         model.IsSys = dr["IsSys"].ToString();
                     }
                     if (dc.ContainsKey("isview"))
                     {
                         model.IsView = dr["IsView"].ToString();
                     }
                     list.Add(model);
                 }
             }
             return list;
         }
         
        /// <summary>
        /// DataRow转换成模型
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        private Model.Admin.Tem.Mdb DataRowToModel(DataRow dr)
         {
             // Expects all eight columns to be present in the row, which is why every caller
             // selects ID, Title, SqlLink, MdbName, ShortName, IsSetup, IsSys and IsView.
             Model.Admin.Tem.Mdb model =new Model.Admin.Tem.Mdb();
             model.Id = dr["ID"].ToString();
             model.Title = dr["Title"].ToString();
             model.SqlLink = dr["SqlLink"].ToString();
            model.Mdbname = dr["MdbName"].ToString();
             model.Shortname = dr["ShortName"].ToString();
            model.IsSetup = dr["IsSetup"].ToString();
            model.IsSys = dr["IsSys"].ToString();
             model.IsView = dr["IsView"].ToString();
             return model;
         }

        #region 分页列表

        /// <summary>
        ///后台模型列表分页显示
        /// </summary>
        /// <returns></returns>
        public string View(int PageSize,string  issetup)
        {
			// Returns one page of definitions as JSON built by Json.DataTable2Json from dp.Page,
			// dp.TotalRow and the rows, filtered by the IsSetup value given.
			string jsonresult = "";
            // dt is created before the try so the finally block can always dispose it, even when
            // getrows throws.
            DataTable dt = new DataTable();
            Dividepage dp = new Dividepage();

            try
            {
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Tem_Mdb_List") + "]";
                dp.OrderBy = "order by [id]";
                // The index and sort column is [id], so pages come out in ascending id order.
                dp.Index = "[id]";
                dp.Field = "[Id],[Title],[SqlLink],[MdbName],[IsView],[ShortName],[IsSys]";
                // The filter text is built by joining the IsSetup value after fun.IsZero; the
                // other paging settings are fixed for this table.
                dp.Filter = "[IsSetup]=" + fun.IsZero(issetup) ;
                dt = dp.getrows();
                jsonresult =Json.DataTable2Json(dp.Page, dp.TotalRow, dt);
            }
            catch (Exception ex)
            {
                Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                dp.Dispose();
            }
            return
                jsonresult;
        }

        #endregion

    }
}
