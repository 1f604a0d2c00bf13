/*
 * Describes one template record: its name, its data table ID, a description, the files holding its
 * HTML and CSS, and two CSS-related values. Every value is kept as a string and passed through its
 * property unchanged. Nothing here parses, checks or links the fields, so callers must keep the
 * values consistent.
 */
namespace Web.Model.Admin.Tem
{
    /// <summary>
    /// 模板文件
    /// </summary>
    public class Tem
    {
        private string id = "";
        private string title = "";
        private string listid = "";
        private string label = "";
        private string html = "";
        private string css = "";
        /// <summary>
        /// This is the only field that does not start empty. A freshly built Tem reports "0" here,
        /// while every other property returns an empty string.
        /// </summary>
        private string isjs = "0";
        /// <summary>
        /// Kept as a string rather than a DateTime, so no date parsing or format checking happens
        /// here. The format is whatever the caller writes in.
        /// </summary>
        private string cssmoditime = "";
        private string temmessage = "";

        public string Id
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// 模板名称
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// 数据表ID
        /// </summary>
        public string Listid
        {
            get { return listid; }
            set { listid = value; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// 模板保存问价
        /// </summary>
        public string Html
        {
            get { return html; }
            set { html = value; }
        }

        /// <summary>
        /// css保存问价
        /// </summary>
        public string Css
        {
            get { return css; }
            set { css = value; }
        }

        /// <summary>
        /// css编辑验证文件
        /// </summary>
        public string IsJs
        {
            get { return isjs; }
            set { isjs = value; }
        }

        /// <summary>
        /// css编辑验证文件
        /// </summary>
        public string CssModiTime
        {
            get { return cssmoditime; }
            set { cssmoditime = value; }
        }
        
        /// <summary>
        /// 模板文件的说明
        /// </summary>
        public string TemMessage
        {
            get { return temmessage; }
            set { temmessage = value; }
        }


    }
}
