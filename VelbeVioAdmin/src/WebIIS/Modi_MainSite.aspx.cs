/*
 * Admin page for the FTP settings of one site record, picked by the posted id. Without action=save
 * it loads the record into protected fields for the form. With action=save it reads the posted FTP
 * values and normalises port and path. When host, user and password are all given, it tests the
 * connection by uploading and deleting a file and by creating and removing a folder. The record is
 * updated only when those tests report no error. Every branch that answers directly ends the
 * response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using VelbeVio.Window.List.Grid;
using VelbeVio.Window.Form.Text;
using VelbeVio.Window.Form.Combo;
using VelbeVio.Window.Form.Radio;
using Base.Fun;
using VelbeVio.Window;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Modi_MainSite : Web.UI.Permissions
    {
        /// <summary>
        /// Protected so the page markup can print them into the form after Page_Load has filled
        /// them.
        /// </summary>
        protected string WebName = "";
        protected string DoMainName = "";
        protected string WebPath = "";
        protected string action = "";
        protected string id = "";
        protected string FtpIP = "";
        protected string FtpUName = "";
        protected string FtpUPass = "";
        protected string FtpPort = "";
        protected string FtpPassive = "";
        protected string FtpPath = "";
        protected string DelSourceFile = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            //获取传入值
            id = Fetch.getpost("id");
            action = Fetch.getpost("action");
            // Only an id that passes fun.pnumeric reaches either branch; anything else gets the
            // parameter error at the end.
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    Web.UI.Admin.WebIIS.DoMain view = new Web.UI.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain view_objs = view.view(id);
                    // The record is loaded before any posted value is read, so a save for an
                    // unknown id stops here and no FTP test is run.
                    if (view_objs == null)
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                        Response.End();
                        return;
                    }
                    FtpIP = fun.NoCon(Fetch.post("FtpIP"));
                    FtpUName = fun.NoCon(Fetch.post("FtpUName"));
                    FtpUPass = fun.NoCon(Fetch.post("FtpUPass"));
                    FtpPort = fun.NoCon(Fetch.post("FtpPort"));
                    // A port that fails fun.pnumeric, empty included, falls back to "21" before it
                    // is handed to int.Parse below.
                    if (!fun.pnumeric(FtpPort)) { FtpPort = "21"; }
                    FtpPassive = fun.NoCon(Fetch.post("FtpPassive"));
                    FtpPath = fun.NoCon(Fetch.post("FtpPath"));//网站FTP路径
                    // Backslashes become slashes and one pass collapses doubled slashes, so
                    // "wwwroot\\site" becomes "wwwroot/site" and then, after the checks below,
                    // "/wwwroot/site/"; an empty path ends up as "/".
                    FtpPath = FtpPath.Replace("\\", "/").Replace("//", "/");
                    if (!FtpPath.StartsWith("/")) { FtpPath = "/" + FtpPath; }
                    if (!FtpPath.EndsWith("/")) { FtpPath = FtpPath + "/"; }
                    DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile"));
                    string szErrorMessage = "";
                    // If host, user or password is empty, no test runs, szErrorMessage stays empty
                    // and the values are saved unchecked.
                    if (!string.IsNullOrEmpty(FtpIP) && !string.IsNullOrEmpty(FtpUName) && !string.IsNullOrEmpty(FtpUPass))
                    {
                        // ScriptTimeout is in seconds; it is raised so slow FTP round-trips do not
                        // cut the request short.
                        Server.ScriptTimeout = 90000;//设置超时值
                        // The fifth argument is true only when the posted FtpPassive is exactly
                        // "0".
                        Base.Ftp.FTP myFtp = new Base.Ftp.FTP(FtpIP, FtpUName, FtpUPass, int.Parse(FtpPort), (FtpPassive == "0" ? true : false));
                        //测试上传
                        if (!myFtp.Upload("", Base.Fun.Management.RealManagementDirectory() + "Banner.aspx"))
                        {
                            myFtp.DeleteFileName("", "Banner.aspx");//上传不成功，删除写入的文件
                            szErrorMessage = myFtp.StrErrormessage;
                        }
                        else
                        {
                            myFtp.DeleteFileName("", "Banner.aspx");//上传成功，删除写入的文件  
                        }
                        // The folder test runs only if the upload test left no error message, so
                        // at most one error text is reported.
                        if (string.IsNullOrEmpty(szErrorMessage))
                        {
                            if (!myFtp.MakeDir("VelbeVioAutoCreateDir"))
                            {
                                szErrorMessage = myFtp.StrErrormessage;
                            }
                            else
                            {
                                myFtp.delDir("VelbeVioAutoCreateDir");
                            }
                        }
                        myFtp = null;
                    }
                    // On any test error the record is left unchanged and the alert carries the FTP
                    // library's message.
                    if (!string.IsNullOrEmpty(szErrorMessage))
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(false, szErrorMessage + "<br/>请检查输入的信息是否正确或服务器是否可以外链FTP（防火墙等）", true);
                        Response.End();
                        return;
                    }
                    else
                    {
                        // Posted values are copied onto the loaded record, so fields not set here
                        // keep their stored values; IsDoMain is always set to "1" on save.
                        view_objs.FtpIP = FtpIP;
                        view_objs.FtpUName = FtpUName;
                        view_objs.FtpUPass = FtpUPass;
                        view_objs.FtpPort = FtpPort;
                        view_objs.FtpPassive = FtpPassive;
                        view_objs.FtpPath = FtpPath;
                        view_objs.DelSourceFile = DelSourceFile;
                        view_objs.IsDoMain = "1";
                        view.Modiy(view_objs);
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert(true, "成功：修改成功。");
                        // The script from GridReload.flexReload refreshes the grid "flex1" for
                        // this id after the success alert.
                        Response.Write(GridReload.flexReload("flex1", id, true));//自动刷新
                    }
                    // Ending here keeps the page markup from being rendered after the alert and
                    // script output.
                    Response.End();
                }
                else
                {
                    // Display branch: the stored record fills the form fields; a stored port that
                    // fails fun.pnumeric is shown as "21".
                    Web.UI.Admin.WebIIS.DoMain view = new Web.UI.Admin.WebIIS.DoMain();
                    Web.Model.Admin.WebIIS.DoMain view_objs = view.view(id);
                    if (view_objs != null)
                    {
                        WebName = view_objs.WebName;
                        DoMainName = view_objs.DoMainName;
                        WebPath = view_objs.Path;
                        FtpIP = view_objs.FtpIP;
                        FtpUName = view_objs.FtpUName;
                        FtpUPass = view_objs.FtpUPass;
                        FtpPort = view_objs.FtpPort;
                        if (!fun.pnumeric(FtpPort)) { FtpPort = "21"; }
                        FtpPassive = view_objs.FtpPassive;
                        FtpPath = view_objs.FtpPath;
                        DelSourceFile = view_objs.DelSourceFile;
                    }
                    else
                    {
                        VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                        Response.End();
                        return;
                    }
                }
            }
            else
            {
                VelbeVio.Window.WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
                return;
            }
        }
    }
}
