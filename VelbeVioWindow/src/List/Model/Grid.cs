/*
 * Settings for one ListGrid. ReadHtml reads the display options, and ReadData reads the _Table_*
 * query parts and SetPageNum. PageSize, Width and Height are strings that ListGrid parses, falling
 * back to 15 for a bad page size and to 'auto' for a non-integer size.
 */
using System.Collections.Generic;

namespace VelbeVio.Window.List.Model
{
    /// <summary>
    /// 列表设置与数据查询（_Table_* 交给 Base.Page.Dividepage）
    /// </summary>
    public class Grid
    {
        public string PageSize { get; set; } = "";
        /// <summary>提交了rowid时翻到该记录所在页</summary>
        public bool SetPageNum { get; set; }
        /// <summary>
        /// The list order is the column order in the grid script.
        /// </summary>
        public List<GridHeader> _ColModel { get; set; } = new List<GridHeader>();
        public bool WinDrag { get; set; }
        public string SortName { get; set; } = "";
        /// <summary>true为desc</summary>
        public bool SortOrder { get; set; }
        public bool ShowCheckBox { get; set; }
        public bool ShowToggleBtn { get; set; }
        public bool IsSetupAutoWidth { get; set; }
        public string Width { get; set; } = "";
        public string Height { get; set; } = "";
        public string _Table_Field { get; set; } = "";
        /// <summary>
        /// Also passed with the posted rowid to find the page that holds that record.
        /// </summary>
        public string _Table_Index { get; set; } = "";
        /// <summary>条件，不含where</summary>
        public string _Table_Filter { get; set; } = "";
        /// <summary>完整的order by语句</summary>
        public string _Table_OrderBy { get; set; } = "";
        public string _Table_TableName { get; set; } = "";
        /// <summary>数据提交地址</summary>
        public string _Url { get; set; } = "";
    }
}
