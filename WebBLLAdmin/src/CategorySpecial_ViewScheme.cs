using System;
using System.Collections.Generic;

namespace Web.BLL.Admin
{
    /// <summary>
    /// 版式设置 业务逻辑类  
    /// </summary>
    public class CategorySpecial_ViewScheme
    {
        /// <summary>
        /// Each instance builds its own data-layer object.
        /// </summary>
        public Web.DAL.Admin.CategorySpecial_ViewScheme VsDAL = new Web.DAL.Admin.CategorySpecial_ViewScheme();

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="Type">类型,0:栏目，1：专题</param>
        /// <param name="ClassID">类型ID</param>
        public void Delete(string Type, string ClassID)
        {
            // Type "0" means a section and "1" a topic, the same coding as
            // CategorySpecial_AssociateCreate.
            VsDAL.Delete(Type, ClassID);
        }

        /// <summary>
        /// 更新记录ConAscSort，ConTableField，CateMaxStairNum，CateMaxStairTitleNum，CateTitleLeftStr，
        ///CateTitleRightStr，CateMaxContentNum，IsAllList，ListMaxStairNum，ListMaxStairTitleNum，ListTitleLeftStr，
        ///ListTitleRightStr，ListMaxContentNum，WebSite_CSS
        /// </summary>
        /// <param name="vsModel">版式设置实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            // Per its summary, only the listed layout columns are written. Other properties of
            // vsModel are not part of this update.
            return VsDAL.Update(vsModel);
        }

        /// <summary>
        /// 插入版式设置
        /// </summary>
        /// <param name="vsModel">版式设置实体</param>
        public void Insert(Web.Model.Admin.CategorySpecial_ViewScheme vsModel)
        {
            VsDAL.Insert(vsModel);
        }

        /// <summary>
        /// 读取版式设置
        /// </summary>
        /// <param name="Type">类型,0:栏目，1：专题</param>
        /// <param name="CateType">栏目类型，0:首栏或者普通栏目，2.列表或者链接栏目</param>
        /// <param name="ParentPath">父栏目</param>
        /// <param name="Depth">栏目深度</param>
        /// <returns>List版式设置</returns>
        public List<Web.Model.Admin.CategorySpecial_ViewScheme> ReadList(string Type, string CateType, string ParentPath, string Depth)
        {
            // CateType "0" means a top or normal section and "2" a list or link section.
            // ParentPath and Depth narrow which layout schemes apply.
            return VsDAL.ReadList(Type, CateType, ParentPath, Depth);
        }


        /// <summary>
        /// 读取版式设置
        /// </summary>
        /// <param name="Type">类型,0:栏目，1：专题</param>
        /// <param name="ClassID">类型ID</param>
        /// <returns>版式设置</returns>
        public Web.Model.Admin.CategorySpecial_ViewScheme Read(string Type, string ClassID)
        {
            // Returns a single scheme for one type and class ID, unlike the filtered list above.
            return VsDAL.Read(Type, ClassID);
        }
    }
}
