/*
 * Describes one column that ListGrid.ColModel turns into a colModel entry. By default a column is
 * visible, closable, left-aligned and 100 wide. A non-empty ColumnOperate makes ListGrid build the
 * cell function from the ColumnOperate* URLs, messages and sizes, and Process is then ignored. The
 * view, edit and delete actions are skipped when their URL is empty.
 */
namespace VelbeVio.Window.List.Model
{
    /// <summary>
    /// 列表列（colModel）
    /// ColumnOperate：2单击切换值(ColumnOperateUrl) 3修改 4删除 5排序输入框 6查看，可组合如"346"
    /// </summary>
    public class GridHeader
    {
        public string _Display { get; set; } = "";
        /// <summary>
        /// When empty, an operation column shows only its action links and no cell.
        /// </summary>
        public string _Name { get; set; } = "";
        /// <summary>字段ID</summary>
        public string Field { get; set; } = "";
        public string Align { get; set; } = "left";
        /// <summary>单元格处理函数（JS源码）</summary>
        public string Process { get; set; } = "";
        /// <summary>
        /// Written into colModel as a bare number.
        /// </summary>
        public int _Width { get; set; } = 100;
        public int MinWidth { get; set; }
        public bool Hide { get; set; }
        public bool Show { get; set; } = true;
        public bool Sortable { get; set; }
        /// <summary>false为不可关闭</summary>
        public bool Close { get; set; } = true;
        public bool NoSize { get; set; }
        public bool IsAutoSize { get; set; }
        public string ColumnOperate { get; set; } = "";
        public string ColumnOperateUrl { get; set; } = "";
        public string ColumnOperateMessage { get; set; } = "";
        public string ColumnOperateViewUrl { get; set; } = "";
        public string ColumnOperateViewMessage { get; set; } = "";
        /// <summary>
        /// The window sizes here and below are inserted as given, and an empty one becomes null.
        /// </summary>
        public string ColumnOperateViewWinWidth { get; set; } = "";
        public string ColumnOperateViewWinHeight { get; set; } = "";
        public string ColumnOperateModiUrl { get; set; } = "";
        public string ColumnOperateModiSaveUrl { get; set; } = "";
        /// <summary>
        /// Passed as the formName argument of the edit GridModiy call.
        /// </summary>
        public string ColumnOperateModiIDName { get; set; } = "";
        public string ColumnOperateModiMessage { get; set; } = "";
        public string ColumnOperateModiWinWidth { get; set; } = "";
        public string ColumnOperateModiWinHeight { get; set; } = "";
        public string ColumnOperateDelUrl { get; set; } = "";
    }
}
