/*
 * Forwards style module operations to a data-access StyleModule object owned by the instance. They
 * cover existence checks, insert, update, list reads by Mdb, path and id checks, deletes, CSS time
 * stamping and one setter for each content slot. The six Update_ methods each take an ID and a
 * Content string and differ only in which data-layer method they call. ReadIDIsExist alone
 * converts its result, through Base.Fun.fun.pnumeric.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Tem
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Tem.StyleModule
    /// </summary>
    public class StyleModule
    {
        /// <summary>
        /// Each StyleModule instance creates its own data-access object here, so none is shared
        /// between instances.
        /// </summary>
        private Web.DAL.Admin.Tem.StyleModule StyleModuleDAL = new Web.DAL.Admin.Tem.StyleModule();

        public int ExistID(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            return StyleModuleDAL.ExistID(SMModel);
        }

        public int Exist(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            return StyleModuleDAL.Exist(SMModel);
        }

        public Web.Model.Admin.Tem.StyleModule Insert(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            return StyleModuleDAL.Insert(SMModel);
        }

        public int Update(Web.Model.Admin.Tem.StyleModule SMModel)
        {
            return StyleModuleDAL.Update(SMModel);
        }

        public List<Web.Model.Admin.Tem.StyleModule> Read_Mdb(string mdbid)
        {
            return StyleModuleDAL.Read_Mdb(mdbid);
        }

        public List<Web.Model.Admin.Tem.StyleModule> ReadList(string id)
        {
            return StyleModuleDAL.ReadList(id);
        }

        public List<Web.Model.Admin.Tem.StyleModule> ReadList_IDTitle()
        {
            return StyleModuleDAL.ReadList_IDTitle();
        }

        /// <summary>
        /// Path is passed on unchanged, and the int result is returned as is.
        /// </summary>
        public int WwwSelnorexStyleIsexit(string Path)
        {
            return StyleModuleDAL.WwwSelnorexStyleIsexit(Path);
        }

        /// <summary>
        /// ReadList_Mdb has two overloads: this one also passes istem, and the other takes only
        /// mdbid.
        /// </summary>
        public List<Web.Model.Admin.Tem.StyleModule> ReadList_Mdb(string mdbid, string istem)
        {
            return StyleModuleDAL.ReadList_Mdb(mdbid, istem);
        }

        public List<Web.Model.Admin.Tem.StyleModule> ReadList_Mdb(string mdbid)
        {
            return StyleModuleDAL.ReadList_Mdb(mdbid);
        }

        /// <summary>
        /// The data layer's ReadIDIsExist result goes through Base.Fun.fun.pnumeric and that bool
        /// is returned, with no other check made here.
        /// </summary>
        public bool ReadIDIsExist(string id)
        {
            return Base.Fun.fun.pnumeric(StyleModuleDAL.ReadIDIsExist(id));
        }

        public Web.Model.Admin.Tem.StyleModule Read(string id)
        {
            return StyleModuleDAL.Read(id);
        }

        /// <summary>
        /// There are three ReadList overloads: by id, by MdbID, IsTem and Title, and with no
        /// arguments. The argument count picks which one runs.
        /// </summary>
        public List<Web.Model.Admin.Tem.StyleModule> ReadList(string MdbID, string IsTem, string Title)
        {
            return StyleModuleDAL.ReadList(MdbID, IsTem, Title);
        }

        public List<Web.Model.Admin.Tem.StyleModule> ReadList()
        {
            return StyleModuleDAL.ReadList();
        }

        /// <summary>
        /// Delete_Mdb removes by mdbid and Delete removes by id, and both return the data layer's
        /// int.
        /// </summary>
        public int Delete_Mdb(string mdbid)
        {
            return StyleModuleDAL.Delete_Mdb(mdbid);
        }

        public int SetCssModiTime(string ID)
        {
            return StyleModuleDAL.SetCssModiTime(ID);
        }

        public int Delete(string id)
        {
            return StyleModuleDAL.Delete(id);
        }

        /// <summary>
        /// Passes ID and Path together and returns an int from the data layer.
        /// </summary>
        public int SelectPathNoID(string ID, string Path)
        {
            return StyleModuleDAL.SelectPathNoID(ID, Path);
        }

        public string View(string MdbId, int PageSize)
        {
            return StyleModuleDAL.View(MdbId, PageSize);
        }

        public List<Web.Model.Admin.Tem.StyleModule> ReadTableFileNameToModel(string FileNameSchema, string FileName)
        {
            return StyleModuleDAL.ReadTableFileNameToModel(FileNameSchema, FileName);
        }

        /// <summary>
        /// Update_Item and the five Update_ methods after it share one shape: an ID, a Content
        /// string and no return value.
        /// </summary>
        public void Update_Item(string ID, string Content)
        {
            StyleModuleDAL.Update_Item(ID, Content);
        }

        public void Update_NoItem(string ID, string Content)
        {
            StyleModuleDAL.Update_NoItem(ID, Content);
        }

        public void Update_HeaderItem(string ID, string Content)
        {
            StyleModuleDAL.Update_HeaderItem(ID, Content);
        }

        public void Update_FooterItem(string ID, string Content)
        {
            StyleModuleDAL.Update_FooterItem(ID, Content);
        }

        public void Update_SeparItem(string ID, string Content)
        {
            StyleModuleDAL.Update_SeparItem(ID, Content);
        }

        public void Update_AlterItem(string ID, string Content)
        {
            StyleModuleDAL.Update_AlterItem(ID, Content);
        }

        /// <summary>
        /// 该目录的系统预装模块数
        /// </summary>
        public int WwwDowhStyleIsexit(string Path)
        {
            return StyleModuleDAL.WwwSelnorexStyleIsexit(Path);
        }
    }
}
