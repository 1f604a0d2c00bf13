namespace Web.Model.Admin.ArtiFun
{
    public partial class InfoView
    {
        public InfoView() { }
        /// <summary>
        /// Values are implicit, 0 to 4 in declaration order. Inserting or moving a member shifts
        /// the number of every member after it.
        /// </summary>
        public enum InfoViewSelect
        {
            /// <summary>
            /// 字段选项模式
            /// </summary>
            Option,
            /// <summary>
            /// 复选框、单选按扭模式
            /// </summary>
            CheckedRadio,
            /// <summary>
            /// 下拉框选择模式
            /// </summary>
            Select,
            /// <summary>
            /// JAVASCRIPT调用模式
            /// </summary>
            JavaScript,
            /// <summary>
            /// JavaScriptJsON
            /// </summary>
            JavaScriptJsON,
            OneClassify, Classify, OneIntelligent, Intelligent, None, CheckBox, Radio, UpdateText, UpdateTextArea
        }
    }
}
