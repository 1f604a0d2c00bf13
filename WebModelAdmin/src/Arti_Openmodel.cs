/*
 * Extends the field-value record with a model ID and its own field ID string.
 */
namespace Web.Model.Admin
{
    #region 补充属性[自定义模型-用于附带附件的副表]
    /// <summary>
    /// [自定义模型-用于附带附件的副表]
    /// </summary>
    public partial class Arti_Openmodel : Arti_FieldValue
    {
        public Arti_Openmodel() { }

        /// <summary>
        /// FieldName and FieldValue go through the inherited setters, while the field ID goes into
        /// this class's FieldID; the inherited FieldId is left at "".
        /// </summary>
        public Arti_Openmodel(string _ModelID, string _FieldValue, string _FieldID, string _FieldName)
        {
            this._ModelID = _ModelID;
            FieldName = _FieldName;
            FieldValue = _FieldValue;
            this._FieldID = _FieldID;

        }

        private string _ModelID = "";
        private string _FieldID = "";

        /// <summary>附加模型ID
        /// </summary>	
        public string ModelID
        {
            get { return this._ModelID; }
            set { this._ModelID = value; }
        }
        /// <summary>附加模型值
        /// </summary>	
        public string FieldID
        {
            get { return this._FieldID; }
            set { this._FieldID = value; }
        }
    }
    #endregion
}
