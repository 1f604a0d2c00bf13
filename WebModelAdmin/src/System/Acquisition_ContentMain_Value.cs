/*
 * Describes one value entry for acquisition content: seven text settings, an ImgSrc helper object
 * and a list of split rules. Every string starts empty and the two object members start as new
 * instances, so a fresh entry hands back no null until a setter assigns one.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    public class Acquisition_ContentMain_Value
    {
        private string name = "";
        private string page = "";
        /// <summary>
        /// Kept as text, not bool; nothing here parses it, so the accepted values are fixed by
        /// whatever reads it.
        /// </summary>
        private string delall = "";
        private string htmlcode = "";
        private string htmltype = "";
        /// <summary>
        /// The field carries an underscore because default is a C# keyword and cannot be used as a
        /// plain identifier.
        /// </summary>
        private string _default = "";
        private string replace = "";
        /// <summary>
        /// Created eagerly so ImgSrc.Join and ImgSrc.Open can be read on a new entry without a null
        /// check.
        /// </summary>
        private Acquisition_ContentMain_Value_Src imgsrc = new Acquisition_ContentMain_Value_Src();
        /// <summary>
        /// Starts empty; an entry with zero split rules is a valid state.
        /// </summary>
        private List<Acquisition_ContentMain_Value_Split> split = new List<Acquisition_ContentMain_Value_Split>();

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 选项
        /// </summary>
        public string Page
        {
            get { return page; }
            set { page = value; }
        }

        /// <summary>
        /// 是否过滤全部
        /// </summary>
        public string DelAll
        {
            get { return delall; }
            set { delall = value; }
        }

        /// <summary>
        /// HTML代码
        /// </summary>
        public string HtmlCode
        {
            get { return htmlcode; }
            set { htmlcode = value; }
        }

        /// <summary>
        /// 采集类型
        /// </summary>
        public string HtmlType
        {
            get { return htmltype; }
            set { htmltype = value; }
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public string Default
        {
            get { return _default; }
            set { _default = value; }
        }

        /// <summary>
        /// 替换
        /// </summary>
        public string Replace
        {
            get { return replace; }
            set { replace = value; }
        }

        /// <summary>
        /// 图片路径
        /// </summary>
        public Acquisition_ContentMain_Value_Src ImgSrc
        {
            get { return imgsrc; }
            set { imgsrc = value; }
        }

        /// <summary>
        /// 拆分
        /// </summary>
        public List<Acquisition_ContentMain_Value_Split> Split
        {
            get { return split; }
            // Stores the caller's list as is, so changes made to that list after assignment also
            // appear here.
            set { split = value; }
        }
    }
}
