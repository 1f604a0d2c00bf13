/*
 * Describes one column offered to an external call: its type, ID, title, place in the tree and
 * whether it is the current choice, all as strings starting empty.
 */
using System;

namespace Web.Model.Admin
{ 
    /// <summary>[外部调用分类-调用基础属性类]
    ///外部调用分类-调用基础属性类
    ///修改记录
    ///创建时间:2010-9-17 14:09:49
    ///(自动生成)
    /// </summary>
	public partial class CategorySpecial_ViewScheme
    {
        public CategorySpecial_ViewScheme() { }

        
        /// <summary>requestType为"1"时，此type调用为：文章调用
        /// </summary>	
		private string type="";
        public string Type
        {
            get{ return this.type; }
            set{ this.type = value; }
        }
        
        /// <summary>栏目ID
        /// </summary>	
		private string classid="";
        public string ClassID
        {
            get{ return this.classid; }
            set{ this.classid = value; }
        }
        
        /// <summary>调用文章时的栏目标题
        /// </summary>	
		private string title="";
        public string Title
        {
            get{ return this.title; }
            set{ this.title = value; }
        }
        
        /// <summary>栏目深度
        /// </summary>	
		private string depth="";
        public string Depth
        {
            get{ return this.depth; }
            set{ this.depth = value; }
        }
        
        /// <summary>栏目父类ID
        /// </summary>	
		private string parentid="";
        /// <summary>
        /// ParentID starts "" here, unlike Category's ParentId, which starts at "0".
        /// </summary>
        public string ParentID
        {
            get{ return this.parentid; }
            set{ this.parentid = value; }
        }
        
        /// <summary>是否为当前选择的栏目
        /// </summary>	
		private string _default="";
        /// <summary>
        /// Default starts as "" like the rest, so any check against a specific marker value is
        /// false until one is set.
        /// </summary>
        public string Default
        {
            get{ return this._default; }
            set{ this._default = value; }
        }
    }
}
