/*
 * Edits a bound site entry. When IIS site creation is enabled, a save first checks that the stored
 * site name still exists in IIS and that a new name is not taken. It then probes the FTP account
 * with a test upload and a test directory if IP, user and password are given. Only if both pass
 * does it push a rename or domain change to IIS, move category and special entries to a changed
 * domain, and store the new values. A request without action "save" fills the form fields from the
 * stored record.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using VelbeVio.Window;
using VelbeVio.Window.List.Grid;
using Web.UI.Admin;
using Web.UI.Admin.WebIIS;
using Base.Fun;
using Base.IIS;
using Base;
using Base.Ftp;
using System.Web.Caching;
using System.IO;
using Web.UI;
using DoMainModel = Web.Model.Admin.WebIIS.DoMain;
using SetupModel = Web.Model.Admin.WebIIS.Setup;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Modi : Permissions
    {
        /// <summary>
        /// These fields hold the values shown in the edit form. A GET fills them from the stored
        /// record and a save fills them from the post.
        /// </summary>
        protected string WebName = "";
		protected string DoMainName = "";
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
            id = Fetch.getpost("id");
            action = Fetch.getpost("action");
            // An id that fails fun.pnumeric gets an error alert and the request ends.
            if (fun.pnumeric(id))
            {
                if (action.Equals("save"))
                {
                    bool Istrue = false;
                    //先判断，iis里这个网站是否存在,如存在,其他站点是否绑定同样的网站名称
                    Setup SetupClass = new Setup();
                    SetupModel Smd=SetupClass.view();
                    DoMain DoMainc = new DoMain();
                    DoMainModel DoM = DoMainc.view(id);
                    // A missing record writes an alert and Response.End stops the request, so DoM
                    // is not null below.
                    if (DoM == null)
                    {
                        WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                        Response.End();
                    }
                    WebName = fun.NoSql(Fetch.post("webname"));  //绑定网站名称
                    // With IsCreate "1", the current name must still exist in IIS on this host. A
                    // changed name must also not exist yet, while an unchanged name needs only the
                    // first check. Any failure leaves Istrue false, so only the alert is written
                    // before the Response.End below.
                    if (Smd.IsCreate.Equals("1"))
                    {
                        imp Web = new imp(Smd.UserName, Smd.UserPassWord, Smd.DoMain);
                        if (Web.beginIMP())
                        {
                            try
                            {
                            string Num = getiisinfo.GetWebSiteNum(fun.FNoSql(DoM.WebName), fun.GetHostIp());   //绑定网站名称
                            if (Num==string.Empty)
                            {
                                WindowsReturn.WindowsReturnAlert("错误，未检测到站点信息。");
                            }
                            else 
                            {
                                if(!WebName.Equals(DoM.WebName))
                                {
                                   Num = getiisinfo.GetWebSiteNum(fun.FNoSql(WebName), fun.GetHostIp());   //绑定网站名称
                                   if (Num!=string.Empty)
                                   {
                                       WindowsReturn.WindowsReturnAlert("错误，站点名称已经存在。");
                                   }
                                   else
                                   {
                                       Istrue = true;
                                   }
                                }
                                else
                                {
                                    Istrue = true;
                                }
                            }
                            }
                            finally
                            {
                                // endIMP runs in finally, so the session is closed even if a
                                // lookup throws.
                                Web.endIMP();
                            }
                        }
                        else
                        {
                            WindowsReturn.WindowsReturnAlert("错误：管理员登录失败，请检查。");
                        }
                    }
                    else
                    {
                        Istrue = true;
                    }
                    // Nothing is saved unless the IIS check passed or IIS creation is off.
                    if (Istrue)
                    {
                        /*FTP声明部分*/
                        FtpIP = fun.NoCon(Fetch.post("FtpIP"));
                        FtpUName = fun.NoCon(Fetch.post("FtpUName"));
                        FtpUPass = fun.NoCon(Fetch.post("FtpUPass"));
                        FtpPort = fun.NoCon(Fetch.post("FtpPort"));   //FTP端口
                        // A port that fun.pnumeric rejects becomes 21, so int.Parse below gets the
                        // accepted value or 21.
                        if (!fun.pnumeric(FtpPort))
                        {
                            FtpPort = "21";
                        }
                        FtpPassive = fun.NoCon(Fetch.post("FtpPassive"));  //如果是条件被动模式
                        FtpPath = fun.NoCon(Fetch.post("FtpPath"));   //声明FTP路径
                        // Normalized as on the add page, so "ftp\dir" becomes "/ftp/dir/".
                        FtpPath = FtpPath.Replace("\\","/").Replace("//","/");
                        if (!FtpPath.StartsWith("/"))
                        {
                            FtpPath = "/" + FtpPath;
                        }
                        if (!FtpPath.EndsWith("/"))
                        {
                            FtpPath = FtpPath + "/";
                        }
                        DelSourceFile = fun.IsZero(Fetch.post("DelSourceFile"));  //删除原始上传文件
                        /*FTP声明部分*/
                        string error = "";
                        if (!string.IsNullOrEmpty(FtpIP) && !string.IsNullOrEmpty(FtpUName) && !string.IsNullOrEmpty(FtpUPass))
                        {
                            Server.ScriptTimeout = 90000;   //超时限制
                            FTP expFTP = new FTP(FtpIP, FtpUName, FtpUPass, int.Parse(FtpPort), FtpPassive.Equals("0") ? true : false);
                            //上传Banner.aspx 401没权限可能返回错误的 试试写入SyCmsAutoCreateDir目录
                            if (!expFTP.Upload("", Management.RealManagementDirectory() + "Banner.aspx"))
                            {
                                expFTP.DeleteFileName("", "Banner.aspx");
                                error = expFTP.StrErrormessage;
                            }
                            else
                            {
                                //先上传，然后在再删除
                                expFTP.DeleteFileName("", "Banner.aspx");
                            }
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
                            // The error is shown with a hint and the request ends without any
                            // change to IIS or the record.
                            WindowsReturn.WindowsReturnAlert(false, error+"<br/>请检查输入的信息是否正确或服务器是否可以外链FTP（防火墙等）", true);
                            Response.End();
                        }
                        else
                        {
                            DoMainName = fun.NoSql(Fetch.post("domainname"));  //绑定域名
                            // The web name is compared case-sensitively here, so a change in
                            // letter case alone counts as a change.
                            if (!WebName.Equals(DoM.WebName) || !DoMainName.Equals(DoM.DoMainName))
                            {
                                if (Smd.IsCreate.Equals("1"))
                                {
                                    imp Web = new imp(Smd.UserName, Smd.UserPassWord, Smd.DoMain);   //先修改IIS参数
                                    try
                                    {
                                    if (Web.beginIMP())
                                    {
                                        // webdomain receives the host IP, the old and new site
                                        // names, the domain and Smd.PostValue. It runs only after
                                        // a successful beginIMP, while endIMP runs in finally
                                        // either way.
                                        getiisinfo.webdomain(fun.GetHostIp(),fun.FNoSql(DoM.WebName), fun.FNoSql(WebName),DoMainName,Smd.PostValue);
                                    }
                                    }
                                    finally
                                    {
                                        Web.endIMP();
                                    }
                                }
                                // The domain is compared case-insensitively, so a change in letter
                                // case alone skips this rewrite. Otherwise category and special
                                // entries matched by " DoMainID=<id>" move from the old domain to
                                // the new one, with the same id and path. 9000000 seconds is 2500
                                // hours.
                                if (!DoMainName.ToLower().Equals(DoM.DoMainName.ToLower()))
                                {
                                    Server.ScriptTimeout = 9000000;   //超时限制
                                    //清理对照表HTML，重新生成
                                    Web.UI.Admin.Category.ModiyDoMain(" DoMainID="+id,DoM.ID,DoM.DoMainName, DoM.Path, DoM.ID,DoMainName, DoM.Path);
                                    Web.UI.Admin.Special.ModiyDoMain(" DoMainID=" + id, DoM.ID, DoM.DoMainName, DoM.Path, DoM.ID, DoMainName, DoM.Path);
                                }
                                // The success alert is written before the record is saved below.
                                WindowsReturn.WindowsReturnAlert(true, "站点信息修改成功，如栏目绑定此域名，请生成栏目及内容。");
                            }
                            else
                            {
                                WindowsReturn.WindowsReturnAlert(true, "站点信息修改成功。");
                            }
                            // Path is not taken from the post, so the stored path is kept. The
                            // record is updated only after the IIS change and the domain rewrite.
                            DoM.DoMainName = DoMainName;
                            DoM.WebName = WebName;
                            DoM.FtpIP = FtpIP;
                            DoM.FtpUName = FtpUName;
                            DoM.FtpUPass = FtpUPass;
                            DoM.FtpPort = FtpPort;
                            DoM.FtpPassive = FtpPassive;
                            DoM.FtpPath = FtpPath;
                            DoM.DelSourceFile = DelSourceFile;
                            DoMainc.Modiy(DoM);
                            // flexReload refreshes grid flex1 at the row for id.
                            Response.Write(GridReload.flexReload("flex1", id, true));
                        }
                    }
                    // Every save path ends here, so the form markup is not rendered.
                    Response.End();
                }
                else
                {
                    // A GET loads the record into the fields for the form, with port 21 when the
                    // stored port fails fun.pnumeric. A missing record ends the request with an
                    // alert.
                    DoMain dom = new DoMain();
                    DoMainModel dm = dom.view(id);
                    if (dm != null)
                    {
                        WebName = dm.WebName;
                        DoMainName = dm.DoMainName;
                        FtpIP = dm.FtpIP;
                        FtpUName = dm.FtpUName;
                        FtpUPass = dm.FtpUPass;
                        FtpPort = dm.FtpPort;
                        if (!fun.pnumeric(FtpPort))
                        {
                            FtpPort = "21";
                        }
                        FtpPassive = dm.FtpPassive;
                        FtpPath = dm.FtpPath;
                        DelSourceFile = dm.DelSourceFile;
                    }
                    else
                    {
                        WindowsReturn.WindowsReturnAlert("错误：未找到相关信息。");
                        Response.End();
                    }
                }
            }
            else
            {
                WindowsReturn.WindowsReturnAlert("错误：参数传递错误。");
                Response.End();
            }
        }
    }
}
