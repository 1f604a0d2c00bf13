using System.Collections.Generic;
using System.Data;

namespace Web.BLL.Admin.ArtiFun
{
    /// <summary>
    /// 获得基本数据业务类
    /// </summary>
    public class Info
    {
        /// <summary>
        /// Each Info instance owns a new data-layer object. No caching or input check happens in
        /// this layer.
        /// </summary>
        private Web.DAL.Admin.ArtiFun.Info InfoDAL = new Web.DAL.Admin.ArtiFun.Info();

        /// <summary>
        /// 插入附加字段
        /// </summary>
        /// <param name="info">更新附加字段的实体</param>
        /// <returns>影响行数</returns>
        public Web.Model.Admin.ArtiFun.Info Insert(Web.Model.Admin.ArtiFun.Info info)
        {
            // Returns an entity from the data layer, not a row count.
            return InfoDAL.Insert(info);
        }

        /// <summary>
        /// 读列表
        /// </summary>
        /// <param name="info">查询实体</param>
        /// <returns>附加字段实体集合</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(Web.Model.Admin.ArtiFun.Info info)
        {
            // The entity serves as the query filter. Which of its properties take part is decided
            // by the data layer.
            return InfoDAL.ReadList(info);
        }

        /// <summary>
        /// 读附加字段
        /// </summary>
        /// <param name="ID">附加字段编号</param>
        /// <returns>附加字段实体</returns>
        public Web.Model.Admin.ArtiFun.Info Read(string ID)
        {
            return InfoDAL.Read(ID);
        }

        /// <summary>
        /// 读列表
        /// </summary>
        /// <param name="IDs">附加字段编号集合</param>
        /// <returns>附加字段实体集合</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadList(string IDs)
        {
            // IDs holds several field numbers in one string. Its separator is left to the data
            // layer.
            return InfoDAL.ReadList(IDs);
        }

        /// <summary>
        /// 设置附加字段顺序
        /// </summary>
        /// <param name="Order">附加字段顺序</param>
        /// <param name="ID">附加字段编号</param>
        /// <returns>影响行数</returns>
        public int SetOrder(string Order, string ID)
        {
            return InfoDAL.SetOrder(Order, ID);
        }

        /// <summary>
        /// 设置附加字段数量加1
        /// </summary>
        /// <param name="FieldType">所属置标</param>
        /// <param name="Title">附加字段标题</param>
        /// <returns>影响行数</returns>
        public int SetAddNum(string FieldType, string Title)
        {
            // SetAddNum finds the field by title and SetAddNumOnID finds it by ID. The two
            // SetReductionNum methods are split the same way.
            return InfoDAL.SetAddNum(FieldType, Title);
        }

        /// <summary>
        /// 设置附加字段数量加1
        /// </summary>
        /// <param name="FieldType">所属置标</param>
        /// <param name="ID">附加字段编号</param>
        /// <returns>影响行数</returns>
        public int SetAddNumOnID(string FieldType, string ID)
        {
            return InfoDAL.SetAddNumOnID(FieldType, ID);
        }

        /// <summary>
        /// 设置附加字段数量减1
        /// </summary>
        /// <param name="FieldType">所属置标</param>
        /// <param name="Title">附加字段标题</param>
        /// <returns>影响行数</returns>
        public int SetReductionNum(string FieldType, string Title)
        {
            // No count is read or checked here before the decrement.
            return InfoDAL.SetReductionNum(FieldType, Title);
        }

        /// <summary>
        /// 设置附加字段数量减1
        /// </summary>
        /// <param name="FieldType">所属置标</param>
        /// <param name="ID">附加字段编号</param>
        /// <returns>影响行数</returns>
        public int SetReductionNumOnID(string FieldType, string ID)
        {
            return InfoDAL.SetReductionNumOnID(FieldType, ID);
        }

        /// <summary>
        /// 读附加字段
        /// </summary>
        /// <param name="info">附加字段</param>
        /// <returns>附加字段实体集合</returns>
        public List<Web.Model.Admin.ArtiFun.Info> ReadListID(Web.Model.Admin.ArtiFun.Info info)
        {
            return InfoDAL.ReadListID(info);
        }

        /// <summary>
        /// 更新ls_info表数据
        /// </summary>
        /// <param name="info">更新附加字段的实体</param>
        /// <returns>影响行数</returns>
        public int Update(Web.Model.Admin.ArtiFun.Info info)
        {
            return InfoDAL.Update(info);
        }

        /// <summary>
        /// 按置标删除附加字段
        /// </summary>
        /// <param name="FieldType">置标</param>
        /// <returns>影响行数</returns>
        public int DeleteOnFieldType(string FieldType)
        {
            // Removes every field that carries this tag, not just one.
            return InfoDAL.DeleteOnFieldType(FieldType);
        }

        /// <summary>
        /// 按置标修改附加字段
        /// </summary>
        /// <param name="OldFieldType">原置标</param>
        /// <param name="NewFieldType">新置标</param>
        /// <returns>影响行数</returns>
        public int ModiOnFieldType(string OldFieldType, string NewFieldType)
        {
            // Renames the tag on the fields only. Info_Setup.ModiFieldType renames it on the
            // settings. The two are independent calls with no shared transaction at this layer.
            return InfoDAL.ModiOnFieldType(OldFieldType, NewFieldType);
        }

        /// <summary>
        /// 删除附加字段
        /// </summary>
        /// <param name="ID">附加字段编号集合</param>
        /// <returns>影响行数</returns>
        public int Delete(string ID)
        {
            // ID may hold several field numbers in one string, as the parameter note says.
            return InfoDAL.Delete(ID);
        }

        /// <summary>
        /// 获取原栏目类型为栏目的的链接地址
        /// </summary>
        /// <param name="ClassID">栏目编号</param>
        /// <returns>链接地址列表</returns>
        public DataTable Link_ClassOnCategory(string ClassID)
        {
            // Returns a raw DataTable whose columns come from the data layer. This one covers
            // sections whose original type is a section.
            return InfoDAL.Link_ClassOnCategory(ClassID);
        }

        /// <summary>
        /// 获取原栏目类型为链接的跳转链接地址
        /// </summary>
        /// <param name="ClassID">栏目编号</param>
        /// <returns>链接地址列表</returns>
        public DataTable Link_ClassOnSpecial(string ClassID)
        {
            // Counterpart of Link_ClassOnCategory for sections whose original type is a link.
            return InfoDAL.Link_ClassOnSpecial(ClassID);
        }

    }
}
