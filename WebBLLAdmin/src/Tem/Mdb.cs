/*
 * Gives the admin layer access to Mdb records, which other classes here key by MdbID, by
 * forwarding each call to a data-access Mdb object owned by the instance. The methods cover
 * existence checks, insert, updates, deletes, several list reads, and lookups between table names,
 * short names and ids. Every result is returned exactly as the data layer produced it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.Mdb
    /// </summary>
    public class Mdb
    {
        private Web.DAL.Admin.Tem.Mdb MdbDAL = new Web.DAL.Admin.Tem.Mdb();

        public int ExistID(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            return MdbDAL.ExistID(MdbModel);
        }

        public int Exist(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            return MdbDAL.Exist(MdbModel);
        }

        public Web.Model.Admin.Tem.Mdb Insert(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            return MdbDAL.Insert(MdbModel);
        }

        /// <summary>
        /// Udate is the update method under that exact name, and this class has no method named
        /// Update.
        /// </summary>
        public int Udate(Web.Model.Admin.Tem.Mdb MdbModel)
        {
            return MdbDAL.Udate(MdbModel);
        }

        /// <summary>
        /// Takes the old name, a title and the new name in that order, and returns the data layer's
        /// int.
        /// </summary>
        public int UpdateTableName(string OldName, string Title, string NewName)
        {
            return MdbDAL.UpdateTableName(OldName, Title, NewName);
        }

        public int UpdateTitle(string ID, string Title)
        {
            return MdbDAL.UpdateTitle(ID, Title);
        }

        /// <summary>
        /// ids is passed on as one string without splitting.
        /// </summary>
        public int Delete(string ids)
        {
            return MdbDAL.Delete(ids);
        }

        public Web.Model.Admin.Tem.Mdb Read(string id)
        {
            return MdbDAL.Read(id);
        }

        public List<Web.Model.Admin.Tem.Mdb> ReadList_NotRelation(string id, string sqllink)
        {
            return MdbDAL.ReadList_NotRelation(id, sqllink);
        }

        public List<Web.Model.Admin.Tem.Mdb> ReadList_IsView()
        {
            return MdbDAL.ReadList_IsView();
        }

        public List<Web.Model.Admin.Tem.Mdb> Readlist_IsSetup()
        {
            return MdbDAL.Readlist_IsSetup();
        }

        public List<Web.Model.Admin.Tem.Mdb> ReadlistAll()
        {
            return MdbDAL.ReadlistAll();
        }

        public List<Web.Model.Admin.Tem.Mdb> Readlist_IsSetupOne()
        {
            return MdbDAL.Readlist_IsSetupOne();
        }

        public string ReadMdbMessage(string Mdbname, string ShortName)
        {
            return MdbDAL.ReadMdbMessage(Mdbname, ShortName);
        }

        /// <summary>
        /// There are two GetMdbID overloads: this one takes only TableName, and the other adds
        /// SqlLink. The compiler picks one by argument count.
        /// </summary>
        public string GetMdbID(string TableName)
        {
            return MdbDAL.GetMdbID(TableName);
        }

        /// <summary>
        /// GetShortName and GetTableName take an id and return a string, while GetMdbID goes from a
        /// table name to an id.
        /// </summary>
        public string GetShortName(string MdbID)
        {
            return MdbDAL.GetShortName(MdbID);
        }

        public string GetTableName(string ModelID)
        {
            return MdbDAL.GetTableName(ModelID);
        }

        public string GetMdbID(string TableName, string SqlLink)
        {
            return MdbDAL.GetMdbID(TableName, SqlLink);
        }

        public int SetIsView(string id, string IsView)
        {
            return MdbDAL.SetIsView(id, IsView);
        }

        public List<Web.Model.Admin.Tem.Mdb> DataTableFileToModel(string FileNameSchema, string FileName)
        {
            return MdbDAL.DataTableFileToModel(FileNameSchema, FileName);
        }

        /// <summary>
        /// issetup is a string, not a bool, and it is passed on unchanged along with PageSize.
        /// </summary>
        public string View(int PageSize, string issetup)
        {
            return MdbDAL.View(PageSize, issetup);
        }
    }
}
