/*
 * Forwards custom-item calls to a DAL.Admin.System.Custom_Item instance held by each object. Items
 * are addressed by their own id, by ParentID and by CustomID, and the wrappers pass these strings
 * through unchanged. SetOrderID hands over a whole list in one call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.Custom_Item
    /// </summary>
    public class Custom_Item
    {
        private Web.DAL.Admin.System.Custom_Item Custom_ItemDAL = new Web.DAL.Admin.System.Custom_Item();

        public string Insert(Web.Model.Admin.System.Custom_Item ciModel)
        {
            return Custom_ItemDAL.Insert(ciModel);
        }

        public int Update(Web.Model.Admin.System.Custom_Item ciModel)
        {
            return Custom_ItemDAL.Update(ciModel);
        }

        /// <summary>
        /// Returns the DAL's string for a Title under a ParentID; nothing is converted to a bool
        /// here.
        /// </summary>
        public string SelectTitle(string Title, string ParentID)
        {
            return Custom_ItemDAL.SelectTitle(Title, ParentID);
        }

        /// <summary>
        /// The maximum depth comes back as a string, unlike Special.GetMaxDepth, which returns an
        /// int.
        /// </summary>
        public string GetMaxDepth(string CustomID)
        {
            return Custom_ItemDAL.GetMaxDepth(CustomID);
        }

        public int Delete(string id)
        {
            return Custom_ItemDAL.Delete(id);
        }

        /// <summary>
        /// Deletes by CustomID, while Delete above takes one item id.
        /// </summary>
        public int DeleteOnCustom(string CustomID)
        {
            return Custom_ItemDAL.DeleteOnCustom(CustomID);
        }

        public List<Web.Model.Admin.System.Custom_Item> ReadList(string CustomID)
        {
            return Custom_ItemDAL.ReadList(CustomID);
        }

        /// <summary>
        /// The argument order differs from the other View methods here: CustomID and ParentID come
        /// before PageSize.
        /// </summary>
        public string View(string CustomID, string ParentID, int PageSize)
        {
            return Custom_ItemDAL.View(CustomID, ParentID, PageSize);
        }

        public Web.Model.Admin.System.Custom_Item Read(string ID)
        {
            return Custom_ItemDAL.Read(ID);
        }

        public List<Web.Model.Admin.System.Custom_Item> ReadOnParent(string ParentID, string CustomID)
        {
            return Custom_ItemDAL.ReadOnParent(ParentID, CustomID);
        }

        /// <summary>
        /// The same list reference is passed on; nothing is copied or sorted here.
        /// </summary>
        public void SetOrderID(List<Web.Model.Admin.System.Custom_Item> ciList)
        {
            Custom_ItemDAL.SetOrderID(ciList);
        }
    }
}
