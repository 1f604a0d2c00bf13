/*
 * Forwards automatic-task calls to a DAL.Admin.System.AutoTask instance held by each object and
 * adds a Read(string) overload. That overload builds a model holding only the given ID. It passes
 * that model to the DAL's model-based Read, or returns it unread when the ID fails
 * Base.Fun.fun.pnumeric. Delete has one overload keyed by Type and ClassID and another keyed by
 * ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Web.BLL.Admin.System
{
    /// <summary>
    /// 业务逻辑类，转发到Web.DAL.Admin.System.AutoTask
    /// </summary>
    public class AutoTask
    {
        private Web.DAL.Admin.System.AutoTask AutoTaskDAL = new Web.DAL.Admin.System.AutoTask();

        public int Insert(Web.Model.Admin.System.AutoTask ATModel)
        {
            return AutoTaskDAL.Insert(ATModel);
        }

        public int Update(Web.Model.Admin.System.AutoTask ATModel)
        {
            return AutoTaskDAL.Update(ATModel);
        }

        public void UpdateRunTime(Web.Model.Admin.System.AutoTask ATModel, string saved)
        {
            AutoTaskDAL.UpdateRunTime(ATModel, saved);
        }

        public Web.Model.Admin.System.AutoTask Read(Web.Model.Admin.System.AutoTask ATModel)
        {
            return AutoTaskDAL.Read(ATModel);
        }

        /// <summary>
        /// global:: is needed here. Inside namespace Web.BLL.Admin.System, a bare System would
        /// resolve to that namespace instead of the framework root.
        /// </summary>
        public global::System.Collections.Generic.List<Web.Model.Admin.System.AutoTask> ReadRun()
        {
            return AutoTaskDAL.ReadRun();
        }

        public int SetRun(string ID, string Run)
        {
            return AutoTaskDAL.SetRun(ID, Run);
        }

        public int Delete(int Type, string ClassID)
        {
            return AutoTaskDAL.Delete(Type, ClassID);
        }

        public int Delete(string ID)
        {
            return AutoTaskDAL.Delete(ID);
        }

        public void CopyCategorySpecialAutoTask(int Type, string ClassID, string ToClassID)
        {
            AutoTaskDAL.CopyCategorySpecialAutoTask(Type, ClassID, ToClassID);
        }

        /// <summary>
        /// ShowPageListsColumns is passed through as a Base.Conn.Json.ColumnsType value; this layer
        /// does not inspect it.
        /// </summary>
        public string View(int PageSize, string ClassName, Base.Conn.Json.ColumnsType ShowPageListsColumns)
        {
            return AutoTaskDAL.View(PageSize, ClassName, ShowPageListsColumns);
        }

        /// <summary>
        /// 按ID读取；ID不是数字或没有时返回只带该ID的实体
        /// </summary>
        public Web.Model.Admin.System.AutoTask Read(string ID)
        {
            Web.Model.Admin.System.AutoTask model = new Web.Model.Admin.System.AutoTask();
            model.ID = ID;
            // When pnumeric rejects the ID, no DAL call is made and the same model comes back with
            // only ID set.
            return Base.Fun.fun.pnumeric(ID) ? AutoTaskDAL.Read(model) : model;
        }
    }
}
