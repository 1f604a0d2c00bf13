/*
 * Manages template class records for the admin layer by sending each call unchanged to one
 * data-access Class object held by the instance. The existence checks return an int rather than a
 * bool, so callers compare it themselves. Insert hands back a model, and the update and delete
 * methods return the data layer's int. Nothing is checked or cached here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.Class
    /// </summary>
    public class Class
    {
        /// <summary>
        /// The field is created along with the instance, so every Class object has its own
        /// data-access object and none is shared between instances.
        /// </summary>
        private Web.DAL.Admin.Tem.Class ClassDAL = new Web.DAL.Admin.Tem.Class();

        /// <summary>
        /// The int passes through untouched, so the meaning of zero or a negative value is left to
        /// the caller.
        /// </summary>
        public int ExistMdbID(string MdbID)
        {
            return ClassDAL.ExistMdbID(MdbID);
        }

        public int ExistID(Web.Model.Admin.Tem.Class CModel)
        {
            return ClassDAL.ExistID(CModel);
        }

        public int Exist(Web.Model.Admin.Tem.Class CModel)
        {
            return ClassDAL.Exist(CModel);
        }

        public Web.Model.Admin.Tem.Class Insert(Web.Model.Admin.Tem.Class CModel)
        {
            return ClassDAL.Insert(CModel);
        }

        public int Update(Web.Model.Admin.Tem.Class CModel)
        {
            return ClassDAL.Update(CModel);
        }

        public int DeleteMdbID(string mdbid)
        {
            return ClassDAL.DeleteMdbID(mdbid);
        }

        public int Delete(string id)
        {
            return ClassDAL.Delete(id);
        }

        public int SetIsys(string id, string issys)
        {
            return ClassDAL.SetIsys(id, issys);
        }

        public List<Web.Model.Admin.Tem.Class> ReadMdbID(string mdbid)
        {
            return ClassDAL.ReadMdbID(mdbid);
        }

        /// <summary>
        /// Read(string) and Read() are overloads chosen by argument count. Both return a list, not
        /// a single model, even when one id is given.
        /// </summary>
        public List<Web.Model.Admin.Tem.Class> Read(string id)
        {
            return ClassDAL.Read(id);
        }

        public List<Web.Model.Admin.Tem.Class> Read()
        {
            return ClassDAL.Read();
        }

        public List<Web.Model.Admin.Tem.ClassAndMdb> ReadMdbList()
        {
            return ClassDAL.ReadMdbList();
        }

        public List<Web.Model.Admin.Tem.ClassAndMdb> ReadMdbListonSys(string id)
        {
            return ClassDAL.ReadMdbListonSys(id);
        }

        /// <summary>
        /// The returned string is built in the data layer from MdbId and PageSize. This layer does
        /// not check that PageSize is positive.
        /// </summary>
        public string View(string MdbId, int PageSize)
        {
            return ClassDAL.View(MdbId, PageSize);
        }

        public void UpdateCssTime(string ID)
        {
            ClassDAL.UpdateCssTime(ID);
        }

        public string ReadCssTime(string ID)
        {
            return ClassDAL.ReadCssTime(ID);
        }

        /// <summary>
        /// FileNameSchema and FileName are passed on as given, and the data layer alone turns them
        /// into models.
        /// </summary>
        public List<Web.Model.Admin.Tem.Class> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return ClassDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        public string ReadIDonPath(string TemPath)
        {
            return ClassDAL.ReadIDonPath(TemPath);
        }
    }
}
