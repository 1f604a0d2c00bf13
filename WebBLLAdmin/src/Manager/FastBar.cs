/*
 * Business-layer facade for fast bar entries. Every method forwards to one data-layer object and
 * returns its result unchanged. Entries are read, listed in pages and deleted per user, or deleted
 * and reordered by entry id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.FastBar
    /// </summary>
    public class FastBar
    {
        private Web.DAL.Admin.Manager.FastBar FastBarDAL = new Web.DAL.Admin.Manager.FastBar();

        public Web.Model.Admin.Manager.FastBar Insert(Web.Model.Admin.Manager.FastBar FBModel)
        {
            return FastBarDAL.Insert(FBModel);
        }

        /// <summary>
        /// ids is a single string, while DeleteOnUser removes by user id instead.
        /// </summary>
        public int Delete(string ids)
        {
            return FastBarDAL.Delete(ids);
        }

        public int DeleteOnUser(string userID)
        {
            return FastBarDAL.DeleteOnUser(userID);
        }

        public string ShowPageLists(int PageSize, string UserID)
        {
            return FastBarDAL.ShowPageLists(PageSize, UserID);
        }

        public List<Web.Model.Admin.Manager.FastBar> ReadList(string UserID)
        {
            return FastBarDAL.ReadList(UserID);
        }

        /// <summary>
        /// Returns nothing, so callers get no count of reordered rows.
        /// </summary>
        public void SetOrder(string OrderID, string ID)
        {
            FastBarDAL.SetOrder(OrderID, ID);
        }
    }
}
