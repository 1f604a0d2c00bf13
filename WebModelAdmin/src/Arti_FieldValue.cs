/*
 * Pairs a custom model field's ID and name with its value, all as strings that start empty.
 */
namespace Web.Model.Admin
{
    #region 补充属性[自定义模型-设置的字段附带的附加属性]
    /// <summary>
    /// 自定义模型-设置的字段附带的附加属性
    /// </summary>
    public partial class Arti_FieldValue
    {
        public Arti_FieldValue() { }

        /// <summary>
        /// The parameters share the field names exactly, so the this. prefix is what makes each
        /// assignment reach the field instead of the parameter.
        /// </summary>
        public Arti_FieldValue(string _FieldId, string _FieldName, string _FieldValue)
        {
            this._FieldId = _FieldId;
            this._FieldName = _FieldName;
            this._FieldValue = _FieldValue;
        }
        /// <summary>
        /// Empty-string defaults mean an object from the parameterless constructor returns no null
        /// from these properties unless null is assigned.
        /// </summary>
        private string _FieldId = "";
        private string _FieldName = "";
        private string _FieldValue = "";

        /// <summary>字段ID
        /// </summary>	
        public string FieldId
        {
            get { return this._FieldId; }
            set { this._FieldId = value; }
        }
        /// <summary>字段名称
        /// </summary>	
        public string FieldName
        {
            get { return this._FieldName; }
            set { this._FieldName = value; }
        }
        /// <summary>字段值
        /// </summary>	
        public string FieldValue
        {
            get { return this._FieldValue; }
            set { this._FieldValue = value; }
        }
    }
    #endregion
}
