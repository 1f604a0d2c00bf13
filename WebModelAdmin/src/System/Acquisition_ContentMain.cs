/*
 * Holds one acquisition content-main setting as two lists, one of Option entries and one of Value
 * entries. Both start as new empty lists, so a caller can add to them at once without a null
 * check.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.System
{
    public class Acquisition_ContentMain
    {
        private List<Acquisition_ContentMain_Option> option = new List<Acquisition_ContentMain_Option>();
        private List<Acquisition_ContentMain_Value> _value = new List<Acquisition_ContentMain_Value>();

        /// <summary>
        /// 选项
        /// </summary>
        public List<Acquisition_ContentMain_Option> Option
        {
            get { return option; }
            // The setter stores the list reference it is given, not a copy, so later edits to that
            // list show through Option.
            set { option = value; }
        }

        /// <summary>
        /// 值
        /// </summary>
        public List<Acquisition_ContentMain_Value> Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
