/*
 * Stores one window setting row per type and class in Content_Model_Setup, with width, height and
 * move packed into a single Content string. Insert and Update write the packed form, ReadContent
 * returns it unsplit, and Delete removes the row. Each call opens and disposes its own Database
 * and binds all values as parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.Cache;
using Base.Page;
using Base.Fun;
using Web.Model.Admin.Content;
using Base;
using Base.Error;
namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 数据访问类:Model_Setup
    /// </summary>
    public class Model_Setup
    {
        public Model_Setup()
        { }
        #region  BasicMethod

        /// <summary>
        /// 根据类型和栏目ID删除数据
        /// </summary>
        /// <param name="SetupModel">设置实体</param>
        /// <returns>int</returns>
        public int Delete(Web.Model.Admin.Content.Model_Setup SetupModel)
        {
            Database database = new Database();
            DbParameter[] sqlpar = {
                database.CreateParameter("@Type",SetupModel.Type, DbType.Int32),
                database.CreateParameter("@ClassID",SetupModel.ClassID, DbType.Int32)
            };
            // Removes every setting row for the type and class and returns how many were deleted.
            int result = database.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_Setup") + "] Where [Type]=@Type and [ClassID]=@ClassID", sqlpar);
            database.Dispose();
            return result;
        }

        public int Update(Web.Model.Admin.Content.Model_Setup SetupModel)
        {

            Database database = new Database();
            // Packs width, height and move in that order, separated by |, so 800, 600 and 1 are
            // stored as "800|600|1"; readers of ReadContent must split in the same order.
            DbParameter[] sqlpar = {
				database.CreateParameter("@Content",SetupModel.WinWidth+"|"+SetupModel.WinHeight+"|"+SetupModel.WinMove, DbType.String),
                database.CreateParameter("@Type",SetupModel.Type, DbType.Int32),
                database.CreateParameter("@ClassID",SetupModel.ClassID, DbType.Int32)
            };

            // Changes only existing rows; when none has this type and class the result is 0 and
            // nothing is written, so a new setting needs Insert.
            int result = database.GetRowCount("UPDATE [" + TablePrefix.GetTableName("Content_Model_Setup") + "] SET [Content] = @Content WHERE [Type]=@Type and [ClassID]=@ClassID", sqlpar);
            database.Dispose();
            return result;
        }

        public int Insert(Web.Model.Admin.Content.Model_Setup SetupModel)
        {

            Database database = new Database();
            DbParameter[] sqlpar={
                database.CreateParameter("@Type",SetupModel.Type,DbType.Int32),
                database.CreateParameter("@ClassID",SetupModel.ClassID,DbType.Int32),
				database.CreateParameter("@Content",SetupModel.WinWidth+"|"+SetupModel.WinHeight+"|"+SetupModel.WinMove,DbType.String)
			};

            // Adds a row without checking for an existing one, so calling Insert twice for the
            // same type and class leaves two rows, and Update then rewrites both.
            int result = database.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_Setup") + "]([Type],[ClassID],[Content]) VALUES (@Type,@ClassID,@Content)", sqlpar);
            database.Dispose();
            return result;
        }
        #endregion  BasicMethod
        #region  ExtensionMethod
        /// <summary>
        /// 根据Type、ClassID获取设置内容
        /// </summary>
        /// <returns>string</returns>
        public string ReadContent(string Type, string ClassID)
        {
            Database database = new Database();
            DbParameter[] sqlpar = {
                database.CreateParameter("@Type",Type, DbType.Int32),
                database.CreateParameter("@ClassID",ClassID, DbType.Int32)
            };
            // Returns the packed string as stored, not split into its three parts.
            string result = database.GetValue("Select [Content] From [" + TablePrefix.GetTableName("Content_Model_Setup") + "] Where [Type]=@Type and [ClassID]=@ClassID", sqlpar).ToString();
            database.Dispose();
            return result;
        }
        #endregion  ExtensionMethod
    }
}
