/*
 * Exports one model's field definitions to a file and writes a download response for it. An empty
 * file name shows a failure alert, and a non-numeric modelID ends with no output.
 */
using System;

namespace VelbeVio.Admin.Content.Model
{
    using Base.Fun;
    using Web.UI;

    public partial class Lists_Export : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ModelID = Fetch.getpost("modelID");
            if (fun.pnumeric(ModelID))
            {
                string Filename = Web.UI.Admin.Content.Model_Field.Export_Model(ModelID);
                // An empty file name from Export_Model means the export failed.
                if (Filename.Length > 0)
                {
                    Response.Write(Window.DownFile.DownFileName(Filename, true));
                }
                else
                {
                    Window.WindowsReturn.WindowsReturnAlert("错误：导出失败。");
                }
            }
            Response.End();
        }
    }
}
