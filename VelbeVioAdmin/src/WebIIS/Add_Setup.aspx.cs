/*
 * Saves or shows the IIS admin setup: domain, administrator name and password, a create flag and a
 * port value. On save with IsCreate "1", each required field is checked in turn, and the first
 * missing one writes an alert and ends the response. Next, imp logs in with those credentials, and
 * on IIS below version 7 the request host is passed to getiisinfo.SetWebSiteDhtml with "localhost"
 * before endIMP. The values are then stored through Setup.Add whatever IsCreate is. On other
 * requests the stored Setup view fills the protected fields that the markup shows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Base.Fun;
using Base.IIS;
using VelbeVio.Window;
using Web.UI.Admin.WebIIS;
using Web.UI;
using Base.Error;
using SetupModel = Web.Model.Admin.WebIIS.Setup;

namespace VelbeVio.Admin.WebIIS
{
    public partial class Add_Setup : Permissions
    {
        protected string action = "";
        protected string username = "";
        protected string domain = "";
        protected string userpass = "";
        protected string IsCreate = "0";
        /// <summary>
        /// These defaults stand when a request has neither saved nor loaded values; PostValue
        /// starts as "80".
        /// </summary>
        protected string PostValue = "80";
        protected void Page_Load(object sender, EventArgs e)
        {
            action = Fetch.getpost("action");
            if (action.Equals("save"))
            {
                username = fun.NoCon(Fetch.post("UserName"));
                domain = fun.NoCon(Fetch.post("domain"));
                userpass = fun.NoCon(Fetch.post("UserPassWord"));
                IsCreate = fun.IsZero(Fetch.post("IsCreate"));
                PostValue = fun.IsZero(Fetch.post("PostValue"));
                // Required-field checks apply only when IsCreate is "1"; with any other value
                // empty fields are saved as posted.
                if(IsCreate.Equals("1"))
                {
                  
                    if (string.IsNullOrEmpty(domain))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：域没有填写。", "domain");
                        Response.End();
                    }
                    if (string.IsNullOrEmpty(username))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：管理员名称没有填写。", "UserName");
                        Response.End();
                    }
                    if (string.IsNullOrEmpty(userpass))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：管理员密码没有填写。", "UserPassWord");
                        Response.End();
                    }
                    // PostValue must pass pnumeric, and the alert points at the port field.
                    if(!fun.pnumeric(PostValue))
                    {
                        WindowsReturn.WindowsReturnAlert("错误：端口没有填写。", "PostValue");
                        Response.End();
                    }
                }
                if (IsCreate.Equals("1"))
                {
                    imp Web = new imp(username, userpass, domain);
                    // On a failed login endIMP is still called before the alert and the end of the
                    // response.
                    if (!Web.beginIMP())
                    {
                        Web.endIMP();
                        WindowsReturn.WindowsReturnAlert("错误：管理员登录失败，请检查。");
                        Response.End();
                    }
                    string uri = fun.Replace(Server.UrlDecode(Fetch.CurrentUrl_Http),"http://","");
                    int i = uri.IndexOf("/");
                    if(i!=-1)
                    {
                        uri = uri.Substring(0,i);
                    }
                    // Exceptions from the IIS version check or the site update are only logged, so
                    // endIMP still runs and the save continues.
                    try
                    {
                        if (getiisinfo.GetIISVersion() < 7)
                        {
                            getiisinfo.SetWebSiteDhtml(uri, "localhost");
                        }
                    }
                    catch (Exception ex)
                    {
                        Base.Error.Error.WriteError(ex);
                    }
                    Web.endIMP();
                }
                Setup sto = new Setup();
                SetupModel mod = new SetupModel();
                mod.DoMain = domain;
                mod.UserName = username;
                mod.UserPassWord = userpass;
                mod.IsCreate = IsCreate;
                mod.PostValue = PostValue;
                // The Add result alone decides which alert is written; both branches end the
                // response.
                if (sto.Add(mod))
                {
                    WindowsReturn.WindowsReturnAlert(true, "成功：配置权限成功。");
                    Response.End();
                }
                else
                {
                    WindowsReturn.WindowsReturnAlert("错误：配置权限失败。");
                    Response.End();
                }
            }
            else   //查找出已经配置的信息
            {
                // Without a save action, the stored configuration prefills the form fields.
                Setup sto = new Setup();
                SetupModel mod = sto.view();
                domain=mod.DoMain;
                username=mod.UserName;
                userpass=mod.UserPassWord;
                IsCreate=mod.IsCreate;
                PostValue = mod.PostValue;
            }
        }
    }
}
