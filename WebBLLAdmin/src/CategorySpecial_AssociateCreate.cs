using System;
using System.Collections.Generic;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 关联创建信息表 业务逻辑类
    /// </summary>
    public class CategorySpecial_AssociateCreate
    {
        /// <summary>
        /// Each instance owns a new data-layer object. Every method forwards its arguments
        /// unchanged.
        /// </summary>
        private Web.DAL.Admin.CategorySpecial_AssociateCreate acDAL = new Web.DAL.Admin.CategorySpecial_AssociateCreate();

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="Type">类型，1：专题，0：栏目</param>
        /// <param name="ClassID">类型ID</param>
        public void Delete(string Type, string ClassID)
        {
            // Type "1" means a topic and "0" a section. Every method in this class uses the same
            // coding.
            acDAL.Delete(Type, ClassID);
        }

        /// <summary>
        /// 按关联编号删除记录
        /// </summary>
        /// <param name="Type">类型，1：专题，0：栏目</param>
        /// <param name="ClassID">类型ID</param>
        public void Delete_OnAssociateID(string Type, string ClassID)
        {
            // Per its summary, ClassID is matched against the associate ID rather than the
            // record's own class.
            acDAL.Delete_OnAssociateID(Type, ClassID);
        }

        /// <summary>
        /// 插入关联创建
        /// </summary>
        /// <param name="asModel">实体</param>
        public void Insert(Web.Model.Admin.CategorySpecial_AssociateCreate asModel)
        {
            acDAL.Insert(asModel);
        }

        /// <summary>
        /// 读取关联创建信息表
        /// </summary>
        /// <param name="Type">类型，1：专题，0：栏目</param>
        /// <param name="ClassID">类型ID</param>
        /// <returns>关联创建信息集合</returns>
        public List<Web.Model.Admin.CategorySpecial_AssociateCreate> ReadList(string Type, string ClassID)
        {
            // Returns every associate-create record for the type and class ID.
            return acDAL.ReadList(Type, ClassID);
        }
    }
}
