/*
 * Handles the save action of a form that registers a main-site domain binding with optional FTP
 * sync settings. The posted fields are read, and the site path and FTP path are normalized to
 * start and end with "/". A DoMainModel is then built and flagged as enabled and as the main site.
 * It is rejected when DoMain.AddTrue reports a match. Otherwise, if FTP IP, user and password are
 * all given, the FTP account is tested by uploading and deleting a file and then creating and
 * removing a directory, and the record is stored with DoMain.Add and the grid reloaded only when
 * that test left no error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.WebIIS;
using Web.UI;
using Base.Fun;
using Base.Ftp;
using DoMainModel = Web.Model.Admin.WebIIS.DoMain;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Add_MainSite : Permissions
    {
        protected string action = "";
        /// <summary>
        /// Nothing happens here unless the action parameter is "save"; any other request renders
        /// the page markup normally.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                string DomainName = fun.NoSql(Fetch.post("domainname"));  //绑定域名
                string Path = fun.NoSql(Fetch.post("Path"));  //绑定目录
                // WebName is built from the path before normalization, so it shows the value as
                // posted after NoSql.
                string WebName = "目录FTP：" + Path;
                /*FTP声明部分*/
                string FtpIP = fun.NoCon(Fetch.post("FtpIP"));
                string FtpUName = fun.NoCon(Fetch.post("FtpUName"));
                string FtpUPass = fun.NoCon(Fetch.post("FtpUPass"));
                string FtpPort = fun.NoCon(Fetch.post("FtpPort"));   //FTP端口
                // A missing or non-numeric port falls back to 21, so the int.Parse in the FTP
                // constructor call below receives numeric text.
                if (!fun.pnumeric(FtpPort))
                {
                    FtpPort = "21";
                }
                string FtpPassive = fun.NoCon(Fetch.post("FtpPassive"));  //如果是条件被动模式
                string FtpPath = fun.NoCon(Fetch.post("FtpPath"));   //声明FTP路径
                string DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile"));  //删除原始上传文件
                /*FTP声明部分*/
                if (Path.Length > 0)
                {
                    // Backslashes become slashes and doubled slashes are reduced, then a leading
                    // and a trailing slash are added; e.g. "site\web" becomes "/site/web/", while
                    // "/" stays "/".
                    Path = Path.Replace("\\", "/").Replace("//", "/");
                    if (!Path.StartsWith("/"))
                    {
                        Path = "/" + Path;
                    }
                    if (!Path.EndsWith("/"))
                    {
                        Path = Path + "/";
                    }
                   
                    // FtpPath gets the same treatment; an empty FtpPath ends up as "/".
                    FtpPath = FtpPath.Replace("\\", "/").Replace("//", "/");
                    if (!FtpPath.StartsWith("/"))
                    {
                        FtpPath = "/" + FtpPath;
                    }
                    if (!FtpPath.EndsWith("/"))
                    {
                        FtpPath = FtpPath + "/";
                    }
                    DoMain DoMainc = new DoMain();
                    DoMainModel dmd = new DoMainModel();
                    dmd.WebName = WebName;
                    dmd.DoMainName = DomainName;
                    // Status "1" stores the binding as enabled, and IsDoMain "1" below marks it as
                    // the main site.
                    dmd.Status = "1";   //默认为启用
                    dmd.Path = Path;
                    dmd.FtpIP = FtpIP;
                    dmd.FtpUName = FtpUName;
                    dmd.FtpUPass = FtpUPass;
                    dmd.FtpPort = FtpPort;
                    dmd.FtpPassive = FtpPassive;
                    dmd.FtpPath = FtpPath;
                    dmd.IsDoMain = "1";  //主站标记
                    dmd.DelSourceFile = DelSourceFile;
                    // A true result is treated as an existing matching entry: an alert is written
                    // and the response ends before any FTP test or insert.
                    if (DoMainc.AddTrue(dmd))
                    {
                        WindowsReturn.WindowsReturnAlert(false, "存在相同项，请检查目录。");
                        Response.End();
                    }
                    else
                    {
                        string error = "";
                        // Raises the script timeout, in seconds, before the FTP round trips below.
                        Server.ScriptTimeout = 90000;   //超时限制
                        // The FTP test runs only when IP, user name and password are all
                        // non-empty; otherwise error stays empty and the record is added with no
                        // connection test.
                        if (!string.IsNullOrEmpty(FtpIP) && !string.IsNullOrEmpty(FtpUName) && !string.IsNullOrEmpty(FtpUPass))
                        {
                            // The last argument is true only when FtpPassive is "0"; any other
                            // value, including empty, gives false.
                            FTP expFTP = new FTP(FtpIP, FtpUName, FtpUPass, int.Parse(FtpPort), FtpPassive.Equals("0") ? true : false);
                            //上传Banner.aspx 401没权限可能返回错误的 试试写入SyCmsAutoCreateDir目录
                            if (!expFTP.Upload("", Management.RealManagementDirectory() + "Banner.aspx"))
                            {
                                // A failed upload keeps the FTP error message; after a successful
                                // upload the file is deleted again from the FTP root.
                                error = expFTP.StrErrormessage;
                            }
                            else
                            {
                                //先上传，然后在再删除
                                expFTP.DeleteFileName("", "Banner.aspx");
                            }
                            // The directory test runs only after a successful upload, so the first
                            // failure is the one reported.
                            if (string.IsNullOrEmpty(error))
                            {
                                //尝试建立同步目录
                                if (!expFTP.MakeDir("VelbeVioAutoCreateDir"))
                                {
                                    error = expFTP.StrErrormessage;
                                }
                                else
                                {
                                    // The test directory is removed once it is shown that it can
                                    // be created.
                                    expFTP.delDir("VelbeVioAutoCreateDir");    //删除建立的目录
                                }
                            }
                            expFTP = null;
                        }
                        // Any recorded FTP error stops the save before DoMain.Add, so no record is
                        // stored for a site whose FTP test failed.
                        if (!string.IsNullOrEmpty(error))
                        {
                            WindowsReturn.WindowsReturnAlert(false, error, true);
                            Response.End();
                        }
                        else if (DoMainc.Add(ref dmd))
                        {
                            // A root path gets a different success message, noting that the admin
                            // directory is synced as well.
                            if (Path.Equals("/"))
                            {
                                WindowsReturn.WindowsReturnAlert(true, "成功：添加成功；因为是主站目录，后台目录也同步了，如FTP不需要请手动删除掉。", true);
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(true, "成功：添加成功。");
                            }
                            // dmd is passed to Add by ref, and its ID afterwards is sent to the
                            // reload script for the "flex1" grid.
                            Response.Write(GridReload.flexReload("flex1", dmd.ID, true));
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert(false, "错误：添加过程中出现错误。");
                        }
                    }
                }
                else
                {
                    // An empty path only writes an alert that points at the Path field.
                    WindowsReturn.WindowsReturnAlert("错误：路径必须填写。", "Path");
                }
                // Every save request ends here, whichever branch ran, so no page markup follows
                // the script output.
                Response.End();
            }
        }
    }
}
