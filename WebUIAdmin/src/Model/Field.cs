/*
 * Plain data holders for a table layout: Model_Field_Table_Td carries one cell's colspan, content
 * and width as strings, and Model_Field_Table_Tr groups such cells into a row.
 */
using System.Collections.Generic;

namespace Web.Model.Admin.Model
{
    public class Model_Field_Table_Td
    {
        /// <summary>
        /// 单元格合并数量
        /// </summary>
        public string Colspan
        {
            get { return colspan; }
            set { colspan = value; }
        }

        /// <summary>
        /// 单元格内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// td角标尺寸
        /// </summary>
        public string Width
        {
            get { return width; }
            set { width = value; }
        }


        /// <summary>
        /// All three values start as empty strings, so a cell whose properties were never set reads
        /// as empty rather than null.
        /// </summary>
        string colspan = string.Empty;
        string content = string.Empty;
        string width = string.Empty;
    }

    public class Model_Field_Table_Tr
    {
        public List<Model_Field_Table_Td> Tr
        {
            get { return tr; }
            set { tr = value; }
        }
        /// <summary>
        /// Starts as an empty list so cells can be added at once; the Tr setter can replace it with
        /// any list.
        /// </summary>
        private List<Model_Field_Table_Td> tr = new List<Model_Field_Table_Td>();
    }
}
