/*
 * Handles template list records by forwarding each call to a data-access List object owned by the
 * instance. The calls cover existence checks, inserts, updates, deletes, CSS time stamps and many
 * kinds of read. Results come back unchanged: counts as int, single rows as a model, sets as a
 * List of models or, once, as a DataTable. Several methods return void and give the caller no row
 * count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.List
    /// </summary>
    public class List
    {
        /// <summary>
        /// Each List instance builds its own data-access object here, so two instances never share
        /// one.
        /// </summary>
        private Web.DAL.Admin.Tem.List ListDAL = new Web.DAL.Admin.Tem.List();

        public int ExistID(Web.Model.Admin.Tem.List LModel)
        {
            return ListDAL.ExistID(LModel);
        }

        public int Exist(Web.Model.Admin.Tem.List LModel)
        {
            return ListDAL.Exist(LModel);
        }

        public Web.Model.Admin.Tem.List Insert(Web.Model.Admin.Tem.List LModel)
        {
            return ListDAL.Insert(LModel);
        }

        public void UpdatePath(string id, string path)
        {
            ListDAL.UpdatePath(id, path);
        }

        public int UpdateClassID(Web.Model.Admin.Tem.List LModel)
        {
            return ListDAL.UpdateClassID(LModel);
        }

        public int UpdateNoClassID(Web.Model.Admin.Tem.List LModel)
        {
            return ListDAL.UpdateNoClassID(LModel);
        }

        /// <summary>
        /// ids is handed on as a single string without splitting, and the data layer decides how
        /// several ids are encoded in it.
        /// </summary>
        public int Delete(string ids)
        {
            return ListDAL.Delete(ids);
        }

        public int DeleteOnClass(string ClassID)
        {
            return ListDAL.DeleteOnClass(ClassID);
        }

        /// <summary>
        /// UpdateListLink works on one list id and UpdateListLinkOnClass on a class id. Neither one
        /// reports how many rows changed.
        /// </summary>
        public void UpdateListLink(string listid)
        {
            ListDAL.UpdateListLink(listid);
        }

        public void UpdateListLinkOnClass(string ClassID)
        {
            ListDAL.UpdateListLinkOnClass(ClassID);
        }

        public int SetIsSys(string ID, string IsSys)
        {
            return ListDAL.SetIsSys(ID, IsSys);
        }

        public int SetNoClassCss(string ID, string IsNoClassCss)
        {
            return ListDAL.SetNoClassCss(ID, IsNoClassCss);
        }

        /// <summary>
        /// SetCssTime and SetCssModiTime return nothing, and GetCssTime returns a string, so a
        /// caller that needs a date must parse it.
        /// </summary>
        public void SetCssTime(string ID)
        {
            ListDAL.SetCssTime(ID);
        }

        public void SetCssModiTime(string ID)
        {
            ListDAL.SetCssModiTime(ID);
        }

        public string GetCssTime(String ID)
        {
            return ListDAL.GetCssTime(ID);
        }

        /// <summary>
        /// There are two ReadList overloads: this one takes a single id, and the other takes
        /// ClassID, ListID and ID. The compiler picks one by argument count.
        /// </summary>
        public List<Web.Model.Admin.Tem.List> ReadList(string id)
        {
            return ListDAL.ReadList(id);
        }

        public List<Web.Model.Admin.Tem.List> ReadOnIsNoClssList(string Classid)
        {
            return ListDAL.ReadOnIsNoClssList(Classid);
        }

        public List<Web.Model.Admin.Tem.List> ReadClassList(string ClassID)
        {
            return ListDAL.ReadClassList(ClassID);
        }

        /// <summary>
        /// Takes the same ClassID parameter as ReadClassList but returns a DataTable instead of a
        /// list of models.
        /// </summary>
        public global::System.Data.DataTable ReadClassList_DataTable(string ClassID)
        {
            return ListDAL.ReadClassList_DataTable(ClassID);
        }

        /// <summary>
        /// Returns a single model rather than a list, and the data layer decides what happens when
        /// ClassID matches nothing.
        /// </summary>
        public Web.Model.Admin.Tem.List ReadListTopOne(string ClassID)
        {
            return ListDAL.ReadListTopOne(ClassID);
        }

        public Web.Model.Admin.Tem.List Read(string id)
        {
            return ListDAL.Read(id);
        }

        public List<Web.Model.Admin.Tem.List> ReadList(string ClassID, string ListID, string ID)
        {
            return ListDAL.ReadList(ClassID, ListID, ID);
        }

        public List<Web.Model.Admin.Tem.List> ReadListNoID(string ClassID, string ID)
        {
            return ListDAL.ReadListNoID(ClassID, ID);
        }

        public List<Web.Model.Admin.Tem.List> ReadOnListID(string ListID)
        {
            return ListDAL.ReadOnListID(ListID);
        }

        /// <summary>
        /// Unlike the View methods of Class and StyleModule, this one takes PageSize first and the
        /// class ID second.
        /// </summary>
        public string View(int PageSize, string ClassID)
        {
            return ListDAL.View(PageSize, ClassID);
        }

        public List<Web.Model.Admin.Tem.List> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return ListDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        /// <summary>
        /// Path and ClassID go through untouched, and the returned id string comes straight from
        /// the data layer.
        /// </summary>
        public string ReadID(string Path, string ClassID)
        {
            return ListDAL.ReadID(Path, ClassID);
        }
    }
}
