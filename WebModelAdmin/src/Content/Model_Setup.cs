/*
 * Holds window settings for one page type and column: width, height and a move flag, all as
 * strings.
 */
using System;

namespace Web.Model.Admin.Content
{
    #region -设置名称-
    /// <summary>-设置名称-</summary>
    public partial class Model_Setup
    {
        public Model_Setup() { }
        /// <summary>
        /// The order is type, classid, winwidth, winheight, winmove. Width comes before height
        /// here, the reverse of Model_Layout's property order, and all are strings, so a swap
        /// compiles.
        /// </summary>
        public Model_Setup(string type, string classid, string winwidth, string winheight, string winmove)
        {
            this.type = type;
            this.classid = classid;
            this.winwidth = winwidth;
            this.winheight = winheight;
            this.winmove = winmove;
        }
        private string type = "";

        /// <summary>页面类型
        /// </summary>	
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }
        private string classid = "";

        /// <summary>栏目ID
        /// </summary>	
        public string ClassID
        {
            get { return this.classid; }
            set { this.classid = value; }
        }
        /// <summary>
        /// These start as "", unlike the "0" defaults of the same window values in Model_Layout and
        /// Model_Layout_Size, so an empty string means unset here.
        /// </summary>
        private string winwidth = "";

        /// <summary>
        /// </summary>	
        public string WinWidth
        {
            get { return this.winwidth; }
            set { this.winwidth = value; }
        }
        private string winheight = "";

        /// <summary>
        /// </summary>	
        public string WinHeight
        {
            get { return this.winheight; }
            set { this.winheight = value; }
        }
        private string winmove = "";

        /// <summary>
        /// </summary>	
        public string WinMove
        {
            get { return this.winmove; }
            set { this.winmove = value; }
        }
    }
    #endregion
}
