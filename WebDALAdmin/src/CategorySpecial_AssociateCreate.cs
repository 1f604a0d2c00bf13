/*
 * Keeps the link rows between a category (Type 0) or topic (Type 1) and the other classes
 * associated with it. Rows are added one at a time, read back for one class, and removed either
 * for one class or in bulk for a list of IDs. Each method opens its own Base.Conn.Database, runs a
 * single statement against the prefixed CategorySpecial_AssociateCreate table and disposes the
 * connection, so no state is shared between calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;

namespace Web.DAL.Admin
{
    /// <summary>
    /// 关联分类
    /// </summary>
    public class CategorySpecial_AssociateCreate
    {
        /// <summary>
        /// 删除栏目或专题关联分类
        /// </summary>
        /// <param name="Type">0：栏目 1：专题</param>
        /// <param name="ClassID">栏目ID或专题ID</param>
        public void Delete(string Type, string ClassID)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters ={
            sdb.CreateParameter("@Type",Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",ClassID,DbType.Int32)
            };
            // Removes only the rows owned by this class; rows where this class appears as the
            // AssociateID of another class's links are kept.
            sdb.ExeSql("Delete From [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "] Where [Type]=@Type and [ClassID]=@ClassID", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 一键解除关联栏目和一键关联栏目
        /// </summary>
        /// <param name="Type">0：栏目 1：专题</param>
        /// <param name="ClassID">需要一键解除关联栏目ID,可以为多个</param>
        public void Delete_OnAssociateID(string Type, string ClassID)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            // The ID list is pasted into the IN clauses, so it is first rebuilt from parsed
            // integers; a non-numeric or empty item throws before any SQL runs.
            string idList = ToIdList(ClassID);
            DbParameter[] parameters ={
            sdb.CreateParameter("@Type",Type,DbType.Int32)
            };
            // Matches in both directions: rows owned by any listed class and rows pointing at one,
            // so unlinking 3,7 also strips 3 and 7 from other classes' link lists.
            sdb.ExeSql("DELETE FROM [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "] WHERE [Type]=@Type and ([ClassID] in(" + idList + ") or [AssociateID] in (" + idList + "))", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// Turns " 3, 7" into "3,7" by parsing each comma-separated item as an int; an empty input
        /// or a trailing comma gives an empty item, and int.Parse throws FormatException.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] items = ids.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = int.Parse(items[i].Trim()).ToString();
            }
            return string.Join(",", items);
        }

        /// <summary>
        /// 添加栏目或专题关联分类
        /// </summary>
        /// <param name="asModel"></param>
        public void Insert(Web.Model.Admin.CategorySpecial_AssociateCreate asModel)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            DbParameter[] parameters ={
            sdb.CreateParameter("@Type",asModel.Type,DbType.Int32),
            sdb.CreateParameter("@ClassID",asModel.ClassID,DbType.Int32),
            sdb.CreateParameter("@AssociateID",asModel.AssociateID,DbType.Int32),
            sdb.CreateParameter("@Conventional",asModel.Conventional,DbType.Int32),
            sdb.CreateParameter("@Property",asModel.Property,DbType.String),
            sdb.CreateParameter("@Order",asModel.Order,DbType.Int32)
            };
            sdb.ExeSql("INSERT INTO [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "]([Type],[ClassID],[AssociateID],[Conventional],[Property],[Order])VALUES (@Type,@ClassID,@AssociateID,@Conventional,@Property,@Order)", parameters);
            sdb.Dispose();
        }

        /// <summary>
        /// 返回栏目关联分类表里存在的信息列表
        /// </summary>
        /// <param name="Type">栏目:0 专题:1</param>
        /// <param name="ClassID">栏目ID或专题ID</param>
        /// <returns></returns>
        public List<Web.Model.Admin.CategorySpecial_AssociateCreate> ReadList(string Type, string ClassID)
        {
            Base.Conn.Database sdb = new Base.Conn.Database();
            // Type and ClassID are parsed to int before they are concatenated, so non-numeric
            // input throws here. Rows come back in no set order; Order is returned as a value, not
            // used to sort.
            DataTable dt = sdb.GetData("SELECT [AssociateID],[Conventional],[Order],[Property] FROM [" + TablePrefix.GetTableName("CategorySpecial_AssociateCreate") + "] Where [Type]=" + int.Parse(Type).ToString() + " and [ClassID]=" + int.Parse(ClassID).ToString());
            sdb.Dispose();
            List<Web.Model.Admin.CategorySpecial_AssociateCreate> List = new List<Web.Model.Admin.CategorySpecial_AssociateCreate>();
            foreach (DataRow dr in dt.Rows)
            {
                Web.Model.Admin.CategorySpecial_AssociateCreate am = new Web.Model.Admin.CategorySpecial_AssociateCreate();
                // Type and ClassID are not selected, so they stay unset on the returned models;
                // each column is read with ToString, which turns a DBNull into an empty string.
                am.AssociateID = dr["AssociateID"].ToString();
                am.Conventional = dr["Conventional"].ToString();
                am.Order = dr["Order"].ToString();
                am.Property = dr["Property"].ToString();
                List.Add(am);
            }
            dt.Dispose();
            return List;
        }
    }
}
