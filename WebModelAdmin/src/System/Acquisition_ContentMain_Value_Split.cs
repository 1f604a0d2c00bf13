/*
 * Holds one split rule made of a SplitValue string and two integer settings, Num and Exist, which
 * start empty, 0 and 0.
 */
namespace Web.Model.Admin.System
{
    public class Acquisition_ContentMain_Value_Split
    {
        private string splitvalue = "";
        private int num = 0;
        /// <summary>
        /// Exist is an int rather than a bool, so any integer can be stored; the setter checks no
        /// range.
        /// </summary>
        private int exist = 0;

        /// <summary>
        /// 拆分符
        /// </summary>
        public string SplitValue
        {
            get { return splitvalue; }
            set { splitvalue = value; }
        }

        /// <summary>
        /// 选项
        /// </summary>
        public int Num
        {
            get { return num; }
            set { num = value; }
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        public int Exist
        {
            get { return exist; }
            set { exist = value; }
        }
    }
}
