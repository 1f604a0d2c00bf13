/*
 * Forwards relationship operations to a data-access Relationship object owned by the instance.
 * They cover read flags, deletes, updates, a page value and several link-list reads. The link-list
 * methods come in create and view pairs for three keys, a template id, a spread id and a style
 * module id, and each returns RelationshipLinkList models. The Set, Delete and Insert methods
 * return nothing, while the Update methods return an Int32 from the data layer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.Relationship
    /// </summary>
    public class Relationship
    {
        private Web.DAL.Admin.Tem.Relationship RelationshipDAL = new Web.DAL.Admin.Tem.Relationship();

        public void SetIsRead(String listid, String IsRead)
        {
            RelationshipDAL.SetIsRead(listid, IsRead);
        }

        public void DeleteIsReadTrue(String listid)
        {
            RelationshipDAL.DeleteIsReadTrue(listid);
        }

        /// <summary>
        /// Delete needs both id and Type, and Type is passed on unchanged without deciding anything
        /// in this layer.
        /// </summary>
        public void Delete(String id, String Type)
        {
            RelationshipDAL.Delete(id, Type);
        }

        public void DeleteStyleModule(String StyleModuleID)
        {
            RelationshipDAL.DeleteStyleModule(StyleModuleID);
        }

        public Int32 Update(Web.Model.Admin.Tem.Relationship RsModel)
        {
            return RelationshipDAL.Update(RsModel);
        }

        /// <summary>
        /// Takes ListID, ID and Type in that order, all as strings.
        /// </summary>
        public Int32 Update_IsRead(String ListID, String ID, String Type)
        {
            return RelationshipDAL.Update_IsRead(ListID, ID, Type);
        }

        /// <summary>
        /// Update_Page takes Page as a string and Read_Page returns a string for an ID, so callers
        /// convert any numeric page themselves.
        /// </summary>
        public Int32 Update_Page(String ID, String Page)
        {
            return RelationshipDAL.Update_Page(ID, Page);
        }

        public String Read_Page(String ID)
        {
            return RelationshipDAL.Read_Page(ID);
        }

        public void Insert(Web.Model.Admin.Tem.Relationship RsModel)
        {
            RelationshipDAL.Insert(RsModel);
        }

        /// <summary>
        /// The _Pe variants return RelationshipListModelPr instead of RelationshipListModel for the
        /// same class or list key.
        /// </summary>
        public List<Web.Model.Admin.Tem.RelationshipListModel> ReadList_Class(String ClassID)
        {
            return RelationshipDAL.ReadList_Class(ClassID);
        }

        public List<Web.Model.Admin.Tem.RelationshipListModelPr> ReadList_Class_Pe(String ClassID)
        {
            return RelationshipDAL.ReadList_Class_Pe(ClassID);
        }

        public List<Web.Model.Admin.Tem.RelationshipListModel> ReadList_List(String ListID)
        {
            return RelationshipDAL.ReadList_List(ListID);
        }

        public List<Web.Model.Admin.Tem.RelationshipListModelPr> ReadList_List_Pe(String ListID)
        {
            return RelationshipDAL.ReadList_List_Pe(ListID);
        }

        /// <summary>
        /// TemCreateListData and TemViewData take the same TemID and return the same model type,
        /// and the data layer decides which rows each one selects.
        /// </summary>
        public List<Web.Model.Admin.Tem.RelationshipLinkList> TemCreateListData(String TemID)
        {
            return RelationshipDAL.TemCreateListData(TemID);
        }

        public List<Web.Model.Admin.Tem.RelationshipLinkList> TemViewData(String TemID)
        {
            return RelationshipDAL.TemViewData(TemID);
        }

        public List<Web.Model.Admin.Tem.RelationshipLinkList> ListSpreadCreateListData(String SpreadID)
        {
            return RelationshipDAL.ListSpreadCreateListData(SpreadID);
        }

        public List<Web.Model.Admin.Tem.RelationshipLinkList> ListSpreadViewData(String SpreadID)
        {
            return RelationshipDAL.ListSpreadViewData(SpreadID);
        }

        public List<Web.Model.Admin.Tem.RelationshipLinkList> StyleModuleCreateListData(String StyleModuleID)
        {
            return RelationshipDAL.StyleModuleCreateListData(StyleModuleID);
        }

        public List<Web.Model.Admin.Tem.RelationshipLinkList> StyleModuleViewData(String StyleModuleID)
        {
            return RelationshipDAL.StyleModuleViewData(StyleModuleID);
        }

        /// <summary>
        /// Returns Tem models, not Relationship models, for the given ListID.
        /// </summary>
        public List<Web.Model.Admin.Tem.Tem> ModelTemList(String ListID)
        {
            return RelationshipDAL.ModelTemList(ListID);
        }

        /// <summary>
        /// Returns a list for one PageID, and no null check is made here on what the data layer
        /// returns.
        /// </summary>
        public List<Web.Model.Admin.Tem.Relationship> ReadPageValue(String PageID)
        {
            return RelationshipDAL.ReadPageValue(PageID);
        }
    }
}
