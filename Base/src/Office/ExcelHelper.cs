using System.Data;

namespace Base.Office
{
    public static class ExcelHelper
    {
        /// <summary>
        /// 把表写成 Excel 可打开的文件（同 Excel.Write：制表符分隔，gb2312）
        /// </summary>
        /// <param name="dt">数据</param>
        /// <param name="title">标题（文件内容不含标题）</param>
        /// <param name="filePath">文件完整路径</param>
        public static void Export(DataTable dt, string title, string filePath)
        {
            filePath = (filePath ?? "").Replace("\\", "/");
            new Excel(dt, Base.IO.File.GetFileName(filePath), Base.IO.Dir.ReMoveFileName(filePath)).Write();
        }
    }
}
