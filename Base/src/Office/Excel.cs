/*
 * Writes a DataTable to a file as tab-separated text, which the class comment presents as an Excel
 * file. The table, file name and path come from the constructor or from property setters, and
 * Write turns the table into a header line of column names followed by one line per row. It then
 * hands the text to Base.IO.File.createfile at the joined path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Base.IO;

namespace Base.Office
{
    /// <summary>
    /// 操作Excel的类，不支持.xlsx格式的文件
    /// </summary>
    public class Excel
    {
        /// <summary>
        /// With the parameterless constructor these defaults stay an empty table and empty strings
        /// until the setters are used.
        /// </summary>
        DataTable dt = new DataTable();
        string filename = "";
        string filepath = "";

        public Excel() { }

        /// <summary>
        /// 写Excel文件
        /// </summary>
        /// <param name="Data">要写入的数据</param>
        /// <param name="FileName">文件名</param>
        /// <param name="FilePath">文件路径路径</param>
        public Excel(DataTable Data, string FileName, string FilePath)
        {
            dt = Data;
            filename = FileName;
            filepath = FilePath;
        }

        /// <summary>
        /// 传入DataTable
        /// </summary>
        public DataTable Data
        {
            // Data and FilePath can only be set, while FileName can also be read.
            set { dt = value; }
        }
        /// <summary>
        /// 传入文件名
        /// </summary>
        public string FileName
        {
            get { return filename; }
            set { filename = value; }
        }
        /// <summary>
        /// 传入文件路径
        /// </summary>
        public string FilePath
        {
            set { filepath = value; }
        }

        /// <summary>
        /// 写入Excel文件
        /// </summary>
        public void Write()
        {
            StringBuilder datastr = new StringBuilder();
            int columns = dt.Columns.Count;
            int rownum = dt.Rows.Count;
            string t = "\t";
            //列头
            for (int i = 0; i < columns; i++)
            {
                // Cells are separated by tabs, with no tab after the last column.
                datastr.Append(dt.Columns[i].ColumnName + (i + 1 != columns ? t : ""));
            }
            datastr.Append("\r\n");

            for (int i = 0; i < rownum; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    datastr.Append(dt.Rows[i][j].ToString() + (j + 1 != columns ? t : ""));
                }
                // Rows are separated by CRLF with none after the last. The header line always ends
                // in CRLF, so an empty table yields just the header line and CRLF.
                datastr.Append(i + 1 != rownum ? "\r\n" : "");

            }

            // The table is disposed once its text has been built.
            dt.Dispose();
            string dataStr = datastr.ToString();

            // The path is plain string concatenation, so FilePath must end with a separator. For
            // example, "C:\out\" plus "a.xls" gives "C:\out\a.xls".
            string path = filepath + filename;
            // The text, the joined path and the encoding name gb2312 are passed to createfile.
            Base.IO.File.createfile(dataStr, path, "gb2312");
            datastr.Remove(0, datastr.Length);
        }

    }
}
