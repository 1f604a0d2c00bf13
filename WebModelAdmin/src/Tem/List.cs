/*
 * Holds one list entry: ID, class ID, title, path, a system flag, a parent list ID, a file name, a
 * class-style flag and two style times, all as strings. Inside this namespace the bare name List
 * means this class, while List<T> from the imported namespace is still found because it takes a
 * type argument.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.Tem
{
    public class List
    {
        private string id = "";
        private string classid = "";
        private string title = "";
        private string path = "";
        /// <summary>
        /// Defaults are system flag "1", parent list "0" and class-style flag "0", with every other
        /// field empty.
        /// </summary>
        private string issys = "1";
        /// <summary>
        /// Only the parent's ID is kept, with no reference to a parent object, so walking up the
        /// lists means looking each ID up again.
        /// </summary>
        private string listid = "0";
        private string filename = "";
        private string isnoclasscss = "0";
        private string cssmoditime = "";
        private string csscreatetime = "";

        public List()
        { }

        /// <summary>
        /// Leaves IsNoClassCss at "0" and both style times empty; those change only through their
        /// setters.
        /// </summary>
        public List(string id, string classid, string title, string path, string issys, string listid, string filename)
        {
            this.id = id;
            this.classid = classid;
            this.title = title;
            this.path = path;
            this.issys = issys;
            this.listid = listid;
            this.filename = filename;
        }

        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 栏目classid
        /// </summary>
        public string Classid
        {
            get { return classid; }
            set { classid = value; }
        }

        /// <summary>
        /// 列表名
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 调用名
        /// </summary>
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        /// <summary>
        /// 是否系统列表
        /// </summary>
        public string Issys
        {
            get { return issys; }
            set { issys = value; }
        }

        /// <summary>
        /// 列表的父节点
        /// </summary>
        public string ListID
        {
            get { return listid; }
            set { listid = value; }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// 列表页是否引用栏目样式
        /// </summary>
        public string IsNoClassCss
        {
            get { return isnoclasscss; }
            set { isnoclasscss = value; }
        }

        /// <summary>
        /// Unlike the rest of the class, these two property names start with an underscore; their
        /// getters read cssmoditime and csscreatetime, which start empty.
        /// </summary>
        public string _CssModiTime
        {
            get { return cssmoditime; }
            set { cssmoditime = value; }
        }

        public string _CssCreateTime
        {
            get { return csscreatetime; }
            set { csscreatetime = value; }
        }
        
    }
}
