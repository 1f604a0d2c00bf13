/*
 * Forwards Relation operations, mostly keyed by mdbid, to a data-access Relation object owned by
 * the instance. They cover deletion, insert, update, an existence check, IsBeing flag handling and
 * list reads. DataRowToModel is also exposed, so a caller holding a DataRow can convert it through
 * the same data-layer mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.Relation
    /// </summary>
    public class Relation
    {
        private Web.DAL.Admin.Tem.Relation RelationDAL = new Web.DAL.Admin.Tem.Relation();

        /// <summary>
        /// Removes by the pair MdbID and FieldID together and returns the data layer's int.
        /// </summary>
        public int Delete_MdbID_FieldID(string MdbID, string FieldID)
        {
            return RelationDAL.Delete_MdbID_FieldID(MdbID, FieldID);
        }

        /// <summary>
        /// Exit is the existence check under that exact name, and its int result is passed back
        /// unchanged.
        /// </summary>
        public int Exit(Web.Model.Admin.Tem.Relation ReModel)
        {
            return RelationDAL.Exit(ReModel);
        }

        public Web.Model.Admin.Tem.Relation Insert(Web.Model.Admin.Tem.Relation ReModel)
        {
            return RelationDAL.Insert(ReModel);
        }

        /// <summary>
        /// DeleteIsBeingTrue, SetIsBeing and ReadIsBeingTrueValue all take an mdbid, and none of
        /// them checks it here.
        /// </summary>
        public void DeleteIsBeingTrue(string mdbid)
        {
            RelationDAL.DeleteIsBeingTrue(mdbid);
        }

        public void DeleteMdbID(string mdbid)
        {
            RelationDAL.DeleteMdbID(mdbid);
        }

        public int Update(Web.Model.Admin.Tem.Relation ReModel)
        {
            return RelationDAL.Update(ReModel);
        }

        /// <summary>
        /// A null or malformed DataRow goes straight to the data layer, since nothing here guards
        /// it.
        /// </summary>
        public Web.Model.Admin.Tem.Relation DataRowToModel(DataRow dr)
        {
            return RelationDAL.DataRowToModel(dr);
        }

        public string ReadIsBeingTrueValue(string mdbid)
        {
            return RelationDAL.ReadIsBeingTrueValue(mdbid);
        }

        public List<Web.Model.Admin.Tem.Relation> ReadList(string mdbid)
        {
            return RelationDAL.ReadList(mdbid);
        }

        public DataTable ReadListAll_DataTable(string MdbId)
        {
            return RelationDAL.ReadListAll_DataTable(MdbId);
        }

        /// <summary>
        /// ReadListAll() and ReadListAll(string) are overloads, and the one with no parameters
        /// passes no MdbId at all.
        /// </summary>
        public List<Web.Model.Admin.Tem.Relation> ReadListAll()
        {
            return RelationDAL.ReadListAll();
        }

        public List<Web.Model.Admin.Tem.Relation> ReadListAll(string MdbId)
        {
            return RelationDAL.ReadListAll(MdbId);
        }

        public List<Web.Model.Admin.Tem.RelationMdb> ReadRelationListNameWord(string mdbid)
        {
            return RelationDAL.ReadRelationListNameWord(mdbid);
        }

        public List<Web.Model.Admin.Tem.Relation> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return RelationDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public void SetIsBeing(string mdbid, string IsBeing)
        {
            RelationDAL.SetIsBeing(mdbid, IsBeing);
        }
    }
}
