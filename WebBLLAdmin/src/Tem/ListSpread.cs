/*
 * Forwards list-spread operations to a data-access ListSpread object owned by the instance. These
 * cover existence checks, insert, update, deletes by ids, style model or list, CSS time stamping
 * and reads. ReadIDIsExist alone adds logic: it passes the data layer's result through
 * Base.Fun.fun.pnumeric to produce a bool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.ListSpread
    /// </summary>
    public class ListSpread
    {
        private Web.DAL.Admin.Tem.ListSpread ListSpreadDAL = new Web.DAL.Admin.Tem.ListSpread();

        public int ExistID(Web.Model.Admin.Tem.ListSpread LSModel)
        {
            return ListSpreadDAL.ExistID(LSModel);
        }

        public int Exist(Web.Model.Admin.Tem.ListSpread LSModel)
        {
            return ListSpreadDAL.Exist(LSModel);
        }

        public Web.Model.Admin.Tem.ListSpread Insert(Web.Model.Admin.Tem.ListSpread SPModel)
        {
            return ListSpreadDAL.Insert(SPModel);
        }

        public int Update(Web.Model.Admin.Tem.ListSpread LSModel)
        {
            return ListSpreadDAL.Update(LSModel);
        }

        /// <summary>
        /// There are three delete methods, by ids, by style model id or by list id, and each
        /// returns the data layer's int.
        /// </summary>
        public int Delete(String ids)
        {
            return ListSpreadDAL.Delete(ids);
        }

        public int DeleteOnStyleModel(String stylemodelid)
        {
            return ListSpreadDAL.DeleteOnStyleModel(stylemodelid);
        }

        public int DeleteOnList(String listid)
        {
            return ListSpreadDAL.DeleteOnList(listid);
        }

        public void SetCssModiTime(string SpID)
        {
            ListSpreadDAL.SetCssModiTime(SpID);
        }

        public List<Web.Model.Admin.Tem.ListSpread> ReadStyleModelList(String stylemoduleid)
        {
            return ListSpreadDAL.ReadStyleModelList(stylemoduleid);
        }

        public List<Web.Model.Admin.Tem.ListSpreadOnStyleModel> ReadList_StyleModelMessList(String ListID)
        {
            return ListSpreadDAL.ReadList_StyleModelMessList(ListID);
        }

        public List<Web.Model.Admin.Tem.ListSpread> ReadListIDList(String listid)
        {
            return ListSpreadDAL.ReadListIDList(listid);
        }

        /// <summary>
        /// The bool comes from Base.Fun.fun.pnumeric applied to what the data layer's ReadIDIsExist
        /// returns, and this layer adds no other check.
        /// </summary>
        public bool ReadIDIsExist(String id)
        {
            return Base.Fun.fun.pnumeric(ListSpreadDAL.ReadIDIsExist(id));
        }

        public Web.Model.Admin.Tem.ListSpread Read(string id)
        {
            return ListSpreadDAL.Read(id);
        }

        public List<Web.Model.Admin.Tem.ListSpread> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return ListSpreadDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        /// <summary>
        /// NumSql travels unchanged to the data layer with PageSize and ListID, and the string that
        /// comes back is returned as is.
        /// </summary>
        public string View(int PageSize, string ListID, string NumSql)
        {
            return ListSpreadDAL.View(PageSize, ListID, NumSql);
        }

        /// <summary>
        /// ListID and id are forwarded in that order, so swapping the arguments changes what the
        /// data layer looks up.
        /// </summary>
        public String ReadID(string ListID, string id)
        {
            return ListSpreadDAL.ReadID(ListID, id);
        }
    }
}
