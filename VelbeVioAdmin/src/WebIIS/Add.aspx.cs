/*
 * Adds a bound site, meaning a web name, a domain, a directory and optional FTP settings. A save
 * validates the three required fields and normalizes both paths. It then rejects duplicates and,
 * when FTP IP, user and password are all given, probes the FTP account with a test upload and a
 * test directory. When IIS site creation is enabled, it also requires that no IIS site on this
 * host has the same name. Only then is the record stored and the grid reloaded. Without action
 * "save", the page only checks that IIS access is configured when creation is enabled.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;
using Base.Fun;
using Base.IIS;
using System.IO;
using Base.Ftp;
using Base;
using System.Web.Caching;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin.WebIIS;
using Web.UI;
using Base.Error;
using DoMainModel = Web.Model.Admin.WebIIS.DoMain;
using SetupModel = Web.Model.Admin.WebIIS.Setup;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Add : Permissions
    {
        /// <summary>
        /// Only action "save" runs the add. Any other value only checks the IIS setup before the
        /// form is shown.
        /// </summary>
        protected string action = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                // Web name, domain and path are checked in that order. The first empty one gets an
                // alert naming its form field, and the request then reaches the Response.End after
                // this block.
                string webname = fun.NoSql(Fetch.post("webname"));  //绑定网站名称
                if (webname.Length > 0)
                {
                    string domainname = fun.NoSql(Fetch.post("domainname"));  //绑定域名
                    if (domainname.Length > 0)
                    {
                        string Path = fun.NoSql(Fetch.post("Path"));  //绑定目录
                        if (Path.Length > 0)
                        {
                            /*FTP声明部分*/
                            string FtpIP = fun.NoCon(Fetch.post("FtpIP"));
                            string FtpUName = fun.NoCon(Fetch.post("FtpUName"));
                            string FtpUPass = fun.NoCon(Fetch.post("FtpUPass"));
                            string FtpPort = fun.NoCon(Fetch.post("FtpPort"));   //FTP端口
                            // When fun.pnumeric rejects the port, 21 is used. int.Parse below
                            // therefore receives either the accepted value or 21.
                            if (!fun.pnumeric(FtpPort))
                            {
                                FtpPort = "21";
                            }
                            string FtpPassive = fun.NoCon(Fetch.post("FtpPassive"));  //如果是条件被动模式
                            string FtpPath = fun.NoCon(Fetch.post("FtpPath"));   //声明FTP路径
                            string DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile"));  //删除原始上传文件
                            /*FTP声明部分*/
                            Path = Path.Replace("\\", "/").Replace("//", "/");
                            if (!Path.StartsWith("/"))
                            {
                                Path = "/" + Path;
                            }
                            if (!Path.EndsWith("/"))
                            {
                                Path = Path + "/";
                            }

                            FtpPath=FtpPath.Replace("\\","/").Replace("//","/");
                            if (!FtpPath.StartsWith("/"))
                            {
                                FtpPath = "/" + FtpPath;
                            }
                            if (!FtpPath.EndsWith("/"))
                            {
                                FtpPath = FtpPath + "/";
                            }

                            //处理域名
                            string[] domains = System.Text.RegularExpressions.Regex.Split(domainname, "://");
                            if (domains.Length > 1)
                            {
                                domainname = domains[1];
                            }
                            DoMain DoMainc = new DoMain();
                            DoMainModel dmd = new DoMainModel();
                            dmd.WebName = webname;
                            dmd.DoMainName = domainname;
                            dmd.Path = Path;
                            dmd.FtpIP = FtpIP;
                            dmd.FtpUName = FtpUName;
                            dmd.FtpUPass = FtpUPass;
                            dmd.FtpPort = FtpPort;
                            dmd.FtpPassive = FtpPassive;
                            dmd.FtpPath = FtpPath;
                            dmd.DelSourceFile = DelSourceFile;
                            // The alert reports that AddTrue returns true when an entry with the
                            // same directory, name or domain exists. The request then ends before
                            // any FTP or IIS work.
                            if (DoMainc.AddTrue(dmd))
                            {
                                WindowsReturn.WindowsReturnAlert(false, "存在相同项，请检查目录、名称、域名。");
                                Response.End();
                            }
                            else
                            {
                                string error = "";
                                // The FTP probe runs only when IP, user name and password are all
                                // non-empty. Otherwise error stays empty and the add goes on.
                                if (!string.IsNullOrEmpty(FtpIP) && !string.IsNullOrEmpty(FtpUName) && !string.IsNullOrEmpty(FtpUPass))
                                {
                                    // ScriptTimeout is in seconds, so 90000 is 25 hours.
                                    Server.ScriptTimeout = 90000;   //超时限制
                                    // The last argument is true only when FtpPassive is "0".
                                    FTP expFTP = new FTP(FtpIP, FtpUName, FtpUPass, int.Parse(FtpPort), FtpPassive.Equals("0")?true:false);
                                    //上传Banner.aspx 401没权限可能返回错误的 试试写入SyCmsAutoCreateDir目录
                                    if (!expFTP.Upload("", Management.RealManagementDirectory() + "Banner.aspx"))
                                    {
                                        error = expFTP.StrErrormessage;
                                    }
                                    else
                                    {
                                        //先上传，然后在再删除
                                        expFTP.DeleteFileName("", "Banner.aspx");
                                    }
                                    // The directory test runs only after a good upload.
                                    // VelbeVioAutoCreateDir is created and then removed, and a
                                    // failure to create it becomes the error.
                                    if (string.IsNullOrEmpty(error))
                                    {
                                        //尝试建立同步目录
                                        if (!expFTP.MakeDir("VelbeVioAutoCreateDir"))
                                        {
                                            error = expFTP.StrErrormessage;
                                        }
                                        else
                                        {
                                            expFTP.delDir("VelbeVioAutoCreateDir");    //删除建立的目录
                                        }
                                    }
                                    expFTP = null;
                                }
                                if (!string.IsNullOrEmpty(error))
                                {
                                    // Any FTP error is shown and the request ends without saving.
                                    WindowsReturn.WindowsReturnAlert(false, error, true);
                                    Response.End();
                                }
                                else
                                {
                                    Setup SetupClass = new Setup();
                                    SetupModel Smd = SetupClass.view();
                                    bool Istrue = false; //步往下执行
                                    // With IsCreate "1", the stored IIS credentials open a session
                                    // and the add goes on only if GetWebSiteNum returns empty for
                                    // the web name on this host. A failed login or an existing
                                    // name leaves Istrue false, so only an alert is written.
                                    if (Smd.IsCreate.Equals("1"))
                                    {
                                        imp Web = new imp(Smd.UserName, Smd.UserPassWord, Smd.DoMain);
                                        if (Web.beginIMP())
                                        {
                                            string Num = getiisinfo.GetWebSiteNum(fun.FNoSql(webname), fun.GetHostIp());   //绑定网站名称
                                            if (Num != string.Empty)
                                            {
                                                WindowsReturn.WindowsReturnAlert(false, "错误：站点名称已经存在。");
                                            }
                                            else
                                            {
                                                Istrue = true;
                                            }
                                            // endIMP is called only after a successful beginIMP.
                                            Web.endIMP();
                                        }
                                        else
                                        {

                                            WindowsReturn.WindowsReturnAlert(false, "错误：管理员登录失败，请检查。");
                                        }
                                    }
                                    else
                                    {
                                        Istrue = true; //直接往下执行
                                    }
                                    if (Istrue)
                                    {
                                        // dmd is passed by ref, and its ID is then handed to
                                        // flexReload so grid flex1 shows the new row.
                                        if (DoMainc.Add(ref dmd))
                                        {
                                            Response.Write("['1','成功：添加成功']" + "<script type=\"text/javascript\">$('#flex1').flexReload(null,'" + dmd.ID + "');</script>");
                                        }
                                        else
                                        {
                                            WindowsReturn.WindowsReturnAlert(false, "错误：添加过程中出现错误。");
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：路径必须填写。", "Path");
                        }
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：绑定域名必须填写。", "DomainName");
                    }
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：网站名称没有填写。", "webname");
                }
                // Every save path ends here, so none of them renders the page markup.
                Response.End();
            }
            else
            {
                //验证IIS权限是否已经配置
                Setup SetupClass = new Setup();
                SetupModel Smd = SetupClass.view();
                if (Smd.IsCreate.Equals("1"))
                {
                    // When IIS creation is on but the user name, password or domain is empty, an
                    // alert replaces the form and the request ends.
                    if (Smd.UserName.Length == 0 || Smd.UserPassWord.Length == 0 || Smd.DoMain.Length == 0)
                    {
                        WindowsReturn.WindowsReturnAlert(false, "错误：还没有配置权限。");
                        Response.End();
                    }
                }

            }
        }
    }
}
