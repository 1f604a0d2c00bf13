/*
 * Forwards Word operations, mostly keyed by mdbid, to a data-access Word object owned by the
 * instance. They cover an id lookup by MdbID and WordName, reads, update, insert, deletes, IsBeing
 * handling, and list reads as models or as a DataTable. DataRowToModel exposes the data layer's
 * row mapping to callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.Word
    /// </summary>
    public class Word
    {
        private Web.DAL.Admin.Tem.Word WordDAL = new Web.DAL.Admin.Tem.Word();

        public string Read_ID(string MdbID, string WordName)
        {
            return WordDAL.Read_ID(MdbID, WordName);
        }

        /// <summary>
        /// Read has two overloads, one taking a Word model and the other a string id, and both
        /// return one model.
        /// </summary>
        public Web.Model.Admin.Tem.Word Read(Web.Model.Admin.Tem.Word WordModel)
        {
            return WordDAL.Read(WordModel);
        }

        public int Update(Web.Model.Admin.Tem.Word WordModel)
        {
            return WordDAL.Update(WordModel);
        }

        public Web.Model.Admin.Tem.Word Insert(Web.Model.Admin.Tem.Word WordModel)
        {
            return WordDAL.Insert(WordModel);
        }

        public int Delete(string id)
        {
            return WordDAL.Delete(id);
        }

        public void DeleteMdb(string mdbid)
        {
            WordDAL.DeleteMdb(mdbid);
        }

        public void Delete_IsBeing(string mdbid)
        {
            WordDAL.Delete_IsBeing(mdbid);
        }

        /// <summary>
        /// SetIsBeing(id, IsBeing) targets one id with a given value, while SetIsBeing(mdbid)
        /// passes only an mdbid.
        /// </summary>
        public void SetIsBeing(string id, string IsBeing)
        {
            WordDAL.SetIsBeing(id, IsBeing);
        }

        public void SetIsBeing(string mdbid)
        {
            WordDAL.SetIsBeing(mdbid);
        }

        public Web.Model.Admin.Tem.Word Read(string id)
        {
            return WordDAL.Read(id);
        }

        /// <summary>
        /// ReadListALL_DataTable and ReadListALL take the same MdbId and differ only in return
        /// type: a DataTable or a list of models.
        /// </summary>
        public DataTable ReadListALL_DataTable(string MdbId)
        {
            return WordDAL.ReadListALL_DataTable(MdbId);
        }

        public List<Web.Model.Admin.Tem.Word> ReadListALL(string MdbId)
        {
            return WordDAL.ReadListALL(MdbId);
        }

        public List<Web.Model.Admin.Tem.Word> ReadList(string mdbid)
        {
            return WordDAL.ReadList(mdbid);
        }

        public List<Web.Model.Admin.Tem.Word> ReadList()
        {
            return WordDAL.ReadList();
        }

        public List<Web.Model.Admin.Tem.Word> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return WordDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        /// <summary>
        /// The DataRow is passed on without a null check.
        /// </summary>
        public Web.Model.Admin.Tem.Word DataRowToModel(DataRow dr)
        {
            return WordDAL.DataRowToModel(dr);
        }
    }
}
