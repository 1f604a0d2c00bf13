/*
 * Forwards content-keyword calls to a DAL.Admin.System.ContentKeyword instance held by each
 * object. These cover title existence checks, insert, update, deletes, close flags, ordering,
 * counters and a not-closed list read with a cache time. DeleteUrl and UpdateIsClose turn the
 * DAL's int into a bool, and SetOrder swaps its arguments before the call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.ContentKeyword
    /// </summary>
    public class ContentKeyword
    {
        private Web.DAL.Admin.System.ContentKeyword ContentKeywordDAL = new Web.DAL.Admin.System.ContentKeyword();

        /// <summary>
        /// This overload passes an ID along with the title; the one-argument overload below calls
        /// the DAL's title-only version.
        /// </summary>
        public string ExistTitle(string Title, string ID)
        {
            return ContentKeywordDAL.ExistTitle(Title, ID);
        }

        public string ExistTitle(string Title)
        {
            return ContentKeywordDAL.ExistTitle(Title);
        }

        public Web.Model.Admin.System.ContentKeyword Insert(Web.Model.Admin.System.ContentKeyword CKModel)
        {
            return ContentKeywordDAL.Insert(CKModel);
        }

        public int Update(Web.Model.Admin.System.ContentKeyword CKModel)
        {
            return ContentKeywordDAL.Update(CKModel);
        }

        public int Delete(string IDs)
        {
            return ContentKeywordDAL.Delete(IDs);
        }

        public bool DeleteUrl(string Url)
        {
            // The DAL's int becomes a bool: 0 gives false, and 1 or more gives true.
            return ContentKeywordDAL.DeleteUrl(Url) > 0;
        }

        public bool UpdateIsClose(string Url, string IsClose)
        {
            // Same bool rule as DeleteUrl: only a DAL result above 0 returns true.
            return ContentKeywordDAL.UpdateIsClose(Url, IsClose) > 0;
        }

        public int SetOrder(string ID, string OrderID)
        {
            // Parameters arrive as ID, OrderID but go to the DAL as OrderID, ID, so callers of
            // this wrapper keep ID first.
            return ContentKeywordDAL.SetOrder(OrderID, ID);
        }

        public int SetAddNum(string IsSys, string IsClose, string ID)
        {
            return ContentKeywordDAL.SetAddNum(IsSys, IsClose, ID);
        }

        public int SetDeleteNum(string ID)
        {
            return ContentKeywordDAL.SetDeleteNum(ID);
        }

        /// <summary>
        /// Takes no argument; this layer passes no filter to the DAL.
        /// </summary>
        public void DeleteSysNumZero()
        {
            ContentKeywordDAL.DeleteSysNumZero();
        }

        public Web.Model.Admin.System.ContentKeyword Read(string ID)
        {
            return ContentKeywordDAL.Read(ID);
        }

        public int SetClose(string IsClose, string ID)
        {
            return ContentKeywordDAL.SetClose(IsClose, ID);
        }

        public List<Web.Model.Admin.System.ContentKeyword> ReadListNotClose(int CacheTime)
        {
            return ContentKeywordDAL.ReadListNotClose(CacheTime);
        }
    }
}
