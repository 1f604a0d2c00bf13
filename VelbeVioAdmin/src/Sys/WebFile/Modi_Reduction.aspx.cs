/*
 * Runs a site restore as a chain of requests keyed by the action value. Step one restores the
 * chosen backup file through WebFileReduction and, on success, writes a script that opens a window
 * on step two. Step two builds radio-button lists of the .bak and .zip files under ~/DbBack/ into
 * str for the page markup. That window posts the chosen file to step three, which passes it to
 * WebFileReduction_2.
 */
using System;
using System.Web;
using System.Web.UI;
using Base.Fun;
using Web.UI.Admin.NoTable;
using VelbeVio.Window;
using System.Text;
using System.Collections.Generic;
using Base.IO;

namespace VelbeVio.Admin.Sys.WebFile
{
    /// <summary>
    /// 网站还原
    /// </summary>
    public partial class Modi_Reduction : Web.UI.Permissions
    {
        protected string action = "";
        /// <summary>
        /// Holds the HTML built in step two. The page markup reads it, and only the two branch
        /// fills it.
        /// </summary>
        protected StringBuilder str = new StringBuilder();

        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action == "one")
            {
                //解压文件
                string bakfile=Fetch.getpost("WebFile");
                if (bakfile.Length > 0)
                {
                    // Raising the script timeout gives the file restore time to finish within this
                    // single request.
                    Server.ScriptTimeout = 9000000; 
                    if (Web.UI.Admin.NoTable.WebFile.WebFileReduction(bakfile))
                    {
                        // The window's first URL loads the file list and its second receives the
                        // submission, so step three gets MdbName from the radio buttons built in
                        // step two.
                        Response.Write("<script type=\"text/javascript\">CreateWindow('System/WebFile/Modi_Reduction.aspx?action=two', '第二步：选择要还原的数据库【共二步】', 'System/WebFile/Modi_Reduction.aspx?action=three', 500, 300, 'WebFileListReduction');</script>");
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("网站文件还原失败。");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("文件没有选择。");
                }
                Response.End();
                return;
            }
            else if (action.Equals("two"))
            {
                List<FileMessage> list = new List<FileMessage>();
                list = Dir.ReadDirFileArray("~/DbBack/", "*.bak");
                if (list.Count > 0)
                {
                    str.Append("<p><h3>还原数据库文件————Web和数据库同一服务器才能还原</h3></p>");
                    int i = 0;
                    foreach (FileMessage file in list)
                    {
                        // Only the first .bak file in list order is pre-checked. The name is
                        // URL-encoded in the value but shown as is in the label, and Z is stripped
                        // from the write time.
                        str.Append("<p><span style=\"float:right;\">" + file.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + (i == 0 ? "checked" : "") + " id=\"MdbName_" + i + "\" value=\"" + Server.UrlEncode(file.Name) + "\" /><label for=\"MdbName_" + i + "\">" + file.Name + "</label></p>");
                        i++;
                    }
                }
                list = Dir.ReadDirFileArray("~/DbBack/", "*.zip");
                if (list.Count > 0)
                {
                    str.Append("<p><h3>还原系统备份文件</h3></p>");
                    int j = 0;
                    foreach (FileMessage file in list)
                    {
                        // Zip entries share the MdbName group with the .bak entries, so one choice
                        // across both lists is posted. The MdbName_1_ prefix keeps their ids apart
                        // from the .bak ids.
                        str.Append("<p><span style=\"float:right;\">" + file.LastWriteTime.Replace("Z", "") + "</span><input type=\"radio\" name=\"MdbName\" " + (j == 0 ? "checked" : "") + " id=\"MdbName_1_" + j + "\" value=\"" + Server.UrlEncode(file.Name) + "\" /><label for=\"MdbName_1_" + j + "\">" + file.Name + "</label></p>");
                        j++;
                    }
                }
            }
            else if (action.Equals("three"))
            {
                string MdbName = Fetch.getpost("MdbName");
                if (MdbName.Length > 0)
                {
                    if (Web.UI.Admin.NoTable.WebFile.WebFileReduction_2(MdbName))
                    {
                        WindowsReturn.WindowsReturnAlert(true, "网站文件还原成功，可刷新后台查看。", true);
                    }
                    else
                    {
                        // A failed database step still reports the files as restored, because step
                        // one restored them before this window opened.
                        WindowsReturn.WindowsReturnAlert("网站文件还原成功，数据库还原失败，你可以去数据库管理中继续还原。");
                    }
                }
                Response.End();
                return;
            }
        }
    }
}
