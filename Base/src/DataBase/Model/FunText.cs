namespace Base.DataBase.Model
{
    /// <summary>
    /// 函数文本
    /// </summary>
    public class FunText
    {
        private string text = "";
        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            set { text = value; }
            get { return text; }
        }
    }
}
