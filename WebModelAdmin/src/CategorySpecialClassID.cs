/*
 * Holds a column's ID, name and depth as three strings that start empty.
 */
namespace Web.Model.Admin
{ 
    /// <summary>[文章组装生成HTML调用SQL类]
    ///文章组装生成HTML调用SQL类
    ///修改记录
    ///创建时间:2010-9-17 15:13:02
    ///(自动生成)
    /// </summary>
	public partial class CategorySpecialClassID
    {

        /// <summary>
        /// Only a parameterless constructor exists, so all three values are set through the
        /// properties after creation.
        /// </summary>
        public CategorySpecialClassID() { }

        
        /// <summary>栏目ID
        /// </summary>	
		private string classid="";
        public string ClassID
        {
            get{ return this.classid; }
            set{ this.classid = value; }
        }
        
        /// <summary>栏目名称
        /// </summary>	
		private string classname="";
        public string ClassName
        {
            get{ return this.classname; }
            set{ this.classname = value; }
        }
        
        /// <summary>深度
        /// </summary>	
		private string depth="";
        /// <summary>
        /// Depth is text, so it compares as a string unless parsed.
        /// </summary>
        public string Depth
        {
            get{ return this.depth; }
            set{ this.depth = value; }
        }
    }
}
