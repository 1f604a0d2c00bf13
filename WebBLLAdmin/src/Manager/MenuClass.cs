/*
 * Business-layer facade for menu classes. Each method forwards to one data-layer object built with
 * the instance and returns its result unchanged. Lookups by key or directory name return string
 * ids, while the reads return DataTables or a single entity.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.MenuClass
    /// </summary>
    public class MenuClass
    {
        private Web.DAL.Admin.Manager.MenuClass MenuClassDAL = new Web.DAL.Admin.Manager.MenuClass();

        /// <summary>
        /// Takes no arguments, and the string id comes from the data layer.
        /// </summary>
        public string GetPlusID()
        {
            return MenuClassDAL.GetPlusID();
        }

        public string GetKeyID(string Key)
        {
            return MenuClassDAL.GetKeyID(Key);
        }

        public string GetDirectoryNameID(string DirectoryName)
        {
            return MenuClassDAL.GetDirectoryNameID(DirectoryName);
        }

        public Web.Model.Admin.Manager.MenuClass View(string Id)
        {
            return MenuClassDAL.View(Id);
        }

        /// <summary>
        /// Returns the entity the data layer hands back, not a count.
        /// </summary>
        public Web.Model.Admin.Manager.MenuClass Insert(Web.Model.Admin.Manager.MenuClass model)
        {
            return MenuClassDAL.Insert(model);
        }

        public int UpdateNameOnKey(string Name, string Key)
        {
            return MenuClassDAL.UpdateNameOnKey(Name, Key);
        }

        /// <summary>
        /// One string serves as either key or path, and the data layer decides which it matches.
        /// </summary>
        public int DeleteOnKeyOrPath(string KeyOrPath)
        {
            return MenuClassDAL.DeleteOnKeyOrPath(KeyOrPath);
        }

        public DataTable ReadMenuList()
        {
            return MenuClassDAL.ReadMenuList();
        }

        public DataTable ReadTopList()
        {
            return MenuClassDAL.ReadTopList();
        }
    }
}
