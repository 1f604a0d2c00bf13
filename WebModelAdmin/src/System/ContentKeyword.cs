/*
 * Holds one content keyword: its text, a link address and integer settings for target, replacement
 * count, IsClose, system flag, Num, order and type. Strings start empty and integers start at
 * zero, except IsClose, which starts at 1.
 */
using System;

namespace Web.Model.Admin.System
{
    /// <summary>
    /// :内容关键字实体类
    /// </summary>
    public class ContentKeyword
    {
        private string id = "";
        private string title = "";
        private string url = "";
        /// <summary>
        /// Integer fields without an initializer take the C# default of 0.
        /// </summary>
        private int target;
        private int replacecount;
        /// <summary>
        /// The only integer with a non-zero default: a new keyword has IsClose equal to 1 until it
        /// is set, so code that reads 1 as disabled sees a new keyword as disabled.
        /// </summary>
        private int isclose = 1;
        private int issys;
        private int num;
        /// <summary>
        /// OrderID is an int here, unlike the string OrderID of Acquisition_KeyWord, so it compares
        /// numerically and 2 sorts before 10.
        /// </summary>
        private int orderid;
        private int type;

        #region Model
        /// <summary>
        /// 内容关键字ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 关键字
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// URL地址
        /// </summary>
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// 新窗口打开方式
        /// </summary>
        public int Target
        {
            get { return target; }
            set { target = value; }
        }

        /// <summary>
        /// 替换次数
        /// </summary>
        public int ReplaceCount
        {
            get { return replacecount; }
            set { replacecount = value; }
        }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public int IsClose
        {
            get { return isclose; }
            set { isclose = value; }
        }

        /// <summary>
        /// 是否系统
        /// </summary>
        public int IsSys
        {
            get { return issys; }
            set { issys = value; }
        }

        /// <summary>
        /// 点击量
        /// </summary>
        public int Num
        {
            get { return num; }
            set { num = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        public int OrderID
        {
            get { return orderid; }
            set { orderid = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        #endregion Model

    }
}
