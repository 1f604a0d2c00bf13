using System.Collections.Generic;
using System.Data.Common;

namespace Web.BLL.Admin
{
    public class Arti_Related_File_Log
    {
        /// <summary>
        /// Each instance creates its own data-layer object. Arguments are forwarded unchanged.
        /// </summary>
        private Web.DAL.Admin.Arti_Related_File_Log LogDAL = new Web.DAL.Admin.Arti_Related_File_Log();

        /// <summary>
        /// 读取附件字段列表
        /// </summary>
        /// <param name="FileID">自增ID</param>
        /// <returns>附件实体集</returns>
        public List<Web.Model.Admin.Arti_Related_File_Log> ReadFieldList(string FileID)
        {
            // Keyed by file ID alone, across all content.
            return LogDAL.ReadFieldList(FileID);
        }

        /// <summary>
        /// 插入附加文件日志
        /// </summary>
        /// <param name="LogModel">附件日志实体</param>
        public void Insert(Web.Model.Admin.Arti_Related_File_Log LogModel)
        {
            // Returns nothing, so a caller cannot tell from here whether a row was written.
            LogDAL.Insert(LogModel);
        }

        /// <summary>
        /// 删除附件日志
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ArtiID">内容ID</param>
        public void Delete(string TableName, string ClassID, string ArtiID)
        {
            // Limited to one content item. The two-argument Delete below covers a whole table and
            // section.
            LogDAL.Delete(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 附件日志设置
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ArtiID">内容ID</param>
        public void SetIsOper(string TableName, string ClassID, string ArtiID)
        {
            // DeleteIsOper removes log rows with isOper=1 before a content item's attachments are
            // changed, so it depends on the marking done here.
            LogDAL.SetIsOper(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 改变附件日志栏目ID
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="FileIDList">附件ID集合</param>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ArtiID">内容ID</param>
        /// <param name="NewClassID">新类型ID</param>
        public int SetMoveClassID(string TableName, string FileIDList, string ClassID, string ArtiID, string NewClassID)
        {
            // FileIDList holds several file IDs in one string. Only rows for the given table,
            // section and content move to NewClassID. Returns a row count.
            return LogDAL.SetMoveClassID(TableName, FileIDList, ClassID, ArtiID, NewClassID);
        }

        /// <summary>
        /// 设置附件日志
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="FileID">自增ID</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">内容ID</param>
        /// <returns>影响行数</returns>
        public int SetIsOperZero(string TableName, string FileID, string ClassID, string ArtiID)
        {
            // Unlike SetIsOper, this is keyed by one file as well as the content.
            return LogDAL.SetIsOperZero(TableName, FileID, ClassID, ArtiID);
        }

        /// <summary>
        /// 修改内容附件前先删除附件日志isOper=1的数据
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ArtiID">内容ID</param>
        public void DeleteIsOper(string TableName, string ClassID, string ArtiID)
        {
            // Must run before the attachments of the content item are changed, as its summary
            // states.
            LogDAL.DeleteIsOper(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="ClassID">类型ID</param>
        public void Delete(string TableName, string ClassID)
        {
            // With no content ID, every log row for the table and section is in scope.
            LogDAL.Delete(TableName, ClassID);
        }

        /// <summary>
        /// 按附件ID删除附件
        /// </summary>
        /// <param name="FileID">附件ID</param>
        public void DelFileID(string FileID)
        {
            // Keyed by file ID only. No table, section or content filter is passed.
            LogDAL.DelFileID(FileID);
        }

        /// <summary>
        /// 读取附件ID集合
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="FileID">The file ID.</param>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ArtiID">内容ID</param>
        /// <returns>附件ID集合</returns>
        public string ReadFileID(string TableName, string FileID, string ClassID, string ArtiID)
        {
            // Returns the matching file IDs as one string. FileID is passed together with the
            // content key.
            return LogDAL.ReadFileID(TableName, FileID, ClassID, ArtiID);
        }
    }
}
