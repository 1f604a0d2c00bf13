/*
 * Holds one per-column field setting: field ID, closed flag, title, type and column ID.
 */
using System;

namespace Web.Model.Admin
{ 
    /// <summary>[栏目字段配置]
    /// </summary>
	public partial class Config
	{
        public Config() { }


		private string fieldid="";
        public string FieldID
        {
            get{ return this.fieldid; }
            set{ this.fieldid = value; }
        }

		/// <summary>
		/// IsClose is the only value with a non-empty default, "0"; the other four start as "".
		/// </summary>
		private string isclose="0";
        public string IsClose
        {
            get{ return this.isclose; }
            set{ this.isclose = value; }
        }

		private string title="";
        public string Title
        {
            get{ return this.title; }
            set{ this.title = value; }
        }

		private string type="";
        public string Type
        {
            get{ return this.type; }
            set{ this.type = value; }
        }

		private string classid="";
        public string ClassID
        {
            get{ return this.classid; }
            set{ this.classid = value; }
        }
		
	}
}
