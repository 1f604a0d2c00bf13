/*
 * Forwards template operations to a data-access Tem object owned by the instance. They cover
 * existence checks, insert, setters for label, message and HTML, update, deletes by id or list,
 * CSS time stamping and reads. SetLabel, SetTemMessage and SetLabelandHtml take the new value
 * first and the ID last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.Tem
    /// </summary>
    public class Tem
    {
        private Web.DAL.Admin.Tem.Tem TemDAL = new Web.DAL.Admin.Tem.Tem();

        public int ExistID(Web.Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.ExistID(TemModel);
        }

        public int Exist(Web.Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.Exist(TemModel);
        }

        public Web.Model.Admin.Tem.Tem Insert(Web.Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.Insert(TemModel);
        }

        public void SetLabel(string Label, string ID)
        {
            TemDAL.SetLabel(Label, ID);
        }

        public void SetTemMessage(string TemMessage, string ID)
        {
            TemDAL.SetTemMessage(TemMessage, ID);
        }

        /// <summary>
        /// Label and Html go to the data layer in a single call, with the ID last.
        /// </summary>
        public void SetLabelandHtml(string Label, string Html, string ID)
        {
            TemDAL.SetLabelandHtml(Label, Html, ID);
        }

        public int Update(Web.Model.Admin.Tem.Tem TemModel)
        {
            return TemDAL.Update(TemModel);
        }

        public int Delete(String id)
        {
            return TemDAL.Delete(id);
        }

        /// <summary>
        /// Removes by ListID rather than by template id.
        /// </summary>
        public int Delete_List(String ListID)
        {
            return TemDAL.Delete_List(ListID);
        }

        public void SetCssModiTime(string ID)
        {
            TemDAL.SetCssModiTime(ID);
        }

        public List<Web.Model.Admin.Tem.Tem> ReadList_IDTitle(string listid)
        {
            return TemDAL.ReadList_IDTitle(listid);
        }

        public String ReadTitle(String id)
        {
            return TemDAL.ReadTitle(id);
        }

        public Web.Model.Admin.Tem.Tem Read(string id)
        {
            return TemDAL.Read(id);
        }

        public List<Web.Model.Admin.Tem.Tem> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return TemDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        /// <summary>
        /// UserNumSql is passed through as received together with PageSize and listid, and the
        /// returned String comes from the data layer.
        /// </summary>
        public String View(int PageSize, string listid, string UserNumSql)
        {
            return TemDAL.View(PageSize, listid, UserNumSql);
        }

        /// <summary>
        /// Takes listID before id and returns the data layer's string.
        /// </summary>
        public string ReadID(string listID, string id)
        {
            return TemDAL.ReadID(listID, id);
        }
    }
}
