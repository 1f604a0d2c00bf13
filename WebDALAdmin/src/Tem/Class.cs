/*
 * Reads and writes rows of the prefixed Tem_Tem_Class table. Every method creates its own
 * Base.Conn.Database and disposes it before returning, so no connection or other state is shared
 * between calls. Titles, paths and single ids are bound as parameters. Comma-separated id lists
 * are spliced into IN clauses or filters only after SafeIdList strips them to digits and commas.
 * Result rows are copied into Class or ClassAndMdb models, mostly through DataRowToModel, which
 * folds the IsSys column into a "1" or "0" string. Exist and ExistID only count clashes; Insert
 * and Update run without calling them, so any duplicate check is up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using ClassModel = Web.Model.Admin.Tem.Class;
using ClassAndMdbModel = Web.Model.Admin.Tem.ClassAndMdb;

namespace Web.DAL.Admin.Tem
{
    /// <summary>
    /// Holds no fields, so an instance carries no state between calls.
    /// </summary>
    public  class Class
    {

        /// <summary>
        ///  读取栏目
        /// </summary>
        public int ExistMdbID(string MdbID)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[] { Db.CreateParameter("@MdbID", MdbID, DbType.Int32) };
            // Counts the class rows linked to one model, so 0 means the model has no classes;
            // MdbID is bound as Int32.
            int returndata = int.Parse(Db.GetValue("SELECT Count([Id]) FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] Where [MdbID]=@MdbID", ParaCollection).ToString());
            Db.Dispose();
            return returndata;
        }

        /// <summary>
        ///  检查有没有信息修改后重复ID
        /// </summary>
        public int ExistID(ClassModel CModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[]
            {
              Db.CreateParameter("@title",CModel.Title,DbType.String),
              Db.CreateParameter("@path",CModel.Path,DbType.String),
              Db.CreateParameter("@id",Base.Fun.fun.IsZero(CModel.Id),DbType.Int32),
            };
            // The OR makes a match on title alone or on path alone enough. For example, editing
            // row 5 to a path already used by row 7 returns 1, while a row that matches only
            // itself returns 0.
            int returndata = int.Parse(Db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] where ([title]=@title or [path]=@path) and [id]<>@id", ParaCollection).ToString());
            Db.Dispose();
            return returndata;
        }

        /// <summary>
        ///  查询有没有栏目的标题和路径
        /// </summary>
        public int Exist(ClassModel CModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[]
            {
              Db.CreateParameter("@title",CModel.Title,DbType.String),
              Db.CreateParameter("@path",CModel.Path,DbType.String),
            };
            // Same test as ExistID but excluding no id, so a row already stored always counts
            // against itself.
            int returndata = int.Parse(Db.GetValue("select Count([Id]) From [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] where ([title]=@title or [path]=@path)", ParaCollection).ToString());
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        /// 新增模型中栏目
        /// </summary>
        /// <param name="CModel"></param>
        /// <returns></returns>
        public ClassModel Insert(ClassModel CModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[]
            {
              Db.CreateParameter("@Title",CModel.Title,DbType.String),
              Db.CreateParameter("@IsSys",CModel.Isyes,DbType.Int32),
              Db.CreateParameter("@Path",CModel.Path,DbType.String),
              Db.CreateParameter("@MdbId",CModel.MdbId,DbType.Int32)
            };
            string Sql = "INSERT INTO [" + TablePrefix.GetTableName("Tem_Tem_Class") + "]([Title],[IsSys],[Path],[MdbId])VALUES(@Title,@IsSys,@Path,@MdbId)";
            // GetNewID runs the insert and yields the generated key. The key is written back into
            // the passed-in model, so the caller's instance gains its Id as well as receiving it
            // as the return value.
            CModel.Id = Db.GetNewID(Sql, ParaCollection).ToString();
            Db.Dispose();
            return CModel;
        }


        /// <summary>
        /// 修改栏目
        /// </summary>
        public int Update(ClassModel CModel)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[]
            {
              Db.CreateParameter("@Title",CModel.Title,DbType.String),
              Db.CreateParameter("@MdbId",CModel.MdbId,DbType.Int32),
              Db.CreateParameter("@ID",Base.Fun.fun.IsZero(CModel.Id),DbType.Int32)
            };
            // Only Title and MdbId change, while Path and IsSys keep their stored values. The
            // return is the affected row count, so 0 means no row had that ID.
            string Sql = "UPDATE [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] SET [Title] = @Title,[MdbId]=@MdbId WHERE [ID]=@ID";
            int returndata = Db.GetRowCount(Sql, ParaCollection);
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        /// 删除
        /// </summary>
        public int DeleteMdbID(string mdbid)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Removes every class of the listed models. For example, mdbid "3,4" deletes the
            // classes of models 3 and 4 and returns how many rows went.
            int returndata = Db.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [MdbID] in({0})", SafeIdList(mdbid)));
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        ///栏目
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int Delete(string id)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Deletes by a comma-separated id list and returns the number of rows removed.
            int returndata = Db.GetRowCount(string.Format("DELETE FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [ID] in({0})", SafeIdList(id)));
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        /// 设置内置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public int SetIsys(string id, string issys)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[] { Db.CreateParameter("@IsSys", issys, DbType.Int32) };
            // IsSys is bound as a parameter while the id list is spliced in. For example, id "2,5"
            // with issys "1" flags both rows and returns 2 when both exist.
            int returndata = Db.GetRowCount(string.Format("Update [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] set [Issys]=@IsSys WHERE [ID] in({0})", SafeIdList(id)), ParaCollection);
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        /// 读取模型栏目
        /// </summary>
        /// <param name="mdbid"></param>
        /// <returns></returns>
        public List<ClassModel> ReadMdbID(string mdbid)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Newest ids come first because of the descending order on ID.
            DataTable Dt = Db.GetData(string.Format("select [ID],[Title],[Path],[IsSys],[mdbid] from [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [MdbID] in({0}) order by [ID] desc", SafeIdList(mdbid)));
            // The DataTable is already filled, so the connection is released before the rows are
            // mapped.
            Db.Dispose();
            List<ClassModel> CModel = new List<ClassModel>();
            foreach (DataRow Dr in Dt.Rows)
            {
                CModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return CModel;

        }


        /// <summary>
        /// 读取栏目
        /// </summary>
        public List<ClassModel> Read(string id)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // No ORDER BY, so rows come back in whatever order the database returns them.
            DataTable Dt = Db.GetData(string.Format("select [ID],[Title],[Path],[IsSys],[mdbid] from [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] WHERE [ID] in({0})", SafeIdList(id)));
            Db.Dispose();
            List<ClassModel> CModel = new List<ClassModel>();
            foreach (DataRow Dr in Dt.Rows)
            {
                CModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return CModel;

        }


        /// <summary>
        ///  读取栏目
        /// </summary>
        public List<ClassModel> Read()
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Reads the whole table with no filter.
            DataTable Dt = Db.GetData("select [ID],[Title],[Path],[IsSys],[mdbid] from [" + TablePrefix.GetTableName("Tem_Tem_Class") + "]");
            Db.Dispose();
            List<ClassModel> CModel = new List<ClassModel>();
            foreach (DataRow Dr in Dt.Rows)
            {
                CModel.Add(DataRowToModel(Dr));
            }
            Dt.Dispose();
            return CModel;

        }


        /// <summary>
        /// 模型列表读取模型
        /// </summary>
        public List<ClassAndMdbModel> ReadMdbList()
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // The left join keeps classes whose MdbId matches no model. Their mdbname is DBNull,
            // which ToString turns into an empty string. Rows are sorted by model id, then newest
            // class first within each model.
            DataTable Dt = Db.GetData("SELECT b.[Title] as mdbname,a.[Title],a.[Path],a.[id] FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as a left join [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] as b on (a.[MdbId]=b.[Id]) order by a.[mdbid],a.[id] desc");
            Db.Dispose();
            List<ClassAndMdbModel> CModel = new List<ClassAndMdbModel>();
            ClassAndMdbModel Model;
            foreach (DataRow Dr in Dt.Rows)
            {
                Model = new ClassAndMdbModel();
                Model.MdbName = Dr["mdbname"].ToString();
                Model.Title = Dr["Title"].ToString();
                Model.Path = Dr["Path"].ToString();
                Model.Id = Dr["ID"].ToString();
                CModel.Add(Model);
            }
            Dt.Dispose();
            return CModel;
        }


        /// <summary>
        /// 读取模型中调用栏目列表,公用不独立库
        /// </summary>
        public List<ClassAndMdbModel> ReadMdbListonSys(string id)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Returns classes whose IsSys is non-zero, plus the one class with the given id even
            // when it is not flagged, limited to models whose IsSetup is 0. Because the IsSetup
            // test sits in WHERE on the joined table, classes without a matching model drop out
            // despite the left join.
            DataTable Dt = Db.GetData("SELECT a.[Id],a.[Title],b.[title] as mdbname FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] as a left join [" + TablePrefix.GetTableName("Tem_Mdb_List") + "] as b on (a.[mdbid]=b.[id]) where (a.[issys]<>0 or a.[id]=" + Base.Fun.fun.IsZero(id) + ") and b.[IsSetup]=0 order by a.[mdbid],a.[id] desc");
            Db.Dispose();
            List<ClassAndMdbModel> CModel = new List<ClassAndMdbModel>();
            ClassAndMdbModel Model;
            foreach (DataRow Dr in Dt.Rows)
            {
                Model = new ClassAndMdbModel();
                Model.MdbName = Dr["mdbname"].ToString();
                Model.Title = Dr["Title"].ToString();
                Model.Id = Dr["ID"].ToString();
                CModel.Add(Model);
            }
            Dt.Dispose();
            return CModel;

        }


        ///  <summary>
        ///    读页面栏目
        ///  </summary>
        /// <param name="PageSize">每页条数</param>
        /// <returns>返回json</returns>
        public string View(string MdbId, int PageSize)
        {
            StringBuilder Sb = new StringBuilder();
            Base.Page.Dividepage Fy = new Base.Page.Dividepage();
            DataTable Dt = new DataTable();
            try
            {
                // A zero or negative page size falls back to 15 rows per page.
                if (PageSize <= 0)
                {
                    PageSize = 15;
                }
                Fy.PageSize = PageSize;
                Fy.TableName = "[" + TablePrefix.GetTableName("Tem_Tem_Class") + "]";
                Fy.OrderBy = "order by [id] desc";
                Fy.Index = "[id]";
                Fy.Field = "[Id],[Title],[IsSys],[Path]";
                // The model id is reduced to digits and commas before it is spliced into the
                // paging filter.
                Fy.Filter = "[MdbId]=" + SafeIdList(MdbId);
                Dt = Fy.getrows();
                // The JSON carries the current page number and the total row count alongside the
                // page's rows.
                Sb.Append(Base.Conn.Json.DataTable2Json(Fy.Page, Fy.TotalRow, Dt, null));

            }
            catch (Exception ex)
            {
                // The error is logged and swallowed. Nothing has been appended yet, so the caller
                // receives an empty string.
                Base.Error.Error.WriteError(ex);

            }
            finally
            {
                // Dt starts as an empty table, so disposing it is valid even when getrows never
                // ran.
                Dt.Dispose();
                Fy.Dispose();
            }
            return Sb.ToString();
        }


        /// <summary>
        /// 修改栏目修改Css
        /// </summary>
        public void UpdateCssTime(string ID)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            // Records the current local time as the class's last CSS change. The time is formatted
            // to text and bound as DateTime.
            DbParameter[] ParaCollection = new DbParameter[] { Db.CreateParameter("@ModiCssTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), DbType.DateTime), Db.CreateParameter("@ID", ID, DbType.Int32) };
            Db.ExeSql("Update [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] SET [ModiCssTime]=@ModiCssTime Where [ID]=@ID", ParaCollection);
            Db.Dispose();
        }


        /// <summary>
        /// 读取模型栏目修改Css
        /// </summary>
        public string ReadCssTime(string ID)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[] { Db.CreateParameter("@ID", ID, DbType.Int32) };
            // Returns the stored time in its ToString form.
            string returndata = Db.GetValue("Select [ModiCssTime] From [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] Where [ID]=@ID", ParaCollection).ToString();
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        /// 导入，读取格式文件转换模型
        /// </summary>
        public List<ClassModel> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            List<ClassModel> returnModel = new List<ClassModel>();
            DataTable Dt = new DataTable();
            // The schema is loaded first so that the data file is read into its defined columns
            // and types.
            Dt.ReadXmlSchema(FileNameSchema);
            Dt.ReadXml(FileName);
            if (Dt != null && Dt.Rows.Count > 0)
            {
                Dictionary<string, string> dic = new Dictionary<string, string>();
                // Column names are keyed in lower case so the presence checks below ignore case.
                // Two columns differing only by case would make Add throw.
                foreach (DataColumn colm in Dt.Columns)
                {
                    dic.Add(colm.ColumnName.ToLower(), colm.ColumnName);
                }
                ClassModel mmodel;
                foreach (DataRow rz in Dt.Rows)
                {
                    mmodel = new ClassModel();
                    // A column missing from the file leaves that model property at its default.
                    // For example, a file without an mdbid column yields models whose MdbId is
                    // untouched.
                    if (dic.ContainsKey("id"))
                    {
                        mmodel.Id = rz["ID"].ToString();
                    }

                    if (dic.ContainsKey("title"))
                    {
                        mmodel.Title = rz["Title"].ToString();
                    }

                    if (dic.ContainsKey("path"))
                    {
                        mmodel.Path = rz["Path"].ToString();

                    }

                    // "true" in any case, "1" or "-1" become "1"; anything else, including an
                    // empty value, becomes "0".
                    if (dic.ContainsKey("issys"))
                    {
                        //字段Isyes是字符类型
                        mmodel.Isyes = (rz["IsSys"].ToString().ToLower().Equals("true") || rz["IsSys"].ToString().Equals("1") || rz["IsSys"].ToString().Equals("-1")) ? "1" : "0";
                    }

                    if (dic.ContainsKey("mdbid"))
                    {
                        mmodel.MdbId = rz["mdbid"].ToString();

                    }

                    // Rows are only mapped and never written to the database here.
                    returnModel.Add(mmodel);
                }
            }
            Dt.Dispose();
            return returnModel;
        }


        /// <summary>
        /// 按路径读取栏目ID
        /// </summary>
        public string ReadIDonPath(string TemPath)
        {
            Base.Conn.Database Db = new Base.Conn.Database();
            DbParameter[] ParaCollection = new DbParameter[] { Db.CreateParameter("@Path", TemPath, DbType.String) };
            // When several rows share the path, top 1 without ORDER BY returns whichever match the
            // database yields first.
            string returndata = Db.GetValue("SELECT top 1 [Id] FROM [" + TablePrefix.GetTableName("Tem_Tem_Class") + "] Where [Path]=@Path", ParaCollection).ToString();
            Db.Dispose();
            return returndata;
        }


        /// <summary>
        /// Expects the columns ID, Title, Path, IsSys and mdbid, so a query missing one fails at
        /// its lookup. IsSys is folded as in the import. For example, a bit value read as True
        /// gives "1", and 0 gives "0".
        /// </summary>
        private ClassModel DataRowToModel(DataRow dr)
        {
            ClassModel Model = new ClassModel();
            Model.Id = dr["ID"].ToString();
            Model.Title = dr["Title"].ToString();
            Model.Path = dr["Path"].ToString();
            Model.Isyes = (dr["IsSys"].ToString().ToLower().Equals("true") || dr["IsSys"].ToString().Equals("1") || dr["IsSys"].ToString().Equals("-1")) ? "1" : "0";
            Model.MdbId = dr["mdbid"].ToString();
            return Model;

        }


        /// <summary>
        /// Keeps only digits and commas, so "1, 2;3" becomes "1,23" and null becomes an empty
        /// string. The result is what gets spliced into IN lists and the paging filter.
        /// </summary>
        private static string SafeIdList(string ids)
        {
            return new string((ids ?? string.Empty).Where(ch => char.IsDigit(ch) || ch == ',').ToArray());
        }
    }
}
