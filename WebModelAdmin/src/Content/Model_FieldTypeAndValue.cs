/*
 * Extends ReadFormTypeValue with a field's type, its default and configured values, a read type
 * and three keyword settings.
 */
using System;

namespace Web.Model.Admin.Content
{
    #region 字段和类型和值
    /// <summary>字段和类型和值
    /// </summary>
    public partial class Model_FieldTypeAndValue : ReadFormTypeValue
    {
        public Model_FieldTypeAndValue() { }

        private string fieldtype = "";
        public string FieldType
        {
            get { return this.fieldtype; }
            set { this.fieldtype = value; }
        }
        /// <summary>
        /// The default and setup values start as "" and are plain text; nothing here checks them
        /// against FieldType.
        /// </summary>
        private string fielddefaultvalue = "";
        /// <summary>字段的默认值
        /// </summary>	
        public string FieldDefaultValue
        {
            get { return this.fielddefaultvalue; }
            set { this.fielddefaultvalue = value; }
        }
        private string fieldsetupvalue = "";
        /// <summary>此字段的配置值
        /// </summary>	
        public string FieldSetupValue
        {
            get { return this.fieldsetupvalue; }
            set { this.fieldsetupvalue = value; }
        }
        /// <summary>
        /// Starts as the String member of ReadFormTypeValue.FormGetType, so a new object carries
        /// String until this is set.
        /// </summary>
        private ReadFormTypeValue.FormGetType type = ReadFormTypeValue.FormGetType.String;
        public ReadFormTypeValue.FormGetType Type
        {
            get { return this.type; }
            set { this.type = value; }
        }


        /// <summary>
        /// IsKeyWords and IsAddKeyArr both start false and KeyWordForMat starts as "", so a new
        /// object has no keyword format until one is set.
        /// </summary>
        private bool isKeyWords = false;
        public bool IsKeyWords
        {
            get { return isKeyWords; }
            set { this.isKeyWords = value; }
        }
        private bool isAddKeyArr = false;
        public bool IsAddKeyArr
        {
            get { return isAddKeyArr; }
            set { this.isAddKeyArr = value; }
        }
        private string keyWordForMat = "";
        public string KeyWordForMat
        {
            get { return keyWordForMat; }
            set { this.keyWordForMat = value; }
        }






    }
    #endregion
}
