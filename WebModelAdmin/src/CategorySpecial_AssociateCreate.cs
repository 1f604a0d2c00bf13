/*
 * Links a column to an associated ID with a call type, a shared-column ID, an order and a flag,
 * all strings that start empty.
 */
using System;

namespace Web.Model.Admin
{ 
    /// <summary>栏目组装HTML类
	/// </summary>
	public partial class CategorySpecial_AssociateCreate
    {
        public CategorySpecial_AssociateCreate() { }
        /// <summary>
        /// All six parameters are strings taken in the order type, classid, associateID,
        /// conventional, order, property, so a misordered call still compiles.
        /// </summary>
        public CategorySpecial_AssociateCreate(string type, string classid, string associateID, string conventional, string order, string property)
        {
            this.type = type;
            this.classid = classid;
            this.associateID = associateID;
            this.conventional = conventional;
            this.order = order;
            this.property = property;
        }

        /// <summary>
        /// Every field starts "", so an object from the parameterless constructor has empty IDs
        /// rather than "0".
        /// </summary>
        private string type = "";
        private string classid = "";
        private string associateID = "";
        private string conventional = "";
        /// <summary>
        /// Order is text, so "10" sorts ahead of "2" unless it is parsed first.
        /// </summary>
        private string order = "";
        private string property = "";

        /// <summary>调用类型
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
        /// <summary>联合ID
        /// </summary>	
        public string AssociateID
        {
            get { return this.associateID; }
            set { this.associateID = value; }
        }
        /// <summary>栏目公约数ID
        /// </summary>	
        public string Conventional
        {
            get { return this.conventional; }
            set { this.conventional = value; }
        }
        /// <summary>排序
        /// </summary>	
        public string Order
        {
            get { return this.order; }
            set { this.order = value; }
        }
        /// <summary>是否启用
        /// </summary>	
        public string Property
        {
            // Property is documented as an enable flag but is a string, and nothing here limits it
            // to particular values.
            get { return this.property; }
            set { this.property = value; }
        }

    }
}
