/*
 * Forwards user-account operations to a DAL.Admin.Manager.Users instance held by each object.
 * These cover reads by id or name, the full list, a name count with an excluded id, insert,
 * update, lock changes, login error and success records, logout and a department-wide update.
 * Every method returns the DAL result as is and adds no checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.Manager
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.Manager.Users
    /// </summary>
    public class Users
    {
        private Web.DAL.Admin.Manager.Users UsersDAL = new Web.DAL.Admin.Manager.Users();

        public Web.Model.Admin.Manager.Users Read(string UserID)
        {
            return UsersDAL.Read(UserID);
        }

        public Web.Model.Admin.Manager.Users ReadName(string UserName)
        {
            return UsersDAL.ReadName(UserName);
        }

        public List<Web.Model.Admin.Manager.Users> Readlist()
        {
            return UsersDAL.Readlist();
        }

        /// <summary>
        /// Both strings go to the DAL in the same order. The int count is not turned into a bool
        /// here, unlike the bool wrappers in Special and ContentKeyword.
        /// </summary>
        public int GetUserCount(string UserName, string ExcludeID)
        {
            return UsersDAL.GetUserCount(UserName, ExcludeID);
        }

        public Web.Model.Admin.Manager.Users Insert(Web.Model.Admin.Manager.Users model)
        {
            return UsersDAL.Insert(model);
        }

        public int Update(Web.Model.Admin.Manager.Users model, bool IsOperate)
        {
            return UsersDAL.Update(model, IsOperate);
        }

        public int SetLock(string UserID, int IsLock)
        {
            return UsersDAL.SetLock(UserID, IsLock);
        }

        /// <summary>
        /// LoginError takes the same IsLock int as SetLock, so callers pass the lock value together
        /// with the error record.
        /// </summary>
        public int LoginError(string UserID, int IsLock)
        {
            return UsersDAL.LoginError(UserID, IsLock);
        }

        public int LoginSuccess(string UserID, string IP)
        {
            return UsersDAL.LoginSuccess(UserID, IP);
        }

        public int Logout(string UserID)
        {
            return UsersDAL.Logout(UserID);
        }

        public int Update_DepartmentID(string DepartmentID)
        {
            return UsersDAL.Update_DepartmentID(DepartmentID);
        }
    }
}
