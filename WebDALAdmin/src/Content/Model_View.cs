/*
 * Keeps each user's column settings for list and detail views per category in the prefixed
 * Content_Model_View table, keyed by Type, ListType, UserID, ClassID, Field and IsType, with a
 * Width text on each row. All SQL is built by concatenation: every key passes through SafeIDList
 * so only comma-separated numbers reach the statement, and Width, the only quoted text, goes
 * through SafeText. Each method opens its own Database and disposes it, so nothing is shared
 * between calls. The delete variants differ only in which keys they match, from a whole category
 * for all users down to chosen fields of one user's view.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Base.Conn;
using Base.DataBase;
using Base.Error;
using Model_ViewModel = Web.Model.Admin.Content.Model_View;


namespace Web.DAL.Admin.Content
{
    /// <summary>
    /// 模型-内容页-查看数据访问层
    /// </summary>
    public class Model_View
    {
        #region 添加
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="ViewModel"></param>
        public int Insert(Model_ViewModel ViewModel)
        {
            Database DB = new Database();
            // Six values are cleaned by SafeIDList and appended unquoted, while Width is wrapped
            // in quotes after SafeText doubles its single quotes, e.g. 50'px is written as
            // '50''px' and a null Width becomes the empty literal ''; the count GetRowCount
            // returns is passed back.
            int Is = DB.GetRowCount("INSERT INTO [" + TablePrefix.GetTableName("Content_Model_View") + "]([Type],[ListType],[UserID],[ClassID],[Field],[Width],[IsType]) VALUES (" + SafeIDList(ViewModel.Type) + "," + SafeIDList(ViewModel.ListType) + "," + SafeIDList(ViewModel.UserID) + "," + SafeIDList(ViewModel.ClassID) + "," + SafeIDList(ViewModel.Field) + ",'" + SafeText(ViewModel.Width) + "'," + SafeIDList(ViewModel.IsType) + ")");
            DB.Dispose();
            return Is;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 判断字段ID列表是否存在，如果存在则不修改
        /// </summary>
        /// <param name="ViewModel">模型</param>
        public string FieldIDClose(Model_ViewModel ViewModel)
        {
            string Is = "";
            Database DB = new Database();
            // Selects Field from a row matching all six keys, Field included, so when such a row
            // exists the result is that same Field ID; whatever GetValue returns is converted with
            // ToString before it is returned.
            Is = DB.GetValue("SELECT [Field] FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] where [classid]=" + SafeIDList(ViewModel.ClassID) + " and [Type]=" + SafeIDList(ViewModel.Type) + " and [ListType]=" + SafeIDList(ViewModel.ListType) + " and [Userid]=" + SafeIDList(ViewModel.UserID) + " and [Field]=" + SafeIDList(ViewModel.Field) + " and [istype]=" + SafeIDList(ViewModel.IsType)).ToString();
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 按栏目ID删除对应设置
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">类型</param>
        /// <param name="ListType">列表类型</param>
        public int Delete(string ClassID, string Type, string ListType)
        {
            Database DB = new Database();
            // Matches ClassID, Type and ListType with no UserID condition, so the settings of
            // every user for that category and list type are removed.
            int Is = DB.GetRowCount("Delete FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [ClassID]=" + SafeIDList(ClassID) + " and [Type]=" + SafeIDList(Type) + " and [ListType]=" + SafeIDList(ListType));
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 按字段ID删除相关对应设置
        /// </summary>
        /// <param name="Field">字段ID集合</param>
        public int Delete(string Field)
        {
            Database DB = new Database();
            // Field may be a comma list such as "5,8"; the rows of every user and category that
            // use those fields are removed.
            int Is = DB.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Field] in(" + SafeIDList(Field) + ")");
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 删除指定类型
        /// </summary>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="Type">类型</param>
        /// <param name="ListType">列表类型</param>
        /// <param name="UserID">用户ID</param>
        public int Delete_User(string ClassID, string Type, string ListType, string UserID)
        {
            Database DB = new Database();
            // Adds UserID to the category filter but leaves IsType open, so that user's rows of
            // every IsType value are removed.
            int Is = DB.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIDList(Type) + " and [ClassID]=" + SafeIDList(ClassID) + " and [UserID]=" + SafeIDList(UserID) + " and [ListType]=" + SafeIDList(ListType));
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 删除指定用户对应字段
        /// </summary>
        /// <param name="ViewModel">模型</param>
        public int Delete_1(Model_ViewModel ViewModel)
        {
            Database DB = new Database();
            // Narrows the Delete_User filter by IsType, so only one IsType group of that user's
            // view is removed.
            int Is = DB.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIDList(ViewModel.Type) + " and [ClassID]=" + SafeIDList(ViewModel.ClassID) + " and [UserID]=" + SafeIDList(ViewModel.UserID) + " and [IsType]=" + SafeIDList(ViewModel.IsType) + " and [ListType]=" + SafeIDList(ViewModel.ListType));
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 删除数据:修改用列表
        /// </summary>
        /// <param name="ViewModel">模型</param>
        public int Delete_2(Model_ViewModel ViewModel)
        {
            Database DB = new Database();
            // Removes only the listed fields within one user's Type, ClassID, IsType and ListType,
            // so the other fields of that view stay.
            int Is = DB.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIDList(ViewModel.Type) + " and [Field] in (" + SafeIDList(ViewModel.Field) + ") and [ClassID]=" + SafeIDList(ViewModel.ClassID) + " and [UserID]=" + SafeIDList(ViewModel.UserID) + " and [IsType]=" + SafeIDList(ViewModel.IsType) + " and [ListType]=" + SafeIDList(ViewModel.ListType));
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 删除数据：新建列表用
        /// </summary>
        /// <param name="ViewModel">模型</param>
        public int Delete_3(Model_ViewModel ViewModel)
        {
            Database DB = new Database();
            // Uses the same conditions as Delete_2, the Field list included.
            int Is = DB.GetRowCount("DELETE FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] WHERE [Type]=" + SafeIDList(ViewModel.Type) + " and [Field] in (" + SafeIDList(ViewModel.Field) + ") and [ClassID]=" + SafeIDList(ViewModel.ClassID) + " and [UserID]=" + SafeIDList(ViewModel.UserID) + " and [IsType]=" + SafeIDList(ViewModel.IsType) + " and [ListType]=" + SafeIDList(ViewModel.ListType));
            DB.Dispose();
            return Is;
        }
        /// <summary>
        /// 删除数据;
        /// </summary>
        /// <param name="ViewModel">模型</param>
        public int Delete_4(Model_ViewModel ViewModel)
        {
            Database DB = new Database();
            // Matches the same five keys as Delete_1 with no Field condition, so every field of
            // that user's view for this IsType is removed.
            int Is = DB.GetRowCount("Delete From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Type]=" + SafeIDList(ViewModel.Type) + " and [ListType]=" + SafeIDList(ViewModel.ListType) + " and [Userid]=" + SafeIDList(ViewModel.UserID) + " and [ClassID]=" + SafeIDList(ViewModel.ClassID) + " and [IsType]=" + SafeIDList(ViewModel.IsType));
            DB.Dispose();
            return Is;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 查询字段相关用户
        /// </summary>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="ListType">列表类型</param>
        /// <returns></returns>
        public List<Model_ViewModel> ReadListUserID(string Type, string ClassID, string ListType)
        {
            List<Model_ViewModel> List = new List<Model_ViewModel>();
            Database DB = new Database();
            // distinct returns once each user who has rows for this category, Type and ListType;
            // the returned models carry only UserID.
            DataTable dt = DB.GetData("SELECT distinct [UserID] FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [ClassID]=" + SafeIDList(ClassID) + " and [Type]=" + SafeIDList(Type) + " and [ListType]=" + SafeIDList(ListType));
            // The connection can be released before the loop because the rows are already held in
            // the DataTable that GetData returned.
            DB.Dispose();
            Model_ViewModel ViewModel = null;
            foreach (DataRow dr in dt.Rows)
            {
                ViewModel = new Model_ViewModel();
                ViewModel.UserID = dr["UserID"].ToString();
                List.Add(ViewModel);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 按字段查询用户
        /// </summary>
        /// <param name="Field">字段列表</param>
        /// <returns></returns>
        public List<Model_ViewModel> ReadListUserID(string Field)
        {
            List<Model_ViewModel> List = new List<Model_ViewModel>();
            Database DB = new Database();
            // Field may list several IDs; each user with a row for any of them appears once.
            DataTable dt = DB.GetData("Select distinct [UserID] From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Field] in(" + SafeIDList(Field) + ")");
            DB.Dispose();
            Model_ViewModel ViewModel = null;
            foreach (DataRow dr in dt.Rows)
            {
                ViewModel = new Model_ViewModel();
                ViewModel.UserID = dr["UserID"].ToString();
                List.Add(ViewModel);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 查询相关用户的相关设置
        /// </summary>
        /// <param name="UserID">用户ID 类型</param>
        /// <returns></returns>
        public List<Model_ViewModel> ReadListOnUserID(string UserID)
        {
            List<Model_ViewModel> List = new List<Model_ViewModel>();
            Database DB = new Database();
            // Returns each distinct combination of ClassID, ListType and Type for which the user
            // has settings; Field, Width and IsType stay unset on these models.
            DataTable dt = DB.GetData("Select distinct [classid],[ListType],[Type] From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [userid]=" + SafeIDList(UserID));
            DB.Dispose();
            Model_ViewModel ViewModel = null;
            foreach (DataRow dr in dt.Rows)
            {
                ViewModel = new Model_ViewModel();
                // The query names the column classid but the row is read as ClassID, which works
                // because DataRow lookup falls back to a case-insensitive match.
                ViewModel.ClassID = dr["ClassID"].ToString();
                ViewModel.ListType = dr["ListType"].ToString();
                ViewModel.Type = dr["Type"].ToString();
                List.Add(ViewModel);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="ListType">列表类型 0文章列表 1文章详细已经栏目列表 2.文章详细字段名 3.栏目详细 4.自定义模型相关字段</param>
        /// <param name="Type">类型</param>
        /// <param name="ClassID">栏目ID</param>
        /// <param name="UserId"></param>
        /// <returns></returns>
        public List<Model_ViewModel> ReadList(string ListType, string Type, string ClassID, string UserId)
        {
            Database DB = new Database();
            // The argument order is ListType, Type, ClassID, UserId; there is no ORDER BY, so the
            // rows come in whatever order the database returns them, each with its IsType beside
            // Field and Width.
            DataTable dt = DB.GetData("SELECT [Field],[Width],[IsType] FROM [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [ListType]=" + SafeIDList(ListType) + " and [Type]=" + SafeIDList(Type) + " and [UserId]=" + SafeIDList(UserId) + " and [ClassID]=" + SafeIDList(ClassID));
            DB.Dispose();
            List<Model_ViewModel> List = new List<Model_ViewModel>();
            foreach (DataRow dr in dt.Rows)
            {
                Model_ViewModel ViewModel = new Model_ViewModel();
                ViewModel.Field = dr["Field"].ToString();
                ViewModel.Width = dr["Width"].ToString();
                ViewModel.IsType = dr["IsType"].ToString();
                List.Add(ViewModel);
            }
            dt.Dispose();
            return List;
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="ViewModel">模型</param>
        public Model_ViewModel ReadList(Model_ViewModel ViewModel)
        {
            Database DB = new Database();
            DataTable dt = new DataTable();
            // Filters on the five keys without Field and reads the columns by position, 0 for
            // Field and 1 for Width, so the select list must keep that order.
            dt = DB.GetData("Select [Field],[Width] From [" + TablePrefix.GetTableName("Content_Model_View") + "] Where [Type]=" + SafeIDList(ViewModel.Type) + " and [ListType]=" + SafeIDList(ViewModel.ListType) + " and [Userid]=" + SafeIDList(ViewModel.UserID) + " and [ClassID]=" + SafeIDList(ViewModel.ClassID) + " and [IsType]=" + SafeIDList(ViewModel.IsType));
            // Only the first matching row is used; with no match the passed model comes back
            // unchanged, and in both cases it is the same object the caller passed in.
            if (dt.Rows.Count > 0)
            {
                ViewModel.Field = dt.Rows[0][0].ToString();
                ViewModel.Width = dt.Rows[0][1].ToString();
            }
            dt.Dispose();
            DB.Dispose();
            return ViewModel;
        }
        #endregion

        /// <summary>
        /// 只保留以逗号分隔的数字ID
        /// </summary>
        /// <param name="Value">ID列表</param>
        /// <returns></returns>
        private static string SafeIDList(string Value)
        {
            // Same rule as the Model_Sort helper: null or empty passes through unchanged, and
            // otherwise only items that parse as a long are kept, e.g. "7,,8 " gives "7,8" because
            // the empty item fails to parse.
            if (string.IsNullOrEmpty(Value))
            {
                return Value;
            }
            List<string> IDs = new List<string>();
            foreach (string Item in Value.Split(','))
            {
                long ID;
                if (long.TryParse(Item.Trim(), out ID))
                {
                    IDs.Add(ID.ToString());
                }
            }
            return string.Join(",", IDs);
        }
        /// <summary>
        /// 转义字符串中的单引号
        /// </summary>
        /// <param name="Value">字符串</param>
        /// <returns></returns>
        private static string SafeText(string Value)
        {
            // Doubling each single quote keeps the value inside one quoted SQL literal, e.g. it's
            // becomes it''s; null is returned as null.
            return Value == null ? null : Value.Replace("'", "''");
        }
	}
}
