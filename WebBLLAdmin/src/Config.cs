using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 一些参数配置设置业务逻辑类
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Each instance creates its own data-layer object. Arguments are forwarded unchanged.
        /// </summary>
        private Web.DAL.Admin.Config ConfigDAL = new Web.DAL.Admin.Config();


        /// <summary>
        /// 更新记录
        /// </summary>
        /// <param name="ConfigModel">设置实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.Config ConfigModel)
        {
            // Returns the data layer's row count.
            return ConfigDAL.Update(ConfigModel);
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="ConfigModel">设置实体</param>
        public void Insert(Web.Model.Admin.Config ConfigModel)
        {
            ConfigDAL.Insert(ConfigModel);
        }

        ///<summary>
        ///删除记录
        ///</summary>
        ///<param name="ConfigModel">设置实体</param>
        public void Delete(Web.Model.Admin.Config ConfigModel)
        {
            // Deletes by entity. The three-string overload below deletes by type, class ID and
            // field ID.
            ConfigDAL.Delete(ConfigModel);
        }

        /// <summary>
        /// 读取一些参数配置设置
        /// </summary>
        ///<param name="ConfigModel">设置实体</param>
        /// <returns>设置实体</returns>
        public Web.Model.Admin.Config Read(Web.Model.Admin.Config ConfigModel)
        {
            // The entity acts as the lookup key, and the result is a separate entity from the data
            // layer.
            return ConfigDAL.Read(ConfigModel);
        }

        /// <summary>
        /// 读列表，按字段ID查询
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目/网站ClassID</param>
        /// <param name="IsClose">是否禁用</param>
        /// <returns>模型实体集合</returns>
        public List<Web.Model.Admin.Content.Model_Name> ReadList(string Type, string ClassID, string IsClose)
        {
            // Returns content model name entities, not Config entities. IsClose is a string flag
            // for the disabled state.
            return ConfigDAL.ReadList(Type, ClassID, IsClose);
        }


       /// <summary>
       /// 复制设置
       /// </summary>
       /// <param name="SourceClassID">源栏目编号</param>
       /// <param name="TargetClassID">目标栏目编号</param>
       /// <param name="Type">类型</param>
       public void CopyAdd(string SourceClassID, string TargetClassID, string Type)
        {
            // Copies settings of one Type from the source section to the target section. Nothing
            // here checks that the two differ.
            ConfigDAL.CopyAdd(SourceClassID, TargetClassID, Type);
        }

        /// <summary>
        ///  删除
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ClassID</param>
        /// <param name="FieldID">字段ID</param>
        public void Delete(string Type, string ClassID, string FieldID)
        {
            // All three strings are forwarded as given, and no argument is optional at this layer.
            ConfigDAL.Delete(Type, ClassID, FieldID);
        }
    }
}
