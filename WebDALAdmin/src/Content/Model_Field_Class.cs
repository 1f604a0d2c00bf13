/*
 * Manages rows of the form field class table, each holding a title, a system flag, an order number
 * and a layout ID. ReadClass lists one layout's classes by descending OrderID, Add seeds two
 * classes through Insert, and Del_ID removes a layout's classes. Numeric values are checked by
 * SafeID and spliced into the SQL, while Title is bound as a parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Base.Conn;
using Base.DataBase;
using Base.Fun;
using Web.Model.Admin.Content;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Web.DAL.Admin.Content
{
    public class Model_Field_Class
    {
        /// <summary>
        /// Built once per instance, with the prefixed table name wrapped in brackets for every
        /// statement below.
        /// </summary>
        private string TableName = "[" + TablePrefix.GetTableName("Content_Model_Field_Class") + "]";

        /// <summary>
        /// 读取表单字段分类,用到排序所以从数据库中读取
        /// </summary>
        public List<Web.Model.Admin.Content.Model_Field_Class> ReadClass(string LayoutID)
        {
            DataTable Dt_Tree = new DataTable();
            Database mydb = new Database();
            List<Web.Model.Admin.Content.Model_Field_Class> mw = new List<Web.Model.Admin.Content.Model_Field_Class>();
            try
            {
                // The finally disposes the connection even when the query throws, in which case
                // the exception propagates; an invalid LayoutID becomes 0.
                Dt_Tree = mydb.GetData("SELECT [OrderID],[Title],[IsSys],[LayoutID] FROM " + TableName + " Where [LayoutID]=" + SafeID(LayoutID) + " order by [OrderID] desc");
            }
            finally
            {
                mydb.Dispose();
            }
            foreach (DataRow dr in Dt_Tree.Rows)
            {
                mw.Add(DataRowToModel(dr));
            }
            Dt_Tree.Dispose();
            return mw;
        }

        /// <summary>
        /// 添加基本信息分类
        /// </summary>
        public int Add()
        {
            int AReturn;
            // Only the first insert's row count is returned; the second insert's result is
            // ignored.
            AReturn = Insert(new Web.Model.Admin.Content.Model_Field_Class("1", "基本信息", "1", "0"));
            Insert(new Web.Model.Admin.Content.Model_Field_Class("0", "高级设置", "0", "0"));
            return AReturn;
        }

        /// <summary>
        /// 删除布局分类ID
        /// </summary>
        public int Del_ID(string LayoutID)
        {
            Database mydb = new Database();
            // Returns how many classes were removed; an invalid LayoutID becomes 0.
            int Num = mydb.GetRowCount("DELETE FROM " + TableName + " WHERE [LayoutID]=" + SafeID(LayoutID));
            mydb.Dispose();
            return Num;
        }


        /// <summary>
        /// 插入分类
        /// </summary>
        public int Insert(Web.Model.Admin.Content.Model_Field_Class ModelFieldClassModel)
        {
            Database mydb = new Database();
            int GetReInt;
            try
            {
                // Title is bound, while IsSys, OrderID and LayoutID must each be a single integer
                // or 0 is stored instead, e.g. an OrderID of "1,2" is inserted as 0.
                GetReInt = mydb.GetRowCount("INSERT INTO " + TableName + "([Title],[IsSys],[OrderID],[LayoutID]) VALUES (@Title," + SafeID(ModelFieldClassModel.IsSys) + "," + SafeID(ModelFieldClassModel.OrderID) + "," + SafeID(ModelFieldClassModel.LayoutID) + ")", new DbParameter[1] { mydb.CreateParameter("@Title", ModelFieldClassModel.Title, DbType.String) });
            }
            finally
            {
                mydb.Dispose();
            }
            return GetReInt;
        }

        /// <summary>
        /// 检查数字ID,不合法时返回0
        /// </summary>
        private static string SafeID(string id)
        {
            // Accepts exactly one integer with an optional minus sign and surrounding spaces;
            // lists, null and empty strings give "0".
            if (id != null && Regex.IsMatch(id, @"^\s*-?\d+\s*$"))
            {
                return id;
            }
            return "0";
        }


        #region DataRowToModel
        /// <summary>
        /// DataRowToModel
        /// </summary>
        private Web.Model.Admin.Content.Model_Field_Class DataRowToModel(DataRow dr)
        {
            Web.Model.Admin.Content.Model_Field_Class ModelFieldClassModel = new Web.Model.Admin.Content.Model_Field_Class();
            ModelFieldClassModel.OrderID = dr["OrderID"].ToString();
            ModelFieldClassModel.Title = dr["Title"].ToString();
            ModelFieldClassModel.IsSys = dr["IsSys"].ToString();
            // The lowercase "layoutID" still reaches the LayoutID column because DataRow lookups
            // fall back to a case-insensitive match.
            ModelFieldClassModel.LayoutID = dr["layoutID"].ToString();
            return ModelFieldClassModel;
        }
        #endregion
    }
}
