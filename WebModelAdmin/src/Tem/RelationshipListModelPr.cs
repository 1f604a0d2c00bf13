/*
 * Holds one display row like RelationshipListModel, but with a CSS name and a style name in place
 * of the template name. All six fields are strings that start empty, and only names are kept, no
 * IDs.
 */
namespace Web.Model.Admin.Tem
{
    public class RelationshipListModelPr
    {
        public RelationshipListModelPr()
        { }

        private string classname = "";
        private string listname = "";
        /// <summary>
        /// CssName and StyleName are separate strings; the class ties neither to the other nor to
        /// any StyleModule record.
        /// </summary>
        private string cssname = "";
        private string stylename = "";
        /// <summary>
        /// Template-side column and list names, matching the fields of the same names in
        /// RelationshipListModel.
        /// </summary>
        private string mbclassname = "";
        private string mblistname = "";

        /// <summary>
        /// 栏目名称
        /// </summary>
        public string ClassName
        {
            get { return classname; }
            set { classname = value; }
        }

        /// <summary>
        /// 列表名称
        /// </summary>
        public string ListName
        {
            get { return listname; }
            set { listname = value; }
        }

        /// <summary>
        /// 样式名
        /// </summary>
        public string CssName
        {
            get { return cssname; }
            set { cssname = value; }
        }

        /// <summary>
        /// 样式标题
        /// </summary>
        public string StyleName
        {
            get { return stylename; }
            set { stylename = value; }
        }

        /// <summary>
        /// 模版栏目名
        /// </summary>
        public string MbClassName
        {
            get { return mbclassname; }
            set { mbclassname = value; }
        }

        /// <summary>
        /// 模版列表名
        /// </summary>
        public string MbListName
        {
            get { return mblistname; }
            set { mblistname = value; }
        }
    }
}
