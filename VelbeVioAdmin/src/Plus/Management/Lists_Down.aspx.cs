/*
 * Downloads and installs or upgrades plugins from the remote plugin service. ID holds
 * "|"-separated entries of the form "pluginId,path,version", and entries with fewer than three
 * parts are skipped. A plugin already installed at the same or a higher version is not downloaded.
 * Otherwise the zip is fetched to a new upload path and passed to Management.Install. Only the
 * last entry's outcome produces an alert or grid reload, so the results of earlier entries are not
 * shown.
 */
using System;

using Base.Fun;
using Base.UpFiles;
using Base.Page;
using Base.Network;
using Base.Xml;
using Base.IO;

using VelbeVio.Window;
using VelbeVio.Window.List.Grid;

using Web.UI.Admin.Manager;

namespace VelbeVio.Admin.Plus.Management
{
    public class Lists_Down : Web.UI.Permissions
    {
		protected void Page_Load(object sender, EventArgs e)
		{
			string id=Fetch.getpost("ID");
			if(!string.IsNullOrEmpty(id))
			{
                // Example: "12,forms,2.0|15,poll,1.1" gives two entries; comparing the loop index
                // with the entry count marks which entry is the last.
                string[] plust = id.Split('|');
                for (int i = 0; i < plust.Length; i++)
                {
                    string[] strCount = plust[i].Split(',');
                    if (strCount.Length>=3)
                    {
                        // id is reused to hold the current entry's plugin ID.
                        id = strCount[0];
                        bool Isdown =true;
                        bool IsModi = false;

                        string path = strCount[1];
                        string version = strCount[2];

                        Web.UI.Admin.Plus.Management plus = new Web.UI.Admin.Plus.Management();
                        Web.BLL.Admin.Plus.Management pmbll = new Web.BLL.Admin.Plus.Management();
                        Web.Model.Admin.Plus.Management pmmodel = new Web.Model.Admin.Plus.Management();
                        pmmodel.PlusID = id;
                        // The model is passed by ref, and its ID is then used to load the stored
                        // record. A match marks this entry as an upgrade.
                        if (pmbll.isexist(ref pmmodel))
                        {
                            IsModi = true;
                            pmmodel = pmbll.View(pmmodel.ID);
                            if (pmmodel!=null)
                            {
                                // Versions are compared as doubles. Example: installed "2.0"
                                // against offered "1.5" skips the download, while offered "2.1"
                                // proceeds.
                                if (double.Parse(pmmodel.Version) >= double.Parse(version)) Isdown = false;
                            }
                        }
                        if (Isdown)
                        {
                            // The entry's path is relative to the plugin service's base address.
                            path = "https://plugins.example/cms/" + path;

                            string Mylocation = Base.Fun.Management.RealDirectory();
                            Web.Model.Admin.System.SiteInfo sic = new Web.UI.Admin.System.SiteInfo().GetInfo();

                            // FileUploadPath returns a relative zip path under the site's upload
                            // folder. Its directory is created under the real directory before the
                            // download writes there.
                            string FilePath = Base.UpFiles.UpFiles.FileUploadPath(sic.UpFilePath, "zip");

                            Dir.CheckDir(Dir.ReMoveFileName(Mylocation + FilePath));
                            Down.Download(path, "", Mylocation + FilePath);
                            pmmodel.Path = "";
                            string reee = "";
                            // Download success is judged only by whether the file exists
                            // afterwards.
                            if (File.isexist(Mylocation+FilePath))
                            {
                                // Install receives the relative path, and reee collects any error
                                // text it reports.
                                if (plus.Install(FilePath, ref reee))
                                {

                                    // For a fresh install the left navigation is also reloaded so
                                    // the new plugin's menu appears. An upgrade only alerts and
                                    // reloads the grid.
                                    if ((i + 1).Equals(plust.Length))
                                    {
                                        if (IsModi)
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, "插件升级成功。");
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(true, "插件安装成功。");
                                            Response.Write("<script type=\"text/javascript\">AjaxFun(\"Left.aspx\", \"id=" + MenuClass.GetPlusID() + "\", \"\", \".l_nav\");</script>");
                                        }
                                        Response.Write(GridReload.flexReload("flex1", true));
                                    }
                                }
                                else
                                {
                                    if ((i + 1).Equals(plust.Length))
                                    {

                                        // Install's own message takes precedence over the generic
                                        // install or upgrade failure text.
                                        if (string.IsNullOrEmpty(reee))
                                        {
                                            if (IsModi)
                                            {
                                                WindowsReturn.WindowsReturnAlert("插件升级失败。");
                                            }
                                            else
                                            {
                                                WindowsReturn.WindowsReturnAlert("插件安装失败。");
                                            }
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(reee);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if ((i + 1).Equals(plust.Length))
                                {
                                    WindowsReturn.WindowsReturnAlert("插件下载失败。");
                                }
                            }
                        }
                        else
                        {
                            if ((i + 1).Equals(plust.Length))
                            {
                                WindowsReturn.WindowsReturnAlert("插件存在并已是最新。");
                            }
                        }
                    }
                }
			}
			else
			{
				WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
			}
			Response.End();
		}

    }
}
