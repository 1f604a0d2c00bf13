/*
 * Reads and writes member ranks in the All_UserRank table. Each method opens its own
 * Base.Conn.Database, binds values as named parameters and disposes the connection before
 * returning. Read and ReadOnDef copy one row back into a Model.UserRank, with every field as a
 * string. The default rank is a flag column: UpdateAllDefToZree clears it on every row and
 * UpdateDef sets it on one, so calling them in that order leaves a single default. View returns
 * one page of ranks, newest ID first, as JSON.
 */
using System;
using System.Data;
using System.Data.Common;

namespace WebLogin.DAL {
    public class UserRank {
        public string Insert(Model.UserRank urModel) {
            Base.Conn.Database db = new Base.Conn.Database();
            DbParameter[] Parm ={ 
								  db.CreateParameter("@RankName",urModel.rankName,DbType.String),
								  db.CreateParameter("@RankPic",urModel.rankPic,DbType.String),
 								  db.CreateParameter("@IsDef",urModel.isDef,DbType.Int32)
								  };
            // The new key from GetNewID is stored on the passed model as a string as well as
            // returned, so the caller's object now carries its ID.
            urModel.id = db.GetNewID("INSERT INTO [All_UserRank]([RankName],[RankPic],[IsDef])" +
                                  "VALUES(@RankName,@RankPic,@IsDef)", Parm).ToString();
            db.Dispose();
            return urModel.id;
        }

        /// <summary>
        /// IsDef is left untouched here; the default flag only changes through UpdateAllDefToZree
        /// and UpdateDef.
        /// </summary>
        public bool Update(Model.UserRank urModel) {
            Base.Conn.Database db = new Base.Conn.Database();
            DbParameter[] Parm ={ 
								  db.CreateParameter("@RankName",urModel.rankName,DbType.String),
								  db.CreateParameter("@RankPic",urModel.rankPic,DbType.String),
                                  db.CreateParameter("@ID",urModel.id,DbType.Int32)
								  };
            int result = db.GetRowCount("UPDATE [All_UserRank] SET [RankName] = @RankName,[RankPic] = @RankPic " +
                                  "WHERE [ID]=@ID", Parm);
            db.Dispose();
            return result > 0;
        }

        public bool Delete(string ID) {
            Base.Conn.Database db = new Base.Conn.Database();

            DbParameter[] Parm ={ 
								  db.CreateParameter("@ID",ID,DbType.Int32)
								  };
            bool result = db.ExeSql("DELETE FROM [All_UserRank] WHERE [ID]=@ID", Parm);
            db.Dispose();
            return result;
        }

        public Model.UserRank Read(string ID) {
            Base.Conn.Database db = new Base.Conn.Database();

            DbParameter[] Parm ={ 
								  db.CreateParameter("@ID",ID,DbType.Int32)
								  };
            DataTable dt = db.GetData("SELECT [ID],[RankName],[RankPic],[IsDef]" +
                                  " FROM [All_UserRank] Where [ID]=@ID", Parm);
            db.Dispose();
            // When no row matches, an empty Model.UserRank is returned rather than null, so
            // callers must check its id to detect a missing rank.
            Model.UserRank result = new Model.UserRank();
            if (dt.Rows.Count > 0) {
                result.id = dt.Rows[0]["ID"].ToString();
                result.rankName = dt.Rows[0]["RankName"].ToString();
                result.rankPic = dt.Rows[0]["RankPic"].ToString();
				result.isDef=dt.Rows[0]["IsDef"].ToString();
            }
            dt.Dispose();
            return result;
        }
        /// <summary>
        /// 取的默认用户等级
        /// </summary>
        public Model.UserRank ReadOnDef() {
            Base.Conn.Database db = new Base.Conn.Database();

            // top 1 limits the result to one row even if several ranks carry IsDef=1; when none
            // do, the fields stay unset, as in Read.
            DataTable dt = db.GetData("SELECT top 1 [ID],[RankName],[RankPic],[IsDef]" +
                                  " FROM [All_UserRank] Where [IsDef]=1");
            db.Dispose();
            Model.UserRank result = new Model.UserRank();
            if (dt.Rows.Count > 0) {
                result.id = dt.Rows[0]["ID"].ToString();
                result.rankName = dt.Rows[0]["RankName"].ToString();
                result.rankPic = dt.Rows[0]["RankPic"].ToString();
				result.isDef=dt.Rows[0]["IsDef"].ToString();
            }
            dt.Dispose();
            return result;
        }
        /// <summary>
        /// 更新所有的默认状态为不默认
        /// </summary>
        public bool UpdateAllDefToZree() {
            Base.Conn.Database db = new Base.Conn.Database();
            int result = db.GetRowCount("UPDATE [All_UserRank] SET [IsDef] = 0");
            db.Dispose();
            // Returns false when the table has no rows, even though nothing is then marked as
            // default.
            return result > 0;
        }
        /// <summary>
        /// 设为默认状态
        /// </summary>
        public bool UpdateDef(string ID) {
            Base.Conn.Database db = new Base.Conn.Database();
            DbParameter[] Parm ={ 
								  db.CreateParameter("@ID",ID,DbType.Int32)
								  };
            // Only this row's flag is set and other rows keep theirs, so without a prior
            // UpdateAllDefToZree two ranks could both be default.
            int result = db.GetRowCount("UPDATE [All_UserRank] SET [IsDef] = 1 Where [ID]=@ID", Parm);
            db.Dispose();
            return result > 0;
        }

        public string View(int PageSize) {
            string result = "";
            DataTable table = new DataTable();
            Base.Page.Dividepage divide = new Base.Page.Dividepage();
            try {
                // A non-positive page size falls back to 15, e.g. View(0) returns pages of 15
                // ranks.
                if (PageSize <= 0) { PageSize = 15; }
                divide.PageSize = PageSize;
                divide.TableName = "[All_UserRank]";
                divide.OrderBy = "order by [ID] Desc";
                divide.Index = "[ID]";
				                        divide.Field = "[ID],[RankName],[RankPic],[IsDef]";
				                     table = divide.getrows();
                // The page number, the total row count and the rows all go into one JSON string.
                result = Base.Conn.Json.DataTable2Json(divide.Page, divide.TotalRow, table, null);
            }
            catch (Exception ex) {
                Base.Error.Error.WriteError(ex);
            }
            finally {
                table.Dispose();
                divide.Dispose();
            }

            return result;
        }
    }
}
