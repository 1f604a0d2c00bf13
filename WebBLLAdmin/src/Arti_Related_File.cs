using System.Collections.Generic;

namespace Web.BLL.Admin
{
    public class Arti_Related_File
    {
        /// <summary>
        /// Each instance owns a new data-layer object. All methods forward their arguments
        /// unchanged.
        /// </summary>
        private Web.DAL.Admin.Arti_Related_File FileDAL = new Web.DAL.Admin.Arti_Related_File();

        /// <summary>
        /// 是否存在同名图片
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <returns>自增ID</returns>
        public string IsExist(string FileName)
        {
            // Looks up by file name and returns the auto-increment ID as a string. The data layer
            // decides what comes back when no file matches.
            return FileDAL.IsExist(FileName);
        }

        /// <summary>
        /// 查看该图片用了多少次
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <returns>影响行数</returns>
        public int FileUrlNum(string FileName)
        {
            // Returns the usage count for this file name as an int.
            return FileDAL.FileUrlNum(FileName);
        }

        /// <summary>
        /// 读图片ID
        /// </summary>
        /// <param name="FileName">文件名称</param>
        /// <returns>图片ID</returns>
        public string ReadFileID(string FileName)
        {
            return FileDAL.ReadFileID(FileName);
        }

        /// <summary>
        /// 设置附件使用次数+1
        /// </summary>
        /// <param name="FileID">文件ID</param>
        public void SetNumAdd(string FileID)
        {
            // Each call moves the count by exactly one. Nothing here stops repeated calls for the
            // same file within one operation.
            FileDAL.SetNumAdd(FileID);
        }

        /// <summary>
        /// 设置附件使用次数-1
        /// </summary>
        /// <param name="FileID">文件ID</param>
        public void SetNumRemove(string FileID)
        {
            // Unlike SetNumAero, this steps the count down by one and does not reset it.
            FileDAL.SetNumRemove(FileID);
        }

        public void SetNumRemove(string TableName, string ClassID, string ArtiID)
        {
            // This overload is keyed by content, not by file. Table name, section ID and content
            // ID together pick the records whose counts go down.
            FileDAL.SetNumRemove(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 设置附件使用数等于0
        /// </summary>
        /// <param name="FileID">文件ID</param>
        public void SetNumAero(string FileID)
        {
            // Sets the count straight to zero instead of stepping it. GetZeroFileID reads files in
            // that state.
            FileDAL.SetNumAero(FileID);
        }

        /// <summary>
        /// 获得附件使用数等于0的附件ID
        /// </summary>
        /// <returns>自增ID</returns>
        public string GetZeroFileID()
        {
            // Takes no filter, so the result covers all files with a zero count.
            return FileDAL.GetZeroFileID();
        }

        /// <summary>
        /// 修改附加文件的URL地址
        /// </summary>
        /// <param name="FileID">自增ID</param>
        /// <param name="FileUrl">文件名</param>
        /// <returns>影响行数</returns>
        public int Update(string FileID, string FileUrl)
        {
            // Update and UpdateFileUrl take the same two strings but call different data-layer
            // methods. Going by their summaries, this one changes the stored URL.
            return FileDAL.Update(FileID, FileUrl);
        }

        /// <summary>
        /// 更改文件名称
        /// </summary>
        /// <param name="FileID">自增ID</param>
        /// <param name="FileUrl">文件名</param>
        /// <returns>影响行数</returns>
        public int UpdateFileUrl(string FileID, string FileUrl)
        {
            // Going by its summary, this one renames the file.
            return FileDAL.UpdateFileUrl(FileID, FileUrl);
        }

        /// <summary>
        /// 插入附加文件
        /// </summary>
        /// <param name="FileUrl">文件名</param>
        public string Insert(string FileUrl)
        {
            // Takes only the file name and returns a string from the data layer.
            return FileDAL.Insert(FileUrl);
        }

        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="ClassID">栏目ID/CategoryClassID</param>
        /// <param name="ArtiID">内容ID</param>
        /// <returns>附件实体集</returns>
        public List<Web.Model.Admin.Arti_Related_File> ReadList(string TableName, string ClassID, string ArtiID)
        {
            // ClassID may be a section ID or a CategoryClassID, as the parameter note says.
            return FileDAL.ReadList(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 读取列表，判断ls_arti_related_file_log没有关系则查询ls_arti_related_file
        /// </summary>
        /// <param name="TableName">内容表</param>
        /// <param name="ClassID">类型ID</param>
        /// <param name="ArtiID">内容ID</param>
        /// <returns>得到图片集</returns>
        public List<Web.Model.Admin.Arti_Related_File> ReadList_If(string TableName, string ClassID, string ArtiID)
        {
            // Per its summary, reads through the log table first and falls back to the file table
            // when the log has no link.
            return FileDAL.ReadList_If(TableName, ClassID, ArtiID);
        }

        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="TableName">The table name.</param>
        /// <param name="ClassID">类型ID</param>
        /// <returns>附件实体集</returns>
        public List<Web.Model.Admin.Arti_Related_File> ReadList(string TableName, string ClassID)
        {
            // Without a content ID, this covers every content item in the table and section.
            return FileDAL.ReadList(TableName, ClassID);
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="FileID">自增ID</param>
        public void Del(string FileID)
        {
            // Deletes by file ID only. Log rows are handled by Arti_Related_File_Log.DelFileID in
            // a separate call.
            FileDAL.Del(FileID);
        }

        /// <summary>
        /// 读取附件
        /// </summary>
        /// <param name="FileID">附件ID</param>
        /// <returns>附件实体集</returns>
        public List<Web.Model.Admin.Arti_Related_File> ReadList(string FileID)
        {
            // The single argument is a file ID, not a table name, even though this shares the
            // ReadList name with the table-keyed overloads.
            return FileDAL.ReadList(FileID);
        }

        /// <summary>
        /// 看看哪些内容用了该图片，通过分页返回DataTable 的HTML
        /// </summary>
        /// <param name="PageSize">每页数量</param>
        /// <param name="FileUrl">图片地址</param>
        /// <returns>返回DataTable 的HTML</returns>
        public string View(int PageSize, string FileUrl)
        {
            // Returns paged HTML, PageSize rows per page, listing the content that uses this file.
            return FileDAL.View(PageSize, FileUrl);
        }
    }
}
