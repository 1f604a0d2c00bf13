using System;
using System.Collections.Generic;

namespace Web.BLL.Admin.ArtiFun
{
    /// <summary>
    /// 获得和设置附件属性业务层
    /// </summary>
    public class File
    {
        /// <summary>
        /// Each instance creates its own data-layer object. No method here keeps state; each
        /// forwards its arguments unchanged.
        /// </summary>
        private Web.DAL.Admin.ArtiFun.File FileDAL = new Web.DAL.Admin.ArtiFun.File();

        /// <summary>
        /// 更新附件文件
        /// </summary>
        /// <param name="FileModel">附件实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.ArtiFun.File FileModel)
        {
            // The whole entity is forwarded, so the data layer decides which columns are written.
            return FileDAL.Update(FileModel);
        }

        /// <summary>
        /// 更新附件文件
        /// </summary>
        /// <param name="FileModel">附件实体</param>
        /// <param name="ID">附件ID</param>
        /// <returns>影响行数</returns>
        public int UpdateCategory(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            return FileDAL.UpdateCategory(FileModel, ID);
        }


        /// <summary>
        /// 更新附件文件
        /// </summary>
        /// <param name="FileModel">附件实体</param>
        /// <param name="ID">附件ID</param>
        /// <returns>影响行数</returns>
        public string UpdateCategorySelect(Web.Model.Admin.ArtiFun.File FileModel, string ID)
        {
            // Takes the same arguments as UpdateCategory but returns a string from the data layer,
            // not a row count.
            return FileDAL.UpdateCategorySelect(FileModel, ID);
        }

        /// <summary>
        /// 插入附件
        /// </summary>
        /// <param name="FileModel">附件实体</param>
        /// <returns>影响行数</returns>
        public Web.Model.Admin.ArtiFun.File Insert(Web.Model.Admin.ArtiFun.File FileModel)
        {
            // Returns the entity the data layer hands back, not a row count.
            return FileDAL.Insert(FileModel);
        }

        /// <summary>
        /// 删除附件
        /// </summary>
        /// <param name="Id">附件编号</param>
        /// <returns>影响行数</returns>
        public int Del(string Id)
        {
            return FileDAL.Del(Id);
        }

        /// <summary>
        /// 读附件
        /// </summary>
        /// <param name="Id">获取附件的内容ID，如：newsclass201001300000000051</param>
        /// <returns>附件实体集合</returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Id)
        {
            // The content ID is passed on without parsing, so an empty or null ID reaches the data
            // layer as given.
            return FileDAL.ReadList(Id);
        }

        /// <summary>
        /// 按内容ID获得附件显示
        /// </summary>
        /// <param name="Type">内容表名</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ArtiID">内容ID</param>
        /// <param name="FieldId">字段ID，相当于附件ID</param>
        /// <returns>附件实体集合</returns>
        public List<Web.Model.Admin.ArtiFun.File> ReadList(string Type, string ClassID, string ArtiID, string FieldId)
        {
            // Type is the content table name, and the other three values narrow the read to one
            // field of one content item.
            return FileDAL.ReadList(Type, ClassID, ArtiID, FieldId);
        }

        /// <summary>
        /// 设置附件点击数
        /// </summary>
        /// <param name="ID">附件编号</param>
        /// <returns>影响行数</returns>
        public int SetHits(string ID)
        {
            // Each call is one hit. Nothing here limits repeated calls for the same ID.
            return FileDAL.SetHits(ID);
        }

        /// <summary>
        /// 设置附件ID
        /// </summary>
        /// <param name="ID"></param>
        public void SetOrderID(string ID)
        {
            FileDAL.SetOrderID(ID);
        }
    }
}
