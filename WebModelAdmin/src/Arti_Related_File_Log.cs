/*
 * Records one link between an article and an attachment chosen for it, naming the table, column,
 * article and file, plus an operation flag.
 */
namespace Web.Model.Admin
{
    #region 6、[文章选择附件LOG类]
    /// <summary>文章选择附件LOG
    /// </summary>
    public partial class Arti_Related_File_Log
    {
        public Arti_Related_File_Log() { }

        /// <summary>
        /// IsOper is not a parameter, so every object built here starts with IsOper at "0".
        /// </summary>
        public Arti_Related_File_Log(string tablename, string classid, string artiid, string fileid)
        {
            this.tablename = tablename;
            this.classid = classid;
            this.artiid = artiid;
            this.fileid = fileid;
        }

        /// <summary>
        /// All four identifiers start "" rather than "0", so an unset ClassID reads as empty here,
        /// unlike in the attachment classes.
        /// </summary>
        private string tablename = "";
        private string classid = "";
        private string artiid = "";
        private string fileid = "";
        /// <summary>
        /// The operation flag is a string, not a bool; the only value set in this class is the
        /// default "0".
        /// </summary>
        private string isoper = "0";

        /// <summary>选择表ID
        /// </summary>	
        public string TableName
        {
            get { return this.tablename; }
            set { this.tablename = value; }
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
        /// <summary>附件ID
        /// </summary>	
        public string FileID
        {
            get { return this.fileid; }
            set { this.fileid = value; }
        }
        /// <summary>操作
        /// </summary>	
        public string IsOper
        {
            get { return this.isoper; }
            set { this.isoper = value; }
        }
    }
    #endregion
}
