/*
 * Holds one attachment record for an article or a column as text properties, each backed by a
 * private field with a default. An object from the parameterless constructor already carries "0"
 * for every ID-like value and "" for every text value. The three constructors differ only in how
 * much they fill in: the twelve-argument one sets everything except Hits, and the shorter two set
 * only the type and the owning IDs, optionally with the field ID. All values are strings, so
 * callers convert numbers themselves.
 */
using System;

namespace Web.Model.Admin.ArtiFun
{
    #region 4、[文章&栏目附件File类]
    /// <summary>[文章&栏目附件]
    /// 若<功能>改动时请修改此文件<功能>代码
    /// </summary>
    public partial class File
    {
        /// <summary>
        /// The name File also exists as System.IO.File, so code that imports both namespaces has to
        /// qualify whichever one it means.
        /// </summary>
        public File() { }

        /// <summary>
        /// Every parameter is a string, so arguments passed in the wrong order still compile; note
        /// that fileurl comes after filename here and type follows fileurl. Hits is not a parameter
        /// and stays "0".
        /// </summary>
        public File(string id, string filemess, string fileext, string filesize, string filename,
            string fileurl, string type, string classid, string artiid, string fieldId, string filetype, string orderid)
        {
            this.id = id;
            this.filemess = filemess;
            this.fileext = fileext;
            this.filesize = filesize;
            this.filename = filename;
            this.type = type;
            this.fileurl = fileurl;
            this.classid = classid;
            this.artiid = artiid;
            this.fieldId = fieldId;
            this.filetype = filetype;
            this.orderid = orderid;
        }
        /// <summary>
        /// Sets only the attachment type and its column and article IDs; everything else keeps its
        /// default, so ID and FieldID both stay "0".
        /// </summary>
        public File(string type, string classid, string artiid)
        {
            this.type = type;
            this.classid = classid;
            this.artiid = artiid;
        }
        public File(string type, string classid, string artiid, string fieldId)
        {
            this.type = type;
            this.classid = classid;
            this.artiid = artiid;
            this.fieldId = fieldId;
        }

        /// <summary>
        /// ID-like fields start at "0" and text fields at "", so a new object holds no nulls until
        /// a setter is given null.
        /// </summary>
        private string id = "0";
        private string filemess = "";
        private string fileext = "";
        private string filesize = "";
        private string filename = "";
        private string fileurl = "";
        private string type = "0";
        private string classid = "0";
        private string artiid = "0";
        private string fieldId = "0";
        private string filetype = "0";
        /// <summary>
        /// No constructor sets this; only the Hits property changes it.
        /// </summary>
        private string hits = "0";
        private string orderid = "0";

        /// <summary>主键
        /// </summary>	
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
        /// <summary>附件的联系信息
        /// </summary>	
        public string FileMess
        {
            get { return this.filemess; }
            set { this.filemess = value; }
        }
        /// <summary>类型
        /// </summary>	
        public string FileExt
        {
            get { return this.fileext; }
            set { this.fileext = value; }
        }
        /// <summary>大小
        /// </summary>	
        public string FileSize
        {
            get { return this.filesize; }
            set { this.filesize = value; }
        }
        /// <summary>名称
        /// </summary>	
        public string FileName
        {
            get { return this.filename; }
            set { this.filename = value; }
        }
        /// <summary>附件的链接地址
        /// </summary>	
        public string FileUrl
        {
            get { return this.fileurl; }
            set { this.fileurl = value; }
        }
        /// <summary>附件数据类型
        /// </summary>	
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>栏目ID
        /// </summary>	
        public string ClassID
        {
            get { return this.classid; }
            set { this.classid = value; }
        }
        /// <summary>文章ID
        /// </summary>	
        public string ArtiID
        {
            get { return this.artiid; }
            set { this.artiid = value; }
        }
        /// <summary>字段ID
        /// </summary>	
        public string FieldID
        {
            get { return this.fieldId; }
            set { this.fieldId = value; }
        }
        /// <summary>文件类型
        /// </summary>	
        public string FileType
        {
            get { return this.filetype; }
            set { this.filetype = value; }
        }
        /// <summary>一开始下载次数-无用
        /// </summary>	
        public string Hits
        {
            get { return this.hits; }
            set { this.hits = value; }
        }
        /// <summary>排序
        /// </summary>	
        public string OrderID
        {
            get { return this.orderid; }
            set { this.orderid = value; }
        }
    }
    #endregion
}
