/*
 * Holds one label: ID, title, content, type, label type and user ID, all strings. Each starts
 * empty except UserID, which starts as "0".
 */
using System;

namespace Web.Model.Admin.Tem
{
    public class Label
    {
        private string id = "";
        private string title = "";
        private string content = "";
        /// <summary>
        /// Type and LabelType are separate strings that start empty; nothing here links one to the
        /// other.
        /// </summary>
        private string type = "";
        private string labeltype = "";
        /// <summary>
        /// The only field with a non-empty default, "0".
        /// </summary>
        private string userid = "0";

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 标签名
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 标签内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// 标签类型
        /// </summary>
        public string LabelType
        {
            get { return labeltype; }
            set { labeltype = value; }
        }

        /// <summary>
        /// 标签分类
        /// </summary>
        public string UserID
        {
            get { return userid; }
            set { userid = value; }
        }
    }
}
