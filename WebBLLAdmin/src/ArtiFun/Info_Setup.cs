using System;
using System.Collections.Generic;

namespace Web.BLL.Admin.ArtiFun
{
    /// <summary>
    /// 读取写附加字段设置业务逻辑类
    /// </summary>
    public class Info_Setup
    {
        /// <summary>
        /// Each instance builds its own data-layer object. Every method forwards its arguments
        /// unchanged.
        /// </summary>
        private Web.DAL.Admin.ArtiFun.Info_Setup InfoSetupDAL = new Web.DAL.Admin.ArtiFun.Info_Setup();

        /// <summary>
        /// 读列表
        /// </summary>
        /// <param name="FieldType">置标</param>
        /// <returns>附加字段实体集</returns>
        public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType)
        {
            // Reads by tag alone, across all content tables and sections.
            return InfoSetupDAL.ReadList(FieldType);
        }
        
        /// <summary>
        /// 读取设置附加字段栏目ClassID
        /// </summary>
        /// <param name="FieldType">置标</param>
        /// <param name="Type">内容表名</param>
        /// <param name="ClassID">栏目ClassID</param>
        /// <returns>附加字段实体集</returns>
        public List<Web.Model.Admin.ArtiFun.Info_Setup> ReadList(string FieldType, string Type, string ClassID)
        {
            // Narrows the tag lookup by content table and section ClassID.
            return InfoSetupDAL.ReadList(FieldType, Type, ClassID);
        }

        /// <summary>
        /// 读取原栏目类型为栏目时，优先级最高的附件设置栏目ClassID
        /// </summary>
        /// <param name="FieldType">置标</param>
        /// <param name="Type">The type.</param>
        /// <param name="ParentPath">The parent path.</param>
        /// <returns>附件设置实体（针对栏目类型，最高优先级）</returns>
        public Web.Model.Admin.ArtiFun.Info_Setup GetReadCategoryClassID(string FieldType, string Type, string ParentPath)
        {
            // Only one entity comes back, not a list. The data layer picks the highest-priority
            // setting along ParentPath.
            return InfoSetupDAL.GetReadCategoryClassID(FieldType,Type,ParentPath);
        }

        /// <summary>
        /// 读取原栏目类型为列表栏目时，优先级最高的附件设置栏目ClassID
        /// </summary>
        /// <param name="FieldType">置标</param>
        /// <param name="Type">The type.</param>
        /// <param name="ParentPath">The parent path.</param>
        /// <returns>附件设置实体（针对栏目类型，最高优先级）</returns>
        public Web.Model.Admin.ArtiFun.Info_Setup GetReadSpecialClassID(string FieldType, string Type, string ParentPath)
        {
            // Same lookup as GetReadCategoryClassID, for sections whose original type is a list.
            return InfoSetupDAL.GetReadSpecialClassID(FieldType, Type, ParentPath);
        }

        /// <summary>
        /// 按置标删除附件设置
        /// </summary>
        /// <param name="FieldType">置标</param>
        /// <returns>影响行数</returns>
        public int Delete(string FieldType)
        {
            // Removes only the settings for the tag. Info.DeleteOnFieldType removes the fields
            // themselves, and nothing here calls both.
            return InfoSetupDAL.Delete(FieldType);
        }

        /// <summary>
        /// 按置标修改附加字段
        /// </summary>
        /// <param name="OldFieldType">原置标</param>
        /// <param name="NewFieldType">新置标</param>
        /// <returns>影响行数</returns>
        public int ModiFieldType(string OldFieldType, string NewFieldType)
        {
            // Counterpart of Info.ModiOnFieldType. Both must run to keep fields and settings on
            // the same tag, and neither calls the other.
            return InfoSetupDAL.ModiFieldType(OldFieldType, NewFieldType);
        }

        /// <summary>
        /// 按栏目编号集合删除附加字段
        /// </summary>
        /// <param name="InfoSetupModel">附加字段实体</param>
        /// <returns>影响行数</returns>
        public int DeleteClassID(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            // Which section numbers are removed is taken from the entity, not from a separate
            // argument.
            return InfoSetupDAL.DeleteClassID(InfoSetupModel);
        }

        /// <summary>
        /// 更新ls_Info_Setup表数据
        /// </summary>
        /// <param name="InfoSetupModel">附加字段实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            return InfoSetupDAL.Update(InfoSetupModel);
        }

        /// <summary>
        /// 插入附加字段
        /// </summary>
        /// <param name="InfoSetupModel">附加字段实体</param>
        /// <returns>影响行数</returns>
        public int Insert(Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            return InfoSetupDAL.Insert(InfoSetupModel);
        }

        /// <summary>
        /// 读取写附加字段设置
        /// </summary>
        /// <param name="ReturnType">返回类型，0 为要设置的栏目</param>
        ///  <param name="InfoSetupModel">附加字段实体</param>
        /// <returns>附加字段设置集合</returns>
        public List<Web.Model.Admin.ArtiFun.InfoCategory> ReadWriteSetup(string ReturnType, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel)
        {
            // ReturnType "0" selects the sections to be set up. The data layer reads other values.
            return InfoSetupDAL.ReadWriteSetup(ReturnType, InfoSetupModel);
        }
        
        /// <summary>
        /// 读取写附加字段设置
        /// </summary>
        /// <param name="ReturnType">返回类型，0 为要设置的栏目</param>
        /// <param name="Title">设置栏目的标题</param>
        ///  <param name="InfoSetupModel">附加字段实体</param>
        /// <param name="PageSize">每页数量</param>
        /// <returns>附加字段设置集Html</returns>
        public string ReadWriteSetupDataTable(string ReturnType,string Title, Web.Model.Admin.ArtiFun.Info_Setup InfoSetupModel, int PageSize)
        {
            // Returns ready-made HTML with PageSize rows per page, not entities.
            return InfoSetupDAL.ReadWriteSetupDataTable(ReturnType,Title, InfoSetupModel,PageSize);
        }
    }
}
