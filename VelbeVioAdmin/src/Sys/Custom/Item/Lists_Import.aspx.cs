/*
 * Imports option items into a group from a file named by FileUrl; a numeric GroupID is required.
 * With action "save", the URL is mapped to a physical path that must lie under the application
 * root. If the file read from that path has content, Import is called with the group, the original
 * URL and the IsCover flag, followed by a success alert and a grid reload. Without "save" nothing
 * is written.
 */
using System;
using Base.Fun;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI;

namespace VelbeVio.Admin.Sys.Custom.Item
{
    /// <summary>
    /// 导入
    /// </summary>
    public class Lists_Import : Permissions
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string action = Fetch.getpost("action");
            string groupId = Fetch.getpost("GroupID");
            if (fun.pnumeric(groupId))
            {
                if (action.Equals("save"))
                {
                    string fileUrl = Fetch.getpost("FileUrl");
                    bool isCover = Fetch.getpost("IsCover").Equals("1");
                    if (fileUrl.Length > 0)
                    {
                        string realPath = Management.RealDirectory(fileUrl);
                        if (!IsInsideSite(realPath))
                        {
                            WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                            Response.End();
                            return;
                        }
                        string content = Base.IO.File.ReadFile(realPath);
                        // An empty file ends the request without any alert.
                        if (content.Length > 0)
                        {
                            Web.UI.Admin.System.Custom_Item.Import(groupId, fileUrl, isCover);
                            WindowsReturn.WindowsReturnAlert(true, "选项导入成功。");
                            Response.Write(GridReload.flexReload("flex1", true));
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：导入文件必须填写。");
                    }
                    Response.End();
                    return;
                }
                  
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }

        /// <summary>
        /// Both paths go through GetFullPath, so ".." segments are resolved before comparing, and
        /// case is ignored. The trailing separator stops a sibling folder that shares the prefix
        /// from matching: with root "C:\site\", the path "C:\site2\a.txt" is rejected.
        /// </summary>
        private bool IsInsideSite(string path)
        {
            string root = System.IO.Path.GetFullPath(Request.PhysicalApplicationPath);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string full = System.IO.Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
