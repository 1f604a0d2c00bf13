/*
 * Stores and reads page templates in the Tem_Tem_Tem table, whose real name comes from
 * TablePrefix.GetTableName. Every method opens its own Base.Conn.Database, runs one statement and
 * disposes it, so calls share no state. Single values are bound as typed parameters.
 * Comma-separated id lists are first reduced by ToIdList to their integer parts and then formatted
 * into IN clauses. Templates can also be built from an XML schema and data file pair, and View
 * pages one area's rows into a JSON string for the admin list.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Xml;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Tem(数据库操作类)
    /// </summary>
    public class Tem
    {
        /// <summary>
        /// 验证序列是否存在
        /// </summary>
        /// <param name="TemModel">Tem实例</param>
        /// <returns></returns>
        public int ExistID(Model.Admin.Tem.Tem TemModel)
        {
            // Counts templates in the same area with the same title, leaving out the template's
            // own row, so an edit that keeps its title does not count as a clash; e.g. renaming
            // template 8 to a title that template 3 already uses in area 2 gives 1.
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				db.CreateParameter("@title",TemModel.Title),
				db.CreateParameter("@listid",TemModel.Listid,DbType.Int32),
				db.CreateParameter("@id",Base.Fun.fun.IsZero(TemModel.Id),DbType.Int32)
			};

            // The COUNT result is turned into text and parsed, so the return is a plain row count;
            // any value above zero means the title is already taken in that area.
            int i = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where ([title]=@title and [listid]=@listid) and [id]<>@id", parameters).ToString());
            db.Dispose();
            return i;
        }

        /// <summary>
        /// 验证序列是否存在
        /// </summary>
        /// <param name="TemModel">Tem实例</param>
        /// <returns></returns>
        public int Exist(Model.Admin.Tem.Tem TemModel)
        {
            // Same check as ExistID without the id exclusion, for a template that has no row yet;
            // every row with that title and area is counted.
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				db.CreateParameter("@title",TemModel.Title),
				db.CreateParameter("@listid",TemModel.Listid,DbType.Int32)
			};

            int i = int.Parse(db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where ([title]=@title and [listid]=@listid)", parameters).ToString());
            db.Dispose();
            return i;
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="TemModel"></param>
        /// <returns></returns>
        public Model.Admin.Tem.Tem Insert(Model.Admin.Tem.Tem TemModel)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            // CssModiTime is given no value on insert; SetCssModiTime is the method that writes it
            // later.
            global::System.Data.Common.DbParameter[] Parameters ={
                db.CreateParameter("@Title",TemModel.Title),
			    db.CreateParameter("@ListId",TemModel.Listid,DbType.Int32),
                db.CreateParameter("@Html",TemModel.Html),
                db.CreateParameter("@Css",TemModel.Css),
                db.CreateParameter("@Label",TemModel.Label),
                db.CreateParameter("@ISJS",TemModel.IsJs,DbType.Int32),
                db.CreateParameter("@TemMessage",TemModel.TemMessage),
                db.CreateParameter("@CssModiTime",null,DbType.DateTime)
                                       
            };
            string strSql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "]([Title],[ListId],[Html],[Css],[Label],[ISJS],[TemMessage],[CssModiTime])VALUES(@Title,@ListId,@Html,@Css,@Label,@ISJS,@TemMessage,@CssModiTime)";
            // The value GetNewID returns for the new row is stored as the model's Id, so the
            // caller gets the same object back with its key filled in.
            TemModel.Id = db.GetNewID(strSql, Parameters).ToString();
            db.Dispose();
            return TemModel;
        }

        /// <summary>
        /// 设置(添加，修改)标签
        /// </summary>
        /// <param name="Label">标签</param>
        /// <param name="ID">模板ID</param>
        public void SetLabel(string Label, string ID)
        {
            // Changes only the Label column of one row; the id string is bound as an Int32
            // parameter, so it must hold a whole number.
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				    db.CreateParameter("@Label",Label),
				    db.CreateParameter("@id",ID,DbType.Int32)
			    };

            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [Label]=@Label Where [id]=@id", parameters);
            db.Dispose();

        }

        /// <summary>
        /// 设置(添加，修改)信息提示
        /// </summary>
        /// <param name="TemMessage">信息提示</param>
        /// <param name="ID">模板ID</param>
        public void SetTemMessage(string TemMessage, string ID)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				    db.CreateParameter("@TemMessage",TemMessage),
				    db.CreateParameter("@id",ID,DbType.Int32)
			    };

            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [TemMessage]=@TemMessage Where [id]=@id", parameters);
            db.Dispose();

        }

        /// <summary>
        /// 设置(添加，修改)Html,标签
        /// </summary>
        /// <param name="Label">标签</param>
        /// <param name="Html">Html</param>
        /// <param name="ID">模板ID</param>
        public void SetLabelandHtml(string Label, string Html, string ID)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				    db.CreateParameter("@Label",Label),
				    db.CreateParameter("@Html",Html),
				    db.CreateParameter("@id",ID,DbType.Int32)
			    };

            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [Label]=@Label,[Html]=@Html Where [id]=@id", parameters);
            db.Dispose();

        }


        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="TemModel"></param>
        /// <returns></returns>
        public int Update(Model.Admin.Tem.Tem TemModel)
        {
            // Rewrites every editable column of one template at once, so fields left empty on the
            // model are written empty too; ListId and CssModiTime are not in the SET list and keep
            // their stored values.
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				    db.CreateParameter("@Title",TemModel.Title),
				    db.CreateParameter("@Html",TemModel.Html),
				    db.CreateParameter("@Css",TemModel.Css),
				    db.CreateParameter("@Label",TemModel.Label),
				    db.CreateParameter("@IsJs",TemModel.IsJs,DbType.Int32),
				    db.CreateParameter("@TemMessage",TemModel.TemMessage),
				    db.CreateParameter("@ID",TemModel.Id,DbType.Int32)
			    };

            string strSql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] SET [Title] = @Title,[Html]=@Html,[Css]=@Css,[Label]=@Label,[IsJs]=@IsJs,[TemMessage]=@TemMessage WHERE [ID]=@ID";
            // Returns the count that GetRowCount reports for the statement.
            int i = db.GetRowCount(strSql, parameters);
            db.Dispose();
            return i;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">模板ID,逗号分开</param>
        /// <returns></returns>
        public int Delete(String id)
        {
            Base.Conn.Database db = new Base.Conn.Database();

            // Only the integer parts of the list reach the SQL; e.g. "4, 9,x" becomes IN(4,9),
            // which deletes templates 4 and 9 and ignores x.
            string strSql = string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] WHERE [ID] in({0})", ToIdList(id));
            int i = db.GetRowCount(strSql);
            db.Dispose();
            return i;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ListID">分类ID,逗号分开</param>
        /// <returns></returns>
        public int Delete_List(String ListID)
        {
            Base.Conn.Database db = new Base.Conn.Database();

            // Removes every template of the given areas; e.g. "2,5" deletes all rows whose ListID
            // is 2 or 5.
            string strSql = string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] WHERE [ListID] in({0})", ToIdList(ListID));
            int i = db.GetRowCount(strSql);
            db.Dispose();
            return i;
        }


        /// <summary>
        /// 更新修改CSS时间
        /// </summary>
        /// <param name="ID">模板ID</param>
        public void SetCssModiTime(string ID)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				    db.CreateParameter("@CssModiTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime),
				    db.CreateParameter("@id",ID,DbType.Int32)
			    };
            db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] set [CssModiTime]=@CssModiTime Where [id]=@id", parameters);
            db.Dispose();
        }

        /// <summary>
        /// 读取ID,Title记录列表
        /// </summary>
        /// <param name="listid">分类ID,逗号分开</param>
        /// <returns></returns>
        public List<Model.Admin.Tem.Tem> ReadList_IDTitle(string listid)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            // Only ID and Title are selected, so the other model fields stay at their defaults;
            // the connection can be disposed before the loop because the rows are already held in
            // the DataTable.
            DataTable dt = db.GetData(string.Format("Select [ID],[Title] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] WHERE [ListID] in({0})", ToIdList(listid)));
            db.Dispose();

            List<Model.Admin.Tem.Tem> ListModel = new List<Model.Admin.Tem.Tem>();
            Model.Admin.Tem.Tem model;
            foreach (DataRow dr in dt.Rows)
            {
                model = new Model.Admin.Tem.Tem();
                model.Id = dr["ID"].ToString();
                model.Title = dr["Title"].ToString();
                ListModel.Add(model);
            }
            dt.Dispose();
            return ListModel;
        }

        /// <summary>
        /// 获取 标题
        /// </summary>
        /// <param name="id">主键字段</param>
        /// <returns>标题</returns>
        public String ReadTitle(String id)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            String _value = db.GetValue("select [Title] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where [id]=@id", db.CreateParameter("@id", id, DbType.Int32)).ToString();
            db.Dispose();
            return _value;
        }

        /// <summary>
        /// 根据主键读取记录
        /// </summary>
        /// <param name="id">主键字段</param>
        /// <returns></returns>
        public Model.Admin.Tem.Tem Read(string id)
        {
            Model.Admin.Tem.Tem userModel = null;
            Base.Conn.Database db = new Base.Conn.Database();
            DataTable dt = new DataTable();
            // The id is passed through ToIdList before formatting, so only integer text reaches
            // the WHERE clause.
            string strSql = string.Format("select [id],[Title],[Html],[Listid],[Css],[Label],[Isjs],[TemMessage],[CssModiTime] From [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] where [id]={0}", ToIdList(id));
            dt = db.GetData(strSql);
            db.Dispose();

            // Returns null when no row matches, so callers must check before use; fields are read
            // from the first row only.
            if (dt.Rows.Count > 0)
            {
                userModel = new Model.Admin.Tem.Tem();
                // DataRow lookups by name fall back to a case-insensitive match, so "ID", "ListID"
                // and "IsJs" find the selected [id], [Listid] and [Isjs] columns.
                userModel.Id = dt.Rows[0]["ID"].ToString();
                userModel.Title = dt.Rows[0]["Title"].ToString();
                userModel.Html = dt.Rows[0]["Html"].ToString();
                userModel.Listid = dt.Rows[0]["ListID"].ToString();
                userModel.Css = dt.Rows[0]["Css"].ToString();
                userModel.Label = dt.Rows[0]["Label"].ToString();
                userModel.IsJs = dt.Rows[0]["IsJs"].ToString();
                userModel.TemMessage = dt.Rows[0]["TemMessage"].ToString();
                userModel.CssModiTime = dt.Rows[0]["CssModiTime"].ToString();
            }
            dt.Dispose();
            return userModel;
        }

        /// <summary>
        /// 读取导入记录
        /// </summary>
        /// <param name="FileNameSchema">架构文件</param>
        /// <param name="FileName">数据文件</param>
        /// <returns></returns>
        public List<Model.Admin.Tem.Tem> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<Model.Admin.Tem.Tem> listModel = new List<Model.Admin.Tem.Tem>();
            DataTable dt = new DataTable();
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTD processing is prohibited and no resolver is set, so neither XML file can pull in
            // DTDs or other external resources while it is read.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            // The schema is read first so that the table has its columns and types before the data
            // file is loaded into it.
            using (XmlReader schemaReader = XmlReader.Create(FileNameSchema, settings))
            {
                dt.ReadXmlSchema(schemaReader); //读取架构文件
            }
            using (XmlReader dataReader = XmlReader.Create(FileName, settings))
            {
                dt.ReadXml(dataReader); //读取数据文件
            }
            // An empty data file yields an empty list rather than null.
            if (dt != null && dt.Rows.Count > 0)
            {
                // Maps lower-cased column names to their real names, so each field is copied only
                // when the file has that column, whatever its case; a file without Css, for
                // example, leaves model.Css unset. Two columns that differ only by case would make
                // Add throw.
                Dictionary<string, string> dic_Fields = new Dictionary<string, string>();
                foreach (DataColumn dc in dt.Columns)
                {
                    dic_Fields.Add(dc.ColumnName.ToLower(), dc.ColumnName);
                }

                Model.Admin.Tem.Tem model;
                foreach (DataRow dr in dt.Rows)
                {
                    model = new Model.Admin.Tem.Tem();
                    // Id is copied as it appears in the file; CssModiTime is never read, even if
                    // the file has it.
                    if (dic_Fields.ContainsKey("id")) { model.Id = dr["ID"].ToString(); }
                    if (dic_Fields.ContainsKey("title")) { model.Title = dr["Title"].ToString(); }
                    if (dic_Fields.ContainsKey("html")) { model.Html = dr["Html"].ToString(); }
                    if (dic_Fields.ContainsKey("listid")) { model.Listid = dr["ListID"].ToString(); }
                    if (dic_Fields.ContainsKey("css")) { model.Css = dr["Css"].ToString(); }
                    if (dic_Fields.ContainsKey("label")) { model.Label = dr["Label"].ToString(); }
                    if (dic_Fields.ContainsKey("isjs")) { model.IsJs = dr["IsJs"].ToString(); }
                    if (dic_Fields.ContainsKey("temmessage")) { model.TemMessage = dr["TemMessage"].ToString(); }
                    listModel.Add(model);
                }
            }
            dt.Dispose();
            return listModel;
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="PageSize">每页数</param>
        /// <param name="listid">分类ID</param>
        /// <param name="UserNumSql">统计数量的SQL</param>
        /// <returns>Json</returns>
        public String View(int PageSize, string listid, string UserNumSql)
        {
            StringBuilder strJson = new StringBuilder();
            DataTable dt = new DataTable();
            Base.Page.Dividepage dp = new Base.Page.Dividepage();
            try
            {
                // A PageSize of zero or less falls back to 15 rows per page.
                if (PageSize <= 0) { PageSize = 15; }
                dp.PageSize = PageSize;
                dp.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_Tem") + "]";
                dp.OrderBy = "order by [id] desc";
                dp.Index = "[id]";
                // UserNumSql is placed as a subquery that fills the countNum column of each row,
                // and 'loadjs' adds the same constant column to every row.
                dp.Field = "[Id],[Title],[IsJs],[Label],(" + UserNumSql + ") as countNum,'loadjs'";

                // Only templates of one area are listed, ordered by id descending as set above.
                dp.Filter = " [Listid]=" + Base.Fun.fun.IsZero(listid);

                dt = dp.getrows();
                // Besides the rows, the JSON carries the page number and total row count that
                // Dividepage holds after getrows.
                strJson.Append(Base.Conn.Json.DataTable2Json(dp.Page, dp.TotalRow, dt));
            }
            catch (Exception ex)
            {
                // On any error the exception is logged and the method returns whatever JSON was
                // built, which is an empty string if the failure came before the Append.
                Base.Error.Error.WriteError(ex);
            }
            finally
            {
                dt.Dispose();
                dp.Dispose();
            }
            return strJson.ToString();
        }

        /// <summary>
        /// 判断区域内是否有某模板
        /// </summary>
        /// <param name="listID">区域id</param>
        /// <param name="id">模板ID</param>
        /// <returns>模板ID</returns>
        public string ReadID(string listID, string id)
        {
            Base.Conn.Database db = new Base.Conn.Database();
            global::System.Data.Common.DbParameter[] parameters ={
				    db.CreateParameter("@listid",listID,DbType.Int32),
				    db.CreateParameter("@id",id,DbType.Int32)
			    };
            // Matches only when the template exists and also belongs to that area, so the returned
            // Id confirms that it belongs; the id argument is overwritten with this result.
            id = db.GetValue("SELECT [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_Tem") + "] Where [Listid]=@listid and [Id]=@id", parameters).ToString();
            db.Dispose();
            return id;
        }

        /// <summary>
        /// 只保留整数ID,逗号分开
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Splits on commas, trims each part and keeps only those that parse as Int32,
            // rewritten in their plain form; e.g. " 12, a,007,,-3" becomes "12,7,-3", and null or
            // empty input gives an empty string.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string part in ids.Split(','))
                {
                    int value;
                    if (int.TryParse(part.Trim(), out value)) { list.Add(value.ToString()); }
                }
            }
            return string.Join(",", list.ToArray());
        }
    }
}
